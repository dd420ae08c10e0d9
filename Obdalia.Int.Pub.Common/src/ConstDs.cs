/*
 * Holds string constants that name DataSet tables and the columns in them, so that code building
 * or reading those tables shares one spelling instead of repeating literals. Because they are
 * const, their values are copied into each compiled caller. Changing one therefore means
 * rebuilding every assembly that uses it, and a changed value stops matching tables or columns
 * already stored under the old name. Several names share a value: Interval appears in the daily
 * and weekly schedule tables, OptionsType in the daily and monthly ones, and BspCompanyID under
 * two different constants.
 */
namespace Obdalia.Int.Pub.Common
{
    public class ConstDs
    {
        public const string DS_TABLE_NAME = "DataSetTableName";
        public const string DS_NAME_TXN_LOCKS = "TransactionLocks";
        public const string DS_TABLE_NAME_ASYNC_EVENTS = "AsyncEvents";
        public const string DS_TABLE_NAME_ASYNC_STATUSES = "AsyncStatusMessages";
        public const string DS_TABLE_NAME_IMPORT_MONITOR = "FlatFileMonitorData";
        public const string DS_TABLE_NAME_CREATED_TXNS = "CreatedTransactions";
        public const string DS_TABLE_NAME_TXNS = "Transactions";
        public const string DS_TABLE_NAME_BSP_COMPANYS = "BspCompanys";
        public const string DT_TABLE_NAME_BSP_SHIPPING_IMPORT_FORMATS = "ShippingImportFormats";
        public const string DT_TABLE_NAME_BSP_SHIPPING_EXPORT_FORMATS = "ShippingExportFormats";
        public const string DT_TABLE_NAME_BSP_SHIPPING_EXPORT_FILE_NAMES = "ShippingExportFileNames";
        /// <summary>
        /// Path column names come in import and export pairs for general, shipping and inventory
        /// cloud flat files and for AS2. ShippingCloudFlatFile, which sits between them, is the
        /// only name in this group without Path in its value.
        /// </summary>
        public const string DT_FIELD_CLOUD_FF_IMPORT_PATH = "ImportCloudFlatFilePath";
        public const string DT_FIELD_CLOUD_FF_EXPORT_PATH = "ExportCloudFlatFilePath";
        public const string DT_FIELD_CLOUD_FF_SHIP_HAS_CLOUD_ENTITY = "ShippingCloudFlatFile";
        public const string DT_FIELD_CLOUD_FF_SHIP_IMPORT_PATH = "ShippingImportCloudFlatFilePath";
        public const string DT_FIELD_CLOUD_FF_SHIP_EXPORT_PATH = "ShippingExportCloudFlatFilePath";
        public const string DT_FIELD_CLOUD_FF_INVENTORY_IMPORT_PATH = "InventoryImportCloudFlatFilePath";
        public const string DT_FIELD_CLOUD_FF_INVENTORY_EXPORT_PATH = "InventoryExportCloudFlatFilePath";
        public const string DT_FIELD_AS2_IMPORT_PATH = "ImportAS2FilePath";
        public const string DT_FIELD_AS2_EXPORT_PATH = "ExportAS2FilePath";

        #region "Scheduled Event Constants"

        //Table names
        public const string TABLENAME_SCHEDULEDEVENTS = "ScheduledEvents";
        /// <summary>
        /// These tables sit beside ScheduledEvents: one for each recurrence kind (daily, weekly,
        /// monthly), plus SchedulePartners and ScheduleConfiguration.
        /// </summary>
        public const string TABLENAME_SCHEDDAILY = "ScheduleDaily";
        public const string TABLENAME_SCHEDWEEKLY = "ScheduleWeekly";
        public const string TABLENAME_SCHEDMONTHLY = "ScheduleMonthly";
        public const string TABLENAME_SCHEDPARTNERS = "SchedulePartners";
        public const string TABLENAME_SCHEDCONFIG = "ScheduleConfiguration";

        //Field names
        public const string FIELDNAME_SCHEDULEDEVENTS_EVENTID = "EventId";
        /// <summary>
        /// The constant prefix, not the value, shows which table each column belongs to, since
        /// values such as Description or Interval are generic enough to reuse elsewhere.
        /// </summary>
        public const string FIELDNAME_SCHEDULEDEVENTS_EVENTTYPEID = "EventTypeId";
        public const string FIELDNAME_SCHEDULEDEVENTS_NAME = "EventName";
        public const string FIELDNAME_SCHEDULEDEVENTS_DESCRIPTION = "Description";
        public const string FIELDNAME_SCHEDULEDEVENTS_ISENABLED = "IsEnabled";
        public const string FIELDNAME_SCHEDULEDEVENTS_EMAILNOTIFICATION = "EmailNotification";
        /// <summary>
        /// Three per-outcome flags (error, warning and success) sit beside the general
        /// EmailNotification column rather than replacing it.
        /// </summary>
        public const string FIELDNAME_SCHEDULEDEVENTS_ERROR_EMAILNOTIFICATION = "ErrorEmailNotification";
        public const string FIELDNAME_SCHEDULEDEVENTS_WARNING_EMAILNOTIFICATION = "WarningEmailNotification";
        public const string FIELDNAME_SCHEDULEDEVENTS_SUCCESS_EMAILNOTIFICATION = "SuccessEmailNotification";
        public const string FIELDNAME_SCHEDULEDEVENTS_SENDTO = "SendTo";
        public const string FIELDNAME_SCHEDULEDEVENTS_STARTDATE = "StartDate";
        public const string FIELDNAME_SCHEDULEDEVENTS_ENDDATE = "EndDate";
        public const string FIELDNAME_SCHEDULEDEVENTS_NEXTRUNDATE = "NextRunDate";
        public const string FIELDNAME_SCHEDULEDEVENTS_LASTRUNDATE = "LastRunDate";
        public const string FIELDNAME_SCHEDULEDEVENTS_OCCURRENCES = "Occurrences";
        public const string FIELDNAME_SCHEDULEDEVENTS_OCCURRENCECOUNT = "OccurrenceCount";
        public const string FIELDNAME_SCHEDULEDEVENTS_FREQUENCYTYPE = "FrequencyType";
        public const string FIELDNAME_SCHEDULEDEVENTS_ENDTYPE = "EndType";
        public const string FIELDNAME_SCHEDULEDEVENTS_EVENTSETTINGS = "EventSettings";
        public const string FIELDNAME_SCHEDULEDEVENTS_CLOUDSCHEDULER = "CloudScheduler";

        /// <summary>
        /// Interval has the same value for the daily and weekly tables, and OptionsType for the
        /// daily and monthly ones, so the column name alone does not show which schedule table a
        /// value came from.
        /// </summary>
        public const string FIELDNAME_SCHEDDAILY_OPTIONSTYPE = "OptionsType";
        public const string FIELDNAME_SCHEDDAILY_INTERVAL = "Interval";
        public const string FIELDNAME_SCHEDDAILY_INTERVALTYPE = "IntervalType";

        public const string FIELDNAME_SCHEDWEEKLY_INTERVAL = "Interval";
        /// <summary>
        /// There is one column per weekday, starting with Sunday, each keyed by the plain English
        /// day name.
        /// </summary>
        public const string FIELDNAME_SCHEDWEEKLY_SUNDAY = "Sunday";
        public const string FIELDNAME_SCHEDWEEKLY_MONDAY = "Monday";
        public const string FIELDNAME_SCHEDWEEKLY_TUESDAY = "Tuesday";
        public const string FIELDNAME_SCHEDWEEKLY_WEDNESDAY = "Wednesday";
        public const string FIELDNAME_SCHEDWEEKLY_THURSDAY = "Thursday";
        public const string FIELDNAME_SCHEDWEEKLY_FRIDAY = "Friday";
        public const string FIELDNAME_SCHEDWEEKLY_SATURDAY = "Saturday";

        public const string FIELDNAME_SCHEDMONTHLY_OPTIONSTYPE = "OptionsType";
        /// <summary>
        /// The monthly table carries both the day and month interval columns and the week number
        /// and weekday columns, together with its own OptionsType.
        /// </summary>
        public const string FIELDNAME_SCHEDMONTHLY_DAYINTERVAL = "DayInterval";
        public const string FIELDNAME_SCHEDMONTHLY_MONTHINTERVAL = "MonthInterval";
        public const string FIELDNAME_SCHEDMONTHLY_WEEKNUMBER = "WeekNumber";
        public const string FIELDNAME_SCHEDMONTHLY_WEEKDAY = "WeekDay";

        public const string FIELDNAME_SCHEDCONFIG_SCHEDCOMPUTER = "SchedulerComputer";
        public const string FIELDNAME_SCHEDCONFIG_THISCOMPUTER = "ThisComputer";
        /// <summary>
        /// The value MakeThisComputerActive is longer than the constant name that refers to it.
        /// </summary>
        public const string FIELDNAME_SCHEDCONFIG_MAKEACTIVE = "MakeThisComputerActive";
        public const string FIELDNAME_SCHEDCONFIG_MININTERVAL = "MinimumInterval";
        public const string FIELDNAME_SCHEDCONFIG_DEACTIVATESCHEDULER = "DeactivateScheduler";

        #endregion

        //LookupField Constants
        public const string FLD_BSPLOOKUPFIELDS_EXTERNALVALUE = "ExternalValue";
        /// <summary>
        /// Holds the external and internal value columns of the lookup fields set, with
        /// BspLookupFieldsID as the third column name.
        /// </summary>
        public const string FLD_BSPLOOKUPFIELDS_INTERNALVALUE = "InternalValue";
        public const string FLD_BSPLOOKUPFIELDS_BSPLOOKUPFIELDSID = "BspLookupFieldsID";

        //Search Constants
        public const string TBL_TXNSEARCH = "TxnSearch";
        /// <summary>
        /// Names the tables of a transaction search result: the search itself, its folders and its
        /// transactions.
        /// </summary>
        public const string TBL_TXNSEARCHFOLDERS = "TxnSearchFolders";
        public const string TBL_TXNSEARCHTRANSACTIONS = "TxnSearchTransactions";

        //BspCompany constants
        public const string FLD_BSPCOMPANY_BSPCOMPANYID = "BspCompanyID";

        /// <summary>
        /// These SMTP columns share the FLD_SYSCONFIG_ prefix with the two SysIntAct columns
        /// further down, not with the BspCompany constant just above them.
        /// </summary>
        public const string FLD_SYSCONFIG_SMTPSERVER = "SMTPServer";
        public const string FLD_SYSCONFIG_SMTPPORT = "SMTPPort";
        public const string FLD_SYSCONFIG_SMTPFROMADDR = "SMTPFromAddress";

        //Purge Constants
        public const string TBL_PURGE_ACTIVITY = "Activity";
        /// <summary>
        /// FragInfo is grouped with the purge tables, although its constant name lacks the PURGE
        /// part.
        /// </summary>
        public const string TBL_PURGE_INTEGRATED_ACTIVITY = "IntegratedActivity";
        public const string TBL_PURGE_SESSION = "Session";
        public const string TBL_FRAGMENTATION_INFO = "FragInfo";

        //SysIntAct CheckControl
        public const string FLD_SYSCONFIG_SYSINTACTNUM = "SysIntActNum";
        public const string FLD_SYSCONFIG_SYSINTACTINTERVAL = "SysIntActInterval";

        //Itemized constants
        public const string FLD_ITEMCAT_ITEMFIELD = "ItemField";
        /// <summary>
        /// Item category column names cover the field, its description, its translation and the
        /// income, expense and cost-of-sales columns.
        /// </summary>
        public const string FLD_ITEMCAT_ITEMDESC = "ItemFieldDesc";
        public const string FLD_ITEMCAT_ITEMTRANSLATION = "ItemTranslation";
        public const string FLD_ITEMCAT_INCOME = "Income";
        public const string FLD_ITEMCAT_EXPENSE = "Expense";
        public const string FLD_ITEMCAT_COSTOFSALES = "CostOfSales";

        public const string FLD_ITEMCAT_FIELD_ID = "ItemFieldID";
        /// <summary>
        /// The value ends in an underscore, so it reads as a prefix to be joined with another part
        /// rather than a whole column name.
        /// </summary>
        public const string FLD_ITEMCAT_FIELD_PREFIX = "Field_";
        public const string FLD_ITEMCAT_XML = "ItemCatXML";

        #region Security

        /// <summary>
        /// Security columns hold a control name and a last-updated value.
        /// </summary>
        public const string FLD_CONTROL_NAME = "CtrlName";
        public const string FLD_LAST_UPDATED = "LastUpdated";

        #endregion

        /// <summary>
        /// These are column names only; the constants hold no credential values themselves.
        /// </summary>
        public const string FLD_NET_USERNAME = "NetworkUserName";
        public const string FLD_NET_PASSWORD = "NetworkPassword";

        /// <summary>
        /// Folder columns for a transaction: old, root and current folder identifiers.
        /// </summary>
        public const string FLD_TXN_OLDFOLDERID = "OldFolderID";
        public const string FLD_TXN_ROOTFOLDERID = "RootFolderID";
        public const string FLD_TXN_FOLDERID = "FolderID";

        public const string FLD_SHIPPING_TXN_DEFAULT = "ShippingTxnDefault";
        public const string FLD_SHIPPING_PARTNER_DEFAULT = "ShippingPartnerDefault";

        public const string DS_TABLENAME_IMPORT_BATCHING_DATA = "ImportBatchingData";

        public const string DS_FIELD_BATCHES_REMAINING = "BatchesRemaining";
        /// <summary>
        /// Has the same value as FLD_BSPCOMPANY_BSPCOMPANYID, so either constant reaches the same
        /// column.
        /// </summary>
        public const string DS_FIELD_BSP_COMPANY_ID = "BspCompanyID";

        public const string DS_TABLES_AVAILABLE_FOLDERS = "AvailableFolders";

        /// <summary>
        /// Columns of the AvailableFolders table named just above.
        /// </summary>
        public const string DS_AVAILABLEFOLDERS_COLUMN_FOLDERTYPEID = "FolderTypeID";
        public const string DS_AVAILABLEFOLDERS_COLUMN_FOLDERNAME = "FolderName";

    }
}
