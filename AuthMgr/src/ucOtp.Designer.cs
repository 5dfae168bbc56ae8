using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Control;
using System;
using System.Drawing;
using System.Windows.Forms;
using AuthLib;

namespace AuthMgr
{
    partial class ucOtp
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
            this.lblGuide = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnGenerateOtp = new System.Windows.Forms.Button();
            this.pbArrow = new System.Windows.Forms.PictureBox();
            this.pbQrCode = new System.Windows.Forms.PictureBox();
            this.btnVerifyOtp = new AuthMgr.ButtonPaintColor();
            this.txtOtpCode = new AuthMgr.ucTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.pbArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQrCode)).BeginInit();
            this.SuspendLayout();
            // 
            // lblGuide
            // 
            this.lblGuide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGuide.AutoEllipsis = true;
            this.lblGuide.Font = new System.Drawing.Font("メイリオ", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGuide.ForeColor = System.Drawing.Color.Black;
            this.lblGuide.Location = new System.Drawing.Point(0, 98);
            this.lblGuide.Name = "lblGuide";
            this.lblGuide.Size = new System.Drawing.Size(792, 50);
            this.lblGuide.TabIndex = 0;
            this.lblGuide.Text = "スマートフォンアプリから下のQRコードを読み取り\r\n登録コードを入力してください";
            this.lblGuide.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Font = new System.Drawing.Font("メイリオ", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(158)))), ((int)(((byte)(72)))));
            this.lblTitle.Location = new System.Drawing.Point(0, 48);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(792, 40);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "ワンタイムパスワードを登録";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnGenerateOtp
            // 
            this.btnGenerateOtp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(193)))), ((int)(((byte)(193)))));
            this.btnGenerateOtp.FlatAppearance.BorderSize = 0;
            this.btnGenerateOtp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(163)))), ((int)(((byte)(163)))));
            this.btnGenerateOtp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.btnGenerateOtp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGenerateOtp.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnGenerateOtp.ForeColor = System.Drawing.Color.Black;
            this.btnGenerateOtp.Location = new System.Drawing.Point(108, 428);
            this.btnGenerateOtp.Name = "btnGenerateOtp";
            this.btnGenerateOtp.Size = new System.Drawing.Size(200, 40);
            this.btnGenerateOtp.TabIndex = 0;
            this.btnGenerateOtp.TabStop = false;
            this.btnGenerateOtp.Text = "btnGenerateOtp";
            this.btnGenerateOtp.UseVisualStyleBackColor = false;
            this.btnGenerateOtp.Click += new System.EventHandler(this.btnGenerateOtp_Click);
            // 
            // pbArrow
            // 
            this.pbArrow.BackColor = System.Drawing.Color.Transparent;
            this.pbArrow.Image = global::AuthMgr.Properties.Resources.img_arrow;
            this.pbArrow.Location = new System.Drawing.Point(361, 296);
            this.pbArrow.Name = "pbArrow";
            this.pbArrow.Size = new System.Drawing.Size(30, 32);
            this.pbArrow.TabIndex = 9;
            this.pbArrow.TabStop = false;
            // 
            // pbQrCode
            // 
            this.pbQrCode.BackColor = System.Drawing.Color.White;
            this.pbQrCode.Location = new System.Drawing.Point(108, 212);
            this.pbQrCode.Name = "pbQrCode";
            this.pbQrCode.Size = new System.Drawing.Size(200, 200);
            this.pbQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbQrCode.TabIndex = 10;
            this.pbQrCode.TabStop = false;
            // 
            // btnVerifyOtp
            // 
            this.btnVerifyOtp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(158)))), ((int)(((byte)(72)))));
            this.btnVerifyOtp.DefaultText = "登録";
            this.btnVerifyOtp.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(208)))), ((int)(((byte)(162)))));
            this.btnVerifyOtp.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(251)))), ((int)(((byte)(228)))));
            this.btnVerifyOtp.FlatAppearance.BorderSize = 0;
            this.btnVerifyOtp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(103)))), ((int)(((byte)(40)))));
            this.btnVerifyOtp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(135)))), ((int)(((byte)(53)))));
            this.btnVerifyOtp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVerifyOtp.Font = new System.Drawing.Font("メイリオ", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnVerifyOtp.ForeColor = System.Drawing.Color.White;
            this.btnVerifyOtp.Location = new System.Drawing.Point(444, 324);
            this.btnVerifyOtp.Name = "btnVerifyOtp";
            this.btnVerifyOtp.Size = new System.Drawing.Size(240, 44);
            this.btnVerifyOtp.TabIndex = 2;
            this.btnVerifyOtp.Text = "登録";
            this.btnVerifyOtp.UseVisualStyleBackColor = false;
            this.btnVerifyOtp.Click += new System.EventHandler(this.btnVerifyOtp_Click);
            // 
            // txtOtpCode
            // 
            this.txtOtpCode.Font = new System.Drawing.Font("メイリオ", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtOtpCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtOtpCode.Location = new System.Drawing.Point(444, 256);
            this.txtOtpCode.MaxLength = 6;
            this.txtOtpCode.Multiline = true;
            this.txtOtpCode.Name = "txtOtpCode";
            this.txtOtpCode.RectTemp = new System.Drawing.Rectangle(11, 11, 229, 48);
            this.txtOtpCode.Size = new System.Drawing.Size(240, 44);
            this.txtOtpCode.TabIndex = 1;
            this.txtOtpCode.TextPadding = new System.Windows.Forms.Padding(10, 10, 0, -10);
            this.txtOtpCode.WatermarkText = "登録コードを入力";
            this.txtOtpCode.WordWrap = false;
            this.txtOtpCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOtpCode_KeyPress);
            // 
            // ucOtp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pbQrCode);
            this.Controls.Add(this.pbArrow);
            this.Controls.Add(this.btnGenerateOtp);
            this.Controls.Add(this.btnVerifyOtp);
            this.Controls.Add(this.txtOtpCode);
            this.Controls.Add(this.lblGuide);
            this.Controls.Add(this.lblTitle);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "ucOtp";
            this.Size = new System.Drawing.Size(792, 584);
            ((System.ComponentModel.ISupportInitialize)(this.pbArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQrCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label lblGuide;
        private Label lblTitle;
        private ucTextBoxEx txtOtpCode;
        private ButtonPaintColor btnVerifyOtp;
        private Button btnGenerateOtp;
        private PictureBox pbArrow;
        private PictureBox pbQrCode;
    }
}
