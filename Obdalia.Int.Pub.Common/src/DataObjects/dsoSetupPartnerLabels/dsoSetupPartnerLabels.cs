/*
 * Defines six data row classes that derive from droBaseDataRow and carry partner label and lookup
 * settings. Each public property reads a private backing field, and its setter goes through the
 * base UpdateField with the column name, so every change is reported by name. Each class overrides
 * ToXml to pass every backing field with its column name, in declaration order, to a base ToXml
 * overload, forwarding the caller's WriteAsAttributes flag unchanged. droAddress differs from the
 * others: two of its properties share one field, and its address type is pinned to 3.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Data.Common;
using System.ServiceModel;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoSetupPartnerLabels
{
    /// <summary>
    /// Row with eight settings for one PartnerConfigId. Every setter hands the new value and its
    /// column name to UpdateField instead of assigning the field directly, so the base class sees
    /// each change by name.
    /// </summary>
    [DataContract]
    public class droUcc128 : droBaseDataRow
    {
        [DataMember]
        public int Id { get { return _Id; } set { this.UpdateField(ref this._Id, value, "Id"); } }
        [DataMember]
        public int PartnerConfigId { get { return _PartnerConfigId; } set { this.UpdateField(ref this._PartnerConfigId, value, "PartnerConfigId"); } }
        [DataMember]
        public int Extension { get { return _Extension; } set { this.UpdateField(ref this._Extension, value, "Extension"); } }
        [DataMember]
        public string CompanyNumber { get { return _CompanyNumber; } set { this.UpdateField(ref this._CompanyNumber, value, "CompanyNumber"); } }
        [DataMember]
        public string SerialNumber { get { return _SerialNumber; } set { this.UpdateField(ref this._SerialNumber, value, "SerialNumber"); } }
        [DataMember]
        public int Autocreate { get { return _Autocreate; } set { this.UpdateField(ref this._Autocreate, value, "Autocreate"); } }
        [DataMember]
        public bool ConsolidateASN { get { return _ConsolidateASN; } set { this.UpdateField(ref this._ConsolidateASN, value, "ConsolidateASN"); } }
        [DataMember]
        public bool PureCartonPickPack { get { return _PureCartonPickPack; } set { this.UpdateField(ref this._PureCartonPickPack, value, "PureCartonPickPack"); } }

        /// <summary>
        /// Backing fields start at zero, empty string or false, so a newly built row holds no null
        /// strings until a caller assigns one.
        /// </summary>
        private int _Id = 0;
        private int _PartnerConfigId = 0;
        private int _Extension = 0;
        private string _CompanyNumber = String.Empty;
        private string _SerialNumber = String.Empty;
        private int _Autocreate = 0;
        private bool _ConsolidateASN = false;
        private bool _PureCartonPickPack = false;

        public droUcc128() : base()
        {
        }

        /// <summary>
        /// Writes the backing fields, not the properties, in declaration order and under the same
        /// names given to UpdateField. The WriteAsAttributes flag goes unchanged to every per-field
        /// call, so one choice covers the whole row, and reordering these calls reorders the
        /// output.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            ToXml(output, WriteAsAttributes,
             this._Id
            , "Id");
            ToXml(output, WriteAsAttributes,
             this._PartnerConfigId
            , "PartnerConfigId");
            ToXml(output, WriteAsAttributes,
             this._Extension
            , "Extension");
            ToXml(output, WriteAsAttributes,
             this._CompanyNumber
            , "CompanyNumber");
            ToXml(output, WriteAsAttributes,
             this._SerialNumber
            , "SerialNumber");
            ToXml(output, WriteAsAttributes,
             this._Autocreate
            , "Autocreate");
            ToXml(output, WriteAsAttributes,
             this._ConsolidateASN
            , "ConsolidateASN");
            ToXml(output, WriteAsAttributes,
             this._PureCartonPickPack
            , "PureCartonPickPack");
        }
    }

    /// <summary>
    /// Row describing one lookup field under a BspPlugInID, with an internal and an external field
    /// name, a LookupType and a Hint. Its BspLookupFieldsID is also a column of droPrtLookupData.
    /// </summary>
    [DataContract]
    public class droBspLookupFields : droBaseDataRow
    {
        [DataMember]
        public Int32 BspLookupFieldsID { get { return _BspLookupFieldsID; } set { this.UpdateField(ref this._BspLookupFieldsID, value, "BspLookupFieldsID"); } }
        [DataMember]
        public Int32 BspPlugInID { get { return _BspPlugInID; } set { this.UpdateField(ref this._BspPlugInID, value, "BspPlugInID"); } }
        [DataMember]
        public String LookupName { get { return _LookupName; } set { this.UpdateField(ref this._LookupName, value, "LookupName"); } }
        [DataMember]
        public String InternalField { get { return _InternalField; } set { this.UpdateField(ref this._InternalField, value, "InternalField"); } }
        [DataMember]
        public String ExternalField { get { return _ExternalField; } set { this.UpdateField(ref this._ExternalField, value, "ExternalField"); } }
        [DataMember]
        public Int32 LookupType { get { return _LookupType; } set { this.UpdateField(ref this._LookupType, value, "LookupType"); } }
        [DataMember]
        public String Hint { get { return _Hint; } set { this.UpdateField(ref this._Hint, value, "Hint"); } }

        /// <summary>
        /// Integers default to 0 and strings to empty, so serializing a row that was never filled
        /// writes zeros and empty values instead of nulls.
        /// </summary>
        private Int32 _BspLookupFieldsID = 0;
        private Int32 _BspPlugInID = 0;
        private String _LookupName = String.Empty;
        private String _InternalField = String.Empty;
        private String _ExternalField = String.Empty;
        private Int32 _LookupType = 0;
        private String _Hint = String.Empty;

        public droBspLookupFields() : base()
        {
        }

        /// <summary>
        /// Seven calls, one per backing field, in the same order as the properties above.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            ToXml(output, WriteAsAttributes,
             this._BspLookupFieldsID
            , "BspLookupFieldsID");
            ToXml(output, WriteAsAttributes,
             this._BspPlugInID
            , "BspPlugInID");
            ToXml(output, WriteAsAttributes,
             this._LookupName
            , "LookupName");
            ToXml(output, WriteAsAttributes,
             this._InternalField
            , "InternalField");
            ToXml(output, WriteAsAttributes,
             this._ExternalField
            , "ExternalField");
            ToXml(output, WriteAsAttributes,
             this._LookupType
            , "LookupType");
            ToXml(output, WriteAsAttributes,
             this._Hint
            , "Hint");
        }
    }

    /// <summary>
    /// Row pairing an InternalValue with an ExternalValue for one PartnerConfigID and one
    /// BspLookupFieldsID.
    /// </summary>
    [DataContract]
    public class droPrtLookupData : droBaseDataRow
    {
        [DataMember]
        public Int32 PrtLookupDataID { get { return _PrtLookupDataID; } set { this.UpdateField(ref this._PrtLookupDataID, value, "PrtLookupDataID"); } }
        [DataMember]
        public Int32 BspLookupFieldsID { get { return _BspLookupFieldsID; } set { this.UpdateField(ref this._BspLookupFieldsID, value, "BspLookupFieldsID"); } }
        [DataMember]
        public Int32 PartnerConfigID { get { return _PartnerConfigID; } set { this.UpdateField(ref this._PartnerConfigID, value, "PartnerConfigID"); } }
        [DataMember]
        public String InternalValue { get { return _InternalValue; } set { this.UpdateField(ref this._InternalValue, value, "InternalValue"); } }
        [DataMember]
        public String ExternalValue { get { return _ExternalValue; } set { this.UpdateField(ref this._ExternalValue, value, "ExternalValue"); } }

        private Int32 _PrtLookupDataID = 0;
        private Int32 _BspLookupFieldsID = 0;
        private Int32 _PartnerConfigID = 0;
        private String _InternalValue = String.Empty;
        private String _ExternalValue = String.Empty;

        public droPrtLookupData() : base()
        {
        }

        /// <summary>
        /// Writes the five fields in declaration order with the caller's WriteAsAttributes flag.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            ToXml(output, WriteAsAttributes,
             this._PrtLookupDataID
            , "PrtLookupDataID");
            ToXml(output, WriteAsAttributes,
             this._BspLookupFieldsID
            , "BspLookupFieldsID");
            ToXml(output, WriteAsAttributes,
             this._PartnerConfigID
            , "PartnerConfigID");
            ToXml(output, WriteAsAttributes,
             this._InternalValue
            , "InternalValue");
            ToXml(output, WriteAsAttributes,
             this._ExternalValue
            , "ExternalValue");
        }
    }

    /// <summary>
    /// Row that joins fixed default-field columns (BspDefaultFieldsID, BspPlugInID, DefaultName,
    /// DefaultField) with per-partner columns, two of which are nullable.
    /// </summary>
    [DataContract]
    public class droPrtDefaults : droBaseDataRow
    {
        [DataMember]
        public Int32 BspDefaultFieldsID { get { return _BspDefaultFieldsID; } set { this.UpdateField(ref this._BspDefaultFieldsID, value, "BspDefaultFieldsID"); } }
        [DataMember]
        public Int32 BspPlugInID { get { return _BspPlugInID; } set { this.UpdateField(ref this._BspPlugInID, value, "BspPlugInID"); } }
        [DataMember]
        public String DefaultName { get { return _DefaultName; } set { this.UpdateField(ref this._DefaultName, value, "DefaultName"); } }
        [DataMember]
        public String DefaultField { get { return _DefaultField; } set { this.UpdateField(ref this._DefaultField, value, "DefaultField"); } }
        [DataMember]
        public Int32? PrtDefaultDataID { get { return _PrtDefaultDataID; } set { this.UpdateField(ref this._PrtDefaultDataID, value, "PrtDefaultDataID"); } }
        [DataMember]
        public Int32? PartnerConfigID { get { return _PartnerConfigID; } set { this.UpdateField(ref this._PartnerConfigID, value, "PartnerConfigID"); } }
        [DataMember]
        public String DefaultValue { get { return _DefaultValue; } set { this.UpdateField(ref this._DefaultValue, value, "DefaultValue"); } }

        private Int32 _BspDefaultFieldsID = 0;
        private Int32 _BspPlugInID = 0;
        private String _DefaultName = String.Empty;
        private String _DefaultField = String.Empty;
        /// <summary>
        /// The nullable fields start at 0, not null, so a new row reports 0 for PrtDefaultDataID
        /// and PartnerConfigID until a caller explicitly assigns null.
        /// </summary>
        private Int32? _PrtDefaultDataID = 0;
        private Int32? _PartnerConfigID = 0;
        private String _DefaultValue = String.Empty;

        public droPrtDefaults() : base()
        {
        }

        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            ToXml(output, WriteAsAttributes,
             this._BspDefaultFieldsID
            , "BspDefaultFieldsID");
            ToXml(output, WriteAsAttributes,
             this._BspPlugInID
            , "BspPlugInID");
            ToXml(output, WriteAsAttributes,
             this._DefaultName
            , "DefaultName");
            ToXml(output, WriteAsAttributes,
             this._DefaultField
            , "DefaultField");
            // These two values go to ToXml as Int32?, so a null assigned through the property
            // reaches the writer as null, not as 0.
            ToXml(output, WriteAsAttributes,
             this._PrtDefaultDataID
            , "PrtDefaultDataID");
            ToXml(output, WriteAsAttributes,
             this._PartnerConfigID
            , "PartnerConfigID");
            ToXml(output, WriteAsAttributes,
             this._DefaultValue
            , "DefaultValue");
        }
    }

    /// <summary>
    /// Row with two IDs and two flags, LookupsDefined and LabelPlugInInstalled, all starting at 0
    /// or false.
    /// </summary>
    [DataContract]
    public class droReturnData : droBaseDataRow
    {
        [DataMember]
        public Int32 PartnerConfigID { get { return _PartnerConfigID; } set { this.UpdateField(ref this._PartnerConfigID, value, "PartnerConfigID"); } }
        [DataMember]
        public Int32 BspPlugInID { get { return _BspPlugInID; } set { this.UpdateField(ref this._BspPlugInID, value, "BspPlugInID"); } }
        [DataMember]
        public Boolean LookupsDefined { get { return _LookupsDefined; } set { this.UpdateField(ref this._LookupsDefined, value, "LookupsDefined"); } }
        [DataMember]
        public Boolean LabelPlugInInstalled { get { return _LabelPlugInInstalled; } set { this.UpdateField(ref this._LabelPlugInInstalled, value, "LabelPlugInInstalled"); } }

        private Int32 _PartnerConfigID = 0;
        private Int32 _BspPlugInID = 0;
        private Boolean _LookupsDefined = false;
        private Boolean _LabelPlugInInstalled = false;

        public droReturnData() : base()
        {
        }

        /// <summary>
        /// Writes the four fields in declaration order.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            ToXml(output, WriteAsAttributes,
             this._PartnerConfigID
            , "PartnerConfigID");
            ToXml(output, WriteAsAttributes,
             this._BspPlugInID
            , "BspPlugInID");
            ToXml(output, WriteAsAttributes,
             this._LookupsDefined
            , "LookupsDefined");
            ToXml(output, WriteAsAttributes,
             this._LabelPlugInInstalled
            , "LabelPlugInInstalled");
        }
    }

    /// <summary>
    /// Address row for one PartnerConfigId. Sixteen backing fields, one of them reachable through
    /// two property names.
    /// </summary>
    [DataContract]
    public class droAddress : droBaseDataRow
    {
        [DataMember]
        public Int32 AddressId { get { return _AddressId; } set { this.UpdateField(ref this._AddressId, value, "AddressId"); } }
        [DataMember]
        public Int32 PartnerConfigId { get { return _PartnerConfigId; } set { this.UpdateField(ref this._PartnerConfigId, value, "PartnerConfigId"); } }
        /// <summary>
        /// The setter reports both EdiAddressCode and ShipFromLocation to UpdateField because both
        /// properties read _EdiAddressCode; a change made through either name is announced under
        /// both.
        /// </summary>
        [DataMember]
        public String EdiAddressCode { get { return _EdiAddressCode; } set { this.UpdateField(ref this._EdiAddressCode, value, "EdiAddressCode", "ShipFromLocation"); } }
        /// <summary>
        /// No DataMember here, so data contract serialization carries this value once, under
        /// EdiAddressCode, and ToXml likewise writes only EdiAddressCode.
        /// </summary>
        public String ShipFromLocation { get { return _EdiAddressCode; } set { this.UpdateField(ref this._EdiAddressCode, value, "EdiAddressCode", "ShipFromLocation"); } }
        [DataMember]
        public String BusSysAddressCode { get { return _BusSysAddressCode; } set { this.UpdateField(ref this._BusSysAddressCode, value, "BusSysAddressCode"); } }
        /// <summary>
        /// Address type is pinned: the getter overwrites the field with 3 before returning it, and
        /// the setter ignores value and stores 3. For example, setting AddrTypeId to 5 and reading
        /// it back returns 3.
        /// </summary>
        [DataMember]
        public Int32 AddrTypeId { get { _AddrTypeId = 3; return _AddrTypeId; } set { this.UpdateField(ref this._AddrTypeId, 3, "AddrTypeId"); } }
        [DataMember]
        public String AddrName { get { return _AddrName; } set { this.UpdateField(ref this._AddrName, value, "AddrName"); } }
        [DataMember]
        public String Address1 { get { return _Address1; } set { this.UpdateField(ref this._Address1, value, "Address1"); } }
        [DataMember]
        public String Address2 { get { return _Address2; } set { this.UpdateField(ref this._Address2, value, "Address2"); } }
        [DataMember]
        public String Address3 { get { return _Address3; } set { this.UpdateField(ref this._Address3, value, "Address3"); } }
        [DataMember]
        public String Address4 { get { return _Address4; } set { this.UpdateField(ref this._Address4, value, "Address4"); } }
        [DataMember]
        public String City { get { return _City; } set { this.UpdateField(ref this._City, value, "City"); } }
        [DataMember]
        public String State { get { return _State; } set { this.UpdateField(ref this._State, value, "State"); } }
        [DataMember]
        public String Zip { get { return _Zip; } set { this.UpdateField(ref this._Zip, value, "Zip"); } }
        [DataMember]
        public String Country { get { return _Country; } set { this.UpdateField(ref this._Country, value, "Country"); } }
        [DataMember]
        public Boolean NewEntry { get { return _NewEntry; } set { this.UpdateField(ref this._NewEntry, value, "NewEntry"); } }
        [DataMember]
        public Boolean DefaultAddress { get { return _DefaultAddress; } set { this.UpdateField(ref this._DefaultAddress, value, "DefaultAddress"); } }

        private Int32 _AddressId = 0;
        private Int32 _PartnerConfigId = 0;
        private String _EdiAddressCode = String.Empty;
        private String _BusSysAddressCode = String.Empty;
        /// <summary>
        /// Starts at 3, matching the value the AddrTypeId property always stores and returns.
        /// </summary>
        private Int32 _AddrTypeId = 3;
        private String _AddrName = String.Empty;
        private String _Address1 = String.Empty;
        private String _Address2 = String.Empty;
        private String _Address3 = String.Empty;
        private String _Address4 = String.Empty;
        private String _City = String.Empty;
        private String _State = String.Empty;
        private String _Zip = String.Empty;
        private String _Country = String.Empty;
        private Boolean _NewEntry = false;
        private Boolean _DefaultAddress = false;

        public droAddress() : base()
        {
        }

        /// <summary>
        /// Writes the sixteen backing fields in declaration order. _EdiAddressCode appears once
        /// even though two properties expose it.
        /// </summary>
        public override void ToXml(XmlWriter output, bool WriteAsAttributes)
        {
            ToXml(output, WriteAsAttributes,
             this._AddressId
            , "AddressId");
            ToXml(output, WriteAsAttributes,
             this._PartnerConfigId
            , "PartnerConfigId");
            ToXml(output, WriteAsAttributes,
             this._EdiAddressCode
            , "EdiAddressCode");
            ToXml(output, WriteAsAttributes,
             this._BusSysAddressCode
            , "BusSysAddressCode");
            // Reads the field directly rather than the property; since the initializer and the
            // setter store only 3, this writes 3.
            ToXml(output, WriteAsAttributes,
             this._AddrTypeId
            , "AddrTypeId");
            ToXml(output, WriteAsAttributes,
             this._AddrName
            , "AddrName");
            ToXml(output, WriteAsAttributes,
             this._Address1
            , "Address1");
            ToXml(output, WriteAsAttributes,
             this._Address2
            , "Address2");
            ToXml(output, WriteAsAttributes,
             this._Address3
            , "Address3");
            ToXml(output, WriteAsAttributes,
             this._Address4
            , "Address4");
            ToXml(output, WriteAsAttributes,
             this._City
            , "City");
            ToXml(output, WriteAsAttributes,
             this._State
            , "State");
            ToXml(output, WriteAsAttributes,
             this._Zip
            , "Zip");
            ToXml(output, WriteAsAttributes,
             this._Country
            , "Country");
            // The two flags are written last, after the address lines and Country.
            ToXml(output, WriteAsAttributes,
             this._NewEntry
            , "NewEntry");
            ToXml(output, WriteAsAttributes,
             this._DefaultAddress
            , "DefaultAddress");
        }
    }
}
