using System;
using System.Drawing;
using System.Windows.Forms;
using SportsDriveRecorder.Interface;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 一覧 (列の画像をヘッダー・セルの背景に描きます)
    /// </summary>
    public class DataGridView : System.Windows.Forms.DataGridView
    {
        private static readonly Image emptyImage = new Bitmap(1, 1);

        /// <summary>プログラムで移動する前の行 (描き直します)</summary>
        public int BeforeRowIndex
        {
            set { if (value >= 0 && value < RowCount) { InvalidateRow(value); } }
        }

        /// <summary>隠れている間に行が変わった時のスクロールバーを作り直します</summary>
        public void updateScrollBar()
        {
            ScrollBars bars = ScrollBars;
            ScrollBars = ScrollBars.None;
            ScrollBars = bars;
        }

        /// <summary>サムネイルがまだ無い行 (DBNull) の画像のセルは空の画像で描きます (Mono は DBNull を画像に変換できず例外になります)</summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == DBNull.Value && e.DesiredType == typeof(Image))
            {
                e.Value = emptyImage;
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            IDataGridViewColumn column = e.ColumnIndex < 0 ? null : Columns[e.ColumnIndex] as IDataGridViewColumn;
            Image img = column == null ? null : e.RowIndex < 0 ? column.ImageHeader
                : (e.State & DataGridViewElementStates.Selected) != 0 ? column.ImageCellSelected ?? column.ImageCell : column.ImageCell;
            // 画像の無い文字列のセルも背景はここで描き、CellPainting で描き足した文字 (イベント種別) を残します
            if ((img != null || (e.RowIndex >= 0 && column is DataGridViewTextBoxColumn)) && (e.PaintParts & DataGridViewPaintParts.Background) != 0)
            {
                if (img != null) { e.Graphics.DrawImage(img, e.CellBounds); }
                else
                {
                    using (Brush back = new SolidBrush((e.State & DataGridViewElementStates.Selected) != 0 ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
                    {
                        e.Graphics.FillRectangle(back, e.CellBounds);
                    }
                }
                e.Paint(e.CellBounds, e.PaintParts & ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground));
                e.Handled = true;
            }
            base.OnCellPainting(e);
        }
    }
}
