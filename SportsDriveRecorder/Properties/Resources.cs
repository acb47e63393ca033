/*
 * The program's images and fonts, embedded from the Resources folder (see the csproj). Every image
 * there is a blank placeholder and every font a renamed free font until real art exists.
 */
using System.Drawing;
using System.IO;

namespace SportsDriveRecorder.Properties
{
    /// <summary>
    /// Exposes embedded images and fonts by name, reading them from the assembly's manifest
    /// resources on every access; nothing is cached.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Builds the manifest name by prefixing the file, e.g. "button_play.png" becomes
        /// "SportsDriveRecorder.Resources.button_play.png". The lookup is case-sensitive, and a
        /// name that matches no resource yields null.
        /// </summary>
        private static Stream Open(string file)
        {
            // A null stream here makes GetImage and Font throw rather than return an empty value.
            return typeof(Resources).Assembly.GetManifestResourceStream("SportsDriveRecorder.Resources." + file);
        }

        /// <summary>名前で画像を取得します (GDI+ reads the image from its stream for the Bitmap's whole life, so the stream stays open)</summary>
        internal static Bitmap GetImage(string name) { return new Bitmap(Open(name + ".png")); }

        /// <summary>
        /// Returns the whole .ttf file as raw bytes; each call reads the resource again and yields
        /// a fresh array.
        /// </summary>
        private static byte[] Font(string name)
        {
            // Both streams are disposed on return, unlike the image stream, because the bytes are
            // fully copied out first.
            using (Stream stream = Open(name + ".ttf"))
            using (MemoryStream memory = new MemoryStream())
            {
                // CopyTo reads from the stream's current position to its end; a freshly opened
                // resource stream starts at zero, so the entire file is copied.
                stream.CopyTo(memory);
                // ToArray returns a new array trimmed to the bytes written, so callers can change
                // it without affecting later reads.
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Each font property maps its name to "&lt;name&gt;.ttf", e.g. Eurostile reads
        /// "SportsDriveRecorder.Resources.Eurostile.ttf".
        /// </summary>
        internal static byte[] Eurostile { get { return Font("Eurostile"); } }
        internal static byte[] Eurostile_Bold { get { return Font("Eurostile_Bold"); } }
        internal static byte[] Eurostile_Extended { get { return Font("Eurostile_Extended"); } }
        /// <summary>
        /// Like the other font properties, repeated reads of the same property allocate separate
        /// arrays of identical content.
        /// </summary>
        internal static byte[] Eurostile_Normal { get { return Font("Eurostile_Normal"); } }

        /// <summary>
        /// Each image property returns GetImage with its own name, so the file is
        /// "&lt;name&gt;.png"; every read creates a new Bitmap that the caller owns and nothing
        /// here keeps or disposes.
        /// </summary>
        internal static Bitmap button_1modosu { get { return GetImage("button_1modosu"); } }
        internal static Bitmap button_1modosu_click { get { return GetImage("button_1modosu_click"); } }
        internal static Bitmap button_1modosu_off { get { return GetImage("button_1modosu_off"); } }
        internal static Bitmap button_back { get { return GetImage("button_back"); } }
        internal static Bitmap button_back_off { get { return GetImage("button_back_off"); } }
        internal static Bitmap button_back_on { get { return GetImage("button_back_on"); } }
        internal static Bitmap button_circle { get { return GetImage("button_circle"); } }
        internal static Bitmap button_circle_on { get { return GetImage("button_circle_on"); } }
        internal static Bitmap button_cut { get { return GetImage("button_cut"); } }
        internal static Bitmap button_cut_off { get { return GetImage("button_cut_off"); } }
        internal static Bitmap button_cut_on { get { return GetImage("button_cut_on"); } }
        /// <summary>
        /// Variant properties such as button_fullscreen, button_fullscreen_off and
        /// button_fullscreen_on are separate resources, each loaded independently with its own
        /// stream.
        /// </summary>
        internal static Bitmap button_fullscreen { get { return GetImage("button_fullscreen"); } }
        internal static Bitmap button_fullscreen_off { get { return GetImage("button_fullscreen_off"); } }
        internal static Bitmap button_fullscreen_on { get { return GetImage("button_fullscreen_on"); } }
        internal static Bitmap button_go { get { return GetImage("button_go"); } }
        internal static Bitmap button_go_off { get { return GetImage("button_go_off"); } }
        internal static Bitmap button_go_on { get { return GetImage("button_go_on"); } }
        internal static Bitmap button_googleearth { get { return GetImage("button_googleearth"); } }
        internal static Bitmap button_googleearth_off { get { return GetImage("button_googleearth_off"); } }
        internal static Bitmap button_googleearth_on { get { return GetImage("button_googleearth_on"); } }
        internal static Bitmap button_koma_back { get { return GetImage("button_koma_back"); } }
        internal static Bitmap button_koma_back_off { get { return GetImage("button_koma_back_off"); } }
        internal static Bitmap button_koma_back_on { get { return GetImage("button_koma_back_on"); } }
        internal static Bitmap button_koma_go { get { return GetImage("button_koma_go"); } }
        internal static Bitmap button_koma_go_off { get { return GetImage("button_koma_go_off"); } }
        internal static Bitmap button_koma_go_on { get { return GetImage("button_koma_go_on"); } }
        internal static Bitmap button_map { get { return GetImage("button_map"); } }
        internal static Bitmap button_map_hide { get { return GetImage("button_map_hide"); } }
        internal static Bitmap button_map_hide_on { get { return GetImage("button_map_hide_on"); } }
        internal static Bitmap button_map_on { get { return GetImage("button_map_on"); } }
        /// <summary>
        /// Digits in names like button_maxg_05 or button_maxg_30 are only part of the file name;
        /// nothing here parses or compares them.
        /// </summary>
        internal static Bitmap button_maxg_05 { get { return GetImage("button_maxg_05"); } }
        internal static Bitmap button_maxg_05_on { get { return GetImage("button_maxg_05_on"); } }
        internal static Bitmap button_maxg_10 { get { return GetImage("button_maxg_10"); } }
        internal static Bitmap button_maxg_10_on { get { return GetImage("button_maxg_10_on"); } }
        internal static Bitmap button_maxg_15 { get { return GetImage("button_maxg_15"); } }
        internal static Bitmap button_maxg_15_on { get { return GetImage("button_maxg_15_on"); } }
        internal static Bitmap button_maxg_20 { get { return GetImage("button_maxg_20"); } }
        internal static Bitmap button_maxg_20_on { get { return GetImage("button_maxg_20_on"); } }
        internal static Bitmap button_maxg_25 { get { return GetImage("button_maxg_25"); } }
        internal static Bitmap button_maxg_25_on { get { return GetImage("button_maxg_25_on"); } }
        internal static Bitmap button_maxg_30 { get { return GetImage("button_maxg_30"); } }
        internal static Bitmap button_maxg_30_on { get { return GetImage("button_maxg_30_on"); } }
        /// <summary>
        /// Renaming a property alone does not change which file it loads only if the string literal
        /// is left alone; property name and literal must be edited together to stay matched.
        /// </summary>
        internal static Bitmap button_mback { get { return GetImage("button_mback"); } }
        internal static Bitmap button_mback_off { get { return GetImage("button_mback_off"); } }
        internal static Bitmap button_mback_on { get { return GetImage("button_mback_on"); } }
        internal static Bitmap button_mgo { get { return GetImage("button_mgo"); } }
        internal static Bitmap button_mgo_off { get { return GetImage("button_mgo_off"); } }
        internal static Bitmap button_mgo_on { get { return GetImage("button_mgo_on"); } }
        internal static Bitmap button_open { get { return GetImage("button_open"); } }
        internal static Bitmap button_open_off { get { return GetImage("button_open_off"); } }
        internal static Bitmap button_open_on { get { return GetImage("button_open_on"); } }
        internal static Bitmap button_play { get { return GetImage("button_play"); } }
        internal static Bitmap button_play_off { get { return GetImage("button_play_off"); } }
        internal static Bitmap button_play_on { get { return GetImage("button_play_on"); } }
        internal static Bitmap button_popup { get { return GetImage("button_popup"); } }
        internal static Bitmap button_popup_on { get { return GetImage("button_popup_on"); } }
        /// <summary>
        /// A property whose literal does not match an embedded file compiles fine and only fails
        /// when read, because the stream lookup returns null.
        /// </summary>
        internal static Bitmap button_rapleset { get { return GetImage("button_rapleset"); } }
        internal static Bitmap button_rapleset_click { get { return GetImage("button_rapleset_click"); } }
        internal static Bitmap button_rapleset_off { get { return GetImage("button_rapleset_off"); } }
        internal static Bitmap button_setting { get { return GetImage("button_setting"); } }
        internal static Bitmap button_setting_off { get { return GetImage("button_setting_off"); } }
        internal static Bitmap button_setting_on { get { return GetImage("button_setting_on"); } }
        internal static Bitmap button_snapshot { get { return GetImage("button_snapshot"); } }
        internal static Bitmap button_snapshot_off { get { return GetImage("button_snapshot_off"); } }
        internal static Bitmap button_snapshot_on { get { return GetImage("button_snapshot_on"); } }
        internal static Bitmap button_speed { get { return GetImage("button_speed"); } }
        internal static Bitmap button_speed_on { get { return GetImage("button_speed_on"); } }
        /// <summary>
        /// Suffixes such as _click, _off and _on appear here as plain name text; the class treats
        /// every variant the same way.
        /// </summary>
        internal static Bitmap button_startstop { get { return GetImage("button_startstop"); } }
        internal static Bitmap button_startstop_click { get { return GetImage("button_startstop_click"); } }
        internal static Bitmap button_startstop_off { get { return GetImage("button_startstop_off"); } }
        internal static Bitmap button_stop { get { return GetImage("button_stop"); } }
        internal static Bitmap button_stop_off { get { return GetImage("button_stop_off"); } }
        internal static Bitmap button_stop_on { get { return GetImage("button_stop_on"); } }
        internal static Bitmap button_stopwatch { get { return GetImage("button_stopwatch"); } }
        internal static Bitmap button_stopwatch_off { get { return GetImage("button_stopwatch_off"); } }
        internal static Bitmap button_stopwatch_on { get { return GetImage("button_stopwatch_on"); } }
        internal static Bitmap button_temp { get { return GetImage("button_temp"); } }
        internal static Bitmap button_temp_off { get { return GetImage("button_temp_off"); } }
        internal static Bitmap button_temp_on { get { return GetImage("button_temp_on"); } }
        /// <summary>
        /// button_zoom_10 through button_zoom_50 and their _click forms are ten distinct resources,
        /// e.g. button_zoom_20_click loads "button_zoom_20_click.png".
        /// </summary>
        internal static Bitmap button_zoom { get { return GetImage("button_zoom"); } }
        internal static Bitmap button_zoom_10 { get { return GetImage("button_zoom_10"); } }
        internal static Bitmap button_zoom_10_click { get { return GetImage("button_zoom_10_click"); } }
        internal static Bitmap button_zoom_20 { get { return GetImage("button_zoom_20"); } }
        internal static Bitmap button_zoom_20_click { get { return GetImage("button_zoom_20_click"); } }
        internal static Bitmap button_zoom_30 { get { return GetImage("button_zoom_30"); } }
        internal static Bitmap button_zoom_30_click { get { return GetImage("button_zoom_30_click"); } }
        internal static Bitmap button_zoom_40 { get { return GetImage("button_zoom_40"); } }
        internal static Bitmap button_zoom_40_click { get { return GetImage("button_zoom_40_click"); } }
        internal static Bitmap button_zoom_50 { get { return GetImage("button_zoom_50"); } }
        internal static Bitmap button_zoom_50_click { get { return GetImage("button_zoom_50_click"); } }
        internal static Bitmap button_zoom_off { get { return GetImage("button_zoom_off"); } }
        internal static Bitmap button_zoom_on { get { return GetImage("button_zoom_on"); } }
        /// <summary>
        /// The parts_ images use the same lookup; the prefix is just part of each resource name.
        /// </summary>
        internal static Bitmap parts_gps_off { get { return GetImage("parts_gps_off"); } }
        internal static Bitmap parts_gps_on { get { return GetImage("parts_gps_on"); } }
        internal static Bitmap parts_kmh { get { return GetImage("parts_kmh"); } }
        internal static Bitmap parts_light { get { return GetImage("parts_light"); } }
        internal static Bitmap parts_light_off { get { return GetImage("parts_light_off"); } }
        internal static Bitmap parts_line { get { return GetImage("parts_line"); } }
        internal static Bitmap parts_map_obi_kahen { get { return GetImage("parts_map_obi_kahen"); } }
        internal static Bitmap parts_map_obi_moji { get { return GetImage("parts_map_obi_moji"); } }
        /// <summary>
        /// parts_marker_n1 to parts_marker_n9 are nine separate files; no index maps a number to a
        /// marker, so each is reached only through its own property.
        /// </summary>
        internal static Bitmap parts_marker_end { get { return GetImage("parts_marker_end"); } }
        internal static Bitmap parts_marker_g { get { return GetImage("parts_marker_g"); } }
        internal static Bitmap parts_marker_n1 { get { return GetImage("parts_marker_n1"); } }
        internal static Bitmap parts_marker_n2 { get { return GetImage("parts_marker_n2"); } }
        internal static Bitmap parts_marker_n3 { get { return GetImage("parts_marker_n3"); } }
        internal static Bitmap parts_marker_n4 { get { return GetImage("parts_marker_n4"); } }
        internal static Bitmap parts_marker_n5 { get { return GetImage("parts_marker_n5"); } }
        internal static Bitmap parts_marker_n6 { get { return GetImage("parts_marker_n6"); } }
        internal static Bitmap parts_marker_n7 { get { return GetImage("parts_marker_n7"); } }
        internal static Bitmap parts_marker_n8 { get { return GetImage("parts_marker_n8"); } }
        internal static Bitmap parts_marker_n9 { get { return GetImage("parts_marker_n9"); } }
        internal static Bitmap parts_marker_s { get { return GetImage("parts_marker_s"); } }
        internal static Bitmap parts_marker_start { get { return GetImage("parts_marker_start"); } }
        internal static Bitmap parts_marker_sw { get { return GetImage("parts_marker_sw"); } }
        internal static Bitmap parts_stopwatch_obi_moji { get { return GetImage("parts_stopwatch_obi_moji"); } }
        internal static Bitmap parts_vol { get { return GetImage("parts_vol"); } }
        internal static Bitmap parts_vol_off { get { return GetImage("parts_vol_off"); } }
        /// <summary>
        /// trackbar and trackbar_02 read different files, "trackbar.png" and "trackbar_02.png",
        /// despite the shared prefix.
        /// </summary>
        internal static Bitmap trackbar { get { return GetImage("trackbar"); } }
        internal static Bitmap trackbar_02 { get { return GetImage("trackbar_02"); } }
        internal static Bitmap trackbar_active { get { return GetImage("trackbar_active"); } }
        internal static Bitmap trackbar_back { get { return GetImage("trackbar_back"); } }
        internal static Bitmap trackbar_off { get { return GetImage("trackbar_off"); } }
        internal static Bitmap trackbar_select { get { return GetImage("trackbar_select"); } }
        internal static Bitmap trackbar_thumb { get { return GetImage("trackbar_thumb"); } }
        internal static Bitmap trackbar_thumb_min { get { return GetImage("trackbar_thumb_min"); } }
        /// <summary>
        /// Because each Bitmap keeps its resource stream for life, holding many of these images
        /// also holds that many open streams until they are disposed.
        /// </summary>
        internal static Bitmap trackcontrol_bak { get { return GetImage("trackcontrol_bak"); } }
    }
}
