namespace AuthMgr
{
    partial class ucWindowsLogin
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblGuide = new System.Windows.Forms.Label();
            this.btnLogin = new System.Windows.Forms.Button();
            this.lblPcName = new System.Windows.Forms.Label();
            this.lblAccount = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.pbUserTile = new System.Windows.Forms.PictureBox();
            this.tlpPcName = new System.Windows.Forms.TableLayoutPanel();
            this.tlpAccount = new System.Windows.Forms.TableLayoutPanel();
            this.txtPassword = new AuthMgr.ucTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserTile)).BeginInit();
            this.tlpPcName.SuspendLayout();
            this.tlpAccount.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblGuide
            // 
            this.lblGuide.Font = new System.Drawing.Font("メイリオ", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGuide.ForeColor = System.Drawing.Color.Red;
            this.lblGuide.Location = new System.Drawing.Point(0, 8);
            this.lblGuide.Name = "lblGuide";
            this.lblGuide.Size = new System.Drawing.Size(320, 18);
            this.lblGuide.TabIndex = 0;
            this.lblGuide.Text = "lblGuide";
            this.lblGuide.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.Color.FromArgb(29, 158, 72);
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(0, 103, 40);
            this.btnLogin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(0, 135, 53);
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Font = new System.Drawing.Font("メイリオ", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnLogin.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Location = new System.Drawing.Point(10, 188);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(300, 44);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "確認";
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lblPcName
            // 
            this.lblPcName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPcName.AutoEllipsis = true;
            this.lblPcName.AutoSize = true;
            this.lblPcName.BackColor = System.Drawing.Color.Transparent;
            this.lblPcName.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPcName.ForeColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.lblPcName.Location = new System.Drawing.Point(2, 0);
            this.lblPcName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPcName.Name = "lblPcName";
            this.lblPcName.Size = new System.Drawing.Size(63, 36);
            this.lblPcName.TabIndex = 0;
            this.lblPcName.Text = "PC名：";
            this.lblPcName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAccount
            // 
            this.lblAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAccount.AutoEllipsis = true;
            this.lblAccount.AutoSize = true;
            this.lblAccount.BackColor = System.Drawing.Color.Transparent;
            this.lblAccount.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAccount.ForeColor = System.Drawing.Color.FromArgb(117, 117, 117);
            this.lblAccount.Location = new System.Drawing.Point(2, 0);
            this.lblAccount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(106, 36);
            this.lblAccount.TabIndex = 0;
            this.lblAccount.Text = "アカウント：";
            this.lblAccount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDomainName
            // 
            this.lblDomainName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDomainName.AutoEllipsis = true;
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.BackColor = System.Drawing.Color.Transparent;
            this.lblDomainName.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDomainName.ForeColor = System.Drawing.Color.Black;
            this.lblDomainName.Location = new System.Drawing.Point(69, 0);
            this.lblDomainName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(249, 36);
            this.lblDomainName.TabIndex = 0;
            this.lblDomainName.Text = "PC名 OR ドメイン名";
            this.lblDomainName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserName
            // 
            this.lblUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUserName.AutoEllipsis = true;
            this.lblUserName.AutoSize = true;
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUserName.ForeColor = System.Drawing.Color.Black;
            this.lblUserName.Location = new System.Drawing.Point(112, 0);
            this.lblUserName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(206, 36);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "ユーザ名";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbUserTile
            // 
            this.pbUserTile.Location = new System.Drawing.Point(10, 32);
            this.pbUserTile.Name = "pbUserTile";
            this.pbUserTile.Size = new System.Drawing.Size(64, 72);
            this.pbUserTile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbUserTile.TabIndex = 12;
            this.pbUserTile.TabStop = false;
            // 
            // tlpPcName
            // 
            this.tlpPcName.AutoSize = true;
            this.tlpPcName.ColumnCount = 2;
            this.tlpPcName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpPcName.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPcName.Controls.Add(this.lblPcName, 0, 0);
            this.tlpPcName.Controls.Add(this.lblDomainName, 1, 0);
            this.tlpPcName.Location = new System.Drawing.Point(88, 32);
            this.tlpPcName.Name = "tlpPcName";
            this.tlpPcName.RowCount = 1;
            this.tlpPcName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPcName.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpPcName.Size = new System.Drawing.Size(320, 36);
            this.tlpPcName.TabIndex = 13;
            // 
            // tlpAccount
            // 
            this.tlpAccount.AutoSize = true;
            this.tlpAccount.ColumnCount = 2;
            this.tlpAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAccount.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAccount.Controls.Add(this.lblAccount, 0, 0);
            this.tlpAccount.Controls.Add(this.lblUserName, 1, 0);
            this.tlpAccount.Location = new System.Drawing.Point(88, 68);
            this.tlpAccount.Name = "tlpAccount";
            this.tlpAccount.RowCount = 1;
            this.tlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAccount.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tlpAccount.Size = new System.Drawing.Size(320, 36);
            this.tlpAccount.TabIndex = 1;
            // 
            // txtPassword
            // 
            this.txtPassword.AutoSize = false;
            this.txtPassword.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtPassword.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtPassword.Location = new System.Drawing.Point(10, 120);
            this.txtPassword.MaxLength = 127;
            this.txtPassword.Multiline = false;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '●';
            this.txtPassword.RectTemp = new System.Drawing.Rectangle(11, 11, 289, 48);
            this.txtPassword.Size = new System.Drawing.Size(300, 44);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.TextPadding = new System.Windows.Forms.Padding(10, 10, 0, -10);
            this.txtPassword.WatermarkText = "パスワード";
            this.txtPassword.WordWrap = false;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // ucWindowsLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpPcName);
            this.Controls.Add(this.pbUserTile);
            this.Controls.Add(this.tlpAccount);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lblGuide);
            this.Controls.Add(this.txtPassword);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "ucWindowsLogin";
            this.Size = new System.Drawing.Size(420, 244);
            this.Load += new System.EventHandler(this.ucWindowsLogin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbUserTile)).EndInit();
            this.tlpPcName.ResumeLayout(false);
            this.tlpPcName.PerformLayout();
            this.tlpAccount.ResumeLayout(false);
            this.tlpAccount.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblGuide;
        private ucTextBoxEx txtPassword;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label lblPcName;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.PictureBox pbUserTile;
        private System.Windows.Forms.TableLayoutPanel tlpPcName;
        private System.Windows.Forms.TableLayoutPanel tlpAccount;
    }
}
