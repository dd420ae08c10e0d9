/*
 * Defines the numbered operation codes a request can name, the groups those codes fall into, and
 * the element names of a request envelope, all nested in a class that cannot be instantiated. Each
 * SdkInterfaces value lies in a 256-wide block, and the block's first number matches an SdkGroup
 * value, so a code's group follows from its number. GetEnum turns text, either a member name or a
 * number, into an SdkInterfaces value. IsAsyncSdkInterface then sorts a value against a fixed list
 * of codes. The enums carry data-contract attributes, so DataContractSerializer writes them by
 * member name. Both methods are static and keep no state, so they need no call order.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common
{
    /// <summary>
    /// Holds only nested enums and static methods. Because of the private constructor below, no
    /// code outside this class can create an instance, so members are reached through the type
    /// name, for example EnumSdkServices.GetEnum("Login").
    /// </summary>
    public class EnumSdkServices
    {
        /// <summary>
        /// Default constructor. Prevent an instance of EnumSdkServices to be created.
        /// </summary>
        private EnumSdkServices()
        {
        }

        /// <summary>
        /// These numbers may be stored or sent to other code, so changing an existing name or
        /// number changes what that code reads. A new member needs an unused value inside its
        /// group's 256-wide block. It also needs an EnumMember attribute, because
        /// DataContractSerializer refuses to serialize a value of a DataContract enum that has no
        /// such attribute.
        /// </summary>
        [DataContract]
        public enum SdkInterfaces
        {
            /// <summary>
            /// -1 lies outside every group block. default(SdkInterfaces) and any field that was
            /// never set are 0, which is TxnGet, not Unknown, so code that needs a "not set" value
            /// must assign Unknown itself.
            /// </summary>
            [EnumMember]
            Unknown                             = -1,

            #region txn
            /// <summary>
            /// The transaction block covers 0 to 255, matching SdkGroup.Txn = 0. Its members use 0
            /// to 87, with gaps.
            /// </summary>
            [EnumMember]
            TxnGet                              = 0,
            [EnumMember]
            TxnSend                             = 1,
            [EnumMember]
            TxnImport                           = 2,
            [EnumMember]
            TxnExport                           = 3,
            [EnumMember]
            TxnTurnaround                       = 4,
            [EnumMember]
            TxnList                             = 5,
            [EnumMember]
            TxnLoad                             = 6,
            [EnumMember]
            TxnSave                             = 7,
            [EnumMember]
            TxnMove                             = 8,
            [EnumMember]
            TxnDelete                           = 9,
            [EnumMember]
            TxnValidate                         = 10,
            [EnumMember]
            TxnPrint                            = 11,
            [EnumMember]
            TxnPreview                          = 12,
            [EnumMember]
            TxnPrintLabel                       = 13,
            [EnumMember]
            TxnPrintEDI                         = 14,
            [EnumMember]
            TxnGetEPP                           = 15,
            [EnumMember]
            TxnGetBSP                           = 16,
            [EnumMember]
            TxnGetELP                           = 17,
            [EnumMember]
            TxnGetLTP                           = 18,
            [EnumMember]
            TxnRestore                          = 19,
            [EnumMember]
            TxnSaveDefaults                     = 20,
            [EnumMember]
            TxnViewEDI                          = 21,
            [EnumMember]
            TxnGetFormPlugInData                = 22,
            [EnumMember]
            TxnTemplateList                     = 23,
            [EnumMember]
            TxnLoadTemplate                     = 24,
            [EnumMember]
            TxnSaveTemplate                     = 25,
            [EnumMember]
            TxnPlugInListGet                    = 26,
            [EnumMember]
            TxnCreate                           = 27,
            [EnumMember]
            TxnCopy                             = 28,
            [EnumMember]
            TxnSearchGet                        = 29,
            [EnumMember]
            TxnSearchSave                       = 30,
            [EnumMember]
            TxnGetReportPlugInData              = 31,
            [EnumMember]
            TxnFolderNew                        = 32,
            [EnumMember]
            TxnFolderDelete                     = 33,
            [EnumMember]
            TxnFolderRename                     = 34,
            [EnumMember]
            TxnArchive                          = 35,
            [EnumMember]
            TxnRestoreArchive                   = 36,
            [EnumMember]
            TxnDeleteArchives                   = 37,
            [EnumMember]
            TxnGetShippingContainerCode         = 38,
            [EnumMember]
            TxnGetLabelPlugInData               = 39,
            [EnumMember]
            TxnFoldersGet                       = 40,
            [EnumMember]
            TxnPartnersGet                      = 41,
            [EnumMember]
            TxnCompanysGet                      = 42,
            [EnumMember]
            TxnResendAcknowledgment             = 43,
            [EnumMember]
            TxnGetCounterValue                  = 44,
            [EnumMember]
            TxnMarkRead                         = 45,
            [EnumMember]
            TxnMarkUnread                       = 46,
            [EnumMember]
            TxnFrameworkList                    = 47,
            [EnumMember]
            TxnFrameworkSearchsGet              = 48,
            [EnumMember]
            TxnFrameworkSearchsSave             = 49,
            [EnumMember]
            TxnFrameworkImport                  = 50,
            [EnumMember]
            TxnMarkProcessed                    = 51,
            [EnumMember]
            TxnMarkUnprocessed                  = 52,
            [EnumMember]
            TxnCompanyListGet                   = 53,
            [EnumMember]
            TxnExportStatusUpdate               = 54,
            [EnumMember]
            TxnGetFrameworkKeys                 = 55,
            [EnumMember]
            TxnGetEdiPartners                   = 56,
            [EnumMember]
            TxnCloseDetails                     = 57,
            [EnumMember]
            TxnMoveSearchGet                    = 58,
            [EnumMember]
            TxnCopySearchGet                    = 59,
            [EnumMember]
            TxnRestoreSearchGet                 = 60,
            [EnumMember]
            TxnDeleteSearchGet                  = 61,
            [EnumMember]
            TxnShippingExport                   = 62,
            [EnumMember]
            TxnShippingImport                   = 63,
            [EnumMember]
            TxnShippingExportStatusUpdate       = 64,
            [EnumMember]
            TxnPrintPackingList                 = 65,
            [EnumMember]
            TxnReportListGet                    = 66,
            [EnumMember]
            TxnReportPlugInGet                  = 67,
            /// <summary>
            /// These two names lack the Txn prefix, but their values 68 and 69 lie in the 0 to 255
            /// block. The group comes from the value, not the name.
            /// </summary>
            [EnumMember]
            GetTxnListToExport                  = 68,
            [EnumMember]
            GetNextDocumentNumber               = 69,
            [EnumMember]
            TxnUpgrade                          = 70,
            [EnumMember]
            EventAndTxnLock                     = 71,
            [EnumMember]
            TxnFlatFileMonitorList              = 72,
            [EnumMember]
            TxnFrameworkImportAsync             = 73,
            [EnumMember]
            TxnExportTransactionList            = 74,
            [EnumMember]
            TxnExportRawEDI                     = 75,
            [EnumMember]
            TxnFulfillmentExport                = 76,
            [EnumMember]
            TxnPackAndShipImport                = 77,
            [EnumMember]
            TxnGetPackAndShipDocument           = 78,
            [EnumMember]
            TxnTurnaroundSend                   = 79,
            /// <summary>
            /// Values 80 to 82 belong to no member. GetEnum("81") still succeeds and returns a
            /// value that matches no member and no case in IsAsyncSdkInterface.
            /// </summary>
            [EnumMember]
            TxnSendAcknowledgements             = 83,
            [EnumMember]
            TxnMarkStatFulfillment              = 84,
            [EnumMember]
            TxnGetCompressedData                = 85,
            [EnumMember]
            TxnSaveCompressedData               = 86,
            /// <summary>
            /// 87 is the highest value in use in the transaction block, and IsAsyncSdkInterface
            /// reports this member as asynchronous.
            /// </summary>
            [EnumMember]
            TxnP2PTurnaround                    = 87,
            #endregion
            #region user security
            /// <summary>
            /// The user security block starts at 256, matching SdkGroup.User, and its members use
            /// 256 to 265.
            /// </summary>
            [EnumMember]
            GetUserList                         = 256,
            [EnumMember]
            AddUser                             = 257,
            [EnumMember]
            AddUserGetList                      = 258,
            [EnumMember]
            UpdateUser                          = 259,
            [EnumMember]
            UpdateUserGetList                   = 260,
            [EnumMember]
            DeleteUser                          = 261,
            [EnumMember]
            DeleteUserGetList                   = 262,
            [EnumMember]
            Login                               = 263,
            [EnumMember]
            Logout                              = 264,
            [EnumMember]
            GetPermissionsList                  = 265,
            #endregion
            #region Setup
            /// <summary>
            /// The Setup block starts at 512, matching SdkGroup.Setup, and runs to 611 with 600
            /// unused. It also holds members without the Setup prefix, such as ItemCatalogGet and
            /// TxnPluginForExampleGet, which belong to Setup because of their values.
            /// </summary>
            [EnumMember]
            SetupTxnGet                         = 512,
            [EnumMember]
            SetupTxnUpdate                      = 513,
            [EnumMember]
            SetupTxnUpdateGet                   = 514,
            [EnumMember]
            SetupItemCatalogGet                 = 515,
            [EnumMember]
            SetupItemCatalogSave                = 516,
            [EnumMember]
            SetupBspGet                         = 517,
            [EnumMember]
            SetupBspSave                        = 518,
            [EnumMember]
            SetupBspCompanyGet                  = 519,
            [EnumMember]
            SetupBspCompanySave                 = 520,
            [EnumMember]
            SetupBspCompanySaveGet              = 521,
            [EnumMember]
            SetupBspCompanyEdiGet               = 522,
            [EnumMember]
            SetupBspCompanyEdiSave              = 523,
            [EnumMember]
            SetupPartnerLabelsGet               = 524,
            [EnumMember]
            SetupPartnerLabelsSave              = 525,
            [EnumMember]
            SetupPartnersAddressGetList         = 526,
            [EnumMember]
            SetupPartnersAddressSaveGet         = 527,
            [EnumMember]
            SetupPartnersAddressUpdate          = 528,
            [EnumMember]
            SetupPartnersAddressUpdateGet       = 529,
            [EnumMember]
            SetupPartnersAddressAdd             = 530,
            [EnumMember]
            SetupPartnersAddressAddGetList      = 531,
            [EnumMember]
            SetupPartnersAddressDelete          = 532,
            [EnumMember]
            SetupPartnersAddressDeleteGetList   = 533,
            [EnumMember]
            SetupPartnerGet                     = 534,
            [EnumMember]
            SetupPartnerSave                    = 535,
            [EnumMember]
            SetupPartnerGLAcctGet               = 536,
            [EnumMember]
            SetupPartnerGLAcctUpdateGet         = 537,
            [EnumMember]
            SetupEDIPartnersGet                 = 538,
            [EnumMember]
            SetupEDIPartnersSave                = 539,
            [EnumMember]
            SetupPartnerLookupsGet              = 540,
            [EnumMember]
            SetupPartnerLookupsSave             = 541,
            [EnumMember]
            ItemCatalogFrameworkGet             = 542,
            [EnumMember]
            PartnerAddressListFrameworkGet      = 543,
            [EnumMember]
            PartnerNameListFrameworkGet         = 544,
            [EnumMember]
            BspCompanyGet                       = 545,
            [EnumMember]
            BspCompanySave                      = 546,
            [EnumMember]
            EDIPartnersGet                      = 547,
            [EnumMember]
            ItemCatalogGet                      = 548,
            [EnumMember]
            PartnerFrameworkPlugInsGet          = 549,
            [EnumMember]
            ItemFrameworkPlugInsGet             = 550,
            [EnumMember]
            AddressFrameworkPlugInsGet          = 551,
            [EnumMember]
            SetupPartnerFrameworkConfigGet      = 552,
            [EnumMember]
            SetupPartnerFrameworkConfigSave     = 553,
            [EnumMember]
            SetupBspCompanyTestConnection       = 554,
            [EnumMember]
            SetupBspCompanyDelete               = 555,
            [EnumMember]
            SetupBspCompanyMove                 = 556,
            [EnumMember]
            SetupPartnerLookupsClear             = 557,
            [EnumMember]
            SetupPartnerLookupsImport             = 558,
            [EnumMember]
            SetupPartnerLookupsExport             = 559,
            [EnumMember]
            SetupBspCompanyLookupsClear          = 560,
            [EnumMember]
            SetupBspCompanyLookupsImport         = 561,
            [EnumMember]
            SetupBspCompanyLookupsExport         = 562,
            [EnumMember]
            SetupBspCompanyLookupsGet            = 563,
            [EnumMember]
            SetupBspCompanyLookupsSave           = 564,
            [EnumMember]
            SetupItemCatalogClear               = 565,
            [EnumMember]
            SetupItemCatalogImport              = 566,
            [EnumMember]
            SetupItemCatalogExport              = 567,
            [EnumMember]
            SetupPartnersAddressClear           = 568,
            [EnumMember]
            SetupPartnersAddressImport          = 569,
            [EnumMember]
            SetupPartnersAddressExport          = 570,
            [EnumMember]
            SetupBspCompanyGLAccountsClear      = 571,
            [EnumMember]
            SetupBspCompanyGLAccountsImport     = 572,
            [EnumMember]
            SetupBspCompanyGLAccountsExport     = 573,
            [EnumMember]
            SetupBspCompanyGLAccountsGet        = 574,
            [EnumMember]
            SetupBspCompanyGLAccountsSave       = 575,
            [EnumMember]
            SetupEDIPartnersExport              = 576,
            [EnumMember]
            SetupEDIPartnersImport              = 577,
            [EnumMember]
            SetupEDIPartnersClear               = 578,
            #region Wizard
            [EnumMember]
            SetupWizardDefinitionsGet           = 579,
            [EnumMember]
            SetupWizardStepsGet                 = 580,
            [EnumMember]
            SetupWizardProgressGet              = 581,
            [EnumMember]
            SetupWizardProgressSet              = 582,
            #endregion
            [EnumMember]
            SetupPartnerDefaultValueCopy        = 583,
            [EnumMember]
            SetupPartnerFrameworkSettingsCopy   = 584,
            [EnumMember]
            SetupWizardStepsGetAll              = 585,
            [EnumMember]
            SetupWizardAdminTutorialGet         = 586,
            [EnumMember]
            SetupWizardAdminTutorialSave        = 587,
            [EnumMember]
            SetupWizardAdminPartnersGet         = 588,
            [EnumMember]
            SetupWizardAdminTransactionsGet     = 589,
            [EnumMember]
            SetupWizardAdminTransactionsSave    = 590,
            [EnumMember]
            SetupWizardAdminTxnLoadTemplate     = 591,
            [EnumMember]
            SetupWizardAdminTxnSaveTemplate     = 592,
            [EnumMember]
            SetupWizardAdminPartnerNotesGet     = 593,
            [EnumMember]
            SetupWizardAdminPartnerNotesSave    = 594,
            [EnumMember]
            SetupWizardAdminPartnerAttachmentsGet    = 595,
            [EnumMember]
            SetupWizardAdminPartnerAttachmentsSave    = 596,
            [EnumMember]
            SetupWizardAdminPartnerAttachmentsDelete    = 597,
            [EnumMember]
            SetupWizardAdminPartnerAttachmentsDownload    =  598,

            [EnumMember]
            SetupWizardCompanyTutorialGet        = 599 ,  

            /// <summary>
            /// No member uses 600, so the values jump from 599 straight to 601.
            /// </summary>
            [EnumMember]
            SetupWizardBSPAssemblyNameGet       = 601,
            [EnumMember]
            SetupWizardCompanySetupProgressGet  = 602,
            [EnumMember]
            SetupWizardPartnerProgressToExport  = 603,
            [EnumMember]
            SetupWizardReadinessChecklistGet    = 604,
            [EnumMember]
            SetupWizardReadinessChecklistSave   = 605,
            /// <summary>
            /// This member has a Txn prefix, but 606 lies in the Setup block. IsAsyncSdkInterface
            /// does not list it, so it returns false for it.
            /// </summary>
            [EnumMember]
            TxnPluginForExampleGet              = 606,
            [EnumMember]
            SetupPartnerLookupsRequiredComplete = 607,
            [EnumMember]
            SetupTxnExportP2PAutoHdr              = 608,
            [EnumMember]
            SetupTxnImportP2PAutoHdr              = 609,
            [EnumMember]
            SetupTxnExportP2PAutoDtl              = 610,
            [EnumMember]
            SetupTxnImportP2PAutoDtl              = 611,
            #endregion

            #region SysAdmin
            /// <summary>
            /// The administration block starts at 768, matching SdkGroup.Admin, and covers 768 to
            /// 794. No member uses 778.
            /// </summary>
            [EnumMember]
            SysConfigGet                        = 768,
            [EnumMember]
            SysConfigUpdate                     = 769,
            [EnumMember]
            GetSchedulerData                    = 770,
            [EnumMember]
            UpdateScheduler                     = 771,
            [EnumMember]
            UpdateSchedulerGetData              = 772,
            [EnumMember]
            AddScheduler                        = 773,
            [EnumMember]
            AddSchedulerGetData                 = 774,
            [EnumMember]
            DeleteScheduler                     = 775,
            [EnumMember]
            DeleteSchedulerGetData              = 776,
            [EnumMember]
            DatabaseAdminGet                    = 777,
            [EnumMember]
            DatabaseAdminBackup                 = 779,
            [EnumMember]
            DatabaseAdminRestore                = 780,
            [EnumMember]
            DatabaseAdminPurgeSysAct            = 781,
            [EnumMember]
            DatabaseAdminPurgeSession           = 782,
            [EnumMember]
            DatabaseAdminPurgeIntSysAct         = 783,
                [EnumMember]
            DatabaseAdminDatabaseCleanup        = 784,
            [EnumMember]
            SetSchedulerComputer               = 785,
            [EnumMember]
            FinalizedScheduledEvent             = 786,
            [EnumMember]
            GetCloudSchedulerData               = 787,
            [EnumMember]
            UpdateCloudSchedulerGetData         = 788,
            [EnumMember]
            UpdateCloudScheduler                = 789,
            [EnumMember]
            DeleteCloudScheduler                = 790,
            [EnumMember]
            DeleteCloudSchedulerGetData         = 791,
            [EnumMember]
            AddCloudScheduler                   = 792,
            [EnumMember]
            AddCloudSchedulerGetData            = 793,
            [EnumMember]
            FinalizeCloudScheduledEvent         = 794,
            #endregion

            #region Log
            /// <summary>
            /// This block starts at 1280, which is the value of SdkGroup.Utils; no group is named
            /// Log. Together with the five members at the end of the enum, it covers 1280 to 1301
            /// without gaps.
            /// </summary>
            [EnumMember]
            Log                                 = 1280,
            [EnumMember]
            SystemActivityGet                   = 1281,
            [EnumMember]
            SystemIntActivitySearchGet          = 1282,
            [EnumMember]
            SystemIntActivityGet                = 1283,
            [EnumMember]
            SystemIntActivitySearch             = 1284,
            [EnumMember]
            SystemIntActivitySearchSave         = 1285,
            [EnumMember]
            SystemIntActFolderRename            = 1286,
            [EnumMember]
            SystemIntActDelete                  = 1287,
            [EnumMember]
            SystemIntActGetDetails              = 1288,
            [EnumMember]
            SessionDataRefresh                  = 1289,
            [EnumMember]
            SessionDataAdd                      = 1290,
            [EnumMember]
            SessionDataDelete                   = 1291,
            [EnumMember]
            SessionDeleteLocks                  = 1292,
            [EnumMember]
            SendEmail                           = 1293,
            #region asyn events

            // For cloud integration manager log
            [EnumMember]
            SysCloudIntgrationLogGet            = 1294,
            /// <summary>
            /// Despite their names, neither AsyncEventsGet nor AsyncEventsCancel is in
            /// IsAsyncSdkInterface's list, so that method returns false for both.
            /// </summary>
            [EnumMember]
            AsyncEventsGet                      = 1295,
            [EnumMember]
            AsyncEventsCancel                   = 1296,
            
            #endregion
            #endregion

            #region Reporting
            /// <summary>
            /// The reporting block starts at 1536, matching SdkGroup.Reporting, and its members use
            /// 1536 to 1545.
            /// </summary>
            [EnumMember]
            ReportSearchGet                     = 1536,
            [EnumMember]
            ReportSearchSet                     = 1537,
            [EnumMember]
            ReportSearchDelete                  = 1538,
            [EnumMember]
            ReportSearchRename                  = 1539,
            [EnumMember]
            ReportSearchMove                    = 1540,
            [EnumMember]
            ReportSearchNew                     = 1541,
            [EnumMember]
            ReportSearchQuery                   = 1542,
            [EnumMember]
            HistorySingleTxnQuery                   = 1543,
            [EnumMember]
            HistoryMultiTxnQuery                   = 1544,
            [EnumMember]
            HistoryMultipleReportingHeaders         = 1545,

            #endregion
            #region Labeling
            /// <summary>
            /// The labeling block starts at 1792, matching SdkGroup.Labeling. LabelPrint is the
            /// only member outside the transaction block that IsAsyncSdkInterface returns true for.
            /// </summary>
            [EnumMember]
            LabelList                            = 1792,
            [EnumMember]
            LabelPrint                           = 1793,
			#endregion

            /// <summary>
            /// These five members sit after the Labeling region in the source, but their values
            /// 1297 to 1301 lie in the 1280 block. They continue the numbering after
            /// AsyncEventsCancel (1296). Source order has no effect on explicitly numbered values,
            /// so read a member's group from its number, not from where it is written.
            /// </summary>
            [EnumMember]
            SysCloudIntgrationLogExport=1301,
            [EnumMember]
            SystemActivityClear=1297,
            [EnumMember]
            SystemActivityExport=1298,
            [EnumMember]
            SystemIntActivityClear=1299,
            [EnumMember]
            SystemIntActivityExport=1300

        }

        /// <summary>
        /// Each value is the first number of a 256-wide block of SdkInterfaces codes. As plain
        /// arithmetic, a bitwise AND of a code with AllGroups gives the start of the code's block.
        /// For example, 1297 &amp; 65280 = 1280, which is Utils, and 611 &amp; 65280 = 512, which
        /// is Setup.
        /// </summary>
        [DataContract]
        public enum SdkGroup
        {
            [EnumMember]
            Txn                 = 0,
            [EnumMember]
            User                = 256,
            [EnumMember]
            Setup               = 512,
            [EnumMember]
            Admin               = 768,
            /// <summary>
            /// No SdkInterfaces member uses the 1024 to 1279 block.
            /// </summary>
            [EnumMember]
            TradingPartner      = 1024,
            [EnumMember]
            Utils               = 1280,
            [EnumMember]
            Reporting           = 1536,
            [EnumMember]
            Labeling            = 1792,
            /// <summary>
            /// 65280 is hexadecimal FF00, so bits 8 to 15 are set and the low byte is clear.
            /// Unknown (-1) has every bit set, so -1 &amp; 65280 gives 65280 itself. Under that
            /// arithmetic, Unknown maps to AllGroups rather than to one of the block values.
            /// </summary>
            [EnumMember]
            AllGroups           = 65280
        }

        /// <summary>
        /// Element names of the request envelope: Interchange/ApplicationData/&lt;SdkInterfaces&gt;.
        /// The names are used through ToString().
        /// </summary>
        [DataContract]
        public enum SdkApplicationData
        {
            /// <summary>
            /// No values are written here, so they come from declaration order: Interchange is 0
            /// and ApplicationData is 1. Inserting a member above these two would shift their
            /// numbers, but the names returned by ToString() would stay the same.
            /// </summary>
            [EnumMember]
            Interchange,
            [EnumMember]
            ApplicationData
        }

        /// <summary>
        /// To retrieve an EnumSdkServices from his string representation
        /// </summary>
        /// <param name="strRep">String representation of EnumSdkServices</param>
        /// <returns>EnumSdkService</returns>
        public static SdkInterfaces GetEnum(string strRep)
        {
            // Enum.Parse is called with ignoreCase set to true, so "txnsend" and "TXNSEND" both
            // return TxnSend (1), and surrounding spaces are trimmed. A numeric string is also
            // accepted. "263" returns Login, and a number that names no member, such as "600",
            // returns that number cast to SdkInterfaces rather than failing. Comma-separated names
            // are combined with bitwise OR, so "TxnSend, TxnImport" gives 1 | 2 = 3, which is
            // TxnExport. A null argument throws ArgumentNullException, and an empty string or
            // unknown name throws ArgumentException.
            return (SdkInterfaces)Enum.Parse(typeof(SdkInterfaces), strRep, true);
        }

        /// <summary>
        /// Returns true for exactly the thirteen interfaces listed in the switch and false for
        /// every other value. The switch is the only source of the answer, so a new interface is
        /// reported as asynchronous only once it gets a case label there.
        /// </summary>
        public static bool IsAsyncSdkInterface(SdkInterfaces sdkInterface)
        {
            // retVal starts as false, so any value not matched by a case returns false. That
            // covers Unknown, values that name no member such as 81, and every interface outside
            // the transaction block except LabelPrint.
            bool retVal = false;
            switch (sdkInterface)
            {
                // The stacked case labels share the one assignment below. C# lets control pass
                // from one label to the next only when the labels have no statements between them,
                // as here. TxnFrameworkImportAsync (73) and TxnTurnaroundSend (79) are not listed,
                // so the method returns false for them.
                case SdkInterfaces.TxnSend:                   
                case SdkInterfaces.TxnImport:
                case SdkInterfaces.TxnExport:
                case SdkInterfaces.TxnTurnaround:
                case SdkInterfaces.TxnPreview:
                case SdkInterfaces.TxnPrintLabel:
                case SdkInterfaces.TxnFrameworkImport:
                case SdkInterfaces.TxnShippingExport:
                case SdkInterfaces.TxnShippingImport:
                case SdkInterfaces.TxnPrintPackingList:
                case SdkInterfaces.TxnUpgrade:
                case SdkInterfaces.TxnP2PTurnaround:
                // LabelPrint (1793) is the one case outside the transaction block.
                case SdkInterfaces.LabelPrint:
                    retVal = true;
                    break;                
            }

            return retVal;  
        }

    }
}
