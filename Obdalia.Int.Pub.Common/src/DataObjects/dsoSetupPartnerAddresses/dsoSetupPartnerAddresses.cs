/*
 * Defines two serializable data rows for partner setup. The first holds partner configuration and
 * company identifiers, a name and a plug-in header; the second pairs a format name with a map
 * string. Each property stores into a private backing field through the base class UpdateField
 * helper, passing the property name with the new value. Each row overrides ToXml to emit its
 * fields one at a time through a base overload, with the caller choosing between attributes and
 * elements.
 */
using System;
using System.Xml;
using System.Runtime.Serialization;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoSetupPartnerAddresses
{
    /// <summary>
    /// Only the DataMember properties take part in data contract serialization, so deserialized
    /// values arrive through the setters and therefore through UpdateField.
    /// </summary>
    [DataContract]
    public class droExtraData : droBaseDataRow
    {


        //---------------- Declarations -----------------------------------------

        int _PartnerConfigId = 0;

        int _BspCompanyID = 0;

        /// <summary>
        /// String fields start empty rather than null, so an unset row hands empty text, not null,
        /// to ToXml; integer fields start at 0.
        /// </summary>
        string _BspName = string.Empty;

        string _PlugInHeader = string.Empty;



        //---------------- Public Properties -------------------------------------

        [DataMember]
        public int PartnerConfigId
        {
            get { return _PartnerConfigId; }
            set { UpdateField(ref _PartnerConfigId, value, "PartnerConfigId"); }
        }
        [DataMember]
        public int BspCompanyID
        {
            get { return _BspCompanyID; }
            set { UpdateField(ref _BspCompanyID, value, "BspCompanyID"); }
        }
        [DataMember]
        public string BspName
        {
            get { return _BspName; }
            set { UpdateField(ref _BspName, value, "BspName"); }
        }
        [DataMember]
        public string PlugInHeader
        {
            get { return _PlugInHeader; }
            set { UpdateField(ref _PlugInHeader, value, "PlugInHeader"); }
        }


        //---------------- Public functions -------------------------------------


        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // Fields are written in declaration order under their property names, so reordering
            // these calls changes the XML output order.
            ToXml(output, WriteAsAttributes, _PartnerConfigId, "PartnerConfigId", "o");
            ToXml(output, WriteAsAttributes, _BspCompanyID, "BspCompanyID", "o");
            ToXml(output, WriteAsAttributes, _BspName, "BspName", "o");
            ToXml(output, WriteAsAttributes, _PlugInHeader, "PlugInHeader", "o");
        }


    }
    [DataContract]
    public class droPartnerFormats : droBaseDataRow
    {


        //---------------- Declarations -----------------------------------------

        String _FormatName = string.Empty;

        String _Map = string.Empty;



        //---------------- Public Properties -------------------------------------

        [DataMember]
        public String FormatName
        {
            get { return _FormatName; }
            set { UpdateField(ref _FormatName, value, "FormatName"); }
        }
        [DataMember]
        public String Map
        {
            get { return _Map; }
            set { UpdateField(ref _Map, value, "Map"); }
        }


        //---------------- Public functions -------------------------------------


        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            // As in droExtraData, the call order here sets the order of FormatName and Map in the
            // output.
            ToXml(output, WriteAsAttributes, _FormatName, "FormatName", "o");
            ToXml(output, WriteAsAttributes, _Map, "Map", "o");
        }


    }


}
