/*
 * Appends timestamped UTF-8 lines to a text file, keeping one stream open for the object's
 * lifetime. The constructor creates the file if it is missing and opens it for appending; any
 * failure leaves the stream null, and LogWrite then silently does nothing. LogClose releases the
 * stream and is also run by the finalizer.
 */
using System;
using System.Text;
using System.IO;

namespace AlveRio
{
    public class Log
    {
        private FileStream m_fs;
        /// <summary>
        /// Relative path, resolved against the process's current working directory.
        /// </summary>
        private String m_filename = ".\\log.txt";

        public Log()
        {
            try
            {
                if (!File.Exists(this.m_filename)) // ファイルが存在しなければ作成
                {
                    File.Create(this.m_filename).Dispose();
                }

                // FileShare.ReadWrite lets other readers and writers open the file while it is
                // held.
                this.m_fs = new FileStream(
                    this.m_filename, 
                    FileMode.Append, 
                    FileAccess.Write, 
                    FileShare.ReadWrite);
            }
            catch (Exception)
            {
            }
        }

        ~Log()
        {
            this.LogClose();                     
        }

        /// <summary>
        /// Each line is prefixed with the current culture's date-time text and ends with "\n";
        /// flushing each time puts every entry on disk immediately, and write errors are ignored.
        /// </summary>
        public void LogWrite(String msg)
        {
            string s = "";
            UTF8Encoding encoding = new UTF8Encoding();

            if (this.m_fs != null)
            {
                try
                {
                    s += DateTime.Now.ToString() + " " + msg + "\n";
                    m_fs.Write(encoding.GetBytes(s), 0, encoding.GetByteCount(s));
                    m_fs.Flush();
                }
                catch (Exception)
                {
                }
            }
        }

        public String GetFilePath()
        {
            return this.m_filename;
        }

        public void LogClose()
        {
            if (this.m_fs != null)
            {
                this.m_fs.Close();
                this.m_fs = null;
            }
        }
    }
}
