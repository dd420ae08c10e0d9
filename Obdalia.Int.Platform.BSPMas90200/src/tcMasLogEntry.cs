using System;
using Obdalia.Int.Pub.Integration;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Represents a log entry that will be saved to the MAS200 Logging UDT.
    /// </summary>
    public class tcMasLogEntry
    {
        /// <summary>
        /// Every string field starts empty rather than null, so an entry built with the default
        /// constructor still writes blank values.
        /// </summary>
        string sLoggingKey = String.Empty;
        string sCompanyCode = String.Empty;
        string sSalesOrderNo = String.Empty;
        string sPurchaseOrderNo = String.Empty;
        string sInvoiceNo = String.Empty;
        string sUserLogon = String.Empty;
        string sMessage = String.Empty;
        /// <summary>
        /// With no status set, this holds the enum's default value.
        /// </summary>
        tcMasLogStatus eStatus;

        /// <summary>
        /// Logging Key of the log entry entry.  This defaults to the current time stamp when the record is generated.
        /// </summary>
        public string LoggingKey
        {
            get { return sLoggingKey; }
            set { sLoggingKey = value; }
        }

        /// <summary>
        /// Company Code of this log entry
        /// </summary>
        public string CompanyCode
        {
            get { return sCompanyCode; }
            set { sCompanyCode = value; }
        }

        /// <summary>
        /// The Sales Order Number
        /// </summary>
        public string SalesOrderNo
        {
            get { return sSalesOrderNo; }
            set { sSalesOrderNo = value; }
        }

        /// <summary>
        /// The Invoice Number
        /// </summary>
        public string InvoiceNo
        {
            get { return sInvoiceNo; }
            set { sInvoiceNo = value; }
        }

        /// <summary>
        /// The Purchase Order Number on this Log Entry
        /// </summary>
        public string PurchaseOrderNo
        {
            get { return sPurchaseOrderNo; }
            set { sPurchaseOrderNo = value; }
        }
        
        /// <summary>
        /// The logon username generating this log entry.
        /// </summary>
        public string UserLogon
        {
            get { return sUserLogon; }
            set { sUserLogon = value; }
        }

        /// <summary>
        /// The message to log.
        /// </summary>
        public string Message
        {
            get { return sMessage; }
            set { sMessage = value; }
        }

        /// <summary>
        /// The status log flag (Error, Info, Warning)
        /// </summary>
        public tcMasLogStatus LogStatus
        {
            get { return eStatus; }
            set { eStatus = value; }
        }

        /// <summary>
        /// The status of the Log Entry Overload.  Status can be 'Error','Warning','Info'
        /// </summary>
        public string Status
        {
            // Returns the full enum name, which the logger cuts to its first letter when writing.
            get { return eStatus.ToString(); }
            set
            {
                // Matching ignores case and looks only at the first letter, so "err", "Error" and
                // "e" all mean Error; anything not starting with E or W, including an empty
                // string, becomes Info. A null value throws here.
                string sValue = value.ToUpper();
                if (sValue.StartsWith("E"))
                {
                    eStatus = tcMasLogStatus.Error;
                } else if (sValue.StartsWith("W"))
                {
                    eStatus = tcMasLogStatus.Warning;
                } else
                {
                    eStatus = tcMasLogStatus.Info;
                }
            }
        }

        /// <summary>
        /// Instantiates a new instances of a tcMasLogEntry object with the current date and time for the Key
        /// </summary>
        public tcMasLogEntry()
        {
            // The key is taken when the entry is built, so entries created together in one
            // millisecond share a key.
            sLoggingKey = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// Instantiates a new instance of a tcMasLogEntry object with the Sage 200 Session instance.
        /// </summary>
        /// <param name="Session">The session of Sage 200 used to connect to the database.  This is used to retrieve the CompanyCode and UserLogon.</param>
        /// <param name="Status">The log status (Error, Information, Warning)</param>
        /// <param name="Message">The message for this instance.</param>
        public tcMasLogEntry(tcSY_Session Session, tcMasLogStatus Status, string Message)
        {
            sLoggingKey = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // The company code and logon are copied from the session now, so later session changes
            // do not reach this entry.
            sCompanyCode = Session.CompanyCode;
            sUserLogon = Session.UserLogon;
            eStatus = Status;
            this.Message = Message;
        }

        /// <summary>
        /// Instantiates a new instance of a tcMasLogEntry object with the CompanyCode and UserLogon values.
        /// </summary>
        /// <param name="CompanyCode">The Company Code of the current batch process</param>
        /// <param name="UserLogon">The User Logon of the current batch process.</param>
        /// <param name="Status">The log status (Error, Information, Warning)</param>
        /// <param name="Message">The message of this instance.</param>
        public tcMasLogEntry(string CompanyCode, string UserLogon, tcMasLogStatus Status, string Message)
        {
            sLoggingKey = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // Null or empty values here make the logger fall back to its own session's values when
            // writing.
            sCompanyCode = CompanyCode;
            sUserLogon = UserLogon;
            eStatus = Status;
            this.Message = Message;
        }

    }
}
