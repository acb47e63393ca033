/*
 * Holds a frame filter for the main form: an entry passes when its key is at or before the
 * playback panel's current frame and its frame is flagged enabled.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DataLibrary.Const;
using DataLibrary.Pictures.Types;
using DataLibrary.Util;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Controls.Small;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder
{
    public partial class frmMain : Form
    {
        private bool IsEnabledFrameUntilCurrent(KeyValuePair<int, VideoFrame> info) { return (info.Key <= this.playMoviePanel.CurrentFrame) && info.Value.Ex.IsFrameEnable; }
    }
}
