using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace Obdalia.Int.Pub.Common.DataObjects.dsoSetupTxn
{
	/// <summary>
	/// Plug-In Item Fields
	/// </summary>
	[DataContract]
	public class droItemFields : droBaseDataRow
	{
		/// <summary>
		/// Field initializers set these defaults only for objects built with new.
		/// DataContractSerializer does not run constructors or initializers when it reads a
		/// message, so a member missing from the incoming data is left at 0, null or false rather
		/// than at the values shown here.
		/// </summary>
		int _ItemFieldID = 0;
		int _PartnerID = 0;
		int _ItemField = 0;
		string _ItemFieldDesc = String.Empty;
		string _ItemFieldType = String.Empty;
		int _ItemFieldSize = 0;
		bool _DisplayInQA = false;
		/// <summary>
		/// Plug-In Item Fields
		/// </summary>
		public droItemFields() {
		}
		/// <summary>
		/// DataMember has no explicit Name here, so the property name is the contract name.
		/// Renaming a property changes the wire format for every client.
		/// </summary>
		[DataMember]
		public int ItemFieldID
		{
			get { return this._ItemFieldID; }
			// Every setter goes through UpdateField and passes the property's own name, which is
			// how the base row learns of the change. Assigning a backing field directly skips that
			// path.
			set { UpdateField(ref this._ItemFieldID, value, "ItemFieldID"); }
		}
		[DataMember]
		public int PartnerID
		{
			get { return this._PartnerID; }
			set { UpdateField(ref this._PartnerID, value, "PartnerID"); }
		}
		[DataMember]
		public int ItemField
		{
			get { return this._ItemField; }
			set { UpdateField(ref this._ItemField, value, "ItemField"); }
		}
		[DataMember]
		public string ItemFieldDesc
		{
			get { return this._ItemFieldDesc; }
			set { UpdateField(ref this._ItemFieldDesc, value, "ItemFieldDesc"); }
		}
		[DataMember]
		public string ItemFieldType
		{
			get { return this._ItemFieldType; }
			set { UpdateField(ref this._ItemFieldType, value, "ItemFieldType"); }
		}
		[DataMember]
		public int ItemFieldSize
		{
			get { return this._ItemFieldSize; }
			set { UpdateField(ref this._ItemFieldSize, value, "ItemFieldSize"); }
		}
		[DataMember]
		public bool DisplayInQA
		{
			get { return this._DisplayInQA; }
			set { UpdateField(ref this._DisplayInQA, value, "DisplayInQA"); }
		}
		/// <summary>
		/// ToXml keeps its own list of fields, separate from the DataMember attributes. A new
		/// property must be added in both places to appear in the XML as well as on the wire. The
		/// names written are the strings passed here, not the property names.
		/// </summary>
		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _ItemFieldID, "ItemFieldID", "o");
			base.ToXml(output, WriteAsAttributes, _PartnerID, "PartnerID", "o");
			base.ToXml(output, WriteAsAttributes, _ItemField, "ItemField", "o");
			base.ToXml(output, WriteAsAttributes, _ItemFieldDesc, "ItemFieldDesc", "o");
			base.ToXml(output, WriteAsAttributes, _ItemFieldType, "ItemFieldType", "o");
			base.ToXml(output, WriteAsAttributes, _ItemFieldSize, "ItemFieldSize", "o");
			base.ToXml(output, WriteAsAttributes, _DisplayInQA, "DisplayInQA", "o");
		}
	}
	/// <summary>
	/// BSP Import Documents
	/// </summary>
	[DataContract]
	public class droImportDocuments : droBaseDataRow
	{
		/// <summary>
		/// This type shares BspFormatID, BspPlugInID, FormatType and FormatName with
		/// droShippingDocuments. Only this type also carries EntityAlias.
		/// </summary>
		int _BspFormatID = 0;
		int _BspPlugInID = 0;
		int _FormatType = 0;
		string _FormatName = String.Empty;
		string _EntityAlias = String.Empty;
		/// <summary>
		/// BSP Import Documents
		/// </summary>
		public droImportDocuments() {
		}
		[DataMember]
		public int BspFormatID
		{
			get { return this._BspFormatID; }
			set { UpdateField(ref this._BspFormatID, value, "BspFormatID"); }
		}
		[DataMember]
		public int BspPlugInID
		{
			get { return this._BspPlugInID; }
			set { UpdateField(ref this._BspPlugInID, value, "BspPlugInID"); }
		}
		[DataMember]
		public int FormatType
		{
			get { return this._FormatType; }
			set { UpdateField(ref this._FormatType, value, "FormatType"); }
		}
		[DataMember]
		public string FormatName
		{
			get { return this._FormatName; }
			set { UpdateField(ref this._FormatName, value, "FormatName"); }
		}
		[DataMember]
		public string EntityAlias
		{
			get { return this._EntityAlias; }
			set { UpdateField(ref this._EntityAlias, value, "EntityAlias"); }
		}
		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _BspFormatID, "BspFormatID", "o");
			base.ToXml(output, WriteAsAttributes, _BspPlugInID, "BspPlugInID", "o");
			base.ToXml(output, WriteAsAttributes, _FormatType, "FormatType", "o");
			base.ToXml(output, WriteAsAttributes, _FormatName, "FormatName", "o");
			base.ToXml(output, WriteAsAttributes, _EntityAlias, "EntityAlias", "o");
		}
	}
	/// <summary>
	/// BSP Shipping Documents
	/// </summary>
	[DataContract]
	public class droShippingDocuments : droBaseDataRow
	{
		/// <summary>
		/// This type has the same first four members as droImportDocuments but is a separate
		/// contract type. A list of one cannot be sent where the other is expected.
		/// </summary>
		int _BspFormatID = 0;
		int _BspPlugInID = 0;
		int _FormatType = 0;
		string _FormatName = String.Empty;

		/// <summary>
		/// BSP Shipping Documents
		/// </summary>
		public droShippingDocuments() {
		}
		[DataMember]
		public int BspFormatID
		{
			get { return this._BspFormatID; }
			set { UpdateField(ref this._BspFormatID, value, "BspFormatID"); }
		}
		[DataMember]
		public int BspPlugInID
		{
			get { return this._BspPlugInID; }
			set { UpdateField(ref this._BspPlugInID, value, "BspPlugInID"); }
		}
		[DataMember]
		public int FormatType
		{
			get { return this._FormatType; }
			set { UpdateField(ref this._FormatType, value, "FormatType"); }
		}
		[DataMember]
		public string FormatName
		{
			get { return this._FormatName; }
			set { UpdateField(ref this._FormatName, value, "FormatName"); }
		}
		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _BspFormatID, "BspFormatID", "o");
			base.ToXml(output, WriteAsAttributes, _BspPlugInID, "BspPlugInID", "o");
			base.ToXml(output, WriteAsAttributes, _FormatType, "FormatType", "o");
			base.ToXml(output, WriteAsAttributes, _FormatName, "FormatName", "o");
		}
	}
	/// <summary>
	/// Setup Auto Turnaround Settings
	/// </summary>
	[DataContract]
	public class droAutomaticTurnaroundDocSetting : droBaseDataRow
	{
		/// <summary>
		/// Nine members are kept, but ToXml writes only five of them. Code that round-trips through
		/// XML rather than the data contract loses the rest.
		/// </summary>
		private int _iAutomaticTurnaroundID = 0;
		private int _iPlugInConfigID = 0;
		private int _iAutoPlugInConfigID = 0;
		private string _sAutoTxnName = string.Empty;
		private string _sSourceTxnName = string.Empty;
		private bool _bAutoSendTxn = false;
		private bool _bNotifyOnError = false;
		private string _sEmailAssignees = string.Empty;
		/// <summary>
		/// DocIndex starts at -1. A row that is never given an index writes -1 to the XML rather
		/// than 0.
		/// </summary>
		private int _iDocIndex = -1;

		/// <summary>
		/// Setup Auto Turnaround Settings
		/// </summary>
		public droAutomaticTurnaroundDocSetting()
		{ }

		/// <summary>
		/// Auto Turnaround ID
		/// </summary>
		[DataMember]
		public int AutomaticTurnaroundID
		{
			get { return _iAutomaticTurnaroundID; }
			set { this.UpdateField(ref this._iAutomaticTurnaroundID, value, "AutomaticTurnaroundID"); }
		}
		/// <summary>
		/// Partner Setting ID
		/// </summary>
		[DataMember]
		public int PlugInConfigID
		{
			get { return _iPlugInConfigID; }
			set { this.UpdateField(ref this._iPlugInConfigID, value, "PlugInConfigID"); }
		}
		/// <summary>
		/// PartnerSetting ID (auto transaction to generate)
		/// </summary>
		[DataMember]
		public int AutoPlugInConfigID
		{
			get { return _iAutoPlugInConfigID; }
			set { this.UpdateField(ref this._iAutoPlugInConfigID, value, "AutoPlugInConfigID"); }
		}
		/// <summary>
		/// Auto Transaction Name
		/// </summary>
		[DataMember]
		public string AutoTxnName
		{
			get { return _sAutoTxnName; }
			set { this.UpdateField(ref this._sAutoTxnName, value, "AutoTxnName"); }
		}
		/// <summary>
		/// Source Transaction Name
		/// </summary>
		[DataMember]
		public string SourceTxnName
		{
			get { return _sSourceTxnName; }
			set { this.UpdateField(ref this._sSourceTxnName, value, "SourceTxnName"); }
		}

		[DataMember]
		public bool AutoSendTxn
		{
			get { return _bAutoSendTxn; }
			set { this.UpdateField(ref this._bAutoSendTxn, value, "AutoSendTxn"); }
		}
		[DataMember]
		public bool NotifyOnError
		{
			get { return _bNotifyOnError; }
			set { this.UpdateField(ref this._bNotifyOnError, value, "NotifyOnError"); }
		}
		/// <summary>
		/// Email Assignees
		/// </summary>
		[DataMember]
		public string EmailAssignees
		{
			get { return _sEmailAssignees; }
			set { this.UpdateField(ref this._sEmailAssignees, value, "EmailAssignees"); }
		}
		[DataMember]
		public int DocIndex
		{
			get { return _iDocIndex; }
			set { this.UpdateField(ref this._iDocIndex, value, "DocIndex"); }
		}

		/// <summary>
		/// The turnaround ID, the second config ID and the two transaction names are not written by
		/// this method. They travel only through the data contract.
		/// </summary>
		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _iPlugInConfigID, "PlugInConfigID", "o");
			// AutoSendTxn is written under the name AutoSend, so anything reading this XML must
			// look for AutoSend and not for the property name. The other names written here match
			// their properties.
			base.ToXml(output, WriteAsAttributes, _bAutoSendTxn, "AutoSend", "o");
			base.ToXml(output, WriteAsAttributes, _bNotifyOnError, "NotifyOnError", "o");
			base.ToXml(output, WriteAsAttributes, _sEmailAssignees, "EmailAssignees", "o");
			base.ToXml(output, WriteAsAttributes, _iDocIndex, "DocIndex", "o");
		}
	}
	/// <summary>
	/// Auto Turnaround Doc List for Partner
	/// </summary>
	[DataContract]
	public class droAutomaticTurnaroundDoc : droBaseDataRow
	{
		private int _iPlugInConfigID = 0;
		private string _sTxnName = string.Empty;

		/// <summary>
		/// Auto Turnaround Doc List for Partner
		/// </summary>
		public droAutomaticTurnaroundDoc()
		{ }

		/// <summary>
		/// Partner Setting ID
		/// </summary>
		[DataMember]
		public int PlugInConfigID
		{
			get { return _iPlugInConfigID; }
			set { this.UpdateField(ref this._iPlugInConfigID, value, "PlugInConfigID"); }
		}
		/// <summary>
		/// Transaction Name
		/// </summary>
		[DataMember]
		public string TxnName
		{
			get { return _sTxnName; }
			set { this.UpdateField(ref this._sTxnName, value, "TxnName"); }
		}

		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _iPlugInConfigID, "PlugInConfigID", "o");
			base.ToXml(output, WriteAsAttributes, _sTxnName, "TxnName", "o");
		}
	}
	/// <summary>
	/// Turnaround document formats that support appendSegment
	/// </summary>
	[DataContract]
	public class droTurnaroundDocFormats : droBaseDataRow
	{
		/// <summary>
		/// droFlatFileDocFormats has the same two members, but the two remain distinct contract
		/// types on the wire.
		/// </summary>
		private int _iBspFormatID = 0;
		private string _sFormatName = "";

		/// <summary>
		/// Source Txn Formats and Support
		/// </summary>
		public droTurnaroundDocFormats() {}

		[DataMember]
		public int BspFormatID
		{
			get { return _iBspFormatID; }
			set { this.UpdateField(ref this._iBspFormatID, value, "BspFormatID"); }
		}
		[DataMember]
		public string FormatName
		{
			get { return _sFormatName; }
			set { this.UpdateField(ref this._sFormatName, value, "FormatName"); }
		}

		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _iBspFormatID, "BspFormatID", "o");
			base.ToXml(output, WriteAsAttributes, _sFormatName, "FormatName", "o");
		}
	}
	/// <summary>
	/// Type Of Flat File Import Doc Formats
	/// </summary>
	[DataContract]
	public class droFlatFileDocFormats : droBaseDataRow
	{
		private int _iBspFormatID = 0;
		private string _sFormatName = "";

		/// <summary>
		/// Type Of Flat File Import Doc Formats
		/// </summary>
		public droFlatFileDocFormats()
		{
		}

		/// <summary>
		/// Extracted File Type
		/// </summary>
		[DataMember]
		public int BspFormatID
		{
			get { return _iBspFormatID; }
			set { this.UpdateField(ref this._iBspFormatID, value, "BspFormatID"); }
		}
		/// <summary>
		/// File Types Extracted From Source Document
		/// </summary>
		[DataMember]
		public string FormatName
		{
			get { return _sFormatName; }
			set { this.UpdateField(ref this._sFormatName, value, "FormatName"); }
		}

		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _iBspFormatID, "BspFormatID", "o");
			base.ToXml(output, WriteAsAttributes, _sFormatName, "FormatName", "o");
		}
	}
	/// <summary>
	/// Maps and Their Tokens
	/// </summary>
	[DataContract]
	public class droTokenInfoPerMap : droBaseDataRow
	{
		/// <summary>
		/// The -1 defaults apply only to records created with new. A deserialized record that lacks
		/// these members gets 0 instead.
		/// </summary>
		private int _iPlugInConfigID = -1;
		private int _iTokenID = -1;
		private string _sTokenDisplayName = "";
		private bool _bTokenTypeIsDate = false;

		/// <summary>
		/// Maps and Their Tokens
		/// </summary>
		public droTokenInfoPerMap()
		{ }

		/// <summary>
		/// Plug In Setting ID
		/// </summary>
		[DataMember]
		public int PlugInConfigID
		{
			get { return _iPlugInConfigID; }
			set { this.UpdateField(ref this._iPlugInConfigID, value, "PlugInConfigID"); }
		}
		/// <summary>
		/// Custom Token ID
		/// </summary>
		[DataMember]
		public int TokenID
		{
			get { return _iTokenID; }
			set { this.UpdateField(ref this._iTokenID, value, "TokenID"); }
		}
		[DataMember]
		public string TokenDisplayName
		{
			get { return _sTokenDisplayName; }
			set { this.UpdateField(ref this._sTokenDisplayName, value, "TokenDisplayName"); }
		}
		[DataMember]
		public bool TokenTypeIsDate
		{
			get { return _bTokenTypeIsDate; }
			set { this.UpdateField(ref this._bTokenTypeIsDate, value, "TokenTypeIsDate"); }
		}

		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _iPlugInConfigID, "PlugInConfigID", "o");
			base.ToXml(output, WriteAsAttributes, _iTokenID, "TokenID", "o");
			base.ToXml(output, WriteAsAttributes, _sTokenDisplayName, "TokenDisplayName", "o");
			base.ToXml(output, WriteAsAttributes, _bTokenTypeIsDate, "TokenTypeIsDate", "o");
		}
	}
	/// <summary>
	/// Custom Values for Export file name
	/// </summary>
	[DataContract]
	public class droCustomExportFileNames : droBaseDataRow
	{
		/// <summary>
		/// Most numeric defaults here are -1, while SequenceResetAfter alone defaults to 0. Keep
		/// that difference in mind when testing for an unset value.
		/// </summary>
		private int _iCustomizationID = -1;
		private int _iPlugInConfigID = -1;
		private string _sExportFileName = "";
		private int _iFilePosition = -1;
		private int _iFieldCategory = -1;
		private string _sFieldValue = "";
		private string _sFieldValueDateFormat = "";
		private DateTime? _dtSequenceResetStartDate = null;
		/// <summary>
		/// The type is nullable, but the field starts at 0 and not null. A new record therefore
		/// writes 0 to the XML until a value or null is assigned.
		/// </summary>
		private int? _iSequenceResetAfter = 0;
		private string _sSequenceResetAfterUnitOfMeasure = "";
		private DateTime? _dtSequenceNextResetDate = null;
		private bool _bTokenNoLongerExistsInMap = false;

		/// <summary>
		/// Custom Values for Export file name
		/// </summary>
		public droCustomExportFileNames()
		{ }

		/// <summary>
		/// Custom Export File Name IDs
		/// </summary>
		[DataMember]
		public int CustomizationID
		{
			get { return _iCustomizationID; }
			set { this.UpdateField(ref this._iCustomizationID, value, "CustomizationID"); }
		}
		/// <summary>
		/// Partner Setting ID 
		/// </summary>
		[DataMember]
		public int PlugInConfigID
		{
			get { return _iPlugInConfigID; }
			set { this.UpdateField(ref this._iPlugInConfigID, value, "PlugInConfigID"); }
		}
		/// <summary>
		/// Export File Name
		/// </summary>
		[DataMember]
		public string ExportFileName
		{
			get { return _sExportFileName; }
			set { this.UpdateField(ref this._sExportFileName, value, "ExportFileName"); }
		}
		/// <summary>
		/// File Position (order of the params in the file name)
		/// </summary>
		[DataMember]
		public int FilePosition
		{
			get { return _iFilePosition; }
			set { this.UpdateField(ref this._iFilePosition, value, "FilePosition"); }
		}
		/// <summary>
		/// Field Category (value of operation to perform on a field)
		/// </summary>
		[DataMember]
		public int FieldCategory
		{
			get { return _iFieldCategory; }
			set { this.UpdateField(ref this._iFieldCategory, value, "FieldCategory"); }
		}
		/// <summary>
		/// Field Value
		/// </summary>
		[DataMember]
		public string FieldValue
		{
			get { return _sFieldValue; }
			set { this.UpdateField(ref this._sFieldValue, value, "FieldValue"); }
		}
		[DataMember]
		public string FieldValueDateFormat
		{
			get { return _sFieldValueDateFormat; }
			set { this.UpdateField(ref this._sFieldValueDateFormat, value, "FieldValueDateFormat"); }
		}
		/// <summary>
		/// [INCREMENTAL Field Category Only] First date of first reset
		/// </summary>
		[DataMember]
		public DateTime? SequenceResetStartDate
		{
			// DateTime is a value type, so returning the stored nullable already hands back a
			// copy. Both branches give the same result as returning the field itself.
			get
			{
				if (!_dtSequenceResetStartDate.HasValue) { return null; }
				else { return new Nullable<DateTime>(_dtSequenceResetStartDate.Value); }
			}
			// A null value still goes through UpdateField, so clearing the date is handled the
			// same way as setting one.
			set
			{
				if (!value.HasValue) 
					{ UpdateField(ref this._dtSequenceResetStartDate, value, "SequenceResetStartDate"); }
				else 
					{ UpdateField(ref this._dtSequenceResetStartDate, new Nullable<DateTime>(value.Value), "SequenceResetStartDate"); }
			}
		}
		/// <summary>
		/// [INCREMENTAL Field Category Only] Integer value representing how often reset (restart back to lowest sequence) should take place
		/// </summary>
		[DataMember]
		public int? SequenceResetAfter
		{
			// This value is read together with SequenceResetAfterUnitOfMeasure. For example, 6
			// with unit code 4 describes a restart every six months, and 2 with unit code 3
			// describes one every two weeks.
			get { return _iSequenceResetAfter; }
			set { this.UpdateField(ref this._iSequenceResetAfter, value, "SequenceResetAfter"); }
		}
		/// <summary>
		/// [INCREMENTAL Field Category Only] Unit of Measure of how often reset (restart back to lowest sequence) should take place
		///		Expected values: 1 - Don't use Sequence Resets
		///		                 2 - Days
		///		                 3 - Weeks
		///		                 4 - Months
		///		                 5 - Years
		/// </summary>
		[DataMember]
		public string SequenceResetAfterUnitOfMeasure
		{
			// The unit is held as text, so the codes listed above travel as strings, for example
			// "2" for days.
			get { return _sSequenceResetAfterUnitOfMeasure; }
			set { this.UpdateField(ref this._sSequenceResetAfterUnitOfMeasure, value, "SequenceResetAfterUnitOfMeasure"); }
		}
		/// <summary>
		/// [INCREMENTAL Field Category Only] Date the next sequence reset should take place
		/// </summary>
		[DataMember]
		public DateTime? SequenceNextResetDate
		{
			get
			{
				if (!_dtSequenceNextResetDate.HasValue) { return null; }
				else { return new Nullable<DateTime>(_dtSequenceNextResetDate.Value); }
			}
			set
			{
				if (!value.HasValue) 
					{ UpdateField(ref this._dtSequenceNextResetDate, value, "SequenceNextResetDate"); }
				else 
					{ UpdateField(ref this._dtSequenceNextResetDate, new Nullable<DateTime>(value.Value), "SequenceNextResetDate"); }
			}
		}
		/// <summary>
		/// Used by transaction UI to indicate that corresponding Map was updated and that this token no loner exists in it and should be removed from DB
		/// </summary>
		[DataMember]
		public Boolean TokenNoLongerExistsInMap
		{
			// The flag is written to XML with the rest of the row. A row marked this way still
			// appears in the output until it is actually removed.
			get { return this._bTokenNoLongerExistsInMap; }
			set { this.UpdateField(ref this._bTokenNoLongerExistsInMap, value, "TokenNoLongerExistsInMap"); }
		}

		/// <summary>
		/// The fields written here do not match the DataMember list one for one. When adding or
		/// renaming a member, check both lists.
		/// </summary>
		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _iCustomizationID, "CustomizationID", "o");
			base.ToXml(output, WriteAsAttributes, _iPlugInConfigID, "PlugInConfigID", "o");
			base.ToXml(output, WriteAsAttributes, _iFilePosition, "FilePosition", "o");
			base.ToXml(output, WriteAsAttributes, _iFieldCategory, "FieldCategory", "o");
			base.ToXml(output, WriteAsAttributes, _sFieldValue, "FieldValue", "o");
			base.ToXml(output, WriteAsAttributes, _sFieldValueDateFormat, "FieldValueDateFormat", "o");
			// The nullable dates and the nullable count are passed to the base writer as they are,
			// so a null date reaches it as null.
			base.ToXml(output, WriteAsAttributes, _dtSequenceResetStartDate, "SequenceResetStartDate", "o");
			base.ToXml(output, WriteAsAttributes, _iSequenceResetAfter, "SequenceResetAfter", "o");
			base.ToXml(output, WriteAsAttributes, _sSequenceResetAfterUnitOfMeasure, "SequenceResetAfterUnitOfMeasure", "o");
			base.ToXml(output, WriteAsAttributes, _dtSequenceNextResetDate, "SequenceNextResetDate", "o");
			base.ToXml(output, WriteAsAttributes, _bTokenNoLongerExistsInMap, "TokenNoLongerExistsInMap", "o");
		}
	}
	/// <summary>
	/// Custom Bin Definitions
	/// </summary>
	[DataContract]
	public class droAS2DocTypeFolderSettings : droBaseDataRow
	{
		/// <summary>
		/// The defaults are -1 for the numbers and empty strings for the text. As with the other
		/// records, they hold only for instances built with new, not for deserialized ones.
		/// </summary>
		private int _iFolderSettingID = -1;
		private int _iPlugInConfigID = -1;
		private string _sDocumentType = "";
		private int _iOrderPrecedence = -1;
		private int _iFieldToken = -1;
		private int _iFieldOperator = -1;
		/// <summary>
		/// The property name, spelling included, is both the data contract member name and the XML
		/// name. Renaming it changes what clients send and receive.
		/// </summary>
		private string _sFieldComparsionValue = "";
		private string _sSubFolder = "";
		private bool _bTokenNoLongerExistsInMap = false;

		/// <summary>
		/// Custom Bin Definitions
		/// </summary>
		public droAS2DocTypeFolderSettings()
		{ }

		/// <summary>
		/// Internal ID to use for Datagrid
		/// </summary>
		[DataMember]
		public int FolderSettingID
		{
			get { return _iFolderSettingID; }
			set { this.UpdateField(ref this._iFolderSettingID, value, "FolderSettingID"); }
		}
		/// <summary>
		/// Partner Setting ID 
		/// </summary>
		[DataMember]
		public int PlugInConfigID
		{
			get { return _iPlugInConfigID; }
			set { this.UpdateField(ref this._iPlugInConfigID, value, "PlugInConfigID"); }
		}
		/// <summary>
		/// Document Type
		/// </summary>
		[DataMember]
		public string DocumentType
		{
			get { return _sDocumentType; }
			set { this.UpdateField(ref this._sDocumentType, value, "DocumentType"); }
		}
		/// <summary>
		/// Custom Setting Order of Precedence
		/// </summary>
		[DataMember]
		public int OrderPrecedence
		{
			get { return _iOrderPrecedence; }
			set { this.UpdateField(ref this._iOrderPrecedence, value, "OrderPrecedence"); }
		}
		/// <summary>
		/// Field to Look at
		/// </summary>
		[DataMember]
		public int FieldToken
		{
			get { return _iFieldToken; }
			set { this.UpdateField(ref this._iFieldToken, value, "FieldToken"); }
		}
		/// <summary>
		/// Type of Evaluation to Perform
		/// </summary>
		[DataMember]
		public int FieldOperator
		{
			get { return _iFieldOperator; }
			set { this.UpdateField(ref this._iFieldOperator, value, "FieldOperator"); }
		}
		/// <summary>
		/// Value to Put in Compare Statement
		/// </summary>
		[DataMember]
		public string FieldComparsionValue
		{
			get { return _sFieldComparsionValue; }
			set { this.UpdateField(ref this._sFieldComparsionValue, value, "FieldComparsionValue"); }
		}
		/// <summary>
		/// SubFolder Path If Compared Is True
		/// </summary>
		[DataMember]
		public string SubFolder
		{
			get { return _sSubFolder; }
			set { this.UpdateField(ref this._sSubFolder, value, "SubFolder"); }
		}
		/// <summary>
		/// Used by transaction UI to indicate that corresponding Map was updated and that this token no loner exists in it and should be removed from DB
		/// </summary>
		[DataMember]
		public Boolean TokenNoLongerExistsInMap
		{
			get { return this._bTokenNoLongerExistsInMap; }
			set { this.UpdateField(ref this._bTokenNoLongerExistsInMap, value, "TokenNoLongerExistsInMap"); }
		}

		/// <summary>
		/// The written order follows this list, not the order of the properties. Readers of the
		/// element form must not rely on property order.
		/// </summary>
		public override void ToXml(XmlWriter output, bool WriteAsAttributes)
		{
			base.ToXml(output, WriteAsAttributes, _iFolderSettingID, "FolderSettingID", "o");
			base.ToXml(output, WriteAsAttributes, _iPlugInConfigID, "PlugInConfigID", "o");
			base.ToXml(output, WriteAsAttributes, _iOrderPrecedence, "OrderPrecedence", "o");
			base.ToXml(output, WriteAsAttributes, _iFieldToken, "FieldToken", "o");
			base.ToXml(output, WriteAsAttributes, _iFieldOperator, "FieldOperator", "o");
			base.ToXml(output, WriteAsAttributes, _sFieldComparsionValue, "FieldComparsionValue", "o");
			base.ToXml(output, WriteAsAttributes, _sSubFolder, "SubFolder", "o");
			base.ToXml(output, WriteAsAttributes, _bTokenNoLongerExistsInMap, "TokenNoLongerExistsInMap", "o");
		}
	}
}
