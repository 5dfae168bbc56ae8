/*
 * A TextBox that draws grey watermark text when it is empty and keeps its text inset by
 * TextPadding. After the base control handles each WM_PAINT, WndProc paints the watermark over it.
 * It then calls TextBoxExtensions.SetPadding, which uses RectTemp to skip resetting a formatting
 * rectangle that is already in place.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// ウォーターマークと余白指定に対応したテキストボックス
    /// </summary>
    internal class ucTextBoxEx : TextBox
    {
        /// <summary>
        /// WM_PAINT メッセージ
        /// </summary>
        private const int WM_PAINT = 0x000F;

        /// <summary>
        /// テキストの表示位置
        /// </summary>
        private Padding _textPadding;

        /// <summary>
        /// ウォーターマーク文字列
        /// </summary>
        private string _watermarkText = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ucTextBoxEx()
        {
        }

        /// <summary>
        /// 前回設定した書式矩形
        /// </summary>
        public Rectangle RectTemp
        {
            // SetPadding stores the rectangle read back from the control here and compares against
            // it before sending EM_SETRECT again.
            get;
            set;
        }

        /// <summary>
        /// テキストの表示位置
        /// </summary>
        [Category("表示")]
        [Description("テキストの表示位置")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Padding TextPadding
        {
            get
            {
                return _textPadding;
            }
            set
            {
                // Setting the padding neither repaints nor resets RectTemp; the value is applied
                // through SetPadding during the next WM_PAINT.
                _textPadding = value;
            }
        }

        /// <summary>
        /// テキストが空の場合に表示する文字列
        /// </summary>
        [Category("表示")]
        [DefaultValue("")]
        [Description("テキストが空の場合に表示する文字列")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string WatermarkText
        {
            get
            {
                return _watermarkText;
            }
            set
            {
                _watermarkText = value;
                // Invalidating forces a WM_PAINT, so a changed watermark shows at once.
                this.Invalidate();
            }
        }

        /// <summary>
        /// ウィンドウメッセージ処理
        /// </summary>
        /// <param name="m">メッセージ</param>
        protected override void WndProc(ref Message m)
        {
            // The base control paints first, so the watermark is drawn on top of its output.
            base.WndProc(ref m);

            // テキストが空ならウォーターマークを描画
            if (m.Msg == WM_PAINT && string.IsNullOrEmpty(this.Text) && !string.IsNullOrEmpty(WatermarkText))
            {
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    Rectangle rect = this.ClientRectangle;
                    // Only left and top padding shift the watermark; with padding (10,10,...), it
                    // starts at (10,10) in client coordinates.
                    rect.Offset(_textPadding.Left, _textPadding.Top);
                    TextRenderer.DrawText(g, WatermarkText, this.Font, rect, SystemColors.ControlDark, TextFormatFlags.Default);
                }
            }

            // 余白を反映
            if (m.Msg == WM_PAINT)
            {
                // This runs on every paint; SetPadding returns early while the control's rectangle
                // still equals RectTemp.
                TextBoxExtensions.SetPadding(this);
            }
        }
    }
}
