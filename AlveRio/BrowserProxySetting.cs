using System;
using System.Runtime.InteropServices;
using System.Net;

namespace AlveRio
{
    /// <summary>
    /// 瀏覽器代理伺服器設定
    /// </summary>
    public class BrowserProxySetting
    {
        #region INTERNET_OPTIONS
        /// <summary> 
        /// Struct to feed into InternetSetOption function 
        /// for connection options 
        /// </summary> 
        public struct INTERNET_PROXY_INFO
        {
            /// <summary>
            /// Access type handed to InternetSetOption; only INTERNET_OPEN_TYPE_PROXY is ever
            /// written by this class.
            /// </summary>
            public int dwAccessType;
            public IntPtr proxy;
            public IntPtr proxyBypass;
        }

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why the call returned false.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetSetOption", SetLastError = true)]
        static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);

        /// <summary>
        /// Browser proxy setting option.
        /// </summary>
        const int INTERNET_OPTION_PROXY = 38;
        /// <summary>
        /// A proxy type is not specified.
        /// </summary>
        const int INTERNET_OPEN_TYPE_PRECONFIG = 0;
        /// <summary>
        /// No proxy.
        /// </summary>
        const int INTERNET_OPEN_TYPE_DIRECT = 1;
        /// <summary>
        /// WebProxy object
        /// </summary>
        const int INTERNET_OPEN_TYPE_PROXY = 3;
        #endregion

        /// <summary> 
        /// Refreshing the settings so that the system know about a change 
        /// in setting 
        /// </summary> 
        public static bool RefreshIESettings(WebProxy proxy)
        {
            // Left unassigned when proxy is null; the struct is only read inside the null check.
            INTERNET_PROXY_INFO struct_IPInfo;
            bool returnValue = true;

            // Filling in structure 
            if (proxy != null)
            {
                struct_IPInfo.dwAccessType = INTERNET_OPEN_TYPE_PROXY;
                struct_IPInfo.proxy = Marshal.StringToHGlobalAnsi(proxy.Address.Host + ":" + proxy.Address.Port);
                // The native call expects ANSI strings, so both pointers come from unmanaged heap
                // memory rather than managed strings.
                struct_IPInfo.proxyBypass = Marshal.StringToHGlobalAnsi("local");
                // Allocating memory
                IntPtr intptrStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(struct_IPInfo));
                // Converting structure to IntPtr 
                Marshal.StructureToPtr(struct_IPInfo, intptrStruct, true);
                // IntPtr.Zero applies the option to the whole process instead of one internet
                // handle.
                returnValue = InternetSetOption(IntPtr.Zero, INTERNET_OPTION_PROXY, intptrStruct, Marshal.SizeOf(struct_IPInfo));
                // The option is copied by the call, so the memory is freed after it.
                Marshal.FreeCoTaskMem(intptrStruct);
                Marshal.FreeHGlobal(struct_IPInfo.proxy);
                Marshal.FreeHGlobal(struct_IPInfo.proxyBypass);
            }

            // A null proxy changes nothing and reports success.
            return returnValue;
        }
    }
}
