/*
 * Loads four Eurostile fonts embedded as resources into one private font collection and hands out
 * Font objects from it. The static constructor runs once per process before first use. It writes
 * each resource to a new randomly named file under CommonConst.DIR_PATH_FONT and registers that
 * file; the files are not removed here, so each run adds four more. Every getter scans the shared
 * collection for an exact family name and builds a new Font sized in points, returning null when
 * no family has that name. Under Mono each file is also registered with fontconfig and fonts are
 * opened by family name, because libgdiplus gives no valid sizes for private-collection fonts.
 */
using SportsDriveRecorder.Const;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using SportsDriveRecorder.Properties;
using Microsoft.Win32;

namespace SportsDriveRecorder.Util
{
    class FontUtil
    {
        /// <summary>
        /// Shared by all getters and filled only in the static constructor.
        /// </summary>
        private static PrivateFontCollection pfc;

        private static readonly bool IsMono = System.Type.GetType("Mono.Runtime") != null;

        [System.Runtime.InteropServices.DllImport("libfontconfig.so.1")]
        private static extern bool FcConfigAppFontAddFile(System.IntPtr config, string file);

        /// <summary>
        /// Monoでは同じ名前のfontconfigのフォント (libgdiplusは追加したフォントの高さ等を返せない)
        /// </summary>
        private static FontFamily Family(FontFamily family) { return IsMono ? new FontFamily(family.Name) : family; }

        static FontUtil()
        {
            pfc = new PrivateFontCollection();
            // Load order does not matter, because getters search by family name rather than
            // position.
            AddFontCollection(Resources.Eurostile);
            AddFontCollection(Resources.Eurostile_Bold);
            AddFontCollection(Resources.Eurostile_Extended);
            AddFontCollection(Resources.Eurostile_Normal);
        }

        /// <summary>
        /// Eurostile
        /// </summary>
        public static Font GetFontEurostile(float emSize)
        {
            // Each call returns a new Font; Font is disposable, so the caller owns and should
            // dispose it.
            return FontUtil.GetFontEurostile(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostile
        /// </summary>
        public static Font GetFontEurostile(float emSize, FontStyle fontStyle)
        {
            Font font = null;
            foreach (FontFamily family in pfc.Families)
            {
                // The match is exact and case-sensitive against the family name stored in the font
                // file, not the resource name.
                if (family.Name == "Eurostile")
                {
                    font = new Font(Family(family), emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }
            return font;
        }

        /// <summary>
        /// Eurostile-Bold
        /// </summary>
        public static Font GetFontEurostileBold(float emSize)
        {
            return FontUtil.GetFontEurostileBold(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostile-Bold
        /// </summary>
        public static Font GetFontEurostileBold(float emSize, FontStyle fontStyle)
        {
            Font font = null;
            foreach (FontFamily family in pfc.Families)
            {
                if (family.Name == "Eurostile-Bold")
                {
                    font = new Font(Family(family), emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }
            return font;
        }

        /// <summary>
        /// Eurostile-Bold(Italic)
        /// </summary>
        public static Font GetFontEurostileBoldItalic(float emSize)
        {
            // Uses the same Eurostile-Bold family as GetFontEurostileBold; only the default style
            // differs, Italic instead of Regular.
            return FontUtil.GetFontEurostileBoldItalic(emSize, FontStyle.Italic);
        }

        /// <summary>
        /// Eurostile-Bold(Italic)
        /// </summary>
        public static Font GetFontEurostileBoldItalic(float emSize, FontStyle fontStyle)
        {
            Font font = null;
            foreach (FontFamily family in pfc.Families)
            {
                if (family.Name == "Eurostile-Bold")
                {
                    font = new Font(Family(family), emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }
            return font;
        }

        /// <summary>
        /// Eurostile Extended
        /// </summary>
        public static Font GetFontEurostileExtended(float emSize)
        {
            return FontUtil.GetFontEurostileExtended(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostile Extended
        /// </summary>
        public static Font GetFontEurostileExtended(float emSize, FontStyle fontStyle)
        {
            Font font = null;
            foreach (FontFamily family in pfc.Families)
            {
                // This family name has a space, unlike the hyphenated Bold and Normal names.
                if (family.Name == "Eurostile Extended")
                {
                    font = new Font(Family(family), emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }
            return font;
        }

        /// <summary>
        /// Eurostile-Normal
        /// </summary>
        public static Font GetFontEurostileNormal(float emSize)
        {
            return FontUtil.GetFontEurostileNormal(emSize, FontStyle.Regular);
        }

        /// <summary>
        /// Eurostile-Normal
        /// </summary>
        public static Font GetFontEurostileNormal(float emSize, FontStyle fontStyle)
        {
            Font font = null;
            foreach (FontFamily family in pfc.Families)
            {
                if (family.Name == "Eurostile-Normal")
                {
                    font = new Font(Family(family), emSize, fontStyle, GraphicsUnit.Point);
                    break;
                }
            }
            return font;
        }

        /// <summary>
        /// フォントコレクションに追加します。
        /// </summary>
        private static void AddFontCollection(byte[] fontBuf)
        {
            // CreateDirectory does nothing if the folder already exists. Each font is written
            // under a fresh random name rather than its own name.
            Directory.CreateDirectory(CommonConst.DIR_PATH_FONT);
            string path = FileUtil.CombinePath(CommonConst.DIR_PATH_FONT, Path.GetRandomFileName());
            File.WriteAllBytes(path, fontBuf);
            pfc.AddFontFile(path);
            if (IsMono) { FcConfigAppFontAddFile(System.IntPtr.Zero, path); }
        }
    }
}
