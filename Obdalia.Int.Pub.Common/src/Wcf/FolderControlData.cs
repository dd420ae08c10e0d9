using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Obdalia.Int.Pub.Common.Wcf
{
    /// <summary>
    /// Top-level folder trees, one list for each kind of tree. Each list starts empty.
    /// </summary>
    [ServiceKnownType(typeof(TxnFolderControlData))]
    [ServiceKnownType(typeof(RptFolderControlData))]
    [ServiceKnownType(typeof(BspFolderControlData))]
    [ServiceKnownType(typeof(TradingPartnersFolderControlData))]
    [ServiceKnownType(typeof(SystemActivityFolderControlData))]
    [DataContract]
    public class FolderControlData
    {
        /// <summary>
        /// Holds a list of folder data. This folders will appear as direct childs
        /// of the Transaction/BSP Set-up Folder.
        /// </summary>
        [DataMember]
        public List<TxnFolderControlData> TxnFolderData { get; set; }

        [DataMember]
        public List<RptFolderControlData> RptFolderData { get; set; }

        [DataMember]
        public List<BspFolderControlData> BspSetupFolderData { get; set; }

        [DataMember]
        public List<TradingPartnersFolderControlData> TradingPartnerSetupFolderData { get; set; }

        [DataMember]
        public List<SystemActivityFolderControlData> SystemActivityFolderData { get; set; }

        /// <summary>
        /// Constructor of the FolderControlData Class (Default constructor)
        /// </summary>
        public FolderControlData()
        {
            TxnFolderData = new List<TxnFolderControlData>();
            RptFolderData = new List<RptFolderControlData>();

            BspSetupFolderData = new List<BspFolderControlData>();
            TradingPartnerSetupFolderData = new List<TradingPartnersFolderControlData>();
            SystemActivityFolderData = new List<SystemActivityFolderControlData>();
        }
    }

    /// <summary>
    /// Holds the company grid settings. The list starts empty.
    /// </summary>
    [ServiceKnownType(typeof(CompanyGridControlData))]
    [DataContract]
    public class CompanyControlData
    {
        [DataMember]
        public List<CompanyGridControlData> CompanyGridData { get; set; }

        public CompanyControlData()
        {
            this.CompanyGridData = new List<CompanyGridControlData>();
        }
    }

    [ServiceKnownType(typeof(EnumPublic.FolderType))]
    [DataContract]
    public class TxnFolderControlData
    {
        /// <summary>
        /// Holds the Folder ID in the database.
        /// </summary>
        [DataMember]
        public int FolderID { get; set; }
        /// <summary>
        /// Holds the Folder Name in the database.
        /// </summary>
        [DataMember]
        public string FolderName { get; set; }
        /// <summary>
        /// Holds the ParentID in the database. -1 If None.
        /// </summary>
        [DataMember]
        public int ParentID { get; set; }

        /// <summary>
        /// Stored as an int so that undefined numbers can be normalised. -1 is the starting value.
        /// </summary>
        private int _iImportProcessingMode = -1;

        [DataMember]
        public EnumPublic.ImportProcessingMode ImportProcessingMode
        {
            get
            {
                EnumPublic.ImportProcessingMode _tmpENUM;
                // A stored number that TryParse cannot read comes back as Undefined. TryParse
                // accepts any numeric string, so a number with no named member can still be
                // returned as it is.
                if (!Enum.TryParse(this._iImportProcessingMode.ToString(), out _tmpENUM)) { _tmpENUM = EnumPublic.ImportProcessingMode.Undefined; }
                return _tmpENUM;
            }
            set
            {
                EnumPublic.ImportProcessingMode _tmpENUM;
                if (!Enum.TryParse(value.ToString(), out _tmpENUM)) { _tmpENUM = EnumPublic.ImportProcessingMode.Undefined; }
                this._iImportProcessingMode = (int)_tmpENUM;
            }
        }

        /// <summary>
        /// This property has a setter only, used to load a nullable int column. Null becomes
        /// Undefined, and a value TryParse cannot read becomes TransactionImport, not Undefined.
        /// </summary>
        public int? IntImportProcessingMode
        {
            set
            {
                EnumPublic.ImportProcessingMode _tmpENUM;
                if (value != null)
                {
                    if (!Enum.TryParse(value.ToString(), out _tmpENUM)) { _tmpENUM = EnumPublic.ImportProcessingMode.TransactionImport; }
                }
                else
                {
                    _tmpENUM = EnumPublic.ImportProcessingMode.Undefined;
                }
                this._iImportProcessingMode = (int)_tmpENUM;
            }
        }
        [DataMember]
        public EnumPublic.FolderType FolderTypeID { get; set; }
        /// <summary>
        /// The int view of FolderTypeID. The cast does not check, so any int is stored even if
        /// FolderType has no member for it.
        /// </summary>
        public int FolderTypeIDAsInt
        {
            get { return (int)FolderTypeID; }
            set { this.FolderTypeID = (EnumPublic.FolderType)value; }
        }
        /// <summary>
        /// ChildFolders is left null when a folder is built, so readers must treat null as "no
        /// children".
        /// </summary>
        [DataMember]
        public int? CustProfileID { get; set; }

        [DataMember]
        public int? SearchID { get; set; }

        

        /// <summary>
        /// Holds the list of child folders if any.
        /// </summary>
        [DataMember]
        public List<TxnFolderControlData> ChildFolders { get; set; }
    }

    [ServiceKnownType(typeof(EnumPublic.FolderType))]
    [DataContract]
    public class CompanyGridControlData
    {
        [DataMember]
        public int BspCompanyGridSettingsID { get; set; }

        [DataMember]
        public int BspCompanyID { get; set; }

        [DataMember]
        public string GridName { get; set; }

        [DataMember]
        public int GridPageSize { get; set; }
    }

    /// <summary>
    /// A report folder node. It has the same shape as the transaction folder, but its type comes
    /// from ReportFolderType.
    /// </summary>
    [ServiceKnownType(typeof(EnumPublic.FolderType))]
    [DataContract]
    public class RptFolderControlData
    {
        /// <summary>
        /// Holds the Folder ID in the database.
        /// </summary>
        [DataMember]
        public int FolderID { get; set; }
        /// <summary>
        /// Holds the Folder Name in the database.
        /// </summary>
        [DataMember]
        public string FolderName { get; set; }
        /// <summary>
        /// Holds the ParentID in the database. -1 If None.
        /// </summary>
        [DataMember]
        public int ParentID { get; set; }

        [DataMember]
        public EnumPublic.ReportFolderType FolderTypeID { get; set; }
        /// <summary>
        /// The cast does not check, so any int is stored.
        /// </summary>
        public int FolderTypeIDAsInt
        {
            get { return (int)FolderTypeID; }
            set { this.FolderTypeID = (EnumPublic.ReportFolderType)value; }
        }
        [DataMember]
        public int? CustProfileID { get; set; }

        [DataMember]
        public int? SearchID { get; set; }

        /// <summary>
        /// Holds the list of child folders if any.
        /// </summary>
        [DataMember]
        public List<RptFolderControlData> ChildFolders { get; set; }
    }

    /// <summary>
    /// One BSP plugin holding its company folders. CompanyFolders can be null.
    /// </summary>
    [ServiceKnownType(typeof(CompanyFolderControlData))]
    [DataContract]
    public class BspFolderControlData
    {
        /// <summary>
        /// Holds the BSP Plugin ID in the database.
        /// </summary>
        [DataMember]
        public int BspPluginID { get; set; }
        /// <summary>
        /// Holds the BSP Name in the database.
        /// </summary>
        [DataMember]
        public string BspName { get; set; }

        [DataMember]
        public bool Integrated { get; set; }


        /// <summary>
        /// Holds the list of Company folders of each BSP if any.
        /// </summary>
        [DataMember]
        public List<CompanyFolderControlData> CompanyFolders { get; set; }
    }

    /// <summary>
    /// One company under a BSP plugin. The int format fields are separate counts or flags for each
    /// transport, each sent as its own member.
    /// </summary>
    [ServiceKnownType(typeof(EdiFolderControlData))]
    [DataContract]
    public class CompanyFolderControlData
    {
        /// <summary>
        /// Holds the BSP Company ID in the database.
        /// </summary>
        [DataMember]
        public int BspCompanyID { get; set; }
        /// <summary>
        /// Holds the Company Name in the database.
        /// </summary>
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// Holds the Company  ID  in the database.
        /// </summary>
        [DataMember]
        public string CompanyID { get; set; }

        /// <summary>
        /// Holds the BSP Plugin ID in the database.
        /// </summary>
        [DataMember]
        public int BspPluginID { get; set; }
        
        /// <summary>
        /// Holds the flat file formats.
        /// </summary>
        [DataMember]
        public int FlatFileFormats { get; set; }

        /// <summary>
        /// Holds the Integration framework formats.
        /// </summary>
        [DataMember]
        public int FrameworkFormats { get; set; }

        /// <summary>
        /// Holds the Integration framework export formats.
        /// </summary>
        [DataMember]
        public int ExportFrameworkFormats { get; set; }

        /// <summary>
        /// Holds the Integration framework import formats.
        /// </summary>
        [DataMember]
        public int ImportFrameworkFormats { get; set; }

        /// <summary>
        /// Holds the cloud flat file formats.
        /// </summary>
        [DataMember]
        public int CloudFlatFileFormats { get; set; }

        /// <summary>
        /// Holds the cloud Integration framework formats.
        /// </summary>
        [DataMember]
        public int CloudFrameworkFormats { get; set; }

        /// <summary>
        /// Holds the cloud Integration framework export formats.
        /// </summary>
        [DataMember]
        public int ExportCloudFrameworkFormats { get; set; }

        /// <summary>
        /// Holds the cloud Integration framework import formats.
        /// </summary>
        [DataMember]
        public int ImportCloudFrameworkFormats { get; set; }

        /// <summary>
        /// Holds the cloud API formats.
        /// </summary>
        [DataMember]
        public int CloudFormats { get; set; }

        /// <summary>
        /// Holds the REST API formats.
        /// </summary>
        [DataMember]
        public int RestApiFormats { get; set; }

        /// <summary>
        /// Holds the Integration/AS2 formats.
        /// </summary>
        [DataMember]
        public int IntegrationAS2Formats { get; set; }

        /// <summary>
        /// Holds the list of EDI folders of each Company if any.
        /// </summary>
        [DataMember]
        public List<EdiFolderControlData> EdiFolders { get; set; }
    }


    /// <summary>
    /// One EDI identity of a company. PartnerFolders can be null.
    /// </summary>
    [ServiceKnownType(typeof(TradingPartnersFolderControlData))]
    [DataContract]
    public class EdiFolderControlData
    {
        /// <summary>
        /// Holds the Edi ID in the database.
        /// </summary>
        [DataMember]
        public int CustEdiID { get; set; }
        /// <summary>
        /// Holds the EDI qualifier + Value in the database.
        /// </summary>
        [DataMember]
        public string EdiQualifier { get; set; }
        /// <summary>
        /// Holds the Supplier or Corporation alias  in the database.
        /// </summary>
        [DataMember]
        public string EdiAlias { get; set; }

        /// <summary>
        /// Holds the BSP Company ID in the database.
        /// </summary>
        [DataMember]
        public int BspCompanyID { get; set; }


        /// <summary>
        /// Holds the list of Trading Partner Setup folders of each Edi if any.
        /// </summary>
        [DataMember]
        public List<TradingPartnersFolderControlData> PartnerFolders { get; set; }
    }
}
