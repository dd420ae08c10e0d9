using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// Base of every event payload sent between client and service. It carries the request kind
    /// (SdkEnum) and the settings common to all requests, and writes the request XML:
    /// Interchange/ApplicationData/&lt;SdkEnum&gt; holding what the derived ArgsToXml writes. The
    /// XML-reading constructors of the derived classes read that same layout back.
    /// Every derived class is a known type, so a Request or Response whose member is declared as
    /// BaseEventArgs can carry any of them.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AddressSyncEventArgs))]
    [KnownType(typeof(LabelEventArgs))]
    [KnownType(typeof(ReportEventArgs))]
    [KnownType(typeof(SchedulerEventArgs))]
    [KnownType(typeof(SessionEventArgs))]
    [KnownType(typeof(SetupPartnerFrameworkConfigEventArgs))]
    [KnownType(typeof(SetupWizardEventArgs))]
    [KnownType(typeof(SysActivityEventArgs))]
    [KnownType(typeof(TxnEventArgs))]
    public abstract class BaseEventArgs : EventArgs
    {
        #region Protected members

        /// <summary>
        /// The request node the event was read from (Interchange/ApplicationData/&lt;SdkEnum&gt;);
        /// null for an event built in code.
        /// </summary>
        protected XmlNode _SdkRequestXML = null;

        /// <summary>
        /// The request kind as an enum; kept in step with _sSdkEnum by the SdkEnum setter.
        /// </summary>
        protected EnumSdkServices.SdkInterfaces _sdkInterface = EnumSdkServices.SdkInterfaces.Unknown;

        /// <summary>
        /// The request kind as its name, which is also the name of the request element.
        /// </summary>
        protected string _sSdkEnum = string.Empty;

        #endregion

        #region Private members

        private string _sThisComputer = Environment.MachineName;
        private int? _iEventID = null;
        private bool _bRefreshData = false;
        private bool _bRestApiIntegrationRequest = false;
        private string _sRequestUser = string.Empty;
        private int _iPageNumber = 1;
        private int _iPageSize = -1;
        private bool _bCloudIntegrationRequest = false;
        private bool _bCloudOnlyIntegrationRequest = false;
        private bool _bAS2IntegrationRequest = false;
        private bool _bNonIntegratedLogin = false;
        private bool _bRaisedException = false;

        #endregion

        protected BaseEventArgs()
        {
        }

        #region Properties

        /// <summary>
        /// The request node the event was read from; null for an event built in code. Not a data
        /// member: it is not sent.
        /// </summary>
        public XmlNode SdkRequestXML
        {
            get { return _SdkRequestXML; }
        }

        /// <summary>
        /// Name of the request (a SdkInterfaces member). Setting it also sets the request kind; a
        /// name that is not a SdkInterfaces member gives Unknown.
        /// </summary>
        [DataMember]
        public string SdkEnum
        {
            get { return _sSdkEnum; }
            set
            {
                _sSdkEnum = value;
                if (!Enum.TryParse(value, out _sdkInterface))
                    _sdkInterface = EnumSdkServices.SdkInterfaces.Unknown;
            }
        }

        /// <summary>
        /// Name of the computer the request comes from.
        /// </summary>
        [DataMember]
        public string ThisComputer
        {
            get { return _sThisComputer; }
            set { _sThisComputer = value; }
        }

        /// <summary>
        /// Id of the scheduled event that raised the request; null when a user raised it.
        /// </summary>
        [DataMember]
        public int? EventID
        {
            get { return _iEventID; }
            set { _iEventID = value; }
        }

        /// <summary>
        /// Whether the caller wants its displayed data refreshed after the request.
        /// </summary>
        [DataMember]
        public bool RefreshData
        {
            get { return _bRefreshData; }
            set { _bRefreshData = value; }
        }

        [DataMember]
        public bool RestApiIntegrationRequest
        {
            get { return _bRestApiIntegrationRequest; }
            set { _bRestApiIntegrationRequest = value; }
        }

        /// <summary>
        /// The user the request is made for.
        /// </summary>
        [DataMember]
        public string RequestUser
        {
            get { return _sRequestUser; }
            set { _sRequestUser = value; }
        }

        /// <summary>
        /// Page of a paged result to return, from 1.
        /// </summary>
        [DataMember]
        public int PageNumber
        {
            get { return _iPageNumber; }
            set { _iPageNumber = value; }
        }

        /// <summary>
        /// Rows per page of a paged result; -1 means no paging.
        /// </summary>
        [DataMember]
        public int PageSize
        {
            get { return _iPageSize; }
            set { _iPageSize = value; }
        }

        [DataMember]
        public bool CloudIntegrationRequest
        {
            get { return _bCloudIntegrationRequest; }
            set { _bCloudIntegrationRequest = value; }
        }

        [DataMember]
        public bool CloudOnlyIntegrationRequest
        {
            get { return _bCloudOnlyIntegrationRequest; }
            set { _bCloudOnlyIntegrationRequest = value; }
        }

        [DataMember]
        public bool AS2IntegrationRequest
        {
            get { return _bAS2IntegrationRequest; }
            set { _bAS2IntegrationRequest = value; }
        }

        [DataMember]
        public bool NonIntegratedLogin
        {
            get { return _bNonIntegratedLogin; }
            set { _bNonIntegratedLogin = value; }
        }

        /// <summary>
        /// Whether processing the request raised an exception.
        /// </summary>
        [DataMember]
        public bool RaisedException
        {
            get { return _bRaisedException; }
            set { _bRaisedException = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the request XML: Interchange/ApplicationData/&lt;SdkEnum&gt; with the event's own
        /// elements inside (ArgsToXml). Without a SdkEnum the request element is named after the
        /// request kind.
        /// </summary>
        public virtual XmlDocument ToXml()
        {
            string sRequestNode = string.IsNullOrEmpty(_sSdkEnum) ? _sdkInterface.ToString() : _sSdkEnum;

            using (MemoryStream stream = new MemoryStream())
            {
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement(EnumSdkServices.SdkApplicationData.Interchange.ToString());
                writer.WriteStartElement(EnumSdkServices.SdkApplicationData.ApplicationData.ToString());
                writer.WriteStartElement(sRequestNode);

                ArgsToXml(writer);

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                stream.Position = 0;

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(stream);
                writer.Close();
                return doc;
            }
        }

        /// <summary>
        /// Writes the event's own elements into the request element.
        /// </summary>
        protected abstract void ArgsToXml(XmlTextWriter writer);

        #endregion
    }
}
