/*
 * Carries a service reply: folder, company, permission, profile, configuration, user-control,
 * status and menu data, plus session state. Session state can travel in two forms: as the
 * SessionData object, or as the Session string, which is that object serialized to UTF-8 XML with
 * DataContractSerializer and passed through DataEncryption.Encrypt. The Session setter reverses
 * those steps. ClientType is not serialized, but it must be set before serialization because it
 * decides which form is emitted. The constructor gives every collection and child object a fresh
 * instance.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.ServiceModel;


namespace Obdalia.Int.Pub.Common.Wcf
{
    /// <summary>
    /// KnownType lets the serializer accept SdkInterfaces values where a member is typed as object,
    /// such as the values in ResponseParameters.
    /// </summary>
    [KnownType(typeof(EnumSdkServices.SdkInterfaces))]
    [ServiceKnownType(typeof(FolderControlData))]
    [ServiceKnownType(typeof(UserPermissionData))]
    [ServiceKnownType(typeof(CustomerProfileData))]
    [ServiceKnownType(typeof(ConfigurationData))]
    [ServiceKnownType(typeof(UserControlData))]
    [ServiceKnownType(typeof(StatusData))]
    [ServiceKnownType(typeof(SessionData))]
    [ServiceKnownType(typeof(ControlDates))]
    [ServiceKnownType(typeof(MenuControlData))]
    [ServiceKnownType(typeof(CompanyControlData))]

    [DataContract]
    public class Response
    {
        #region<Attributes>

        /// <summary>
        /// Unknown matches neither the JavaScript/Angular check in Session nor the Silverlight
        /// check in SessionData, so both session forms are emitted by default.
        /// </summary>
        private EnumPublic.ClientType _ClientType = EnumPublic.ClientType.Unknown;

        private SessionData _SessionData = new SessionData();

        private Dictionary<string, object> _ResponseParameters = new Dictionary<string, object>();

        #endregion<Attributes>

        #region <Properties>

        [DataMember]
        public FolderControlData FolderData { get; set; }

        [DataMember]
        public CompanyControlData CompanyData { get; set; }

        [DataMember]
        public List<UserPermissionData> UserPermissions { get; set; }

        [DataMember]
        public CustomerProfileData CustomerProfile { get; set; }

        [DataMember]
        public ConfigurationData ConfigurationData { get; set; }

        [DataMember]
        public ControlDates ControlDates { get; set; }

        [DataMember]
        public UserControlData UserControl1 { get; set; }

        [DataMember]
        public UserControlData UserControl2 { get; set; }

        [DataMember]
        public List<StatusData> ResponseStatus { get; set; }

        [DataMember]
        public Dictionary<string, object> ResponseParameters
        {
            get { return this._ResponseParameters; }
            set { this._ResponseParameters = value; }
        }

        [DataMember]
        public List<MenuControlData> MenuData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Session
        {
            get
            {
                // Creating a session object for JavaScript requests is too time consuming
                if (ClientType == EnumPublic.ClientType.JavaScript ||
                    ClientType == EnumPublic.ClientType.Angular)
                {
                    // With EmitDefaultValue set to false, a null here drops the Session element
                    // from the serialized output entirely.
                    return null;
                }

                // Every read rebuilds and re-encrypts the XML, so each serialization pays that
                // cost again.
                MemoryStream mem = new MemoryStream();
                DataContractSerializer ser = new DataContractSerializer(typeof(SessionData));
                ser.WriteObject(mem, _SessionData);
                // GetBuffer can return a buffer longer than the data written, so decoding stops at
                // mem.Length to exclude the unused tail.
                string data = Encoding.UTF8.GetString(mem.GetBuffer(), 0, (int)mem.Length);
                return DataEncryption.Encrypt(data);
            }
            set
            {
                // A null value leaves the current session unchanged. Otherwise the decrypted XML
                // replaces _SessionData completely.
                if (value != null)
                {
                    string data = DataEncryption.Decrypt(value);
                    MemoryStream reader = new MemoryStream(Encoding.UTF8.GetBytes(data));
                    DataContractSerializer ser = new DataContractSerializer(typeof(SessionData));

                    _SessionData = (SessionData)ser.ReadObject(reader);
                }
            }
        }

        [DataMember(EmitDefaultValue = false)]
        public SessionData SessionData
        {
            get
            {
                // Silverlight clients get only the encrypted Session string. The null here is
                // omitted from the output because EmitDefaultValue is false.
                if (_ClientType == EnumPublic.ClientType.Silverlight)
                {
                    return null;
                }
                return _SessionData;
            }
            set
            {
                // Null assignments are ignored, so the previous session object is kept.
                if (value != null)
                    this._SessionData = value;
            }
        }

        [DataMember]
        public WcfStatus WcfStatus { get; set; }

        [DataMember]
        public bool DeactivateScheduler { get; set; }

        /// <summary>
        /// Added to determine the type of client that is calling the service
        /// </summary>
        public EnumPublic.ClientType ClientType
        {
            // Not a DataMember, so this value is not sent to the client. It only steers the
            // Session and SessionData getters during serialization.
            get { return this._ClientType; }
            set { this._ClientType = value; }
        }

        [DataMember]
        public string ServerCulture { get; set; }

        #endregion <Properties>

        #region <Constructors>

        /// <summary>
        /// Constructor of the Response Class (Default constructor).
        /// </summary>
        public Response()
        {
            FolderData = new FolderControlData();
            CompanyData = new CompanyControlData();
            UserPermissions = new List<UserPermissionData>();
            CustomerProfile = new CustomerProfileData();
            ConfigurationData = new ConfigurationData();
            UserControl1 = new UserControlData();
            UserControl2 = new UserControlData();
            ResponseStatus = new List<StatusData>();
            MenuData = new List<MenuControlData>();
            // This goes through the property setter, replacing the instance the field initializer
            // already created.
            this.SessionData = new SessionData();
            this.ControlDates = new ControlDates();
            // Replies start as Success, so code that detects a failure has to change WcfStatus
            // explicitly.
            this.WcfStatus = Obdalia.Int.Pub.Common.Wcf.WcfStatus.Success;
            this.DeactivateScheduler = false;
            this.ClientType = EnumPublic.ClientType.Unknown;
        }

        #endregion <Constructors>
    }
}
