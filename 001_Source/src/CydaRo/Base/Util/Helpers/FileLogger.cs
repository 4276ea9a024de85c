namespace App.Interop {
    using System;
    using S=CydaRo.SDK;
    using System.IO;

    /**
     * Writes text output to a log file.
     **/
    public class FileLogger : S.DisposableObject {
        private const string ErrorPrefix = "*** ERROR ";
        private const int MaxIndent = 30;
        private int m_nIndent;
        private FileStream m_stream = null;
        private StreamWriter m_writer = null;
        private bool m_enabled = true;
        private string m_fileName = string.Empty;

        public FileLogger() {}
        /**
        /// Constructor
        ///
        /// p_param IN filename
        /// p_append IN Should existing output be kept on open?
        **/
        public FileLogger(string p_param, bool p_append) {
            Initialize(p_param, p_append);
        }

        /**
        /// Constructor
        ///
        /// p_param IN filename
        /// p_append IN Should existing output be kept on open?
        /// p_enabled IN Should output be written?
        **/
        public FileLogger(string p_param, bool p_append, bool p_enabled) {
            Enabled = p_enabled;
            Initialize(p_param, p_append);
        }
        private static char[] s_tabs = new char[] {'\t', '\t', '\t', '\t', '\t', '\t',
                                               '\t', '\t', '\t', '\t', '\t', '\t',
                                               '\t', '\t', '\t', '\t', '\t', '\t',
                                               '\t', '\t', '\t', '\t', '\t', '\t',
                                               '\t', '\t', '\t', '\t', '\t', '\t'};

        public void CloseFile() {
            if (m_stream != null) {
                if (m_writer != null) {
                    try {
                        m_writer.Flush();
                        m_writer.Close();
                    } catch {}
                    m_writer = null;
                } else {
                    m_stream.Dispose();
                }
                m_stream = null;
            }
        }

        public void Reopen() {
            if (IsOpen) {
                m_writer.Flush();
                CloseFile();
                OpenFile();
            }
        }

        public void Flush() {
            if (IsOpen) {
                m_writer.Flush();
            }
        }

        public void OpenFile() {
            if (IsOpen) {
                return;
            }
            if (!m_enabled) {
                throw new S.PSSDKException(S.PSSDKExceptionCode.Disabled);
            }

            try {
                DirectoryHelper.PrepareFilePath(ref m_fileName);
                m_stream = new FileStream(m_fileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                m_writer = new StreamWriter(m_stream);
            } catch (Exception e) {
                CloseFile();
                throw e;
            }
        }

        protected override bool PerformDisposeOperation() {
            bool        isDisposed = base.PerformDisposeOperation();

            if (isDisposed) {
                CloseFile();
            }
            return isDisposed;
        }

        public void Initialize(string p_param, bool p_append) {
            FileName = p_param;

            // Clear the file if need be
            if (!p_append) {
                BufferedFileReader.DeleteFile(p_param);
            }
        }

        public bool IsOpen { get { return m_writer != null; } }
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; if(!m_enabled) CloseFile(); } }
        public string FileName { get { return m_fileName; }
            set {
                CloseFile();
                m_fileName = value;
            }
        }
        public void WriteError(string p_text) {
            try {
                WriteLine(StringPool.ReadString(3291) + p_text);
            } catch {}
        }
        public void LogError(string p_format, params object[] p_params) {
            try {
                WriteFormatted(StringPool.ReadString(3291) + p_format, p_params);
            } catch {}
        }
        public void Indent() {++m_nIndent;}
        public void Unindent() {--m_nIndent;}
        public void WriteIndent() {
            if (m_nIndent > 0) {
                m_writer.Write(s_tabs, 0, m_nIndent);
            }
        }
        public void WriteAndClose(string p_text) {
            try {
                try {
                    OpenFile();
                    WriteIndent();
                    m_writer.WriteLine(p_text);
                } catch {}
            } finally {
                CloseFile();
            }
        }

        public void Log(string p_text, params object[] p_params) {
            try {
                WriteAndClose(String.Format(p_text, p_params));
            } catch {}
        }
        public void LogErrorIf(bool p_condition, string p_text, params object[] p_params) {
            if (p_condition) {
                try {
                    WriteAndClose(String.Format(p_text, p_params));
                } catch {}
            }
        }
        public void WriteLine(string p_text) {
            try {
                OpenFile();
                WriteIndent();
                m_writer.WriteLine(p_text);
            } catch {}
        }

        public void WriteFormatted(string p_format, params object[] p_params) {
            try {
                WriteLine(String.Format(p_format, p_params));
            } catch {}
        }

        public void LogIf(bool p_condition, string p_text, params object[] p_params) {
            if (p_condition) {
                try {
                    WriteLine(String.Format(p_text, p_params));
                } catch {}
            }
        }
    }
}
