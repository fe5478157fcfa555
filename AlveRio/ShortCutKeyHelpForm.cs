/*
 * Builds a borderless help panel, kept out of the taskbar, that lists the shortcut keys of one
 * compose window. The constructor keeps only the table entries enabled for the window's kind. It
 * joins their titles and descriptions into two labels whose rows line up, and sizes the form to
 * fit them. The skin sets the colours, opacity and background, which swap as the form gains or
 * loses activation. The owner calls SetLocation to keep the panel beside the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlveRio.Properties;

namespace AlveRio
{
    /// <summary>
    /// Lists the shortcut keys that work in the compose window it stands beside, as that
    /// window's kind (tweet, reply or DM) allows. It holds no focusable control, so that the
    /// window itself keeps the focus that Ctrl+Tab gives it.
    /// </summary>
    public class ShortCutKeyHelpForm : CompanionForm
    {
        /// <summary>
        /// Short aliases for the flag constants, so that each table row fits on one line; an entry
        /// combines them with | to appear in more than one kind of window.
        /// </summary>
        const uint E = ShortCutKeyInfo.ENABLEKEY_EDITFORM_FLAG;
        const uint M = ShortCutKeyInfo.ENABLEKEY_MENSION_FLAG;
        const uint D = ShortCutKeyInfo.ENABLEKEY_DIRECTMESSAGE_FLAG;
        const uint ALL = ShortCutKeyInfo.ENABLEKEY_ALL_FLAG;

        /// <summary>
        /// Kept for SetLocation, which places the panel relative to this window.
        /// </summary>
        private EditForm editForm;

        public ShortCutKeyHelpForm(EditForm editForm)
        {
            this.editForm = editForm;
            // Rows keep this order on screen. The two Alt+F4 entries carry disjoint flags, E
            // against M|D, so each window lists only the one whose description fits its kind.
            ShortCutKeyInfo[] infos = {
                Info(ALL, "Shift+Enter", MessageResource.ShortCutKeyHelpForm_MSG_SendToTwitter, Keys.Shift | Keys.Enter),
                Info(E, "Alt+F4", MessageResource.ShortCutKeyHelpForm_MSG_HideDialog, Keys.Alt | Keys.F4),
                Info(M | D, "Alt+F4", MessageResource.ShortCutKeyHelpForm_MSG_CloseDialog, Keys.Alt | Keys.F4),
                Info(E | M, "Ctrl+D", MessageResource.ShortCutKeyHelpForm_MSG_ToggleTweetAndDM, Keys.Control | Keys.D),
                Info(E, "Ctrl+P", MessageResource.ShortCutKeyHelpForm_MSG_TogglePictureUploadMode, Keys.Control | Keys.P),
                Info(M, "Ctrl+R", MessageResource.ShortCutKeyHelpForm_MSG_InsertRT, Keys.Control | Keys.R),
                Info(M | D, "Ctrl+O", MessageResource.ShortCutKeyHelpForm_MSG_Revert, Keys.Control | Keys.O),
                Info(E, "Ctrl+N", MessageResource.ShortCutKeyHelpForm_MSG_ChangeAccount, Keys.Control | Keys.N),
                Info(ALL, "Ctrl+H", MessageResource.ShortCutKeyHelpForm_MSG_ToggleClearMode, Keys.Control | Keys.H),
                Info(ALL, "Ctrl+U", MessageResource.ShortCutKeyHelpForm_MSG_ToggleUrlDetect, Keys.Control | Keys.U),
                Info(ALL, "Ctrl+1 / Ctrl+0", MessageResource.ShortCutKeyHelpForm_MSG_FocusChange, Keys.Control | Keys.D1),
                Info(ALL, "Ctrl+S", MessageResource.ShortCutKeyHelpForm_MSG_ToggleShowHelp, Keys.Control | Keys.S),
                Info(ALL, "Ctrl+Tab", MessageResource.ShortCutKeyHelpForm_MSG_FocusToHelp, Keys.Control | Keys.Tab),
                Info(ALL, "Ctrl+E", MessageResource.ShortCutKeyHelpForm_MSG_ShowEmojiInput, Keys.Control | Keys.E),
                Info(ALL, "Ctrl+F", MessageResource.ShortCutKeyHelpForm_MSG_GetFollowerList, Keys.Control | Keys.F),
                Info(ALL, "Ctrl+G", MessageResource.ShortCutKeyHelpForm_MSG_GoogleSearch, Keys.Control | Keys.G),
                Info(ALL, "Ctrl+W", MessageResource.ShortCutKeyHelpForm_MSG_WikipediaSearch, Keys.Control | Keys.W),
                Info(ALL, "Ctrl+M", MessageResource.ShortCutKeyHelpForm_MSG_NowPlaying, Keys.Control | Keys.M),
                Info(ALL, MessageResource.ShortCutKeyHelpForm_CtrlRight, MessageResource.ShortCutKeyHelpForm_MSG_MoveDialogToRight, Keys.Control | Keys.Right),
                Info(ALL, MessageResource.ShortCutKeyHelpForm_CtrlLeft, MessageResource.ShortCutKeyHelpForm_MSG_MoveDialogToLeft, Keys.Control | Keys.Left),
                Info(ALL, MessageResource.ShortCutKeyHelpForm_CtrlUp, MessageResource.ShortCutKeyHelpForm_MSG_MoveDialogUp, Keys.Control | Keys.Up),
                Info(ALL, MessageResource.ShortCutKeyHelpForm_CtrlDown, MessageResource.ShortCutKeyHelpForm_MSG_MoveDialogDown, Keys.Control | Keys.Down),
            };
            // Picks one flag for the window. Mension is tested first, so a window reporting both
            // Mension and DirectMessage counts as a reply window; if neither is set, the window
            // gets the tweet flag E.
            uint formFlag = editForm.Mension ? M : editForm.DirectMessage ? D : E;
            List<string> keys = new List<string>(), descriptions = new List<string>();
            // Each kept row adds one entry to both lists, so the two lists stay the same length
            // and their items pair up by index.
            foreach (ShortCutKeyInfo info in infos)
            {
                if (info.IsEnableShortCut(formFlag))
                {
                    keys.Add(info.Title);
                    descriptions.Add(info.Description);
                }
            }
            Label keyLabel = new Label();
            // The lines of the two labels pair up only while both labels share a font and no title
            // or description contains a newline.
            keyLabel.Text = string.Join("\n", keys);
            keyLabel.Location = new Point(6, 6);
            keyLabel.AutoSize = true;
            Label descriptionLabel = new Label();
            descriptionLabel.Text = string.Join("\n", descriptions);
            // PreferredWidth gives the key column's width from its text before layout. The
            // description column therefore starts 12 pixels past the key label's right edge: the
            // 6-pixel left margin, plus that width, plus 12.
            descriptionLabel.Location = new Point(keyLabel.PreferredWidth + 18, 6);
            descriptionLabel.AutoSize = true;
            this.Controls.Add(keyLabel);
            this.Controls.Add(descriptionLabel);
            keyLabel.ForeColor = descriptionLabel.ForeColor = AlveRioSkin.ShortCutHelpForeColor;
            // Transparent label backgrounds let the skin colour or image of the form show behind
            // the text.
            keyLabel.BackColor = descriptionLabel.BackColor = Color.Transparent;

            // Adds a 6-pixel margin on the right and bottom to match the labels' 6-pixel offset.
            // Using the description label's bottom works because both labels hold the same number
            // of lines.
            this.ClientSize = new Size(descriptionLabel.Right + 6, descriptionLabel.Bottom + 6);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            // Manual start position, so that the Location set by SetLocation is honoured when the
            // form is shown.
            this.StartPosition = FormStartPosition.Manual;
            this.Text = MessageResource.ShortCutKeyHelpForm_MSG_ToggleShowHelp;
            if (AlveRioSkin.ShortCutHelpTransparentKeyEnable)
            {
                this.TransparencyKey = AlveRioSkin.ShortCutHelpTransparentKey;
            }
            this.Activated += (sender, e) => SetColor(true);
            this.Deactivate += (sender, e) => SetColor(false);
            // Starts in the inactive look, since the form is created before it is shown or
            // activated.
            SetColor(false);
        }

        private static ShortCutKeyInfo Info(uint flag, string title, string description, Keys keys)
        {
            return new ShortCutKeyInfo(flag, title, description, keys, false, false);
        }

        private void SetColor(bool active)
        {
            this.BackColor = active ? AlveRioSkin.ShortCutHelpActiveBackColor : AlveRioSkin.ShortCutHelpDeactiveBackColor;
            this.Opacity = active ? AlveRioSkin.ShortCutHelpActiveOpacity : AlveRioSkin.ShortCutHelpDeactiveOpacity;
            this.BackgroundImage = active ? AlveRioSkin.ShortCutHelpActiveBackgroundImage : AlveRioSkin.ShortCutHelpDeactiveBackgroundImage;
            this.BackgroundImageLayout = active ? AlveRioSkin.ShortCutHelpActiveBackgroundImageLayout : AlveRioSkin.ShortCutHelpDeactiveBackgroundImageLayout;
        }

        /// <summary>
        /// Stands to the right of the compose window, tops aligned.
        /// </summary>
        public void SetLocation()
        {
            // The window's right edge becomes the panel's left edge. Nothing here follows the
            // window's later moves, so the owner must call this again after each move.
            this.Location = new Point(this.editForm.Right, this.editForm.Top);
        }
    }
}
