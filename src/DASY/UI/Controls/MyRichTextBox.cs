/*
 * Suspends and resumes painting of a rich text box via WM_SETREDRAW; pair each BeginUpdate with a
 * later EndUpdate.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DASY.UI.Controls {
    #region MyRichTextBox

    class MyRichTextBox : RichTextBox {
        const int WM_SETREDRAW = 0x0B;

        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

        public void BeginUpdate() {
            SendMessage(this.Handle, MyRichTextBox.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public void EndUpdate() {
            SendMessage(this.Handle, MyRichTextBox.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // Re-enabling redraw alone does not repaint, so invalidating shows edits made
            // meanwhile.
            this.Invalidate();
        }
    }

    #endregion
}
