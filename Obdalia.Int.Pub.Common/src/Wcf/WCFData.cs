/*
 * Plain WCF data contracts that services and clients exchange: partner and activity folder data,
 * permissions, localization requests and results, customer profiles with their feature sets,
 * user-control and menu data, configuration, status messages, session state and control dates.
 * Only members marked DataMember go over the wire; the rest stay on the side that set them and
 * arrive as their defaults after deserialization. SessionData.Clone is the one method with real
 * logic, and the last class is a plain EventArgs carrier for an async request result that is never
 * serialized.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using Obdalia.Int.Pub.Common;
using Obdalia.Int.Pub.Common.DataObjects;
using Obdalia.Int.Pub.Common.DataObjects.dsoAddressSync;


namespace Obdalia.Int.Pub.Common.Wcf
{
    #region TradingPartnersFolderControlData
    /// <summary>
    /// Numeric fields default to 0 and string fields to null when the sender leaves them unset, so
    /// a zero count cannot be told apart from a missing one.
    /// </summary>
    [DataContract]
    public class TradingPartnersFolderControlData
    {
        [DataMember]
        public int PartnerConfigID { get; set; }

        [DataMember]
        public string PartnerName { get; set; }

        [DataMember]
        public int PartnerID { get; set; }

        [DataMember]
        public int CustEdiID { get; set; }

        [DataMember]
        public int FrameworkConfigCount { get; set; }

        [DataMember]
        public int FlatFileFormats { get; set; }

        [DataMember]
        public int FrameworkFormats { get; set; }

        [DataMember]
        public int CloudFlatFileFormats { get; set; }

        [DataMember]
        public int CloudFrameworkFormats { get; set; }

        [DataMember]
        public int CloudFormats { get; set; }
        [DataMember]
        public int RestApiFormats { get; set; }
        [DataMember]
        public int IntegrationAS2Formats { get; set; }

        [DataMember]
        public string EdiAlias { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string TradingPartnerNameAlias { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }
    #endregion TradingPartnersFolderControlData

    #region SystemActivityFolderControlData
    /// <summary>
    /// Forms a tree through ChildFolders, and ParentID holds the parent's folder ID. The
    /// ServiceKnownType on the class itself lets the serializer handle the nested list of the same
    /// type.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(SystemActivityFolderControlData))]
    public class SystemActivityFolderControlData
    {
        [DataMember]
        public int FolderID { get; set; }

        [DataMember]
        public string FolderName { get; set; }

        [DataMember]
        public int CustProfileID { get; set; }

        [DataMember]
        public int ParentID { get; set; }

        /// <summary>
        /// Has no initializer, so a leaf folder may arrive with null instead of an empty list; walk
        /// the tree with a null check.
        /// </summary>
        [DataMember]
        public List<SystemActivityFolderControlData> ChildFolders { get; set; }
    }
    #endregion SystemActivityFolderControlData

    #region UserPermissionData
    [DataContract]
    public class UserPermissionData
    {
        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public int PermissionId { get; set; }

        [DataMember]
        public string PermissionName { get; set; }
    }
    #endregion UserPermissionData

    #region LocalizeMessageResults
    /// <summary>
    /// Carries the same LanguageID, GroupID and Key as LocalizeMessageParameters, plus the
    /// localized text and a Successful flag.
    /// </summary>
    [DataContract]
    public class LocalizeMessageResults
    {
        [DataMember]
        public bool Successful { get; set; }

        [DataMember]
        public string LanguageID { get; set; }

        [DataMember]
        public string GroupID { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string LocalizedValue { get; set; }
    }
    #endregion LocalizeMessageResults

    #region LocalizeMessageParameters
    [DataContract]
    public class LocalizeMessageParameters
    {
        [DataMember]
        public string LanguageID { get; set; }

        [DataMember]
        public string GroupID { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Lacks DataMember, so it is never serialized; after crossing the wire it is null until
        /// local code fills it.
        /// </summary>
        public string LocalizedValue { get; set; }
    }
    #endregion LocalizeMessageParameters
    
    #region CustomerProfileData
    [DataContract]
    [ServiceKnownType(typeof(FeatureSetData))]
    public class CustomerProfileData
    {
        [DataMember]
        public int CustProfileId { get; set; }

        [DataMember]
        public string CustomerName { get; set; }

        [DataMember]
        public DateTime ProfileDate { get; set; }

        [DataMember]
        public string ProfileProductKey { get; set; }

        [DataMember]
        public string NetworkUserName { get; set; }

        [DataMember]
        public string NetworkPassword { get; set; }

        [DataMember]
        public string Theme { get; set; }

        [DataMember]
        public string LogoPath { get; set; }

        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// May be null when no features are sent; the ServiceKnownType on the class registers
        /// FeatureSetData for this list.
        /// </summary>
        [DataMember]
        public List<FeatureSetData> FeatureSet { get; set; }

        [DataMember]
        public bool HasLabelingPlugIn { get; set; }

        [DataMember]
        public bool HasShippingPlugIn { get; set; }

        [DataMember]
        public bool HasPackingListPlugIn { get; set; }

        [DataMember]
        public bool HasPackAndShipPlugIn { get; set; }
    }
    #endregion CustomerProfileData

    #region UserControlData
    [DataContract]
    [ServiceKnownType(typeof(dsoBaseDataSet))]
    public class UserControlData
    {
        [DataMember]
        public string ControlName { get; set; }

        [DataMember]
        public string DataSetName { get; set; }

        /// <summary>
        /// Declared as the base dsoBaseDataSet; the ServiceKnownType on the class registers that
        /// type for serialization.
        /// </summary>
        [DataMember]
        public dsoBaseDataSet ControlData { get; set; }
    }
    #endregion UserControlData

    #region ConfigurationData
    [DataContract]
    public class ConfigurationData
    {
        [DataMember]
        public string ClearDeletedItemsOption { get; set; }

        [DataMember]
        public bool NewWindow { get; set; }

        [DataMember]
        public bool DisplayFunctionalAcknowledgements { get; set; }

        [DataMember]
        public int TPRequiredColor { get; set; }

        [DataMember]
        public int UDRequiredColor { get; set; }

        [DataMember]
        public int TransactionPageSize { get; set; }

        [DataMember]
        public bool IntegrationCloudLogging { get; set; }

        [DataMember]
        public bool ASyncDefault { get; set; }

        [DataMember]
        public int AllowedTmoIntSvcsModes { get; set; }
    }
    #endregion ConfigurationData

    #region StatusData
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.MessageType))]
    public class StatusData
    {
        [DataMember]
        public EnumPublic.MessageType MessageType { get; set; }

        [DataMember]
        public string MessageData { get; set; }
    }
    #endregion StatusData

    #region Products
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.SKU_Features))]
    public class FeatureSetData
    {
        [DataMember]
        public EnumPublic.SKU_Features SkuId { get; set; }

        /// <summary>
        /// A local string view of SkuId, not serialized. The setter parses case-insensitively: an
        /// unknown name throws ArgumentException and null throws ArgumentNullException, while a
        /// numeric string such as "999" parses even if no enum member has that value.
        /// </summary>
        public string SkuIdAsString
        {
            get { return SkuId.ToString(); }
            set { SkuId = (EnumPublic.SKU_Features)Enum.Parse(typeof(EnumPublic.SKU_Features), value, true); }
        }

        [DataMember]
        public int Quantity { get; set; }
    }
    #endregion Products

    #region TxnLockData
    [DataContract]
    public class TxnLockData
    {
        [DataMember]
        public int LockId { get; set; }

        [DataMember]
        public int TxnId { get; set; }
    }
    #endregion TxnLockData

    #region SessionData
    /// <summary>
    /// The ServiceKnownType attributes register the ClientType enum and TxnLockData, which the
    /// properties below need during serialization.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.ClientType))]
    [ServiceKnownType(typeof(TxnLockData))]
    public class SessionData
    {
        [DataMember]
        public string HJSessionID { get; set; }

        [DataMember]
        public int SessionId { get; set; }

        [DataMember]
        public int CustProfileId { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// This and DWConnectionString have no DataMember, so connection strings stay on the
        /// process that set them; a deserialized SessionData has both null, though Clone copies
        /// them.
        /// </summary>
        public string ConnectionString { get; set; }

        public string DWConnectionString { get; set; }

        [DataMember]
        public int LockID { get; set; }

        [DataMember]
        public int PerformanceLogId { get; set; }

        /// <summary>
        /// The three lock lists have no initializers, so each may be null; Clone keeps a null as
        /// null instead of creating an empty list.
        /// </summary>
        [DataMember]
        public List<int> TransactionLockIDs { get; set; }

        [DataMember]
        public List<TxnLockData> TransactionLocks { get; set; }

        [DataMember]
        public List<string> FailedLockTxnIDs { get; set; }

        [DataMember]
        public bool Local { get; set; }

        [DataMember]
        public string ExtraData { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool Expired { get; set; }

        /// <summary>
        /// DataContractSerializer does not run field initializers on deserialization, and the
        /// setter accepts null, so the field can be null despite this initial empty string.
        /// </summary>
        private string _sLanguageID = string.Empty;

        [DataMember]
        public string LanguageID
        { 
            get 
            {
                // Maps a null field to an empty string, so callers can compare or concatenate
                // LanguageID without a null check.
                if (_sLanguageID == null)
                {
                    return string.Empty;
                }

                return _sLanguageID;
            } 
            set { _sLanguageID = value; } 
        }

        /// <summary>
        /// Copies every property, serialized or not. Each of the three lists gets its own new list,
        /// so adding or removing items in the clone leaves the original unchanged. The TxnLockData
        /// objects inside are shared, so changing LockId on one item shows through both. LanguageID
        /// is read through its getter, so a null field becomes an empty string in the clone.
        /// </summary>
        public SessionData Clone()
        {
            SessionData sessionData = new SessionData
            {
                HJSessionID = HJSessionID,
                SessionId = SessionId,
                CustProfileId = CustProfileId,
                UserId = UserId,
                UserName = UserName,
                ConnectionString = ConnectionString,
                DWConnectionString = DWConnectionString,
                LockID = LockID,
                PerformanceLogId = PerformanceLogId,
                TransactionLockIDs = TransactionLockIDs != null ? new List<int>(TransactionLockIDs) : null,
                TransactionLocks = TransactionLocks != null ? new List<TxnLockData>(TransactionLocks) : null,
                FailedLockTxnIDs = FailedLockTxnIDs != null ? new List<string>(FailedLockTxnIDs) : null,
                Local = Local,
                ExtraData = ExtraData,
                Password = Password,
                Expired = Expired,
                LanguageID = LanguageID
            };
                        
            return sessionData;
        }
    }
    #endregion SessionData

    
    #region MenuControlData
    [DataContract]
    public class MenuControlData
    {
        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Data { get; set; }

        [DataMember]
        public string ControlType { get; set; }
    }
    #endregion MenuControlData

    #region Control Dates
    [DataContract]
    public class ControlDates
    {
        /// <summary>
        /// Public fields rather than properties, and each starts at DateTime.MinValue, the earliest
        /// representable date, so any real date compares later than an unset one. On
        /// deserialization, fields missing from the message are left at default(DateTime), which is
        /// also MinValue.
        /// </summary>
        [DataMember]
        public DateTime TxnFoldersCtrlDate = DateTime.MinValue;

        [DataMember]
        public DateTime RptFoldersCtrlDate = DateTime.MinValue;

        [DataMember]
        public DateTime SetupCtrlDate = DateTime.MinValue;

        [DataMember]
        public DateTime ConfigurationCtrlDate = DateTime.MinValue;

        [DataMember]
        public DateTime SysActFoldersCtrlDate = DateTime.MinValue;

        [DataMember]
        public DateTime CompanyCtrlDate = DateTime.MinValue;
    }
    #endregion ControlDates

    #region ProcessRequestCompletedWrapperEventArgs
    /// <summary>
    /// Not a data contract, so it is never sent by WCF. It bundles an async request's outcome
    /// (response, cancellation flag, error and caller state) for a completion event.
    /// </summary>
    public class ProcessRequestCompletedWrapperEventArgs :  EventArgs
    {
        public Response Response { get; set; }

        public bool Cancelled { get; set; }

        public Exception Error { get; set; }

        public object UserState { get; set; }

        /// <summary>
        /// Leaves Response, Error and UserState null and Cancelled false until the properties are
        /// set.
        /// </summary>
        public ProcessRequestCompletedWrapperEventArgs() { }

        /// <summary>
        /// Stores the four arguments as given without checks, so any mix of null response and error
        /// is passed through to handlers unchanged.
        /// </summary>
        public ProcessRequestCompletedWrapperEventArgs(Response response, bool bCancelled, 
            Exception error, object userState )
        {
            Response = response;
            Cancelled = bCancelled;
            Error = error;
            UserState = userState;
        }
    }
    #endregion ProcessRequestCompletedWrapperEventArgs
}
