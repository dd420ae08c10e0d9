/*
 * Holds the shared enumerations for events, folders, statuses, modes and feature codes, nested in
 * one container class, plus four helpers that turn strings or integers into members. Strings go
 * through Enum.Parse without regard to case. The SchIntegrationType parser swallows any failure
 * and yields Unknown, while the two GetEnum overloads let exceptions reach the caller.
 * GetStatusFromInt maps integers with an explicit switch rather than a cast. Most enums carry
 * DataContract and EnumMember, and DataContractSerializer writes such members by name, so renaming
 * a marked member changes the serialized form while renumbering it does not.
 */
using System;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    /// <summary>
    /// Serves only as a container with no instance state, so callers reach every enum and helper as
    /// EnumPublic.Something, and the nested parser as EnumPublic.SchIntegrationTypeParser.
    /// </summary>
    public class EnumPublic
    {
        #region Methods

        /// <summary>
        /// Wraps the lenient parse for SchIntegrationType; unlike GetEnum below, it never lets a
        /// parse exception escape, so callers always get a value back for any string, null
        /// included.
        /// </summary>
        [DataContract]
        public static class SchIntegrationTypeParser
        {
            /// <summary>
            /// Matches the name without regard to case, so "cloudframework" and "CloudFramework"
            /// both give CloudFramework (2). Enum.Parse also accepts numeric text, so "3" gives
            /// CloudFlatFile and "-1" gives Unknown. A number with no member, such as "42", still
            /// succeeds and returns that raw value rather than Unknown.
            /// </summary>
            public static SchIntegrationType ParseEnum(string sEnumValue)
            {
                SchIntegrationType enumValue;
                // The bare catch covers every failure Enum.Parse can raise: null input
                // (ArgumentNullException), empty or whitespace text and unknown names
                // (ArgumentException), and numeric text beyond the int range (OverflowException).
                try
                {
                    enumValue = (SchIntegrationType) Enum.Parse(typeof(SchIntegrationType), sEnumValue, true);
                }
                catch
                {
                    // Unknown is -1, while the type's default, 0, is FlatFile, so this fallback is
                    // what keeps a failed parse distinguishable from a real FlatFile value.
                    enumValue = SchIntegrationType.Unknown;
                }
                return enumValue;
            }
        }
        
        /// <summary>
        /// Strict parse into MessageType that ignores case and has no catch. "warning" returns
        /// Warning (2), while null throws ArgumentNullException and an unknown name throws
        /// ArgumentException, so callers must handle or pre-check the text. Numeric text such as
        /// "9" parses to an unnamed value without error.
        /// </summary>
        public static MessageType GetEnum(string strRep)
        {
            return (MessageType)Enum.Parse(typeof(MessageType), strRep, true);
        }

        /// <summary>
        /// Generic form of the same strict parse. T appears only in the return type, so it cannot
        /// be inferred from the argument. A call written GetEnum("x") always binds to the
        /// MessageType overload above, and this one needs an explicit type, as in
        /// GetEnum&lt;LoginEvent&gt;("logout"), which gives Logout (3). T is unconstrained, so a
        /// non-enum T compiles but Enum.Parse throws ArgumentException at run time.
        /// </summary>
        public static T GetEnum<T>(string strRep)
        {
            return (T)Enum.Parse(typeof(T), strRep, true);
        }

        /// <summary>
        /// Maps a stored integer status through an explicit switch instead of a cast, so any input
        /// lands on a named member. Codes 0 to 4 match the members' declared values one for one.
        /// Every other integer, including negatives, 5 and 6, returns Unkown (5), so RawTMView is
        /// never produced here: GetStatusFromInt(6) gives Unkown, although
        /// (TransactionQueueStatus)6 is RawTMView.
        /// </summary>
        public static TransactionQueueStatus GetStatusFromInt(int iStatus)
        {
            switch (iStatus)
            {
                // Each case names its member, so the meaning of a stored code stays fixed even if
                // the enum's numeric values are reordered; only editing these labels changes how
                // stored codes are read.
                case 0:
                    return TransactionQueueStatus.Inserted;
                case 1:
                    return TransactionQueueStatus.SuccessfullySubmitted;
                case 2:
                    return TransactionQueueStatus.RetrievedByTcNet;
                case 3:
                    return TransactionQueueStatus.Error;
                case 4:
                    return TransactionQueueStatus.RetrievedByDocConverterWs;
                default:
                    return TransactionQueueStatus.Unkown;
            }
        }

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// AS2 is the only member and also the value 0, so an unset field of this type already
        /// reads as AS2.
        /// </summary>
        [DataContract]
        public enum AS2FileType
        {
            [EnumMember]
            AS2
        }

        /// <summary>
        /// Implicit numbering from 0: Undefined 0, AddressSyncStart 1, AddressSyncSearch 2,
        /// AddressSyncCancel 3, AddressSync 4; ItemSyncEvent repeats this layout value for value.
        /// </summary>
        [DataContract]
        public enum AddressSyncEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            AddressSyncStart,

            [EnumMember]
            AddressSyncSearch,

            [EnumMember]
            AddressSyncCancel,

            [EnumMember]
            AddressSync
        }

        /// <summary>
        /// AsyncEvent is 0 and SignalREvent 1; with no Undefined member, an unset value reads as
        /// AsyncEvent.
        /// </summary>
        [DataContract]
        public enum AsyncEvents_Mode
        {
            [EnumMember]
            AsyncEvent,
            
            [EnumMember]
            SignalREvent,

        }

        /// <summary>
        /// Every value is explicit, Unknown at -1 and the rest 0 to 8. default(AsyncStatus) is
        /// Processing (0), not Unknown, so a field that was never assigned reports Processing.
        /// </summary>
        [DataContract]
        public enum AsyncStatus
        {
            [EnumMember]
            Unknown = -1,

            [EnumMember]
            Processing = 0,

            [EnumMember]
            Successful = 1,

            [EnumMember]
            Error = 2,

            [EnumMember]
            Warning = 3,

            [EnumMember]
            Cancelled = 4,

            [EnumMember]
            Pending = 5,

            [EnumMember]
            ReadyToDownload = 6,

            [EnumMember]
            ReadyToView = 7,

            [EnumMember]
            Finalizing = 8
        }

        /// <summary>
        /// Every member has an explicit value, grouped in the blocks 0 to 11, 101 to 108, 201 to
        /// 205 and 301, with gaps between them. A member added without an initializer takes the
        /// previous value plus one, so one appended after PartnerList would be 302.
        /// </summary>
        public enum BspFrameworkControlTypes
        {
            Textbox = 0,
            Password = 1,
            Combobox = 2,
            Listbox = 3,
            Checkbox = 4,
            Datebox = 5,
            TextRange = 6,
            DateRange = 7,
            TextFilter = 8,
            Label = 9,
            MultiSelect = 10,
            EncryptedPassword = 11,
            SqlServer = 101,
            TxnSearchPeriod = 102,
            NextDocNumber = 103,
            FileSelection = 104,
            PathSelection = 105,
            PriceVerification = 106,
            PriceVerificationPT = 107,
            TestConnection = 108,
            TxnStatus = 201,
            OAuth = 202,            
            WebPage = 203,
            WebLink = 204,
            Batching = 205,
            PartnerList = 301
        }

        /// <summary>
        /// Explicit values 0 to 3; Items is also the default value.
        /// </summary>
        public enum BspFrameworkParameterTypes
        {
            Items = 0,
            Addresses = 1,
            Transactions = 2,
            Configuration = 3,
        }

        /// <summary>
        /// Standard 0 through Inventory 4 by position. Inserting a member before Inventory would
        /// shift Inventory's number, though its serialized name would stay the same.
        /// </summary>
        [DataContract]
        public enum BspType
        {
            [EnumMember]
            Standard,

            [EnumMember]
            Labeling,

            [EnumMember]
            Shipping,

            [EnumMember]
            PackingList,

            [EnumMember]
            Inventory
        }

        /// <summary>
        /// Undefined is -1 and the named systems run 0 to 9, so default(BusinessSystemType) is
        /// AccpacERP (0) rather than Undefined. Code that needs a "not chosen" state has to assign
        /// Undefined explicitly.
        /// </summary>
        [DataContract]
        public enum BusinessSystemType
        {
            [EnumMember]
            Undefined = -1,

            [EnumMember]
            AccpacERP = 0,

            [EnumMember]
            Everest = 1,

            [EnumMember]
            Great_Plains = 2,

            [EnumMember]
            Mas_90_200 = 3,

            [EnumMember]
            Mas_500 = 4,

            [EnumMember]
            Peachtree = 5,

            [EnumMember]
            Quickbooks = 6,

            [EnumMember]
            Sage_Pro = 7,

            [EnumMember]
            Sage_PSW = 8,

            [EnumMember]
            SAP_Business_One = 9
        }

        /// <summary>
        /// Only Unknown 0 and Silverlight 1 are explicit; the rest count on, giving Windows 2,
        /// JavaScript 3 and Angular 4.
        /// </summary>
        [DataContract]
        public enum ClientType
        {
            [EnumMember]
            Unknown = 0,

            [EnumMember]
            Silverlight = 1,

            [EnumMember]
            Windows,

            [EnumMember]
            JavaScript,

            [EnumMember]
            Angular
        }

        /// <summary>
        /// FTP is the only member and also 0, the default value.
        /// </summary>
        [DataContract]
        public enum CloudFlatFileType
        {
            [EnumMember]
            FTP
        }

        /// <summary>
        /// Starts at 1, so the default 0 names no member: a CommandType that was never assigned
        /// fails Enum.IsDefined and prints as "0".
        /// </summary>
        public enum CommandType
        {
            Get = 1,
            Send = 2,
            GetEPP = 3,
            AutoDeploy = 4,
            SwapWorkerModel = 5
        }

        /// <summary>
        /// Xml is 1, Native 2 and Raw 3; as with CommandType, the default 0 has no name.
        /// </summary>
        public enum DataMode
        {
            Xml = 1,
            Native,
            Raw
        }

        /// <summary>
        /// Undefined takes 0 implicitly and the others are explicit, with 2 skipped.
        /// (DbAdminEvent)2 is a legal cast but has no name, and DataContractSerializer accepts only
        /// named, marked members.
        /// </summary>
        [DataContract]
        public enum DbAdminEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            DbAdminGet = 1,

            [EnumMember]
            DbAdminBackup = 3,

            [EnumMember]
            DbAdminRestore = 4,

            [EnumMember]
            DbAdminForceShutdown = 5,

            [EnumMember]
            DbAdminPurgeSysAct = 6,

            [EnumMember]
            DbAdminPurgeSession = 7,

            [EnumMember]
            DbAdminPurgeSysActInt = 8,

            [EnumMember]
            DbAdminDatabaseCleanup = 9
        }

        [DataContract]
        public enum EDIPartnersImportMode
        {
            [EnumMember]
            EDIPartners = 0,

            [EnumMember]
            TranslationValues = 1
        }

        /// <summary>
        /// SendEmail is 0, so the default value already means SendEmail.
        /// </summary>
        [DataContract]
        public enum EmailEvent
        {
            [EnumMember]
            SendEmail = 0
        }

        /// <summary>
        ///Description - Error Module Id Definitions
        ///see https://docs.microsoft.com/en-us/sql/t-sql/language-elements/raiserror-transact-sql for restrictions on last 2 digits
        /// </summary>
        public enum ErrorModule
        {
            /// <summary>
            /// (None) = 1
            /// </summary>
            None = 1,

            /// <summary>
            /// (Dac) = 2
            /// </summary>
            Dac = 2,

            /// <summary>
            /// (Session) = 3
            /// </summary>
            Session = 3,

            /// <summary>
            /// (SDK) = 4
            /// </summary>
            SDK = 4,

            /// <summary>
            /// (Biz) = 5
            /// </summary>
            Biz = 5,

            /// <summary>
            /// (Request) = 6
            /// </summary>
            Request = 6,

            /// <summary>
            /// (Response) = 7
            /// </summary>
            Response = 7,

            /// <summary>
            /// (Layout) = 8
            /// </summary>
            Layout = 8,

            /// <summary>
            /// (Event) = 9
            /// </summary>
            Event = 9,

            /// <summary>
            /// (PubUtils) = 10
            /// </summary>
            PubUtils = 10,

            /// <summary>
            /// (MainForm) = 11
            /// </summary>
            MainForm = 11,

            /// <summary>
            /// (Log) = 12
            /// </summary>
            Log = 12,

            /// <summary>
            /// (FolderMgr) = 13
            /// </summary>
            FolderMgr = 13,

            /// <summary>
            /// (Dba) = 14
            /// </summary>
            Dba = 14,

            /// <summary>
            /// (PlatformUtils) = 15
            /// </summary>
            PlatformUtils = 15,

            /// <summary>
            /// (DataMigration) = 16
            /// </summary>
            DataMigration = 16,

            /// <summary>
            /// (CustomControls) = 17
            /// </summary>
            CustomControls = 17,

            /// <summary>
            /// (ConfigurationMgr) = 18
            /// </summary>
            ConfigurationMgr = 18,

            /// <summary>
            /// (MenuMgr) = 19
            /// </summary>
            MenuMgr = 19,

            /// <summary>
            /// (NiceLabel) = 20
            /// </summary>
            NiceLabel = 20,

            /// <summary>
            /// (CompanyDataMgr) = 21
            /// </summary>
            CompanyDataMgr = 21,

            /// <summary>
            /// (ProcessEDI) = 22
            /// </summary>
            ProcessEDI = 22,

            /// <summary>
            /// (Logging manager) = 23
            /// </summary>
            MOD_LOG = 23,

            /// <summary>
            /// (Session manager) = 24
            /// </summary>
            SESSIONMGR = 24,

            /// <summary>
            /// (Framework services) = 25
            /// </summary>
            Framework = 25,

            /// <summary>
            /// (TmTcEpp) = 26
            /// </summary>
            TmTcEpp = 26
        }

        /// <summary>
        /// The explicit 21 and 17 break the implicit sequence. The run from 1 ends with
        /// SetupPartnersAddressesEventMgr at 16. SetupTxnEventMgr restarts at 17, so
        /// SystemConfigEventMgr is 18, TxnEventMgr 19, UserMgmtEventMgr 20, ReportingEventMgr 21,
        /// LabelingEventMgr 22 and SetupWizardEventMgr 23, so ReportingEventMgr shares 21 with
        /// SetupPartnerFrameworkConfigEventMgr.
        /// </summary>
        public enum EventManager
        {
            /// <summary>
            /// Starting at 1 leaves 0, the default value, without a name.
            /// </summary>
            DbAdminEventMgr = 1,
            FolderEventMgr,
            ItemCatologEventMgr,
            LogEventMgr,
            LoginEventMgr,
            MenuEventMgr,
            PartnerGLAcctEventMgr,
            SchedulerEventMgr,
            SetupBspCompanyEdiEventMgr,
            SetupBspCompanyEventMgr,
            SetupBspEventMgr,
            SetupEDIPartnersEventMgr,
            SetupPartnerEventMgr,
            SetupPartnerLabelsEventMgr,
            SetupPartnerLookupsEventMgr,
            SetupPartnersAddressesEventMgr,
            /// <summary>
            /// Pinned to 21, out of line with its neighbours. The implicit count resumes from 17 on
            /// the next member and reaches 21 again at ReportingEventMgr.
            /// </summary>
            SetupPartnerFrameworkConfigEventMgr = 21,
            SetupTxnEventMgr = 17,
            SystemConfigEventMgr,
            TxnEventMgr,
            UserMgmtEventMgr,
            ReportingEventMgr,
            LabelingEventMgr,
            SetupWizardEventMgr
        }

        /// <summary>
        /// Implicit 0 to 4. The first three values match ReportFolderType's Undefined, AllaDex and
        /// User, but 3 is TxnSearch here and Report there, so casting between the two by number
        /// lines up only for 0 to 2.
        /// </summary>
        [DataContract]
        public enum FolderType
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            AllaDex,

            [EnumMember]
            User,

            [EnumMember]
            TxnSearch,

            [EnumMember]
            TxnFrameworkSearch
        }

        /// <summary>
        /// Undefined is -1 and the categories run 0 to 7, with PointToPoint set apart at -2;
        /// default(FormatCatagoryType) is Export (0), not Undefined.
        /// </summary>
        [DataContract]
        public enum FormatCatagoryType
        {
            [EnumMember]
            Undefined = -1,

            [EnumMember]
            Export = 0,

            [EnumMember]
            Import = 1,

            [EnumMember]
            Partner = 2,

            [EnumMember]
            Item = 3,

            [EnumMember]
            InventoryImport = 4,

            [EnumMember]
            Transformation = 5,

            [EnumMember]
            Translation = 6,

            [EnumMember]
            PointToPoint = -2,

            /// <summary>
            /// The explicit 7 is required here: without it this member would take PointToPoint's -2
            /// plus one, which is -1 and would duplicate Undefined.
            /// </summary>
            [EnumMember]
            PartnerToPartnerTurnaround = 7
        }

        /// <summary>
        /// Import 0, Processing 1, Archive 2 and Error 3 by position; reordering would change the
        /// numbers but not the serialized names.
        /// </summary>
        [DataContract]
        public enum ImportFolder
        {
            [EnumMember]
            Import,

            [EnumMember]
            Processing,

            [EnumMember]
            Archive,

            [EnumMember]
            Error
        }

        /// <summary>
        /// The marked members run -1 to 2, and the unmarked PackAndShip members below continue
        /// downward from -2.
        /// </summary>
        [DataContract]
        public enum ImportProcessingMode
        {
            [EnumMember]
            Undefined = -1,

            [EnumMember]
            TransactionImport = 0,

            [EnumMember]
            FulfillmentImport = 1,

            [EnumMember]
            InventoryImport = 2,

            /// <summary>
            /// These four members carry no EnumMember, so they are outside the data contract, which
            /// admits only marked members. Their explicit negative values, -2 to -5, keep them
            /// clear of every marked value.
            /// </summary>
            PackAndShipWarehouseShippingDetailed = -2,
            PackAndShipWarehouseShippingSummary = -3,
            PackAndShipUpdateASN = -4,
            PackAndShipNewASN = -5
        }

        /// <summary>
        /// Undefined 0, then SetupItemCatalogGet 1 through SetupItemCatalogExport 5.
        /// </summary>
        [DataContract]
        public enum ItemCatalogEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupItemCatalogGet = 1,

            [EnumMember]
            SetupItemCatalogSave,

            [EnumMember]
            SetupItemCatalogClear,

            [EnumMember]
            SetupItemCatalogImport,

            [EnumMember]
            SetupItemCatalogExport
        }

        [DataContract]
        public enum ItemSyncEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            ItemSyncStart,

            [EnumMember]
            ItemSyncSearch,

            [EnumMember]
            ItemSyncCancel,

            [EnumMember]
            ItemSync
        }

        [DataContract]
        public enum LabelEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            LabelList,

            [EnumMember]
            LabelPrint
        }

        /// <summary>
        /// Undefined 0, Start 1, Login 2 and Logout 3; GetEnum&lt;LoginEvent&gt; reads any of these
        /// names without regard to case.
        /// </summary>
        [DataContract]
        public enum LoginEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            Start,

            [EnumMember]
            Login,

            [EnumMember]
            Logout
        }

        /// <summary>
        /// Every value is explicit, 0 to 6, so the non-generic GetEnum overload returns the same
        /// number for a name whatever order the members are listed in; default(MessageType) is
        /// Success (0).
        /// </summary>
        [DataContract]
        public enum MessageType
        {
            [EnumMember]
            Success = 0,

            [EnumMember]
            Error = 1,

            [EnumMember]
            Warning = 2,

            [EnumMember]
            Information = 3,

            [EnumMember]
            Progress = 4,

            [EnumMember]
            Diagnostic = 5,

            [EnumMember]
            Exception = 6
        }

        [DataContract]
        public enum PartnerGlAcctEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            PartnerGLAcctGet,

            [EnumMember]
            PartnerGLAcctSave
        }

        /// <summary>
        /// Implicit 0 to 9, from Undefined through IntegrationSettings.
        /// </summary>
        [DataContract]
        public enum PartnerSetupItems
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            ItemSetup,

            [EnumMember]
            Templates,

            [EnumMember]
            Addresses,

            [EnumMember]
            Transactions,

            [EnumMember]
            EDIPartnerSetup,

            [EnumMember]
            LookupTables,

            [EnumMember]
            Labels,

            [EnumMember]
            GLAccounts,

            [EnumMember]
            IntegrationSettings
        }

        [DataContract]
        public enum ReportFolderType
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            AllaDex,

            [EnumMember]
            User,

            [EnumMember]
            Report,

            [EnumMember]
            AllaDexReport
        }

        /// <summary>
        /// Labeling is 1 by position and PackingList is pinned to 3, leaving 2 unnamed. These
        /// numbers equal BspType's Labeling and PackingList, and the skipped 2 is BspType's
        /// Shipping.
        /// </summary>
        [DataContract]
        public enum ReportType
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            Labeling,

            [EnumMember]
            PackingList = 3
        }

        /// <summary>
        /// All seven values are explicit, 0 to 6, so reordering the lines would not change any
        /// number.
        /// </summary>
        [DataContract]
        public enum ReportingEvent
        {
            [EnumMember]
            Undefined = 0,

            [EnumMember]
            ReportSearchGet = 1,

            [EnumMember]
            ReportSearchSet = 2,

            [EnumMember]
            ReportSearchDelete = 3,

            [EnumMember]
            ReportSearchQuery = 4,

            [EnumMember]
            HistorySingleTxnQuery = 5,

            [EnumMember]
            HistoryMultiTxnQuery = 6
        }

        [DataContract]
        public enum RootRptFolders
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            Summary,

            [EnumMember]
            TradingPartner,

            [EnumMember]
            Task
        }

        /// <summary>
        /// Undefined 0, then Inbox 1 to Deleted 5, the same numbers TransactionFolder gives its
        /// five folders, with Search added at 6. The second folder is Received here and Recieved
        /// there, so converting by name fails where converting by number succeeds.
        /// </summary>
        [DataContract]
        public enum RootTxnFolders
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            Inbox,

            [EnumMember]
            Received,

            [EnumMember]
            Outbox,

            [EnumMember]
            Sent,

            [EnumMember]
            Deleted,

            [EnumMember]
            Search
        }

        /// <summary>
        /// Only some members are explicit; the rest continue from the one before. User to Company
        /// run 1 to 5, BSP is 40, IMT 59, so Labeling is 60 and Shipping 61. PackingList jumps to
        /// 65, then come ThreadLimit 75, PackAndShip 76, Inventory 83, ConcurrentScheduledEvents
        /// 148 and Migration 165.
        /// </summary>
        [DataContract]
        public enum SKU_Features
        {
            [EnumMember]
            Undefined = 0,

            [EnumMember]
            User,

            [EnumMember]
            EDI,

            [EnumMember]
            Scheduler,

            [EnumMember]
            SDK,

            [EnumMember]
            Company,

            [EnumMember]
            BSP = 40,

            [EnumMember]
            IMT = 59, 
            /// <summary>
            /// Labeling follows IMT implicitly at 60, so inserting a member between them would move
            /// both Labeling and Shipping.
            /// </summary>
            [EnumMember]
            Labeling,

            [EnumMember]
            Shipping,

            [EnumMember]
            PackingList = 65,
            [EnumMember]
            ThreadLimit = 75,

            [EnumMember]
            PackAndShip = 76,

            [EnumMember]
            Inventory = 83,

            [EnumMember]
            ConcurrentScheduledEvents = 148,

            [EnumMember]
            Migration = 165,
            /// <summary>
            /// License has no initializer, so it is Migration plus one, 166; a member appended
            /// after it would be 167.
            /// </summary>
            [EnumMember]
            License
        }

        /// <summary>
        /// Unknown is -1 and the rest count from 0: FlatFile 0, Framework 1, CloudFramework 2,
        /// CloudFlatFile 3, RestApiFramework 4 and AS2 5.
        /// </summary>
        [DataContract]
        public enum SchIntegrationType
        {
            Unknown = -1,
            FlatFile,
            Framework,
            CloudFramework,
            CloudFlatFile,
            RestApiFramework,
            AS2            
        }

        /// <summary>
        /// Undefined 0, then 1 to 17 in listed order. GetSchedulerData through
        /// FinalizeScheduledEvent take 1 to 9, and the cloud members from GetCloudSchedulerData
        /// take 10 to 17.
        /// </summary>
        [DataContract]
        public enum SchedulerEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            GetSchedulerData = 1,

            [EnumMember]
            UpdateSchedulerGetData,

            [EnumMember]
            UpdateScheduler,

            [EnumMember]
            DeleteScheduler,

            [EnumMember]
            DeleteSchedulerGetData,

            [EnumMember]
            AddScheduler,

            [EnumMember]
            AddSchedulerGetData,

            [EnumMember]
            SetSchedulerComputer,

            [EnumMember]
            FinalizeScheduledEvent,

            [EnumMember]
            GetCloudSchedulerData,

            [EnumMember]
            UpdateCloudSchedulerGetData,

            [EnumMember]
            UpdateCloudScheduler,

            [EnumMember]
            DeleteCloudScheduler,

            [EnumMember]
            DeleteCloudSchedulerGetData,

            [EnumMember]
            AddCloudScheduler,

            [EnumMember]
            AddCloudSchedulerGetData,

            [EnumMember]
            FinalizeCloudScheduledEvent
        }

        [DataContract]
        public enum SessionEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SessionDataRefresh = 1,

            [EnumMember]
            SessionDataAdd,

            [EnumMember]
            SessionDataDelete,

            [EnumMember]
            SessionDeleteLocks

        }

        [DataContract]
        public enum SetupBspCompanyEdiEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupBspCompanyEdiGet = 1,

            [EnumMember]
            SetupBspCompanyEdiSave
        }

        /// <summary>
        /// Undefined 0 and SetupBspCompanyGet 1, then each member counts on to
        /// SetupBspCompanyGLAccountsSave at 16; a new member placed mid-list renumbers every one
        /// after it.
        /// </summary>
        [DataContract]
        public enum SetupBspCompanyEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupBspCompanyGet = 1,

            [EnumMember]
            SetupBspCompanySave,

            [EnumMember]
            SetupBspCompanySaveGet,

            [EnumMember]
            SetupBspCompanyTestConnection,

            [EnumMember]
            SetupBspCompanyDelete,

            [EnumMember]
            SetupBspCompanyMove,

            [EnumMember]
            SetupBspCompanyLookupsClear,

            [EnumMember]
            SetupBspCompanyLookupsImport,

            [EnumMember]
            SetupBspCompanyLookupsExport,

            [EnumMember]
            SetupBspCompanyLookupsGet,

            [EnumMember]
            SetupBspCompanyLookupsSave,

            [EnumMember]
            SetupBspCompanyGLAccountsClear,

            [EnumMember]
            SetupBspCompanyGLAccountsImport,

            [EnumMember]
            SetupBspCompanyGLAccountsExport,

            [EnumMember]
            SetupBspCompanyGLAccountsGet,

            [EnumMember]
            SetupBspCompanyGLAccountsSave
        }

        [DataContract]
        public enum SetupBspEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupBspGet = 1,

            [EnumMember]
            SetupBspSave
        }

        [DataContract]
        public enum SetupEDIPartnersEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupEDIPartnersGet = 1,

            [EnumMember]
            SetupEDIPartnersSave,

            [EnumMember]
            SetupEDIPartnersImport,

            [EnumMember]
            SetupEDIPartnersExport,

            [EnumMember]
            SetupEDIPartnersClear
        }

        [DataContract]
        public enum SetupPartnerAddressesEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            GetAddressesData = 1,

            [EnumMember]
            SaveAddressesGetData,

            [EnumMember]
            SetupPartnersAddressClear,

            [EnumMember]
            SetupPartnersAddressImport,

            [EnumMember]
            SetupPartnersAddressExport,
        }

        [DataContract]
        public enum SetupPartnerEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupPartnerGet = 1,

            [EnumMember]
            SetupPartnerSave
        }

        [DataContract]
        public enum SetupPartnerFrameworkConfigEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupPartnerFrameworkConfigGet = 1,

            [EnumMember]
            SetupPartnerFrameworkConfigSave
        }

        [DataContract]
        public enum SetupPartnerLabelsEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupLabelsGet = 1,

            [EnumMember]
            SetupLabelsSave
        }

        [DataContract]
        public enum SetupPartnerLookupsEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupPartnerLookupsGet = 1,

            [EnumMember]
            SetupPartnerLookupsSave,

            [EnumMember]
            SetupPartnerLookupsClear,

            [EnumMember]
            SetupPartnerLookupsImport,

            [EnumMember]
            SetupPartnerLookupsExport,

            [EnumMember]
            SetupPartnerLookupsRequiredComplete
        }

        [DataContract]
        public enum SetupPartnerSettingsCopyEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupPartnerDefaultValueCopy = 1,

            [EnumMember]
            SetupPartnerFrameworkSettingsCopy
        }

        [DataContract]
        public enum SetupTxnEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupTxnGet = 1,

            [EnumMember]
            SetupTxnUpdate,

            [EnumMember]
            SetupTxnUpdateGet,

            [EnumMember]
            SetupTxnExportP2PAutoHdr,

            [EnumMember]
            SetupTxnImportP2PAutoHdr,

            [EnumMember]
            SetupTxnExportP2PAutoDtl,

            [EnumMember]
            SetupTxnImportP2PAutoDtl
        }

        [DataContract]
        public enum SetupWizardAdministrationEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SetupWizardAdminTutorialGet = 1,

            [EnumMember]
            SetupWizardAdminTutorialSave,

            [EnumMember]
            SetupWizardAdminPartnersGet,

            [EnumMember]
            SetupWizardAdminTransactionsGet,

            [EnumMember]
            SetupWizardAdinTransactionsSave
        }

        /// <summary>
        /// Undefined is pinned to 0 and the rest count on, from SetupWizardDefinitionsGet 1 to
        /// SetupWizardCompanySetupProgressGet 6.
        /// </summary>
        [DataContract]
        public enum SetupWizardEvent
        {
            [EnumMember]
            Undefined = 0,

            [EnumMember]
            SetupWizardDefinitionsGet,

            [EnumMember]
            SetupWizardStepsGet,

            [EnumMember]
            SetupWizardProgressGet,

            [EnumMember]
            SetupWizardProgressSet,

            [EnumMember]
            SetupWizardStepsGetAll,

            [EnumMember]
            SetupWizardCompanySetupProgressGet
        }

        /// <summary>
        /// Undefined 0, SysActivityGet 1, then implicit values up to SysCloudIntgrationLogExport at
        /// 16.
        /// </summary>
        [DataContract]
        public enum SysActivityEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SysActivityGet = 1,

            [EnumMember]
            SystemIntActivitySearchGet,

            [EnumMember]
            SystemIntActivityGet,

            [EnumMember]
            SystemIntActivitySearch,

            [EnumMember]
            SystemIntActivitySearchSave,

            [EnumMember]
            SystemIntActFolderRename,

            [EnumMember]
            SystemIntActDelete,

            [EnumMember]
            SystemIntActGetDetails,

            [EnumMember]
            SysCloudIntgrationLogGet,

            [EnumMember]
            AsyncEventsGet,

            [EnumMember]
            AsyncEventCancel,

            [EnumMember]
            SystemActivityClear,

            [EnumMember]
            SystemActivityExport,

            [EnumMember]
            SystemIntActivityClear,

            [EnumMember]
            SystemIntActivityExport,

            [EnumMember]
            SysCloudIntgrationLogExport
        }

        /// <summary>
        /// Undefined 0 through JobMonitor 6 by position.
        /// </summary>
        [DataContract]
        public enum SysActivityFolders
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            ViewActivity,

            [EnumMember]
            IntegrationActivity,

            [EnumMember]
            Search,

            [EnumMember]
            CloudIntegrationLog,

            [EnumMember]
            AsyncEvents,
            
            [EnumMember]
            JobMonitor 
        }

        [DataContract]
        public enum SystemConfigEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            SysConfigGet = 1,

            [EnumMember]
            SysConfigUpdate
        }

        /// <summary>
        /// Explicit 1 to 5 with no member for 0, so default(TransactionFolder) has no name.
        /// </summary>
        public enum TransactionFolder
        {
            Inbox = 1,
            Recieved = 2,
            Outbox = 3,
            Sent = 4,
            Deleted = 5
        }

        [DataContract]
        public enum TransactionListType
        {
            [EnumMember]
            All,

            [EnumMember]
            Recommended,

            [EnumMember]
            Active
        }

        /// <summary>
        /// Values count by position from Inserted 0 through Unkown 5 to RawTMView 6; the enum
        /// itself has no DataContract, though its members carry EnumMember.
        /// </summary>
        public enum TransactionQueueStatus
        {
            [EnumMember]
            Inserted = 0,

            [EnumMember]
            SuccessfullySubmitted,

            [EnumMember]
            RetrievedByTcNet,

            [EnumMember]
            Error,

            [EnumMember]
            RetrievedByDocConverterWs,

            [EnumMember]
            Unkown,

            [EnumMember]
            RawTMView            
        }

        /// <summary>
        /// Undefined 0 and GetTransactions 1, then every later member counts on by one with no
        /// gaps, for example PrintEDI 15, GetEPP 16 and TurnaroundP2PTransactions 79 at the end.
        /// Stored numbers depend on list order, so new members belong at the end.
        /// </summary>
        [DataContract]
        public enum TxnEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            GetTransactions = 1,

            [EnumMember]
            SendTransactions,

            [EnumMember]
            ImportTransactions,

            [EnumMember]
            ExportTransactions,

            [EnumMember]
            TurnaroundTransactions,

            [EnumMember]
            GetTransactionList,

            [EnumMember]
            LoadTransaction,

            [EnumMember]
            SaveTransaction,

            [EnumMember]
            MoveTransactions,

            [EnumMember]
            DeleteTransactions,

            [EnumMember]
            ValidateTransactions,

            [EnumMember]
            PrintTransactions,

            [EnumMember]
            PreviewTransaction,

            [EnumMember]
            PrintLabels,

            [EnumMember]
            PrintEDI,

            /// <summary>
            /// Numerically 16 here, unrelated to CommandType.GetEPP, which is 3; the shared name
            /// does not make the values interchangeable.
            /// </summary>
            [EnumMember]
            GetEPP,

            [EnumMember]
            GetBSP,

            [EnumMember]
            GetELP,

            [EnumMember]
            GetLTP,

            [EnumMember]
            RestoreTransactions,

            [EnumMember]
            SaveDefaults,

            [EnumMember]
            CollapseControl,

            [EnumMember]
            ExpandControl,

            [EnumMember]
            ViewEDI,

            [EnumMember]
            GetFormPlugInData,

            [EnumMember]
            GetTemplateList,

            [EnumMember]
            LoadTemplate,

            [EnumMember]
            SaveTemplate,

            [EnumMember]
            PlugInListGet,

            [EnumMember]
            CreateTransaction,

            [EnumMember]
            CopyTransactions,

            [EnumMember]
            LoadTransactionSearch,

            [EnumMember]
            SaveTransactionSearch,

            [EnumMember]
            RefreshTransactionSearch,

            [EnumMember]
            GetReportPlugInData,

            [EnumMember]
            FolderNew,

            [EnumMember]
            FolderDelete,

            [EnumMember]
            FolderRename,

            [EnumMember]
            ArchiveTransactions,

            [EnumMember]
            RestoreArchivedTransactions,

            [EnumMember]
            DeleteArchivedTransactions,

            [EnumMember]
            GetShippingContainerCode,

            [EnumMember]
            GetLabelPlugInData,

            [EnumMember]
            DisableMainForm,

            [EnumMember]
            EnableMainForm,

            [EnumMember]
            ResendAcknowledgment,

            [EnumMember]
            GetCounterValue,

            [EnumMember]
            MarkRead,

            [EnumMember]
            MarkUnread,

            [EnumMember]
            CompanyListGet,

            [EnumMember]
            ExportStatusUpdate,

            [EnumMember]
            GetFrameworkKeys,

            [EnumMember]
            GetEdiPartners,

            [EnumMember]
            CloseTxnDetails,

            [EnumMember]
            MoveTransactionsSearch,

            [EnumMember]
            CopyTransactionsSearch,

            [EnumMember]
            RestoreTransactionsSearch,

            [EnumMember]
            DeleteTransactionsSearch,

            [EnumMember]
            ShippingExport,

            [EnumMember]
            ShippingImport,

            [EnumMember]
            ShippingExportStatusUpdate,

            [EnumMember]
            PrintPackingList,
            
            [EnumMember]
            ReportListGet,

            [EnumMember]
            ReportPlugInGet,

            [EnumMember]
            GetNextDocumentNumber,

            [EnumMember]
            UpgradeTransactions,

            [EnumMember]
            LockEventAndTransactions,

            [EnumMember]
            GetFlatFileMonitorList,

            [EnumMember]
            ExportTransactionList,

            [EnumMember]
            ExportRawEDI,

            [EnumMember]
            FulfillmentExport,

            [EnumMember]
            PackAndShipImport,

            [EnumMember]
            GetPackAndShipDocument,

            [EnumMember]
            TurnaroundSendTransactions,

            [EnumMember]
            SendAcknowledgements,

            [EnumMember]
            TxnMarkStatFulfillment,

            [EnumMember]
            GetCompressedData,

            [EnumMember]
            SaveCompressedData,
            
            /// <summary>
            /// Last member, at 79; a member appended after it without an initializer becomes 80.
            /// </summary>
            [EnumMember]
            TurnaroundP2PTransactions

        }

        /// <summary>
        /// Undefined 0, then GetTransactionList 1 to Cancel 7. These numbers differ from TxnEvent:
        /// there GetTransactionList is 6 and ImportTransactions 3, while here they are 1 and 4.
        /// </summary>
        [DataContract]
        public enum TxnFrameworkEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            GetTransactionList = 1,

            [EnumMember]
            GetTransactionSearches,

            [EnumMember]
            SaveTransactionSearches,

            [EnumMember]
            ImportTransactions,

            [EnumMember]
            MarkProcessed,

            [EnumMember]
            MarkUnprocessed,

            [EnumMember]
            Cancel
        }

        /// <summary>
        /// Default 1, Template 2, Archive 3 and Restore 4; the member named Default is 1, while
        /// default(TxnGridMode) is 0 and unnamed.
        /// </summary>
        public enum TxnGridMode
        {
            Default = 1,
            Template,
            Archive,
            Restore
        }

        /// <summary>
        /// Undefined 0, then GetUserList 1 to GetPermissionsList 8; from 2 to 7 each action is
        /// followed by its GetList variant.
        /// </summary>
        [DataContract]
        public enum UserMgmtEvent
        {
            [EnumMember]
            Undefined,

            [EnumMember]
            GetUserList = 1,

            [EnumMember]
            AddUser,

            [EnumMember]
            AddUserGetList,

            [EnumMember]
            UpdateUser,

            [EnumMember]
            UpdateUserGetList,

            [EnumMember]
            DeleteUser,

            [EnumMember]
            DeleteUserGetList,

            [EnumMember]
            GetPermissionsList
        }

        #endregion
    }
}
