/*
 * Carries one scheduler request or reply between a caller and the SDK interchange layer, both as a
 * WCF data contract and as interchange XML. The XML constructor finds the payload under
 * Interchange/ApplicationData/<root>, and ArgsToXml writes a payload back. Both branch on the same
 * root names, so what one reads the other can write: ClearLocks for GetSchedulerData and
 * GetCloudSchedulerData, a flat field list for FinalizedScheduledEvent, ScheduleConfiguration for
 * SetSchedulerComputer, and otherwise an event followed by one daily, weekly or monthly block. The
 * four date properties store values through a string round trip, and UseLocalDateTime decides how
 * their getters return them.
 */
#region Using Directives

using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;
using Obdalia.Localizations.DateTimeConversions;
#endregion

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// Scheduler event arg class.
    /// This class defines the properties and behavior associated with 
    /// each event. Inherits from BaseEventArgs.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.SchedulerEvent))]
    public class SchedulerEventArgs : BaseEventArgs
    {

        #region Scheduler Event XML enumerations

        /// <summary>
        /// Backing field for schedulerEvt; the enum type is listed with ServiceKnownType on the
        /// class so it can travel in the contract.
        /// </summary>
        private EnumPublic.SchedulerEvent _schedulerEvt;
        #endregion Scheduler Event XML enumerations

        /// <summary>
        /// Handler signature for subscribers of scheduler events that receive this argument type.
        /// </summary>
        public delegate void SchedulerEvtHandler(object sender, SchedulerEventArgs e);
        #region Private Member declarations

        /// <summary>
        /// Single store behind three properties: the XNode data member, the string setter used on
        /// deserialization, and the XmlNode property used by callers. Any one of them replaces the
        /// value seen by the others.
        /// </summary>
        private System.Xml.Linq.XNode _TradingPartnerTransactions;

        private int _iEventId;
        private int _iEventTypeId;
        private string _sName;
        private string _sDescription;
        private bool _bIsEnabled;
        private bool _bEmailNotification;
        private bool _bErrorEmailNotification;
        private bool _bWarningEmailNotification;
        private bool _bSuccessEmailNotification;
        private string _sSendTo;
        private DateTime _dtStartDate;
        private DateTime _dtEndDate;
        private DateTime _dtNextRunDate;
        private DateTime _dtLastRunDate;
        private int _iOccurrences;
        private int _iOccurrenceCount;
        /// <summary>
        /// Chooses the schedule block that ArgsToXml writes: 0 gives ScheduleDaily, 1 gives
        /// ScheduleWeekly and every other value gives ScheduleMonthly.
        /// </summary>
        private int _iFrequencyType;
        private int _iEndType;
        private string _sEventSettings;
        private bool _bIsCloud;

        private int _iDailyOptionsType;
        private int _iDailyInterval;
        private int _iDailyIntervalType;

        /// <summary>
        /// Set only from the ScheduleWeekly table and written only inside ScheduleWeekly; the
        /// monthly block uses its own MonthlyDayInterval and MonthlyMonthInterval instead.
        /// </summary>
        private int _iWeeklyMonthlyInterval;
        private bool _bWeeklySunday;
        private bool _bWeeklyMonday;
        private bool _bWeeklyTuesday;
        private bool _bWeeklyWednesday;
        private bool _bWeeklyThursday;
        private bool _bWeeklyFriday;
        private bool _bWeeklySaturday;

        private int _iMonthlyOptionsType;
        private int _iMonthlyDayInterval;
        private int _iMonthlyMonthInterval;
        private int _iMonthlyWeekNumber;
        private int _iMonthlyWeekDay;

        private string _sSchedulerComputer;
        /// <summary>
        /// Gate for SetSchedulerComputer output: ArgsToXml writes the ScheduleConfiguration block
        /// only while this is true, and the XML constructor resets it to false.
        /// </summary>
        private bool _bMakeThisComputerActive;
        private bool _bClearLocks;
        private bool _bLog;

        private string _sMessage;
        private bool _bDeactivateScheduler;
        #endregion

        #region Public Properties

        [DataMember]
        public EnumPublic.SchedulerEvent schedulerEvt
        {
            get { return _schedulerEvt; }
            set { _schedulerEvt = value; }
        }

        /// <summary>
        /// The XNode form is the one the data contract carries; the XmlNode property further down
        /// is not a data member.
        /// </summary>
        [DataMember]
        public XNode TradingPartnerTransactionsAsXNode
        {
            get { return _TradingPartnerTransactions; }
            set { _TradingPartnerTransactions = value; }
        }

        /// <summary>
        /// Acts only as an input channel. The getter always returns null, and with EmitDefaultValue
        /// false the serializer leaves it out of outgoing messages, yet an incoming string still
        /// reaches the setter.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TradingPartnerTransactionsAsXMLString
        {
            get { return null; }
            set
            {
                // A null or empty string leaves the node already held untouched instead of
                // clearing it.
                if (!String.IsNullOrEmpty(value))
                {
                    // Parses the text into the shared node through the GetXNode extension.
                    _TradingPartnerTransactions = value.GetXNode();
                }
            }
        }
        
        [DataMember]
        public int EventId
        {
            get { return _iEventId; }
            set { _iEventId = value; }
        }
        [DataMember]
        public int EventTypeId
        {
            get { return _iEventTypeId; }
            set { _iEventTypeId = value; }
        }
        [DataMember]
        public string Name
        {
            get { return _sName; }
            set { _sName = value; }
        }
        [DataMember]
        public string Description
        {
            get { return _sDescription; }
            set { _sDescription = value; }
        }
        [DataMember]
        public bool IsEnabled
        {
            get { return _bIsEnabled; }
            set { _bIsEnabled = value; }
        }
        [DataMember]
        public bool EmailNotification
        {
            get { return _bEmailNotification; }
            set { _bEmailNotification = value; }
        }
        [DataMember]
        public bool ErrorEmailNotification
        {
            get { return _bErrorEmailNotification; }
            set { _bErrorEmailNotification = value; }
        }
        [DataMember]
        public bool WarningEmailNotification
        {
            get { return _bWarningEmailNotification; }
            set { _bWarningEmailNotification = value; }
        }
        [DataMember]
        public string SendTo
        {
            get { return _sSendTo; }
            set { _sSendTo = value; }
        }
        /// <summary>
        /// Datetimes are stored as UTC. When UseLocalDateTime is set they are
        /// returned in the local time of the user's timezone.
        /// </summary>
        [DataMember]
        public DateTime StartDate
        {
            get
            {
                // The getter runs whenever the property is read, including while the serializer
                // writes the data member, so the UseLocalDateTime value at that moment decides
                // which form goes out.
                if (!UseLocalDateTime)
                {
                    //this converts the value from a unspecified kind to utc
                    return DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(_dtStartDate.ToString("o"));
                }
                else
                {
                    // If the stored value's kind is Unspecified or Utc, ToLocalTime treats it as
                    // UTC and shifts it by the local offset; a value of kind Local is returned
                    // unchanged.
                    return _dtStartDate.ToLocalTime();
                }
            }
            set
            {
                // The "o" round-trip format appends "Z" for a Utc value, an offset such as +02:00
                // for a Local one and nothing for Unspecified, so the conversion receives the
                // value's kind as text. That is why the XML constructor applies SpecifyKind before
                // assigning.
                _dtStartDate = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(value.ToString("o"));
            }
        }
        /// <summary>
        /// EndDate, NextRunDate and LastRunDate use the same store-and-return pattern as StartDate.
        /// </summary>
        [DataMember]
        public DateTime EndDate
        {
            get
            {
                if (!UseLocalDateTime)
                {
                    //this converts the value from a unspecified kind to utc
                    return DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(_dtEndDate.ToString("o"));
                }
                else
                {
                    return _dtEndDate.ToLocalTime();
                }
            }
            set
            {
                _dtEndDate = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(value.ToString("o"));
            }
        }
        [DataMember]
        public DateTime NextRunDate
        {
            get
            {
                if (!UseLocalDateTime)
                {
                    //this converts the value from a unspecified kind to utc
                    return DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(_dtNextRunDate.ToString("o"));
                }
                else
                {
                    return _dtNextRunDate.ToLocalTime();
                }
            }
            set
            {
                _dtNextRunDate = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(value.ToString("o"));
            }
        }
        [DataMember]
        public DateTime LastRunDate
        {
            get
            {
                if (!UseLocalDateTime)
                {
                    //this converts the value from a unspecified kind to utc
                    return DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(_dtLastRunDate.ToString("o"));
                }
                else
                {
                    return _dtLastRunDate.ToLocalTime();
                }
            }
            set
            {
                _dtLastRunDate = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(value.ToString("o"));
            }
        }
        [DataMember]
        public int Occurrences
        {
            get { return _iOccurrences; }
            set { _iOccurrences = value; }
        }
        [DataMember]
        public int OccurrenceCount
        {
            get { return _iOccurrenceCount; }
            set { _iOccurrenceCount = value; }
        }
        [DataMember]
        public int FrequencyType
        {
            get { return _iFrequencyType; }
            set { _iFrequencyType = value; }
        }
        [DataMember]
        public int EndType
        {
            get { return _iEndType; }
            set { _iEndType = value; }
        }
        /// <summary>
        /// Free-form settings text, passed through unchanged in both directions; ArgsToXml calls
        /// ToString on it, so it is expected to be non-null there.
        /// </summary>
        [DataMember]
        public string EventSettings
        {
            get { return _sEventSettings; }
            set { _sEventSettings = value; }
        }
        [DataMember]
        public bool IsCloud
        {
            get { return _bIsCloud; }
            set { _bIsCloud = value; }
        }
        [DataMember]
        public int DailyOptionsType
        {
            get { return _iDailyOptionsType; }
            set { _iDailyOptionsType = value; }
        }
        [DataMember]
        public int DailyInterval
        {
            get { return _iDailyInterval; }
            set { _iDailyInterval = value; }
        }
        [DataMember]
        public int DailyIntervalType
        {
            get { return _iDailyIntervalType; }
            set { _iDailyIntervalType = value; }
        }
        [DataMember]
        public int WeeklyMonthlyInterval
        {
            get { return _iWeeklyMonthlyInterval; }
            set { _iWeeklyMonthlyInterval = value; }
        }
        [DataMember]
        public bool WeeklySunday
        {
            get { return _bWeeklySunday; }
            set { _bWeeklySunday = value; }
        }
        [DataMember]
        public bool WeeklyMonday
        {
            get { return _bWeeklyMonday; }
            set { _bWeeklyMonday = value; }
        }
        [DataMember]
        public bool WeeklyTuesday
        {
            get { return _bWeeklyTuesday; }
            set { _bWeeklyTuesday = value; }
        }
        [DataMember]
        public bool WeeklyWednesday
        {
            get { return _bWeeklyWednesday; }
            set { _bWeeklyWednesday = value; }
        }
        [DataMember]
        public bool WeeklyThursday
        {
            get { return _bWeeklyThursday; }
            set { _bWeeklyThursday = value; }
        }
        [DataMember]
        public bool WeeklyFriday
        {
            get { return _bWeeklyFriday; }
            set { _bWeeklyFriday = value; }
        }
        [DataMember]
        public bool WeeklySaturday
        {
            get { return _bWeeklySaturday; }
            set { _bWeeklySaturday = value; }
        }
        [DataMember]
        public int MonthlyOptionsType
        {
            get { return _iMonthlyOptionsType; }
            set { _iMonthlyOptionsType = value; }
        }
        [DataMember]
        public int MonthlyDayInterval
        {
            get { return _iMonthlyDayInterval; }
            set { _iMonthlyDayInterval = value; }
        }
        [DataMember]
        public int MonthlyMonthInterval
        {
            get { return _iMonthlyMonthInterval; }
            set { _iMonthlyMonthInterval = value; }
        }
        [DataMember]
        public int MonthlyWeekNumber
        {
            get { return _iMonthlyWeekNumber; }
            set { _iMonthlyWeekNumber = value; }
        }
        [DataMember]
        public int MonthlyWeekDay
        {
            get { return _iMonthlyWeekDay; }
            set { _iMonthlyWeekDay = value; }
        }

        [DataMember]
        public string SchedulerComputer
        {
            get { return _sSchedulerComputer; }
            set { _sSchedulerComputer = value; }
        }
        [DataMember]
        public bool MakeThisComputerActive
        {
            get { return _bMakeThisComputerActive; }
            set { _bMakeThisComputerActive = value; }
        }
        [DataMember]
        public bool ClearLocks
        {
            get { return _bClearLocks; }
            set { _bClearLocks = value; }
        }
        [DataMember]
        public bool Log
        {
            get { return _bLog; }
            set { _bLog = value; }
        }

        [DataMember]
        public string Message
        {
            get { return _sMessage; }
            set { _sMessage = value; }
        }
        [DataMember]
        public bool DeactivateScheduler
        {
            get { return _bDeactivateScheduler; }
            set { _bDeactivateScheduler = value; }
        }
        [DataMember]
        public bool SuccessEmailNotification
        {
            get { return _bSuccessEmailNotification; }
            set { _bSuccessEmailNotification = value; }
        }
        
        /// <summary>
        /// Heavily used in Client Code, Return the XmlNode, not XNode
        /// </summary>
        public XmlNode TradingPartnerTransactions
        {
            // Converts the shared XNode to an XmlNode on every read, so changes made to the
            // returned node are not stored back unless it is assigned again.
            get { return _TradingPartnerTransactions.GetXmlNode(); }
            // Converts the assigned XmlNode into the shared XNode store.
            set { _TradingPartnerTransactions = value.GetXNode(); }
        }

        /// <summary>
        /// A plain field, not a data member, so it is not carried in the contract. A deserialized
        /// instance holds false, because DataContractSerializer does not run constructors or field
        /// initializers.
        /// </summary>
        public bool UseLocalDateTime = false;
        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        public SchedulerEventArgs()
            : base()
        {
            // The date backing fields are not assigned here, so they stay DateTime.MinValue of
            // kind Unspecified until set.
            _TradingPartnerTransactions = null;

            // Intialize properties
            EventId = -1;
            EventTypeId = -1;
            Name = "";
            Description = "";
            IsEnabled = false;
            EmailNotification = false;
            ErrorEmailNotification = false;
            WarningEmailNotification = false;
            SuccessEmailNotification = false;
            SendTo = "";
            Occurrences = 0;
            OccurrenceCount = 0;
            FrequencyType = 0;
            EndType = 0;
            EventSettings = string.Empty;
            // Assigns the field directly; the IsCloud setter has no further logic, so the effect
            // is the same as using the property.
            _bIsCloud = false;

            DailyOptionsType = 0;
            // Intervals start at 1 while option types start at 0. Because FrequencyType starts at
            // 0, a default instance makes ArgsToXml emit a ScheduleDaily block with OptionsType 0,
            // Interval 1 and IntervalType 0.
            DailyInterval = 1;
            DailyIntervalType = 0;

            WeeklyMonthlyInterval = 1;
            WeeklySunday = false;
            WeeklyMonday = false;
            WeeklyTuesday = false;
            WeeklyWednesday = false;
            WeeklyThursday = false;
            WeeklyFriday = false;
            WeeklySaturday = false;

            MonthlyOptionsType = 0;
            MonthlyDayInterval = 1;
            MonthlyMonthInterval = 1;
            MonthlyWeekNumber = 0;
            MonthlyWeekDay = 0;
            SchedulerComputer = string.Empty;
            // ThisComputer is inherited from BaseEventArgs; it is paired with SchedulerComputer in
            // the ScheduleConfiguration block both read and written here.
            ThisComputer = string.Empty;
            MakeThisComputerActive = false;
            ClearLocks = false;
            Log = false;

            Message = string.Empty;
            DeactivateScheduler = false;
            SuccessEmailNotification = false;
        }
        /// <summary>
        /// Second Constructor, builds the arguments from an interchange document
        /// </summary>
        /// <param name="inputXmlInterchange"></param>
        /// <param name="sRootNode"></param>
        public SchedulerEventArgs(XmlDocument inputXmlInterchange, string sRootNode)
        {
            // This constructor does not chain to the parameterless one, so anything the payload
            // does not set keeps CLR defaults (0, false, null, DateTime.MinValue) rather than -1,
            // empty strings or intervals of 1. For root "GetSchedulerData" the path is
            // Interchange/ApplicationData/GetSchedulerData, and no namespace manager is given, so
            // the elements must have no namespace.
            _SdkRequestXML = inputXmlInterchange.SelectSingleNode("Interchange" + "/" + "ApplicationData" + "/" + sRootNode);

            // Create a DataSet to hold the SchedulerEvents and all of its dependent
            XmlNodeReader xmlReader = new XmlNodeReader(_SdkRequestXML);
            DataSet dataSetXml = new DataSet();
            // InferSchema builds tables from the payload's element names; for example,
            // ScheduledEvents, ScheduleDaily, ScheduleWeekly, ScheduleMonthly and
            // ScheduleConfiguration become tables whose columns hold the child text. Each later
            // lookup checks Tables.Contains, so an absent section is simply skipped.
            dataSetXml.ReadXml(xmlReader, XmlReadMode.InferSchema);

            // Recording the root name here makes ArgsToXml later pick the branch that matches this
            // payload.
            SdkEnum = sRootNode;

            // Both data-fetch roots read the same shape. A fetch payload may carry a
            // ScheduledEvents section, but only its dates are taken.
            if (sRootNode == EnumSdkServices.SdkInterfaces.GetSchedulerData.ToString() || sRootNode == EnumSdkServices.SdkInterfaces.GetCloudSchedulerData.ToString())
            {
                // The ScheduledEvents table is read only when the payload includes that element.
                if (dataSetXml.Tables.Contains("ScheduledEvents") && dataSetXml.Tables["ScheduledEvents"].Rows.Count > 0)
                {
                    // Only the first row is read; any further ScheduledEvents rows are ignored.
                    DataRow drSchedulerData = dataSetXml.Tables["ScheduledEvents"].Rows[0];
                    // Forcing Local kind makes the setter's "o" string carry the machine's offset,
                    // whether DateTime.Parse produced a Local or an Unspecified value. Parse uses
                    // the current culture, so the stored text must be in a form that culture
                    // accepts.
                    StartDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["StartDate"].ToString()), DateTimeKind.Local);
                    EndDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["EndDate"].ToString()), DateTimeKind.Local);
                    // DataRow.IsNull throws ArgumentException if the column does not exist, so
                    // NextRunDate and LastRunDate columns must be in the table even when empty.
                    // StartDate and EndDate are required outright.
                    if (!drSchedulerData.IsNull("NextRunDate")) NextRunDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["NextRunDate"].ToString()), DateTimeKind.Local);
                    if (!drSchedulerData.IsNull("LastRunDate")) LastRunDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["LastRunDate"].ToString()), DateTimeKind.Local);
                }
                // The ClearLocks child is required for both fetch roots. Convert.ToBoolean accepts
                // "true" or "false" in any letter case and throws FormatException for anything
                // else.
                ClearLocks = Convert.ToBoolean(_SdkRequestXML.SelectSingleNode("ClearLocks").InnerText);
            }
            else if (sRootNode == EnumSdkServices.SdkInterfaces.FinalizedScheduledEvent.ToString())
            {
                //This is a call from the JobServer that the processing of an events rules began or has ended successfully or in error.
                EventId = Convert.ToInt32(_SdkRequestXML.SelectSingleNode("EventId").InnerText);
                // Every element read in this branch must be present, because each lookup is
                // dereferenced directly; these are the same names ArgsToXml writes for this root.
                Name = _SdkRequestXML.SelectSingleNode("EventName").InnerText;

                EmailNotification = Convert.ToBoolean(_SdkRequestXML.SelectSingleNode("EmailNotification").InnerText);
                ErrorEmailNotification = Convert.ToBoolean(_SdkRequestXML.SelectSingleNode("ErrorEmailNotification").InnerText);
                WarningEmailNotification = Convert.ToBoolean(_SdkRequestXML.SelectSingleNode("WarningEmailNotification").InnerText);
                SuccessEmailNotification = Convert.ToBoolean(_SdkRequestXML.SelectSingleNode("SuccessEmailNotification").InnerText);

                SendTo = _SdkRequestXML.SelectSingleNode("SendTo").InnerText;

                Name = _SdkRequestXML.SelectSingleNode("EventName").InnerText;

                // Unlike the table branches, no SpecifyKind is applied here. A string ending in Z
                // or an offset parses to a Local value, and one without a zone parses as
                // Unspecified, which the setter's "o" string then passes on without a zone.
                NextRunDate = Convert.ToDateTime(_SdkRequestXML.SelectSingleNode("NextRunDate").InnerText);
                LastRunDate = Convert.ToDateTime(_SdkRequestXML.SelectSingleNode("LastRunDate").InnerText);
                OccurrenceCount = Convert.ToInt32(_SdkRequestXML.SelectSingleNode("OccurrenceCount").InnerText);

                // RaisedException is inherited; here it records whether the job run ended in
                // error, as reported by the payload.
                RaisedException = Convert.ToBoolean(_SdkRequestXML.SelectSingleNode("RaisedException").InnerText);
                Message = _SdkRequestXML.SelectSingleNode("Message").InnerText;
                Log = Convert.ToBoolean(_SdkRequestXML.SelectSingleNode("Log").InnerText);
            }
            else
            {
                // This would be a call to update a scheduled event.
                if (sRootNode == EnumSdkServices.SdkInterfaces.SetSchedulerComputer.ToString())
                {
                    // Optional for this root: when the child is absent, DeactivateScheduler stays
                    // false. A ScheduleConfiguration row read further down overwrites it.
                    XmlNode deactivateNode = _SdkRequestXML.SelectSingleNode("DeactivateScheduler");
                    if (deactivateNode != null) DeactivateScheduler = Convert.ToBoolean(deactivateNode.InnerText);
                }
                // Stores the selected trading partners as raw XML, which ArgsToXml appends again
                // after the schedule blocks.
                TradingPartnerTransactions = _SdkRequestXML.SelectSingleNode("TradingPartnersSelected");
                if (dataSetXml.Tables.Contains("ScheduledEvents") && dataSetXml.Tables["ScheduledEvents"].Rows.Count > 0)
                {
                    DataRow drSchedulerData = dataSetXml.Tables["ScheduledEvents"].Rows[0];
                    // DBNull.ToString() yields an empty string, so an empty numeric or boolean
                    // column makes Parse throw FormatException, while an empty text column just
                    // becomes "".
                    EventId = Int32.Parse(drSchedulerData["EventId"].ToString());
                    EventTypeId = Int32.Parse(drSchedulerData["EventTypeId"].ToString());
                    // The payload's EventName column feeds Name; ArgsToXml writes it back under
                    // the same EventName element.
                    Name = drSchedulerData["EventName"].ToString();
                    Description = drSchedulerData["Description"].ToString();
                    IsEnabled = Boolean.Parse(drSchedulerData["IsEnabled"].ToString());
                    EmailNotification = Boolean.Parse(drSchedulerData["EmailNotification"].ToString());
                    ErrorEmailNotification = Boolean.Parse(drSchedulerData["ErrorEmailNotification"].ToString());
                    WarningEmailNotification = Boolean.Parse(drSchedulerData["WarningEmailNotification"].ToString());
                    SuccessEmailNotification = Boolean.Parse(drSchedulerData["SuccessEmailNotification"].ToString());
                    SendTo = drSchedulerData["SendTo"].ToString();

                    // Same local-kind handling as in the fetch branch; StartDate and EndDate are
                    // required here too.
                    StartDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["StartDate"].ToString()), DateTimeKind.Local);
                    EndDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["EndDate"].ToString()), DateTimeKind.Local);
                    if (!drSchedulerData.IsNull("NextRunDate")) NextRunDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["NextRunDate"].ToString()), DateTimeKind.Local);
                    if (!drSchedulerData.IsNull("LastRunDate")) LastRunDate = DateTime.SpecifyKind(DateTime.Parse(drSchedulerData["LastRunDate"].ToString()), DateTimeKind.Local);

                    Occurrences = Int32.Parse(drSchedulerData["Occurrences"].ToString());
                    FrequencyType = Int32.Parse(drSchedulerData["FrequencyType"].ToString());
                    EndType = Int32.Parse(drSchedulerData["EndType"].ToString());
                    EventSettings = drSchedulerData["EventSettings"].ToString();
                }
                // Each schedule table is read if present, whatever FrequencyType says, so one
                // payload can fill daily, weekly and monthly values at once.
                if (dataSetXml.Tables.Contains("ScheduleDaily"))
                {
                    if (dataSetXml.Tables["ScheduleDaily"].Rows.Count > 0)
                    {
                        DataRow drScheduleDaily = dataSetXml.Tables["ScheduleDaily"].Rows[0];

                        DailyOptionsType = Int32.Parse(drScheduleDaily["OptionsType"].ToString());
                        DailyInterval = Int32.Parse(drScheduleDaily["Interval"].ToString());
                        DailyIntervalType = Int32.Parse(drScheduleDaily["IntervalType"].ToString());
                    }
                }

                if (dataSetXml.Tables.Contains("ScheduleWeekly"))
                {
                    if (dataSetXml.Tables["ScheduleWeekly"].Rows.Count > 0)
                    {
                        DataRow drScheduleWeekly = dataSetXml.Tables["ScheduleWeekly"].Rows[0];
                        // The weekly Interval column is the only source for WeeklyMonthlyInterval.
                        WeeklyMonthlyInterval = Int32.Parse(drScheduleWeekly["Interval"].ToString());
                        WeeklySunday = Boolean.Parse(drScheduleWeekly["Sunday"].ToString());
                        WeeklyMonday = Boolean.Parse(drScheduleWeekly["Monday"].ToString());
                        WeeklyTuesday = Boolean.Parse(drScheduleWeekly["Tuesday"].ToString());
                        WeeklyWednesday = Boolean.Parse(drScheduleWeekly["Wednesday"].ToString());
                        WeeklyThursday = Boolean.Parse(drScheduleWeekly["Thursday"].ToString());
                        WeeklyFriday = Boolean.Parse(drScheduleWeekly["Friday"].ToString());
                        WeeklySaturday = Boolean.Parse(drScheduleWeekly["Saturday"].ToString());
                    }
                }

                if (dataSetXml.Tables.Contains("ScheduleMonthly"))
                {
                    if (dataSetXml.Tables["ScheduleMonthly"].Rows.Count > 0)
                    {
                        DataRow drScheduleMonthly = dataSetXml.Tables["ScheduleMonthly"].Rows[0];
                        // Only the first ScheduleMonthly row is used, and all five columns must
                        // parse as integers.
                        MonthlyOptionsType = Int32.Parse(drScheduleMonthly["OptionsType"].ToString());
                        MonthlyDayInterval = Int32.Parse(drScheduleMonthly["DayInterval"].ToString());
                        MonthlyMonthInterval = Int32.Parse(drScheduleMonthly["MonthInterval"].ToString());
                        MonthlyWeekNumber = Int32.Parse(drScheduleMonthly["WeekNumber"].ToString());
                        MonthlyWeekDay = Int32.Parse(drScheduleMonthly["WeekDay"].ToString());
                    }
                }
                if (dataSetXml.Tables.Contains("ScheduleConfiguration"))
                {

                    if (dataSetXml.Tables["ScheduleConfiguration"].Rows.Count > 0)
                    {
                        DataRow drScheduleConfig = dataSetXml.Tables["ScheduleConfiguration"].Rows[0];
                        // For an update payload this section overwrites the scheduler computer
                        // values, including any DeactivateScheduler read from the direct child
                        // above.
                        SchedulerComputer = drScheduleConfig["SchedulerComputer"].ToString();
                        ThisComputer = drScheduleConfig["ThisComputer"].ToString();
                        // Convert.ToBoolean on the cell object parses string text the same way as
                        // Boolean.Parse.
                        DeactivateScheduler = System.Convert.ToBoolean(drScheduleConfig["DeactivateScheduler"]);
                        // Reset so that an instance built from a payload does not echo a
                        // ScheduleConfiguration block back unless a caller sets the flag again.
                        MakeThisComputerActive = false;
                    }
                }
            }
        }

        #endregion Construction / Destruction
        
        #region Public methods
        /// <summary>
        /// Outputs event argument to xml
        /// InterchangeArgsFactory will call this to create the request xml send 
        /// </summary>
        /// <param name="writer">XmlWriter used to write to an xml object</param>
        protected override void ArgsToXml(XmlTextWriter writer)
        {            
            // Branches on the same root names as the XML constructor, so a payload read by that
            // constructor is written back in the same shape.
            if (SdkEnum == EnumSdkServices.SdkInterfaces.GetSchedulerData.ToString() || SdkEnum == EnumSdkServices.SdkInterfaces.GetCloudSchedulerData.ToString())
            {
                // A fetch request sends only the ClearLocks flag. For GetCloudSchedulerData,
                // trading partner XML may also follow, because the final check excludes only
                // GetSchedulerData.
                writer.WriteElementString("ClearLocks", ClearLocks.ToString());
            }
            else if (SdkEnum == EnumSdkServices.SdkInterfaces.FinalizedScheduledEvent.ToString())
            {
                // Element names and order mirror the constructor's FinalizedScheduledEvent reads,
                // so the receiving side can parse this output with that constructor.
                writer.WriteElementString("EventId", EventId.ToString());
                writer.WriteElementString("EventName", Name);
                writer.WriteElementString("EmailNotification", EmailNotification.ToString());
                writer.WriteElementString("ErrorEmailNotification", ErrorEmailNotification.ToString());
                writer.WriteElementString("WarningEmailNotification", WarningEmailNotification.ToString());
                writer.WriteElementString("SuccessEmailNotification", SuccessEmailNotification.ToString());
                writer.WriteElementString("SendTo", SendTo);
                // The custom format keeps three fractional digits, dropping smaller ticks, and K
                // ends the text with Z for a Utc value, an offset such as +02:00 for a Local
                // value, or nothing for Unspecified. The kind comes from the getter, so it depends
                // on UseLocalDateTime.
                writer.WriteElementString("NextRunDate", NextRunDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK"));
                writer.WriteElementString("LastRunDate", LastRunDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK"));
                writer.WriteElementString("OccurrenceCount", OccurrenceCount.ToString());
                writer.WriteElementString("RaisedException", RaisedException.ToString());
                writer.WriteElementString("Log", Log.ToString());
                writer.WriteElementString("Message", Message);
            }
            else if (SdkEnum == EnumSdkServices.SdkInterfaces.SetSchedulerComputer.ToString())
            {
                //Only send data if requested to do so by MakeThisComputerActive
                if (MakeThisComputerActive)
                {
                    // Written only while MakeThisComputerActive is true; otherwise this root
                    // produces no schedule elements at all.
                    writer.WriteStartElement("ScheduleConfiguration");

                    writer.WriteElementString("SchedulerComputer", SchedulerComputer);
                    writer.WriteElementString("ThisComputer", ThisComputer);
                    writer.WriteElementString("MakeThisComputerActive", MakeThisComputerActive.ToString());
                    writer.WriteElementString("DeactivateScheduler", DeactivateScheduler.ToString());

                    writer.WriteEndElement();
                }
            }
            else
            {
                // Every other root, such as an event update, sends the event row first and then
                // exactly one schedule block chosen by FrequencyType.
                writer.WriteStartElement("ScheduledEvents");

                writer.WriteElementString("EventId", EventId.ToString());
                writer.WriteElementString("EventTypeId", EventTypeId.ToString());

                writer.WriteElementString("EventName", Name);
                writer.WriteElementString("Description", Description);
                writer.WriteElementString("IsEnabled", IsEnabled.ToString());

                writer.WriteElementString("EmailNotification", EmailNotification.ToString());
                writer.WriteElementString("ErrorEmailNotification", ErrorEmailNotification.ToString());
                writer.WriteElementString("WarningEmailNotification", WarningEmailNotification.ToString());
                writer.WriteElementString("SuccessEmailNotification", SuccessEmailNotification.ToString());
                writer.WriteElementString("SendTo", SendTo);

                // The dates go through the property getters, so with UseLocalDateTime true they
                // are written as local times with a local offset.
                writer.WriteElementString("StartDate", StartDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK"));
                writer.WriteElementString("EndDate", EndDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK"));
                writer.WriteElementString("NextRunDate", NextRunDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK"));
                writer.WriteElementString("LastRunDate", LastRunDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffK"));

                writer.WriteElementString("Occurrences", Occurrences.ToString());
                writer.WriteElementString("FrequencyType", FrequencyType.ToString());
                writer.WriteElementString("EndType", EndType.ToString());
                writer.WriteElementString("EventSettings", EventSettings.ToString());
                // The CloudScheduler element takes the inherited CloudIntegrationRequest value,
                // not IsCloud.
                writer.WriteElementString("CloudScheduler", CloudIntegrationRequest.ToString());

                writer.WriteEndElement();

                // For example, FrequencyType 1 writes ScheduleWeekly, while 2, -1 or any other
                // value not 0 or 1 falls through to ScheduleMonthly.
                if (FrequencyType == 0)
                {
                    writer.WriteStartElement("ScheduleDaily");

                    writer.WriteElementString("OptionsType", DailyOptionsType.ToString());
                    writer.WriteElementString("Interval", DailyInterval.ToString());
                    writer.WriteElementString("IntervalType", DailyIntervalType.ToString());

                    writer.WriteEndElement();
                }
                else if (FrequencyType == 1)
                {
                    writer.WriteStartElement("ScheduleWeekly");

                    writer.WriteElementString("Interval", WeeklyMonthlyInterval.ToString());
                    writer.WriteElementString("Sunday", WeeklySunday.ToString());
                    writer.WriteElementString("Monday", WeeklyMonday.ToString());
                    writer.WriteElementString("Tuesday", WeeklyTuesday.ToString());
                    writer.WriteElementString("Wednesday", WeeklyWednesday.ToString());
                    writer.WriteElementString("Thursday", WeeklyThursday.ToString());
                    writer.WriteElementString("Friday", WeeklyFriday.ToString());
                    writer.WriteElementString("Saturday", WeeklySaturday.ToString());

                    writer.WriteEndElement();
                }
                else
                {
                    // Monthly fields are written even when their values are still the defaults, so
                    // the receiver always gets all five elements.
                    writer.WriteStartElement("ScheduleMonthly");

                    writer.WriteElementString("OptionsType", MonthlyOptionsType.ToString());
                    writer.WriteElementString("DayInterval", MonthlyDayInterval.ToString());
                    writer.WriteElementString("MonthInterval", MonthlyMonthInterval.ToString());
                    writer.WriteElementString("WeekNumber", MonthlyWeekNumber.ToString());
                    writer.WriteElementString("WeekDay", MonthlyWeekDay.ToString());

                    writer.WriteEndElement();
                }
            }
            // Runs after every branch except GetSchedulerData, and is skipped while no trading
            // partner XML is held.
            if (SdkEnum != EnumSdkServices.SdkInterfaces.GetSchedulerData.ToString())
            {
                if (_TradingPartnerTransactions != null)
                {
                    // WriteRaw emits the markup unescaped and outside any element opened above, so
                    // it lands as a sibling of the schedule blocks. OuterXml includes the node's
                    // own tag, so a node read from TradingPartnersSelected is written back under
                    // that name.
                    writer.WriteRaw(TradingPartnerTransactions.OuterXml);
                }
            }
        }
        #endregion Public methods
    }
}
