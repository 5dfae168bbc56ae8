using AuthMgr.uc;

namespace AuthMgr
{
    public partial class frmMain
    {

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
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
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMenuBar = new System.Windows.Forms.Panel();
            this.lblMenuBarLine = new System.Windows.Forms.Label();
            this.pbLogoHeader = new System.Windows.Forms.PictureBox();
            this.pnlToolBar = new System.Windows.Forms.Panel();
            this.btnBackText = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblToolBarLine = new System.Windows.Forms.Label();
            this.ucMenu = new AuthMgr.uc.ucMenu();
            this.ucLogin = new ucLogin();
            this.ucOtp = new ucOtp();
            this.ucSettingsProxy = new AuthMgr.uc.ucSettingsProxy();
            this.ucLicenseInformation = new AuthMgr.uc.ucLicenseInformation();
            this.pnlMenuBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoHeader)).BeginInit();
            this.pnlToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMenuBar
            // 
            this.pnlMenuBar.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.pnlMenuBar.Controls.Add(this.lblMenuBarLine);
            this.pnlMenuBar.Controls.Add(this.pbLogoHeader);
            this.pnlMenuBar.Location = new System.Drawing.Point(0, 0);
            this.pnlMenuBar.Name = "pnlMenuBar";
            this.pnlMenuBar.Size = new System.Drawing.Size(792, 76);
            this.pnlMenuBar.TabIndex = 0;
            // 
            // lblMenuBarLine
            // 
            this.lblMenuBarLine.BackColor = System.Drawing.Color.FromArgb(186, 186, 186);
            this.lblMenuBarLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMenuBarLine.Location = new System.Drawing.Point(0, 75);
            this.lblMenuBarLine.Name = "lblMenuBarLine";
            this.lblMenuBarLine.Size = new System.Drawing.Size(792, 1);
            this.lblMenuBarLine.TabIndex = 0;
            // 
            // pbLogoHeader
            // 
            this.pbLogoHeader.BackColor = System.Drawing.Color.Transparent;
            this.pbLogoHeader.Image = global::AuthMgr.Properties.Resources.img_headerlogo;
            this.pbLogoHeader.Location = new System.Drawing.Point(16, 12);
            this.pbLogoHeader.Name = "pbLogoHeader";
            this.pbLogoHeader.Size = new System.Drawing.Size(320, 52);
            this.pbLogoHeader.TabIndex = 7;
            this.pbLogoHeader.TabStop = false;
            // 
            // pnlToolBar
            // 
            this.pnlToolBar.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.pnlToolBar.Controls.Add(this.btnBackText);
            this.pnlToolBar.Controls.Add(this.btnBack);
            this.pnlToolBar.Controls.Add(this.lblToolBarLine);
            this.pnlToolBar.Location = new System.Drawing.Point(0, 0);
            this.pnlToolBar.Name = "pnlToolBar";
            this.pnlToolBar.Size = new System.Drawing.Size(792, 76);
            this.pnlToolBar.TabIndex = 0;
            // 
            // btnBackText
            // 
            this.btnBackText.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.btnBackText.FlatAppearance.BorderSize = 0;
            this.btnBackText.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 206);
            this.btnBackText.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(213, 216, 220);
            this.btnBackText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackText.Font = new System.Drawing.Font("メイリオ", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnBackText.ForeColor = System.Drawing.Color.FromArgb(29, 158, 72);
            this.btnBackText.Location = new System.Drawing.Point(64, 22);
            this.btnBackText.Name = "btnBackText";
            this.btnBackText.Size = new System.Drawing.Size(170, 38);
            this.btnBackText.TabIndex = 0;
            this.btnBackText.TabStop = false;
            this.btnBackText.Text = "メニューへ戻る";
            this.btnBackText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBackText.UseVisualStyleBackColor = false;
            this.btnBackText.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.Transparent;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(202, 215, 206);
            this.btnBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(213, 216, 220);
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("メイリオ", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnBack.Image = global::AuthMgr.Properties.Resources.ic_back;
            this.btnBack.Location = new System.Drawing.Point(16, 22);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(32, 32);
            this.btnBack.TabIndex = 0;
            this.btnBack.TabStop = false;
            this.btnBack.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblToolBarLine
            // 
            this.lblToolBarLine.BackColor = System.Drawing.Color.FromArgb(186, 186, 186);
            this.lblToolBarLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblToolBarLine.Location = new System.Drawing.Point(0, 75);
            this.lblToolBarLine.Name = "lblToolBarLine";
            this.lblToolBarLine.Size = new System.Drawing.Size(792, 1);
            this.lblToolBarLine.TabIndex = 0;
            // 
            // ucMenu
            // 
            this.ucMenu.BackColor = System.Drawing.Color.White;
            this.ucMenu.Location = new System.Drawing.Point(0, 76);
            this.ucMenu.Name = "ucMenu";
            this.ucMenu.Size = new System.Drawing.Size(792, 584);
            this.ucMenu.TabIndex = 0;
            this.ucMenu.TabStop = false;
            this.ucMenu.RegisterOtpClick += new AuthMgr.uc.RegisterOtpClick(this.ucMenu_RegisterOtpClick);
            // 
            // ucLogin
            // 
            this.ucLogin.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.ucLogin.Location = new System.Drawing.Point(0, 0);
            this.ucLogin.Name = "ucLogin";
            this.ucLogin.Size = new System.Drawing.Size(792, 660);
            this.ucLogin.TabIndex = 0;
            this.ucLogin.TabStop = false;
            // 
            // ucOtp
            // 
            this.ucOtp.BackColor = System.Drawing.Color.White;
            this.ucOtp.Location = new System.Drawing.Point(8, 84);
            this.ucOtp.Name = "ucOtp";
            this.ucOtp.Size = new System.Drawing.Size(520, 410);
            this.ucOtp.TabIndex = 0;
            // 
            // ucSettingsProxy
            // 
            this.ucSettingsProxy.BackColor = System.Drawing.Color.White;
            this.ucSettingsProxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSettingsProxy.Location = new System.Drawing.Point(0, 0);
            this.ucSettingsProxy.Margin = new System.Windows.Forms.Padding(0);
            this.ucSettingsProxy.Name = "ucSettingsProxy";
            this.ucSettingsProxy.Size = new System.Drawing.Size(792, 659);
            this.ucSettingsProxy.TabIndex = 0;
            // 
            // ucLicenseInformation
            // 
            this.ucLicenseInformation.BackColor = System.Drawing.Color.White;
            this.ucLicenseInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucLicenseInformation.Location = new System.Drawing.Point(0, 0);
            this.ucLicenseInformation.Margin = new System.Windows.Forms.Padding(0);
            this.ucLicenseInformation.Name = "ucLicenseInformation";
            this.ucLicenseInformation.Size = new System.Drawing.Size(792, 659);
            this.ucLicenseInformation.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.ClientSize = new System.Drawing.Size(792, 659);
            this.Controls.Add(this.ucMenu);
            this.Controls.Add(this.pnlMenuBar);
            this.Controls.Add(this.ucLogin);
            this.Controls.Add(this.pnlToolBar);
            this.Controls.Add(this.ucOtp);
            this.Controls.Add(this.ucSettingsProxy);
            this.Controls.Add(this.ucLicenseInformation);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::AuthMgr.Properties.Resources.ic_logo;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
            this.Move += new System.EventHandler(this.frmMain_Move);
            this.pnlMenuBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoHeader)).EndInit();
            this.pnlToolBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlMenuBar;
        private System.Windows.Forms.Label lblMenuBarLine;
        private System.Windows.Forms.PictureBox pbLogoHeader;
        private ucLogin ucLogin;
        private System.Windows.Forms.Panel pnlToolBar;
        private System.Windows.Forms.Label lblToolBarLine;
        private System.Windows.Forms.Button btnBack;
        private AuthMgr.uc.ucMenu ucMenu;
        private System.Windows.Forms.Button btnBackText;
        private ucOtp ucOtp;
        private AuthMgr.uc.ucSettingsProxy ucSettingsProxy;
        private AuthMgr.uc.ucLicenseInformation ucLicenseInformation;
    }
}
