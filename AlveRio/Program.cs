using System;
using System.Windows.Forms;

namespace AlveRio
{
    /// <summary>
    /// The program's entry point.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AlverioMainForm());
        }

        /// <summary>
        /// Brings the window of this program that owns hWnd to the front and gives it the focus.
        /// </summary>
        public static void SetForceForegroundWindow(IntPtr hWnd)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form != null)
            {
                form.BringToFront();
                form.Activate();
            }
        }
    }
}
