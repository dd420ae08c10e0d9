/*
 * Holds one row of BSP company settings as private fields with defaults, each exposed through a
 * public property. These settings cover launch paths and parameters, file extensions, network
 * paths, format codes, batching, and shipping, label and inventory options. Every setter goes
 * through the inherited UpdateField, passing the backing field by reference and a name string
 * equal to the property name, so whatever UpdateField does on assignment happens for every
 * property alike. The row leaves the process in two ways: data contract serialization through the
 * [DataMember] properties, and the ToXml override, which writes values one by one through
 * inherited ToXml overloads. No call order is needed; the constructor adds nothing to the field
 * initializers.
 */
using System.Runtime.Serialization;


namespace Obdalia.Int.Pub.Common.DataObjects.dsoTransactionList
{
	/// <summary>
	/// Only members marked [DataMember] take part in data contract serialization, and here those
	/// are the properties, not the fields. So the serialized names are the property names (IsHidden
	/// rather than _bIsHidden), and an incoming value arrives through the setter and so through
	/// UpdateField. DataContractSerializer builds such objects without running constructors or
	/// field initializers, so a row it creates gets its values only from the incoming data, not
	/// from the defaults below.
	/// </summary>
	[DataContract]
	public class droBspCompanys : droBaseDataRow
	{
		#region Private Variables

		/// <summary>
		/// Defaults for a row built with new: ids and format codes start at 0, flags at false, and
		/// strings at string.Empty rather than null, so every string field is non-null on a freshly
		/// constructed row.
		/// </summary>
		private int _BspCompanyID = 0;
		private string _ExportLaunchParams = string.Empty;
		private string _ImportLaunchParams = string.Empty;
		private string _LabelExportLaunchParams = string.Empty;
		/// <summary>
		/// A byte, so the stored value is limited to 0 through 255; this class gives no meaning to
		/// particular values, and the same holds for the shipping and inventory selection bytes
		/// further down.
		/// </summary>
		private byte _ImportFileSelection = 0;
		private bool _UseAutoLaunch = false;
		private bool _UseLabelAutoLaunch = false;
		private bool _PromptOnExportDirClear = false;
		private bool _PromptOnLabelExportDirClear = false;
		private bool _UseGenericExportFormat = false;
		private int _CustEdiId = 0;
		private string _EdiAlias = string.Empty;
		private int _BspPlugInID = 0;
		private string _ExportFileExt = string.Empty;
		private string _ImportFileExt = string.Empty;
		private string _BSPName = string.Empty;
		private string _CompanyName = string.Empty;
		private string _LabelExportFileExt = string.Empty;
		private int _FrameworkFormats = 0;
		private int _ExportFrameworkFormats = 0;
		private int _ImportFrameworkFormats = 0;
		private int _FlatFileFormats = 0;
		private int _CloudFormats = 0;
		private int _CloudFrameworkFormats = 0;
		private int _ExportCloudFrameworkFormats = 0;
		private int _ImportCloudFrameworkFormats = 0;
		private int _RestApiFormats = 0;
		private int _IntegrationAS2Formats = 0;
		/// <summary>
		/// These five fields carry an i prefix, but their properties and XML names drop it
		/// (CloudFlatFileFormats and so on), so code that looks them up by name must use the
		/// unprefixed form.
		/// </summary>
		private int _iCloudFlatFileFormats = 0;
		private int _iCloudShipImportFormats = 0;
		private int _iNonCloudShipImportFormats = 0;
		private int _iCloudShipExportFormats = 0;
		private int _iNonCloudShipExportFormats = 0;
		private string _ImportFileNetworkPath = string.Empty;
		private string _ExportFileNetworkPath = string.Empty;
		private string _LabelExportFileNetworkPath = string.Empty;
		private string _FrameworkConfig = string.Empty;
		private bool _ImportFlatFileBatchingEnabled = false;
		private bool _ExportFlatFileBatchingEnabled = false;
		/// <summary>
		/// Both batch sizes start at 1, not 0, so a fresh row that has batching switched on already
		/// holds a positive size; this class does no range check before passing a new size to
		/// UpdateField.
		/// </summary>
		private int _ImportFlatFileBatchSize = 1;
		private int _ExportFlatFileBatchSize = 1;
		private string _PlugInHeader = string.Empty;
		private string _ExportLaunchPath = string.Empty;
		private string _ImportLaunchPath = string.Empty;
		private string _LabelExportLaunchPath = string.Empty;
		private string _ExportLaunchNetworkPath = string.Empty;
		private string _ImportLaunchNetworkPath = string.Empty;
		private string _LabelExportLaunchNetworkPath = string.Empty;
		private bool _ShippingPromptOnExportDirClear = false;
		private string _ShippingExportFileExt = string.Empty;
		private bool _ShippingUseUniqueExportFileName = false;
		private bool _UseUniqueExportFileName = false;
		private byte _ShippingImportFileSelection = 0;
		private string _ShippingImportNetworkPath = string.Empty;
		private string _ShippingImportFileExt = string.Empty;
		private string _ShippingImportType = string.Empty;
		private string _ShippingExportNetworkPath = string.Empty;
		/// <summary>
		/// HighVolume is the only flag in this class that starts as true, so a fresh row reports
		/// high volume until a caller sets it to false.
		/// </summary>
		private bool _HighVolume = true;
		private bool _LabelSelection = false;
		private bool _IsEnhancedSort = false;
		/// <summary>
		/// Starts at 100 rather than 0; no bound is checked in this class, so any int a caller sets
		/// is handed to UpdateField as given.
		/// </summary>
		private int _LabelsPerDocument = 100;
		/// <summary>
		/// The b prefix appears only on the field; the property, the data contract name and the XML
		/// name are all IsHidden.
		/// </summary>
		private bool _bIsHidden = false;
		private byte _InventoryImportFileSelection = 0;
		private string _InventoryImportFilePath = string.Empty;
		private string _AS2ToID = string.Empty;
		private int _DefaultEncoding = 0;
		#endregion




		#region Public Properties

		/// <summary>
		/// Every property in this region follows one pattern: the getter returns the backing field,
		/// and the setter passes that field by reference to UpdateField with the new value and the
		/// property's own name as a string literal. The literal is typed by hand, so renaming a
		/// property without changing it leaves UpdateField given the old name.
		/// </summary>
		[DataMember]
		public int BspCompanyID
		{
			get { return _BspCompanyID; }
			set { UpdateField(ref _BspCompanyID, value, "BspCompanyID"); }
		}

		[DataMember]
		public string ExportLaunchParams
		{
			get { return _ExportLaunchParams; }
			set { UpdateField(ref _ExportLaunchParams, value, "ExportLaunchParams"); }
		}

		[DataMember]
		public string ImportLaunchParams
		{
			get { return _ImportLaunchParams; }
			set { UpdateField(ref _ImportLaunchParams, value, "ImportLaunchParams"); }
		}

		[DataMember]
		public string LabelExportLaunchParams
		{
			get { return _LabelExportLaunchParams; }
			set { UpdateField(ref _LabelExportLaunchParams, value, "LabelExportLaunchParams"); }
		}

		/// <summary>
		/// The setter takes a byte, so a caller holding an int must cast it, and values above 255
		/// cannot be stored here.
		/// </summary>
		[DataMember]
		public byte ImportFileSelection
		{
			get { return _ImportFileSelection; }
			set { UpdateField(ref _ImportFileSelection, value, "ImportFileSelection"); }
		}

		[DataMember]
		public bool UseAutoLaunch
		{
			get { return _UseAutoLaunch; }
			set { UpdateField(ref _UseAutoLaunch, value, "UseAutoLaunch"); }
		}

		[DataMember]
		public bool UseLabelAutoLaunch
		{
			get { return _UseLabelAutoLaunch; }
			set { UpdateField(ref _UseLabelAutoLaunch, value, "UseLabelAutoLaunch"); }
		}

		[DataMember]
		public bool PromptOnExportDirClear
		{
			get { return _PromptOnExportDirClear; }
			set { UpdateField(ref _PromptOnExportDirClear, value, "PromptOnExportDirClear"); }
		}

		[DataMember]
		public bool PromptOnLabelExportDirClear
		{
			get { return _PromptOnLabelExportDirClear; }
			set { UpdateField(ref _PromptOnLabelExportDirClear, value, "PromptOnLabelExportDirClear"); }
		}

		[DataMember]
		public bool UseGenericExportFormat
		{
			get { return _UseGenericExportFormat; }
			set { UpdateField(ref _UseGenericExportFormat, value, "UseGenericExportFormat"); }
		}

		[DataMember]
		public int BspPlugInID
		{
			get { return _BspPlugInID; }
			set { UpdateField(ref _BspPlugInID, value, "BspPlugInID"); }
		}

		[DataMember]
		public int CustEdiId
		{
			get { return _CustEdiId; }
			set { UpdateField(ref _CustEdiId, value, "CustEdiId"); }
		}

		[DataMember]
		public string EdiAlias
		{
			get { return _EdiAlias; }
			set { UpdateField(ref _EdiAlias, value, "EdiAlias"); }
		}

		[DataMember]
		public string ExportFileExt
		{
			get { return _ExportFileExt; }
			set { UpdateField(ref _ExportFileExt, value, "ExportFileExt"); }
		}

		[DataMember]
		public string ImportFileExt
		{
			get { return _ImportFileExt; }
			set { UpdateField(ref _ImportFileExt, value, "ImportFileExt"); }
		}

		[DataMember]
		public string BSPName
		{
			get { return _BSPName; }
			set { UpdateField(ref _BSPName, value, "BSPName"); }
		}

		[DataMember]
		public string CompanyName
		{
			get { return _CompanyName; }
			set { UpdateField(ref _CompanyName, value, "CompanyName"); }
		}

		[DataMember]
		public string LabelExportFileExt
		{
			get { return _LabelExportFileExt; }
			set { UpdateField(ref _LabelExportFileExt, value, "LabelExportFileExt"); }
		}

		/// <summary>
		/// The Formats properties are plain ints stored as given; this class neither combines nor
		/// checks them, so any meaning for their values rests with the code that sets and reads
		/// them.
		/// </summary>
		[DataMember]
		public int FrameworkFormats
		{
			get { return _FrameworkFormats; }
			set { UpdateField(ref _FrameworkFormats, value, "FrameworkFormats"); }
		}

		[DataMember]
		public int ExportFrameworkFormats
		{
			get { return _ExportFrameworkFormats; }
			set { UpdateField(ref _ExportFrameworkFormats, value, "ExportFrameworkFormats"); }
		}

		[DataMember]
		public int ImportFrameworkFormats
		{
			get { return _ImportFrameworkFormats; }
			set { UpdateField(ref _ImportFrameworkFormats, value, "ImportFrameworkFormats"); }
		}

		/// <summary>
		/// The batching flag and the batch size below are separate values; setting one leaves the
		/// other untouched, so a row can hold a size with batching off or batching on with the
		/// default size of 1.
		/// </summary>
		[DataMember]
		public bool ImportFlatFileBatchingEnabled
		{
			get { return _ImportFlatFileBatchingEnabled; }
			set { UpdateField(ref _ImportFlatFileBatchingEnabled, value, "ImportFlatFileBatchingEnabled"); }
		}

		[DataMember]
		public bool ExportFlatFileBatchingEnabled
		{
			get { return _ExportFlatFileBatchingEnabled; }
			set { UpdateField(ref _ExportFlatFileBatchingEnabled, value, "ExportFlatFileBatchingEnabled"); }
		}

		[DataMember]
		public int ImportFlatFileBatchSize
		{
			get { return _ImportFlatFileBatchSize; }
			set { UpdateField(ref _ImportFlatFileBatchSize, value, "ImportFlatFileBatchSize"); }
		}

		[DataMember]
		public int ExportFlatFileBatchSize
		{
			get { return _ExportFlatFileBatchSize; }
			set { UpdateField(ref _ExportFlatFileBatchSize, value, "ExportFlatFileBatchSize"); }
		}

		[DataMember]
		public int FlatFileFormats
		{
			get { return _FlatFileFormats; }
			set { UpdateField(ref _FlatFileFormats, value, "FlatFileFormats"); }
		}

		[DataMember]
		public int CloudFormats
		{
			get { return _CloudFormats; }
			set { UpdateField(ref _CloudFormats, value, "CloudFormats"); }
		}

		[DataMember]
		public int CloudFrameworkFormats
		{
			get { return _CloudFrameworkFormats; }
			set { UpdateField(ref _CloudFrameworkFormats, value, "CloudFrameworkFormats"); }
		}

		[DataMember]
		public int ExportCloudFrameworkFormats
		{
			get { return _ExportCloudFrameworkFormats; }
			set { UpdateField(ref _ExportCloudFrameworkFormats, value, "ExportCloudFrameworkFormats"); }
		}

		[DataMember]
		public int ImportCloudFrameworkFormats
		{
			get { return _ImportCloudFrameworkFormats; }
			set { UpdateField(ref _ImportCloudFrameworkFormats, value, "ImportCloudFrameworkFormats"); }
		}

		[DataMember]
		public int RestApiFormats
		{
			get { return _RestApiFormats; }
			set { UpdateField(ref _RestApiFormats, value, "RestApiFormats"); }
		}

		[DataMember]
		public int IntegrationAS2Formats
		{
			get { return _IntegrationAS2Formats; }
			set { UpdateField(ref _IntegrationAS2Formats, value, "IntegrationAS2Formats"); }
		}

		/// <summary>
		/// Reads and writes _iCloudFlatFileFormats, but the name given to UpdateField is the
		/// property name, not the field name; the four ship-format properties below follow the same
		/// rule.
		/// </summary>
		[DataMember]
		public int CloudFlatFileFormats
		{
			get { return _iCloudFlatFileFormats; }
			set { UpdateField(ref _iCloudFlatFileFormats, value, "CloudFlatFileFormats"); }
		}

		[DataMember]
		public int CloudShipImportFormats
		{
			get { return _iCloudShipImportFormats; }
			set { UpdateField(ref _iCloudShipImportFormats, value, "CloudShipImportFormats"); }
		}

		[DataMember]
		public int NonCloudShipImportFormats
		{
			get { return _iNonCloudShipImportFormats; }
			set { UpdateField(ref _iNonCloudShipImportFormats, value, "NonCloudShipImportFormats"); }
		}

		[DataMember]
		public int CloudShipExportFormats
		{
			get { return _iCloudShipExportFormats; }
			set { UpdateField(ref _iCloudShipExportFormats, value, "CloudShipExportFormats"); }
		}

		[DataMember]
		public int NonCloudShipExportFormats
		{
			get { return _iNonCloudShipExportFormats; }
			set { UpdateField(ref _iNonCloudShipExportFormats, value, "NonCloudShipExportFormats"); }
		}

		/// <summary>
		/// Path strings are stored exactly as given; nothing here trims, normalizes or checks that
		/// a path exists.
		/// </summary>
		[DataMember]
		public string ImportFileNetworkPath
		{
			get { return _ImportFileNetworkPath; }
			set { UpdateField(ref _ImportFileNetworkPath, value, "ImportFileNetworkPath"); }
		}

		[DataMember]
		public string ExportFileNetworkPath
		{
			get { return _ExportFileNetworkPath; }
			set { UpdateField(ref _ExportFileNetworkPath, value, "ExportFileNetworkPath"); }
		}

		[DataMember]
		public string LabelExportFileNetworkPath
		{
			get { return _LabelExportFileNetworkPath; }
			set { UpdateField(ref _LabelExportFileNetworkPath, value, "LabelExportFileNetworkPath"); }
		}

		[DataMember]
		public string FrameworkConfig
		{
			get { return _FrameworkConfig; }
			set { UpdateField(ref _FrameworkConfig, value, "FrameworkConfig"); }
		}

		[DataMember]
		public string PlugInHeader
		{
			get { return _PlugInHeader; }
			set { UpdateField(ref _PlugInHeader, value, "PlugInHeader"); }
		}

		[DataMember]
		public string ExportLaunchPath
		{
			get { return _ExportLaunchPath; }
			set { UpdateField(ref _ExportLaunchPath, value, "ExportLaunchPath"); }
		}

		[DataMember]
		public string ImportLaunchPath
		{
			get { return _ImportLaunchPath; }
			set { UpdateField(ref _ImportLaunchPath, value, "ImportLaunchPath"); }
		}

		[DataMember]
		public string LabelExportLaunchPath
		{
			get { return _LabelExportLaunchPath; }
			set { UpdateField(ref _LabelExportLaunchPath, value, "LabelExportLaunchPath"); }
		}

		[DataMember]
		public string ExportLaunchNetworkPath
		{
			get { return _ExportLaunchNetworkPath; }
			set { UpdateField(ref _ExportLaunchNetworkPath, value, "ExportLaunchNetworkPath"); }
		}

		[DataMember]
		public string ImportLaunchNetworkPath
		{
			get { return _ImportLaunchNetworkPath; }
			set { UpdateField(ref _ImportLaunchNetworkPath, value, "ImportLaunchNetworkPath"); }
		}

		[DataMember]
		public string LabelExportLaunchNetworkPath
		{
			get { return _LabelExportLaunchNetworkPath; }
			set { UpdateField(ref _LabelExportLaunchNetworkPath, value, "LabelExportLaunchNetworkPath"); }
		}

		[DataMember]
		public bool ShippingPromptOnExportDirClear
		{
			get { return _ShippingPromptOnExportDirClear; }
			set { UpdateField(ref _ShippingPromptOnExportDirClear, value, "ShippingPromptOnExportDirClear"); }
		}

		[DataMember]
		public string ShippingExportFileExt
		{
			get { return _ShippingExportFileExt; }
			set { UpdateField(ref _ShippingExportFileExt, value, "ShippingExportFileExt"); }
		}

		[DataMember]
		public bool ShippingUseUniqueExportFileName
		{
			get { return _ShippingUseUniqueExportFileName; }
			set { UpdateField(ref _ShippingUseUniqueExportFileName, value, "ShippingUseUniqueExportFileName"); }
		}

		[DataMember]
		public bool UseUniqueExportFileName
		{
			get { return _UseUniqueExportFileName; }
			set { UpdateField(ref _UseUniqueExportFileName, value, "UseUniqueExportFileName"); }
		}

		[DataMember]
		public byte ShippingImportFileSelection
		{
			get { return _ShippingImportFileSelection; }
			set { UpdateField(ref _ShippingImportFileSelection, value, "ShippingImportFileSelection"); }
		}

		[DataMember]
		public string ShippingImportNetworkPath
		{
			get { return _ShippingImportNetworkPath; }
			set { UpdateField(ref _ShippingImportNetworkPath, value, "ShippingImportNetworkPath"); }
		}

		[DataMember]
		public string ShippingImportFileExt
		{
			get { return _ShippingImportFileExt; }
			set { UpdateField(ref _ShippingImportFileExt, value, "ShippingImportFileExt"); }
		}

		[DataMember]
		public string ShippingImportType
		{
			get { return _ShippingImportType; }
			set { UpdateField(ref _ShippingImportType, value, "ShippingImportType"); }
		}

		[DataMember]
		public string ShippingExportNetworkPath
		{
			get { return _ShippingExportNetworkPath; }
			set { UpdateField(ref _ShippingExportNetworkPath, value, "ShippingExportNetworkPath"); }
		}

		/// <summary>
		/// Defaults to true through its field, unlike the other bool properties, which default to
		/// false.
		/// </summary>
		[DataMember]
		public bool HighVolume
		{
			get { return _HighVolume; }
			set { UpdateField(ref _HighVolume, value, "HighVolume"); }
		}

		[DataMember]
		public bool LabelSelection
		{
			get { return _LabelSelection; }
			set { UpdateField(ref _LabelSelection, value, "LabelSelection"); }
		}

		[DataMember]
		public bool IsEnhancedSort
		{
			get { return _IsEnhancedSort; }
			set { UpdateField(ref _IsEnhancedSort, value, "IsEnhancedSort"); }
		}

		[DataMember]
		public int LabelsPerDocument
		{
			get { return _LabelsPerDocument; }
			set { UpdateField(ref _LabelsPerDocument, value, "LabelsPerDocument"); }
		}

		/// <summary>
		/// The property name IsHidden is what both the data contract and ToXml use, so renaming it
		/// changes the serialized name as well.
		/// </summary>
		[DataMember]
		public bool IsHidden
		{
			get { return _bIsHidden; }
			set { UpdateField(ref _bIsHidden, value, "IsHidden"); }
		}

		[DataMember]
		public byte InventoryImportFileSelection
		{
			get { return _InventoryImportFileSelection; }
			set { UpdateField(ref _InventoryImportFileSelection, value, "InventoryImportFileSelection"); }
		}

		[DataMember]
		public string InventoryImportFilePath
		{
			get { return _InventoryImportFilePath; }
			set { UpdateField(ref _InventoryImportFilePath, value, "InventoryImportFilePath"); }
		}

		[DataMember]
		public string AS2ToID
		{
			get { return _AS2ToID; }
			set { UpdateField(ref _AS2ToID, value, "AS2ToID"); }
		}

		/// <summary>
		/// Kept as a plain int; this class does not map it to any System.Text encoding, so callers
		/// decide how to read the number.
		/// </summary>
		[DataMember]
		public int DefaultEncoding
		{
			get { return _DefaultEncoding; }
			set { UpdateField(ref _DefaultEncoding, value, "DefaultEncoding"); }
		}

		#endregion




		#region Public Methods

		/// <summary>
		/// Does nothing beyond the field initializers, which run before this body, so a row made
		/// with new starts from the defaults declared above; a row rebuilt by
		/// DataContractSerializer skips both.
		/// </summary>
		public droBspCompanys()
		{
		}

		/// <summary>
		/// Writes the row's values one at a time through inherited ToXml overloads that take the
		/// writer, the attribute flag, a value and a name; overload resolution picks the int,
		/// string, byte or bool version from each field's type. WriteAsAttributes is passed through
		/// unchanged, so the caller's choice applies to every value. This method opens and closes
		/// no element of its own, so the caller owns the writer and any element around these
		/// values.
		/// </summary>
		public override void ToXml(System.Xml.XmlWriter output, bool WriteAsAttributes)
		{
			// Fields are read directly rather than through the properties, so writing XML never
			// calls a getter; the name strings match the property names, which keeps the XML names
			// in step with the data contract names.
			ToXml(output, WriteAsAttributes, _BspCompanyID, "BspCompanyID");
			ToXml(output, WriteAsAttributes, _ExportLaunchParams, "ExportLaunchParams");
			ToXml(output, WriteAsAttributes, _ImportLaunchParams, "ImportLaunchParams");
			ToXml(output, WriteAsAttributes, _LabelExportLaunchParams, "LabelExportLaunchParams");
			ToXml(output, WriteAsAttributes, _ImportFileSelection, "ImportFileSelection");
			ToXml(output, WriteAsAttributes, _UseAutoLaunch, "UseAutoLaunch");
			ToXml(output, WriteAsAttributes, _UseLabelAutoLaunch, "UseLabelAutoLaunch");
			ToXml(output, WriteAsAttributes, _PromptOnExportDirClear, "PromptOnExportDirClear");
			ToXml(output, WriteAsAttributes, _PromptOnLabelExportDirClear, "PromptOnLabelExportDirClear");
			ToXml(output, WriteAsAttributes, _UseGenericExportFormat, "UseGenericExportFormat");
			// BspPlugInID is written before CustEdiId, the reverse of their field order, so a
			// reader that depends on position must expect this sequence.
			ToXml(output, WriteAsAttributes, _BspPlugInID, "BspPlugInID");
			ToXml(output, WriteAsAttributes, _CustEdiId, "CustEdiId");
			ToXml(output, WriteAsAttributes, _ExportFileExt, "ExportFileExt");
			ToXml(output, WriteAsAttributes, _ImportFileExt, "ImportFileExt");
			ToXml(output, WriteAsAttributes, _BSPName, "BSPName");
			ToXml(output, WriteAsAttributes, _CompanyName, "CompanyName");
			ToXml(output, WriteAsAttributes, _LabelExportFileExt, "LabelExportFileExt");
			ToXml(output, WriteAsAttributes, _FrameworkFormats, "FrameworkFormats");
			ToXml(output, WriteAsAttributes, _FlatFileFormats, "FlatFileFormats");
			ToXml(output, WriteAsAttributes, _CloudFormats, "CloudFormats");
			ToXml(output, WriteAsAttributes, _RestApiFormats, "RestApiFormats");
			ToXml(output, WriteAsAttributes, _IntegrationAS2Formats, "IntegrationAS2Formats");
			// Fields with the i prefix are written under their unprefixed property names, so the
			// XML carries CloudFlatFileFormats, not iCloudFlatFileFormats.
			ToXml(output, WriteAsAttributes, _iCloudFlatFileFormats, "CloudFlatFileFormats");
			// Within each ship-format pair export is written before import, whereas the fields
			// declare both imports before both exports; the resulting order is CloudShipExport,
			// CloudShipImport, NonCloudShipExport, NonCloudShipImport.
			ToXml(output, WriteAsAttributes, _iCloudShipExportFormats, "CloudShipExportFormats");
			ToXml(output, WriteAsAttributes, _iCloudShipImportFormats, "CloudShipImportFormats");
			ToXml(output, WriteAsAttributes, _iNonCloudShipExportFormats, "NonCloudShipExportFormats");
			ToXml(output, WriteAsAttributes, _iNonCloudShipImportFormats, "NonCloudShipImportFormats");
			ToXml(output, WriteAsAttributes, _ImportFileNetworkPath, "ImportFileNetworkPath");
			ToXml(output, WriteAsAttributes, _ExportFileNetworkPath, "ExportFileNetworkPath");
			ToXml(output, WriteAsAttributes, _LabelExportFileNetworkPath, "LabelExportFileNetworkPath");
			ToXml(output, WriteAsAttributes, _FrameworkConfig, "FrameworkConfig");
			ToXml(output, WriteAsAttributes, _ImportFlatFileBatchingEnabled, "ImportFlatFileBatchingEnabled");
			ToXml(output, WriteAsAttributes, _ExportFlatFileBatchingEnabled, "ExportFlatFileBatchingEnabled");
			// Batch sizes go out as stored, so a fresh row writes 1 for each, not 0.
			ToXml(output, WriteAsAttributes, _ImportFlatFileBatchSize, "ImportFlatFileBatchSize");
			ToXml(output, WriteAsAttributes, _ExportFlatFileBatchSize, "ExportFlatFileBatchSize");
			ToXml(output, WriteAsAttributes, _PlugInHeader, "PlugInHeader");
			ToXml(output, WriteAsAttributes, _ExportLaunchPath, "ExportLaunchPath");
			ToXml(output, WriteAsAttributes, _ImportLaunchPath, "ImportLaunchPath");
			ToXml(output, WriteAsAttributes, _LabelExportLaunchPath, "LabelExportLaunchPath");
			ToXml(output, WriteAsAttributes, _ExportLaunchNetworkPath, "ExportLaunchNetworkPath");
			ToXml(output, WriteAsAttributes, _ImportLaunchNetworkPath, "ImportLaunchNetworkPath");
			ToXml(output, WriteAsAttributes, _LabelExportLaunchNetworkPath, "LabelExportLaunchNetworkPath");
			ToXml(output, WriteAsAttributes, _ShippingPromptOnExportDirClear, "ShippingPromptOnExportDirClear");
			ToXml(output, WriteAsAttributes, _ShippingExportFileExt, "ShippingExportFileExt");
			ToXml(output, WriteAsAttributes, _ShippingUseUniqueExportFileName, "ShippingUseUniqueExportFileName");
			ToXml(output, WriteAsAttributes, _UseUniqueExportFileName, "UseUniqueExportFileName");
			ToXml(output, WriteAsAttributes, _ShippingImportFileSelection, "ShippingImportFileSelection");
			ToXml(output, WriteAsAttributes, _ShippingImportNetworkPath, "ShippingImportNetworkPath");
			ToXml(output, WriteAsAttributes, _ShippingImportFileExt, "ShippingImportFileExt");
			ToXml(output, WriteAsAttributes, _ShippingImportType, "ShippingImportType");
			ToXml(output, WriteAsAttributes, _ShippingExportNetworkPath, "ShippingExportNetworkPath");
			// On a fresh row this writes true, since HighVolume is the one flag whose default is
			// true.
			ToXml(output, WriteAsAttributes, _HighVolume, "HighVolume");
			ToXml(output, WriteAsAttributes, _LabelSelection, "LabelSelection");
			ToXml(output, WriteAsAttributes, _IsEnhancedSort, "IsEnhancedSort");
			// A fresh row writes 100 here, the field's default.
			ToXml(output, WriteAsAttributes, _LabelsPerDocument, "LabelsPerDocument");
			// Written under IsHidden, the property name, not the field name _bIsHidden.
			ToXml(output, WriteAsAttributes, _bIsHidden, "IsHidden");
			ToXml(output, WriteAsAttributes, _InventoryImportFileSelection, "InventoryImportFileSelection");
			ToXml(output, WriteAsAttributes, _InventoryImportFilePath, "InventoryImportFilePath");
			ToXml(output, WriteAsAttributes, _AS2ToID, "AS2ToID");
			// DefaultEncoding is the last value written. Because this method lists each value by
			// hand, a new field needs both a [DataMember] property and its own call here to appear
			// in both outputs.
			ToXml(output, WriteAsAttributes, _DefaultEncoding, "DefaultEncoding");
		} //end ToXml

		#endregion
	}
}
