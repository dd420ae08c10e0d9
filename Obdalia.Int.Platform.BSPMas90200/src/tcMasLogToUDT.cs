using System;
using Obdalia.Int.Pub.Integration;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Represents a log entry that will be saved to the MAS200 Logging UDT.
    /// </summary>
    public class tcMasLogToUDT
    {
        /// <summary>
        /// Internal instance of the log document used to write to the log.
        /// </summary>
        tcMasDocument _oCM_Logging;

        /// <summary>
        /// Internal instance of the S200 session
        /// </summary>
        tcSY_Session _oSY_Session;

        /// <summary>
        /// Time used for the most recent key written by LogMessage(tcMasLogStatus, string).
        /// </summary>
        DateTime _dtLastKey = DateTime.MinValue;

        /// <summary>
        /// Instantiates a new instance of the tcMasLogToUDT class.
        /// </summary>
        /// <param name="oSY_Session"></param>
        public tcMasLogToUDT(tcSY_Session oSY_Session)
        {
            // The session is kept so every entry written without its own company code or user
            // logon falls back to the session's values.
            _oSY_Session = oSY_Session;
            // One logging document is reused for every entry; each LogMessage call resets its key
            // and fields before writing.
            _oCM_Logging = new tcMasDocument(_oSY_Session, Mas90200DocumentType.UDT, "SY_UDT_TC_LOGGING", false);
        }

        /// <summary>
        /// Writes a message to the log.
        /// </summary>
        /// <param name="Status">The status of the message to log whether it's an warning, error, or just an information message.</param>
        /// <param name="Message">The message to log</param>
        public void LogMessage(tcMasLogStatus Status, string Message)
        {
            // The key is the local time to the millisecond; a message logged within the same
            // millisecond as the previous one is moved one millisecond later so its key is unique.
            DateTime dtKey = DateTime.Now;
            if (dtKey < _dtLastKey.AddMilliseconds(1))
                dtKey = _dtLastKey.AddMilliseconds(1);
            _dtLastKey = dtKey;
            string s = dtKey.ToString("yyyy-MM-dd HH:mm:ss.fff");
            _oCM_Logging.SetKey(s);
            _oCM_Logging.SetValue("UDF_TC_COMPANY_CODE", _oSY_Session.CompanyCode);
            _oCM_Logging.SetValue("UDF_TC_USER_LOGIN", _oSY_Session.UserLogon);
            // Only the first letter of the status name is stored, for example "Error" becomes "E".
            _oCM_Logging.SetValue("UDF_TC_STATUS", Status.ToString().Substring(0, 1));
            _oCM_Logging.SetValue("UDF_TC_MSG", Message);
            _oCM_Logging.Write();
        }

        /// <summary>
        /// Writes the log entry that was created outside of this class
        /// </summary>
        /// <param name="LogEntry">The log entry to write to the log</param>
        public void LogMessage(tcMasLogEntry LogEntry)
        {
            // The key comes from the entry, which defaults to the time the entry was created
            // rather than the time it is written.
            _oCM_Logging.SetKey(LogEntry.LoggingKey);
            // An empty company code on the entry falls back to the session's company code.
            if (String.IsNullOrEmpty(LogEntry.CompanyCode))
                _oCM_Logging.SetValue("UDF_TC_COMPANY_CODE", _oSY_Session.CompanyCode);
            else
                _oCM_Logging.SetValue("UDF_TC_COMPANY_CODE", LogEntry.CompanyCode);

            // An empty user logon on the entry falls back to the session's user logon.
            if (String.IsNullOrEmpty(LogEntry.UserLogon))
                _oCM_Logging.SetValue("UDF_TC_USER_LOGIN", _oSY_Session.UserLogon);
            else
                _oCM_Logging.SetValue("UDF_TC_USER_LOGIN", LogEntry.UserLogon);
            //make sure we only log the first letter, just to be consistent with the above functions
            _oCM_Logging.SetValue("UDF_TC_STATUS", LogEntry.Status.Substring(0, 1));
            // The message is written as given; a null message is not replaced.
            _oCM_Logging.SetValue("UDF_TC_MSG", LogEntry.Message);
            _oCM_Logging.Write();
        }
    }
}
