/*
 * Typed access to user-scoped settings stored through ApplicationSettingsBase. Default is the one
 * shared, synchronized instance; each property reads and writes the base indexer under a string
 * key equal to its own name. A value never stored yet comes from its DefaultSettingValue text,
 * converted to the property's type. Changes persist only when Save is called, as Program does
 * after setting IsUpgrade and after clearing pathPrevTmp.
 */
using System.Configuration;

namespace SportsDriveRecorder.Properties
{
    /// <summary>
    /// ユーザー設定 (user scope; the defaults stand in the attributes)
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so indexer reads and writes from several threads are
        /// serialized; all callers share this one object.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// Stays false until Program's one-time Upgrade step sets and saves it, so that step runs
        /// once per settings store.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IsUpgrade
        {
            // The key must match a declared setting name, or the indexer throws; the cast assumes
            // the stored value has this type.
            get { return (bool)this["IsUpgrade"]; }
            set { this["IsUpgrade"] = value; }
        }

        /// <summary>
        /// An empty default means no folder; Program only deletes it when Directory.Exists reports
        /// true, which an empty path never does.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string pathPrevTmp
        {
            get { return (string)this["pathPrevTmp"]; }
            set { this["pathPrevTmp"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool axInstalled
        {
            get { return (bool)this["axInstalled"]; }
            set { this["axInstalled"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string version
        {
            get { return (string)this["version"]; }
            set { this["version"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string pathFilePC
        {
            get { return (string)this["pathFilePC"]; }
            set { this["pathFilePC"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string pathDirCard
        {
            get { return (string)this["pathDirCard"]; }
            set { this["pathDirCard"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string pathDirSetting
        {
            get { return (string)this["pathDirSetting"]; }
            set { this["pathDirSetting"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string pathDirSnapShot
        {
            get { return (string)this["pathDirSnapShot"]; }
            set { this["pathDirSnapShot"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string pathDirCut
        {
            get { return (string)this["pathDirCut"]; }
            set { this["pathDirCut"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string pathDirGoogleEarth
        {
            get { return (string)this["pathDirGoogleEarth"]; }
            set { this["pathDirGoogleEarth"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string pathBackup
        {
            get { return (string)this["pathBackup"]; }
            set { this["pathBackup"] = value; }
        }

        /// <summary>
        /// The text "1" is converted to the double 1.0 on first read.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public double dispMaxG
        {
            get { return (double)this["dispMaxG"]; }
            set { this["dispMaxG"] = value; }
        }

        /// <summary>
        /// Defaults are "True" here and for dispCircleChart, while the expDlg flags below start
        /// "False".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool dispSpeed
        {
            get { return (bool)this["dispSpeed"]; }
            set { this["dispSpeed"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool dispCircleChart
        {
            get { return (bool)this["dispCircleChart"]; }
            set { this["dispCircleChart"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool expDlgDatetime
        {
            get { return (bool)this["expDlgDatetime"]; }
            set { this["expDlgDatetime"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool expDlgSpeed
        {
            get { return (bool)this["expDlgSpeed"]; }
            set { this["expDlgSpeed"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool expDlgAcceleration
        {
            get { return (bool)this["expDlgAcceleration"]; }
            set { this["expDlgAcceleration"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool expDlgPoint
        {
            get { return (bool)this["expDlgPoint"]; }
            set { this["expDlgPoint"] = value; }
        }

        /// <summary>
        /// Stored as decimal, so the default text "16" becomes 16m; callers receive decimal, not
        /// int.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("16")]
        public decimal iniVolume
        {
            get { return (decimal)this["iniVolume"]; }
            set { this["iniVolume"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool iniIsMute
        {
            get { return (bool)this["iniIsMute"]; }
            set { this["iniIsMute"] = value; }
        }

        /// <summary>
        /// Default text "1.0" converts to the decimal 1.0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1.0")]
        public decimal iniGamma
        {
            get { return (decimal)this["iniGamma"]; }
            set { this["iniGamma"] = value; }
        }

        /// <summary>
        /// The map zoom and center values are kept as strings, empty by default; converting them to
        /// numbers, and handling the empty case, is left to the callers.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string iniMapZoom
        {
            get { return (string)this["iniMapZoom"]; }
            set { this["iniMapZoom"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string iniMapCenterLat
        {
            get { return (string)this["iniMapCenterLat"]; }
            set { this["iniMapCenterLat"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string iniMapCenterLng
        {
            get { return (string)this["iniMapCenterLng"]; }
            set { this["iniMapCenterLng"] = value; }
        }

        /// <summary>
        /// Defaults to true until a caller stores and saves a different value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool iniMapDispBalloon
        {
            get { return (bool)this["iniMapDispBalloon"]; }
            set { this["iniMapDispBalloon"] = value; }
        }
    }
}
