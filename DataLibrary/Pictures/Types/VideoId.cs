/*
 * Byte-backed enumeration of Image and Sound; a default-initialised value matches neither member.
 */
namespace DataLibrary.Pictures.Types
{
    public enum VideoId : byte
    {
        Image = 85,
        Sound = 170,
    }
}
