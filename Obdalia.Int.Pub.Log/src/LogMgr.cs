/*
 * Provides a file-based logger: a log directory and a month-stamped text file path are fixed once,
 * at construction, from the working directory and the current UTC month. All text entries go
 * through AddTextLogEntry, which appends one tab-separated, timestamped line under a process-wide
 * lock. The trace and method-boundary calls write only when tracing is on, either from the Tracing
 * property or from an explicit flag. Error and exception calls always write. Almost every public
 * call swallows its own exceptions, so logging failures never reach the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using Obdalia.Int.Pub.Utils;
using Obdalia.Int.Pub.Common;

namespace Obdalia.Int.Pub.Log
{
    [Obsolete(DeprecatedMsgs.DEPRECATED_MSG1)]
    public class LogMgr
    {
        #region CONSTANT VALUES

        /// <summary>
        /// Static, so every LogMgr instance in the process serializes its appends on the same lock,
        /// even across subclasses.
        /// </summary>
        static protected object _oLocker = new object();
        protected const string DIR_NAME_LOG = "\\Log";

        /// <summary>
        /// Carries its own "\\Log" prefix, so the file path is built from the working directory,
        /// not from _sTracePath.
        /// </summary>
        protected const string FILE_NAME = "\\Log\\LogFileTransMgr";

        protected const string TEXT_FILE_EXT = ".txt";
        protected const string CHAR_TAB = "\t";
        /// <summary>
        /// Month then two-digit year, so each calendar month gets its own file.
        /// </summary>
        protected const string FILE_DATE_FORMAT = "MM-yy";

        protected const string METHOD_START = "Start";
        protected const string METHOD_END = "End";

        #endregion CONSTANT VALUES

        #region Private Members

        protected string _sTracePath;
        protected string _sTraceFileName;

        protected bool _bTracing = false;

        protected bool _bDranonoPmLogging = false;
        private const string NETWORK_LOG_ID_MESSAGE = "{0}NetworkLogId: {1}";
        private const string NETWORK_LOG_ID_UNKNOWN = "Unknown";
        /// <summary>
        /// int.MinValue marks an id that was never set; LogDranonoPmMessage writes "Unknown" for
        /// it.
        /// </summary>
        protected long _iNetworkLogId = int.MinValue;

        #endregion Private Members

        #region Constructors

        public LogMgr()
        {
            // Runs once, so an instance that lives across a month boundary keeps appending to the
            // file of the month it was created in.
            LogMgr.GetTraceFileInfo(out _sTracePath, out _sTraceFileName);
            try
            {
                // When IsTMHosted returns true, _bTracing stays false until the Tracing property
                // is set.
                if (Utils.Utils.IsTMHosted() == false)
                {
                    _bTracing = IntTcConfig.getIntTcConfigInstance().Tracing;
                }
            }
            catch (Exception oExc)
            {
                TcIntException ocIntExc = new TcIntException(EnumPublic.ErrorModule.MOD_LOG, oExc.Message, oExc);
                // Written even though tracing is off, because LogError is not gated.
                LogError(ocIntExc);
            }
        }

        #endregion Constructors

        #region Public Members

        /// <summary>
        /// Routed through virtual accessors, so a subclass can change where the flag lives, and
        /// every Tracing check in this class follows it.
        /// </summary>
        public bool Tracing
        {
            get
            {
                return GetTracingValue();
            }
            set
            {
                SetTracingValue(value);
            }
        }

        public bool DranonoPmLogging
        {
            get { return GetDranonoPmLogging(); }
            set { SetDranonoPmLogging(value); }
        }

        public long DranonoPmNetworkLogId
        {
            get { return GetDranonoPmNetworkLogId(); }
            set { SetDranonoPmNetworkLogId(value); }
        }

        /// <summary>
        /// Holds a full path. Changing DirectoryName alone does not move text entries; it only
        /// changes which directory is created and where LogXml and LogTextFile write.
        /// </summary>
        public string FileName
        {
            get { return GetLogFileName(); }
            set { SetLogFileName(value); }
        }

        public string DirectoryName
        {
            get { return GetLogDirectoryName(); }
            set { SetLogDirectoryName(value); }
        }

        #region Log Methods

        /// <summary>
        /// Writes class, method, "Start", then the arguments joined with trailing tabs. For args
        /// ("id", 5) the last field is "id\t5\t".
        /// </summary>
        public virtual void LogMethodStarted(string sFullClassName, string sMethodName, params object[] args)
        {
            try
            {
                if (Tracing == true)
                    AddTextLogEntry(sFullClassName, sMethodName, METHOD_START, ArgsToString(args));
            }
            catch { }
        }

        /// <summary>
        /// Uses the passed flag instead of the Tracing property.
        /// </summary>
        public virtual void LogMethodStarted(bool tracing, string sFullClassName, string sMethodName, params object[] args)
        {
            try
            {
                if (tracing == true)
                    AddTextLogEntry(sFullClassName, sMethodName, METHOD_START, ArgsToString(args));
            }
            catch { }
        }


        public virtual void LogMethodEnded(string sFullClassName, string sMethodName, params object[] args)
        {
            try
            {
                if (Tracing == true)
                    AddTextLogEntry(sFullClassName, sMethodName, METHOD_END, ArgsToString(args));
            }
            catch { }
        }

        public virtual void LogMethodEnded(bool tracing, string sFullClassName, string sMethodName, params object[] args)
        {
            try
            {
                if (tracing == true)
                    AddTextLogEntry(sFullClassName, sMethodName, METHOD_END, ArgsToString(args));
            }
            catch { }
        }

        /// <summary>
        /// Not gated by Tracing. Fields are "TcIntException", "Module:&lt;module&gt;" and
        /// exc.ToString().
        /// </summary>
        public virtual void LogError(TcIntException exc)
        {
            try
            {
                string sInnerExceptionMessage = "";
                if (exc.InnerException != null)
                    sInnerExceptionMessage = exc.InnerException.ToString();

                AddTextLogEntry(
                        "TcIntException",
                        string.Format("{0}:{1}", "Module", exc.eErrorModule.ToString()),
                        exc.ToString()
                    );
            }
            catch { }
        }


        /// <summary>
        /// Not gated by Tracing, which is why write failures in LogXml and WriteToLogFile are
        /// reported through it.
        /// </summary>
        public virtual void LogException(Exception exc)
        {
            try
            {
                AddTextLogEntry(exc.ToString());
            }
            catch { }
        }

        public virtual void LogXml(string sFileName, XmlDocument xmlDoc)
        {
            if (Tracing)
            {
                try
                {
                    if (!Directory.Exists(_sTracePath))
                        Directory.CreateDirectory(_sTracePath);
                    // Saves beside the monthly text file, in _sTracePath, and replaces any file of
                    // the same name.
                    xmlDoc.Save(string.Format(@"{0}\{1}", _sTracePath, sFileName));
                }
                catch (Exception oExc)
                {
                    Exception innerExc = new Exception(string.Format(@"unable to write to ""{0}\{1}'|", _sTracePath, sFileName), oExc);
                    LogException(innerExc);
                }
            }
        }

        private void WriteToLogFile(string sFileName, string sFileData)
        {
            try
            {
                if (!Directory.Exists(_sTracePath))
                    Directory.CreateDirectory(_sTracePath);
                // WriteAllText replaces any existing content rather than appending.
                File.WriteAllText(string.Format(@"{0}\{1}", _sTracePath, sFileName), sFileData);
            }
            catch (Exception oExc)
            {
                Exception innerExc = new Exception(string.Format(@"unable to write to ""{0}\{1}'|", _sTracePath, sFileName), oExc);
                LogException(innerExc);
            }
        }

        public virtual void LogTextFile(string sFileName, string sFileData)
        {
            if (Tracing)
            {
                WriteToLogFile(sFileName, sFileData);
            }
        }

        #region DRANONO Specific Logging

        public virtual void LogDranonoPmMessage(params object[] args)
        {
            try
            {
                // Reads the field directly, so an override of GetDranonoPmLogging does not change
                // this gate.
                if (_bDranonoPmLogging)
                {
                    string sNetworkLogId = (_iNetworkLogId == int.MinValue) ? NETWORK_LOG_ID_UNKNOWN : _iNetworkLogId.ToString();
                    // For args ("A") and id 42 the entry text is "A\t\tNetworkLogId: 42". An id
                    // equal to int.MinValue prints "Unknown".
                    string sMessage = ArgsToString(args) + string.Format(NETWORK_LOG_ID_MESSAGE, CHAR_TAB, sNetworkLogId);
                    AddTextLogEntry(sMessage);
                }
            }
            catch { }
        }

        #endregion DRANONO Specific Logging

        #region Logging Helper Methods

        public virtual void LogMessage(params object[] args)
        {
            try
            {
                if (Tracing == true)
                    AddTextLogEntry(ArgsToString(args));
            }
            catch { }
        }

        public virtual void LogMessage(LogMgrTraceMode tracing, params object[] args)
        {
            try
            {
                if (TraceMode(tracing))
                    AddTextLogEntry(ArgsToString(args));
            }
            catch { }
        }

        public virtual void LogMessage(bool tracing, params object[] args)
        {
            try
            {
                if (tracing == true)
                    AddTextLogEntry(ArgsToString(args));
            }
            catch { }
        }

        /// <summary>
        /// Always returns true, PerTenant follows Tracing, and Never returns false. Because
        /// &amp;&amp; binds tighter than ||, no parentheses are needed.
        /// </summary>
        public virtual bool TraceMode(LogMgrTraceMode tracing)
        {
            if (tracing == LogMgrTraceMode.Always
                || tracing == LogMgrTraceMode.PerTenant && Tracing == true)
            {
                return true;
            }
            else
                return false;
        }

        #endregion Logging Helper Methods

        #endregion Log Methods

        #endregion Public Members

        #region Protected Methods For Override

        /// <summary>
        /// The protected getters and setters below are the storage hooks behind the public
        /// properties; overriding a pair changes the state that the property-based checks see.
        /// </summary>
        protected virtual bool GetTracingValue()
        {
            return _bTracing;
        }

        protected virtual void SetTracingValue(bool value)
        {
            _bTracing = value;
        }

        protected virtual bool GetDranonoPmLogging()
        {
            return _bDranonoPmLogging;
        }

        protected virtual void SetDranonoPmLogging(bool value)
        {
            _bDranonoPmLogging = value;
        }

        protected virtual long GetDranonoPmNetworkLogId()
        {
            return _iNetworkLogId;
        }

        protected virtual void SetDranonoPmNetworkLogId(long iValue)
        {
            _iNetworkLogId = iValue;
        }

        protected virtual string GetLogFileName()
        {
            return _sTraceFileName;
        }

        protected virtual void SetLogFileName(string value)
        {
            _sTraceFileName = value;
        }

        protected virtual string GetLogDirectoryName()
        {
            return _sTracePath;
        }

        protected virtual void SetLogDirectoryName(string value)
        {
            _sTracePath = value;
        }

        #endregion Protected Methods For Override

        #region Protected Methods

        /// <summary>
        /// Exceptions from creating the directory or opening the file propagate; the public callers
        /// catch them.
        /// </summary>
        protected virtual void AddTextLogEntry(params object[] args)
        {
            //Create log file
            lock (_oLocker)
            {
                // CreateDirectory does nothing when the directory already exists, so calling it on
                // every entry is harmless.
                Directory.CreateDirectory(_sTracePath);
                // AppendText creates the file when it is missing. It is opened outside the try, so
                // a failure here leaves nothing to close.
                StreamWriter sw = File.AppendText(_sTraceFileName);
                try
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append("<<");
                    // Two separate UtcNow reads. The date part uses the current culture's short
                    // date format.
                    sb.Append(DateTime.UtcNow.ToString("h:mm:ss tt"));
                    sb.Append(" ");
                    sb.Append(DateTime.UtcNow.ToShortDateString());
                    sb.Append(">>");

                    // Each argument is preceded by a tab; a null argument appends nothing but
                    // still gets its tab.
                    foreach (object arg in args)
                    {
                        sb.Append(CHAR_TAB);
                        sb.Append(arg);
                    }

                    sw.WriteLine((sb.ToString()));
                    sw.Flush();
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }

        }

        /// <summary>
        /// Every element is followed by a tab, and null elements become empty text, so (null, "x")
        /// gives "\tx\t". An empty array gives "". A null array throws on Length, which is caught,
        /// so "" is returned.
        /// </summary>
        private string ArgsToString(params object[] argNamesAndArgValues)
        {
            string sReturn = "";
            try
            {
                for (int i = 0; i < (argNamesAndArgValues.Length); i++)
                    sReturn = sReturn + argNamesAndArgValues[i]?.ToString() + CHAR_TAB;
            }
            catch { }

            return sReturn;
        }

        /// <summary>
        /// Static, so the constructor can fill both fields before any instance state exists. With
        /// working directory W the results are W\Log and W\Log\LogFileTransMgr&lt;MM-yy&gt;.txt.
        /// </summary>
        protected static void GetTraceFileInfo(out string TracePath, out string TraceFileName)
        {
            TracePath = string.Empty;
            TraceFileName = string.Empty;
            string sMonthYear = "";
            sMonthYear = System.DateTime.UtcNow.ToString(FILE_DATE_FORMAT);

            string TraceDir = Utils.Utils.GetWorkingDir();

            TracePath = TraceDir + DIR_NAME_LOG;
            TraceFileName = TraceDir + FILE_NAME + sMonthYear + TEXT_FILE_EXT;
        }

        #endregion Protected Methods

    }

    /// <summary>
    /// Selects the gate for LogMessage(LogMgrTraceMode, ...) as evaluated by TraceMode.
    /// </summary>
    public enum LogMgrTraceMode
    {
        Never,
        Always,
        /// <summary>
        /// Defers to the instance's Tracing property.
        /// </summary>
        PerTenant
    }
}
