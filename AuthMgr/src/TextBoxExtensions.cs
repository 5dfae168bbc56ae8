/*
 * Reads and sets the formatting rectangle of a Win32 edit control by sending EM_GETRECT and
 * EM_SETRECT through SendMessage. SetPadding shrinks that rectangle by the TextPadding of a
 * ucTextBoxEx. It caches the result in the control's RectTemp, so repeated calls from painting
 * return early once the rectangle is in place.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AuthMgr
{
    /// <summary>
    /// テキストボックスの書式矩形を操作する拡張メソッド
    /// </summary>
    public static class TextBoxExtensions
    {
        /// <summary>
        /// EM_GETRECT
        /// </summary>
        private const int EmGetrect = 178;

        /// <summary>
        /// EM_SETRECT
        /// </summary>
        private const int EmSetrect = 179;

        /// <summary>
        /// Both imports bind to the same SendMessage entry point: this one marshals the Win32 RECT
        /// below, and the other receives the reply into a Rectangle.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessageRefRect(IntPtr hWnd, uint msg, int wParam, ref RECT rect);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, ref Rectangle lParam);

        /// <summary>
        /// 書式矩形を設定します。
        /// </summary>
        private static void SetFormattingRect(this TextBoxBase textbox, Rectangle rect)
        {
            RECT rc = new RECT(rect);
            SendMessageRefRect(textbox.Handle, EmSetrect, 0, ref rc);
        }

        /// <summary>
        /// 書式矩形を取得します。
        /// </summary>
        private static Rectangle GetFormattingRect(this TextBoxBase textbox)
        {
            Rectangle rect = default(Rectangle);
            SendMessage(textbox.Handle, EmGetrect, IntPtr.Zero, ref rect);
            return rect;
        }

        /// <summary>
        /// テキストボックスに余白を設定します。
        /// </summary>
        /// <param name="textBox">対象のテキストボックス</param>
        public static void SetPadding(this TextBoxBase textBox)
        {
            Rectangle current = GetFormattingRect(textBox);
            // The cast throws InvalidCastException for any TextBoxBase other than ucTextBoxEx.
            ucTextBoxEx box = (ucTextBoxEx)textBox;
            Padding padding = box.TextPadding;
            // Right and bottom padding reduce the size; with the designer's padding (10,10,0,-10)
            // and a 229x48 rectangle, the result is (10,10,219,48), because the negative bottom
            // padding cancels the top padding.
            Rectangle rect = new Rectangle(padding.Left, padding.Top, current.Width - padding.Left - padding.Right, current.Height - padding.Top - padding.Bottom);

            // 設定済みなら何もしない
            if (box.RectTemp.Equals(current)) return;

            SetFormattingRect(textBox, rect);
            // The rectangle is read back from the control instead of keeping the requested one, so
            // the next comparison matches what the control itself reports.
            box.RectTemp = GetFormattingRect(textBox);
        }

        /// <summary>
        /// Win32 RECT 構造体
        /// </summary>
        private struct RECT
        {
            /// <summary>
            /// The field order left, top, right, bottom matches the Win32 RECT layout that
            /// EM_SETRECT expects.
            /// </summary>
            public readonly int Left;
            public readonly int Top;
            public readonly int Right;
            public readonly int Bottom;

            private RECT(int left, int top, int right, int bottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }

            /// <summary>
            /// Converts width and height to edges: (10,10,219,48) becomes left 10, top 10, right
            /// 229, bottom 58.
            /// </summary>
            public RECT(Rectangle r) : this(r.Left, r.Top, r.Right, r.Bottom)
            {
            }
        }
    }
}
