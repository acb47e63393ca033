namespace DataLibrary.Db.Types
{
    /// <summary>
    /// 記録端末の種類 (表示モードの選択に使用)
    /// </summary>
    public enum TerminalType
    {
        iPhone = 0,
        Android = 1,
    }
}
