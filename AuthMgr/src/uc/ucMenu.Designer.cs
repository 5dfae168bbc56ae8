namespace AuthMgr.uc
{
    partial class ucMenu
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLoginInfo = new System.Windows.Forms.Label();
            this.lblAuthConfigTitle = new System.Windows.Forms.Label();
            this.lblAuthConfigList = new System.Windows.Forms.Label();
            this.btnOtp = new DeskTopTimerecorder.UX2014.BoxButton();
            this.pbRegisteredOtp = new System.Windows.Forms.PictureBox();
            this.lblRegisteredOtp = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbRegisteredOtp)).BeginInit();
            this.btnOtp.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLoginInfo
            // 
            this.lblLoginInfo.AutoEllipsis = true;
            this.lblLoginInfo.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLoginInfo.ForeColor = System.Drawing.Color.Black;
            this.lblLoginInfo.Location = new System.Drawing.Point(40, 24);
            this.lblLoginInfo.Name = "lblLoginInfo";
            this.lblLoginInfo.Size = new System.Drawing.Size(700, 28);
            this.lblLoginInfo.TabIndex = 0;
            this.lblLoginInfo.Text = "lblLoginInfo";
            this.lblLoginInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAuthConfigTitle
            // 
            this.lblAuthConfigTitle.AutoEllipsis = true;
            this.lblAuthConfigTitle.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAuthConfigTitle.ForeColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.lblAuthConfigTitle.Location = new System.Drawing.Point(40, 64);
            this.lblAuthConfigTitle.Name = "lblAuthConfigTitle";
            this.lblAuthConfigTitle.Size = new System.Drawing.Size(700, 28);
            this.lblAuthConfigTitle.TabIndex = 0;
            this.lblAuthConfigTitle.Text = "lblAuthConfigTitle";
            this.lblAuthConfigTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAuthConfigList
            // 
            this.lblAuthConfigList.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAuthConfigList.ForeColor = System.Drawing.Color.Black;
            this.lblAuthConfigList.Location = new System.Drawing.Point(60, 96);
            this.lblAuthConfigList.Name = "lblAuthConfigList";
            this.lblAuthConfigList.Size = new System.Drawing.Size(680, 72);
            this.lblAuthConfigList.TabIndex = 0;
            this.lblAuthConfigList.Text = "lblAuthConfigList";
            // 
            // btnOtp
            // 
            this.btnOtp.Controls.Add(this.pbRegisteredOtp);
            this.btnOtp.Controls.Add(this.lblRegisteredOtp);
            this.btnOtp.Location = new System.Drawing.Point(40, 184);
            this.btnOtp.Name = "btnOtp";
            this.btnOtp.Size = new System.Drawing.Size(320, 120);
            this.btnOtp.TabIndex = 1;
            this.btnOtp.Text = "btnOtp";
            this.btnOtp.Click += new System.EventHandler(this.btnOtp_Click);
            // 
            // pbRegisteredOtp
            // 
            this.pbRegisteredOtp.BackColor = System.Drawing.Color.Transparent;
            this.pbRegisteredOtp.Image = global::AuthMgr.Properties.Resources.img_arrow;
            this.pbRegisteredOtp.Location = new System.Drawing.Point(8, 8);
            this.pbRegisteredOtp.Name = "pbRegisteredOtp";
            this.pbRegisteredOtp.Size = new System.Drawing.Size(30, 32);
            this.pbRegisteredOtp.TabIndex = 0;
            this.pbRegisteredOtp.TabStop = false;
            // 
            // lblRegisteredOtp
            // 
            this.lblRegisteredOtp.BackColor = System.Drawing.Color.Transparent;
            this.lblRegisteredOtp.Font = new System.Drawing.Font("メイリオ", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRegisteredOtp.ForeColor = System.Drawing.Color.FromArgb(29, 158, 72);
            this.lblRegisteredOtp.Location = new System.Drawing.Point(40, 12);
            this.lblRegisteredOtp.Name = "lblRegisteredOtp";
            this.lblRegisteredOtp.Size = new System.Drawing.Size(200, 24);
            this.lblRegisteredOtp.TabIndex = 0;
            this.lblRegisteredOtp.Text = "lblRegisteredOtp";
            this.lblRegisteredOtp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblLoginInfo);
            this.Controls.Add(this.lblAuthConfigTitle);
            this.Controls.Add(this.lblAuthConfigList);
            this.Controls.Add(this.btnOtp);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "ucMenu";
            this.Size = new System.Drawing.Size(792, 584);
            ((System.ComponentModel.ISupportInitialize)(this.pbRegisteredOtp)).EndInit();
            this.btnOtp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblLoginInfo;
        private System.Windows.Forms.Label lblAuthConfigTitle;
        private System.Windows.Forms.Label lblAuthConfigList;
        private DeskTopTimerecorder.UX2014.BoxButton btnOtp;
        private System.Windows.Forms.PictureBox pbRegisteredOtp;
        private System.Windows.Forms.Label lblRegisteredOtp;
    }
}
