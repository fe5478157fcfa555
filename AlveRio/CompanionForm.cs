using System.Windows.Forms;

namespace AlveRio
{
    /// <summary>
    /// A window that stands beside a compose window, the shortcut help or the emoji palette, which
    /// the compose window closes when it deactivates unless this window has the focus.
    /// </summary>
    public class CompanionForm : Form
    {
        /// <summary>
        /// True also while this window is being activated: Mono deactivates the compose window
        /// once this one is active but before it has the focus.
        /// </summary>
        public override bool Focused
        {
            get { return base.Focused || Form.ActiveForm == this; }
        }
    }
}
