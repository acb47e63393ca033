namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// 映像のチャンネル
    /// </summary>
    public enum PictureCh
    {
        CAMERA_FRONT = 0,
    }
}
