/*
 * Converts a partner's framework configuration between the XML request interchange and the
 * event-argument object, in both directions. The XML constructor reads PartnerConfigID and, for
 * the save request, builds one SetupPartnerConfigValue per Parameters/Parameter element. ArgsToXml
 * writes the same element and attribute names back, so the reader and the writer must change
 * together. FormatConfigID is stored as -1 when null, so a null passed in reads back as -1 and is
 * written as "-1".
 */
using System;
using System.Collections.Generic;
using System.Xml; 
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.Events
{
    /// <summary>
    /// One framework configuration entry for a format; an ID that was never set holds -1.
    /// </summary>
    [DataContract]
    public class SetupPartnerConfigValue
    {
        private int _iFormatConfigID = -1;
        private int _iBspFormatID = -1;
        private string _sFrameworkConfig = string.Empty;


        public SetupPartnerConfigValue() { }
        public SetupPartnerConfigValue(int? FormatConfigID, int BspFormatID, string FrameworkConfig)
        {
            this.FormatConfigID = FormatConfigID;
            this.BspFormatID = BspFormatID;
            this.FrameworkConfig = FrameworkConfig;
        }

        [DataMember]
        public int? FormatConfigID
        {
            get
            {
                return this._iFormatConfigID;
            }
            set
            {
                // Null is stored as -1, so the getter never returns null. Passing null and then
                // reading the property gives -1.
                this._iFormatConfigID = value == null ? -1 : value.Value;
            }
        }

        [DataMember]
        public int BspFormatID
        {
            get
            {
                return this._iBspFormatID;
            }
            set
            {
                this._iBspFormatID = value;
            }
        }

        [DataMember]
        public string FrameworkConfig
        {
            get
            {
                return this._sFrameworkConfig;
            }
            set
            {
                this._sFrameworkConfig = value;
            }
        }

    }

    /// <summary>
    /// Event arguments for loading and saving the framework configuration of a partner.
    /// </summary>
    [DataContract]
    [ServiceKnownType(typeof(EnumPublic.SetupPartnerFrameworkConfigEvent))]
    public class SetupPartnerFrameworkConfigEventArgs : BaseEventArgs
    {
        private const string XML_NODE_MODIFIEDDATA = "PartnerLookups";
        private const string DB_FIELDNAME_BSPPLUGINID = "BspPlugInId";
        private const string DB_FIELDNAME_PARTNERCONFIGID = "PartnerConfigId";
        private const string NODENAME_LOOKUPTYPE = "LookupType";
        private const string XML_REFRESH_DATA_TAG = "RefreshData";

        private EnumPublic.SetupPartnerFrameworkConfigEvent _FrameworkConfigEvt;

        private List<SetupPartnerConfigValue> _FrameworkSettings;
        private int _iPartnerConfigId;

        /// <summary>
        /// Starts with an empty settings list and PartnerConfigId -1. The XML constructor chains
        /// here, so the list exists before any Parameter is added.
        /// </summary>
        public SetupPartnerFrameworkConfigEventArgs()
        {
            _iPartnerConfigId = -1;
            _FrameworkSettings = new List<SetupPartnerConfigValue>();
        }

        public SetupPartnerFrameworkConfigEventArgs(XmlDocument inputXmlInterchange, string sSdkRequestNode)
            : this()
        {
            _SdkRequestXML = inputXmlInterchange.SelectSingleNode(string.Format("{0}/{1}/{2}", EnumSdkServices.SdkApplicationData.Interchange, EnumSdkServices.SdkApplicationData.ApplicationData, sSdkRequestNode));
            // The request element at Interchange/ApplicationData/sSdkRequestNode must exist and
            // hold a numeric PartnerConfigID child. If either is missing or the value is not a
            // number, this line throws and the object is not built.
            _iPartnerConfigId = int.Parse(_SdkRequestXML.SelectSingleNode("PartnerConfigID").InnerText);

            if (sSdkRequestNode == EnumSdkServices.SdkInterfaces.SetupPartnerFrameworkConfigSave.ToString())
            {
                // Clearing first leaves the list holding exactly this request's Parameter
                // elements, in document order.
                this._FrameworkSettings.Clear();
                foreach(XmlNode parameter in _SdkRequestXML.SelectNodes(string.Format("{0}/{1}", "Parameters", "Parameter")) )
                {
                    // All three attributes must be present, and FormatConfigID and BspFormatID
                    // must be integers; otherwise this throws. Example: FormatConfigID="7"
                    // BspFormatID="3" adds the entry (7, 3, FrameworkConfig text).
                    AddFrameworkConfiguration(
                        Convert.ToInt32(parameter.Attributes["FormatConfigID"].Value),
                        Convert.ToInt32(parameter.Attributes["BspFormatID"].Value),
                        parameter.Attributes["FrameworkConfig"].Value);
                }

            }
            this.SdkEnum = sSdkRequestNode;
        }

         /// <summary>
        /// Event to be fired
        /// </summary>
        [DataMember]
        public EnumPublic.SetupPartnerFrameworkConfigEvent FrameworkConfigEvt
        {
            get
            { return _FrameworkConfigEvt; }
            set
            { _FrameworkConfigEvt = value; }    
        }

        [DataMember]
        public List<SetupPartnerConfigValue> FrameworkSettings
        {
            get
            { return _FrameworkSettings; }
            set
            { _FrameworkSettings = value; }
        }


        [DataMember]
        public int PartnerConfigId
        {
            get
            { return _iPartnerConfigId; }
            set
            { _iPartnerConfigId = value; }
        }

        public void AddFrameworkConfiguration(
            int? FormatConfigID, 
            int BspFormatID, 
            string FrameworkConfig)
        {
            // Appends without a duplicate check, so the same format can appear in the list more
            // than once.
            _FrameworkSettings.Add(new SetupPartnerConfigValue(FormatConfigID, BspFormatID, FrameworkConfig));
        }

        protected override void ArgsToXml(XmlTextWriter writer)
        {
            writer.WriteElementString("PartnerConfigID", this.PartnerConfigId.ToString());
            // Parameters are written only for the save interface, which matches the case in which
            // the XML constructor reads them.
            if (_sdkInterface == EnumSdkServices.SdkInterfaces.SetupPartnerFrameworkConfigSave)
            {
                writer.WriteStartElement("Parameters");
                foreach (SetupPartnerConfigValue config in _FrameworkSettings)
                {
                    writer.WriteStartElement("Parameter");
                    writer.WriteAttributeString("BspFormatID", config.BspFormatID.ToString());
                    // The value is never null here, so an entry that was created with a null
                    // FormatConfigID is written as "-1".
                    writer.WriteAttributeString("FormatConfigID", config.FormatConfigID.ToString());
                    writer.WriteAttributeString("FrameworkConfig", config.FrameworkConfig);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        public delegate void SetupPartnerFramerworkConfigEventHandler(object sender, SetupPartnerFrameworkConfigEventArgs e);
    }
}
