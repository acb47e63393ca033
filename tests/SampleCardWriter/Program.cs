/*
 * Creates the folder named by the single argument, writes the sample card into it and prints what
 * SampleCard.Write returns; any other argument count exits with 2.
 */
using System;
using System.IO;

namespace SportsDriveRecorder.Tests
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: SampleCardWriter.exe FOLDER");
                return 2;
            }
            Console.WriteLine(SampleCard.Write(Directory.CreateDirectory(args[0]).FullName));
            return 0;
        }
    }
}
