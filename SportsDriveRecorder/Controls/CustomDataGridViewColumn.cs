using System.Drawing;
using System.Windows.Forms;
using SportsDriveRecorder.Interface;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 文字列の列 (ヘッダー・セルの背景画像は DataGridView が描きます)
    /// </summary>
    public class CustomDataGridViewTextBoxColumn : DataGridViewTextBoxColumn, IDataGridViewColumn
    {
        public Image ImageHeader { get; set; }
        public Image ImageCell { get; set; }
        public Image ImageCellSelected { get; set; }
    }

    /// <summary>
    /// 画像の列 (ヘッダー・セルの背景画像は DataGridView が描きます)
    /// </summary>
    public class CustomDataGridViewImageColumn : DataGridViewImageColumn, IDataGridViewColumn
    {
        public Image ImageHeader { get; set; }
        public Image ImageCell { get; set; }
        public Image ImageCellSelected { get; set; }
    }
}
