using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 一覧のタブ
    /// </summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
    }

    /// <summary>
    /// 一覧のタブページ
    /// </summary>
    public class CustomTabPage : TabPage
    {
    }
}
