/*
 * Converts positions between the world datum (WGS84) and the Japanese (Tokyo) datum with the
 * linear approximation for Japan published by the Geospatial Information Authority of Japan,
 * accurate to a few metres there. Positions are in units of 1/36000 degree (0.1 second).
 */
using System;

namespace DataLibrary.MemoryCard
{
    public static class MemoryCardUtil
    {
        private const double UNIT = 36000.0;

        /// <summary>
        /// 世界測地系 → 日本測地系 (東経・北緯の絶対値で入出力)
        /// </summary>
        public static Location ConvStringCoordW2J(int longitude, int latitude)
        {
            double lon = longitude / UNIT;
            double lat = latitude / UNIT;
            double lonJ = lon + 0.000046047 * lat + 0.000083049 * lon - 0.010041;
            double latJ = lat + 0.00010696 * lat - 0.000017467 * lon - 0.0046020;
            return new Location(ToUnit(lonJ), ToUnit(latJ));
        }

        /// <summary>
        /// 日本測地系 (絶対値と西経・南緯フラグ) → 世界測地系 (西経・南緯は負)
        /// </summary>
        public static Location ConvStringCoordJ2W(ushort posWest, int longitude, ushort posSouth, int latitude)
        {
            double lon = longitude / UNIT;
            double lat = latitude / UNIT;
            double lonW = lon - 0.000046038 * lat - 0.000083043 * lon + 0.010040;
            double latW = lat - 0.00010695 * lat + 0.000017464 * lon + 0.0046017;
            return new Location(ToUnit(lonW) * (posWest == 1 ? -1 : 1), ToUnit(latW) * (posSouth == 1 ? -1 : 1));
        }

        private static int ToUnit(double degree)
        {
            return (int)Math.Round(degree * UNIT);
        }
    }
}
