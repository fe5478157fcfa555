using System;
using System.Windows.Forms;

namespace AlveRio
{
    /// <summary>
    /// The IME mode of a window, read from its Windows Forms control; NoControl when the handle
    /// is not one of this program's controls.
    /// </summary>
    public static class ImeContext
    {
        public static ImeMode GetImeMode(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            return control == null ? ImeMode.NoControl : control.ImeMode;
        }
    }
}
