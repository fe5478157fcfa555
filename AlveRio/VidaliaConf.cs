/*
 * Finds a local HTTP proxy port through two config files and turns it, or a port from application
 * settings, into a WebProxy. The constructor runs the steps in order: a registry check, loading
 * vidalia.conf from the roaming application data folder into section-prefixed keys, taking the
 * path after "-c" from the proxy arguments, and loading that file through PolipoConf. Any failed
 * step or exception leaves Loaded false. CreateWebProxy relies on Loaded and PolipoProxyPort, so
 * it yields the parsed port only after a fully successful construction.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Windows.Forms;

using Microsoft.Win32;

namespace AlveRio
{
    public class VidaliaConf
    {
        private const string VIDALIA_CONFIG_FILENAME = "vidalia.conf";

        /// <summary>
        /// Entries are keyed as section + "_" + key, for example "Tor_Torrc". The field stays null
        /// until Load gets past its file checks, which is why every property tests it for null.
        /// </summary>
        private Dictionary<string, string> dict;
        /// <summary>
        /// Assigned only in the constructor, after the -c path is found. PolipoProxyPort reads it
        /// only when Loaded is true, and Loaded is set true only after this object has loaded.
        /// </summary>
        private PolipoConf polipoConf;

        #region Properties

        /// <summary>
        /// Only the constructor sets this; calling Load directly fills dict but leaves Loaded
        /// unchanged.
        /// </summary>
        public bool Loaded
        {
            get;
            internal set;
        }

        public string ProxyExecutable
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("General_ProxyExecutable"))
                    {
                        string ret = dict["General_ProxyExecutable"];
                        // Paths are stored with doubled backslashes, and this collapses each pair,
                        // so C:\\Tor\\tor.exe becomes C:\Tor\tor.exe. TorExecutable, Torrc and
                        // TorDataDirectory do the same.
                        ret = ret.Replace("\\\\", "\\");

                        return ret;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public string ProxyExecutableArguments
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("General_ProxyExecutableArguments"))
                    {
                        // Returned as stored, with its backslashes and quotes kept; the
                        // constructor does its own unescaping after parsing it.
                        return dict["General_ProxyExecutableArguments"];
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public bool RunProxyAtStart
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("General_RunProxyAtStart"))
                    {
                        // Convert.ToBoolean accepts only "true" or "false", in any case; any other
                        // value throws FormatException out of this getter.
                        return Convert.ToBoolean(dict["General_RunProxyAtStart"]);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        public string InterfaceStyle
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("General_InterfaceStyle"))
                    {
                        return dict["General_InterfaceStyle"];
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public string TorExecutable
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("Tor_TorExecutable"))
                    {
                        string ret = dict["Tor_TorExecutable"];
                        ret = ret.Replace("\\\\", "\\");

                        return ret;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public string Torrc
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("Tor_Torrc"))
                    {
                        string ret = dict["Tor_Torrc"];
                        ret = ret.Replace("\\\\", "\\");

                        return ret;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public string TorDataDirectory
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("Tor_DataDirectory"))
                    {
                        string ret = dict["Tor_DataDirectory"];
                        ret = ret.Replace("\\\\", "\\");

                        return ret;
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public string ProxyType
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("Network_ProxyType"))
                    {
                        return dict["Network_ProxyType"];
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public string ExitPolicy
        {
            get
            {
                if (dict != null)
                {
                    if (dict.ContainsKey("Server_ExitPolicy"))
                    {
                        return dict["Server_ExitPolicy"];
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public int PolipoProxyPort
        {
            get
            {
                // Loaded guards polipoConf, which is still null whenever the constructor stopped
                // before creating it.
                if (Loaded)
                {
                    return polipoConf.ProxyPort;
                }
                else
                {
                    return -1;
                }
            }
        }

        #endregion Properties

        public VidaliaConf()
        {
            try
            {
                // Set first so that an early return, or an exception from a later step caught
                // below, leaves it false.
                Loaded = false;

                // Check vidalia is installed or not.
                // If it is not installed, stop to load vidalia.conf.
                if (IsValidiaInstalled() == false)
                {
                    Loaded = false;
                    return;
                }

                // Get vidalia configuration filepath.
                string filepath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Vidalia\\" + VIDALIA_CONFIG_FILENAME;

                // Get vidalia.conf
                if (Load(filepath) == false)
                {
                    // Fail to parse vidalia.conf
                    Loaded = false;
                    return;
                }

                // Get the path of polipo.conf necessary for CoSo
                string proxyExecutableArguments = this.ProxyExecutableArguments;
                if (proxyExecutableArguments == null || proxyExecutableArguments.Trim().Length == 0)
                {
                    Loaded = false;
                    return;
                }

                // Pattern
                Regex r = new Regex("-c\\s+(.+)");
                // The capture takes everything after "-c" and its whitespace up to the end of the
                // string, so the path must be the last argument.
                Match m = r.Match(proxyExecutableArguments.Trim());

                if (m.Success)
                {
                    // Backslash-quote pairs are removed first, then doubled backslashes are
                    // collapsed: \"C:\\p\\polipo.conf\" becomes C:\\p\\polipo.conf and then
                    // C:\p\polipo.conf.
                    string filepathOfPolipoconf = m.Groups[1].Value.Trim();

                    // Delete "
                    filepathOfPolipoconf = filepathOfPolipoconf.Trim().Replace("\\\"", "");
                    // Replace \\ to normal \
                    filepathOfPolipoconf = filepathOfPolipoconf.Trim().Replace("\\\\", "\\");

                    // Reached when the capture held only escaped quotes, for example \"\".
                    if (filepathOfPolipoconf.Length == 0)
                    {
                        Loaded = false;
                        return;
                    }

                    polipoConf = new PolipoConf();
                    // PolipoConf.Load checks that the file exists and parses it; a missing or
                    // unreadable file ends the chain here.
                    if (polipoConf.Load(filepathOfPolipoconf) == false)
                    {
                        Loaded = false;
                        return;
                    }

                    // Check Polipo proxy port
                    if (polipoConf.ProxyPort < 0)
                    {
                        // A port of 0 passes this check and leaves Loaded true, but CreateWebProxy
                        // still returns null for it because it needs a port above 0.
                        Loaded = false;
                        return;
                    }

                    // That's all
                    Loaded = true;
                }
                else
                {
                    // Fail to find the path of polipo.conf
                    Loaded = false;
                }
            }
            catch
            {
                // Exceptions from the registry, the folder lookup or parsing end here, so callers
                // learn of failure only through Loaded.
                Loaded = false;
            }
        }

        /// <summary>
        /// Parses an INI-style file: a [name] line sets the current section, and each key=value
        /// line is stored under section_key. Returns false for a blank path, a missing file or a
        /// read error, and true once the whole file has been read.
        /// </summary>
        public bool Load(string filepath)
        {
            // Function return value
            bool loadResult = false;

            if (filepath == null || filepath.Trim().Length == 0)
            {
                return false;
            }

            // Check file exists or not
            if (File.Exists(filepath) == false)
            {
                return false;
            }

            // A new dictionary replaces the old one before reading, so a read error part way
            // through leaves behind the entries read so far.
            dict = new Dictionary<string, string>();

            try
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(filepath);
                using (sr)
                {
                    // configId starts empty, so pairs that come before any section header are
                    // stored as "_key".
                    string line, configId = "";

                    Regex r = new Regex(@"\[(\w*)\]");

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Empty line
                        if (line.Trim().Length == 0)
                        {
                            continue;
                        }

                        // The pattern is not anchored, so any line containing a bracketed word,
                        // such as "a=[b]", is taken as a header rather than a pair; "[]" gives an
                        // empty section name.
                        Match m = r.Match(line.Trim());
                        if (m.Success)
                        {
                            configId = m.Groups[1].Value.Trim();
                        }
                        else
                        {
                            // "=" is separator
                            string[] element = line.Trim().Split(new char[] { '=' }, 2);

                            // Only the first '=' splits the line, so under [Tor] the line "Torrc =
                            // C:\\t\\torrc" is stored as "Tor_Torrc". Lines without '=' are
                            // dropped, '#' lines are not skipped, and a repeated key keeps its
                            // last value.
                            if (element != null && element.Length == 2)
                            {
                                dict[configId + "_" + element[0].Trim()] = element[1].Trim();
                            }
                        }
                    }

                    sr.Close();

                    loadResult = true;
                }
            }
            catch
            {
                loadResult = false;
            }

            return loadResult;
        }

        // Check vidalia is installed or not.
        public bool IsValidiaInstalled()
        {
            string keyName = @"Software\Microsoft\Windows\CurrentVersion\Run";
            // OpenSubKey opens the key read-only and returns null when it is absent, so the result
            // depends only on the current user's Run key being present, not on any value in it.
            RegistryKey Key = Registry.CurrentUser.OpenSubKey(keyName);

            if (Key != null)
            {
                // Closed at once because only the key's existence is used.
                Key.Close();
                return true;
            }

            return false;
        }

        public WebProxy CreateWebProxy()
        {
            WebProxy proxy = null;
            if (Properties.Settings.Default.CosoCommunicationEnable)
            {
                try
                {
                    // UseVidalia selects the parsed port; otherwise LocalProxyPort is used without
                    // checking Loaded.
                    if (Properties.Settings.Default.UseVidalia)
                    {
                        if (Loaded)
                        {
                            if (PolipoProxyPort > 0)
                            {
                                proxy = new WebProxy();
                                proxy.Address = new Uri("http://127.0.0.1:" + Convert.ToString(PolipoProxyPort));
                                proxy.BypassProxyOnLocal = true;
                            }
                            else
                            {
                                proxy = null;
                            }
                        }
                        else
                        {
                            proxy = null;
                        }
                    }
                    else
                    {
                        proxy = new WebProxy();
                        proxy.Address = new Uri("http://127.0.0.1:" + Convert.ToString(Properties.Settings.Default.LocalProxyPort));
                        proxy.BypassProxyOnLocal = true;
                    }
                }
                catch
                {
                    // A LocalProxyPort outside the valid port range, for example 70000, makes the
                    // Uri constructor throw, and that ends here with no proxy.
                    proxy = null;
                }
            }

            return proxy;
        }

    }
}
