namespace SportsDriveRecorder.Controls
{
    partial class LineChart
    {
        /// <summary>
        /// 必要なデザイナ変数です。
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlLegend = new System.Windows.Forms.Panel();
            this.pnlAccident = new System.Windows.Forms.Panel();
            this.lblAccident = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblLineAccident = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlGY = new System.Windows.Forms.Panel();
            this.lblGY = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblLineGY = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlGX = new System.Windows.Forms.Panel();
            this.lblGX = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblLineGX = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlG = new System.Windows.Forms.Panel();
            this.lblG = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblLineG = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlSpeed = new System.Windows.Forms.Panel();
            this.lblSpeed = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblLineSpeed = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlLegend.SuspendLayout();
            this.pnlAccident.SuspendLayout();
            this.pnlGY.SuspendLayout();
            this.pnlGX.SuspendLayout();
            this.pnlG.SuspendLayout();
            this.pnlSpeed.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLegend
            // 
            this.pnlLegend.AutoSize = true;
            this.pnlLegend.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlLegend.BackColor = System.Drawing.Color.Magenta;
            this.pnlLegend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlLegend.Controls.Add(this.pnlAccident);
            this.pnlLegend.Controls.Add(this.pnlGY);
            this.pnlLegend.Controls.Add(this.pnlGX);
            this.pnlLegend.Controls.Add(this.pnlG);
            this.pnlLegend.Controls.Add(this.pnlSpeed);
            this.pnlLegend.Location = new System.Drawing.Point(0, 0);
            this.pnlLegend.MinimumSize = new System.Drawing.Size(80, 20);
            this.pnlLegend.Name = "pnlLegend";
            this.pnlLegend.Size = new System.Drawing.Size(80, 100);
            this.pnlLegend.TabIndex = 2;
            // 
            // pnlAccident
            // 
            this.pnlAccident.Controls.Add(this.lblAccident);
            this.pnlAccident.Controls.Add(this.lblLineAccident);
            this.pnlAccident.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAccident.Location = new System.Drawing.Point(0, 80);
            this.pnlAccident.Name = "pnlAccident";
            this.pnlAccident.Size = new System.Drawing.Size(80, 20);
            this.pnlAccident.TabIndex = 3;
            // 
            // lblAccident
            // 
            this.lblAccident.AutoSize = true;
            this.lblAccident.Location = new System.Drawing.Point(26, 4);
            this.lblAccident.Name = "lblAccident";
            this.lblAccident.Size = new System.Drawing.Size(41, 12);
            this.lblAccident.TabIndex = 1;
            this.lblAccident.Text = "イベント";
            // 
            // lblLineAccident
            // 
            this.lblLineAccident.AutoSize = true;
            this.lblLineAccident.Location = new System.Drawing.Point(3, 4);
            this.lblLineAccident.Name = "lblLineAccident";
            this.lblLineAccident.Size = new System.Drawing.Size(17, 12);
            this.lblLineAccident.TabIndex = 1;
            this.lblLineAccident.Text = "━";
            // 
            // pnlGY
            // 
            this.pnlGY.Controls.Add(this.lblGY);
            this.pnlGY.Controls.Add(this.lblLineGY);
            this.pnlGY.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGY.Location = new System.Drawing.Point(0, 60);
            this.pnlGY.Name = "pnlGY";
            this.pnlGY.Size = new System.Drawing.Size(80, 20);
            this.pnlGY.TabIndex = 2;
            // 
            // lblGY
            // 
            this.lblGY.AutoSize = true;
            this.lblGY.Location = new System.Drawing.Point(26, 4);
            this.lblGY.Name = "lblGY";
            this.lblGY.Size = new System.Drawing.Size(28, 12);
            this.lblGY.TabIndex = 1;
            this.lblGY.Text = "G(Y)";
            // 
            // lblLineGY
            // 
            this.lblLineGY.AutoSize = true;
            this.lblLineGY.Location = new System.Drawing.Point(3, 4);
            this.lblLineGY.Name = "lblLineGY";
            this.lblLineGY.Size = new System.Drawing.Size(17, 12);
            this.lblLineGY.TabIndex = 1;
            this.lblLineGY.Text = "━";
            // 
            // pnlGX
            // 
            this.pnlGX.Controls.Add(this.lblGX);
            this.pnlGX.Controls.Add(this.lblLineGX);
            this.pnlGX.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGX.Location = new System.Drawing.Point(0, 40);
            this.pnlGX.Name = "pnlGX";
            this.pnlGX.Size = new System.Drawing.Size(80, 20);
            this.pnlGX.TabIndex = 2;
            // 
            // lblGX
            // 
            this.lblGX.AutoSize = true;
            this.lblGX.Location = new System.Drawing.Point(26, 4);
            this.lblGX.Name = "lblGX";
            this.lblGX.Size = new System.Drawing.Size(28, 12);
            this.lblGX.TabIndex = 1;
            this.lblGX.Text = "G(X)";
            // 
            // lblLineGX
            // 
            this.lblLineGX.AutoSize = true;
            this.lblLineGX.Location = new System.Drawing.Point(3, 4);
            this.lblLineGX.Name = "lblLineGX";
            this.lblLineGX.Size = new System.Drawing.Size(17, 12);
            this.lblLineGX.TabIndex = 1;
            this.lblLineGX.Text = "━";
            // 
            // pnlG
            // 
            this.pnlG.Controls.Add(this.lblG);
            this.pnlG.Controls.Add(this.lblLineG);
            this.pnlG.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlG.Location = new System.Drawing.Point(0, 20);
            this.pnlG.Name = "pnlG";
            this.pnlG.Size = new System.Drawing.Size(80, 20);
            this.pnlG.TabIndex = 1;
            // 
            // lblG
            // 
            this.lblG.AutoSize = true;
            this.lblG.Location = new System.Drawing.Point(26, 4);
            this.lblG.Name = "lblG";
            this.lblG.Size = new System.Drawing.Size(13, 12);
            this.lblG.TabIndex = 1;
            this.lblG.Text = "G";
            // 
            // lblLineG
            // 
            this.lblLineG.AutoSize = true;
            this.lblLineG.Location = new System.Drawing.Point(3, 4);
            this.lblLineG.Name = "lblLineG";
            this.lblLineG.Size = new System.Drawing.Size(17, 12);
            this.lblLineG.TabIndex = 1;
            this.lblLineG.Text = "━";
            // 
            // pnlSpeed
            // 
            this.pnlSpeed.Controls.Add(this.lblSpeed);
            this.pnlSpeed.Controls.Add(this.lblLineSpeed);
            this.pnlSpeed.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSpeed.Location = new System.Drawing.Point(0, 0);
            this.pnlSpeed.Name = "pnlSpeed";
            this.pnlSpeed.Size = new System.Drawing.Size(80, 20);
            this.pnlSpeed.TabIndex = 0;
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.Location = new System.Drawing.Point(26, 4);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(29, 12);
            this.lblSpeed.TabIndex = 1;
            this.lblSpeed.Text = "速度";
            // 
            // lblLineSpeed
            // 
            this.lblLineSpeed.AutoSize = true;
            this.lblLineSpeed.Location = new System.Drawing.Point(3, 4);
            this.lblLineSpeed.Name = "lblLineSpeed";
            this.lblLineSpeed.Size = new System.Drawing.Size(17, 12);
            this.lblLineSpeed.TabIndex = 1;
            this.lblLineSpeed.Text = "━";
            // 
            // LineChart
            // 
            this.Controls.Add(this.pnlLegend);
            this.Name = "LineChart";
            this.pnlLegend.ResumeLayout(false);
            this.pnlAccident.ResumeLayout(false);
            this.pnlAccident.PerformLayout();
            this.pnlGY.ResumeLayout(false);
            this.pnlGY.PerformLayout();
            this.pnlGX.ResumeLayout(false);
            this.pnlGX.PerformLayout();
            this.pnlG.ResumeLayout(false);
            this.pnlG.PerformLayout();
            this.pnlSpeed.ResumeLayout(false);
            this.pnlSpeed.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlLegend;
        private System.Windows.Forms.Panel pnlAccident;
        private CustomLabel lblAccident;
        private CustomLabel lblLineAccident;
        private System.Windows.Forms.Panel pnlGY;
        private CustomLabel lblGY;
        private CustomLabel lblLineGY;
        private System.Windows.Forms.Panel pnlGX;
        private CustomLabel lblGX;
        private CustomLabel lblLineGX;
        private System.Windows.Forms.Panel pnlG;
        private CustomLabel lblG;
        private CustomLabel lblLineG;
        private System.Windows.Forms.Panel pnlSpeed;
        private CustomLabel lblSpeed;
        private CustomLabel lblLineSpeed;
    }
}
