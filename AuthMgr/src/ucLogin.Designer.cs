namespace AuthMgr
{
    partial class ucLogin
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
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.ucWindowsLogin = new AuthMgr.ucWindowsLogin();
            this.pnlWebLogin = new System.Windows.Forms.Panel();
            this.lblWebLoginGuide = new System.Windows.Forms.Label();
            this.lblCompanyCode = new System.Windows.Forms.Label();
            this.txtCompanyCode = new System.Windows.Forms.TextBox();
            this.lblUserCode = new System.Windows.Forms.Label();
            this.txtUserCode = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnWebLogin = new AuthMgr.ButtonPaintColor();
            this.lnkSettings = new System.Windows.Forms.LinkLabel();
            this.lnkLicenseInformation = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.pnlWebLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbLogo.Image = global::AuthMgr.Properties.Resources.img_headerlogo;
            this.pbLogo.Location = new System.Drawing.Point(236, 60);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(320, 52);
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // ucWindowsLogin
            // 
            this.ucWindowsLogin.Location = new System.Drawing.Point(186, 160);
            this.ucWindowsLogin.Name = "ucWindowsLogin";
            this.ucWindowsLogin.Size = new System.Drawing.Size(420, 244);
            this.ucWindowsLogin.TabIndex = 1;
            this.ucWindowsLogin.ValidatedWindowsLogin += new AuthMgr.ValidatedWindowsLogin(this.ucWindowsLogin_ValidatedWindowsLogin);
            this.ucWindowsLogin.ActivePanelDelegateEvent += new AuthMgr.ActivePanelDelegate(this.ucWindowsLogin_ActivePanelDelegateEvent);
            this.ucWindowsLogin.WebLoginDelegateEvent += new AuthMgr.WebLoginDelegate(this.ucWindowsLogin_WebLoginDelegateEvent);
            // 
            // pnlWebLogin
            // 
            this.pnlWebLogin.Controls.Add(this.lblWebLoginGuide);
            this.pnlWebLogin.Controls.Add(this.lblCompanyCode);
            this.pnlWebLogin.Controls.Add(this.txtCompanyCode);
            this.pnlWebLogin.Controls.Add(this.lblUserCode);
            this.pnlWebLogin.Controls.Add(this.txtUserCode);
            this.pnlWebLogin.Controls.Add(this.lblPassword);
            this.pnlWebLogin.Controls.Add(this.txtPassword);
            this.pnlWebLogin.Controls.Add(this.btnWebLogin);
            this.pnlWebLogin.Location = new System.Drawing.Point(186, 160);
            this.pnlWebLogin.Name = "pnlWebLogin";
            this.pnlWebLogin.Size = new System.Drawing.Size(420, 244);
            this.pnlWebLogin.TabIndex = 2;
            this.pnlWebLogin.Visible = false;
            // 
            // lblWebLoginGuide
            // 
            this.lblWebLoginGuide.Font = new System.Drawing.Font("メイリオ", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblWebLoginGuide.ForeColor = System.Drawing.Color.Black;
            this.lblWebLoginGuide.Location = new System.Drawing.Point(0, 0);
            this.lblWebLoginGuide.Name = "lblWebLoginGuide";
            this.lblWebLoginGuide.Size = new System.Drawing.Size(420, 40);
            this.lblWebLoginGuide.TabIndex = 0;
            this.lblWebLoginGuide.Text = "lblWebLoginGuide";
            this.lblWebLoginGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCompanyCode
            // 
            this.lblCompanyCode.AutoEllipsis = true;
            this.lblCompanyCode.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCompanyCode.ForeColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.lblCompanyCode.Location = new System.Drawing.Point(10, 44);
            this.lblCompanyCode.Name = "lblCompanyCode";
            this.lblCompanyCode.Size = new System.Drawing.Size(130, 32);
            this.lblCompanyCode.TabIndex = 0;
            this.lblCompanyCode.Text = "lblCompanyCode";
            this.lblCompanyCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCompanyCode
            // 
            this.txtCompanyCode.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCompanyCode.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtCompanyCode.Location = new System.Drawing.Point(140, 48);
            this.txtCompanyCode.Name = "txtCompanyCode";
            this.txtCompanyCode.Size = new System.Drawing.Size(170, 32);
            this.txtCompanyCode.TabIndex = 1;
            // 
            // lblUserCode
            // 
            this.lblUserCode.AutoEllipsis = true;
            this.lblUserCode.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUserCode.ForeColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.lblUserCode.Location = new System.Drawing.Point(10, 88);
            this.lblUserCode.Name = "lblUserCode";
            this.lblUserCode.Size = new System.Drawing.Size(130, 32);
            this.lblUserCode.TabIndex = 0;
            this.lblUserCode.Text = "lblUserCode";
            this.lblUserCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserCode
            // 
            this.txtUserCode.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtUserCode.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtUserCode.Location = new System.Drawing.Point(140, 92);
            this.txtUserCode.Name = "txtUserCode";
            this.txtUserCode.Size = new System.Drawing.Size(170, 32);
            this.txtUserCode.TabIndex = 2;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoEllipsis = true;
            this.lblPassword.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPassword.ForeColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.lblPassword.Location = new System.Drawing.Point(10, 132);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(130, 32);
            this.lblPassword.TabIndex = 0;
            this.lblPassword.Text = "lblPassword";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtPassword.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPassword.Location = new System.Drawing.Point(140, 136);
            this.txtPassword.MaxLength = 127;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(170, 32);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnWebLogin
            // 
            this.btnWebLogin.BackColor = System.Drawing.Color.FromArgb(29, 158, 72);
            this.btnWebLogin.DefaultText = "btnWebLogin";
            this.btnWebLogin.DisabledBackColor = System.Drawing.Color.FromArgb(133, 208, 162);
            this.btnWebLogin.DisabledForeColor = System.Drawing.Color.FromArgb(213, 251, 228);
            this.btnWebLogin.FlatAppearance.BorderSize = 0;
            this.btnWebLogin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 103, 40);
            this.btnWebLogin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 135, 53);
            this.btnWebLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWebLogin.Font = new System.Drawing.Font("メイリオ", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnWebLogin.ForeColor = System.Drawing.Color.White;
            this.btnWebLogin.Location = new System.Drawing.Point(10, 188);
            this.btnWebLogin.Name = "btnWebLogin";
            this.btnWebLogin.Size = new System.Drawing.Size(300, 44);
            this.btnWebLogin.TabIndex = 4;
            this.btnWebLogin.Text = "btnWebLogin";
            this.btnWebLogin.UseVisualStyleBackColor = false;
            this.btnWebLogin.Click += new System.EventHandler(this.btnWebLogin_Click);
            // 
            // lnkSettings
            // 
            this.lnkSettings.Font = new System.Drawing.Font("メイリオ", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkSettings.Location = new System.Drawing.Point(186, 430);
            this.lnkSettings.Name = "lnkSettings";
            this.lnkSettings.Size = new System.Drawing.Size(200, 24);
            this.lnkSettings.TabIndex = 3;
            this.lnkSettings.TabStop = true;
            this.lnkSettings.Text = "lnkSettings";
            this.lnkSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSettings_LinkClicked);
            // 
            // lnkLicenseInformation
            // 
            this.lnkLicenseInformation.Font = new System.Drawing.Font("メイリオ", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkLicenseInformation.Location = new System.Drawing.Point(406, 430);
            this.lnkLicenseInformation.Name = "lnkLicenseInformation";
            this.lnkLicenseInformation.Size = new System.Drawing.Size(200, 24);
            this.lnkLicenseInformation.TabIndex = 4;
            this.lnkLicenseInformation.TabStop = true;
            this.lnkLicenseInformation.Text = "lnkLicenseInformation";
            this.lnkLicenseInformation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLicenseInformation_LinkClicked);
            // 
            // ucLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.ucWindowsLogin);
            this.Controls.Add(this.pnlWebLogin);
            this.Controls.Add(this.lnkSettings);
            this.Controls.Add(this.lnkLicenseInformation);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "ucLogin";
            this.Size = new System.Drawing.Size(792, 660);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.pnlWebLogin.ResumeLayout(false);
            this.pnlWebLogin.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.PictureBox pbLogo;
        private ucWindowsLogin ucWindowsLogin;
        private System.Windows.Forms.Panel pnlWebLogin;
        private System.Windows.Forms.Label lblWebLoginGuide;
        private System.Windows.Forms.Label lblCompanyCode;
        private System.Windows.Forms.TextBox txtCompanyCode;
        private System.Windows.Forms.Label lblUserCode;
        private System.Windows.Forms.TextBox txtUserCode;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private ButtonPaintColor btnWebLogin;
        private System.Windows.Forms.LinkLabel lnkSettings;
        private System.Windows.Forms.LinkLabel lnkLicenseInformation;
    }
}
