/*
 * Checks the DataLibrary decoders against hand-built byte arrays: big-endian integers, BCD bytes,
 * signed hex strings and recorder timestamps. It also checks the conversion between the WGS84 and
 * Tokyo datums, with coordinates in 1/36000-degree units.
 */
using System;
using DataLibrary.MemoryCard;
using DataLibrary.Util;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class DataLibraryTests
    {
        [Fact]
        public void DecodersReadBigEndianBcdAndSignedG()
        {
            // Each assertion reads its own offset of this array. 0x9A is not valid BCD, yet the
            // expected 100 (9 × 10 + 10) shows such a byte is still read digit by digit instead of
            // failing.
            byte[] d = { 0x17, 0x99, 0x9A, 0x80, 0x00, 0x01, 0xFF, 0x38, 0x12, 0x34, 0x56, 0x78 };
            Assert.Equal(17, DataUtility.toByteBCD1(d, 0));
            Assert.Equal(99, DataUtility.toByteBCD1(d, 1));
            Assert.Equal(100, DataUtility.toByteBCD1(d, 2));
            Assert.Equal(0x17, DataUtility.toByte(d, 0));
            Assert.Equal("1799", DataUtility.toHexString(d, 0, 2));
            Assert.Equal(new byte[] { 0x80, 0x00 }, DataUtility.toBytes(d, 3, 2));
            // The three bytes 80 00 01 come back as 0x800001, so the top bit is not taken as a
            // sign.
            Assert.Equal(0x800001, DataUtility.to3ByteInt32(d, 3));
            Assert.Equal((ushort)0xFF38, DataUtility.toUShort(d, 6));
            Assert.Equal(0x12345678u, DataUtility.toUInt32(d, 8));
            Assert.Equal(0x12345678u, DataUtility.toHexUInt(new byte[] { 0x12, 0x34, 0x56, 0x78 }));
            // FF38 is 65336 as an unsigned value; the expected -200 shows it is read as a 16-bit
            // two's-complement number (65336 − 65536).
            Assert.Equal(-200, DataUtility.ConvertToDecimalG("FF38"));
            Assert.Equal(1200, DataUtility.ConvertToDecimalG("04B0"));
        }

        [Fact]
        public void DateTimeIsSecondsSince2000AndNeverThrows()
        {
            byte[] d = new byte[8];
            TestData.PutDateTime(d, 2, new DateTime(2014, 12, 25, 10, 30, 5));
            Assert.Equal(new DateTime(2014, 12, 25, 10, 30, 5), DataUtility.toDateTime(d, 2));
            Assert.Equal(DateTimeKind.Unspecified, DataUtility.toDateTime(d, 2).Kind);
            // The four bytes from index 2 are all 0xFF. The call must not throw and must land
            // after 2100, so the value is not taken as a negative offset.
            d = new byte[] { 0, 0, 0xFF, 0xFF, 0xFF, 0xFF };
            Assert.True(DataUtility.toDateTime(d, 2) > new DateTime(2100, 1, 1));
        }

        [Fact]
        public void DatumConversionShiftsTokyoPositionsAndRoundTrips()
        {
            // Tokyo tower, WGS84 35.6586 N 139.7454 E, in 1/36000 degree
            int lon = (int)(139.7454 * 36000), lat = (int)(35.6586 * 36000);
            // 11.6 arc seconds is 11.6 / 3600 × 36000 ≈ 116 units, which the ranges below allow
            // within ±6.
            Location tokyo = MemoryCardUtil.ConvStringCoordW2J(lon, lat);
            // the Tokyo datum lies about 11.6 seconds east and 11.6 seconds south here
            Assert.InRange(tokyo.Longitude - lon, 110, 122);
            Assert.InRange(tokyo.Latitude - lat, -122, -110);

            // Converting back must land within one unit of the start, so the two conversions are
            // inverses up to rounding.
            Location back = MemoryCardUtil.ConvStringCoordJ2W(0, tokyo.Longitude, 0, tokyo.Latitude);
            Assert.InRange(back.Longitude, lon - 1, lon + 1);
            Assert.InRange(back.Latitude, lat - 1, lat + 1);

            // With 1 as the first and third arguments, the same inputs must give exactly the
            // negation of back in both coordinates.
            Location southWest = MemoryCardUtil.ConvStringCoordJ2W(1, tokyo.Longitude, 1, tokyo.Latitude);
            Assert.Equal(-back.Longitude, southWest.Longitude);
            Assert.Equal(-back.Latitude, southWest.Latitude);
        }
    }
}
