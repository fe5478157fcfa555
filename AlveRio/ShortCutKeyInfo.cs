/*
 * Holds one keyboard shortcut's title, description, key combination and two button flags, all set
 * once in the constructor and read-only after. It also keeps a bitmask of the forms the shortcut
 * applies to, which IsEnableShortCut tests against a caller's flag.
 */
using System.Windows.Forms;

namespace AlveRio
{
    public class ShortCutKeyInfo
    {
        /// <summary>
        /// Sets the low eight bits, so it covers each single-bit flag below.
        /// </summary>
        public const uint ENABLEKEY_ALL_FLAG = 0xFFU;
        public const uint ENABLEKEY_EDITFORM_FLAG = 0x01U;
        public const uint ENABLEKEY_MENSION_FLAG = 0x02U;
        public const uint ENABLEKEY_DIRECTMESSAGE_FLAG = 0x04U;
        private uint enableFormflag;
        private string title;
        private string description;
        private Keys shortCutKeys;
        private bool commandBottunEnable;
        private bool commandAfterClose;

        public string Title
        {
            get { return title; }
        }

        public string Description
        {
            get { return description; }
        }

        public Keys ShortCutKeys {
            get { return shortCutKeys; }
        }

        public bool CommandButtonEnable
        {
            get { return commandBottunEnable; }
        }

        public bool CommandAfterClose
        {
            get { return commandAfterClose; }
        }

        public ShortCutKeyInfo(uint enableFormflag, string title, string description, Keys shortCutKeys, bool commandBottunEnable, bool commandAfterClose)
        {
            this.enableFormflag = enableFormflag;
            this.title = title;
            this.description = description;
            this.shortCutKeys = shortCutKeys;
            this.commandBottunEnable = commandBottunEnable;
            this.commandAfterClose = commandAfterClose;
        }

        /// <summary>
        /// True when any bit of formFlag is also in the stored mask: mask 0x03 with 0x02 gives 0x02
        /// and true, with 0x04 gives 0 and false, and formFlag 0 always gives false.
        /// </summary>
        public bool IsEnableShortCut(uint formFlag)
        {
            if ((this.enableFormflag & formFlag) > 0)
            {
                return true;
            }                
            return false;
        }
    }
}
