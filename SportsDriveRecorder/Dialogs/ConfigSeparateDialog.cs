/*
 * Lets the user edit a recorder's settings and writes them to a file in the chosen folder. On load
 * it fills six int/name lookup tables for the combo boxes and pre-fills every control from the
 * SettingInfo the caller passed in. Each sensitivity setting has a NumericUpDown and a TrackBar
 * whose ValueChanged handlers keep each other in step. On OK it builds a fresh SettingInfo from
 * the controls and saves it. It then reloads the file into a second instance and compares the two,
 * deleting the file if they differ. The dialog closes with OK only after that check passes.
 */
using System;
using DataLibrary.Util;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// セパレートタイプのconfig設定ダイアログ
    /// </summary>
    public partial class ConfigSeparateDialog : CustomDialog
    {
        /// <summary>動画・音声ファイル格納用フォルダ</summary>
        private string defaultDirPath;

        /// <summary>映像・音声情報コンポーネント</summary>
        private SettingInfo settingInfo;

        /// <summary>
        /// 動画・音声ファイル格納用フォルダプロパティ
        /// </summary>
        public string DefaultDirPath
        {
            get
            {
                return defaultDirPath;
            }
            set
            {
                // Read only by the OK handler, which combines it with the fixed write file name,
                // so it must be set before the user presses OK.
                defaultDirPath = value;
            }
        }

        /// <summary>
        /// 映像・音声情報コンポーネントプロパティ
        /// </summary>
        public SettingInfo SettingInfo
        {
            get
            {
                return settingInfo;
            }
            set
            {
                // Read only in Dialog_Load, so it must be assigned before the dialog is shown; if
                // it is null, the controls keep their defaults and nothing is read.
                settingInfo = value;
            }
        }

        // センサー・横軸感度の固定値
        private readonly decimal SENSOR_NORMAL = 0.50m; // 標準
        /// <summary>
        /// In G. Lower than SENSOR_NORMAL because a lower threshold detects more easily; on the
        /// inverted trackbar 0.45 sits at position 55, right of the 0.50 midpoint and toward the 高
        /// label.
        /// </summary>
        private readonly decimal SENSOR_HIGH = 0.45m;   // 高感度
        /// <summary>
        /// Maps to trackbar position 40, the middle of the 30–50 guidance range.
        /// </summary>
        private readonly decimal GUIDANCE_SENSOR_NORMAL = 0.40m; // エコガイダンス標準
        /// <summary>
        /// Maps to trackbar position 50, the far right (高) end of the inverted guidance trackbar.
        /// </summary>
        private readonly decimal GUIDANCE_SENSOR_HIGH = 0.30m;   // エコガイダンス高感度

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigSeparateDialog()
        {
            // Sets the designer defaults, already matched between each NumericUpDown and its
            // TrackBar, before Load runs.
            InitializeComponent();
        }
        #endregion

        #region 画面が読み込まれたときの処理（ConfigSeparateDialog_Load）
        /// <summary>
        /// ConfigSeparateDialogが読み込まれたときの処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void Dialog_Load(object sender, EventArgs e)
        {
            // 録音 コンボボックスの設定
            if (tblRec.Rows.Count == 0)
            {
                // Rows are added only when the table is empty, so a second Load does not duplicate
                // entries. The Id column is typed int, which the casts in the OK handler rely on.
                tblRec.Rows.Add(1, "する");
                tblRec.Rows.Add(0, "しない");
            }
            // ブザー・サイズ 動作ブザー コンボボックスの設定
            if (tblBuzzerAction.Rows.Count == 0)
            {
                tblBuzzerAction.Rows.Add(0, "小");
                tblBuzzerAction.Rows.Add(1, "大");
                tblBuzzerAction.Rows.Add(2, "消音");
            }
            // ブザー・サイズ 操作ブザー コンボボックスの設定
            if (tblBuzzerOperation.Rows.Count == 0)
            {
                tblBuzzerOperation.Rows.Add(0, "小");
                tblBuzzerOperation.Rows.Add(1, "大");
                tblBuzzerOperation.Rows.Add(2, "消音");
            }
            // ブザー・サイズ カード未挿入エラーブザー コンボボックスの設定
            if (tblBuzzerNoCard.Rows.Count == 0)
            {
                tblBuzzerNoCard.Rows.Add(0, "小");
                tblBuzzerNoCard.Rows.Add(1, "大");
                tblBuzzerNoCard.Rows.Add(2, "消音");
            }
            // 録画品質 コンボボックスの設定
            if (tblQuality.Rows.Count == 0)
            {
                tblQuality.Rows.Add(0, "高画質モード");
                tblQuality.Rows.Add(1, "標準モード");
                tblQuality.Rows.Add(2, "長時間モード");
            }
            // 音量 コンボボックスの設定
            if (tblGuidanceVolume.Rows.Count == 0)
            {
                tblGuidanceVolume.Rows.Add(0, "小");
                tblGuidanceVolume.Rows.Add(1, "大");
                tblGuidanceVolume.Rows.Add(2, "消音");
            }

            // 各コンボボックスの初期値設定
            cmbRec.SelectedValue = 1;
            // Id 1 is the starting choice for every combo; these stand whenever the file has no
            // value or an out-of-range one.
            cmbBuzzerAction.SelectedValue = 1;
            cmbBuzzerOperation.SelectedValue = 1;
            cmbBuzzerNoCard.SelectedValue = 1;
            cmbQuality.SelectedValue = 1;
            cmbGuidanceVolume.SelectedValue = 1;

            // Without a SettingInfo, the controls keep the defaults set above.
            if (null != settingInfo)
            {
                // Each field has its own try, so one unreadable value does not stop the others
                // from loading; only the device-type read and failures inside the inner catches
                // reach the outer catch.
                try
                {
                    // G_TRG_LEVEL
                    try
                    {
                        int? gTrgLevel = settingInfo.GetGTrgLevel();
                        if (null != gTrgLevel)
                        {
                            // File values are hundredths of a G; for example, 45 becomes 0.45
                            // before the range check.
                            decimal value = (decimal)gTrgLevel / 100m;
                            // A value outside the control's Minimum and Maximum is ignored rather
                            // than clamped, leaving the designer default of 0.50.
                            if (SettingInfo.checkRange(value, nmrDtlSns.Minimum, nmrDtlSns.Maximum, true))
                            {
                                nmrDtlSns.Value = value;
                            }
                        }
                    }
                    catch
                    {
                        // 初期値
                        nmrDtlSns.Value = 0.50m;
                    }
                    // G_TRG_CROSS
                    try
                    {
                        int? gTrgCross = settingInfo.GetGTrgCross();
                        if (null != gTrgCross)
                        {
                            decimal value = (decimal)gTrgCross / 100m;
                            if (SettingInfo.checkRange(value, nmrDtlCrs.Minimum, nmrDtlCrs.Maximum, true))
                            {
                                nmrDtlCrs.Value = value;
                            }
                        }
                    }
                    catch
                    {
                        // 初期値
                        nmrDtlCrs.Value = 0.10m;
                    }
                    // MOD_ANGLE
                    try
                    {
                        bool? modSw;
                        int? modAngle;
                        // Both outputs must be non-null to apply the angle; the switch value is
                        // not otherwise used here, and OK always writes it as false.
                        settingInfo.GetModAngle(out modSw, out modAngle);

                        if (null != modSw && null != modAngle && SettingInfo.checkRange((decimal)modAngle, nmrDtlAngle.Minimum, nmrDtlAngle.Maximum, true))
                        {
                            nmrDtlAngle.Value = (decimal)modAngle;
                        }
                    }
                    catch
                    {
                        // 初期値
                        nmrDtlAngle.Value = 0.00m;
                    }
                    // QUALITY_MODE
                    try
                    {
                        int? qualityMode = settingInfo.GetQualityMode();
                        // Accepted only within 0–2, the Ids present in tblQuality; other values
                        // leave Id 1 selected.
                        if (null != qualityMode && SettingInfo.checkRange((int)qualityMode, 0, 2, true))
                        {
                            cmbQuality.SelectedValue = qualityMode;
                        }
                    }
                    catch
                    {
                        // Falls back to Id 1, the same default chosen before the read.
                        cmbQuality.SelectedValue = 1;
                    }
                    // REC_SOUND
                    try
                    {
                        int? recSound = settingInfo.GetRecSound();
                        // The recording table has only Ids 0 and 1, hence the narrower range.
                        if (null != recSound && SettingInfo.checkRange((int)recSound, 0, 1, true))
                        {
                            cmbRec.SelectedValue = recSound;
                        }
                    }
                    catch
                    {
                        cmbRec.SelectedValue = 1;
                    }
                    // BUZZ_ACTION
                    try
                    {
                        int? buzzAction = settingInfo.GetBuzzAction();
                        if (null != buzzAction && SettingInfo.checkRange((int)buzzAction, 0, 2, true))
                        {
                            cmbBuzzerAction.SelectedValue = buzzAction;
                        }
                    }
                    catch
                    {
                        cmbBuzzerAction.SelectedValue = 1;
                    }
                    // BUZZ_OPERATION
                    try
                    {
                        int? buzzOperation = settingInfo.GetBuzzOperation();
                        if (null != buzzOperation && SettingInfo.checkRange((int)buzzOperation, 0, 2, true))
                        {
                            cmbBuzzerOperation.SelectedValue = buzzOperation;
                        }
                    }
                    catch
                    {
                        cmbBuzzerOperation.SelectedValue = 1;
                    }
                    // BUZZ_NOCARD
                    try
                    {
                        int? buzzNoCard = settingInfo.GetBuzzNoCard();
                        if (null != buzzNoCard && SettingInfo.checkRange((int)buzzNoCard, 0, 2, true))
                        {
                            cmbBuzzerNoCard.SelectedValue = buzzNoCard;
                        }
                    }
                    catch
                    {
                        cmbBuzzerNoCard.SelectedValue = 1;
                    }
                    // G_GDC_LEVEL
                    try
                    {
                        int? gGdcLevel = settingInfo.GetGGdcLevel();
                        if (null != gGdcLevel)
                        {
                            // Example: 35 becomes 0.35, which must fall within the numeric's range
                            // of 0.30 to 0.50.
                            decimal value = (decimal)gGdcLevel / 100m;
                            if (SettingInfo.checkRange(value, nmrGdcSns.Minimum, nmrGdcSns.Maximum, true))
                            {
                                nmrGdcSns.Value = value;
                            }
                        }
                    }
                    catch
                    {
                        nmrGdcSns.Value = 0.40m;
                    }
                    // GUIDANCE_VOLUME
                    try
                    {
                        int? guidanceVolume = settingInfo.GetGuidanceVolume();
                        if (null != guidanceVolume && SettingInfo.checkRange((int)guidanceVolume, 0, 2, true))
                        {
                            cmbGuidanceVolume.SelectedValue = guidanceVolume;
                        }
                    }
                    catch
                    {
                        cmbGuidanceVolume.SelectedValue = 1;
                    }
                    // DEVICETYPE
                    int? deviceType = settingInfo.GetDeviceType();
                    // A null device type leaves the eco-guidance group enabled.
                    if (null != deviceType)
                    {
                        // Disabling the group only blocks editing; the OK handler still writes the
                        // guidance sensitivity and volume from these controls.
                        if (CommonConst.DEVICETYPE_ALLINONE == deviceType)
                        {
                            // 一体型を選択した場合はエコガイダンス設定を無効にする
                            grpEcoguidance.Enabled = false;
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Only reached for failures outside the per-field tries; controls already
                    // filled keep their values.
                    Loggers log = new Loggers();
                    log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), exp.Message));
                    log.Debug(exp);

                    // The dialog stays open, and the user can still save what is shown.
                    MessageBox.Show(this, "設定ファイルを読込めません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }
        #endregion

        #region 画面が閉じられたときの処理(ConfigSeparateDialog_FormClosed)
        /// <summary>
        /// ConfigSeparateDialogが閉じられたときの処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void ConfigSeparateDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
        #endregion

        #region イベント処理

        #region ボタンのクリック
        #region 設定情報:標準をクリックした場合の処理(btnDtlSnsNormal_Click)
        /// <summary>
        /// 設定情報:標準をクリックした時の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void btnDtlSnsNormal_Click(object sender, EventArgs e)
        {
            // Assigning the numeric also moves its trackbar through nmrDtlSns_ValueChanged.
            nmrDtlSns.Value = SENSOR_NORMAL;
        }
        #endregion

        #region 設定情報:高感度をクリックした場合の処理(btnDtlSnsHigh_Click)
        /// <summary>
        /// 設定情報:高感度をクリックした時の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void btnDtlSnsHigh_Click(object sender, EventArgs e)
        {
            // 0.45 moves the trackbar to position 55.
            nmrDtlSns.Value = SENSOR_HIGH;
        }
        #endregion

        #region 感度設定を変更した場合の処理（trcDtlSns_ValueChanged）
        private void trcDtlSns_ValueChanged(object sender, EventArgs e)
        {
            decimal y = trcDtlSns.Minimum + trcDtlSns.Maximum;
            // The trackbar runs in reverse so that right means more sensitive. With Minimum 30 and
            // Maximum 70, y is 100, and position 40 gives (100−40)/100 = 0.60 G. Setting the
            // numeric calls back into nmrDtlSns_ValueChanged, which writes 40 again; because the
            // value is unchanged, the exchange stops there.
            nmrDtlSns.Value = (y - trcDtlSns.Value) / 100m;
        }
        #endregion

        #region 感度設定の値が変更された場合の処理（nmrDtlSns_ValueChanged）
        private void nmrDtlSns_ValueChanged(object sender, EventArgs e)
        {
            decimal y = nmrDtlSns.Minimum + nmrDtlSns.Maximum;
            // Here y is the decimal sum 0.30+0.70 = 1.00, so 0.60 gives (1.00−0.60)×100 = 40, the
            // inverse of the trackbar handler.
            trcDtlSns.Value = decimal.ToInt32((y - nmrDtlSns.Value) * 100);
        }
        #endregion

        #region 横軸補正の値を変更した場合の処理（trcDtlCrs_ValueChanged）
        private void trcDtlCross_ValueChanged(object sender, EventArgs e)
        {
            // Not inverted: position 25 gives 0.25 G within 0.10–0.50.
            nmrDtlCrs.Value = trcDtlCrs.Value / 100m;
        }
        #endregion

        #region 横軸補正の値が変更された場合の処理（nmrDtlCrs_ValueChanged）
        private void nmrDtlCrs_ValueChanged(object sender, EventArgs e)
        {
            // Inverse of the trackbar handler; 0.25 gives 25.
            trcDtlCrs.Value = decimal.ToInt32(nmrDtlCrs.Value * 100);
        }
        #endregion

        #region エコガイダンス感度設定:標準をクリックした場合の処理(btnGdcSnsNormal_Click)
        /// <summary>
        /// エコガイダンス感度設定:標準をクリックした時の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void btnGdcSnsNormal_Click(object sender, EventArgs e)
        {
            nmrGdcSns.Value = GUIDANCE_SENSOR_NORMAL;
        }
        #endregion

        #region エコガイダンス感度設定:高感度をクリックした場合の処理(btnGdcSnsHigh_Click)
        /// <summary>
        /// エコガイダンス感度設定:高感度をクリックした時の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void btnGdcSnsHigh_Click(object sender, EventArgs e)
        {
            nmrGdcSns.Value = GUIDANCE_SENSOR_HIGH;
        }
        #endregion

        #region エコガイダンス感度設定に変更した場合の処理（trcGdcSns_ValueChanged）
        private void trcGdcSns_ValueChanged(object sender, EventArgs e)
        {
            decimal y = trcGdcSns.Minimum + trcGdcSns.Maximum;
            // Same reversed mapping over 30–50: y is 80, so position 35 gives 0.45 G.
            nmrGdcSns.Value = (y - trcGdcSns.Value) / 100m;
        }
        #endregion

        #region エコガイダンス感度の値が変更された場合の処理（nmrGdcSns_ValueChanged）
        private void nmrGdcSns_ValueChanged(object sender, EventArgs e)
        {
            decimal y = nmrGdcSns.Minimum + nmrGdcSns.Maximum;
            // y is 0.30+0.50 = 0.80, so 0.45 gives 35.
            trcGdcSns.Value = decimal.ToInt32((y - nmrGdcSns.Value) * 100);
        }
        #endregion

        #region 進行方向補正の値が変更された場合の処理（nmrDtlAngle_ValueChanged）
        private void nmrDtlAngle_ValueChanged(object sender, EventArgs e)
        {
            trcDtlCrs.Value = decimal.ToInt32(nmrDtlCrs.Value * 100);
        }
        #endregion

        #region キャンセルボタンをクリックした場合の処理(btnCancel_Click)
        /// <summary>
        /// キャンセルボタンをクリックした時の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the modal dialog with no write; the file is left as it was.
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region OKボタンをクリックした場合の処理(btnOK_Click)
        /// <summary>
        /// OKボタンをクリックした時の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the user confirms.
            if (DialogResult.OK == MessageBox.Show(this, "設定ファイルを書き込みます。よろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                // ファイルパスを結合
                string configPath = FileUtil.CombinePath(defaultDirPath, CommonConst.FILE_NAME_SETTING_WRITE);

                // A new instance is used, so any fields of the loaded SettingInfo that this dialog
                // does not edit are not carried into the written file.
                SettingInfo setting = new SettingInfo();

                // Converted back to hundredths: 0.45 becomes 45. decimal.ToInt32 truncates any
                // fraction.
                setting.SetGTrgLevel(decimal.ToInt32(nmrDtlSns.Value * 100));
                // These fixed values have no control and are written on every save.
                setting.SetGTrgTime(10);//固定値
                setting.SetPTrgLevel(20);//固定値
                setting.SetPTrgTime(4);//固定値
                setting.SetGTrgCross(decimal.ToInt32(nmrDtlCrs.Value * 100));
                // The angle numeric has no decimal places, so this is whole degrees from −45 to
                // 45.
                setting.SetModAngle(false, decimal.ToInt32(nmrDtlAngle.Value));
                // The selected value is the boxed int from the table's Id column, so a direct
                // unboxing cast is used.
                setting.SetRecSound((int)cmbRec.SelectedValue);
                setting.SetBuzzAction((int)cmbBuzzerAction.SelectedValue);
                setting.SetBuzzOperation((int)cmbBuzzerOperation.SelectedValue);
                setting.SetBuzzNoCard((int)cmbBuzzerNoCard.SelectedValue);
                setting.SetQualityMode((int)cmbQuality.SelectedValue);
                setting.SetGuidanceVolume((int)cmbGuidanceVolume.SelectedValue);
                setting.SetGGdcLevel(decimal.ToInt32(nmrGdcSns.Value * 100));
                setting.SetGGdcTime(5);//固定値

                try
                {
                    // Save and the read-back share this try, so a failure in either one shows the
                    // same warning.
                    setting.Save(configPath);
                    // 書き込んだ内容を確認
                    SettingInfo chkSetting = new SettingInfo();
                    // The file is reloaded into a separate instance so the comparison checks what
                    // actually reached the file.
                    chkSetting.Load(configPath);

                    // Equals compares the written settings with those read back; a mismatch means
                    // the file cannot be trusted.
                    if (!setting.Equals(chkSetting))
                    {
                        // falseの場合は設定ファイルを削除してエラー
                        try
                        {
                            // The mismatched file is removed so no partial settings are left
                            // behind; errors from the delete are ignored so the warning still
                            // appears.
                            System.IO.FileInfo file = new System.IO.FileInfo(configPath);
                            file.Delete();
                        }
                        catch { }
                        MessageBox.Show(this, "設定ファイルを書き込めません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        // Returning here leaves the dialog open so the user can retry or cancel.
                        return;
                    }
                    MessageBox.Show(this, "設定ファイルを書き込みました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    // Setting DialogResult closes the modal dialog and tells the caller the write
                    // was verified.
                    DialogResult = DialogResult.OK;
                }
                catch (Exception exp)
                {
                    // After a failed Save or Load, the file is left in place and the dialog stays
                    // open.
                    Loggers log = new Loggers();
                    log.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), exp.Message));
                    log.Debug(exp);

                    MessageBox.Show(this, "設定ファイルを書き込めません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }
        #endregion

        #endregion

        #region フォーカスイベント

        #region 番号スピン・コントロール:検証中の処理（nmr_Validating）
        private void nmr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Shared by several numeric controls, so the sender is checked and cast rather than
            // named.
            if (sender is NumericUpDown)
            {
                NumericUpDown nup = (NumericUpDown)sender;
                if (string.IsNullOrEmpty(nup.Text))
                {
                    // If the user clears the text box, the text is restored from the last Value,
                    // so the control is not left blank.
                    nup.Text = nup.Value.ToString("0.00");
                }
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
