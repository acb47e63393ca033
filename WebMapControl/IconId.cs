namespace WebMapControl
{
    /// <summary>
    /// 自車アイコンの種類 (進行方向)
    /// Icon0 .. Icon7: heading north, north-east, east, south-east, south, south-west, west, north-west;
    /// Icon8: no heading known (stopped or no position).
    /// </summary>
    public enum IconId
    {
        Icon0 = 0,
        Icon1 = 1,
        Icon2 = 2,
        Icon3 = 3,
        Icon4 = 4,
        Icon5 = 5,
        Icon6 = 6,
        Icon7 = 7,
        Icon8 = 8,
    }
}
