namespace DataLibrary.CommonConst
{
    /// <summary>
    /// 録画モード (1ファイルの記録時間: 高画質1分, 標準2分, 長時間4分)
    /// </summary>
    public enum RecMode
    {
        HIGH_QUALITY = 0,
        NOMAL = 1,
        LONG = 2,
    }
}
