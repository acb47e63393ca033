namespace DataLibrary.MemoryCard
{
    /// <summary>
    /// 経緯度 (単位 1/36000度 = 0.1秒)
    /// </summary>
    public class Location
    {
        public Location(int longitude, int latitude)
        {
            Longitude = longitude;
            Latitude = latitude;
        }

        /// <summary>経度</summary>
        public int Longitude { get; private set; }

        /// <summary>緯度</summary>
        public int Latitude { get; private set; }
    }
}
