/*
 * Reads a key=value text file into a dictionary and exposes its proxyPort entry as an integer.
 * Load must run first: it sets Loaded and replaces the dictionary. ProxyPort then reads that
 * dictionary and returns -1 when there is no dictionary, no proxyPort key or a non-numeric value.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AlveRio
{
    public class PolipoConf
    {
        /// <summary>
        /// Keys and values are trimmed; the field stays null until Load gets past its path and file
        /// checks.
        /// </summary>
        private Dictionary<string, string> dict;

        public bool Loaded
        {
            get;
            internal set;
        }

        public int ProxyPort
        {
            get
            {
                int port;

                if (dict != null)
                {
                    if (dict.ContainsKey("proxyPort"))
                    {
                        try
                        {
                            // Convert.ToInt32 throws on text such as "" or "81x", or on values
                            // beyond the int range, and the catch turns that into -1.
                            port = Convert.ToInt32(dict["proxyPort"]);
                        }
                        catch
                        {
                            port = -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }

                return port;
            }
        }

        public bool Load(string filepath)
        {
            // Function return value
            bool loadResult = false;

            if (filepath == null || filepath.Trim().Length == 0)
            {
                Loaded = false;
                return false;
            }

            // Check file exists or not
            if (File.Exists(filepath) == false)
            {
                Loaded = false;
                return false;
            }

            dict = new Dictionary<string, string>();

            try
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(filepath);
                using (sr)
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Empty line
                        if (line.Trim().Length == 0)
                        {
                            continue;
                        }

                        // Comment -> Ignore
                        if (line.Trim().StartsWith("#"))
                        {
                            continue;
                        }

                        // "=" is separator
                        string[] element = line.Trim().Split(new char[] { '=' }, 2);

                        // Split keeps at most two parts, so only the first '=' separates: "a =
                        // b=c" gives key "a" and value "b=c". Lines without '=' are dropped, and a
                        // repeated key keeps its last value.
                        if (element != null && element.Length == 2)
                        {
                            // Config
                            dict[element[0].Trim()] = element[1].Trim();
                        }
                    }

                    sr.Close();

                    Loaded = true;
                    loadResult = true;
                }
            }
            catch
            {
                // Any read error, for example denied access to an existing file, marks the load as
                // failed.
                Loaded = false;
                loadResult = false;
            }

            return loadResult;
        }
    }
}
