/*
 * Builds KML map documents from recorded drive chapters and packages them as KMZ files. Chapter
 * frame data first goes into an intermediate model: XmlData holds FolderData, PlacemarkData,
 * TrackData and LookAtData. ConvertKml then turns that model into text by filling the FORMAT_BASE
 * template. One path covers a whole chapter list, giving a folder of chapter start points plus a
 * full trip track. The other cuts front-camera frames to an STS range and can add an event point
 * from a MoveProtectInfo. ExportKmz runs the steps through a work directory it creates first and
 * deletes last, and helpers turn raw coordinates and times into decimal degrees and Z-marked time
 * stamps.
 */
using DataLibrary;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DataLibrary.MemoryCard;


namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// Static helpers only; no state is kept between calls, except that ConvertKml writes a
    /// computed LookAt back into the XmlData it is given.
    /// </summary>
    class KmlUtil
    {
        #region フォーマット

        /// <summary>
        /// Template for string.Format: {0} is the escaped document name, {1} the document-level
        /// LookAt, {2} the style block and {3} the folder block. Any literal brace added here must
        /// be doubled, or formatting throws a FormatException.
        /// </summary>
        public const string FORMAT_BASE = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<kml xmlns=""http://www.opengis.net/kml/2.2"" xmlns:gx=""http://www.google.com/kml/ext/2.2"" xmlns:kml=""http://www.opengis.net/kml/2.2"" xmlns:atom=""http://www.w3.org/2005/Atom"">
<Document>
<name>{0}</name>
<!-- LookAt -->
{1}
<!-- Style -->
{2}
<!-- Folder -->
{3}
</Document>
</kml>";

        /// <summary>
        /// Style block inserted whole into slot {2}. The my-car placemark refers to the id
        /// track_style through styleUrl, so renaming that id needs the same change where StyleUrl
        /// is set. The track-none and track-0 to track-15 entries are icon-only styles that share
        /// one scale and a centered hot spot.
        /// </summary>
        public const string FORMAT_STYLE = @"<Style id=""track_style""><IconStyle><Icon>
<href>http://earth.google.com/images/kml-icons/track-directional/track-0.png</href>
</Icon></IconStyle>
<LineStyle><color>73ff0000</color><width>6</width></LineStyle></Style>
<Style id=""track-none""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-none.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-0""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-0.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-1""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-1.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-2""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-2.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-3""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-3.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-4""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-4.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-5""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-5.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-6""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-6.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-7""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-7.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-8""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-8.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-9""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-9.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-10""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-10.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-11""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-11.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-12""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-12.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-13""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-13.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-14""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-14.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>
<Style id=""track-15""><IconStyle><scale>0.8</scale><heading>0</heading>
<Icon><href>http://earth.google.com/images/kml-icons/track-directional/track-15.png</href></Icon>
<hotSpot x=""0.5"" y=""0.5"" xunits=""fraction"" yunits=""fraction"" />
</IconStyle></Style>";
        #endregion

        #region 定数

        /// <summary>ProgID(Google Earth)</summary>
        private const string PROGID_GEARTH = "GoogleEarth.ApplicationGE";
        /// <summary>
        /// Folder and placemark names are written into the KML exactly as they stand, without
        /// escaping, so they must stay free of XML markup characters.
        /// </summary>
        private const string GEARTH_NAME_ROOT = "ルート";
        private const string GEARTH_NAME_TRIP = "トリップ";
        private const string GEARTH_NAME_CHAPTER = "チャプター";
        private const string GEARTH_NAME_EVENT = "イベント";
        private const string GEARTH_NAME_MYCAR = "マイカー";
        #endregion

        /// <summary>
        /// チャプターリストからkmzファイルを出力
        /// </summary>
        /// <param name="chpList"></param>
        /// <param name="path"></param>
        public static void ExportKmz(List<ChapterData> chpList, string path)
        {
            // The temporary KML and KMZ files are both written into this work directory, so it
            // must exist first; the whole directory is deleted at the end.
            Directory.CreateDirectory(CommonConst.DIR_PATH_MAP);

            // The save file's base name becomes the KML document name shown in the viewer.
            var fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            // Entry name for the KML inside the archive, built from the current time in
            // yyyyMMddHHmm form with the .kml extension added.
            var kmlFileName = System.IO.Path.ChangeExtension(DateTime.Now.ToString("yyyyMMddHHmm"), "kml");
            // Builds the model, renders it to KML text and writes it UTF-8 encoded into the work
            // directory; the archive step reads the returned path.
            var tmpKmlFullPath = FileUtil.CreateTempFile(Encoding.UTF8, CommonConst.DIR_PATH_MAP, KmlUtil.ConvertKml(KmlUtil.CreateXmlData(chpList, fileName)));
            // Packs the temporary KML into an archive in the work directory under the entry name
            // built above.
            var tmpKmzFullPath = FileUtil.CreateTempArchiveFile(tmpKmlFullPath, CommonConst.DIR_PATH_MAP, kmlFileName);
            // Forces a .kmz extension on the requested path, so trip.xml and a bare trip both
            // become trip.kmz.
            var saveFilePath = System.IO.Path.ChangeExtension(path, ".kmz");
            IOUtil.CopyFile(tmpKmzFullPath, saveFilePath);

            try
            {
                // Removes the work directory and everything left in it; any error is swallowed, so
                // a finished copy is not turned into a failed export.
                Directory.Delete(CommonConst.DIR_PATH_MAP, true);
            }
            catch { }
        }
        /// <summary>
        /// チャプターリストからkmzファイルを出力
        /// </summary>
        /// <param name="chpList"></param>
        /// <param name="startSTS"></param>
        /// <param name="endSTS"></param>
        /// <param name="mpi"></param>
        /// <param name="path"></param>
        public static void ExportKmz(List<ChapterData> chpList, int startSTS, int endSTS, MoveProtectInfo mpi, string path )
        {
            // Same sequence as the other overload, but the model is built only from frames inside
            // the STS range, plus the optional event point.
            Directory.CreateDirectory(CommonConst.DIR_PATH_MAP);

            var fileName = System.IO.Path.GetFileNameWithoutExtension(path);
            var kmlFileName = System.IO.Path.ChangeExtension(DateTime.Now.ToString("yyyyMMddHHmm"), "kml");
            // Only the model source differs: CreateXmlData receives the STS bounds and the event
            // info.
            var tmpKmlFullPath = FileUtil.CreateTempFile(Encoding.UTF8, CommonConst.DIR_PATH_MAP, KmlUtil.ConvertKml(KmlUtil.CreateXmlData(chpList, startSTS, endSTS, mpi, fileName)));
            var tmpKmzFullPath = FileUtil.CreateTempArchiveFile(tmpKmlFullPath, CommonConst.DIR_PATH_MAP, kmlFileName);
            var saveFilePath = System.IO.Path.ChangeExtension(path, ".kmz");
            IOUtil.CopyFile(tmpKmzFullPath, saveFilePath);

            try
            {
                // Same cleanup as the other overload; errors are ignored.
                Directory.Delete(CommonConst.DIR_PATH_MAP, true);
            }
            catch { }
        }

        /// <summary>
        /// チャプターリストからXML用のデータクラスを作成
        /// </summary>
        /// <param name="chpList"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static XmlData CreateXmlData(List<ChapterData> chpList, string name)
        {
            // Null or empty input returns a model with no name and no folders, which ConvertKml
            // renders as a document holding only the style block.
            XmlData xmlData = new XmlData();
            if (chpList == null || chpList.Count == 0)
            {
                return xmlData;
            }

            #region チャプターフォルダ作成

            // The chapter folder gets one point per chapter, placed at that chapter's first
            // front-camera frame.
            xmlData.Name = name;
            FolderData chapterFolderData = new FolderData();
            chapterFolderData.Name = GEARTH_NAME_CHAPTER;

            foreach (ChapterData chapter in chpList)
            {
                // For an empty frame dictionary, FirstOrDefault yields the default pair, whose
                // Value is null, and the next line skips the chapter.
                VideoFrame wFrame = chapter.GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT).FirstOrDefault().Value;
                if (wFrame == null) { continue; }
                // CreatePlacemarkData returns null when the position is zero or converts to zero,
                // so such chapters add no point.
                PlacemarkData placemarkData = CreatePlacemarkData(wFrame.Time, wFrame.PosWest, wFrame.Longitude,	
                    wFrame.PosSouth, wFrame.Latitude);
                if (placemarkData != null)
                {
                    chapterFolderData.AddPlacemarkData(placemarkData);
                }
            }

            // The chapter folder is added only when at least one point was made; when added, it
            // comes before the root folder in output order.
            if (chapterFolderData.PlacemarkList != null && chapterFolderData.PlacemarkList.Count > 0)
            {
                xmlData.AddFolder(chapterFolderData);
            }

            #endregion

            #region ルートフォルダ作成

            // The root folder holds a single my-car placemark whose track runs through every
            // usable frame of every chapter, in list order.
            FolderData folderData = new FolderData();
            folderData.Name = GEARTH_NAME_ROOT;

            PlacemarkData placemark = new PlacemarkData();
            placemark.Name = GEARTH_NAME_MYCAR;
            placemark.StyleUrl = "track_style";

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat($"{GEARTH_NAME_TRIP}<br><br>");

            // The description starts with the trip heading, then the start time from the first
            // chapter's first frame and the end time from the last chapter's last frame. A time
            // line is left out when its frame is missing.
            if (chpList.First().GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT).FirstOrDefault().Value is VideoFrame firstFrame)
            {
                sb.AppendFormat("記録開始日時<br>{0}<br>", firstFrame.Time.ToString(@"yyyy-MM-dd HH:mm:ss"));
            }
            if (chpList.Last().GetPictureData(true).Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT).LastOrDefault().Value is VideoFrame lastFrame)
            {
                sb.AppendFormat("記録終了日時<br>{0}<br>", lastFrame.Time.ToString(@"yyyy-MM-dd HH:mm:ss"));
            }
            placemark.Description = sb.ToString();

            foreach (ChapterData chapter in chpList)
            {
                // getVideoFrames returns null when the chapter has no picture, video or frames;
                // such chapters add nothing to the track.
                VideoFrame[] frameArray = getVideoFrames(chapter.GetPictureData(true));
                if (frameArray == null || frameArray.Length == 0)
                {
                    continue;
                }

                foreach (VideoFrame frame in frameArray)
                {
                    // Disabled frames are dropped, and so are frames whose raw longitude and
                    // latitude are both zero. A frame with only one zero coordinate is kept,
                    // unlike in the placemark check, which rejects either one being zero.
                    if (frame.Ex.IsFrameEnable == false) continue;
                    if (frame.Longitude == 0 && frame.Latitude == 0)
                    {
                        continue;
                    }
                    // The raw values go through integer division by 100 before conversion, so
                    // 13912345 becomes 139123. The returned location is then turned into decimal
                    // degrees rounded to six places.
                    Location loc = MemoryCardUtil.ConvStringCoordJ2W(frame.PosWest, frame.Longitude / 100, frame.PosSouth, frame.Latitude / 100);

                    double lat = ConvS2D(loc.Latitude, 6);
                    double lon = ConvS2D(loc.Longitude, 6);

                    // Each kept frame becomes one track sample pairing time and position, which
                    // ConvertKml writes as matching when and gx:coord entries.
                    TrackData trackData = new TrackData();
                    trackData.When = frame.Time;
                    trackData.Longitude = lon;
                    trackData.Latitude = lat;
                    placemark.AddTrackData(trackData);
                }
            }

            // The root folder is added even when no frame produced a track sample, in which case
            // the placemark carries only its name, style and description.
            folderData.AddPlacemarkData(placemark);

            xmlData.AddFolder(folderData);

            #endregion

            return xmlData;
        }

        /// <summary>
        /// チャプターリストから指定された開始、終了イベント時間を持つXML用のデータクラスを作成
        /// </summary>
        /// <param name="chpList"></param>
        /// <param name="startSTS"></param>
        /// <param name="endSTS"></param>
        /// <param name="mpi"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static XmlData CreateXmlData(List<ChapterData> chpList, int startSTS, int endSTS, MoveProtectInfo mpi, string name)
        {
            // Null or empty lists return an empty model. When no frames fall inside the range, the
            // model holds only its name.
            XmlData xmlData = new XmlData();
            if (chpList != null && chpList.Count > 0)
            {
                xmlData.Name = name;
                // Frames are cut from the chapter list by the STS bounds. The result is an empty
                // array rather than null when nothing is found, so both checks below matter.
                VideoFrame[] frameArray = getVideoFrames(chpList, startSTS, endSTS);
                if (frameArray != null && frameArray.Length != 0)
                {
                    // The event folder is added first, so it comes before the root folder in
                    // output. It is added only when event info exists and its position is usable.
                    if (mpi != null)
                    {
                        PlacemarkData placemark = CreatePlacemarkData(mpi.DateTime, mpi.PosWest, mpi.Longitude, mpi.PosSouth, mpi.Latitude);
                        if (placemark != null)
                        {
                            FolderData folderData = new FolderData();
                            folderData.Name = GEARTH_NAME_EVENT;
                            folderData.AddPlacemarkData(placemark);
                            xmlData.AddFolder(folderData);
                        }
                    }

                    #region ルートフォルダ作成

                    // Unlike the whole-list overload, the root folder here is built only when the
                    // range yielded frames.
                    FolderData folderData2 = new FolderData();
                    folderData2.Name = GEARTH_NAME_ROOT;

                    PlacemarkData placemark2 = new PlacemarkData();
                    placemark2.Name = GEARTH_NAME_MYCAR;
                    placemark2.StyleUrl = "track_style";

                    StringBuilder sb = new StringBuilder();
                    // The description carries the event heading and, when event info is given, the
                    // detection time.
                    sb.AppendFormat($"{GEARTH_NAME_EVENT}<br><br>");

                    if (mpi != null)
                    {
                        sb.AppendFormat("検知日時<br>{0}<br>", mpi.DateTime.ToString(@"yyyy-MM-dd HH:mm:ss"));
                    }

                    placemark2.Description = sb.ToString();

                    // Same filtering and conversion as the whole-list overload, applied to the
                    // range-cut frames.
                    foreach (VideoFrame frame in frameArray)
                    {
                        if (frame.Ex.IsFrameEnable == false) continue;
                        if (frame.Longitude == 0 && frame.Latitude == 0)
                        {
                            continue;
                        }
                        Location loc = MemoryCardUtil.ConvStringCoordJ2W( frame.PosWest, frame.Longitude / 100, frame.PosSouth, frame.Latitude / 100 );

                        double lat = ConvS2D(loc.Latitude, 6);
                        double lon = ConvS2D(loc.Longitude, 6);

                        TrackData trackData = new TrackData();
                        trackData.When = frame.Time;
                        trackData.Longitude = lon;
                        trackData.Latitude = lat;
                        placemark2.AddTrackData(trackData);
                    }

                    folderData2.AddPlacemarkData(placemark2);

                    xmlData.AddFolder(folderData2);

                    #endregion

                }
            }
            return xmlData;
        }

        /// <summary>
        /// 緯度・経度から目印用のデータを作成します。
        /// </summary>
        /// <param name="time"></param>
        /// <param name="posWest"></param>
        /// <param name="longitude"></param>
        /// <param name="posSouth"></param>
        /// <param name="latitude"></param>
        /// <returns>緯度、経度が不正な場合はnull</returns>
        private static PlacemarkData CreatePlacemarkData(DateTime time, ushort posWest, int longitude, ushort posSouth, int latitude)
        {
            // Returns null if either raw coordinate is zero, or if the converted latitude or
            // longitude rounds to exactly zero.
            PlacemarkData result = null;
            if (longitude == 0 || latitude == 0)
            {
                return result;
            }
            // Integer division by 100 drops the last two digits of each raw value before
            // conversion.
            Location loc = MemoryCardUtil.ConvStringCoordJ2W(posWest, longitude / 100, posSouth, latitude / 100);

            double lat = ConvS2D(loc.Latitude, 6);
            double lon = ConvS2D(loc.Longitude, 6);

            if (lat == 0 || lon == 0)
            {
                return result;
            }

            result = new PlacemarkData();
            // The label is the timestamp as yyyy-MM-dd HH:mm:ss, and the point sits at altitude
            // zero.
            result.Name = ConvDateToYMDHMS(time);
            result.SetCoordinates(lon, lat, 0);
            
            // フォーカスする場所を合わせておく
            result.LookAt = new LookAtData()
            {
                TimeStamp = time,
                Longitude = lon,
                Latitude = lat,
                Altitude = 0,
                Heading = 0,
                Tilt = 0,
                Range = 1000
            };

            return result;
        }

        /// <summary>
        /// XML用のデータクラスからKML文字列を作成
        /// </summary>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        public static string ConvertKml( XmlData xmlData )
        {
            // A null model yields an empty string rather than a document.
            string result = string.Empty;

            if( xmlData == null ){
                return result;
            }

            // Only the document name is escaped here; folder and placemark names below are
            // inserted as given.
            string wSetName = System.Security.SecurityElement.Escape(xmlData.Name);
            // The style block is constant and is emitted even when there are no folders.
            string wSetStyle = FORMAT_STYLE;
            string wSetFolder = string.Empty;

            if( xmlData.FolderList != null && xmlData.FolderList.Count > 0 )
            {
                StringBuilder sbFolder = new StringBuilder();

                // Folders and placemarks are written in list order. The name, styleUrl,
                // description, point, LookAt and track elements each appear only when their data
                // is set.
                foreach( FolderData fd in xmlData.FolderList ){
                    sbFolder.AppendLine("<Folder>");
                    if( string.IsNullOrEmpty( fd.Name ) == false ){
                        sbFolder.AppendFormat("<name>{0}</name>", fd.Name);
                        sbFolder.AppendLine();
                    }
                    if( fd.PlacemarkList != null && fd.PlacemarkList.Count > 0 ){
                        foreach( PlacemarkData pm in fd.PlacemarkList )
                        {
                            sbFolder.AppendLine("<Placemark>");
                            sbFolder.AppendLine("<Snippet maxLines=\"0\"></Snippet>");        // Popupに表示されているのはこれだった・・

                            if( string.IsNullOrEmpty( pm.Name ) == false ){
                                sbFolder.AppendFormat("<name>{0}</name>", pm.Name);
                                sbFolder.AppendLine();
                            }
                            if( string.IsNullOrEmpty( pm.StyleUrl ) == false ){
                                sbFolder.AppendFormat("<styleUrl>{0}</styleUrl>", pm.StyleUrl);
                                sbFolder.AppendLine();
                            }
                            if( string.IsNullOrEmpty( pm.Description ) == false ){
                                // CDATA lets the description keep its br markup as HTML for the
                                // viewer, instead of being parsed as XML.
                                sbFolder.AppendFormat("<description><![CDATA[{0}]]></description>", pm.Description);
                                sbFolder.AppendLine();
                            }
                            if (pm.Coordinates != null)
                            {
                                sbFolder.AppendFormat("<Point><coordinates>{0},{1},{2}</coordinates></Point>", pm.Coordinates.Longitude, pm.Coordinates.Latitude, pm.Coordinates.Altitude);
                                sbFolder.AppendLine();
                            }

                            if (pm.LookAt != null)
                            {
                                // A placemark's own view, as set by CreatePlacemarkData, is
                                // written inside that placemark.
                                sbFolder.AppendLine(createLookAt(pm.LookAt));
                            }

                            if( pm.TrackList != null && pm.TrackList.Count > 0 )
                            {
                                sbFolder.AppendLine("<gx:Track>");
                                // gx:Track expects all when elements followed by all gx:coord
                                // elements, matched by position. Times and coordinates are
                                // therefore gathered in two builders and appended one after the
                                // other.
                                StringBuilder sbWhen = new StringBuilder();
                                StringBuilder sbCoord = new StringBuilder();

                                foreach( TrackData td in pm.TrackList ){
                                    sbWhen.AppendFormat("<when>{0}</when>", ConvDate2XmlYMD(td.When));
                                    sbWhen.AppendLine();
                                    sbCoord.AppendFormat("<gx:coord>{0} {1} {2}</gx:coord>", td.Longitude, td.Latitude, td.Altitude);
                                    sbCoord.AppendLine();
                                }
                                sbFolder.AppendLine(sbWhen.ToString().TrimEnd());
                                sbFolder.AppendLine(sbCoord.ToString().TrimEnd());

                                sbFolder.AppendLine("</gx:Track>");

                                // The document-level view comes from the first placemark with a
                                // track, unless the model already has one. Because this writes
                                // back into the model, a second call on the same model reuses that
                                // view.
                                if( xmlData.LookAt == null )
                                {
                                    xmlData.LookAt = calcLookAt(pm.TrackList);
                                }
                            }
                            sbFolder.AppendLine("</Placemark>");
                        }
                    }
                    sbFolder.AppendLine("</Folder>");
                }
                // TrimEnd drops the final newline so the template's own line breaks stay as laid
                // out.
                wSetFolder = sbFolder.ToString().TrimEnd();
            }
            // When no track was seen and no view was set, this gives an empty string and slot {1}
            // stays blank.
            string wSetLookAt = createLookAt(xmlData.LookAt);

            result = string.Format(FORMAT_BASE, wSetName, wSetLookAt, wSetStyle, wSetFolder);

            return result;
        }

        /// <summary>
        /// Kmlのファイルが対応してる少数で位置を返す
        /// </summary>
        /// <param name="target"></param>
        /// <param name="digit"></param>
        /// <returns></returns>
        public static double ConvS2D(int target, int digit)
        {
            // Divides the raw value by 36000 and rounds to the given number of decimals, with
            // halves rounded away from zero; for example, 1260018 gives 35.0005 at six digits.
            return Math.Round(target / 36000.0, digit, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// GoogleEarth用の日付書式に変換
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string ConvDate2XmlYMD(DateTime dt)
        {
            // Subtracts nine hours and appends a literal Z, so a time of 12:00:00 is written as
            // 03:00:00Z; the DateTime's Kind is not consulted.
            return dt.AddHours(-9.0).ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        /// <summary>
        /// Nullable form: returns an empty string for null, otherwise the same shifted, Z-marked
        /// text.
        /// </summary>
        public static string ConvDate2XmlYMD(DateTime? dt)
        {
            string wResult = string.Empty;

            if (dt.HasValue)
            {
                wResult = ConvDate2XmlYMD(dt.Value);
            }
            return wResult;
        }

        /// <summary>
        /// Plain text with no time shift, used for placemark labels.
        /// </summary>
        public static string ConvDateToYMDHMS(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Nullable form: returns an empty string for null.
        /// </summary>
        public static string ConvDateToYMDHMS(DateTime? dt)
        {
            string wResult = string.Empty;

            if (dt.HasValue)
            {
                wResult = ConvDateToYMDHMS(dt.Value);
            }
            return wResult;
        }



        /// <summary>
        /// GoogleEarthがインストールされてるか
        /// </summary>
        /// <returns></returns>
        public static bool CheckInstallGEarth()
        {
            // True when the Google Earth ProgID is registered on this machine, since
            // GetTypeFromProgID returns null for an unknown ProgID.
            return (Type.GetTypeFromProgID(PROGID_GEARTH) != null);
        }

        /// <summary>
        /// 動画フレーム情報リストを取得する
        /// </summary>
        /// <param name="picture">映像データ</param>
        /// <returns>取得した動画フレーム情報リスト 取得できなかった場合はnull</returns>
        public static VideoFrame[] getVideoFrames(PictureData picture)
        {
            // Returns null when the picture or its video is missing, or when there are no
            // front-camera frames; otherwise VideoInfo converts the frame dictionary to an array.
            VideoFrame[] result = null;
            if (picture != null && picture.Video != null)
            {
                var frames = picture.Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT);
                if (frames != null && frames.Count > 0)
                {
                    result = new VideoInfo().ConvertDictionary( frames );
                }
            }
            return result;
        }

        /// <summary>
        /// 動画フレーム情報リストを取得する(STSで指定された範囲から取得)
        /// </summary>
        /// <param name="chpList">チャプターリスト</param>
        /// <param name="startSTS">動画開始STS</param>
        /// <param name="endSTS">動画終了STS</param>
        /// <returns>取得した動画フレーム情報リスト 取得できなかった場合はnull</returns>
        public static VideoFrame[] getVideoFrames(List<ChapterData> chpList, int startSTS, int endSTS)
        {
            int startPictureIndex;
            int frameS;
            int endPictureIndex;
            int frameE;

            List<VideoFrame> list = new List<VideoFrame>();

            // 開始イベントが存在するpictureIndex、frameIndexを取得する
            PictureDataUtil.GetPictureIndex(chpList, startSTS, out startPictureIndex, out frameS);
            // The frame positions returned for the start and end STS, frameS and frameE, trim the
            // first and last chapters below.
            PictureDataUtil.GetPictureIndex(chpList, endSTS, out endPictureIndex, out frameE);
            for (int i = 0; i < chpList.Count; i++)
            {
                // The loop stops at the first chapter without picture data, so later chapters are
                // not read even if they have frames.
                PictureData picture = chpList[i].GetPictureData(true);
                if (picture == null)
                {
                    break;
                }

                var frames = picture.Video.GetCameraFrames((int)PictureCh.CAMERA_FRONT);
                if (frames != null && frames.Count > 0)
                {
                    // Middle chapters contribute every frame; only the first and last chapters are
                    // trimmed.
                    int frameStart = 0;
                    int frameEnd = frames.Count;

                    // イベント取得対象区間がチャプターにまたがっている場合は
                    // イベント発生前 もしくは イベント発生後のフレームが取得されないように調整する
                    if (i == 0)
                    {
                        // frameStart is the array position of the last enabled frame whose key is
                        // at most frameS, or zero when none matches; with keys 0 to 9 all enabled
                        // and frameS 4, it is 4.
                        var index = Array.FindLastIndex( frames.ToArray(), info => info.Key <= frameS && info.Value.Ex.IsFrameEnable);
                        frameStart = Math.Max(0, index);
                    }
                    if (i == chpList.Count - 1)
                    {
                        var index = Array.FindLastIndex( frames.ToArray(), info => info.Key <= frameE && info.Value.Ex.IsFrameEnable);
                        // frameEnd is one past the last enabled frame whose key is at most frameE.
                        // With keys 0 to 9 and frameE 6 it is 7, so positions 0 to 6 are copied;
                        // with no match it is 1. A one-chapter list gets both trims.
                        frameEnd = Math.Max(0, index) + 1;
                    }

                    VideoFrame[] chapterFrames = new VideoFrame[frameEnd - frameStart];
                    // Positions from FindLastIndex index into frames.ToArray(), while the copy
                    // reads frames.Values; both follow the dictionary's enumeration order, which
                    // keeps them aligned.
                    Array.Copy(frames.Values.ToArray(), frameStart, chapterFrames, 0, frameEnd - frameStart);    //DictionaryをVideoFrame型配列にする

                    list.AddRange(chapterFrames);    //VideoFrame型配列を合わす
                }
            }

            // Returns an empty array, not null, when no chapter had frames.
            return list.ToArray();
        }

        /// <summary>
        /// TimeSpanクラスを作成する場合はグローバル座標不正判定が必要。
        /// 平均を取る場合は単純な平均値ではなく別途算出する必要がある。
        /// </summary>
        /// <param name="trackList"></param>
        /// <returns></returns>
        private static LookAtData calcLookAt(List<TrackData> trackList)
        {
            // Bounds start at the opposite extremes, so the first sample replaces all four.
            double latitudeMax = -90.0;
            double latitudeMin = 90.0;
            double longitudeMax = -180.0;
            double longitudeMin = 180.0;

            LookAtData result = new LookAtData();
            if (trackList != null && trackList.Count > 0)
            {
                foreach (TrackData td in trackList)
                {
                    if (latitudeMax < td.Latitude) { latitudeMax = td.Latitude; }
                    if (latitudeMin > td.Latitude) { latitudeMin = td.Latitude; }
                    if (longitudeMax < td.Longitude) { longitudeMax = td.Longitude; }
                    if (longitudeMin > td.Longitude) { longitudeMin = td.Longitude; }
                }

                // The time span runs from the first sample to the last in list order, not from the
                // earliest time to the latest.
                result.TimeSpan = new TimeSpanData()
                {
                    Begin = trackList[0].When,
                    End = trackList[trackList.Count - 1].When
                };

                double range;
                // Worked case: latitudes 35.0 to 35.1 and longitudes 139.0 to 139.2 give 11100 m
                // north-south and about 0.2 × cos(35.05°) × 110000 ≈ 18000 m east-west.
                double distanceX = longitudeMax - longitudeMin;
                double distanceY = latitudeMax - latitudeMin;
                double distanceYmeter = distanceY * 111000;  // 緯度の１度＝111km

                // This equation takes eatch range and convert it to meters
                double distanceXmeter =
                  distanceX * Math.Cos(Math.Abs((latitudeMin + distanceY / 2) / 180.0 * Math.PI)) * 110000;  // 経度は緯度差によって値が変わる。

                // 平均座標で時系列を取っていてはだめ。
                result.Longitude =
                  longitudeMin + distanceX / 2;
                // The view is centered on the middle of the bounding box; in the case above that
                // is longitude 139.1, latitude 35.05.
                result.Latitude =
                  latitudeMin + distanceY / 2;

                // range はどうやらAltitudeでの高度を調整するものっぽい。
                result.Range = (distanceYmeter > distanceXmeter) ? distanceYmeter : distanceXmeter;

                // Altitude, heading and tilt are zero. The range set above is the larger of the
                // two extents: about 18000 in the example, and zero for a single sample.
                result.Altitude = 0;
                result.Heading = 0;
                result.Tilt = 0;
            }

            // With a null or empty list, only the default clampToGround mode is set, so
            // createLookAt writes a LookAt holding just altitudeMode.
            return result;
        }

        /// <summary>
        /// LookAtクラスから文字列にする
        /// </summary>
        /// <param name="lookAtData"></param>
        /// <returns></returns>
        private static string createLookAt( LookAtData lookAtData )
        {
            // A missing view becomes an empty string, leaving its template slot or placemark line
            // blank.
            if( lookAtData == null )
            {
                return string.Empty;
            }

            StringBuilder sbLookAt = new StringBuilder();
            sbLookAt.AppendLine("<LookAt>");
            // Each optional element is written only when set, and times go through the nine-hour
            // shift to Z-marked text.
            if (lookAtData.TimeStamp.HasValue)
            {
                sbLookAt.AppendFormat("<gx:TimeStamp><when>{0}</when></gx:TimeStamp>", ConvDate2XmlYMD(lookAtData.TimeStamp));
                sbLookAt.AppendLine();
            }
            if (lookAtData.TimeSpan != null)
            {
                TimeSpanData ts = lookAtData.TimeSpan;
                // A span is written only when both ends are present.
                if( ts.Begin.HasValue && ts.End.HasValue)
                {
                    sbLookAt.AppendFormat("<gx:TimeSpan><begin>{0}</begin><end>{1}</end></gx:TimeSpan>", ConvDate2XmlYMD(ts.Begin), ConvDate2XmlYMD(ts.End));
                    sbLookAt.AppendLine();
                }
            }
            if( lookAtData.Longitude.HasValue )
            {
                sbLookAt.AppendFormat("<longitude>{0}</longitude>", lookAtData.Longitude);
                sbLookAt.AppendLine();
            }
            if( lookAtData.Latitude.HasValue )
            {
                sbLookAt.AppendFormat("<latitude>{0}</latitude>", lookAtData.Latitude);
                sbLookAt.AppendLine();
            }
            if( lookAtData.Altitude.HasValue )
            {
                sbLookAt.AppendFormat("<altitude>{0}</altitude>", lookAtData.Altitude);
                sbLookAt.AppendLine();
            }
            if( lookAtData.Heading.HasValue )
            {
                sbLookAt.AppendFormat("<heading>{0}</heading>", lookAtData.Heading);
                sbLookAt.AppendLine();
            }
            if( lookAtData.Tilt.HasValue )
            {
                sbLookAt.AppendFormat("<tilt>{0}</tilt>", lookAtData.Tilt);
                sbLookAt.AppendLine();
            }
            if( lookAtData.Range.HasValue )
            {
                sbLookAt.AppendFormat("<range>{0}</range>", lookAtData.Range);
                sbLookAt.AppendLine();
            }
            // altitudeMode is always written using the enum member's name, so the member names
            // must match KML's altitude mode values.
            sbLookAt.AppendFormat("<altitudeMode>{0}</altitudeMode>", lookAtData.AltitudeMode.ToString());
            sbLookAt.AppendLine();
            sbLookAt.AppendLine("</LookAt>");

            string result = sbLookAt.ToString().TrimEnd();

            return result;
        }
    }


    #region XMLの構造（仮）

    /// <summary>
    /// Model root. FolderList stays null until the first AddFolder, and ConvertKml treats null and
    /// empty alike; ConvertKml may also fill in LookAt.
    /// </summary>
    public class XmlData
    {
        public string Name { get; set; }
        public LookAtData LookAt { get; set; }
        public List<FolderData> FolderList { get; set; }
        public XmlData()
        {
            this.Name = null;
            this.LookAt = null;
            this.FolderList = null;
        }

        /// <summary>
        /// Creates the list on first use; folders are rendered in the order they are added.
        /// </summary>
        public void AddFolder( FolderData folderData )
        {
            if( this.FolderList == null ){
                this.FolderList = new List<FolderData>();
            }
            this.FolderList.Add( folderData );
        }
    }

    /// <summary>
    /// ビューポイントの情報
    /// </summary>
    public class LookAtData
    {
        // AltitudeModeは列挙されてる物以外は使わないので固定にしておく。
        public enum StructAltitudeMode { clampToGround, relativeToGround, absolute };
        /// <summary>
        /// Set to clampToGround by the constructor and written on every rendered LookAt.
        /// </summary>
        public StructAltitudeMode AltitudeMode { get; set; }

        public TimeSpanData TimeSpan { get; set; }
        public DateTime? TimeStamp { get; set; }
        public double? Longitude { get; set; }
        public double? Latitude { get; set; }
        public double? Altitude { get; set; }
        public double? Heading { get; set; }
        public double? Tilt { get; set; }
        public double? Range { get; set; }

        /// <summary>
        /// All view values start as null, so createLookAt leaves each one out unless a caller sets
        /// it.
        /// </summary>
        public LookAtData()
        {
            AltitudeMode = StructAltitudeMode.clampToGround;
            this.TimeSpan = null;
            this.TimeStamp = null;
            this.Longitude = null;
            this.Latitude = null;
            this.Altitude = null;
            this.Heading = null;
            this.Tilt = null;
            this.Range = null;
        }
    }

    #endregion

}
