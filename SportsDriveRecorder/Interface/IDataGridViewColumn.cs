/*
 * Defines image properties for custom DataGridView columns: one for the header, one for cells and
 * one for selected cells. The attributes make each appear in the designer's property grid under a
 * custom category with a null default.
 */
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;


namespace SportsDriveRecorder.Interface
{
    public interface IDataGridViewColumn
    {
		[Browsable(true), Category("QTENカスタム"), Description("列ヘッダーに表示されるイメージです。"), DefaultValue(null)]
        Image ImageHeader
        {
            set;
            get;
        }

        [Browsable(true), Category("QTENカスタム"), Description("セルに表示されるイメージです。"), DefaultValue(null)]
        Image ImageCell
        {
            set;
            get;
        }
        [Browsable(true), Category("QTENカスタム"), Description("選択された状態でセルに表示されるイメージです。"), DefaultValue(null)]
        Image ImageCellSelected
        {
            set;
            get;
        }

    }
}
