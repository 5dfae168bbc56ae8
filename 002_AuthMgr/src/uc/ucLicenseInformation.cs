using System;
using System.Windows.Forms;

namespace AuthMgr.uc
{
    /// <summary>
    /// ライセンス情報画面
    /// </summary>
    public class ucLicenseInformation : UserControl
    {
        public event BackTitleLicenseInformation BackTitleLicenseInformation;

        private readonly Label lblTitle = new Label();
        private readonly TextBox txtLicense = new TextBox { Name = "txtLicense", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button btnBack = new Button { Name = "btnBack" };

        public ucLicenseInformation()
        {
            lblTitle.SetBounds(40, 24, 700, 28);
            txtLicense.SetBounds(40, 60, 712, 500);
            btnBack.SetBounds(612, 576, 140, 36);
            btnBack.Click += (s, e) => BackTitleLicenseInformation(this, e);
            Controls.AddRange(new Control[] { lblTitle, txtLicense, btnBack });
        }

        public void setText()
        {
            lblTitle.Text = Common.GetMessage("08001");
            txtLicense.Text = Common.GetMessageLicense("001") + Environment.NewLine + Environment.NewLine + Common.GetMessageLicense("002");
            btnBack.Text = Common.GetMessage("01015");
        }
    }
}
