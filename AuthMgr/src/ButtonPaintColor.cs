/*
 * Provides a button that paints itself normally when enabled but, when disabled, fills its area
 * with DisabledBackColor and draws its text in DisabledForeColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// 無効時の色を指定できるボタン。無効時は DefaultText をその色で描く。
    /// </summary>
    public class ButtonPaintColor : Button
    {
        /// <summary>
        /// 表示する文字列(Text と同じ)
        /// </summary>
        public string DefaultText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// 無効時の背景色
        /// </summary>
        public Color DisabledBackColor { get; set; } = SystemColors.Control;
        /// <summary>
        /// 無効時の文字色
        /// </summary>
        public Color DisabledForeColor { get; set; } = SystemColors.GrayText;

        /// <summary>
        /// 有効時は通常どおり、無効時は指定の色で描画する
        /// </summary>
        /// <param name="pevent">描画イベントデータ</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (Enabled)
            {
                base.OnPaint(pevent);
                return;
            }
            // The disabled path skips base painting entirely, so no border, image or focus cue is
            // drawn; the text is centred both ways and wraps at word breaks within the client
            // rectangle.
            pevent.Graphics.Clear(DisabledBackColor);
            TextRenderer.DrawText(pevent.Graphics, DefaultText, Font, ClientRectangle, DisabledForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
