/*
 * Plain data holders for a KML document tree: a folder holds placemarks, and a placemark holds
 * either one point, set through SetCoordinates, or a list of timed track points. Each list is
 * created on the first Add, so it stays null until something is added.
 */
using System;
using System.Collections.Generic;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// KMLのフォルダ
    /// </summary>
    public class FolderData
    {
        public string Name { get; set; }
        /// <summary>
        /// Null until the first AddPlacemarkData call, so readers must check for null before
        /// iterating.
        /// </summary>
        public List<PlacemarkData> PlacemarkList { get; private set; }

        public void AddPlacemarkData(PlacemarkData placemark)
        {
            if (PlacemarkList == null) { PlacemarkList = new List<PlacemarkData>(); }
            PlacemarkList.Add(placemark);
        }
    }

    /// <summary>
    /// KMLの目印 (地点、または軌跡)
    /// </summary>
    public class PlacemarkData
    {
        public string Name { get; set; }
        public string StyleUrl { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Replaced as a whole by SetCoordinates, since there is no public setter.
        /// </summary>
        public CoordinatesData Coordinates { get; private set; }
        public LookAtData LookAt { get; set; }
        /// <summary>
        /// Null until AddTrackData is first called, so a point-only placemark has no track list.
        /// </summary>
        public List<TrackData> TrackList { get; private set; }

        public void SetCoordinates(double longitude, double latitude, double altitude)
        {
            Coordinates = new CoordinatesData { Longitude = longitude, Latitude = latitude, Altitude = altitude };
        }

        public void AddTrackData(TrackData track)
        {
            if (TrackList == null) { TrackList = new List<TrackData>(); }
            TrackList.Add(track);
        }
    }

    /// <summary>
    /// 地点の座標 [度]
    /// </summary>
    public class CoordinatesData
    {
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double Altitude { get; set; }
    }

    /// <summary>
    /// 軌跡の1点
    /// </summary>
    public class TrackData
    {
        public DateTime When { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double Altitude { get; set; }
    }

    /// <summary>
    /// 期間
    /// </summary>
    public class TimeSpanData
    {
        /// <summary>
        /// A null value means that end of the period is not set.
        /// </summary>
        public DateTime? Begin { get; set; }
        public DateTime? End { get; set; }
    }
}
