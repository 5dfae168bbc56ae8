using System.Drawing;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// 無効時の色を指定できるボタン。無効時は DefaultText をその色で描く。
    /// </summary>
    public class ButtonPaintColor : Button
    {
        public string DefaultText
        {
            get { return Text; }
            set { Text = value; }
        }

        public Color DisabledBackColor { get; set; } = SystemColors.Control;
        public Color DisabledForeColor { get; set; } = SystemColors.GrayText;

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (Enabled)
            {
                base.OnPaint(pevent);
                return;
            }
            pevent.Graphics.Clear(DisabledBackColor);
            TextRenderer.DrawText(pevent.Graphics, DefaultText, Font, ClientRectangle, DisabledForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
