/*
 * Provides a plugin, derived from BSPBasePlugin, whose public entry points answer framework XML
 * requests: export transactions, import transactions, and return address, item and partner lists.
 * Each entry point follows the same order. It logs the request, resets its own per-call state
 * through an Initialize method, reads the request into the private fields, loads the common
 * configuration settings and logs in. It then builds a response whose status block follows the
 * data block. Connect only reads the request and settings and never logs in, while Disconnect logs
 * out. Every entry point except Disconnect logs any exception and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Text.RegularExpressions;
using System.ServiceModel;
using System.Xml;
using Obdalia.Int.Pub.Integration;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Platform.BSPMas90200.masws;
using Obdalia.Int.Pub.Log;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200 : BSPBasePlugin
    {
        /// <summary>
        /// Created by the constructor and never replaced, because the field is readonly.
        /// </summary>
        private readonly LogMgr _LogMgr;
        /// <summary>
        /// Starts at 10000. Nothing in this class body assigns it again.
        /// </summary>
        private int _iPageSize = 10000;
        /// <summary>
        /// The constructor sets this to -1 instead of the default 0, so it holds -1 until some code
        /// assigns a session ID.
        /// </summary>
        private int _iSessionID;
        private tcSY_Session _oSY_Session;

        /// <summary>
        /// Holds one tcMasDocument handle per document kind. The constructor assigns none of them,
        /// so each stays null until set.
        /// </summary>
        private tcMasDocument _oSO_SalesOrder;
        private tcMasDocument _oSO_Invoice;
        private tcMasDocument _oAR_Invoice;
        private tcMasDocument _oAP_Invoice;
        private tcMasDocument _oPO_PurchaseOrder;
        private tcMasDocument _oSO_Package;
        private tcMasDocument _oSO_PackageTracking;
        private tcMasDocument _oPO_Receipt;

        private Logon _eWS_Logon;

        /// <summary>
        /// Lists the AR invoice header field names in a fixed order. readonly only fixes the array
        /// reference, so the elements themselves can still be changed.
        /// </summary>
        private readonly string[] ARInvoiceHeaderFields =
        {
            "InvoiceNo",
            "InvoiceType",
            "ARDivisionNo",
            "CustomerNo",
            "SoldTo",
            "BillToDivisionNo",
            "BillToCustomerNo",
            "InvoiceDate",
            "TermsCode",
            "TaxSchedule",
            "SalespersonDivisionNo",
            "SalespersonNo",
            "PrintInvoice",
            "ShipMethod",
            "CustomerPONo",
            "ApplyToInvoiceNo",
            "Comment",
            "Adjustment",
            "RepetitiveInvoiceRefNo",
            "ActuallyPrinted",
            "JobNo",
            "InvoiceDueDate",
            "DiscountDueDate",
            "BatchNo",
            "InvalidTaxCalc",
            "BatchFax",
            "FaxNo",
            "EmailAddress",
            "PaymentType",
            "CreditCardID",
            "CreditCardGUID",
            "CardType",
            "Last4UnencryptedCreditCardNos",
            "Last4BankRoutingNos",
            "Last4BankAccountNos",
            "BankName",
            "BankAccountType",
            "ExpirationDateYear",
            "ExpirationDateMonth",
            "CorporateCustIDPurchOrder",
            "CorporateTaxOverrd",
            "CardholderName",
            "CreditCardTrackingID",
            "CreditCardTransactionID",
            "CreditCardAuthorizationNo",
            "AuthorizationDate",
            "AuthorizationTime",
            "AVSAddressLine1",
            "AVSAddressLine2",
            "AVSCity",
            "AVSState",
            "AVSZipCode",
            "AVSCountryCode",
            "CreditCardEmailAddress",
            "CreditCardComment",
            "SaveCreditCard",
            "CommissionRate",
            "TaxableSalesAmt",
            "NonTaxableSalesAmt",
            "FreightAmt",
            "SalesTaxAmt",
            "CostOfSalesAmt",
            "SalesSubjectToComm",
            "CostSubjectToComm",
            "CommissionAmt",
            "RetentionAmt",
            "CorporateSalesTax",
            "DateCreated",
            "TimeCreated",
            "UserCreatedKey",
            "DateUpdated",
            "TimeUpdated",
            "UserUpdatedKey"
        };

        /// <summary>
        /// Lists the AR invoice line field names. The list opens with InvoiceNo and InvoiceType,
        /// the same two fields that open the header list, which ties each line to its header.
        /// </summary>
        private readonly string[] ARInvoiceLineFields =
        {
            "InvoiceNo",
            "InvoiceType",
            "LineKey",
            "LineSeqNo",
            "ItemCode",
            "ItemType",
            "ItemCodeDesc",
            "ExtendedDescriptionKey",
            "SalesAcctKey",
            "CostOfGoodsSoldAcctKey",
            "InventoryAcctKey",
            "UnitOfMeasure",
            "SubjectToExemption",
            "Commissionable",
            "TaxClass",
            "CommentText",
            "Quantity",
            "Price",
            "Cost",
            "ExtensionAmt"
        };

        /// <summary>
        /// Always true for every instance, because the override has no setter and returns a
        /// constant.
        /// </summary>
        public override bool BatchImportProcessing { get { return true; } }

        /// <summary>
        /// The order and order-line UDF lists start as null. The payment list is created with the
        /// instance and is readonly, so it is never null.
        /// </summary>
        private List<string> _listSalesOrderUDFs;
        private List<string> _listSalesOrderLineUDFs;
        private readonly List<string> _listSalesOrderPaymentUDFs = new List<string>();

        /// <summary>
        /// Connection and logon values for the Mas company and the SQL Server. They start as null
        /// until the request has been read.
        /// </summary>
        private string _sMasPath;
        private string _sMasCompanyCode;
        private string _sMasUserLogon;
        private string _sMasPassword;
        private string _sSqlServer;
        private string _sSqlServerUser;
        private string _sSqlServerPassword;
        /// <summary>
        /// Each filter is kept as a group: a criteria field, a single value field, and a from/to
        /// pair. The MATCHCRITERIA_ constants below list the keywords NONE, STARTSWITH, CONTAINS,
        /// ENDSWITH and RANGE.
        /// </summary>
        private string _sMatchNameCriteria;
        private string _sMatchNameValue;
        private string _sMatchNameRangeFrom;
        private string _sMatchNameRangeTo;
        private string _sMatchDivNoCriteria;
        private string _sMatchDivNoValue;
        private string _sMatchDivNoRangeFrom;
        private string _sMatchDivNoRangeTo;
        private string _sMasterBillTo;
        private string _sPartnerType;
        private string _sItemType;
        private string _sExportData;
        private string _sConfiguration;
        private string _sDocumentType;
        private string _sDocumentStatus;
        private string _sOrderType;
        private string _sInvoiceType;
        /// <summary>
        /// Date and number bounds for choosing documents. They are kept as strings, and the date
        /// range message formats below report bad formats or a start date after the end date.
        /// </summary>
        private string _sDocumentStartDate;
        private string _sDocumentEndDate;
        private string _sDocumentCriteria;
        private string _sDocumentValue;
        private string _sDocumentStartNumber;
        private string _sDocumentEndNumber;
        private string _sMatchBatchNoCriteria;
        private string _sMatchBatchNoValue;
        private string _sMatchBatchNoRangeFrom;
        private string _sMatchBatchNoRangeTo;
        private string _sTransactionKeys;
        private string _sAltDistributionObj;
        private string _sTransactionEntity;
        private string _sShipStatus;
        private string _sPOAckStatus;
        private string _sImportEDIPOsOnly;
        private string _sShipmentDateSelect;
        private string _sShipmentDateStartDate;
        private string _sShipmentDateEndDate;
        private string _sShipAddressCriteria;
        private string _sShipAddressValue;
        private string _sShipVia;
        private string _sProductTypes;
        private string _sProductLines;
        private string _sWarehouses;
        private bool _bSumQtyXWhs;
        private string _sServerName;
        private string _sACSMultibinPrefix;
        private bool _bSkipQuantityError;
        private string _sInventoryType;
        private int _iInterval;
        private string _sItemStatus;

        /// <summary>
        /// Collects status nodes for the response. The list is created once with the instance and,
        /// being readonly, can never be replaced, only changed in place.
        /// </summary>
        private readonly List<XmlNode> _ResponseStatusList = new List<XmlNode>();

        /// <summary>
        /// These transaction ID lists start as null. ImportTransactions calls
        /// InitializeTransactionListVars before reading the request.
        /// </summary>
        private List<string> _InvoiceTxnIds;
        private List<string> _PostedInvoiceTxnIds;
        private List<string> _AdvancedShipNoticeTxnIds;
        private List<string> _PurchaseOrderTxnIds;
        private List<string> _SalesOrderTxnIds;
        private List<string> _PurchaseOrderAcknowledgementTxnIds;
        private List<string> _PurchaseOrderAcknowledgementInvoiceTxnIds;
        private List<string> _DropShipVendors;
        private List<string> _warningList;

        /// <summary>
        /// Created with the instance and never replaced.
        /// </summary>
        private readonly ConfigSettings _oConfigSettings = new ConfigSettings();
        private bool _bUsePartnerLevelSettings;

        /// <summary>
        /// Unlike _ResponseStatusList, this field is not readonly, so the list object itself can be
        /// swapped.
        /// </summary>
        private List<XmlNode> _xmlConsolidatedTransactions = new List<XmlNode>();

        private const string FRAMEWORK_RESPONSE_NODE = "TcBspFrameworkResponse";
        private const string PARTNERTYPE_CUSTOMER = "CUSTOMER";
        private const string PARTNERTYPE_VENDOR = "VENDOR";

        private const string MATCHCRITERIA_NONE = "NONE";
        private const string MATCHCRITERIA_STARTSWITH = "STARTSWITH";
        private const string MATCHCRITERIA_CONTAINS = "CONTAINS";
        private const string MATCHCRITERIA_ENDSWITH = "ENDSWITH";
        private const string MATCHCRITERIA_RANGE = "RANGE";
        
        private const string RESPONSE_STATUS_NODE = "ResponseStatus";
        private const string RESPONSE_STATUS = "Status";
        private const string RESPONSE_DATA_MODE_XML = "Xml";
        private const string RESPONSE_DATA_NODE = "ResponseData";
        private const string RESPONSE_DATA_MODE_ATTRIBUTE = "Mode";

        private const string STATUSCODE_ATTRIBUTE = "StatusCode";
        private const string STATUSSEVERITY_ATTRIBUTE = "StatusSeverity";
        private const string STATUSMESSAGE_ATTRIBUTE = "StatusMessage";
        private const string XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION = "Info";
        private const string XML_FRAMEWORK_STATUS_SEVERITY_WARNING = "Warning";
        private const string XML_FRAMEWORK_STATUS_SEVERITY_ERROR = "Error";
        
        private bool _bCreateDropShipPO;
        private bool _bExcludeOnHoldSO;
        private bool _bUpdateExistingOrder;
        private string _sMatchBasedOn;
        private string _sCanceledItem;
        private bool _bExcludeOnHoldPO;
        /// <summary>
        /// Starts as an empty string, whereas the other string fields start as null.
        /// </summary>
        private string _sBatchNo = string.Empty;
        /// <summary>
        /// These two flags work as a pair. The first records whether a batch setting was found and
        /// the second records its value, and both are false by default.
        /// </summary>
        private bool _bBatchEnabledFound;
        private bool _bBatchEnabled;
        private bool _bDoNotAddItemsOnUpdate;
        private bool _bDuplicateInvoiceNumbers;
        private bool _bUseOrderNumAsInvoiceNum;
        private bool _bDistributedLot;
        private bool _bUseScanForceMultiBin;
        private bool _bUseACSMultiBin;
        private bool _bUseWebService;
        /// <summary>
        /// Hold the most recent account ID and transaction type, kept as state between steps.
        /// </summary>
        private string _sLastAcctId;
        private string _sLastTxnType;
        
        private const string XML_ELEMENT_TRANSACTIONTYPE = "TransactionType";
        private const string XML_ELEMENT_ACCOUNTID = "AccountID";

        /// <summary>
        /// Element names used for building or reading transaction XML.
        /// </summary>
        private const string XML_NODE_HEADER = "Header";
        /// <summary>
        /// The XPath expressions that begin with "//" select matching elements at any depth in the
        /// document. The bare names, such as "Shipment" or "Pack", match only child elements by
        /// name.
        /// </summary>
        private const string XML_NODE_LINES = "//Line";
        private const string XML_NODE_CUSTOMER = "//Customer";
        private const string XML_NODE_CUSTOMER_CONTACT = "//Customer/Contact";
        private const string XML_NODE_PAYMENTS = "//Payment";
        private const string XML_NODE_SHIPMENT = "Shipment";
        private const string XML_NODE_ORDER = "Order";
        private const string XML_NODE_PACK = "Pack";
        private const string XML_NODE_ITEM = "Item";
        private const string XML_NODE_LOT = "Lot";
        private const string XML_NODE_LINE = "Line";
        private const string XML_NODE_TRACKING = "Tracking";
        private const string XML_NODE_TAXDETAIL = "TaxDetail";
        private const string XML_INVENTORY_REPORT = "Inventory Report";
        private const string XML_CATALOG = "Catalog";
        private const string XML_TRANSACTIONS = "Transactions";
        private const string XML_TRANSACTION = "Transaction";
        private const string XML_TRANSACTION_TYPE = "TransactionType";
        private const string XML_TRANSACTION_KEY = "TransactionKey";
        private const string XML_TRANSACTION_ID = "TransactionID";
        private const string XML_TRANSACTION_DATE = "TransactionDate";
        private const string XML_TRANSACTION_AMOUNT = "TransactionAmount";
        private const string XML_CUSTOMER_NAME = "CustomerName";
        private const string XML_ITEM_IMPORT = "DocumentElement";

        private const string DOCUMENTTYPE_PURCHASEORDER_DISPLAY = "Purchase Order";
        /// <summary>
        /// Holds the same text as DOCUMENTTYPE_POAACKNOWLEDGMENT_DISPLAY, so the two compare equal.
        /// </summary>
        private const string DOCUMENTTYPE_PURCHASE_ORDER_ACK = "Purchase Order Acknowledgement";
        private const string DOCUMENTTYPE_PURCHASEORDER_VIA_WS_DISPLAY = "Purchase Order via Web Service";
        private const string DOCUMENTTYPE_PURCHASEORDER_CHANGE_DISPLAY = "Purchase Order Change";
        private const string DOCUMENTTYPE_SALESORDER_DISPLAY = "Sales Order";
        private const string DOCUMENTTYPE_INVOICE_DISPLAY = "Invoice";
        private const string DOCUMENTTYPE_POSTEDINVOICE_DISPLAY = "Posted Invoice";
        private const string DOCUMENTTYPE_RECEIPTGOODS_DISPLAY = "Receipt of Goods";
        private const string DOCUMENTTYPE_RECEIPTINVOICE_DISPLAY = "Receipt of Invoice";
        private const string DOCUMENTTYPE_SHIPMENT_DISPLAY = "Shipment";
        private const string DOCUMENTTYPE_SHIPMENT_NO_PACK = "No Pack ASN";
        private const string DOCUMENTTYPE_SHIPMENT_PICK_PACK = "Pick & Pack ASN";
        private const string DOCUMENTTYPE_SHIPMENT_STANDARD = "Standard ASN";
        private const string DOCUMENTTYPE_SHIPMENT_PALLET = "Pallet ASN";
        private const string DOCUMENTTYPE_PRODUCT_TRANSFER_RESALE_REPORT = "Product Transfer and Resale Report";
        private const string DOCUMENTTYPE_CUSTOMER_DISPLAY = "Customer";
        private const string DOCUMENTTYPE_SALESINVOICE_DISPLAY = "Sales Invoice";
        private const string DOCUMENTTYPE_ARINVOICE_DISPLAY = "AR Invoice";
        private const string DOCUMENTTYPE_APINVOICE_DISPLAY = "AP Invoice";
        /// <summary>
        /// Contains an en dash rather than a hyphen, and spells it "Acknowledgment" without the
        /// middle "e". A string comparison against a hyphenated or differently spelled name will
        /// not match.
        /// </summary>
        private const string DOCUMENTTYPE_POAACKNOWLEDGMENTINV_DISPLAY = "Purchase Order Acknowledgment – INV";
        private const string DOCUMENTTYPE_POAACKNOWLEDGMENT_DISPLAY = "Purchase Order Acknowledgement";

        /// <summary>
        /// Format strings for the trace log. {0} takes the calling method name, such as
        /// "Connect()", and {1} takes the XML text.
        /// </summary>
        private const string REQUEST_STRING = "{0} xmlRequest : {1}";
        private const string RESPONSE_STRING = "{0} xmlResponse : {1}";
        private const string XML_SQL_STRING = "sql: {0}";

        private const string NODE_PARTNER = "Partner";

        /// <summary>
        /// Display names paired with single-letter item type values. For example, "FINISHED GOOD"
        /// pairs with "F" and "KIT" pairs with "K". The ALL choices have no single letter.
        /// </summary>
        private const string ITEMTYPE_ALL_DISPLAY = "ALL";
        private const string ITEMTYPE_ALL_PRODUCT_DISPLAY = "ALL PRODUCT TYPES";
        private const string ITEMTYPE_ALL_PRODUCT_PLUS_DISCONTINUED_DISPLAY = "ALL PRODUCT TYPES AND DISCONTINUED";
        private const string ITEMTYPE_FINISHED_GOOD_DISPLAY = "FINISHED GOOD";
        private const string ITEMTYPE_FINISHED_GOOD_VALUE = "F";
        private const string ITEMTYPE_RAW_MATERIAL_DISPLAY = "RAW MATERIAL";
        private const string ITEMTYPE_RAW_MATERIAL_VALUE = "R";
        private const string ITEMTYPE_KIT_DISPLAY = "KIT";
        private const string ITEMTYPE_KIT_VALUE = "K";
        private const string ITEMTYPE_DISCONTINUED_DISPLAY = "DISCONTINUED";
        private const string ITEMTYPE_DISCONTINUED_VALUE = "D";
        private const string NODE_ITEM = "Item";

        /// <summary>
        /// The shipment date choices offered for selection. RANGE goes with _sShipmentDateStartDate
        /// and _sShipmentDateEndDate.
        /// </summary>
        private const string PACKANDSHIP_SHIPMENTDATE_SELECTION_ALL = "ALL";
        private const string PACKANDSHIP_SHIPMENTDATE_SELECTION_TODAY = "TODAY";
        private const string PACKANDSHIP_SHIPMENTDATE_SELECTION_TOMORROW = "TOMORROW";
        private const string PACKANDSHIP_SHIPMENTDATE_SELECTION_TODAYANDTOMORROW = "TODAYANDTOMORROW";
        private const string PACKANDSHIP_SHIPMENTDATE_SELECTION_THISWEEK = "THISWEEK";
        private const string PACKANDSHIP_SHIPMENTDATE_SELECTION_RANGE = "RANGE";

        /// <summary>
        /// The three possible outcomes of comparing a start date with an end date.
        /// </summary>
        private const string TC_CONST_DATES_ARE_EQUAL = "DatesAreEqual";
        private const string TC_CONST_DATES_ARE_CHRONOLOGICAL = "DatesAreChronological";
        private const string TC_CONST_DATES_ARE_NOT_CHRONOLOGICAL = "DatesAreNotChronological";

        /// <summary>
        /// Upper-case document type keys, separate from the display names above.
        /// </summary>
        private const string DOCUMENTTYPE_ALL = "ALL";
        private const string DOCUMENTTYPE_INVOICE = "INVOICE";
        private const string DOCUMENTTYPE_POSTED_INVOICE = "POSTEDINVOICE";
        private const string DOCUMENTTYPE_ASN = "ADVANCESHIPNOTICE";
        private const string DOCUMENTTYPE_PURCHASEORDER = "PURCHASEORDER";
        private const string DOCUMENTTYPE_SALESORDER = "SALESORDER";
        private const string DOCUMENTTYPE_BACKORDER = "SALESORDER-BACKORDER";
        private const string DOCUMENTTYPE_SHIPMENT = "SHIPMENT";
        private const string DOCUMENTTYPE_RECEIPT_GOODS = "RECEIPT OF GOODS";
        private const string DOCUMENTTYPE_RECEIPT_INVOICE = "RECEIPT OF INVOICE";
        private const string DOCUMENTTYPE_PURCHASEORDER_ACKNOWLEDGEMENT = "PURCHASEORDERACKNOWLEDGEMENT";
        /// <summary>
        /// Contains an en dash, like DOCUMENTTYPE_POAACKNOWLEDGMENTINV_DISPLAY, so a key typed with
        /// a plain hyphen will not equal it.
        /// </summary>
        private const string DOCUMENTTYPE_PURCHASEORDER_ACKNOWLEDGMENT_INV = "PURCHASEORDERACKNOWLEDGMENT–INV";
        private const string DOCUMENTTYPE_INVENTORY = "INVENTORY";

        private const string NODE_TRANSACTIONS = "Transactions";

        /// <summary>
        /// Single-letter type codes. They match the first letter of the BSP_FIELD names below, for
        /// example "s" in sItemCode and "r" in rUnitPrice.
        /// </summary>
        private const string FIELD_TYPE_STRING = "s";
        private const string FIELD_TYPE_INT = "i";
        private const string FIELD_TYPE_REAL = "r";
        private const string FIELD_TYPE_DATE = "d";
        private const string FIELD_TYPE_NUMERIC = "n";

        private const string MSG_ERROR_INVALID_DATE_FORMAT = "The specified start date: {0}, or end date: {1}, is in an invalid format.";
        private const string MSG_ERROR_INVALID_DATE_RANGE = "The specified start date: {0} is greater than the end date: {1}.";

        /// <summary>
        /// Has the same value as BSP_FIELD_CUSTOMER_NO, so either constant gives "sCustomerNo".
        /// </summary>
        private const string sCustomer = "sCustomerNo";
        private const string BSP_FIELD_DIVISION_NO = "sARDivisionNo";
        private const string BSP_FIELD_CONTACT_CODE = "sContactCode";
        private const string BSP_FIELD_CUSTOMER_PO_NO = "sCustomerPONo";
        private const string BSP_FIELD_UDF_TC_STORE_NO = "sUDF_TC_STORE_NO";
        private const string BSP_FIELD_UDF_TC_PO_LINE_NO = "sUDF_TC_PO_LINE_NO";
        private const string BSP_FIELD_UDF_TC_USER_3 = "sUDF_TC_USER_3";
        private const string BSP_FIELD_ORDER_LINE_KEY = "sOrderLineKey";
        private const string BSP_FIELD_ITEM_CODE = "sItemCode";
        private const string BSP_FIELD_UNIT_PRICE = "rUnitPrice";
        private const string BSP_FIELD_UNIT_COST = "rUnitCost";
        private const string BSP_FIELD_PRICE = "rPrice";
        private const string BSP_FIELD_COST = "rCost";
        private const string BSP_FIELD_SHIPTO_CODE = "sShipToCode";
        private const string BSP_FIELD_SHIPTO_NAME = "sShipToName";
        private const string BSP_FIELD_SHIPTO_ADDR_1 = "sShipToAddress1";
        private const string BSP_FIELD_SHIPTO_ADDR_2 = "sShipToAddress2";
        private const string BSP_FIELD_SHIPTO_ADDR_3 = "sShipToAddress3";
        private const string BSP_FIELD_SHIPTO_CITY = "sShipToCity";
        private const string BSP_FIELD_SHIPTO_STATE = "sShipToState";
        private const string BSP_FIELD_SHIPTO_ZIP = "sShipToZipCode";
        private const string BSP_FIELD_SHIPTO_COUNTRY = "sShipToCountryCode";
        /// <summary>
        /// Unlike the other BSP_FIELD names, this one has no type letter prefix.
        /// </summary>
        private const string BSP_FIELD_DROP_SHIP = "DropShip";
        private const string BSP_FIELD_SALES_ORDER_NO = "sSalesOrderNo";
        private const string BSP_FIELD_INVOICE_NO = "sInvoiceNo";
        private const string BSP_FIELD_QUANTITY = "rQuantity";
        private const string BSP_FIELD_QUANTITYORDERED = "rQuantityOrdered";
        private const string BSP_FIELD_QUANTITYRECEIVED = "rQuantityReceived";
        private const string BSP_FIELD_QUANTITYSHIPPED = "rQuantityShipped";
        private const string BSP_FIELD_QUANTITY_BACKORDERED = "rQuantityBackordered";
        private const string BSP_FIELD_QUANTITY_INVOICED = "rQuantityInvoiced";
        private const string BSP_FIELD_TRACKING_ID = "sTrackingID";
        private const string BSP_FIELD_COMMENT = "sComment";
        private const string BSP_FIELD_COMMENT_TEXT = "sCommentText";
        private const string BSP_FIELD_LOT_SERIAL_NO = "sLotSerialNo";
        private const string BSP_FIELD_BIN_NO = "sBinNo";
        private const string BSP_FIELD_BIN_NO_ALT = "sBinLocation";
        private const string BSP_FIELD_TO_BIN_NO = "sToBinNo";
        private const string BSP_FIELD_LINE_NO = "sLineNo";
        private const string BSP_FIELD_LINE_KEY = "sLineKey";
        private const string BSP_FIELD_PALLET_ID = "sPalletID";
        private const string BSP_FIELD_BATCH_NO = "sBatchNo";
        private const string BSP_FIELD_SHIPPER_ID = "sShipperID";
        private const string BSP_FIELD_CUSTOMER_NO = "sCustomerNo";
        private const string BSP_FIELD_VENDOR_NO = "sVendorNo";
        private const string BSP_FIELD_PO_NUM = "sPurchaseOrderNo";
        private const string BSP_FIELD_EXPLODED_KIT_ITEM = "sExplodedKitItem";
        private const string BSP_FIELD_INVOICE_TYPE = "sInvoiceType";

        /// <summary>
        /// Element names for child groups (Line, Payment, Customer, Contact, ShipTo), which carry
        /// no type letter. The exception is the primary ship-to code, which is a string field.
        /// </summary>
        private const string BSP_FIELD_LINE = "Line";
        private const string BSP_FIELD_PAYMENT = "Payment";
        private const string BSP_FIELD_CUSTOMER = "Customer";
        private const string BSP_FIELD_CONTACT = "Contact";
        private const string BSP_FIELD_SHIP_TO = "ShipTo";
        private const string BSP_FIELD_PRIMARY_SHIP_TO_CODE = "sPrimaryShipToCode";

        /// <summary>
        /// Separates the parts of a processed invoice transaction key.
        /// </summary>
        private const string PROCESSED_INVOICE_TRANKEY_DELIMITER = "~";
        /// <summary>
        /// The three price check choices: use the Mas unit price, use the EDI unit price with a
        /// warning, or report an error when the two prices differ.
        /// </summary>
        private const string PRICE_VER_MAS_PRICE = "Assign the MAS Unit Price";
        private const string PRICE_VER_EDI_PRICE = "Assign the EDI Unit Price (Warning)";
        private const string PRICE_VER_VALIDATE = "Validate EDI/MAS Price (Error if Different)";
        /// <summary>
        /// Takes three arguments in order: item code, EDI price, Mas price.
        /// </summary>
        private const string MSG_PRICE_DIFFERENCE = "Price Difference for Item: {0} EDI price: {1} Mas price: {2}";
        private const string MSG_INVALID_NUMBER = "Invalid Value for {0}, please enter a non-negative number";
        private const string MSG_INVALID_VALUE = "Invalid value";
        private const string MSG_DROPSHIP_SUCCESS = "Created Drop Ship PO based on SO #{0}";
        private const string MSG_UPDATE_SO_SUCCESS = "Successfully updated SO #{0}";
        private const string MSG_CREATE_SO_SUCCESS = "Successfully created SO #{0}";
        private const string MSG_PONOTFOUND_CREATE_SO = "Purchase Order number and Store Number was not found. A new Sales Order was created with SO #{0}";
        private const string MSG_DROPSHIP_ERROR = "Error creating DropShip PO: {0}";
        private const string MSG_NO_ITEM_DETAILS = "Can not get detail information for item '{0}'.";
        private const string MSG_INVALID_WHS = "Warehouse '{0}' doesn't exist in Sage 100.";
        private const string MSG_INVALID_PL = "ProductLine '{0}' doesn't exist in Sage 100.";
        private const string MSG_LOT_QUANTITY_OVER_DISTRIBUTED = "Lot/Bin Level Total Quantity is greater than Item Quantity";
        private const string MSG_MULTIPLE_MULTIBINS_ENABLED = "Cannot have multiple multibin framework settings enabled at once";
        private const string STATUS_OK = "Status OK";
        private const string ERROR_NO_EXPORT_TRANSACTION = "Invalid Export Transaction type (Sage 100 Integration version {0}):  {1}";
        /// <summary>
        /// The placeholders run {0}, {2}, {1}, so the third format argument prints before the
        /// second. With arguments ("A", "B", "C") the message reads "Duplicate Customer PO # (A)
        /// found for C (B).".
        /// </summary>
        private const string ERROR_DUP_PO_DUP_CUST = "Duplicate Customer PO # ({0}) found for {2} ({1}).";
        private const string ERROR_DUP_PO_DUP_VEND = "Duplicate Vendor PO # ({0}) found for {2} ({1}).";

        private const string INTEGRATION_VERSION = "Sage 100 Integration version: {0}";

        private const string SALES_ACCT_KEY = "sSalesAcctKey";
        private const string COST_OF_GOODS_ACCT_KEY = "sCostOfGoodsSoldAcctKey";

        private const string PROCESS_NAME_PVXCOM = "pvxcom";
        private const string MAP_DRIVE_NOT_FOUND = "Mapped drive not found";

        /// <summary>
        /// Names of the two multibin options. MSG_MULTIPLE_MULTIBINS_ENABLED reports the case where
        /// more than one multibin setting is turned on at once.
        /// </summary>
        private const string ACS_MULTIBIN_OBJECT = "ACS_MULTIBIN";
        private const string SCANFORCE_MULTIBIN_OBJECT = "SCANFORCE_MULTIBIN";

        /// <summary>
        /// Message formats for shipments that fail the ASN type and consolidation checks. {0} and
        /// {1} take shipment identifiers.
        /// </summary>
        private const string SHIPMENT_CAN_NOT_BE_IMPORTED_ASN = "Shipment {0} can not be imported, ASN Type has not been defined.";
        private const string SHIPMENT_CONTAINS_MULTIPLE_ASN_CONSOLIDATION_TYPES = "Shipment {0} contains multiple ASN Consolidation types.";
        private const string ASN_CONSOLIDATION_FOR_SHIPMENT_DOES_NOT_MATCH_SHIPMENT = "ASN Consolidation for Shipment {0} does not match shipment {1}.";

        public BSPMas90200()
        {
            // constructor
            _LogMgr = new LogMgr();
            // Overrides the field's default of 0 with -1 before any entry point runs.
            _iSessionID = (Int32)(-1);
        }

        /// <summary>
        /// Reads the request parameters and common settings but does not log in. It returns null
        /// whether or not the request held data.
        /// </summary>
        public override XmlNode Connect (XmlNode xmlRequest)
        {
            try
            {
                // A null request throws here, inside the try block, so that error is logged and
                // then rethrown like any other.
                LogTrace(string.Format(REQUEST_STRING, "Connect()", xmlRequest.OuterXml));
                // Logs the version number taken from this plugin's own assembly metadata.
                LogTrace(string.Format(INTEGRATION_VERSION, Assembly.GetExecutingAssembly().GetName().Version));
                ReadRequestParams(xmlRequest);
                // Runs after ReadRequestParams, the same order every entry point here uses.
                GetCommonConfigSettings(); 
            }
            catch (Exception ex)
            {
                LogException(ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

            return null;
        }

        /// <summary>
        /// Logs out, and never lets an error reach the caller: any exception is traced and logged,
        /// then swallowed.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                DoLogout();
            }
            catch (Exception ex)
            {
                LogTrace("Disconnect() error: " + ex.Message);
                LogException(ex);
            }
        }

        /// <summary>
        /// Ignores the request and always returns null.
        /// </summary>
        public override XmlNode GetParameterValues(XmlNode xmlRequest)
        {
            return null;
        }

        /// <summary>
        /// Flattens the request, resets the export state, reads the parameters and settings, logs
        /// in, and runs the export. It then returns a framework response in Xml mode.
        /// </summary>
        public override XmlNode ExportTransactions(XmlNode xmlRequest)
        {
            try
            {
                // Removes each CRLF together with the spaces after it, for example "<A>\r\n  <B/>"
                // becomes "<A><B/>". A bare LF and tabs are not matched and stay. Assigning
                // InnerXml changes the caller's node in place.
                xmlRequest.InnerXml = Regex.Replace(xmlRequest.InnerXml, "\r\n *", "");
                LogTrace(string.Format(REQUEST_STRING, "ExportTransactions()", xmlRequest.OuterXml));

                // Resets state before the request is read, in the same order the other entry
                // points use with their own Initialize methods.
                InitializeExportVars();

                ReadRequestParams(xmlRequest); 
                GetCommonConfigSettings();

                // Login comes after both the parameters and the settings have been loaded.
                DoLogin();

                // Logged after ReadRequestParams, so the trace shows the export data taken from
                // this request.
                LogTrace(string.Format("{0} xmlExportData : {1}", "ExportTransactions()", _sExportData));

                DoExportTxns();

                // Builds the response in one call, in Xml mode, rather than through the
                // FormattedXmlDocument writer steps the other entry points use.
                XmlNode oResponse = WriteExportFrameworkResponseXml(RESPONSE_DATA_MODE_XML);

                LogTrace(string.Format(RESPONSE_STRING, "ExportTransactions()", oResponse.OuterXml));
                
                return oResponse;
            }
            catch (Exception e)
            {
                LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Resets the transaction ID lists, sets the processing mode from the request, reads the
        /// parameters and settings, and logs in. It then writes the framework response in four
        /// steps and returns its root element.
        /// </summary>
        public override XmlNode ImportTransactions(XmlNode xmlRequest)
        {
            try
            {
                LogTrace(string.Format(REQUEST_STRING, "ImportTransactions()", xmlRequest.OuterXml));

                //Initialize the variable for the transaction ID lists.
                InitializeTransactionListVars();

                // Taken from the request before ReadRequestParams runs.
                ProcessingMode = GetProcessingMode(xmlRequest);

                ReadRequestParams(xmlRequest);
                GetCommonConfigSettings();

                DoLogin();

                // The writer builds the response as a sequence of writes. The document can be read
                // only after Load.
                FormattedXmlDocument xmlDoc = new FormattedXmlDocument();

                // The four writes run in order: opening element, import data, status list, closing
                // element. The status block is therefore the later sibling of the data block.
                WriteBspFrameworkResponseStart(xmlDoc.writer);
                WriteImportTransactionResponseData(xmlDoc.writer);
                WriteResponseStatusXml(xmlDoc.writer);
                WriteBspFrameworkResponseEnd(xmlDoc.writer);

                // Runs only after the closing element has been written, so the document it loads
                // is complete.
                xmlDoc.Load();

                var oResponse = xmlDoc.doc.DocumentElement;
                LogTrace(string.Format(RESPONSE_STRING, "ImportTransactions()", oResponse.OuterXml));

                return oResponse;
            }
            catch (Exception e)
            {
                LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Uses the same flow as GetItemList and GetPartnerList. Only the Initialize method, the
        /// SQL builder passed to WriteResponseData and the element name differ.
        /// </summary>
        public override XmlNode GetAddressList(XmlNode xmlRequest)
        {
            try
            {
                LogTrace(string.Format(REQUEST_STRING, "GetAddressList()", xmlRequest.OuterXml));

                InitializeAddressListVars();

                ReadRequestParams(xmlRequest);
                GetCommonConfigSettings();
                DoLogin();

                FormattedXmlDocument xmlDoc = new FormattedXmlDocument();

                WriteBspFrameworkResponseStart(xmlDoc.writer);
                // Passes GetAddressSql as the query builder. Each returned row is written under
                // the "Partner" element name, the same name GetPartnerList uses.
                WriteResponseData(xmlDoc.writer, GetAddressSql, NODE_PARTNER);
                WriteResponseStatusXml(xmlDoc.writer);
                WriteBspFrameworkResponseEnd(xmlDoc.writer);

                xmlDoc.Load();

                var oResponse = xmlDoc.doc.DocumentElement;
                LogTrace(string.Format(RESPONSE_STRING, "GetAddressList()", oResponse.OuterXml));

                return oResponse;
            }
            catch (Exception e)
            {
                LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Resets the item list state, reads the request and settings, and logs in. It then writes
        /// each item row under the "Item" element.
        /// </summary>
        public override XmlNode GetItemList(XmlNode xmlRequest)
        {
            try
            {
                LogTrace(string.Format(REQUEST_STRING, "GetItemList()", xmlRequest.OuterXml));

                InitializeItemListVars();

                ReadRequestParams(xmlRequest);
                GetCommonConfigSettings();
                DoLogin();

                FormattedXmlDocument xmlDoc = new FormattedXmlDocument();

                WriteBspFrameworkResponseStart(xmlDoc.writer);
                // The SQL comes from GetItemSql, and each row becomes an "Item" element.
                WriteResponseData(xmlDoc.writer, GetItemSql, NODE_ITEM);
                WriteResponseStatusXml(xmlDoc.writer);
                WriteBspFrameworkResponseEnd(xmlDoc.writer);

                xmlDoc.Load();

                var oResponse = xmlDoc.doc.DocumentElement;
                LogTrace(string.Format(RESPONSE_STRING, "GetItemList()", oResponse.OuterXml));

                return oResponse;
            }
            catch (Exception e)
            {
                LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Resets the partner list state, reads the request and settings, and logs in. It then
        /// writes each row from GetPartnerSql under the "Partner" element.
        /// </summary>
        public override XmlNode GetPartnerList(XmlNode xmlRequest)
        {
            try
            {
                LogTrace(string.Format(REQUEST_STRING, "GetPartnerList()", xmlRequest.OuterXml));
                
                InitializePartnerListVars();

                ReadRequestParams(xmlRequest);
                GetCommonConfigSettings();
                DoLogin();

                FormattedXmlDocument xmlDoc = new FormattedXmlDocument();

                WriteBspFrameworkResponseStart(xmlDoc.writer);
                // Shares the "Partner" element name with GetAddressList. The two responses differ
                // only in the SQL builder that produces the rows.
                WriteResponseData(xmlDoc.writer, GetPartnerSql, NODE_PARTNER);
                WriteResponseStatusXml(xmlDoc.writer);
                WriteBspFrameworkResponseEnd(xmlDoc.writer);

                xmlDoc.Load();

                var oResponse = xmlDoc.doc.DocumentElement;
                LogTrace(string.Format(RESPONSE_STRING, "GetPartnerList()", oResponse.OuterXml));

                return oResponse;
            }
            catch (Exception e)
            {
                LogException(e);
                throw;
            }
        }
    }
}
