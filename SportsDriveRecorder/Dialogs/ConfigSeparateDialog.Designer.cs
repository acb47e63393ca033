namespace SportsDriveRecorder.Dialogs
{
    partial class ConfigSeparateDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDtlCrsCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.grpDtlAngle = new System.Windows.Forms.GroupBox();
            this.lblDtlAngle2 = new SportsDriveRecorder.Controls.CustomLabel();
            this.nmrDtlAngle = new System.Windows.Forms.NumericUpDown();
            this.lblDtlAngCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.grpDtlSns = new System.Windows.Forms.GroupBox();
            this.lblDtlSensor4 = new SportsDriveRecorder.Controls.CustomLabel();
            this.nmrDtlSns = new System.Windows.Forms.NumericUpDown();
            this.btnDtlSnsHigh = new System.Windows.Forms.Button();
            this.btnDtlSnsNormal = new System.Windows.Forms.Button();
            this.lblDtlSnsLow = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblDtlSnsHigh = new SportsDriveRecorder.Controls.CustomLabel();
            this.trcDtlSns = new System.Windows.Forms.TrackBar();
            this.lblDtlSnsCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.grpDtlCross = new System.Windows.Forms.GroupBox();
            this.lblDtlCrsHigh = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblDtlCrsLow = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblDtlCross2 = new SportsDriveRecorder.Controls.CustomLabel();
            this.nmrDtlCrs = new System.Windows.Forms.NumericUpDown();
            this.trcDtlCrs = new System.Windows.Forms.TrackBar();
            this.lblRecCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.grpRec = new System.Windows.Forms.GroupBox();
            this.cmbRec = new System.Windows.Forms.ComboBox();
            this.dataSet = new System.Data.DataSet();
            this.tblBuzzerAction = new System.Data.DataTable();
            this.colBzrActId = new System.Data.DataColumn();
            this.colBzrActName = new System.Data.DataColumn();
            this.tblRec = new System.Data.DataTable();
            this.colRecId = new System.Data.DataColumn();
            this.colRecName = new System.Data.DataColumn();
            this.tblBuzzerOperation = new System.Data.DataTable();
            this.colBzrOpeId = new System.Data.DataColumn();
            this.colBzrOpeName = new System.Data.DataColumn();
            this.tblBuzzerNoCard = new System.Data.DataTable();
            this.colBzrCrdId = new System.Data.DataColumn();
            this.colBzrCrdName = new System.Data.DataColumn();
            this.tblQuality = new System.Data.DataTable();
            this.colQualityId = new System.Data.DataColumn();
            this.colQualityName = new System.Data.DataColumn();
            this.tblGuidanceVolume = new System.Data.DataTable();
            this.colGuidanceVolumeId = new System.Data.DataColumn();
            this.colGuidanceVolumeName = new System.Data.DataColumn();
            this.lblRec = new SportsDriveRecorder.Controls.CustomLabel();
            this.grpBuzzer = new System.Windows.Forms.GroupBox();
            this.cmbBuzzerNoCard = new System.Windows.Forms.ComboBox();
            this.lblBuzzerNoCard = new SportsDriveRecorder.Controls.CustomLabel();
            this.cmbBuzzerOperation = new System.Windows.Forms.ComboBox();
            this.lblBuzzerOperation = new SportsDriveRecorder.Controls.CustomLabel();
            this.cmbBuzzerAction = new System.Windows.Forms.ComboBox();
            this.lblBuzzerAction = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblBzrCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSensor = new System.Windows.Forms.GroupBox();
            this.lblQltCaption = new System.Windows.Forms.Label();
            this.grpQuality = new System.Windows.Forms.GroupBox();
            this.cmbQuality = new System.Windows.Forms.ComboBox();
            this.lblQuality = new System.Windows.Forms.Label();
            this.grpEcoguidance = new System.Windows.Forms.GroupBox();
            this.grpGdcVolume = new System.Windows.Forms.GroupBox();
            this.cmbGuidanceVolume = new System.Windows.Forms.ComboBox();
            this.lblGdcVolume = new SportsDriveRecorder.Controls.CustomLabel();
            this.grpGdcSns = new System.Windows.Forms.GroupBox();
            this.customLabel3 = new SportsDriveRecorder.Controls.CustomLabel();
            this.nmrGdcSns = new System.Windows.Forms.NumericUpDown();
            this.lblGdcSnsHigh = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblGdcSnsLow = new SportsDriveRecorder.Controls.CustomLabel();
            this.trcGdcSns = new System.Windows.Forms.TrackBar();
            this.btnGdcSnsHigh = new System.Windows.Forms.Button();
            this.btnGdcSnsNormal = new System.Windows.Forms.Button();
            this.lblAttention = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.grpDtlAngle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlAngle)).BeginInit();
            this.grpDtlSns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlSns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlSns)).BeginInit();
            this.grpDtlCross.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlCrs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlCrs)).BeginInit();
            this.grpRec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerNoCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblGuidanceVolume)).BeginInit();
            this.grpBuzzer.SuspendLayout();
            this.grpSensor.SuspendLayout();
            this.grpQuality.SuspendLayout();
            this.grpEcoguidance.SuspendLayout();
            this.grpGdcVolume.SuspendLayout();
            this.grpGdcSns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrGdcSns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcGdcSns)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackgroundImage = null;
            this.pnlMain.Controls.Add(this.lblAttention);
            this.pnlMain.Controls.Add(this.grpEcoguidance);
            this.pnlMain.Controls.Add(this.grpQuality);
            this.pnlMain.Controls.Add(this.lblQltCaption);
            this.pnlMain.Controls.Add(this.grpSensor);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.lblRecCaption);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.grpRec);
            this.pnlMain.Controls.Add(this.lblBzrCaption);
            this.pnlMain.Controls.Add(this.grpBuzzer);
            this.pnlMain.Size = new System.Drawing.Size(809, 688);
            // 
            // lblDtlCrsCaption
            // 
            this.lblDtlCrsCaption.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblDtlCrsCaption.Location = new System.Drawing.Point(21, 200);
            this.lblDtlCrsCaption.Name = "lblDtlCrsCaption";
            this.lblDtlCrsCaption.Size = new System.Drawing.Size(399, 31);
            this.lblDtlCrsCaption.TabIndex = 2;
            this.lblDtlCrsCaption.Text = "左右方向（横軸）のセンサー感度補正を設定します。値を大きくするほど、左右方向の衝撃を検知しにくくなります。";
            // 
            // grpDtlAngle
            // 
            this.grpDtlAngle.Controls.Add(this.lblDtlAngle2);
            this.grpDtlAngle.Controls.Add(this.nmrDtlAngle);
            this.grpDtlAngle.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpDtlAngle.Location = new System.Drawing.Point(21, 375);
            this.grpDtlAngle.Name = "grpDtlAngle";
            this.grpDtlAngle.Size = new System.Drawing.Size(399, 57);
            this.grpDtlAngle.TabIndex = 5;
            this.grpDtlAngle.TabStop = false;
            this.grpDtlAngle.Text = "進行方向補正";
            // 
            // lblDtlAngle2
            // 
            this.lblDtlAngle2.AutoSize = true;
            this.lblDtlAngle2.Location = new System.Drawing.Point(181, 26);
            this.lblDtlAngle2.Name = "lblDtlAngle2";
            this.lblDtlAngle2.Size = new System.Drawing.Size(22, 15);
            this.lblDtlAngle2.TabIndex = 2;
            this.lblDtlAngle2.Text = "度";
            // 
            // nmrDtlAngle
            // 
            this.nmrDtlAngle.Location = new System.Drawing.Point(100, 24);
            this.nmrDtlAngle.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.nmrDtlAngle.Minimum = new decimal(new int[] {
            45,
            0,
            0,
            -2147483648});
            this.nmrDtlAngle.Name = "nmrDtlAngle";
            this.nmrDtlAngle.Size = new System.Drawing.Size(68, 22);
            this.nmrDtlAngle.TabIndex = 1;
            this.nmrDtlAngle.Validating += new System.ComponentModel.CancelEventHandler(this.nmr_Validating);
            // 
            // lblDtlAngCaption
            // 
            this.lblDtlAngCaption.AutoSize = true;
            this.lblDtlAngCaption.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblDtlAngCaption.Location = new System.Drawing.Point(18, 351);
            this.lblDtlAngCaption.Name = "lblDtlAngCaption";
            this.lblDtlAngCaption.Size = new System.Drawing.Size(306, 15);
            this.lblDtlAngCaption.TabIndex = 4;
            this.lblDtlAngCaption.Text = "本体の進行方向に対する補正角度を設定します。";
            // 
            // grpDtlSns
            // 
            this.grpDtlSns.Controls.Add(this.lblDtlSensor4);
            this.grpDtlSns.Controls.Add(this.nmrDtlSns);
            this.grpDtlSns.Controls.Add(this.btnDtlSnsHigh);
            this.grpDtlSns.Controls.Add(this.btnDtlSnsNormal);
            this.grpDtlSns.Controls.Add(this.lblDtlSnsLow);
            this.grpDtlSns.Controls.Add(this.lblDtlSnsHigh);
            this.grpDtlSns.Controls.Add(this.trcDtlSns);
            this.grpDtlSns.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpDtlSns.Location = new System.Drawing.Point(21, 69);
            this.grpDtlSns.Name = "grpDtlSns";
            this.grpDtlSns.Size = new System.Drawing.Size(403, 119);
            this.grpDtlSns.TabIndex = 1;
            this.grpDtlSns.TabStop = false;
            this.grpDtlSns.Text = "感度設定";
            // 
            // lblDtlSensor4
            // 
            this.lblDtlSensor4.AutoSize = true;
            this.lblDtlSensor4.Location = new System.Drawing.Point(228, 90);
            this.lblDtlSensor4.Name = "lblDtlSensor4";
            this.lblDtlSensor4.Size = new System.Drawing.Size(17, 15);
            this.lblDtlSensor4.TabIndex = 6;
            this.lblDtlSensor4.Text = "G";
            // 
            // nmrDtlSns
            // 
            this.nmrDtlSns.DecimalPlaces = 2;
            this.nmrDtlSns.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nmrDtlSns.Location = new System.Drawing.Point(155, 88);
            this.nmrDtlSns.Maximum = new decimal(new int[] {
            70,
            0,
            0,
            131072});
            this.nmrDtlSns.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            131072});
            this.nmrDtlSns.Name = "nmrDtlSns";
            this.nmrDtlSns.Size = new System.Drawing.Size(68, 22);
            this.nmrDtlSns.TabIndex = 5;
            this.nmrDtlSns.Value = new decimal(new int[] {
            50,
            0,
            0,
            131072});
            this.nmrDtlSns.ValueChanged += new System.EventHandler(this.nmrDtlSns_ValueChanged);
            this.nmrDtlSns.Validating += new System.ComponentModel.CancelEventHandler(this.nmr_Validating);
            // 
            // btnDtlSnsHigh
            // 
            this.btnDtlSnsHigh.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.btnDtlSnsHigh.Location = new System.Drawing.Point(210, 15);
            this.btnDtlSnsHigh.Name = "btnDtlSnsHigh";
            this.btnDtlSnsHigh.Size = new System.Drawing.Size(103, 33);
            this.btnDtlSnsHigh.TabIndex = 1;
            this.btnDtlSnsHigh.Text = "高感度";
            this.btnDtlSnsHigh.UseVisualStyleBackColor = true;
            this.btnDtlSnsHigh.Click += new System.EventHandler(this.btnDtlSnsHigh_Click);
            // 
            // btnDtlSnsNormal
            // 
            this.btnDtlSnsNormal.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.btnDtlSnsNormal.Location = new System.Drawing.Point(90, 15);
            this.btnDtlSnsNormal.Name = "btnDtlSnsNormal";
            this.btnDtlSnsNormal.Size = new System.Drawing.Size(103, 33);
            this.btnDtlSnsNormal.TabIndex = 0;
            this.btnDtlSnsNormal.Text = "標準";
            this.btnDtlSnsNormal.UseVisualStyleBackColor = true;
            this.btnDtlSnsNormal.Click += new System.EventHandler(this.btnDtlSnsNormal_Click);
            // 
            // lblDtlSnsLow
            // 
            this.lblDtlSnsLow.AutoSize = true;
            this.lblDtlSnsLow.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblDtlSnsLow.Location = new System.Drawing.Point(19, 64);
            this.lblDtlSnsLow.Name = "lblDtlSnsLow";
            this.lblDtlSnsLow.Size = new System.Drawing.Size(22, 15);
            this.lblDtlSnsLow.TabIndex = 2;
            this.lblDtlSnsLow.Text = "低";
            // 
            // lblDtlSnsHigh
            // 
            this.lblDtlSnsHigh.AutoSize = true;
            this.lblDtlSnsHigh.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblDtlSnsHigh.Location = new System.Drawing.Point(366, 64);
            this.lblDtlSnsHigh.Name = "lblDtlSnsHigh";
            this.lblDtlSnsHigh.Size = new System.Drawing.Size(22, 15);
            this.lblDtlSnsHigh.TabIndex = 4;
            this.lblDtlSnsHigh.Text = "高";
            // 
            // trcDtlSns
            // 
            this.trcDtlSns.Location = new System.Drawing.Point(47, 55);
            this.trcDtlSns.Maximum = 70;
            this.trcDtlSns.Minimum = 30;
            this.trcDtlSns.Name = "trcDtlSns";
            this.trcDtlSns.Size = new System.Drawing.Size(313, 45);
            this.trcDtlSns.TabIndex = 3;
            this.trcDtlSns.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trcDtlSns.Value = 50;
            this.trcDtlSns.ValueChanged += new System.EventHandler(this.trcDtlSns_ValueChanged);
            // 
            // lblDtlSnsCaption
            // 
            this.lblDtlSnsCaption.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblDtlSnsCaption.Location = new System.Drawing.Point(15, 23);
            this.lblDtlSnsCaption.Name = "lblDtlSnsCaption";
            this.lblDtlSnsCaption.Size = new System.Drawing.Size(415, 43);
            this.lblDtlSnsCaption.TabIndex = 0;
            this.lblDtlSnsCaption.Text = "本体のセンサー感度を設定します。感度を高くするほど衝撃を検知しやすく、低くするほど検知しにくくなります。";
            // 
            // grpDtlCross
            // 
            this.grpDtlCross.Controls.Add(this.lblDtlCrsHigh);
            this.grpDtlCross.Controls.Add(this.lblDtlCrsLow);
            this.grpDtlCross.Controls.Add(this.lblDtlCross2);
            this.grpDtlCross.Controls.Add(this.nmrDtlCrs);
            this.grpDtlCross.Controls.Add(this.trcDtlCrs);
            this.grpDtlCross.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpDtlCross.Location = new System.Drawing.Point(21, 240);
            this.grpDtlCross.Name = "grpDtlCross";
            this.grpDtlCross.Size = new System.Drawing.Size(399, 95);
            this.grpDtlCross.TabIndex = 3;
            this.grpDtlCross.TabStop = false;
            this.grpDtlCross.Text = "横軸補正";
            // 
            // lblDtlCrsHigh
            // 
            this.lblDtlCrsHigh.AutoSize = true;
            this.lblDtlCrsHigh.Location = new System.Drawing.Point(366, 50);
            this.lblDtlCrsHigh.Name = "lblDtlCrsHigh";
            this.lblDtlCrsHigh.Size = new System.Drawing.Size(22, 15);
            this.lblDtlCrsHigh.TabIndex = 2;
            this.lblDtlCrsHigh.Text = "高";
            // 
            // lblDtlCrsLow
            // 
            this.lblDtlCrsLow.AutoSize = true;
            this.lblDtlCrsLow.Location = new System.Drawing.Point(19, 42);
            this.lblDtlCrsLow.Name = "lblDtlCrsLow";
            this.lblDtlCrsLow.Size = new System.Drawing.Size(22, 15);
            this.lblDtlCrsLow.TabIndex = 0;
            this.lblDtlCrsLow.Text = "低";
            // 
            // lblDtlCross2
            // 
            this.lblDtlCross2.AutoSize = true;
            this.lblDtlCross2.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblDtlCross2.Location = new System.Drawing.Point(228, 66);
            this.lblDtlCross2.Name = "lblDtlCross2";
            this.lblDtlCross2.Size = new System.Drawing.Size(17, 15);
            this.lblDtlCross2.TabIndex = 4;
            this.lblDtlCross2.Text = "G";
            // 
            // nmrDtlCrs
            // 
            this.nmrDtlCrs.DecimalPlaces = 2;
            this.nmrDtlCrs.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.nmrDtlCrs.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nmrDtlCrs.Location = new System.Drawing.Point(155, 64);
            this.nmrDtlCrs.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            131072});
            this.nmrDtlCrs.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            131072});
            this.nmrDtlCrs.Name = "nmrDtlCrs";
            this.nmrDtlCrs.Size = new System.Drawing.Size(68, 22);
            this.nmrDtlCrs.TabIndex = 3;
            this.nmrDtlCrs.Value = new decimal(new int[] {
            10,
            0,
            0,
            131072});
            this.nmrDtlCrs.ValueChanged += new System.EventHandler(this.nmrDtlCrs_ValueChanged);
            this.nmrDtlCrs.Validating += new System.ComponentModel.CancelEventHandler(this.nmr_Validating);
            // 
            // trcDtlCrs
            // 
            this.trcDtlCrs.Location = new System.Drawing.Point(47, 31);
            this.trcDtlCrs.Maximum = 50;
            this.trcDtlCrs.Minimum = 10;
            this.trcDtlCrs.Name = "trcDtlCrs";
            this.trcDtlCrs.Size = new System.Drawing.Size(313, 45);
            this.trcDtlCrs.TabIndex = 1;
            this.trcDtlCrs.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trcDtlCrs.Value = 10;
            this.trcDtlCrs.ValueChanged += new System.EventHandler(this.trcDtlCross_ValueChanged);
            // 
            // lblRecCaption
            // 
            this.lblRecCaption.AutoSize = true;
            this.lblRecCaption.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblRecCaption.Location = new System.Drawing.Point(501, 133);
            this.lblRecCaption.Name = "lblRecCaption";
            this.lblRecCaption.Size = new System.Drawing.Size(195, 15);
            this.lblRecCaption.TabIndex = 3;
            this.lblRecCaption.Text = "本体の音声録音を設定します。";
            // 
            // grpRec
            // 
            this.grpRec.Controls.Add(this.cmbRec);
            this.grpRec.Controls.Add(this.lblRec);
            this.grpRec.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpRec.Location = new System.Drawing.Point(496, 159);
            this.grpRec.Name = "grpRec";
            this.grpRec.Size = new System.Drawing.Size(290, 86);
            this.grpRec.TabIndex = 4;
            this.grpRec.TabStop = false;
            this.grpRec.Text = "音声録音";
            // 
            // cmbRec
            // 
            this.cmbRec.DataSource = this.tblRec;
            this.cmbRec.DisplayMember = "Name";
            this.cmbRec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRec.FormattingEnabled = true;
            this.cmbRec.Location = new System.Drawing.Point(129, 30);
            this.cmbRec.Name = "cmbRec";
            this.cmbRec.Size = new System.Drawing.Size(121, 23);
            this.cmbRec.TabIndex = 1;
            this.cmbRec.ValueMember = "Id";
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "NewDataSet";
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.tblBuzzerAction,
            this.tblRec,
            this.tblBuzzerOperation,
            this.tblBuzzerNoCard,
            this.tblQuality,
            this.tblGuidanceVolume});
            // 
            // tblBuzzerAction
            // 
            this.tblBuzzerAction.Columns.AddRange(new System.Data.DataColumn[] {
            this.colBzrActId,
            this.colBzrActName});
            this.tblBuzzerAction.TableName = "BuzzerAction";
            // 
            // colBzrActId
            // 
            this.colBzrActId.ColumnName = "Id";
            this.colBzrActId.DataType = typeof(int);
            // 
            // colBzrActName
            // 
            this.colBzrActName.ColumnName = "Name";
            // 
            // tblRec
            // 
            this.tblRec.Columns.AddRange(new System.Data.DataColumn[] {
            this.colRecId,
            this.colRecName});
            this.tblRec.TableName = "Rec";
            // 
            // colRecId
            // 
            this.colRecId.ColumnName = "Id";
            this.colRecId.DataType = typeof(int);
            // 
            // colRecName
            // 
            this.colRecName.ColumnName = "Name";
            // 
            // tblBuzzerOperation
            // 
            this.tblBuzzerOperation.Columns.AddRange(new System.Data.DataColumn[] {
            this.colBzrOpeId,
            this.colBzrOpeName});
            this.tblBuzzerOperation.TableName = "BuzzerOperation";
            // 
            // colBzrOpeId
            // 
            this.colBzrOpeId.ColumnName = "Id";
            this.colBzrOpeId.DataType = typeof(int);
            // 
            // colBzrOpeName
            // 
            this.colBzrOpeName.Caption = "Name";
            this.colBzrOpeName.ColumnName = "Name";
            // 
            // tblBuzzerNoCard
            // 
            this.tblBuzzerNoCard.Columns.AddRange(new System.Data.DataColumn[] {
            this.colBzrCrdId,
            this.colBzrCrdName});
            this.tblBuzzerNoCard.TableName = "BuzzerNoCard";
            // 
            // colBzrCrdId
            // 
            this.colBzrCrdId.ColumnName = "Id";
            this.colBzrCrdId.DataType = typeof(int);
            // 
            // colBzrCrdName
            // 
            this.colBzrCrdName.ColumnName = "Name";
            // 
            // tblQuality
            // 
            this.tblQuality.Columns.AddRange(new System.Data.DataColumn[] {
            this.colQualityId,
            this.colQualityName});
            this.tblQuality.TableName = "Quality";
            // 
            // colQualityId
            // 
            this.colQualityId.ColumnName = "Id";
            this.colQualityId.DataType = typeof(int);
            // 
            // colQualityName
            // 
            this.colQualityName.ColumnName = "Name";
            // 
            // tblGuidanceVolume
            // 
            this.tblGuidanceVolume.Columns.AddRange(new System.Data.DataColumn[] {
            this.colGuidanceVolumeId,
            this.colGuidanceVolumeName});
            this.tblGuidanceVolume.TableName = "GuidanceVolume";
            // 
            // colGuidanceVolumeId
            // 
            this.colGuidanceVolumeId.ColumnName = "Id";
            this.colGuidanceVolumeId.DataType = typeof(int);
            // 
            // colGuidanceVolumeName
            // 
            this.colGuidanceVolumeName.ColumnName = "Name";
            // 
            // lblRec
            // 
            this.lblRec.AutoSize = true;
            this.lblRec.Location = new System.Drawing.Point(25, 37);
            this.lblRec.Name = "lblRec";
            this.lblRec.Size = new System.Drawing.Size(37, 15);
            this.lblRec.TabIndex = 0;
            this.lblRec.Text = "録音";
            // 
            // grpBuzzer
            // 
            this.grpBuzzer.Controls.Add(this.cmbBuzzerNoCard);
            this.grpBuzzer.Controls.Add(this.lblBuzzerNoCard);
            this.grpBuzzer.Controls.Add(this.cmbBuzzerOperation);
            this.grpBuzzer.Controls.Add(this.lblBuzzerOperation);
            this.grpBuzzer.Controls.Add(this.cmbBuzzerAction);
            this.grpBuzzer.Controls.Add(this.lblBuzzerAction);
            this.grpBuzzer.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpBuzzer.Location = new System.Drawing.Point(496, 281);
            this.grpBuzzer.Name = "grpBuzzer";
            this.grpBuzzer.Size = new System.Drawing.Size(290, 175);
            this.grpBuzzer.TabIndex = 6;
            this.grpBuzzer.TabStop = false;
            this.grpBuzzer.Text = "ブザー音量";
            // 
            // cmbBuzzerNoCard
            // 
            this.cmbBuzzerNoCard.DataSource = this.tblBuzzerNoCard;
            this.cmbBuzzerNoCard.DisplayMember = "Name";
            this.cmbBuzzerNoCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBuzzerNoCard.FormattingEnabled = true;
            this.cmbBuzzerNoCard.Location = new System.Drawing.Point(129, 121);
            this.cmbBuzzerNoCard.Name = "cmbBuzzerNoCard";
            this.cmbBuzzerNoCard.Size = new System.Drawing.Size(121, 23);
            this.cmbBuzzerNoCard.TabIndex = 5;
            this.cmbBuzzerNoCard.ValueMember = "Id";
            // 
            // lblBuzzerNoCard
            // 
            this.lblBuzzerNoCard.AutoSize = true;
            this.lblBuzzerNoCard.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblBuzzerNoCard.Location = new System.Drawing.Point(25, 125);
            this.lblBuzzerNoCard.Name = "lblBuzzerNoCard";
            this.lblBuzzerNoCard.Size = new System.Drawing.Size(86, 30);
            this.lblBuzzerNoCard.TabIndex = 4;
            this.lblBuzzerNoCard.Text = "カード未挿入\r\nエラーブザー";
            // 
            // cmbBuzzerOperation
            // 
            this.cmbBuzzerOperation.DataSource = this.tblBuzzerOperation;
            this.cmbBuzzerOperation.DisplayMember = "Name";
            this.cmbBuzzerOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBuzzerOperation.FormattingEnabled = true;
            this.cmbBuzzerOperation.Location = new System.Drawing.Point(129, 82);
            this.cmbBuzzerOperation.Name = "cmbBuzzerOperation";
            this.cmbBuzzerOperation.Size = new System.Drawing.Size(121, 23);
            this.cmbBuzzerOperation.TabIndex = 3;
            this.cmbBuzzerOperation.ValueMember = "Id";
            // 
            // lblBuzzerOperation
            // 
            this.lblBuzzerOperation.AutoSize = true;
            this.lblBuzzerOperation.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblBuzzerOperation.Location = new System.Drawing.Point(25, 85);
            this.lblBuzzerOperation.Name = "lblBuzzerOperation";
            this.lblBuzzerOperation.Size = new System.Drawing.Size(72, 15);
            this.lblBuzzerOperation.TabIndex = 2;
            this.lblBuzzerOperation.Text = "操作ブザー";
            // 
            // cmbBuzzerAction
            // 
            this.cmbBuzzerAction.DataSource = this.tblBuzzerAction;
            this.cmbBuzzerAction.DisplayMember = "Name";
            this.cmbBuzzerAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBuzzerAction.Location = new System.Drawing.Point(129, 42);
            this.cmbBuzzerAction.Name = "cmbBuzzerAction";
            this.cmbBuzzerAction.Size = new System.Drawing.Size(121, 23);
            this.cmbBuzzerAction.TabIndex = 1;
            this.cmbBuzzerAction.ValueMember = "Id";
            // 
            // lblBuzzerAction
            // 
            this.lblBuzzerAction.AutoSize = true;
            this.lblBuzzerAction.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblBuzzerAction.Location = new System.Drawing.Point(25, 45);
            this.lblBuzzerAction.Name = "lblBuzzerAction";
            this.lblBuzzerAction.Size = new System.Drawing.Size(72, 15);
            this.lblBuzzerAction.TabIndex = 0;
            this.lblBuzzerAction.Text = "動作ブザー";
            // 
            // lblBzrCaption
            // 
            this.lblBzrCaption.AutoSize = true;
            this.lblBzrCaption.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblBzrCaption.Location = new System.Drawing.Point(501, 258);
            this.lblBzrCaption.Name = "lblBzrCaption";
            this.lblBzrCaption.Size = new System.Drawing.Size(200, 15);
            this.lblBzrCaption.TabIndex = 5;
            this.lblBzrCaption.Text = "本体のブザー音量を設定します。";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(621, 653);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(711, 653);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpSensor
            // 
            this.grpSensor.Controls.Add(this.lblDtlCrsCaption);
            this.grpSensor.Controls.Add(this.lblDtlSnsCaption);
            this.grpSensor.Controls.Add(this.grpDtlAngle);
            this.grpSensor.Controls.Add(this.grpDtlCross);
            this.grpSensor.Controls.Add(this.lblDtlAngCaption);
            this.grpSensor.Controls.Add(this.grpDtlSns);
            this.grpSensor.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpSensor.Location = new System.Drawing.Point(21, 11);
            this.grpSensor.Name = "grpSensor";
            this.grpSensor.Size = new System.Drawing.Size(444, 445);
            this.grpSensor.TabIndex = 0;
            this.grpSensor.TabStop = false;
            this.grpSensor.Text = "センサー感度";
            // 
            // lblQltCaption
            // 
            this.lblQltCaption.AutoSize = true;
            this.lblQltCaption.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.lblQltCaption.Location = new System.Drawing.Point(501, 12);
            this.lblQltCaption.Name = "lblQltCaption";
            this.lblQltCaption.Size = new System.Drawing.Size(195, 15);
            this.lblQltCaption.TabIndex = 1;
            this.lblQltCaption.Text = "本体の録画画質を設定します。";
            // 
            // grpQuality
            // 
            this.grpQuality.Controls.Add(this.cmbQuality);
            this.grpQuality.Controls.Add(this.lblQuality);
            this.grpQuality.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpQuality.Location = new System.Drawing.Point(496, 35);
            this.grpQuality.Name = "grpQuality";
            this.grpQuality.Size = new System.Drawing.Size(290, 83);
            this.grpQuality.TabIndex = 2;
            this.grpQuality.TabStop = false;
            this.grpQuality.Text = "録画画質";
            // 
            // cmbQuality
            // 
            this.cmbQuality.DataSource = this.tblQuality;
            this.cmbQuality.DisplayMember = "Name";
            this.cmbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuality.FormattingEnabled = true;
            this.cmbQuality.Location = new System.Drawing.Point(129, 32);
            this.cmbQuality.Name = "cmbQuality";
            this.cmbQuality.Size = new System.Drawing.Size(121, 23);
            this.cmbQuality.TabIndex = 1;
            this.cmbQuality.ValueMember = "Id";
            // 
            // lblQuality
            // 
            this.lblQuality.AutoSize = true;
            this.lblQuality.Location = new System.Drawing.Point(25, 35);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Size = new System.Drawing.Size(71, 15);
            this.lblQuality.TabIndex = 0;
            this.lblQuality.Text = "画質モード";
            // 
            // grpEcoguidance
            // 
            this.grpEcoguidance.Controls.Add(this.grpGdcVolume);
            this.grpEcoguidance.Controls.Add(this.grpGdcSns);
            this.grpEcoguidance.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpEcoguidance.Location = new System.Drawing.Point(21, 472);
            this.grpEcoguidance.Name = "grpEcoguidance";
            this.grpEcoguidance.Size = new System.Drawing.Size(765, 165);
            this.grpEcoguidance.TabIndex = 7;
            this.grpEcoguidance.TabStop = false;
            this.grpEcoguidance.Text = "エコガイダンス設定（セパレートタイプのみ）";
            // 
            // grpGdcVolume
            // 
            this.grpGdcVolume.Controls.Add(this.cmbGuidanceVolume);
            this.grpGdcVolume.Controls.Add(this.lblGdcVolume);
            this.grpGdcVolume.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.grpGdcVolume.Location = new System.Drawing.Point(462, 29);
            this.grpGdcVolume.Name = "grpGdcVolume";
            this.grpGdcVolume.Size = new System.Drawing.Size(285, 124);
            this.grpGdcVolume.TabIndex = 3;
            this.grpGdcVolume.TabStop = false;
            this.grpGdcVolume.Text = "ガイダンス音量";
            // 
            // cmbGuidanceVolume
            // 
            this.cmbGuidanceVolume.DataSource = this.tblGuidanceVolume;
            this.cmbGuidanceVolume.DisplayMember = "Name";
            this.cmbGuidanceVolume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGuidanceVolume.FormattingEnabled = true;
            this.cmbGuidanceVolume.Location = new System.Drawing.Point(135, 46);
            this.cmbGuidanceVolume.Name = "cmbGuidanceVolume";
            this.cmbGuidanceVolume.Size = new System.Drawing.Size(121, 23);
            this.cmbGuidanceVolume.TabIndex = 1;
            this.cmbGuidanceVolume.ValueMember = "Id";
            // 
            // lblGdcVolume
            // 
            this.lblGdcVolume.AutoSize = true;
            this.lblGdcVolume.Location = new System.Drawing.Point(27, 49);
            this.lblGdcVolume.Name = "lblGdcVolume";
            this.lblGdcVolume.Size = new System.Drawing.Size(93, 15);
            this.lblGdcVolume.TabIndex = 0;
            this.lblGdcVolume.Text = "ガイダンス音量";
            // 
            // grpGdcSns
            // 
            this.grpGdcSns.Controls.Add(this.customLabel3);
            this.grpGdcSns.Controls.Add(this.nmrGdcSns);
            this.grpGdcSns.Controls.Add(this.lblGdcSnsHigh);
            this.grpGdcSns.Controls.Add(this.lblGdcSnsLow);
            this.grpGdcSns.Controls.Add(this.trcGdcSns);
            this.grpGdcSns.Controls.Add(this.btnGdcSnsHigh);
            this.grpGdcSns.Controls.Add(this.btnGdcSnsNormal);
            this.grpGdcSns.Location = new System.Drawing.Point(21, 29);
            this.grpGdcSns.Name = "grpGdcSns";
            this.grpGdcSns.Size = new System.Drawing.Size(423, 124);
            this.grpGdcSns.TabIndex = 0;
            this.grpGdcSns.TabStop = false;
            this.grpGdcSns.Text = "ガイダンス感度設定";
            // 
            // customLabel3
            // 
            this.customLabel3.AutoSize = true;
            this.customLabel3.Location = new System.Drawing.Point(230, 92);
            this.customLabel3.Name = "customLabel3";
            this.customLabel3.Size = new System.Drawing.Size(17, 15);
            this.customLabel3.TabIndex = 8;
            this.customLabel3.Text = "G";
            // 
            // nmrGdcSns
            // 
            this.nmrGdcSns.DecimalPlaces = 2;
            this.nmrGdcSns.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nmrGdcSns.Location = new System.Drawing.Point(155, 91);
            this.nmrGdcSns.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            131072});
            this.nmrGdcSns.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            131072});
            this.nmrGdcSns.Name = "nmrGdcSns";
            this.nmrGdcSns.Size = new System.Drawing.Size(68, 22);
            this.nmrGdcSns.TabIndex = 7;
            this.nmrGdcSns.Value = new decimal(new int[] {
            40,
            0,
            0,
            131072});
            this.nmrGdcSns.ValueChanged += new System.EventHandler(this.nmrGdcSns_ValueChanged);
            // 
            // lblGdcSnsHigh
            // 
            this.lblGdcSnsHigh.AutoSize = true;
            this.lblGdcSnsHigh.Location = new System.Drawing.Point(373, 66);
            this.lblGdcSnsHigh.Name = "lblGdcSnsHigh";
            this.lblGdcSnsHigh.Size = new System.Drawing.Size(22, 15);
            this.lblGdcSnsHigh.TabIndex = 4;
            this.lblGdcSnsHigh.Text = "高";
            // 
            // lblGdcSnsLow
            // 
            this.lblGdcSnsLow.AutoSize = true;
            this.lblGdcSnsLow.Location = new System.Drawing.Point(25, 66);
            this.lblGdcSnsLow.Name = "lblGdcSnsLow";
            this.lblGdcSnsLow.Size = new System.Drawing.Size(22, 15);
            this.lblGdcSnsLow.TabIndex = 3;
            this.lblGdcSnsLow.Text = "低";
            // 
            // trcGdcSns
            // 
            this.trcGdcSns.Location = new System.Drawing.Point(53, 55);
            this.trcGdcSns.Maximum = 50;
            this.trcGdcSns.Minimum = 30;
            this.trcGdcSns.Name = "trcGdcSns";
            this.trcGdcSns.Size = new System.Drawing.Size(313, 45);
            this.trcGdcSns.TabIndex = 2;
            this.trcGdcSns.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trcGdcSns.Value = 40;
            this.trcGdcSns.ValueChanged += new System.EventHandler(this.trcGdcSns_ValueChanged);
            // 
            // btnGdcSnsHigh
            // 
            this.btnGdcSnsHigh.Location = new System.Drawing.Point(220, 17);
            this.btnGdcSnsHigh.Name = "btnGdcSnsHigh";
            this.btnGdcSnsHigh.Size = new System.Drawing.Size(103, 33);
            this.btnGdcSnsHigh.TabIndex = 1;
            this.btnGdcSnsHigh.Text = "高感度";
            this.btnGdcSnsHigh.UseVisualStyleBackColor = true;
            this.btnGdcSnsHigh.Click += new System.EventHandler(this.btnGdcSnsHigh_Click);
            // 
            // btnGdcSnsNormal
            // 
            this.btnGdcSnsNormal.Location = new System.Drawing.Point(100, 17);
            this.btnGdcSnsNormal.Name = "btnGdcSnsNormal";
            this.btnGdcSnsNormal.Size = new System.Drawing.Size(103, 33);
            this.btnGdcSnsNormal.TabIndex = 0;
            this.btnGdcSnsNormal.Text = "標準";
            this.btnGdcSnsNormal.UseVisualStyleBackColor = true;
            this.btnGdcSnsNormal.Click += new System.EventHandler(this.btnGdcSnsNormal_Click);
            // 
            // lblAttention
            // 
            this.lblAttention.AutoSize = true;
            this.lblAttention.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAttention.Location = new System.Drawing.Point(21, 659);
            this.lblAttention.Name = "lblAttention";
            this.lblAttention.Size = new System.Drawing.Size(467, 14);
            this.lblAttention.TabIndex = 8;
            this.lblAttention.Text = "（注意）センサー感度設定とエコガイダンス感度設定では検知の仕組みが異なります。";
            // 
            // ConfigSeparateDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(809, 714);
            this.Name = "ConfigSeparateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Title = "本体設定";
            this.Load += new System.EventHandler(this.Dialog_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.grpDtlAngle.ResumeLayout(false);
            this.grpDtlAngle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlAngle)).EndInit();
            this.grpDtlSns.ResumeLayout(false);
            this.grpDtlSns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlSns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlSns)).EndInit();
            this.grpDtlCross.ResumeLayout(false);
            this.grpDtlCross.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlCrs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlCrs)).EndInit();
            this.grpRec.ResumeLayout(false);
            this.grpRec.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerOperation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerNoCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblGuidanceVolume)).EndInit();
            this.grpBuzzer.ResumeLayout(false);
            this.grpBuzzer.PerformLayout();
            this.grpSensor.ResumeLayout(false);
            this.grpSensor.PerformLayout();
            this.grpQuality.ResumeLayout(false);
            this.grpQuality.PerformLayout();
            this.grpEcoguidance.ResumeLayout(false);
            this.grpGdcVolume.ResumeLayout(false);
            this.grpGdcVolume.PerformLayout();
            this.grpGdcSns.ResumeLayout(false);
            this.grpGdcSns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrGdcSns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcGdcSns)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SportsDriveRecorder.Controls.CustomLabel lblRecCaption;
        private System.Windows.Forms.GroupBox grpRec;
        private SportsDriveRecorder.Controls.CustomLabel lblRec;
        private System.Windows.Forms.ComboBox cmbRec;
        private System.Windows.Forms.GroupBox grpBuzzer;
        private System.Windows.Forms.ComboBox cmbBuzzerOperation;
        private SportsDriveRecorder.Controls.CustomLabel lblBuzzerOperation;
        private System.Windows.Forms.ComboBox cmbBuzzerAction;
        private SportsDriveRecorder.Controls.CustomLabel lblBuzzerAction;
        private SportsDriveRecorder.Controls.CustomLabel lblBzrCaption;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpSensor;
        private System.Windows.Forms.GroupBox grpDtlSns;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlSnsCaption;
        private System.Windows.Forms.Button btnDtlSnsHigh;
        private System.Windows.Forms.Button btnDtlSnsNormal;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlSnsLow;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlSnsHigh;
        private System.Windows.Forms.TrackBar trcDtlSns;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlAngCaption;
        private System.Windows.Forms.GroupBox grpDtlCross;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlCross2;
        private System.Windows.Forms.NumericUpDown nmrDtlCrs;
        private System.Windows.Forms.TrackBar trcDtlCrs;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlSensor4;
        private System.Windows.Forms.NumericUpDown nmrDtlSns;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlCrsCaption;
        private System.Windows.Forms.GroupBox grpDtlAngle;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlAngle2;
        private System.Windows.Forms.NumericUpDown nmrDtlAngle;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlCrsHigh;
        private SportsDriveRecorder.Controls.CustomLabel lblDtlCrsLow;
        private System.Data.DataSet dataSet;
        private System.Data.DataTable tblBuzzerAction;
        private System.Data.DataColumn colBzrActId;
        private System.Data.DataColumn colBzrActName;
        private System.Data.DataTable tblRec;
        private System.Data.DataColumn colRecId;
        private System.Data.DataColumn colRecName;
        private System.Windows.Forms.ComboBox cmbBuzzerNoCard;
        private SportsDriveRecorder.Controls.CustomLabel lblBuzzerNoCard;
        private System.Data.DataTable tblBuzzerOperation;
        private System.Data.DataColumn colBzrOpeId;
        private System.Data.DataColumn colBzrOpeName;
        private System.Data.DataTable tblBuzzerNoCard;
        private System.Data.DataColumn colBzrCrdId;
        private System.Data.DataColumn colBzrCrdName;
        private System.Windows.Forms.Label lblAttention;
        private System.Windows.Forms.GroupBox grpEcoguidance;
        private System.Windows.Forms.GroupBox grpGdcVolume;
        private System.Windows.Forms.ComboBox cmbGuidanceVolume;
        private SportsDriveRecorder.Controls.CustomLabel lblGdcVolume;
        private System.Windows.Forms.GroupBox grpGdcSns;
        private SportsDriveRecorder.Controls.CustomLabel customLabel3;
        private System.Windows.Forms.NumericUpDown nmrGdcSns;
        private SportsDriveRecorder.Controls.CustomLabel lblGdcSnsHigh;
        private SportsDriveRecorder.Controls.CustomLabel lblGdcSnsLow;
        private System.Windows.Forms.TrackBar trcGdcSns;
        private System.Windows.Forms.Button btnGdcSnsHigh;
        private System.Windows.Forms.Button btnGdcSnsNormal;
        private System.Windows.Forms.GroupBox grpQuality;
        private System.Windows.Forms.ComboBox cmbQuality;
        private System.Windows.Forms.Label lblQuality;
        private System.Windows.Forms.Label lblQltCaption;
        private System.Data.DataTable tblQuality;
        private System.Data.DataColumn colQualityId;
        private System.Data.DataColumn colQualityName;
        private System.Data.DataTable tblGuidanceVolume;
        private System.Data.DataColumn colGuidanceVolumeId;
        private System.Data.DataColumn colGuidanceVolumeName;
    }
}
