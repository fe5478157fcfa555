using System.Collections.Specialized;
using OAuthAccess;
using AlveRio.Properties;

namespace AlveRio
{
    /// <summary>
    /// The authorized accounts and the selected one, kept in Settings.Accounts as
    /// "screenName token tokenSecret" lines and Settings.SelectedAccount. Safe to call from any
    /// thread.
    /// </summary>
    public static class AccessTokenManager
    {
        public delegate void AccountChangedEventHandler();

        /// <summary>
        /// Raised on the thread that changed the selection.
        /// </summary>
        public static event AccountChangedEventHandler AccountChanged;

        private static object lockObject = new object();

        public static int Count
        {
            get
            {
                lock (lockObject)
                {
                    return Accounts.Count;
                }
            }
        }

        private static StringCollection Accounts
        {
            get
            {
                if (Settings.Default.Accounts == null)
                {
                    Settings.Default.Accounts = new StringCollection();
                }
                return Settings.Default.Accounts;
            }
        }

        /// <summary>
        /// Stores the account, replacing an earlier token of the same name, and selects it.
        /// </summary>
        public static void AddAccessToken(string screenName, string token, string tokenSecret)
        {
            lock (lockObject)
            {
                int index = IndexOf(screenName);
                if (index >= 0)
                {
                    Accounts.RemoveAt(index);
                }
                Accounts.Add(screenName + " " + token + " " + tokenSecret);
                Settings.Default.SelectedAccount = screenName;
                Settings.Default.Save();
            }
            OnAccountChanged();
        }

        /// <summary>
        /// Gives the selected account's access token and screen name; both are "" and the result
        /// is false when no account is held.
        /// </summary>
        public static bool GetSelectedAccount(out string accessToken, out string screenName)
        {
            string[] account = GetSelected();
            accessToken = account == null ? "" : account[1];
            screenName = account == null ? "" : account[0];
            return account != null;
        }

        /// <summary>
        /// The selected account's token and secret, or null when no account is held.
        /// </summary>
        public static AccessToken GetSelectedAccessToken()
        {
            string[] account = GetSelected();
            return account == null ? null : new AccessToken(account[1], account[2]);
        }

        /// <summary>
        /// Selects the account after the selected one, the first after the last.
        /// </summary>
        public static void SelectNextAccessToken()
        {
            lock (lockObject)
            {
                if (Accounts.Count < 2)
                {
                    return;
                }
                int index = (IndexOf(Settings.Default.SelectedAccount) + 1) % Accounts.Count;
                Settings.Default.SelectedAccount = Accounts[index].Split(' ')[0];
                Settings.Default.Save();
            }
            OnAccountChanged();
        }

        private static string[] GetSelected()
        {
            lock (lockObject)
            {
                if (Accounts.Count == 0)
                {
                    return null;
                }
                int index = IndexOf(Settings.Default.SelectedAccount);
                return Accounts[index < 0 ? 0 : index].Split(' ');
            }
        }

        private static int IndexOf(string screenName)
        {
            for (int i = 0; i < Accounts.Count; i++)
            {
                if (Accounts[i].Split(' ')[0] == screenName)
                {
                    return i;
                }
            }
            return -1;
        }

        private static void OnAccountChanged()
        {
            AccountChangedEventHandler handler = AccountChanged;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
