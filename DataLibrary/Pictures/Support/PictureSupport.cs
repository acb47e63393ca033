namespace DataLibrary.Pictures.Support
{
    /// <summary>
    /// Placeholder: the program imports this namespace (frmMain.Toolbar.cs); the picture data types live
    /// in DataLibrary.Pictures.Types, so nothing lives here yet.
    /// </summary>
    public static class PictureSupport { }
}
