/*
 * Defines a catalogue of XML element and attribute names, composite-format XPath templates and one
 * literal element template, all as public string constants on ConstXml. Callers combine them: a
 * template such as XML_FORMAT_3 is filled by string.Format with name constants to build an XPath
 * that is run against request, response or configuration XML. The class holds no state and has no
 * methods, so there is no call order, and every public member is a compile-time constant reached
 * through the type name. Some members carry ObsoleteAttribute with a message built from a private
 * message constant plus a member name, which raises a compiler warning at each use without
 * changing the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obdalia.Int.Pub.Common
{
    /// <summary>
    /// Const fields are implicitly static, so members are read as ConstXml.Name. Each public const
    /// value is copied into the assemblies that reference it when they compile, so changing a value
    /// here has no effect on an assembly until it is rebuilt.
    /// </summary>
    public class ConstXml
    {
        /// <summary>
        /// The text ends with a namespace-qualified type name and a period, so the member name
        /// appended in each attribute completes a reference. For example, DEPRECATED_MSG1 +
        /// "XML_BSPFRAMEWORK_TXN" ends "...FrameworkConst.XML_BSPFRAMEWORK_TXN". The appended name
        /// is the replacement member, which can differ from the name of the member carrying the
        /// attribute.
        /// </summary>
        private const string DEPRECATED_MSG1 = "Please replace this reference with Tc.Int.Pub.Integration.FrameworkConst.";
        /// <summary>
        /// Attribute arguments must be constant expressions, and concatenating const strings is
        /// one, which is why the messages are const. The leading "\n" starts the warning body on a
        /// new line. The trailing "FrameworkConst." joins the appended name, so XML_FORMAT_1's
        /// warning ends "FrameworkConst.XML_FORMAT_1", a member of the same name in that type.
        /// </summary>
        private const string DEPRECATED_MSG2 = "\nThis property is not actually being deprecated, but this message is being displayed as a reminder that\n" +
            "if the referencing code is derived from the BSPBasePlugIn class OR the code is being used to access\n" +
            "Framework XML (Requests, Responses or Configuration), then it should be replaced by the following\n" +
            "reference.  Tc.Int.Pub.Integration.FrameworkConst.";
        /// <summary>
        /// This follows the same layout as DEPRECATED_MSG2, but its final reference is
        /// Tc.Int.Platform.FormatMapper.Const. A member name appended after it would complete a
        /// path into that type instead.
        /// </summary>
        private const string DEPRECATED_MSG3 = "\nThis property is not actually being deprecated, but this message is being displayed as a reminder that\n" +
            "if the referencing code is derived from the BSPBasePlugIn class OR the code is being used to access\n" +
            "Framework XML (Requests, Responses or Configuration), then it should be replaced by the following\n" +
            "reference.  Tc.Int.Platform.FormatMapper.Const.";

        #region Relative XPaths, Xpath formats, Request XML keys
        /// <summary>
        /// An ObsoleteAttribute with only a message produces a compiler warning, not an error, so
        /// referencing code still builds and gets the value below. "//{0}" selects every element
        /// with the given name at any depth. For example, string.Format(XML_FORMAT_1, "Login")
        /// gives "//Login".
        /// </summary>
        [Obsolete(DEPRECATED_MSG2 + "XML_FORMAT_1")]
        public const string XML_FORMAT_1 = "//{0}";
        /// <summary>
        /// Each extra placeholder adds one child step under the first match. For example,
        /// string.Format(XML_FORMAT_3, "Interchange", "UiData", "Session") gives
        /// "//Interchange/UiData/Session". string.Format throws FormatException when fewer
        /// arguments are passed than the highest placeholder index needs. Extra arguments are
        /// ignored.
        /// </summary>
        [Obsolete(DEPRECATED_MSG2 + "XML_FORMAT_2")]
        public const string XML_FORMAT_2 = "//{0}/{1}";
        [Obsolete(DEPRECATED_MSG2 + "XML_FORMAT_3")]
        public const string XML_FORMAT_3 = "//{0}/{1}/{2}";
        [Obsolete(DEPRECATED_MSG2 + "XML_FORMAT_4")]
        public const string XML_FORMAT_4 = "//{0}/{1}/{2}/{3}";
        /// <summary>
        /// These templates have no leading "//", so the resulting path is evaluated from whatever
        /// node the query runs against, not from the document root. XML_RELATIVE_QUERY_1 returns
        /// its single argument unchanged. For example, XML_RELATIVE_QUERY_2 with "Login" and
        /// "UserName" gives "Login/UserName", which matches only a UserName that is a child of a
        /// Login that is a child of the context node.
        /// </summary>
        [Obsolete(DEPRECATED_MSG2 + "XML_RELATIVE_QUERY_1")]
        public const string XML_RELATIVE_QUERY_1  = "{0}";
        [Obsolete(DEPRECATED_MSG2 + "XML_RELATIVE_QUERY_2")]
        public const string XML_RELATIVE_QUERY_2 = "{0}/{1}";
        [Obsolete(DEPRECATED_MSG2 + "XML_RELATIVE_QUERY_3")]
        public const string XML_RELATIVE_QUERY_3 = "{0}/{1}/{2}";
        [Obsolete(DEPRECATED_MSG2 + "XML_RELATIVE_QUERY_4")]
        public const string XML_RELATIVE_QUERY_4 = "{0}/{1}/{2}/{3}";

        
        /// <summary>
        /// From here on, the values are bare names with no prefix or namespace. XML and XPath
        /// compare names case-sensitively, so each value must match the document text exactly.
        /// </summary>
        public const string XML_NODE_FLAT_FILES = "FlatFiles";
        public const string XML_NODE_FILE = "File";
        public const string XML_NODE_PERF_LOG_IDS = "PerformanceLogIds";
        public const string XML_ADDED = "Added";
        public const string XML_MODIFIED = "Modified";
        public const string XML_DELETED = "Deleted";
        public const string XML_REFRESH_DATA = "RefreshData";
        public const string XML_RETURN_DATA = "ReturnData";        
        public const string XML_TRANSACTIONS = "Transactions";
        public const string XML_REMOVE_LOCKS = "RemoveLocks";


        #endregion
        
        #region Tags and keys under the Login node
        /// <summary>
        /// The casing of the ID suffix varies within this group: "RequestID" here, "SessionId" and
        /// "HJSessionId" below. A query must use the exact constant, because "RequestId" would
        /// match nothing written as "RequestID".
        /// </summary>
        public const string XML_REQUESTID = "RequestID";
        public const string XML_REQUESTSEQUENCEID = "RequestSequenceID";
        public const string XML_SESSIONID = "SessionId";
        /// <summary>
        /// Queries and writers use the value "CustProfileId". The member name itself never appears
        /// in XML.
        /// </summary>
        public const string XML_PROFILEID = "CustProfileId";
        public const string XML_HJSESSIONID = "HJSessionId";
        public const string XML_USERNAME = "UserName";
        public const string XML_LANGUAGEID = "LanguageID";
        public const string XML_REQUEST_USER = "RequestUser";
        public const string XML_PASSWORD = "Password";
        public const string XML_CUSTOMERCENTER_USERNAME = "CustomerCenterUserName";
        public const string XML_CONNECTIONSTR = "ConnectionString";
        public const string XML_LOG_ACTIVITYID = "ActivityID";
        public const string XML_LOG_LOGTYPE = "LogType";
        public const string XML_LOG_LOGTIME = "LogTime";
        public const string XML_LOG_DESCRIPTION = "Description";
        /// <summary>
        /// The ResponseStatus, Message, MessageType and MessageData names share their text with no
        /// other group except Message, which XML_SCH_MESSAGE repeats below.
        /// </summary>
        public const string XML_MSG_RESPONSESTATUS = "ResponseStatus";
        public const string XML_MSG_MESSAGE = "Message";
        public const string XML_MSG_TYPE = "MessageType";
        public const string XML_MSG_DATA = "MessageData";
        #endregion

        #region Tags and keys under the Interchange node
        /// <summary>
        /// These names plug into the XML_FORMAT templates. For example, XML_FORMAT_2 with
        /// XML_PARENT_NODE and XML_APPDATA_NODE gives "//Interchange/ApplicationData".
        /// </summary>
        public const string XML_PARENT_NODE = "Interchange";
        public const string XML_UIDATA_NODE = "UiData";
        public const string XML_APPDATA_NODE = "ApplicationData";
        public const string XML_FOLDER_CTRL_NODE = "FolderControl";
        public const string XML_MENU_CTRL_NODE = "MenuControl";
        #endregion

        #region Tags and keys under the UiData node
        /// <summary>
        /// These names are designed to be nested under the UiData path. For example, XML_FORMAT_3
        /// with XML_PARENT_NODE, XML_UIDATA_NODE and XML_CONFIGURATION_NODE gives
        /// "//Interchange/UiData/Configuration".
        /// </summary>
        public const string XML_USER_CTRL_1_NODE = "UserControl1";
        public const string XML_USER_CTRL_2_NODE  = "UserControl2";
        public const string XML_CONFIGURATION_NODE = "Configuration";
        public const string XML_SESSION_NODE = "Session";
        public const string XML_SESSION_DATA = "SessionData";
        public const string XML_SESSION_INSTALL_TYPE = "Local";
        public const string XML_CTRLDATES_NODE = "ControlDates";
        public const string XML_CTRLNAME_NODE = "ControlName";
        
        #endregion

        #region Users, Permissions, and Login Settings
        public const string XML_COMPANYDATA_CTRL_NODE = "CompanyDataControl";
        public const string XML_LOGIN = "Login";
        public const string XML_LOG = "Log";
        public const string XML_USER_PERMISSIONS = "UserPermissions";
        #endregion

        #region Tags and keys related to transaction processing data
        public const string XML_TXN_FOLDERS = "TxnFolders";
        public const string XML_RPT_FOLDERS = "RptFolders";
        public const string XML_SETUP_FOLDERS = "SetupFolders";
        public const string XML_ITEM_CATALOG_ID = "ItemCatalogID";
        public const string XML_ITEM_CATALOG = "ItemCatalog";
        public const string XML_ITEM_CATALOG_DATA = "ItemCatalogData";
        public const string XML_PARTNER_ID = "PartnerID";
        /// <summary>
        /// This text, "PartnerConfigID", also appears as XML_REPORT_PARTNERCONFIGID. Both constants
        /// therefore select the same nodes, but editing one does not change the other.
        /// </summary>
        public const string XML_PARTNER_CONFIG_ID = "PartnerConfigID"; 
        /// <summary>
        /// "PartnerConfigIDs" is also the value of XML_SCH_IMPORT_SETTINGS_PARTNERCONFIGIDS. It
        /// differs from XML_PARTNER_CONFIG_ID only by the trailing "s", so the two names are
        /// distinct elements.
        /// </summary>
        public const string XML_PARTNER_CONFIG_IDS = "PartnerConfigIDs";
        public const string XML_PRIMARY_ITEM_ID = "PrimaryItemID";
        public const string XML_ITEMOVERRIDE = "ItemOverride";
        public const string XML_OVERRIDE_FIELD_ID = "ItemOverrideFieldID";
        public const string XML_NEW_ENTRY = "NewEntry";
        public const string XML_OVERRIDE_PARTNER_ID = "OverridePartnerId";
        
        public const string XML_SETUP_EDI_PARTNERS = "SetupEDIPartners";
        public const string XML_EDI_PARTNERS = "EdiPartners";
        public const string XML_TRANSLATION_FIELDS = "TranslationFields";
        public const string XML_TRANSLATION_VALUES = "TranslationValues";
        /// <summary>
        /// Three sets of row-change names follow: plain, "Data"-prefixed and "Partner"-prefixed.
        /// Each prefix yields a separate element name, so "ModifiedRows" does not match
        /// "DataModifiedRows".
        /// </summary>
        public const string XML_MODIFIED_ROWS = "ModifiedRows";
        public const string XML_DELETED_ROWS = "DeletedRows";
        public const string XML_ADDED_ROWS = "AddedRows";
        public const string XML_DATA_MODIFIED_ROWS = "DataModifiedRows";
        public const string XML_DATA_DELETED_ROWS = "DataDeletedRows";
        public const string XML_DATA_ADDED_ROWS = "DataAddedRows";
        public const string XML_PRTNR_MODIFIED_ROWS = "PartnerModifiedRows";
        public const string XML_PRTNR_DELETED_ROWS = "PartnerDeletedRows";
        public const string XML_PRTNR_ADDED_ROWS = "PartnerAddedRows";
        public const string XML_USE_LARGE_FILE_PROCESSING = "UseLargeFileProcessing";
        public const string XML_TXN_ID = "TxnID";
        public const string XML_TXN_NUMBER = "TxnNumber";

        public const string XML_FORMAT_CONFIG_ID = "FormatConfigID";
        /// <summary>
        /// The XML name is the value "FrameworkConfig", not the member's wording.
        /// XML_FORMAT_CONFIG_COUNT appends "Count" to the same stem.
        /// </summary>
        public const string XML_FORMAT_CONFIG_VALUE = "FrameworkConfig";
        public const string XML_FORMAT_CONFIG_COUNT = "FrameworkConfigCount";
        public const string XML_PARTNER_FRAMEWORK_CONFIG = "PartnerFrameworkConfiguration";
        public const string XML_FRAMEWORK_OPTIONS = "FrameworkOptions";
        public const string XML_CLOUD_OPTIONS = "CloudOptions";
        public const string XML_FRAMEWORK_TXN_ENABLED = "TransactionEnabled";
        public const string XML_FRAMEWORK_ITEM_ENABLED = "ItemEnabled";
        public const string XML_FRAMEWORK_ADDRESS_ENABLED = "AddressEnabled";
        public const string XML_FRAMEWORK_PARTNERS_ENABLED = "PartnersEnabled";
        #endregion

        #region Collections
        public const string XML_PLUGIN_NAME = "PlugInName";
        public const string XML_PLUGIN_CONFIG_ID = "PlugInConfigID";
        public const string XML_DEST_FOLDER_ID = "DestinationFolderID";
        public const string XML_FOLDERS = "Folders";
        public const string XML_FOLDER_ID = "FolderID";
        public const string XML_PAGE_NUMBER = "PageNumber";
        public const string XML_PAGE_SIZE = "PageSize";
        /// <summary>
        /// "FolderId" differs from XML_FOLDER_ID's "FolderID" only in case. Because XML names are
        /// case-sensitive, a query built from one of them never finds an element written with the
        /// other.
        /// </summary>
        public const string XML_SEARCH_FOLDER_ID = "FolderId";
        public const string XML_FOLDER_NAME = "FolderName";
        public const string XML_CAPTION = "Caption";
        /// <summary>
        /// The slash makes this a two-step relative path, Caption under Dialog, not a single name.
        /// It is not a legal element or attribute name, so it only works inside a query. For
        /// example, XML_FORMAT_1 with it gives "//Dialog/Caption".
        /// </summary>
        public const string XML_DIALOG_CAPTION = "Dialog/Caption";
        /// <summary>
        /// "SearchId" is also the value of XML_SCH_IMPORT_SETTINGS_SEARCHID, so the two constants
        /// are interchangeable in lookups.
        /// </summary>
        public const string XML_SEARCH_ID = "SearchId";
        public const string XML_EVENT_ID = "EventID";
        public const string XML_CLIENT_TYPE = "ClientType";
        public const string XML_UPLOAD_ID = "UploadId";
        public const string XML_DOWNLOAD_TYPE = "DownloadType";
        public const string XML_DOWNLOAD_FIELDS = "DownloadFields";
        public const string XML_ACK = "Ack";
        public const string XML_CLOUD_SCHE_IMPORT = "CloudScheImport";
        public const string XML_CLOUD_SCHE_IMPORT_FIRST_BATCH = "CloudScheImportFirstBatch";
        public const string XML_CLOUD_SCHE_IMPORT_REQUEST_ID = "ImportRequesDataTempID";
        public const string XML_CLOUD_SCHE_EXPORT = "CloudScheExport";
        public const string XML_GET_TXN_LIST_FOR_SHIPPING = "GetTxnListForShipping";
        public const string XML_ALL_TXNS = "AllTxns";
        public const string XML_TRADING_PARTNER_ID = "TradingPartnerID";
        public const string XML_REACKNOWLEDGE = "Reacknowledge";


        /// <summary>
        /// These are single element names. "EventAndTxnLock" backs XML_TXN_LOCK, so the member name
        /// and the tag differ.
        /// </summary>
        public const string XML_FOLDER_NODE = "Folder";
        public const string XML_TXN_NODE = "Txn";
        public const string XML_TXN_UPGRADE = "TxnUpgrade";
        public const string XML_TXN_LOCK = "EventAndTxnLock";
        public const string XML_TXN_SEARCH_NODE = "TxnSearch";
        public const string XML_TXN_FROM_SEARCH_FORM = "FromSearchForm";
        public const string XML_TXN_PERFORM_SEARCH = "PerformSearch";
        public const string XML_TXN_LIVE_TRANSACTIONS = "LiveTransactions";
        public const string XML_TXN_READ_ONLY = "ReadOnly";
        public const string XML_TXN_SEARCH_GET = "TxnSearchGet";
        public const string XML_TXN_IS_PREVIEW_MODE = "IsPreviewMode";

        public const string XML_SYS_ACT_FOLDERS = "SysActivityFolders";
        public const string XML_BSP_COMPANY_NODE = "Company";
        /// <summary>
        /// Three spellings of this key exist: "BspCompanyID" here, "BspCompanyId" in the scheduler
        /// group and "BSPCompanyID" in the reports group. Each matches only elements written with
        /// exactly that casing.
        /// </summary>
        public const string XML_BSP_COMPANY_ID = "BspCompanyID";
        public const string XML_AS2_TO_ID = "AS2ToID";
        public const string XML_BSP_COMPANY_NAME = "CompanyName";
        public const string XML_BSP_NAME = "BspName";
        public const string XML_IMPORT_FILE_NODE = "ImportData";
        public const string XML_IMPORT_RESUME_NODE = "Resume";
        public const string XML_IMPORT_FILE_ID = "FlatFileID";
        public const string XML_IMPORT_FILE_SUCCEEDED = "Succeeded";
        public const string XML_IMPORT_FILE_NAME = "FileName";
        public const string XML_IMPORT_FILE_SOURCE_NAME = "SourceFileName";
        public const string XML_IMPORT_LOCAL_FILE_NAME = "LocalName";
        public const string XML_IMPORT_FILE_ERRORS = "Errors";
        public const string XML_IMPORT_RESUME_INDEX = "ResumeIndex";
        public const string XML_IMPORT_COMPLETE = "Complete";
        public const string XML_CUST_EDI_ID = "CustEdiId";
        public const string XML_NEXT_DOCUMENT_CONTROL_NAME = "NextDocumentControlName";
        public const string XML_KEY_TYPE = "KeyType";
        public const string XML_IMPORT_PROCESSING_MODE = "ImportProcessingMode";
        public const string XML_IMPORT_FRAMEWORK_SEARCH_MODE_EDIT = "FrameworkSearchModeEdit";
        public const string XML_EXPORT_FILE_PATH = "Path";
        public const string XML_TXN_FLAT_FILE_GUIDS = "FlatFileGuids";
        public const string XML_TXN_FILE_GUID = "FileGuid";
        /// <summary>
        /// "Status" is also the value of XML_STATUS in the search group. Both constants select the
        /// same nodes.
        /// </summary>
        public const string XML_TXN_STATUS = "Status";
        public const string XML_TXN_FAILED = "TxnFailed";
        public const string XML_TXN_SUCCESS = "TxnSuccess";
        public const string XML_TXN_DATA = "TxnData";
        public const string XML_TEMP_DATA = "TempData";
        public const string XML_FORMAT_TYPE = "FormatType";
        public const string XML_SKIP_FRAMEWORK_EXPORT = "SkipFrameworkExport";
        public const string XML_DOWNLOAD_FRAMEWORK_DATA = "DownloadFrameworkData";

        /// <summary>
        /// XML_TXN_EXPORT_TIMEZONE_OFFSET_BY_HOUR below holds the identical text
        /// "TimezoneOffsetByHour". Either constant reads or writes the same node.
        /// </summary>
        public const string XML_TXN_TIMEZONE_OFFSET_BY_HOUR = "TimezoneOffsetByHour";
        public const string XML_MOVE_TRANSACTIONS = "MoveTransactions";
        public const string XML_TXN_EVENT = "TxnEvent";
        public const string XML_TXN_EXPORT_TIMEZONE_OFFSET_BY_HOUR = "TimezoneOffsetByHour";
        public const string XML_EXPORTED_TXNS_NODE = "ExportedTxns";
        public const string XML_THREADED_EXPORT = "ThreadedExport";
        public const string XML_CUSTOMER_PROFILE = "CustomerProfile";

        public const string XML_NEW_SEARCH = "NewSearch";
        public const string XML_BSP = "BSP";
        #endregion

        #region Constants

        /// <summary>
        /// "//" is the descendant-or-self step from the document root, and the XML_FORMAT templates
        /// start with it. For example, XML_RELATIVE_ROOT + XML_TXN_NODE gives "//Txn", the same
        /// string XML_FORMAT_1 produces for "Txn".
        /// </summary>
        public const string XML_RELATIVE_ROOT = "//";

        #endregion

        #region Backup tags and keys
        /// <summary>
        /// These are backup and restore names. Purge date, count and interval are separate
        /// elements, so each is looked up on its own.
        /// </summary>
        public const string XML_SQLSERVERBACKUPPATH = "SQLServerBackupPath";
        public const string XML_SYSCONFIGID = "SysConfigId";
        public const string XML_MULTIPLE_OPEN_SESSIONS = "MultipleOpenSessions";
        public const string XML_FORCE_SESSION_SHUTDOWN = "ForceSessionShutdown";
        public const string XML_RESTORE_FILE = "RestoreFile";
        public const string XML_PURGE_DATE = "PurgeDate";
        public const string XML_PURGE_NUM  = "PurgeNum";
        public const string XML_PURGE_INTERVAL = "PurgeInterval";
        public const string XML_CHECKED = "Checked";
        public const string XML_INDEXES = "Indexes";
        public const string XML_INDEX_NAME = "IndexName";
        #endregion
        #region System Configuration
        /// <summary>
        /// These are section names for configured import and export paths. Shipping has its own
        /// import and export pair apart from the general ones.
        /// </summary>
        public const string XML_SECTION_EXPORTPATH = "ExportPath";
        public const string XML_SECTION_IMPORTPATH = "ImportPath";
        public const string XML_SECTION_LABELEXPORTPATH = "LabelExportPath";
        public const string XML_SECTION_ENHANCEMENTPATHEXPORT = "EnhancementPathExport";
        public const string XML_SECTION_ENHANCEMENTPATHIMPORT = "EnhancementPathImport";
        public const string XML_SECTION_LABELUTILITYPATH = "LabelUtilityPath";
        public const string XML_SECTION_SHIPPING_EXPORTPATH = "ShippingExportPath";
        public const string XML_SECTION_SHIPPING_IMPORTPATH = "ShippingImportPath";

        #endregion
        #region Folder Control
        /// <summary>
        /// These are folder actions on transaction folders. Each value carries the "TxnFolder"
        /// prefix that the member names omit.
        /// </summary>
        public const string XML_FOLDER_NEW = "TxnFolderNew";
        public const string XML_FOLDER_DELETE = "TxnFolderDelete";
        public const string XML_FOLDER_RENAME = "TxnFolderRename";
        #endregion

        #region UCC 128
        /// <summary>
        /// "ContainerCodes" and "ContainerCode" differ only by the trailing "s", which suggests a
        /// collection and its items but remains two distinct names.
        /// </summary>
        public const string XML_UCC128_NODE = "Ucc128";
        public const string XML_UCC128_CONTAINER_CODE = "ContainerCode";
        public const string XML_UCC128_CONTAINER_CODES = "ContainerCodes";
        #endregion

        #region Report Designer
        public const string XML_LABEL_TEMPLATES = "LabelTemplates";
        /// <summary>
        /// "Name" is also the value of XML_ATTRIBUTE_NAME, so both constants select the same
        /// attribute or element.
        /// </summary>
        public const string XML_LABEL_TEMPLATE = "Template";
        public const string XML_LABEL_TEMPLATE_NAME = "Name";
        /// <summary>
        /// "Report" is also the value of XML_SCH_REPORT, and "ReportType" below matches
        /// XML_RPT_REPORT_TYPE. The pairs are equal text under different members.
        /// </summary>
        public const string XML_REPORT = "Report";
        public const string XML_REPORT_NAME = "ReportName";
        public const string XML_REPORT_TYPE = "ReportType";
        public const string XML_REPORT_VERSION = "ReportVersion";
        public const string XML_REPORT_PACKING_LIST_CONSOLIDATED = "Consolidated";
        public const string XML_REPORT_PARTNERCONFIGID = "PartnerConfigID";
        #endregion

        #region Txn Lock tags and keys
        /// <summary>
        /// "KeepTxnLock" and "RemoveTxnLocks" are separate names. The second also differs from
        /// XML_REMOVE_LOCKS, "RemoveLocks", near the top.
        /// </summary>
        public const string XML_KEEP_TXN_LOCK = "KeepTxnLock";
        public const string XML_REMOVE_TXN_LOCKS = "RemoveTxnLocks";
        #endregion

        #region Locking events
        public const string XML_EVENT_TO_LOCK = "EventToLock";
        public const string XML_LOCKED_EVT_IS_ASYNC = "LockedEventIsAsync";
        #endregion

        #region Integration
        public const string XML_EXPORT_PATHS = "ExportPaths";
        #endregion

        #region Utilities
        /// <summary>
        /// These are counter names paired as number and value. The group also holds the default EDI
        /// partner key and the paste-special count.
        /// </summary>
        public const string XML_COUNTERS = "Counters";
        public const string XML_COUNTER_NUMBER = "CounterNumber";
        public const string XML_COUNTER_VALUE = "CounterValue";
        public const string XML_DFLT_EDI_PRTNR_ID = "DefaultEdiPartnerID";
        public const string XML_PASTE_SPECIAL_COUNT = "PasteSpecialCount";
        #endregion

        #region Generic Tags
        /// <summary>
        /// The value is upper case, unlike the other names, and only matches an element written the
        /// same way.
        /// </summary>
        public const string XML_GENERIC_OUTERNODE = "OUTERNODE";
        #endregion

        #region Scheduler tags

        /// <summary>
        /// These are scheduler settings, grouped by the kind of scheduled work. Import settings add
        /// their own search, company, integration and partner config keys.
        /// </summary>
        public const string XML_SCH_EVENT_SETTINGS = "EventSettings";
        public const string XML_SCH_TRADING_PARTNER_TRANSACTIONS = "TradingPartnerTransactions";
        public const string XML_SCH_TRADING_PARTNERS_SELECTED = "TradingPartnersSelected";
        public const string XML_SCH_IMPORT_SETTINGS = "ImportSettings";
        public const string XML_SCH_IMPORT_SETTINGS_SEARCHID = "SearchId";
        /// <summary>
        /// "BspCompanyId" ends in lower-case "d", unlike XML_BSP_COMPANY_ID, so the two do not
        /// match the same elements.
        /// </summary>
        public const string XML_SCH_IMPORT_SETTINGS_BSPCOMPANYID = "BspCompanyId";
        public const string XML_SCH_IMPORT_SETTINGS_INTEGRATED = "Integrated";
        public const string XML_SCH_IMPORT_SETTINGS_INT_TYPE = "IntegrationType";
        public const string XML_SCH_IMPORT_SETTINGS_PARTNERCONFIGIDS = "PartnerConfigIDs";
        public const string XML_SCH_SHIP_EXPORT_SETTINGS = "ShipExportSettings";
        public const string XML_SCH_SHIP_IMPORT_SETTINGS = "ShipImportSettings";
        public const string XML_SCH_REPORT_SETTINGS = "ReportSettings";
        public const string XML_SCH_REPORT = "Report";
        public const string XML_SCH_REPORT_EMAIL_AS = "EmailAs";
        public const string XML_SCH_REPORT_SETTINGS_EMAIL = "ReportEmail";
        public const string XML_SCH_CLEARLOCKS = "ClearLocks";
        /// <summary>
        /// "Message" is also the value of XML_MSG_MESSAGE, so both select the same nodes.
        /// </summary>
        public const string XML_SCH_MESSAGE = "Message";
        public const string XML_SCH_DEACTIVATESCHEDULER = "DeactivateScheduler";
        #endregion

        #region ItemCatalog tags
        public const string XML_RAISED_EXCEPTION = "RaisedException";
        public const string XML_PRIMARY_ITEM = "PrimaryItemValue";
        public const string XML_ITEM_TRANSLATION = "ItemTranslationValue";
        public const string XML_ITEM_CAT_DATA_ID = "ItemCatDataID";
        #endregion

        #region QuickBooks Tags
        /// <summary>
        /// These are customer, address and store names. XML_STORE_NODE_CODENUM, "CodeNum", pairs
        /// with XML_STORE.
        /// </summary>
        public const string XML_NODE_QBCUSTOMERS = "QBCustomers";
        public const string XML_CUSTOMER = "Customer";
        public const string XML_ADDRESSES = "Addresses";
        public const string XML_STORES = "Stores";
        public const string XML_STORE = "Store";
        public const string XML_STORE_NODE_CODENUM = "CodeNum";
        #endregion

        #region Generic Setup Tags
        /// <summary>
        /// These are partner default and lookup data names. Lookups store an internal and an
        /// external value side by side under separate names.
        /// </summary>
        public const string XML_BUS_SYS = "BusSys";
        public const string XML_PRT_DEFAULTS = "PrtDefaults";
        public const string XML_PRT_DEFAULT_DATA_ID = "PrtDefaultDataID";
        public const string XML_BSP_DEFAULT_FIELDS_ID = "BspDefaultFieldsID";
        public const string XML_DEFAULT_VALUE = "DefaultValue";
        public const string XML_PRT_LOOKUP_DATA = "PrtLookupData";
        public const string XML_INTERNAL_VALUE = "InternalValue";
        public const string XML_EXTERNAL_VALUE = "ExternalValue";
        public const string XML_PRT_LOOKUP_DATA_ID = "PrtLookupDataID";
        public const string XML_BSP_LOOKUP_FIELDS_ID = "BspLookupFieldsID";
        
        public const string XML_PARTNER_LABELS = "PartnerLabels";
        #endregion

        #region config tags

        #region bsp company tags
        /// <summary>
        /// "BspCompanys" is spelled as shown and must be matched character for character.
        /// </summary>
        public const string XML_BSP_COMPANY_LOOKUP_DATA = "BspCompanyLookupData";
        public const string XML_BSP_COMPANY_LOOKUPDATA_ID = "BspCompanyLookupDataID";
        public const string XML_SETUP_BSP_COMPANY = "SetupBspCompany";
        public const string XML_BSP_COMPANYS = "BspCompanys";
        public const string XML_BSP_COMPANY_EXPORTFILENAMES = "BspCompanyExportFileNames";
        public const string XML_BSP_COMPANY_CUSTOM_EXPORTFILENAMES = "CustomExportFileNames";        
        public const string XML_BSP_COMPANY_GRIDSETTINGS = "BspCompanyGridSettings";
        public const string XML_SHIPPING_EXPORTFILENAMES = "ShippingExportFileNames";
        public const string XML_COMPANY_GL_ACCOUNTS = "CompanyGLAccounts";
        public const string XML_ITEM_GL_ACCOUNTS = "ItemGLAccounts";
        public const string XML_SELECTED = "Selected";
        #endregion

        #region transaction selection tags
        public const string XML_CONFIG_TRANS_FLDS_ID = "ConfigTransFldsID";

        /// <summary>
        /// Field and value names come in numbered pairs: Field1 with Value1, up to Field3 with
        /// Value3. A fourth pair would need new constants, because the names are fixed strings
        /// rather than a template.
        /// </summary>
        public const string XML_FIELD_1 = "Field1";
        public const string XML_VALUE_1 = "Value1";

        public const string XML_FIELD_2 = "Field2";
        public const string XML_VALUE_2 = "Value2";

        public const string XML_FIELD_3 = "Field3";
        public const string XML_VALUE_3 = "Value3";
        public const string XML_CONFIG_TRANS_VALUES_ID = "ConfigTransValuesID";
        #endregion



        #region EDI Partners
        /// <summary>
        /// These are EDI partner names for a company. "EDIPartner" and "EDIPartnerName" use
        /// upper-case "EDI", while XML_EDI_PARTNERS above is "EdiPartners".
        /// </summary>
        public const string XML_BSP_COMPANY_EDI_PARTNERS_ID = "BspCompanyEdiPartnersID";
        public const string XML_EDI_PARTNER_NAME = "EDIPartnerName";
        public const string XML_DEFAULT_EDI_PARTNER = "DefaultEdiPartner";
        public const string XML_EDI_PARTNER = "EDIPartner";
        public const string XML_BSPCOMPANY_EDIPARTNERS = "BspCompanyEdiPartners";
        #endregion EDI partners

        #region Trading partner setup
        public const string XML_TRANSLATION_VALUE = "TranslationValue";
        public const string XML_PARTNER_NAME = "PartnerName";
        /// <summary>
        /// "ProfileId" here is a different name from XML_PROFILEID's "CustProfileId".
        /// </summary>
        public const string XML_PARTNER_PROFILEID ="ProfileId";
        public const string XML_EPPVERSION = "EppVersion";
        #endregion

        #region Item Maintenance
        /// <summary>
        /// These are item and general-ledger account names. XML_ITEM_GL_ACCOUNTS_ID is the ID key
        /// alongside XML_ITEM_GL_ACCOUNTS.
        /// </summary>
        public const string XML_ITEM_ID = "ItemID";
        public const string XML_GL_INCOME_ACCOUNT = "GLIncomeAccount";
        public const string XML_GL_EXPENSE_ACCOUNT = "GLExpenseAccount";
        public const string XML_GL_COS_ACCOUNT = "GLCOSAccount";
        public const string XML_ITEM_GL_ACCOUNTS_ID = "ItemGLAccountsID";
        #endregion

        #endregion
        
        #region Setup Wizard
        /// <summary>
        /// These are setup wizard names. "Parameter" and "Parameters" differ only by the trailing
        /// "s".
        /// </summary>
        public const string XML_IMPORT_MODE = "ImportMode";
        public const string XML_PARAMETER = "Parameter";
        public const string XML_PARAMETERS = "Parameters";
        public const string XML_SETUP_WIZARD = "SetupWizard";
        public const string XML_SETUP_WIZARD_DEFINITION_ID = "WizardDefintionID";
        public const string XML_SETUP_PARTNER_SETTINGS_COPY = "SetupPartnerSettingsCopy";
        public const string XML_SETUP_PARTNER_BSPPLUGIN_ID = "BspPlguinID";
        public const string XML_SETUP_PARTNER_DEST_PARTNERCONFIG_ID = "DestPartnerConfigID";
        public const string XML_SETUP_PARTNER_SOURCE_PARTNERCONFIG_ID = "SourcePartnerConfigID";
        public const string XML_SETUP_WIZARD_ADMINISTRATION = "SetupWizardAdministration";
        public const string XML_SETUP_WIZARD_ADMINISTRATION_TUTORIAL_ID = "AdministrationTutorialID";
        public const string XML_SETUP_WIZARD_ADMINISTRATION_TXNSUMMARY = "WizardAdministrationSummary";

        #endregion
        
        #region Messages to and from the Party Profile external library.
        /// <summary>
        /// "Partners" and "Partner" are distinct names that differ by one letter.
        /// </summary>
        public const string XML_PARTNERS = "Partners";
        public const string XML_PARTNER = "Partner";
        #endregion

        #region BSP Framework tags and values
        /// <summary>
        /// The XML name is "PartnerNameListFrameworkGet", which shares no wording with the member
        /// name.
        /// </summary>
        public const string XML_BSPFRAMEWORK_PARTNERS = "PartnerNameListFrameworkGet";
        public const string XML_GET_SPECIAL_TOKENS = "GetSpecialTokens";
        public const string XML_FRAMEWORK_SEARCH_INITIALIZING = "Initializing";
        public const string XML_FRAMEWORK_IMPORT_PHASE = "ImportPhase";
        public const string XML_GET_TXN_LIST = "GetTxnList";
        /// <summary>
        /// A period is legal inside an XML name and an XPath name test, so "//Batching.ExportFlag"
        /// selects one element with that whole name, not a path. Each setting comes as a "Flag"
        /// name and a value name, repeated for Batching, ManualThreadLimit and
        /// SchedulerThreadLimit.
        /// </summary>
        public const string XML_BATCHING_EXPORT_FLAG = "Batching.ExportFlag";
        public const string XML_BATCHING_EXPORT = "Batching.Export";
        /// <summary>
        /// "Name" is also the value of XML_LABEL_TEMPLATE_NAME, so both refer to the same attribute
        /// or element.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_BATCH_SIZE = "BatchSize";
        public const string XML_BATCHES_REMAINING = "BatchesRemaining";
        public const string XML_BATCHING_IMPORT_FLAG = "Batching.ImportFlag";
        public const string XML_BATCHING_IMPORT = "Batching.Import";
        public const string XML_BATCH_SEQUENCE_ID = "BatchSequenceID";
        public const string XML_MANUAL_THREADING_EXPORT_FLAG = "ManualThreadLimit.ExportFlag";
        public const string XML_MANUAL_THREADING_EXPORT = "ManualThreadLimit.Export";
        public const string XML_MANUAL_THREADING_IMPORT_FLAG = "ManualThreadLimit.ImportFlag";
        public const string XML_MANUAL_THREADING_IMPORT = "ManualThreadLimit.Import";
        public const string XML_SCHEDULER_THREADING_EXPORT_FLAG = "SchedulerThreadLimit.ExportFlag";
        public const string XML_SCHEDULER_THREADING_EXPORT = "SchedulerThreadLimit.Export";
        public const string XML_SCHEDULER_THREADING_IMPORT_FLAG = "SchedulerThreadLimit.ImportFlag";
        public const string XML_SCHEDULER_THREADING_IMPORT = "SchedulerThreadLimit.Import";
        #endregion

        #region CustomerProfile table tags and values

        /// <summary>
        /// A string.Format based node tag to insert the values for the customer title bar information.
        /// {0} is the theme, {1} is the customer logo path, {2} is the Title on the title bar.
        /// </summary>
        public const string XML_CUSTOMER_TITLEBAR_NODE =
            "<CustomerTitleBar Theme=\"{0}\" LogoPath=\"{1}\" Title=\"{2}\" />";
        
        /// <summary>
        /// These four names match the element and attributes in XML_CUSTOMER_TITLEBAR_NODE, so a
        /// node built from that template can be found with them. For example,
        /// string.Format(XML_CUSTOMER_TITLEBAR_NODE, "Blue", "logo.png", "Orders") gives
        /// &lt;CustomerTitleBar Theme="Blue" LogoPath="logo.png" Title="Orders" /&gt;, which
        /// XML_FORMAT_1 with XML_CUSTOMER_TITLEBAR finds as "//CustomerTitleBar". The format
        /// inserts its arguments verbatim, so they must already be valid inside a double-quoted
        /// attribute.
        /// </summary>
        public const string XML_CUSTOMER_TITLEBAR = "CustomerTitleBar";
        public const string XML_CUSTPROFILE_THEME = "Theme";
        public const string XML_CUSTPROFILE_LOGOPATH = "LogoPath";
        public const string XML_CUSTPROFILE_TITLE = "Title";
        #endregion

        #region txn screen tags and values

        #region search tags and keys
        /// <summary>
        /// These are search criteria names. The date and document-number ranges each use a From and
        /// a To element.
        /// </summary>
        public const string XML_STATUS = "Status";
        public const string XML_DOCTYPE = "DocType";
        public const string XML_FROMDATE = "FromDate";
        public const string XML_TODATE = "ToDate";
        public const string XML_FROMDOCNUM = "FromDocNum";
        public const string XML_TODOCNUM = "ToDocNum";
        public const string XML_TRADINGPARTNERS = "TradingPartners";
        public const string XML_DOCSTATUS = "DocStatus";
        #endregion

        #endregion

        #region Shipping

        /// <summary>
        /// These are shipping names. Export and import data use separate elements.
        /// </summary>
        public const string XML_SHIPPING_DEFAULT = "ShippingDefault";
        public const string XML_BSP_FORMAT_ID = "BspFormatID";
        public const string XML_SHIP_EXP_ROW = "ShippingExportRow";
        public const string XML_SHIP_FORMAT_NAME = "ShipFormatName";
        public const string XML_SAVE_SHIP_DATA = "SaveShippingData";
        public const string XML_LINK_VALUE = "LinkValue";
        public const string XML_SHIPPING_EXPORT_DATA = "ShippingExportData";
        public const string XML_SHIPPING_IMPORT_DATA = "ShippingImportData";

        #endregion

        #region Send Email

        /// <summary>
        /// These are email names. Emails holds Email entries and Attachments holds Attachment
        /// entries. The SMTP settings sit beside them as separate names.
        /// </summary>
        public const string XML_SENDEMAIL_EMAILS = "Emails";
        public const string XML_SENDEMAIL_EMAIL = "Email";
        public const string XML_SENDEMAIL_FROM = "From";
        public const string XML_SENDEMAIL_FROMDISPLAY = "FromDisplayName";
        public const string XML_SENDEMAIL_TO = "To";
        public const string XML_SENDEMAIL_CC = "Cc";
        public const string XML_SENDEMAIL_BCC = "Bcc";
        public const string XML_SENDEMAIL_SUBJECT = "Subject";
        public const string XML_SENDEMAIL_BODY = "Body";
        public const string XML_SENDEMAIL_ATTACHMENTS = "Attachments";
        public const string XML_SENDEMAIL_ATTACHMENT = "Attachment";
        /// <summary>
        /// The values keep the upper-case "SMTP" prefix. "SmtpServer" would not match.
        /// </summary>
        public const string XML_SENDEMAIL_SMTPServer = "SMTPServer";
        public const string XML_SENDEMAIL_SMTPPort = "SMTPPort";
        public const string XML_SENDEMAIL_SMTPUsername = "SMTPUsername";
        public const string XML_SENDEMAIL_SMTPPassword = "SMTPPassword";
        public const string XML_SENDEMAIL_SMTPSSL = "SMTPSSL";
        public const string XML_SENDEMAIL_SENDASYNC = "SendAsync";

        #endregion
        
        #region BSP Framework Tags
        /// <summary>
        /// The replacement named in each message differs from the obsolete member's own name. Here
        /// the warning points to FrameworkConst.XML_BSPFRAMEWORK_TXN, while the value stays
        /// "Transaction". Using any of these six produces a warning only, and the value is still
        /// compiled into the caller.
        /// </summary>
        [Obsolete(DEPRECATED_MSG1 + "XML_BSPFRAMEWORK_TXN")]
        public const string XML_TRANSACTION = "Transaction";
        [Obsolete(DEPRECATED_MSG1 + "XML_BSPFRAMEWORK_SAVE_TRANSACTION")]
        public const string XML_SAVE_TRANSACTION = "SaveTransaction";
        [Obsolete(DEPRECATED_MSG1 + "XML_BSPFRAMEWORK_CONSOLIDATED_TXNS")]
        public const string XML_CONSOLIDATED_TXNS = "ConsolidatedTransactions";
        [Obsolete(DEPRECATED_MSG1 + "XML_BSPFRAMEWORK_CONSOLIDATED_TXN")]
        public const string XML_CONSOLIDATED_TXN = "ConsolidatedTransaction";
        [Obsolete(DEPRECATED_MSG1 + "XML_BSPFRAMEWORK_TXNKEY")]
        public const string XML_TRANSACTION_KEY = "TransactionKey";
        [Obsolete(DEPRECATED_MSG1 + "XML_BSPFRAMEWORK_TXNID")]
        public const string XML_TRANSACTION_ID = "TransactionID";
        
        /// <summary>
        /// The constants from here to the end of the region carry no attribute and produce no
        /// warning.
        /// </summary>
        public const string XML_SEARCH_PARAMETERS = "SearchParameters";
        public const string XML_SHIPMENT = "Shipment";
        public const string XML_ORDER = "Order";
        public const string XML_ACTIVITIES = "Activities";
        public const string XML_ACTIVITY = "Activity";
        public const string XML_RELATED_DOCUMENTS = "RelatedDocuments";
        public const string XML_DOCUMENTS = "Documents";
        public const string XML_DOCUMENT_ID = "DocumentID";
        public const string XML_DIRECTIONS = "Directions";
        public const string XML_DIRECTION = "Direction";
        
        #endregion

        #region Reports
        /// <summary>
        /// "BSPCompanyID" is all-caps BSP, a third spelling of the company key that only matches
        /// elements written this way. "ReportType" repeats XML_REPORT_TYPE.
        /// </summary>
        public const string XML_RPT_BSP_COMPANY_ID = "BSPCompanyID";
        public const string XML_RPT_REPORT_TYPE = "ReportType";
        public const string XML_RPT_REPORT_FORMAT = "ReportFormat";
        public const string XML_RPT_REPORT_OUTPUT = "ReportOutput";
        public const string XML_RPT_REPORT_TITLE = "ReportTitle";
        public const string XML_RPT_REPORT_ACTIONS = "Actions";
        public const string XML_RPT_DATE_GROUP = "DateGroup";
        public const string XML_RPT_DATE_RANGE = "DateRange";
        public const string XML_RPT_START_DATE = "StartDate";
        public const string XML_RPT_END_DATE = "EndDate";
        public const string XML_RPT_FIELD_GROUP = "FieldGroup";
        public const string XML_RPT_STORE_BRKDOWN = "StoreBreakdown";
        public const string XML_RPT_INC_DUP_ORDERS = "IncludeDuplicateOrders";
        public const string XML_RPT_INC_DUP_CTRL_NUM = "IncludeDuplicateControlNumbers";
        public const string XML_RPT_INC_ALL_PARTNERS = "IncludeAllPartners";
        public const string XML_RPT_INC_ALL_DOCUMENTS = "IncludeAllDocuments";

        #endregion


        #region Integration
        /// <summary>
        /// Most names in this group are request names ending in "IntegrationRequest".
        /// XML_NON_INTEGRATED_LOGIN and XML_INTEGRATION_MENU do not follow that pattern.
        /// </summary>
        public const string XML_INTEGRATION_MENU = "IntegrationMenu";
        public const string XML_RESTAPI_INTEGRATION = "RestApiIntegrationRequest";
        public const string XML_CLOUD_INTEGRATION = "CloudIntegrationRequest";
        public const string XML_CLOUD_ONLY_INTEGRATION = "CloudOnlyIntegrationRequest";
        public const string XML_AS2_INTEGRATION = "AS2IntegrationRequest";
        public const string XML_NON_INTEGRATED_LOGIN = "NonIntegratedLogin";
        #endregion


        #region Ship Form

        public const string XML_USE_PREVIOUS_SHIP_FROM = "UsePreviousShipFrom";
        public const string XML_ADDRESS_ID = "AddressID";
        #endregion
        
        #region Generic Tags/Key References
        /// <summary>
        /// These are generic names reused across messages. "LogId" and "MessageID" differ in the
        /// casing of their ID suffix.
        /// </summary>
        public const string XML_RESULTS = "Results";
        public const string XML_NODE_LOG_ID = "LogId";
        /// <summary>
        /// "PerformanceLogId" is singular, while XML_NODE_PERF_LOG_IDS at the top is
        /// "PerformanceLogIds". The two are different names.
        /// </summary>
        public const string XML_ATTRIBUTE_PER_LOG_ID = "PerformanceLogId";
        public const string XML_NODE_ORDERS = "Orders";
        public const string XML_NODE_MESSAGE_ID = "MessageID";
        /// <summary>
        /// "tenantID" starts with a lower-case "t" and only matches an attribute written that way.
        /// </summary>
        public const string XML_ATTR_TENANT_ID = "tenantID";
        #endregion

        #region Messages Queue
      
        /// <summary>
        /// These are flags carried with message-queue requests. Each is a separate element or
        /// attribute name.
        /// </summary>
        public const string XML_MARK_FULFILLED = "MarkFulfilled";
        public const string XML_UI_TXNS_SKIPPED = "UiTxnsSkipped";
        public const string XML_TEST_MODE = "TestMode";
        public const string XML_HAS_PARTNER_EXPORT_FILE_NAME_SETTINGS = "HasPartnerExportFileNameSettings";
        #endregion


        #region AS2

        /// <summary>
        /// These are AS2 names for partner folders, changed document-type rows and tab selection.
        /// </summary>
        public const string XML_AS2TPFOLDER = "AS2TPFolder";
        public const string XML_AS2DOCTYPEMODIFIED_ROWS = "AS2DocTypeModifiedRows";
        public const string XML_SELECTAS2TAB = "SelectAS2Tab";

        #endregion

    }
}
