namespace DataLibrary.BackUp
{
    /// <summary>
    /// Placeholder: the program imports this namespace (frmMain.Toolbar.cs); the backup itself is done by
    /// the program's BackupDialog and IOUtil, so nothing lives here yet.
    /// </summary>
    public static class BackUpInfo { }
}
