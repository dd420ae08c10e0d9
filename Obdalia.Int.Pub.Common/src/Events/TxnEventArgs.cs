/*
 * Carries the parameters of one transaction event between processes as a data contract, and
 * renders them as XML for the receiving side. A caller sets TxnEvt, fills the scalar properties,
 * and builds the lists with the Add and Clear helpers before asking for XML. ToXml returns RawXml
 * parsed as a document whenever RawXml is non-empty, and otherwise defers to the base ToXml. The
 * ArgsToXml override writes only the elements that the chosen TxnEvt needs, then a common trailer
 * of paging and integration flags. Integer fields use -1 to mean "not set", and several branches
 * test for that value before writing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Obdalia.Int.Pub.Common.Events
{
	/// <summary>
	/// Only members marked DataMember cross the wire, so SelectedPlugIns, Configuration,
	/// ConfigurationAsXNode and the count properties stay local. Configuration reaches the other
	/// side only through ConfigurationAsString. The data contract serializer skips field
	/// initializers and the constructor, so a member missing from the incoming payload ends up with
	/// the CLR default (0, null, false) rather than the -1 or empty-string defaults set below.
	/// </summary>
	[DataContract]
	[ServiceKnownType(typeof(EnumPublic.TxnEvent))]
	[ServiceKnownType(typeof(EnumPublic.ReportType))]
	[ServiceKnownType(typeof(EnumPublic.ImportProcessingMode))]
	public class TxnEventArgs : BaseEventArgs
	{
		#region Public Event Delegates

		/// <summary>
		/// Handler signature used by components that raise or subscribe to transaction events
		/// carrying these arguments.
		/// </summary>
		public delegate void TxnEvtHandler(Object sender, TxnEventArgs e);

		#endregion //Public Event Delegates
		
		#region Member Variables

		#region Single value MEM Vars
		
		/// <summary>
		/// Selects which branch of ArgsToXml runs. It is never checked against any other property,
		/// so the caller must fill the properties that the chosen event's branch reads.
		/// </summary>
		private EnumPublic.TxnEvent _TxnEvt;
		/// <summary>
		/// -1 marks an unset ID. ArgsToXml writes TradingPartnerID only when it is above 0, and the
		/// import branches drop files whose company is -1.
		/// </summary>
		private int _BspCompanyID = -1, _FolderID = -1, _DestinationFolderID = -1, _TradingPartnerID = -1;
		private int _PartnerConfigID = -1, _PlugInConfigID = -1, _SearchID = -1, _CounterNumber = -1;
		/// <summary>
		/// PasteSpecialCount starts at 1, not -1. _SplitterDistance has no initializer, so it
		/// starts at 0.
		/// </summary>
		private int _PasteSpecialCount = 1, _FormatType = -1, _SplitterDistance, _BspFormatID = -1;
		private int _FormatConfigID = -1;
		/// <summary>
		/// A BatchSize of -1 (or anything at or below 0) leaves the Batching.Import element out of
		/// the import events.
		/// </summary>
		private int _LabelsPerDocument = 0, _iBatchSize = -1, _iBatchesRemaining = -1;
		/// <summary>
		/// Empty strings passed to WriteRaw contribute nothing to the output. An empty RawXml makes
		/// ToXml fall back to the base rendering.
		/// </summary>
		private string _PlugInName = "", _FolderName = "", _TxnDataSet = "", _TemplateDataSet = "";
		private string _Caption = "", _TxnSearchDataSet = "", _RawXml = "", _AS2ToID = string.Empty;
		private bool _FromSearchForm = false, _PerformSearch = true, _NewSearch = false, _LiveTransactions = true;
		private bool _ReadOnly = false, _bKeepTxnLock = false, _bDownloadFrameworkData = false, _bGetTxnListForShipping = false;
		private bool _bIsPreviewMode = false, _bCloudScheExport = false, _bThreadedExport = false, _bMoveTransactions = true;
		private EnumPublic.ReportType _ReportType = EnumPublic.ReportType.Undefined;
		/// <summary>
		/// Backing store shared by ConfigurationAsString, Configuration and ConfigurationAsXNode.
		/// It stays null until one of those three setters runs.
		/// </summary>
		private string _sSelectedReport = String.Empty, _sConfiguration = null, _sShipFormatName = "";
		/// <summary>
		/// bRemoveLock backs RemoveLocks. It is emitted as RemoveLocks for CloseTxnDetails and as
		/// RemoveTxnLocks for LockEventAndTransactions.
		/// </summary>
		private bool _bConsolidatedPackingList = false, bRemoveLock = false, _bTestMode = false, _bSkipFrameworkExport = false;
		/// <summary>
		/// Unlike the lists below, FileExtensions and SelectedPlugIns start as null, so a caller
		/// must assign a list before adding to them.
		/// </summary>
		private List<string> _fileExtensions = null;
		private List<int> _lstSelectedPlugIns = null;
		/// <summary>
		/// Default control name; the NextDocumentControl getter also falls back to this same text.
		/// </summary>
		private string _NextDocumentControl = "NextDocNo.NextDocumentNumber";
		/// <summary>
		/// Sent as its integer value for the import and framework-key events. InventoryImport
		/// additionally adds the PartnerConfigIDs block.
		/// </summary>
		private EnumPublic.ImportProcessingMode _eProcessingMode = EnumPublic.ImportProcessingMode.TransactionImport;

		#endregion //Single value MEM Vars

		#region List<> objects

		/// <summary>
		/// These lists start empty so the Add helpers and count properties work straight away. Each
		/// property setter swaps in a whole new list, so references taken earlier keep pointing at
		/// the old one.
		/// </summary>
		private List<TxnEventTransaction> _Txns = new List<TxnEventTransaction>();
		private List<TxnEventImportData> _ImportFileData = new List<TxnEventImportData>();
		private List<TxnEventStatusData> _StatusData = new List<TxnEventStatusData>();
		private List<TxnEventShippingData> _ShippingData = new List<TxnEventShippingData>();
		private List<TxnEventReportingData> _ReportingData = new List<TxnEventReportingData>();
		private List<TxnPartnerFrameworkConfigData> _PartnerFrameworkConfigData = new List<TxnPartnerFrameworkConfigData>();
		/// <summary>
		/// Enumerated as FileGuid elements for GetFlatFileMonitorList and GetPackAndShipDocument.
		/// </summary>
		private List<Guid> _flatFileIDs = new List<Guid>();
		private List<int> _ExportCompanyIDs = new List<int>();
		private List<string> _LabelTemplate	= new List<string>();
		private List<string> _ExportPaths = new List<string>();
		/// <summary>
		/// Used only by the InventoryImport path of ImportTransactions and ShippingImport.
		/// </summary>
		private List<int> _PartnerConfigIDs = new List<int>();
		#endregion //List<> objects

		#endregion //Member Variables

		#region Public Class Properties

		#region Single value Public Class properties

		/// <summary>
		/// The event kind that drives the switch in ArgsToXml.
		/// </summary>
		[DataMember]
		public EnumPublic.TxnEvent TxnEvt
		{
			set { _TxnEvt = value; }
			get { return _TxnEvt; }
		}

		[DataMember]
		public string NextDocumentControl
		{
			set { _NextDocumentControl = value; }
			get
			{
				// A null or empty value falls back to the default name, so GetNextDocumentNumber
				// always writes a non-empty NextDocumentControlName. For example, setting "" and
				// then reading gives "NextDocNo.NextDocumentNumber".
				if(String.IsNullOrEmpty(_NextDocumentControl))
					return "NextDocNo.NextDocumentNumber";
				return _NextDocumentControl;
			}
		}

		/// <summary>
		/// Written by most folder-based events. In the batch transaction branch it also labels the
		/// Folder element of transactions added without a folder.
		/// </summary>
		[DataMember]
		public int FolderID
		{
			set { _FolderID = value; }
			get { return _FolderID; }
		}

		/// <summary>
		/// Written only as an attribute on each Folder element, and only for the move and copy
		/// events, including their search variants.
		/// </summary>
		[DataMember]
		public int DestinationFolderID
		{
			set { _DestinationFolderID = value; }
			get { return _DestinationFolderID; }
		}

		[DataMember]
		public int PartnerConfigID
		{
			set { _PartnerConfigID = value; }
			get { return _PartnerConfigID; }
		}

		[DataMember]
		public int PlugInConfigID
		{
			set { _PlugInConfigID = value; }
			get { return _PlugInConfigID; }
		}

		/// <summary>
		/// When greater than 0, ArgsToXml writes AllTxns=True and the partner ID for every event
		/// type.
		/// </summary>
		[DataMember]
		public int TradingPartnerID
		{
			set { _TradingPartnerID = value; }
			get { return _TradingPartnerID; }
		}

		/// <summary>
		/// Sent with FolderID in the TxnSearch block when a search is loaded without the search
		/// form, and when a search is saved.
		/// </summary>
		[DataMember]
		public int SearchID
		{
			set { _SearchID = value; }
			get { return _SearchID; }
		}

		[DataMember]
		public int CounterNumber
		{
			set { _CounterNumber = value; }
			get { return _CounterNumber; }
		}

		/// <summary>
		/// Sent with GetTemplateList, GetShippingContainerCode and GetCounterValue.
		/// </summary>
		[DataMember]
		public int PasteSpecialCount
		{
			set { _PasteSpecialCount = value; }
			get { return _PasteSpecialCount; }
		}

		// track the transaction type to display
		[DataMember]
		public int FormatType
		{
			set { _FormatType = value; }
			get { return _FormatType; }
		}

		//added in support of multi-label printing.
		[DataMember]
		public int LabelsPerDocument
		{
			set { _LabelsPerDocument = value; }
			get { return _LabelsPerDocument; }
		}

		[DataMember]
		public string PlugInName
		{
			set { _PlugInName = value; }
			get { return _PlugInName; }
		}


		[DataMember]
		public string FolderName
		{
			set { _FolderName = value; }
			get { return _FolderName; }
		}

		/// <summary>
		/// Raw XML that SaveTransaction inserts unescaped, so it must be a well-formed fragment.
		/// </summary>
		[DataMember]
		public string TxnDataSet
		{
			set { _TxnDataSet = value; }
			get { return _TxnDataSet; }
		}

		/// <summary>
		/// Raw XML that SaveTemplate inserts unescaped; like TxnDataSet it must be well-formed.
		/// </summary>
		[DataMember]
		public string TemplateDataSet
		{
			set { _TemplateDataSet = value; }
			get { return _TemplateDataSet; }
		}

		[DataMember]
		public string Caption
		{
			set { _Caption = value; }
			get { return _Caption; }
		}

		/// <summary>
		/// Raw XML for the search events. It is inserted inside TxnSearchGet for the search batch
		/// events, and directly for LoadTransactionSearch when FromSearchForm is true.
		/// </summary>
		[DataMember]
		public string TxnSearchDataSet
		{
			set { _TxnSearchDataSet = value; }
			get { return _TxnSearchDataSet; }
		}

		/// <summary>
		/// When non-empty, ToXml ignores every other property and returns this text parsed as a
		/// document.
		/// </summary>
		[DataMember]
		public string RawXml
		{
			set { _RawXml = value; }
			get { return _RawXml; }
		}

		/// <summary>
		/// Chooses, for LoadTransactionSearch, between sending TxnSearchDataSet raw and building a
		/// TxnSearch element from FolderID and SearchID.
		/// </summary>
		[DataMember]
		public bool FromSearchForm
		{
			set { _FromSearchForm = value; }
			get { return _FromSearchForm; }
		}

		// manual search starting
		[DataMember]
		public bool PerformSearch
		{
			set { _PerformSearch = value; }
			get { return _PerformSearch; }
		}

		[DataMember]
		public bool NewSearch
		{
			set { _NewSearch = value; }
			get { return _NewSearch; }
		}

		[DataMember]
		public bool LiveTransactions
		{
			set { _LiveTransactions = value; }
			get { return _LiveTransactions; }
		}

		[DataMember]
		public bool ReadOnly
		{
			set { _ReadOnly = value; }
			get { return _ReadOnly; }
		}

		/// <summary>
		/// Enumerated by the flat file monitor and pack-and-ship document events; each GUID becomes
		/// a FileGuid attribute.
		/// </summary>
		[DataMember]
		public List<Guid> FlatFileIDs
		{
			set { _flatFileIDs = value; }
			get { return _flatFileIDs; }
		}

		/// <summary>
		/// The only serialized form of the configuration. The XmlNode and XNode properties read and
		/// write this same string, so setting any one of the three changes what the others return.
		/// </summary>
		[DataMember]
		public string ConfigurationAsString
		{
			get { return _sConfiguration; }
			set { _sConfiguration = value; }
		}
		/// <summary>
		/// Converts the stored string through GetXmlNode on each read. The setter reads OuterXml
		/// from its value, so passing null throws.
		/// </summary>
		public XmlNode Configuration
		{
			get { return _sConfiguration.GetXmlNode(); }
			set { _sConfiguration = value.OuterXml; }
		}
		/// <summary>
		/// Same string viewed as an XNode. The setter stores value.ToString(), so a null value
		/// throws here too.
		/// </summary>
		public XNode ConfigurationAsXNode
		{
			get { return _sConfiguration.GetXNode(); }
			set { _sConfiguration = value.ToString(); }
		}

		/// <summary>
		/// Lock target sent with LockEventAndTransactions, together with LockedEventIsAsync.
		/// </summary>
		[DataMember]
		public EnumSdkServices.SdkInterfaces EventToLock
		{
			set;
			get;
		}

		[DataMember]
		public bool LockedEventIsAsync
		{
			set;
			get;
		}

		[DataMember]
		public bool RemoveLocks
		{
			set { bRemoveLock = value; }
			get { return bRemoveLock; }
		}

		/// <summary>
		/// Sent only with SaveTransaction, after the raw transaction dataset.
		/// </summary>
		[DataMember]
		public bool KeepTxnLock
		{
			set { _bKeepTxnLock = value; }
			get { return _bKeepTxnLock; }
		}

		[DataMember]
		public bool IsPreviewMode
		{
			set { _bIsPreviewMode = value; }
			get { return _bIsPreviewMode; }
		}

		/// <summary>
		/// Sent for ShippingExport and ExportTransactions.
		/// </summary>
		[DataMember]
		public bool CloudScheExport
		{
			set { _bCloudScheExport = value; }
			get { return _bCloudScheExport; }
		}

		// Added switch to turn on Consolidated Packing Lists
		[DataMember]
		public bool ConsolidatedPackingList
		{
			set { _bConsolidatedPackingList = value; }
			get { return _bConsolidatedPackingList; }
		}

		[DataMember]
		public bool ThreadedExport
		{
			set { _bThreadedExport = value; }
			get { return _bThreadedExport; }
		}
		#endregion //Single value Public Class properties

		#region List<> Public Class properties
		/// <summary>
		/// Starts as null and is not read anywhere in this class's XML output.
		/// </summary>
		[DataMember]
		public List<string> FileExtensions
		{
			set { _fileExtensions = value; }
			get { return _fileExtensions; }
		}
		/// <summary>
		/// Has no DataMember attribute, so it is not sent across the service boundary.
		/// </summary>
		public List<int> SelectedPlugIns
		{
			set { _lstSelectedPlugIns = value; }
			get { return _lstSelectedPlugIns; }
		}
		/// <summary>
		/// A value above 0 makes the import events write a Batching.Import element carrying this
		/// size and BatchesRemaining; 0 or -1 omits it.
		/// </summary>
		[DataMember]
		public int BatchSize
		{
			set { _iBatchSize = value; }
			get { return _iBatchSize; }
		}
		[DataMember]
		public int BatchesRemaining
		{
			set { _iBatchesRemaining = value; }
			get { return _iBatchesRemaining; }
		}
		/// <summary>
		/// Transactions targeted by the event. Several branches group them by FolderID or
		/// PartnerConfigID before writing them out.
		/// </summary>
		[DataMember]
		public List<TxnEventTransaction> Txns
		{
			set { _Txns = value; }
			get { return _Txns; }
		}

		[DataMember]
		public List<TxnEventImportData> ImportFileData
		{
			set { _ImportFileData = value; }
			get { return _ImportFileData; }
		}

		/// <summary>
		/// Template names written as LabelTemplates/Template entries for GetLabelPlugInData.
		/// </summary>
		[DataMember]
		public List<string> LabelTemplate
		{
			set { _LabelTemplate = value; }
			get { return _LabelTemplate; }
		}

		[DataMember]
		public List<int> ExportCompanyIDs
		{
			set { _ExportCompanyIDs = value; }
			get { return _ExportCompanyIDs; }
		}

		/// <summary>
		/// For ExportTransactions each path becomes a numbered element: ExportPath0, ExportPath1,
		/// and so on.
		/// </summary>
		[DataMember]
		public List<string> ExportPaths
		{
			set { _ExportPaths = value; }
			get { return _ExportPaths; }
		}

		// Import RM Process - We want to display the import processing mode
		[DataMember]
		public EnumPublic.ImportProcessingMode ImportProcessingMode
		{
			set { _eProcessingMode = value; }
			get { return _eProcessingMode; }
		}

		/// <summary>
		/// Sent inside a PartnerConfigIDs element after every Company element, but only when the
		/// processing mode is InventoryImport.
		/// </summary>
		[DataMember]
		public List<int> PartnerConfigIDs
		{
			set { _PartnerConfigIDs = value; }
			get { return _PartnerConfigIDs; }
		}

		[DataMember]
		public bool TestMode
		{
			set { _bTestMode = value; }
			get { return _bTestMode; }
		}
		#endregion //List<> Public Class properties

		#region Derrived Mem Var Properties

		/// <summary>
		/// Counts read straight from the lists. LabelTemplateCount goes through the property, so it
		/// reflects whatever list was last assigned.
		/// </summary>
		public int ImportFileCount { get { return _ImportFileData.Count; } }
		public int TxnCount { get { return _Txns.Count; } }
		public int LabelTemplateCount { get { return LabelTemplate.Count; } }
		public int StatusMessageCount { get { return _StatusData.Count; } }

		#endregion //Derrived Mem Var Properties

		#region BSP Com Exchange Data Set
		[DataMember]
		public int BspCompanyID
		{
			set { _BspCompanyID = value; }
			get { return _BspCompanyID; }
		}
		/// <summary>
		/// Written on every Company element of the import events, even when empty.
		/// </summary>
		[DataMember]
		public string AS2ToID
		{
			set { _AS2ToID = value; }
			get { return _AS2ToID; }
		}
		/// <summary>
		/// Carried only through serialization; ArgsToXml does not write it.
		/// </summary>
		[DataMember]
		public int CustEdiID
		{
			set;
			get;
		}
		/// <summary>
		/// Sent with GetTransactionList. ShippingExport sends it only when EventID is set.
		/// </summary>
		[DataMember]
		public int BspFormatID
		{
			set { _BspFormatID = value; }
			get { return _BspFormatID; }
		}

		/// <summary>
		/// Sent with GetNextDocumentNumber.
		/// </summary>
		[DataMember]
		public int FormatConfigID
		{
			set { _FormatConfigID = value; }
			get { return _FormatConfigID; }
		}

		/// <summary>
		/// Status messages grouped by file GUID for the export status update events. They are
		/// written raw, so each message must be well-formed XML.
		/// </summary>
		[DataMember]
		public List<TxnEventStatusData> StatusData
		{
			set { _StatusData = value; }
			get { return _StatusData; }
		}

		[DataMember]
		public int SplitterDistance
		{
			set { _SplitterDistance = value; }
			get { return _SplitterDistance; }
		}

		/// <summary>
		/// Sent with GetTransactionList.
		/// </summary>
		[DataMember]
		public bool GetTxnListForShipping
		{
			set { _bGetTxnListForShipping = value; }
			get { return _bGetTxnListForShipping; }
		}

		/// <summary>
		/// Shipping defaults repeated inside every Folder element of a ShippingExport.
		/// </summary>
		[DataMember]
		public List<TxnEventShippingData> ShippingData
		{
			set { _ShippingData = value; }
			get { return _ShippingData; }
		}

		[DataMember]
		public List<TxnPartnerFrameworkConfigData> PartnerFrameworkConfigData
		{
			set { _PartnerFrameworkConfigData = value; }
			get { return _PartnerFrameworkConfigData; }
		}

		/// <summary>
		/// Added to each Company element only for ShippingImport, and only when non-empty.
		/// </summary>
		[DataMember]
		public string ShipFormatName
		{
			set { _sShipFormatName = value; }
			get { return _sShipFormatName; }
		}
		
		[DataMember]
		public bool SkipFrameworkExport
		{
			set { _bSkipFrameworkExport = value; }
			get { return _bSkipFrameworkExport; }
		}

		[DataMember]
		public bool DownloadFrameworkData
		{
			set { _bDownloadFrameworkData = value; }
			get { return _bDownloadFrameworkData; }
		}
		/// <summary>
		/// Defaults to true. The turnaround events write MoveTransactions only when this has been
		/// set to false.
		/// </summary>
		[DataMember]
		public bool MoveTransactions
		{
			set { _bMoveTransactions = value; }
			get { return _bMoveTransactions; }
		}
		#endregion // BSP Com Exchange Data Set

		#region Report Objects
		/// <summary>
		/// Report choices. PrintPackingList picks the first entry whose PartnerConfigID matches
		/// each partner among the transactions; ReportPlugInGet writes every entry.
		/// </summary>
		[DataMember]
		public List<TxnEventReportingData> ReportingData
		{
			set { _ReportingData = value; }
			get { return _ReportingData; }
		}

		/// <summary>
		/// Read only by FulfillmentExport, which writes a Folders block when the list holds any
		/// IDs.
		/// </summary>
		[DataMember]
		public List<int> FolderIDs { get; set; } = new List<int>();

		[DataMember]
		public EnumPublic.ReportType ReportType
		{
			set { _ReportType = value; }
			get { return _ReportType; }
		}

		/// <summary>
		/// Carried only through serialization; ArgsToXml does not write it.
		/// </summary>
		[DataMember]
		public string SelectedReport
		{
			set { _sSelectedReport = value; }
			get { return _sSelectedReport; }
		}

		#endregion

		#endregion //Public Class Properties

		#region Public Methods

		/// <summary>
		/// Runs the base constructor, then keeps the transaction lock flag off.
		/// </summary>
		public TxnEventArgs() : base()
		{
			_bKeepTxnLock = false;
		}

		public void ImportFileClear()
		{
			_ImportFileData.Clear();
		}

		/// <summary>
		/// Adds a file by name only. Its data is empty and its flat file ID and source name are
		/// null, so the import branches write no text and no SourceFileName attribute for it.
		/// </summary>
		public void ImportFileAdd(int BspCompanyId, string FileName)
		{
			_ImportFileData.Add(new TxnEventImportData(BspCompanyId, FileName, "", null, null));
		}

		public void ImportFileAdd(int BspCompanyId, string FileName, string FileData, Guid? oFlatFileID)
		{
			_ImportFileData.Add(new TxnEventImportData(BspCompanyId, FileName, FileData, oFlatFileID, null));
		}

		/// <summary>
		/// Full form. The import branches attach SourceFileName only when it is non-empty, and
		/// escape FileData as element text.
		/// </summary>
		public void ImportFileAdd(int BspCompanyId, string FileName, string FileData, Guid? oFlatFileID, string SourceFileName)
		{
			_ImportFileData.Add(new TxnEventImportData(BspCompanyId, FileName, FileData, oFlatFileID, SourceFileName));
		}

		public void TxnClear()
		{
			_Txns.Clear();
		}

		/// <summary>
		/// Adds a transaction with only its ID set. Its folder is whatever TxnEventTransaction
		/// leaves by default, and the batch branch groups transactions by that folder.
		/// </summary>
		public void TxnAdd(int txnID)
		{
			_Txns.Add(new TxnEventTransaction(txnID));
		}

		public void TxnAdd(int txnID, string txnNumber)
		{
			_Txns.Add(new TxnEventTransaction(txnID, null, null, txnNumber, null, null));
		}

		/// <summary>
		/// A folderId of -1 stores a null folder, so the batch export branch files the transaction
		/// under this.FolderID. Any other value keeps the transaction in its own Folder group.
		/// </summary>
		public void TxnAdd(int txnID, int folderId, string txnNumber)
		{
			if( folderId != -1 )
			{
				// we need to use folder number if this has the potential to be a source record.
				_Txns.Add(new TxnEventTransaction(txnID, folderId, null, txnNumber, null, null));
			}
			else
			{
				// we do not care about the folder number
				_Txns.Add(new TxnEventTransaction(txnID, null, null, txnNumber, null, null));
			}
		}

		/// <summary>
		/// Both null and -1 count as "no folder". The partner ID is kept, because PrintPackingList
		/// groups transactions by it.
		/// </summary>
		public void TxnAdd(int txnID, int? folderId, int partnerConfigID)
		{
			if( folderId == -1 || folderId == null )
			{
				_Txns.Add(new TxnEventTransaction(txnID, null, partnerConfigID));
			}
			else
			{
				_Txns.Add(new TxnEventTransaction(txnID, folderId, partnerConfigID));
			}
		}

		/// <summary>
		/// A call with two plain ints binds to this overload, so the second argument is treated as
		/// a company ID, not a folder. TxnMarkStatFulfillment writes that company ID for each
		/// transaction.
		/// </summary>
		public void TxnAdd(int iTxnID, int iBspCompanyID)
		{
			_Txns.Add(new TxnEventTransaction(iTxnID, iBspCompanyID));
		}

		public void FileGuidClear()
		{ }

		public void FileGuidAdd(string fileGuid)
		{ }

		public void LabelTemplateClear()
		{
			LabelTemplate.Clear();
		}

		public void LabelTemplateAdd(string TemplateName)
		{
			LabelTemplate.Add(TemplateName);
		}

		public void StatusMessageClear()
		{
			_StatusData.Clear();
		}

		/// <summary>
		/// Messages sharing a FileGuid are written together under one Status element, in the order
		/// they were added.
		/// </summary>
		public void StatusMessageAdd(string FileGuid, string StatusMsg)
		{
			_StatusData.Add(new TxnEventStatusData(FileGuid, StatusMsg));
		}

		public void ShippingDefaultAdd(int iBSPCompanyID, int iBSPFormatID, string sExportPath)
		{
			_ShippingData.Add(new TxnEventShippingData(iBSPCompanyID, iBSPFormatID, sExportPath));
		}

		/// <summary>
		/// Each entry is written as a PartnerFrameworkConfiguration element with its config data
		/// inserted raw, but only when the export status update also has a Configuration.
		/// </summary>
		public void PartnerFrameworkConfigAdd(int iPartnerConfigID, int iBSPFormatID, 
			int iFormatConfigID, string PartnerFrameworkConfigData)
		{
			_PartnerFrameworkConfigData.Add(new TxnPartnerFrameworkConfigData(iPartnerConfigID, 
				iBSPFormatID, iFormatConfigID, PartnerFrameworkConfigData));
		}


		public void ReportClear()
		{
			_ReportingData.Clear();
		}

		/// <summary>
		/// PrintPackingList uses the first report added for a given partner and ignores any later
		/// ones.
		/// </summary>
		public void ReportAdd(int PartnerConfigID, string ReportName)
		{
			_ReportingData.Add(new TxnEventReportingData(PartnerConfigID, ReportName));
		}

		/// <summary>
		/// RawXml must not be null, because its Length is read first. When non-empty it must form
		/// one well-formed document, otherwise Load throws.
		/// </summary>
		public override System.Xml.XmlDocument ToXml()
		{
			if (RawXml.Length > 0)
			{
				// The raw text is written through an XmlTextWriter so it gets a UTF-8 declaration,
				// then read back from the same stream.
				MemoryStream stream = new MemoryStream();
				// we need to wrap the memory stream with an xml writer.
				XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
				XmlDocument doc = null;

				writer.WriteStartDocument();
				writer.Formatting = Formatting.Indented;
				writer.WriteRaw(RawXml);
				// Flushing before rewinding is required; otherwise the buffered text would not yet
				// be in the stream when Load reads it.
				writer.Flush();
				stream.Position = 0;

				// we need to load this back into a document to be returned.
				doc = new XmlDocument();
				// With no resolver, external DTDs and entities referenced by the raw text are not
				// fetched during Load.
				doc.XmlResolver = null;
				doc.Load(stream);

				// Closing the writer also closes the underlying memory stream, which is safe only
				// because the document is fully loaded by now.
				writer.Close();

				return doc;
			}
			else
			{
				return base.ToXml();
			}
		}


		/// <summary>
		/// Writes sibling elements for the current event into a writer supplied by the base class,
		/// then always ends with the paging and integration trailer. Strings passed to WriteRaw go
		/// out unescaped, while WriteElementString and WriteString escape their text.
		/// </summary>
		protected override void ArgsToXml(XmlTextWriter writer)
		{
			// standard event arg xml generation and/or customization.
			if (EventID != null)
			{
				writer.WriteElementString("EventID", EventID.ToString());
				writer.WriteElementString("ThisComputer", ThisComputer);
			}

			// Only positive IDs count, so both 0 and the -1 default skip these elements.
			if (TradingPartnerID > 0)
			{
				writer.WriteElementString("AllTxns", true.ToString());
				writer.WriteElementString("TradingPartnerID", TradingPartnerID.ToString());
			}

			switch (TxnEvt)
			{
				case EnumPublic.TxnEvent.CloseTxnDetails:
					writer.WriteStartElement("Transactions");
					// Only the transaction IDs are sent here; folders and numbers are ignored.
					foreach (int iTxnId in _Txns.Select(txns => txns.TxnID))
					{
						writer.WriteStartElement("Txn");
						writer.WriteAttributeString("TxnID", iTxnId.ToString());
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("RefreshData", RefreshData.ToString());
					writer.WriteElementString("RemoveLocks", bRemoveLock.ToString());
					break;

				case EnumPublic.TxnEvent.GetFormPlugInData:
				case EnumPublic.TxnEvent.GetReportPlugInData:
					writer.WriteElementString("PlugInName", this.PlugInName);
					writer.WriteElementString("LiveTransactions", LiveTransactions.ToString());
					break;

				case EnumPublic.TxnEvent.GetLabelPlugInData:
					// build the list of templates to look for information on.
					writer.WriteStartElement("LabelTemplates");
					foreach (string sTemplate in LabelTemplate)
					{
						writer.WriteStartElement("Template");
						writer.WriteAttributeString("Name", sTemplate);
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
					break;

				// An empty TemplateDataSet writes nothing here, leaving only the trailer.
				case EnumPublic.TxnEvent.SaveTemplate:
					// directly add raw xml to the stream...probably from the dataset.
					writer.WriteRaw(TemplateDataSet);
					break;

				case EnumPublic.TxnEvent.SaveTransaction:
					// directly add raw xml to the stream...probably from the dataset.
					writer.WriteRaw(TxnDataSet);
					writer.WriteElementString("KeepTxnLock", _bKeepTxnLock.ToString());
					break;

				case EnumPublic.TxnEvent.GetTransactions:
					writer.WriteStartElement("Folder");
					writer.WriteAttributeString("FolderID", FolderID.ToString());
					writer.WriteEndElement();
					break;

				case EnumPublic.TxnEvent.GetTransactionList:
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("GetTxnListForShipping", GetTxnListForShipping.ToString());
					writer.WriteElementString("BspFormatID", BspFormatID.ToString());
					writer.WriteElementString("PlugInConfigID", PlugInConfigID.ToString());
					break;

				case EnumPublic.TxnEvent.PackAndShipImport:
					writer.WriteStartElement("Folder");
					writer.WriteAttributeString("FolderID", FolderID.ToString());
					writer.WriteEndElement();

					writer.WriteStartElement("Company");
					foreach (TxnEventImportData oImportData in _ImportFileData)
					{
						writer.WriteStartElement("ImportData");
						writer.WriteAttributeString("FileName", oImportData.FileName);
						writer.WriteAttributeString("FlatFileID", oImportData.FileID.ToString());
						if (!String.IsNullOrEmpty(oImportData.SourceFileName))
						{
							writer.WriteAttributeString("SourceFileName", oImportData.SourceFileName);
						}
						// we don't always have xml document flat file data to reference...sometimes its just a file name.
						if (!String.IsNullOrEmpty(oImportData.Data))
						{
							// WriteString escapes the data, so XML file content arrives as escaped
							// text inside ImportData rather than as child elements.
							writer.WriteString(oImportData.Data);
						}
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
					break;

				case EnumPublic.TxnEvent.ImportTransactions:
				case EnumPublic.TxnEvent.ShippingImport:
					// Files whose company is -1 never appear in these two events. For example,
					// files for companies 3, 3, -1 and 5 give a Company 3 element with two
					// ImportData entries and a Company 5 element with one.
					var oDistinctCompany = _ImportFileData.Where(company => company.BspCompanyID != -1).Select(company => company.BspCompanyID).Distinct();

					writer.WriteStartElement("Folder");
					writer.WriteAttributeString("FolderID", FolderID.ToString());
					writer.WriteEndElement();

					// Batching is announced once, before the companies, and only when BatchSize is
					// above 0.
					if(BatchSize > 0)
					{
						writer.WriteStartElement("Batching.Import");
							writer.WriteAttributeString("BatchSize", BatchSize.ToString());
							writer.WriteAttributeString("BatchesRemaining", BatchesRemaining.ToString());
						writer.WriteEndElement();
					}
					foreach (int BspCompanyId in oDistinctCompany)
					{
						writer.WriteStartElement("Company");
						writer.WriteAttributeString("BspCompanyID", BspCompanyId.ToString());
						writer.WriteAttributeString("AS2ToID", AS2ToID);

						if (TxnEvt == EnumPublic.TxnEvent.ShippingImport)
						{
							if (!String.IsNullOrEmpty(_sShipFormatName)) writer.WriteAttributeString("ShipFormatName", _sShipFormatName);
						}

						// Picks each company's files from the full list, so files keep the order
						// in which they were added.
						var oFileBatch = _ImportFileData.Where(data => data.BspCompanyID == BspCompanyId);

						foreach (TxnEventImportData oImportData in oFileBatch)
						{
							writer.WriteStartElement("ImportData");
							writer.WriteAttributeString("FileName", oImportData.FileName);
							writer.WriteAttributeString("FlatFileID", oImportData.FileID.ToString());
							if (!String.IsNullOrEmpty(oImportData.SourceFileName))
							{
								writer.WriteAttributeString("SourceFileName", oImportData.SourceFileName);
							}
							// we don't always have xml document flat file data to reference...sometimes its just a file name.
							if (!String.IsNullOrEmpty(oImportData.Data))
							{
								writer.WriteString(oImportData.Data);
							}
							writer.WriteEndElement();
						}
						writer.WriteEndElement();

						// The same PartnerConfigIDs block is written after each Company element.
						// With two companies and IDs {7, 8}, it appears twice, each time with both
						// IDs.
						if (_eProcessingMode == EnumPublic.ImportProcessingMode.InventoryImport)
						{
							writer.WriteStartElement("PartnerConfigIDs");
							foreach (int iPartnerId in _PartnerConfigIDs)
							{
								writer.WriteElementString("PartnerConfigID", iPartnerId.ToString());
							}
							writer.WriteEndElement();
						}
					}

					// Import RM Process - We want to display the import processing mode
					writer.WriteElementString("ImportProcessingMode", ((int)ImportProcessingMode).ToString());
					break;

				case EnumPublic.TxnEvent.PlugInListGet:
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("PartnerConfigID", PartnerConfigID.ToString());
					writer.WriteElementString("Caption", Caption);
					break;

				case EnumPublic.TxnEvent.GetTemplateList:
				// Added for shipping container code
				case EnumPublic.TxnEvent.GetShippingContainerCode:
					writer.WriteElementString("PartnerConfigID", PartnerConfigID.ToString());
					writer.WriteElementString("PasteSpecialCount", PasteSpecialCount.ToString());
					break;

				case EnumPublic.TxnEvent.GetCounterValue:
					writer.WriteElementString("PartnerConfigID", PartnerConfigID.ToString());
					writer.WriteElementString("CounterNumber", CounterNumber.ToString());
					writer.WriteElementString("PasteSpecialCount", PasteSpecialCount.ToString());
					break;

				case EnumPublic.TxnEvent.LoadTemplate:
					writer.WriteElementString("PlugInConfigID", PlugInConfigID.ToString());
					break;

				case EnumPublic.TxnEvent.ExportStatusUpdate:
				case EnumPublic.TxnEvent.ShippingExportStatusUpdate:
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("RestApiIntegrationRequest", RestApiIntegrationRequest.ToString());
					writer.WriteElementString("RequestUser", RequestUser);
					// Each distinct file GUID becomes one Status element holding all messages with
					// that GUID. For example, messages (A,m1), (B,m2), (A,m3) give Status A with
					// m1 and m3, and Status B with m2.
					foreach (string Guid in _StatusData.Select(status => status.Guid).Distinct())
					{
                        writer.WriteStartElement("Status");
                        writer.WriteAttributeString("FileGuid", Guid);
                        foreach (string stat in _StatusData.Where(status => status.Guid == Guid).Select(status => status.Message))
                        {
                            writer.WriteRaw(stat);
                        }
                        writer.WriteEndElement();
					}

					// The configuration XML, BspCompanyID and partner framework configurations are
					// written only when Configuration yields a node.
					if (Configuration != null)
					{
						writer.WriteRaw(Configuration.OuterXml);
						writer.WriteStartElement("BspCompanyID");
						writer.WriteValue(BspCompanyID.ToString());
						writer.WriteEndElement();

						if (_PartnerFrameworkConfigData.Any())
						{
							foreach (var data in _PartnerFrameworkConfigData)
							{
								writer.WriteStartElement("PartnerFrameworkConfiguration");
								writer.WriteAttributeString("PartnerConfigID", data.PartnerConfigID.ToString());
								writer.WriteAttributeString("BspFormatID", data.BSPFormatID.ToString());
								writer.WriteAttributeString("FormatConfigID", data.FormatConfigID.ToString());
								writer.WriteRaw(data.PartnerFrameworkConfigData);
								writer.WriteEndElement();
							}
						}
					}
					break;

				case EnumPublic.TxnEvent.SendTransactions:
				case EnumPublic.TxnEvent.ExportTransactions:
				case EnumPublic.TxnEvent.TurnaroundTransactions:
				case EnumPublic.TxnEvent.LoadTransaction:
				case EnumPublic.TxnEvent.MoveTransactions:
				case EnumPublic.TxnEvent.DeleteTransactions:
				case EnumPublic.TxnEvent.ValidateTransactions:
				case EnumPublic.TxnEvent.PrintTransactions:
				case EnumPublic.TxnEvent.PreviewTransaction:
				case EnumPublic.TxnEvent.PrintLabels:
				case EnumPublic.TxnEvent.RestoreTransactions:
				case EnumPublic.TxnEvent.ViewEDI:
				case EnumPublic.TxnEvent.CopyTransactions:
				case EnumPublic.TxnEvent.ResendAcknowledgment:
				case EnumPublic.TxnEvent.MoveTransactionsSearch:
				case EnumPublic.TxnEvent.CopyTransactionsSearch:
				case EnumPublic.TxnEvent.RestoreTransactionsSearch:
				case EnumPublic.TxnEvent.DeleteTransactionsSearch:
				case EnumPublic.TxnEvent.ShippingExport:
				case EnumPublic.TxnEvent.FulfillmentExport:
				case EnumPublic.TxnEvent.TurnaroundSendTransactions:
				case EnumPublic.TxnEvent.TurnaroundP2PTransactions:
					// Event-specific leading elements, written before the per-folder transaction
					// groups.
					switch (TxnEvt)
					{
						case  EnumPublic.TxnEvent.ShippingExport:
							writer.WriteElementString("CloudScheExport", CloudScheExport.ToString());
							// BspFormatID is added for ShippingExport only when an EventID is
							// present.
							if (EventID != null) writer.WriteElementString("BspFormatID", BspFormatID.ToString());
							break;
						case EnumPublic.TxnEvent.ExportTransactions:
							writer.WriteElementString("SkipFrameworkExport", _bSkipFrameworkExport.ToString());
							writer.WriteElementString("CloudScheExport", _bCloudScheExport.ToString());
							writer.WriteElementString("DownloadFrameworkData", _bDownloadFrameworkData.ToString());
							break;
						case EnumPublic.TxnEvent.FulfillmentExport:
                            if(FolderIDs.Count > 0)
                            {
                                writer.WriteStartElement("Folders");
                                foreach(int iFolderId in FolderIDs)
                                {
                                    writer.WriteElementString("FolderID", iFolderId.ToString());
                                }
                                writer.WriteEndElement();
                            }
                            break;
						case EnumPublic.TxnEvent.TurnaroundTransactions:
						case EnumPublic.TxnEvent.TurnaroundSendTransactions:
						case EnumPublic.TxnEvent.TurnaroundP2PTransactions:
							// The default of true is implied by omission, so only a false value is
							// written. TxnEvent is written for every turnaround variant so the
							// receiver can tell them apart.
							if (!_bMoveTransactions) writer.WriteElementString("MoveTransactions", _bMoveTransactions.ToString());
							writer.WriteElementString("TxnEvent", TxnEvt.ToString());
							break;
					}

					// these items all require a unique folder id since some of these can be performed on search results
					var oFolders = _Txns.Select(txns => txns.FolderID).Distinct();

					foreach (int? ifldrId in oFolders)
					{
						// note that we should still write out the default folder id.
						writer.WriteStartElement("Folder");
						// The null group is labelled with this.FolderID. With FolderID 2 and
						// transactions in folders null, 4, null and 9, the output is Folder 2 (two
						// Txns), Folder 4 and Folder 9. A transaction whose own folder is also 2
						// would get a second Folder 2 element.
						writer.WriteAttributeString("FolderID", (ifldrId == null ? FolderID : ifldrId.Value).ToString());
						// The destination folder id is also required for move transactions.
						switch (TxnEvt)
						{
							case EnumPublic.TxnEvent.MoveTransactions:
							case EnumPublic.TxnEvent.CopyTransactions:
							case EnumPublic.TxnEvent.MoveTransactionsSearch:
							case EnumPublic.TxnEvent.CopyTransactionsSearch:
								writer.WriteAttributeString("DestinationFolderID", this.DestinationFolderID.ToString());
								break;
							case EnumPublic.TxnEvent.TurnaroundTransactions:
							case EnumPublic.TxnEvent.TurnaroundSendTransactions:
							case EnumPublic.TxnEvent.TurnaroundP2PTransactions:
								writer.WriteAttributeString("PlugInConfigID", PlugInConfigID.ToString());
								break;
						}

						// Lifted nullable equality makes null equal null, so this picks up exactly
						// the transactions in the current group, the folderless group included.
						var oTxnBatch = _Txns.Where(txns => txns.FolderID == ifldrId);

						foreach (TxnEventTransaction oTxnData in oTxnBatch)
						{
							writer.WriteStartElement("Txn");
							writer.WriteAttributeString("TxnID", oTxnData.TxnID.ToString());
							// TxnNumber is sent only when present; transactions added by ID alone
							// carry just TxnID.
							if (!String.IsNullOrEmpty(oTxnData.TxnNumber))
							{
								writer.WriteAttributeString("TxnNumber", oTxnData.TxnNumber);
							}
							writer.WriteEndElement();
						}

						if (TxnEvt == EnumPublic.TxnEvent.ShippingExport)
						{
							// Every shipping default is repeated inside every Folder element, not
							// written once per event.
							foreach (TxnEventShippingData oExportData in _ShippingData)
							{
								writer.WriteStartElement("ShippingDefault");
								writer.WriteAttributeString("BspCompanyID", oExportData.BSPCompanyID.ToString());
								writer.WriteAttributeString("BspFormatID", oExportData.BSPFormatID.ToString());
								writer.WriteAttributeString("ExportPath", oExportData.ExportPath);
								writer.WriteEndElement();
							}
						}
						writer.WriteEndElement();
					}

					// Event-specific trailing elements, written after all Folder groups.
					switch (TxnEvt)
					{
						case EnumPublic.TxnEvent.MoveTransactionsSearch:
						case EnumPublic.TxnEvent.CopyTransactionsSearch:
						case EnumPublic.TxnEvent.RestoreTransactionsSearch:
						case EnumPublic.TxnEvent.DeleteTransactionsSearch:
							// The raw search dataset is wrapped with the list state and folder
							// name in one TxnSearchGet element, which the search stored procedure
							// reads.
							writer.WriteStartElement("TxnSearchGet"); // we need to encapsulate the search again for the search sp
							writer.WriteRaw(TxnSearchDataSet);
							writer.WriteElementString("LiveTransactions", LiveTransactions.ToString());
							writer.WriteElementString("FromSearchForm", FromSearchForm.ToString());
							writer.WriteElementString("FolderName", this.FolderName);
							writer.WriteEndElement();
							break;

						case EnumPublic.TxnEvent.LoadTransaction:
						case EnumPublic.TxnEvent.PreviewTransaction:
						case EnumPublic.TxnEvent.ViewEDI:
							writer.WriteElementString("LiveTransactions", LiveTransactions.ToString());
							writer.WriteElementString("ReadOnly", ReadOnly.ToString());
							break;

						case EnumPublic.TxnEvent.ExportTransactions:
							// Nothing is written when there are no paths. Otherwise a Count
							// attribute precedes ExportPath0 through ExportPath{Count-1}.
							if (ExportPaths.Count > 0)
							{
								writer.WriteStartElement("ExportPaths");
								writer.WriteAttributeString("Count", ExportPaths.Count.ToString());
								for (int i = 0; i < ExportPaths.Count; i++)
								{
									writer.WriteElementString("ExportPath" + i.ToString(), ExportPaths[i]);
								}
								writer.WriteEndElement();
							}
							break;

						case EnumPublic.TxnEvent.ResendAcknowledgment:
							writer.WriteElementString("RefreshData", RefreshData.ToString());
							break;

						case EnumPublic.TxnEvent.PrintTransactions:
							writer.WriteElementString("LiveTransactions", LiveTransactions.ToString());
							writer.WriteElementString("IsPreviewMode", _bIsPreviewMode.ToString());
							break;
					}
					break;

				case EnumPublic.TxnEvent.CreateTransaction:
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("PlugInConfigID", PlugInConfigID.ToString());
					writer.WriteElementString("TestMode", TestMode.ToString());
					break;

				// Either the raw search from the search form, or a TxnSearch element built from
				// FolderID and SearchID. The flags that follow are written in both cases.
				case EnumPublic.TxnEvent.LoadTransactionSearch:
					if (FromSearchForm)
					{
						writer.WriteRaw(TxnSearchDataSet);
					}
					else
					{
						writer.WriteStartElement("TxnSearch");
						writer.WriteElementString("FolderId", FolderID.ToString());
						writer.WriteElementString("SearchId", SearchID.ToString());
						writer.WriteEndElement();
					}

					writer.WriteElementString("LiveTransactions", LiveTransactions.ToString());
					writer.WriteElementString("FromSearchForm", FromSearchForm.ToString());
					// manual search starting
					writer.WriteElementString("PerformSearch", PerformSearch.ToString());
					writer.WriteElementString("FolderName", this.FolderName);
					break;

				// Sends both the raw search dataset and a TxnSearch element identifying the
				// folder, search and folder name.
				case EnumPublic.TxnEvent.SaveTransactionSearch:
					// manual search starting
					writer.WriteElementString("NewSearch", this.NewSearch.ToString());
					writer.WriteElementString("RefreshData", this.RefreshData.ToString());
					writer.WriteRaw(TxnSearchDataSet);
					writer.WriteStartElement("TxnSearch");
					writer.WriteElementString("FolderId", FolderID.ToString());
					writer.WriteElementString("SearchId", SearchID.ToString());
					writer.WriteElementString("FolderName", this.FolderName.ToString());
					writer.WriteEndElement();
					break;

				case EnumPublic.TxnEvent.FolderNew:
				case EnumPublic.TxnEvent.FolderDelete:
				case EnumPublic.TxnEvent.FolderRename:
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("FolderName", this.FolderName.ToString());
					break;

				// Writes Txn elements directly, with no enclosing Transactions element and no
				// folder.
				case EnumPublic.TxnEvent.ArchiveTransactions:
					foreach (TxnEventTransaction oTxnData in _Txns)
					{
						writer.WriteStartElement("Txn");
						writer.WriteAttributeString("TxnID", oTxnData.TxnID.ToString());
						writer.WriteAttributeString("TxnNumber", oTxnData.TxnNumber);
						writer.WriteEndElement();
					}
					break;

				case EnumPublic.TxnEvent.MarkRead:
				case EnumPublic.TxnEvent.MarkUnread:
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("RefreshData", RefreshData.ToString());
					writer.WriteStartElement("Transactions");
					foreach (TxnEventTransaction oTxnData in _Txns)
					{
						writer.WriteStartElement("Txn");
						writer.WriteAttributeString("TxnID", oTxnData.TxnID.ToString());
						writer.WriteAttributeString("TxnNumber", oTxnData.TxnNumber);
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
					break;

				// Adding restore capabilities to the archive monitor.
				case EnumPublic.TxnEvent.RestoreArchivedTransactions:
				case EnumPublic.TxnEvent.DeleteArchivedTransactions:
					foreach (TxnEventTransaction oTxnData in _Txns)
					{
						writer.WriteElementString("TxnID", oTxnData.TxnID.ToString());
					}
					break;

				// The folder and transaction list are sent only when transactions were added.
				// FormatType is sent only when it is not -1.
				case EnumPublic.TxnEvent.CompanyListGet:
					// This is only to provide status messages.
					if (TxnCount > 0)
					{
						writer.WriteElementString("FolderID", FolderID.ToString());
						writer.WriteStartElement("Transactions");
						foreach (TxnEventTransaction oTxnData in _Txns)
						{
							writer.WriteStartElement("Txn");
							writer.WriteAttributeString("TxnID", oTxnData.TxnID.ToString());
							writer.WriteAttributeString("TxnNumber", oTxnData.TxnNumber);
							writer.WriteEndElement();
						}
						writer.WriteEndElement();
					}

					// track the transaction type to display
					if (FormatType != -1)
					{
						writer.WriteElementString("FormatType", FormatType.ToString());
					}
					break;

				case EnumPublic.TxnEvent.GetFrameworkKeys:
				case EnumPublic.TxnEvent.GetEdiPartners:
					writer.WriteElementString("BspCompanyID", BspCompanyID.ToString());
					// Import RM Process - We want to display the import processing mode
					writer.WriteElementString("ImportProcessingMode", ((int)ImportProcessingMode).ToString());
					break;

				#region ReportListGet
				case EnumPublic.TxnEvent.ReportListGet:
					// PartnerConfigID is sent only when set. ReportType always goes out as its
					// integer value.
					if (!this._PartnerConfigID.Equals(-1))
					{
						writer.WriteElementString("PartnerConfigID", PartnerConfigID.ToString());
					}
					writer.WriteElementString("ReportType", ((int)this.ReportType).ToString());
					break;
				#endregion

				#region ReportPlugInGet
				case EnumPublic.TxnEvent.ReportPlugInGet:
					// Every reporting entry becomes one Report element, all sharing the single
					// ReportType of this instance.
					foreach (TxnEventReportingData oReportData in this.ReportingData)
					{
						writer.WriteStartElement("Report");
						writer.WriteAttributeString("ReportType", ((int)this.ReportType).ToString());
						writer.WriteAttributeString("ReportName", oReportData.ReportName);
						writer.WriteAttributeString("PartnerConfigID", oReportData.PartnerConfigID.ToString());
						writer.WriteEndElement();
					}
					break;
				#endregion

				#region PrintPackingList
				case EnumPublic.TxnEvent.PrintPackingList:
					// Groups transactions by partner. Every transaction must carry a
					// PartnerConfigID, because the foreach converts each value to int and a null
					// one throws. Partners with no matching report are skipped: with partners 5, 5
					// and 6 and only a report for 5, one Report with two Txns is written.
					IEnumerable<int?> oPartners = _Txns.Select(txns => txns.PartnerConfigID).Distinct();
					foreach (int iPartner in oPartners)
					{
						TxnEventReportingData oRptDat = _ReportingData.Where(reports => reports.PartnerConfigID == iPartner).FirstOrDefault();
						if (oRptDat != null)
						{
							var oTxnBatch = _Txns.Where(txns => txns.PartnerConfigID == iPartner);
							writer.WriteStartElement("Report");
							writer.WriteElementString("ReportType", ((int)this.ReportType).ToString());
							writer.WriteElementString("ReportName", oRptDat.ReportName);
							writer.WriteElementString("PartnerConfigID", iPartner.ToString());
							// Consolidated Packing list calls are requiring the folder ID.
							writer.WriteElementString("FolderID", FolderID.ToString());
							writer.WriteStartElement("Transactions");
							foreach (TxnEventTransaction oTxnData in oTxnBatch)
							{
								writer.WriteStartElement("Txn");
								writer.WriteAttributeString("TxnID", oTxnData.TxnID.ToString());
								writer.WriteEndElement();
							}
							writer.WriteEndElement();
							// Added switch to turn on Consolidated Packing Lists
							writer.WriteElementString("Consolidated", this._bConsolidatedPackingList.ToString());
							writer.WriteEndElement();
						}
					}
					break;
				#endregion

				// The control name comes from NextDocumentControl, so the default name is sent
				// when none was set.
				case EnumPublic.TxnEvent.GetNextDocumentNumber:
					writer.WriteElementString("PartnerConfigID", PartnerConfigID.ToString());
					writer.WriteElementString("BspCompanyID", BspCompanyID.ToString());
					writer.WriteElementString("FormatConfigID", FormatConfigID.ToString());
					writer.WriteElementString("PlugInConfigID", PlugInConfigID.ToString());
					writer.WriteElementString("NextDocumentControlName", NextDocumentControl.ToString());
					break;

				case EnumPublic.TxnEvent.UpgradeTransactions:
					writer.WriteStartElement("Transactions");
						writer.WriteElementString("FolderID", FolderID.ToString());
						// PageSize is sent inside Transactions here, and again in the trailer when
						// it is not -1.
						writer.WriteElementString("PageSize", PageSize.ToString());
						foreach (TxnEventTransaction oTxnData in this.Txns)
						{
							writer.WriteStartElement("Txn");
							writer.WriteElementString("TxnID", oTxnData.TxnID.ToString());
							writer.WriteEndElement();
						}
					writer.WriteEndElement();
					break;

				// All lock parameters and the transaction IDs go inside a single Transactions
				// element.
				case EnumPublic.TxnEvent.LockEventAndTransactions:
					writer.WriteStartElement("Transactions");
						writer.WriteElementString("RemoveTxnLocks", RemoveLocks.ToString());
						writer.WriteElementString("EventToLock", EventToLock.ToString());
						writer.WriteElementString("LockedEventIsAsync", LockedEventIsAsync.ToString());
						foreach (TxnEventTransaction oTxnData in this.Txns)
						{
							writer.WriteStartElement("Txn");
							writer.WriteElementString("TxnID", oTxnData.TxnID.ToString());
							writer.WriteEndElement();
						}
					writer.WriteEndElement();
					break;

				case EnumPublic.TxnEvent.GetFlatFileMonitorList:
				case EnumPublic.TxnEvent.GetPackAndShipDocument:
					writer.WriteStartElement("FlatFileGuids");
						foreach (Guid oGuid in FlatFileIDs)
						{
							writer.WriteStartElement("FileGuid");
							writer.WriteAttributeString("FileGuid", oGuid.ToString());
							writer.WriteEndElement();
						}
					writer.WriteEndElement();
					break;

				// Each transaction is sent with its own company ID, as stored by the TxnAdd(int,
				// int) overload.
				case EnumPublic.TxnEvent.TxnMarkStatFulfillment:
					writer.WriteElementString("FolderID", FolderID.ToString());
					writer.WriteElementString("MarkFulfilled", this.MarkFulfilled.ToString());
					writer.WriteElementString("UiTxnsSkipped", this.UiTxnsSkipped.ToString());
					foreach (TxnEventTransaction oTxnData in _Txns)
					{
						writer.WriteStartElement("Transaction");
						writer.WriteElementString("TxnID", oTxnData.TxnID.ToString());
						writer.WriteElementString("BspCompanyID", oTxnData.BspCompanyID.ToString());
						writer.WriteEndElement();
					}
					break;
				// An unmatched event writes no elements of its own; the trailer below is still
				// written.
				default:
					Console.WriteLine("Did not match enum values");
					break;
			}

			// Common trailer written for every event, after the event-specific elements. PageSize
			// is left out when it is -1.
			writer.WriteElementString("PageNumber", PageNumber.ToString());
			if (PageSize != -1)
			{
				writer.WriteElementString("PageSize", PageSize.ToString());
			}
			writer.WriteElementString("CloudIntegrationRequest", CloudIntegrationRequest.ToString());
			writer.WriteElementString("CloudOnlyIntegrationRequest", CloudOnlyIntegrationRequest.ToString());
			writer.WriteElementString("AS2IntegrationRequest", AS2IntegrationRequest.ToString());
			writer.WriteElementString("NonIntegratedLogin", NonIntegratedLogin.ToString());
		}

        /// <summary>
        /// The auto-turnaround settings travel only through serialization; ArgsToXml does not write
        /// them.
        /// </summary>
        [DataMember]
        public List<AutoTurnaroundDocSetting> AutoTurnaroundDocs { get; set; } = new List<AutoTurnaroundDocSetting>();
		/// <summary>
		/// MarkFulfilled and UiTxnsSkipped are sent only with TxnMarkStatFulfillment.
		/// </summary>
		[DataMember]
		public bool MarkFulfilled { get; set; } = false;
		[DataMember]
		public int UiTxnsSkipped { get; set; } = 0;
        [DataMember]
        public List<P2PAutoTurnaroundDocSetting> P2PAutoTurnaroundDocs { get; set; } = new List<P2PAutoTurnaroundDocSetting>();

        #endregion //Public Methods
    }
}
