/*
 * The program's images and fonts, embedded from the Resources folder (see the csproj). Every image
 * there is a blank placeholder and every font a renamed free font until real art exists.
 */
using System.Drawing;
using System.IO;

namespace SportsDriveRecorder.Properties
{
    internal static class Resources
    {
        private static Stream Open(string file)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("SportsDriveRecorder.Resources." + file);
        }

        // GDI+ reads the image from its stream for the Bitmap's whole life, so the stream stays open.
        private static Bitmap Image(string name) { return new Bitmap(Open(name + ".png")); }

        private static byte[] Font(string name)
        {
            using (Stream stream = Open(name + ".ttf"))
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        internal static byte[] Eurostile { get { return Font("Eurostile"); } }
        internal static byte[] Eurostile_Bold { get { return Font("Eurostile_Bold"); } }
        internal static byte[] Eurostile_Extended { get { return Font("Eurostile_Extended"); } }
        internal static byte[] Eurostile_Normal { get { return Font("Eurostile_Normal"); } }

        internal static Bitmap button_1modosu { get { return Image("button_1modosu"); } }
        internal static Bitmap button_1modosu_click { get { return Image("button_1modosu_click"); } }
        internal static Bitmap button_1modosu_off { get { return Image("button_1modosu_off"); } }
        internal static Bitmap button_back { get { return Image("button_back"); } }
        internal static Bitmap button_back_off { get { return Image("button_back_off"); } }
        internal static Bitmap button_back_on { get { return Image("button_back_on"); } }
        internal static Bitmap button_go { get { return Image("button_go"); } }
        internal static Bitmap button_go_off { get { return Image("button_go_off"); } }
        internal static Bitmap button_go_on { get { return Image("button_go_on"); } }
        internal static Bitmap button_koma_back { get { return Image("button_koma_back"); } }
        internal static Bitmap button_koma_back_off { get { return Image("button_koma_back_off"); } }
        internal static Bitmap button_koma_back_on { get { return Image("button_koma_back_on"); } }
        internal static Bitmap button_koma_go { get { return Image("button_koma_go"); } }
        internal static Bitmap button_koma_go_off { get { return Image("button_koma_go_off"); } }
        internal static Bitmap button_koma_go_on { get { return Image("button_koma_go_on"); } }
        internal static Bitmap button_mback { get { return Image("button_mback"); } }
        internal static Bitmap button_mback_off { get { return Image("button_mback_off"); } }
        internal static Bitmap button_mback_on { get { return Image("button_mback_on"); } }
        internal static Bitmap button_mgo { get { return Image("button_mgo"); } }
        internal static Bitmap button_mgo_off { get { return Image("button_mgo_off"); } }
        internal static Bitmap button_mgo_on { get { return Image("button_mgo_on"); } }
        internal static Bitmap button_play { get { return Image("button_play"); } }
        internal static Bitmap button_play_off { get { return Image("button_play_off"); } }
        internal static Bitmap button_play_on { get { return Image("button_play_on"); } }
        internal static Bitmap button_rapleset { get { return Image("button_rapleset"); } }
        internal static Bitmap button_rapleset_click { get { return Image("button_rapleset_click"); } }
        internal static Bitmap button_rapleset_off { get { return Image("button_rapleset_off"); } }
        internal static Bitmap button_startstop { get { return Image("button_startstop"); } }
        internal static Bitmap button_startstop_click { get { return Image("button_startstop_click"); } }
        internal static Bitmap button_startstop_off { get { return Image("button_startstop_off"); } }
        internal static Bitmap button_stop { get { return Image("button_stop"); } }
        internal static Bitmap button_stop_off { get { return Image("button_stop_off"); } }
        internal static Bitmap button_stop_on { get { return Image("button_stop_on"); } }
        internal static Bitmap button_temp { get { return Image("button_temp"); } }
        internal static Bitmap button_temp_off { get { return Image("button_temp_off"); } }
        internal static Bitmap button_temp_on { get { return Image("button_temp_on"); } }
        internal static Bitmap button_zoom_10 { get { return Image("button_zoom_10"); } }
        internal static Bitmap button_zoom_10_click { get { return Image("button_zoom_10_click"); } }
        internal static Bitmap button_zoom_20 { get { return Image("button_zoom_20"); } }
        internal static Bitmap button_zoom_20_click { get { return Image("button_zoom_20_click"); } }
        internal static Bitmap button_zoom_30 { get { return Image("button_zoom_30"); } }
        internal static Bitmap button_zoom_30_click { get { return Image("button_zoom_30_click"); } }
        internal static Bitmap button_zoom_40 { get { return Image("button_zoom_40"); } }
        internal static Bitmap button_zoom_40_click { get { return Image("button_zoom_40_click"); } }
        internal static Bitmap button_zoom_50 { get { return Image("button_zoom_50"); } }
        internal static Bitmap button_zoom_50_click { get { return Image("button_zoom_50_click"); } }
        internal static Bitmap parts_gps_off { get { return Image("parts_gps_off"); } }
        internal static Bitmap parts_gps_on { get { return Image("parts_gps_on"); } }
        internal static Bitmap parts_light { get { return Image("parts_light"); } }
        internal static Bitmap parts_light_off { get { return Image("parts_light_off"); } }
        internal static Bitmap parts_line { get { return Image("parts_line"); } }
        internal static Bitmap parts_map_obi_kahen { get { return Image("parts_map_obi_kahen"); } }
        internal static Bitmap parts_map_obi_moji { get { return Image("parts_map_obi_moji"); } }
        internal static Bitmap parts_marker_end { get { return Image("parts_marker_end"); } }
        internal static Bitmap parts_marker_g { get { return Image("parts_marker_g"); } }
        internal static Bitmap parts_marker_n1 { get { return Image("parts_marker_n1"); } }
        internal static Bitmap parts_marker_n2 { get { return Image("parts_marker_n2"); } }
        internal static Bitmap parts_marker_n3 { get { return Image("parts_marker_n3"); } }
        internal static Bitmap parts_marker_n4 { get { return Image("parts_marker_n4"); } }
        internal static Bitmap parts_marker_n5 { get { return Image("parts_marker_n5"); } }
        internal static Bitmap parts_marker_n6 { get { return Image("parts_marker_n6"); } }
        internal static Bitmap parts_marker_n7 { get { return Image("parts_marker_n7"); } }
        internal static Bitmap parts_marker_n8 { get { return Image("parts_marker_n8"); } }
        internal static Bitmap parts_marker_n9 { get { return Image("parts_marker_n9"); } }
        internal static Bitmap parts_marker_s { get { return Image("parts_marker_s"); } }
        internal static Bitmap parts_marker_start { get { return Image("parts_marker_start"); } }
        internal static Bitmap parts_marker_sw { get { return Image("parts_marker_sw"); } }
        internal static Bitmap parts_stopwatch_obi_moji { get { return Image("parts_stopwatch_obi_moji"); } }
        internal static Bitmap parts_vol { get { return Image("parts_vol"); } }
        internal static Bitmap parts_vol_off { get { return Image("parts_vol_off"); } }
        internal static Bitmap trackbar { get { return Image("trackbar"); } }
        internal static Bitmap trackbar_02 { get { return Image("trackbar_02"); } }
        internal static Bitmap trackbar_active { get { return Image("trackbar_active"); } }
        internal static Bitmap trackbar_back { get { return Image("trackbar_back"); } }
        internal static Bitmap trackbar_off { get { return Image("trackbar_off"); } }
        internal static Bitmap trackbar_select { get { return Image("trackbar_select"); } }
        internal static Bitmap trackbar_thumb { get { return Image("trackbar_thumb"); } }
        internal static Bitmap trackbar_thumb_min { get { return Image("trackbar_thumb_min"); } }
        internal static Bitmap trackcontrol_bak { get { return Image("trackcontrol_bak"); } }
    }
}
