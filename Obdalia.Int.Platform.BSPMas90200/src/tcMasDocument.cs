/*
 * Wraps one remote business object of the accounting system, picked by document type when the
 * instance is built. It exposes that header object, its lines child and a line's distribution
 * child through methods and properties called by name. The constructor gets the header from the
 * session. Line methods read the lines child from the header into a shared field, and distribution
 * methods read a child of that current line, so calls must go header, then line, then
 * distribution. Most write and key calls return an integer status that ReturnCheck turns into
 * entries in shared error and warning lists instead of exceptions. Callers read ErrorCount, or
 * compare it before and after a call, to learn whether the call worked.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.Xml;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// One instance is bound to a single document type for its whole life. DocType never changes
    /// after the constructor, and several methods branch on it to pick which remote method names to
    /// call.
    /// </summary>
    public class tcMasDocument
    {
        #region " Constants "
        // Mas 200 Data Sets
        private const string MAS_DOCUMENT_LINE = "oLines";
        private const string MAS_DOCUMENT_DISTRIBUTION = "oDistribution";
        private const string MAS_DOCUMENT_ACS_MULTIBIN_OLD = "oACS_Multibin_obj";
        private const string MAS_DOCUMENT_ACS_MULTIBIN = "oScancoMultiBin";
        private const string MAS_DOCUMENT_SCANFORCE_MULTIBIN_NONLOT = "oBinDistribution";
        private const string MAS_DOCUMENT_SCANFORCE_MULTIBIN_LOT = "oTierBinDistribution";

        // Alternate Distribution Object Types
        protected internal const string SCANFORCE_MULTIBIN_OBJECT = "SCANFORCE_MULTIBIN";
        protected internal const string ACS_MULTIBIN_OBJECT = "ACS_MULTIBIN";

        // Common Fields
        private const string FLD_ORDER_NO = "OrderNo$";
        private const string FLD_SALES_ORDER_NO = "SalesOrderNo$";
        private const string FLD_INVOICE_NO = "InvoiceNo$";
        private const string FLD_RECEIPT_NO = "ReceiptNo$";
        private const string FLD_RECEIPT_TYPE = "ReceiptType$";

        // Modules
        private const string MODULE_SO = "S/O";
        private const string MODULE_PO = "P/O";
        private const string MODULE_CM = "C/M";
        private const string MODULE_CI = "C/I";
        private const string MODULE_IM = "I/M";
        private const string MODULE_AR = "A/R";
        private const string MODULE_AP = "A/P";

        // Objects
        private const string SO_SALESORDER_UI = "SO_SalesOrder_ui";
        private const string SO_SALESORDER_BUS = "SO_SalesOrder_bus";
        private const string FNC_nGETNEXTSALESORDERNO = "nGetNextSalesOrderNo";

        // Objects
        private const string PO_PURCHASEORDER_UI = "PO_PurchaseOrder_ui";
        private const string PO_PURCHASEORDER_BUS = "PO_PurchaseOrder_bus";
        private const string FNC_nGETNEXTPURCHASEORDERNO = "nGetNextPurchaseOrderNo";

        // Sales Order Invoices
        private const string SO_INVOICE_UI = "SO_Invoice_Ui";
        private const string SO_INVOICE_BUS = "SO_Invoice_bus";

        // Shipping
        private const string SO_SHIPPING_UI = "SO_Shipping_UI";
        private const string SO_SHIPPING_BUS = "SO_Shipping_BUS";

        private const string FNC_nGETNEXTINVOICENO = "nGetNextInvoiceNo";

        // Package Tracking
        private const string SO_PACKAGE_BUS = "SO_PackageTrackingByItem_BUS";
        private const string SO_INVOICE_TRACKING_BUS = "SO_InvoiceTracking_BUS";

        // UDTs
        private const string CM_UDT_MAINTENANCE_UI = "CM_UDTMAINT_UI";
        private const string CM_UDT_MAINTENANCE_BUS = "CM_UDTMaint_Bus";

        // Manage Items
        private const string CI_ITEMCODE_UI = "CI_ItemCode_UI";
        private const string CI_ITEMCODE_BUS = "CI_ItemCode_BUS";

        //ItemCost 
        private const string IM_ITEMCOST_UI = "IM_ItemCost_UI";
        private const string IM_ITEMCOST_BUS = "IM_ItemCost_BUS";

        //Sales Kit 
        private const string IM_SALESKIT_UI = "IM_SalesKit_UI";
        private const string IM_SALESKIT_BUS = "IM_SalesKit_BUS";

        // Customers
        private const string AR_CUSTOMER_UI = "AR_Customer_UI";
        private const string AR_CUSTOMER_BUS = "AR_Customer_BUS";
        private const string FNC_nGETNEXTCUSTOMERNO = "nGetNextCustomerNo";

        // Shippers
        private const string SO_SHIPPER_UI = "SO_ShipperID_UI";
        private const string SO_SHIPPER_BUS = "SO_ShipperID_BUS";

        // Batch Management
        private const string SY_MATCHMGR_BUS = "SY_BatchManager_BUS";

        // Receiving
        private const string PO_RECEIPT_GOODS_UI = "PO_ReceiptOfGoods_UI";
        private const string PO_RECEIPT_INVOICE_UI = "PO_ReceiptOfInvoice_UI";
        private const string PO_RECEIPT_BUS = "PO_Receipt_BUS";
        private const string FNC_nGETNEXTRECEIPTNO = "nGetNextReceiptNo";

        // ShipToAddresses 
        private const string SO_SHIPPTOADDRESS_UI = "SO_ShipToAddress_ui";
        private const string SO_SHIPPTOADDRESS_BUS = "SO_ShipToAddress_bus";

        // CustomerContact 
        private const string AR_CUSTOMERCONTACT_UI = "AR_CustomerContact_ui";
        private const string AR_CUSTOMERCONTACT_BUS = "AR_CustomerContact_bus";

        // ShippingRate 
        private const string SO_SHIPPINGRATE_UI = "SO_ShippingRate_ui";
        private const string SO_SHIPPINGRATE_BUS = "SO_ShippingRate_bus";

        // Operations
        private const string FNC_SET_INDEX = "nSetIndex";
        private const string FNC_SET_KEY_VALUE = "nSetKeyValue";
        private const string FNC_SET_KEY = "nSetKey";
        private const string FNC_SET_DISTRIBUTION_LINE = "nAddDistributionLine";
        private const string FNC_SET_BROWSE_INDEX = "nSetBrowseIndex";
        private const string FNC_SET_BROWSE_FILTER = "nSetBrowseFilter";
        private const string FNC_MOVE_FIRST = "nMoveFirst";
        private const string FNC_MOVE_PREVIOUS = "nMovePrevious";
        private const string FNC_MOVE_NEXT = "nMoveNext";
        private const string FNC_MOVE_LAST = "nMoveLast";
        private const string FNC_SET_VALUE = "nSetValue";
        private const string FNC_EOF = "nEOF";
        private const string FNC_WRITE = "nWrite";
        private const string FNC_ADD_LINE = "nAddLine";
        private const string FNC_GET_EDIT_KEY = "nGetEditKey";
        private const string FNC_EDT_LINE = "nEditLine";
        private const string FNC_DELETE_LINE = "nDeleteLine";
        /// <summary>
        /// Same text as FNC_WRITE, so lines and headers are saved with the same remote method name.
        /// </summary>
        private const string FNC_WRITE_LINE = "nWrite";
        private const string FNC_CLEAR = "nClear";
        private const string FNC_DELETE = "nDelete";
        private const string FNC_COMMIT_ROW = "nCommitRow";
        private const string FNC_COPY_SO = "nCopySalesOrder";
        private const string FNC_SELECT_BATCH = "nSelectBatch";
        private const string FNC_CREATE_BATCH = "nCreateBatch";

        // Package Methods
        private const string FNC_HAS_PACKAGES = "nHasPackages";
        private const string FNC_GET_NUMBER_OF_PACKAGES = "nGetNumberOfPackages";
        private const string FNC_REMOVE_RECORDS = "nRemoveRecords";
        private const string FNC_REMOVE_TRACKING_RECORDS = "nRemoveTrackingRecords";

        // Setkey return values
        private const string FNC_FIND = "nFind";

        // "Copy lines from Job" methods
        private const string FNC_COPY_PO_LINES = "nCopyPurchaseOrderLines";

        // Properties
        private const string PROPERTY_UNIT_PRICE = "nUnitPrice";
        private const string PROPERTY_UNIT_COST = "nUnitCost";
        private const string PROPERTY_PRICE = "nPrice";
        private const string PROPERTY_COST = "nCost";
        private const string PROPERTY_ITEM_CODE = "sItemCode";
        private const string PROPERTY_LINE_KEY = "sLineKey";
        private const string PROPERTY_ORDER_LINE_KEY = "sOrderLineKey";

        //Invoices
        private const string AR_INVOICE_UI = "AR_Invoice_ui";
        private const string AR_INVOICE_BUS = "AR_Invoice_bus";
        private const string AP_INVOICE_UI = "AP_Invoice_ui";
        private const string AP_INVOICE_BUS = "AP_Invoice_bus";
        #endregion

        #region " Member Variables "
        /// <summary>
        /// Session that creates the remote objects and supplies LastError when creation fails.
        /// </summary>
        private tcSY_Session _SY_Session;
        /// <summary>
        /// Header business object. Every header-level call goes through it, and the lines child is
        /// read from it.
        /// </summary>
        private DispatchObject _MasDocument_SVC;
        /// <summary>
        /// Current lines child. Each method that re-reads oLines replaces it, and it stays null
        /// until one of them runs, so Lines*, SetLine* and GetLine*Value calls need one of those
        /// first.
        /// </summary>
        private DispatchObject _MasDocument_Line;
        /// <summary>
        /// Distribution child of the current line. It is set to null in the constructor and
        /// assigned only by GetDistribution, called directly or through SetDistributionKey.
        /// </summary>
        private DispatchObject _MasDocument_Distribution;
        private Mas90200DocumentType _DocType;
        /// <summary>
        /// Messages gathered by ReturnCheck, AddError and the validation helpers. They pile up
        /// across calls until ClearLogs or RemoveError removes them.
        /// </summary>
        private List<string> _ErrorList;
        private List<string> _WarningList;
        private bool _bBatchEnabled;
        /// <summary>
        /// Cache flag for IsBatchEnabled, so the remote property is read at most once per instance.
        /// </summary>
        private bool _bBatchEnabledFound;
        /// <summary>
        /// When true, ReturnCheck turns the 'quantity shipped exceeds the quantity ordered' failure
        /// into a warning instead of an error.
        /// </summary>
        private bool _bSkipQuantityError;
        #endregion

        #region " Constructors "
        /// <summary>
        /// Creates the header object for the requested document type. A type not listed in the
        /// switch leaves _MasDocument_SVC null, and any later call that uses it throws
        /// NullReferenceException.
        /// </summary>
        public tcMasDocument(tcSY_Session SY_Session, Mas90200DocumentType DocType, string UdtTableName = null, bool bSkipQuantityError = false)
        {
            string sKeyValue = string.Empty;
            string sBatch = string.Empty;
            _ErrorList = new List<string>();
            _WarningList = new List<string>();
            _MasDocument_Distribution = null;
            _bSkipQuantityError = bSkipQuantityError;

            _SY_Session = SY_Session;
            _DocType = DocType;
            try
            {
                // Each case picks a module code plus a UI name and a business object name. Several
                // types share the shipping UI name but use different business objects.
                switch (_DocType)
                {
                    case Mas90200DocumentType.SalesOrder:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_SALESORDER_UI, SO_SALESORDER_BUS);
                        break;
                    case Mas90200DocumentType.SOInvoice:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_INVOICE_UI, SO_INVOICE_BUS);
                        break;
                    case Mas90200DocumentType.PurchaseOrder:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_PO, PO_PURCHASEORDER_UI, PO_PURCHASEORDER_BUS);
                        break;
                    case Mas90200DocumentType.Invoice:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_SHIPPING_UI, SO_SHIPPING_BUS);
                        break;
                    case Mas90200DocumentType.ARInvoice:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_AR, AR_INVOICE_UI, AR_INVOICE_BUS);
                        break;
                    case Mas90200DocumentType.APInvoice:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_AP, AP_INVOICE_UI, AP_INVOICE_BUS);
                        break;
                    case Mas90200DocumentType.Package:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_SHIPPING_UI, SO_PACKAGE_BUS);
                        break;
                    case Mas90200DocumentType.PackageTracking:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_SHIPPING_UI, SO_INVOICE_TRACKING_BUS);
                        break;
                    case Mas90200DocumentType.UDT:
                        // Only this case passes the table name, so UdtTableName is ignored for
                        // every other type.
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_CM, CM_UDT_MAINTENANCE_UI, CM_UDT_MAINTENANCE_BUS, UdtTableName);
                        break;
                    case Mas90200DocumentType.Item:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_CI, CI_ITEMCODE_UI, CI_ITEMCODE_BUS);
                        break;
                    case Mas90200DocumentType.SalesKit:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_IM, IM_SALESKIT_UI, IM_SALESKIT_BUS);
                        break;
                    case Mas90200DocumentType.Customer:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_AR, AR_CUSTOMER_UI, AR_CUSTOMER_BUS);
                        break;
                    case Mas90200DocumentType.Shipper:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_SHIPPER_UI, SO_SHIPPER_BUS);
                        break;
                    case Mas90200DocumentType.SalesOrderBatch:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_SHIPPING_UI, SY_MATCHMGR_BUS);
                        break;
                    case Mas90200DocumentType.ItemCost:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_IM, IM_ITEMCOST_UI, IM_ITEMCOST_BUS);
                        break;
                    case Mas90200DocumentType.ReceiptOfGoods:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_PO, PO_RECEIPT_GOODS_UI, PO_RECEIPT_BUS);
                        break;
                    case Mas90200DocumentType.ReceiptOfInvoice:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_PO, PO_RECEIPT_INVOICE_UI, PO_RECEIPT_BUS);
                        break;
                    case Mas90200DocumentType.ShipToAddress:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_SO, SO_SHIPPTOADDRESS_UI, SO_SHIPPTOADDRESS_BUS);
                        break;
                    case Mas90200DocumentType.CustomerContact:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_AR, AR_CUSTOMERCONTACT_UI, AR_CUSTOMERCONTACT_BUS);
                        break;
                    case Mas90200DocumentType.ShippingRate:
                        _MasDocument_SVC = _SY_Session.GetMasObject(MODULE_AR, SO_SHIPPINGRATE_UI, SO_SHIPPINGRATE_BUS);
                        break;
                }
            }
            catch
            {
                // A failed sales order creation is logged as an error, and the constructor returns
                // with _MasDocument_SVC still null, so callers must check ErrorCount before using
                // the instance. Every other type throws a new Exception carrying the session's
                // last error text, and the original exception is dropped.
                if (_DocType == Mas90200DocumentType.SalesOrder)
                {
                    _ErrorList.Add(string.Format("LastError: {0}", _SY_Session.LastError));
                }
                else
                {
                    throw new Exception(string.Format("LastError: {0}", _SY_Session.LastError));
                }
            }
        }
        #endregion

        #region " Properties "
        /// <summary>
        /// Both lists are created in the constructor, so this null branch is only a guard.
        /// </summary>
        public int ErrorCount
        {
            get
            {
                if (_ErrorList == null)
                {
                    return 0;
                }
                else
                {
                    return _ErrorList.Count;
                }
            }
        }

        public int WarningCount
        {
            get
            {
                if (_WarningList == null)
                {
                    return 0;
                }
                else
                {
                    return _WarningList.Count;
                }
            }
        }

        /// <summary>
        /// Reads nBatchEnabled from the header only for sales orders, purchase orders and Invoice
        /// (shipping) documents, and caches the result after the first read. A value of 1 means
        /// enabled and any other number reads as false. Every other type returns false, because
        /// _bBatchEnabled keeps its default.
        /// </summary>
        public bool IsBatchEnabled
        {
            get
            {
                switch (_DocType)
                {
                    case Mas90200DocumentType.SalesOrder:
                    case Mas90200DocumentType.PurchaseOrder:
                    case Mas90200DocumentType.Invoice:
                        if (!_bBatchEnabledFound)
                        {
                            int iBatchEnabled;
                            // GetValue adds no prefix here because the name already starts with
                            // 'n'.
                            GetValue("nBatchEnabled", out iBatchEnabled);
                            _bBatchEnabled = iBatchEnabled == 1;
                            _bBatchEnabledFound = true;
                        }
                        break;
                }

                return _bBatchEnabled;
            }
        }

        public Mas90200DocumentType DocType { get { return _DocType; } }
        #endregion

        #region " General Functions "
        /// <summary>
        /// An index past the end returns an empty string instead of throwing. A negative index gets
        /// no such check and goes straight to the list indexer.
        /// </summary>
        public string GetError(int iIndex)
        {
            if (_ErrorList == null) return string.Empty;

            if (_ErrorList.Count <= iIndex) return string.Empty;

            return _ErrorList[iIndex];
        }

        /// <summary>
        /// Joins all errors with '; ' between them and nothing after the last one. For example,
        /// errors 'A' and 'B' give 'A; B', and no errors give an empty string.
        /// </summary>
        public string GetErrors()
        {
            string sErrors = string.Empty;
            for (int i = 0; i < ErrorCount; i++)
            {
                sErrors += GetError(i);
                if (i + 1 < ErrorCount)
                {
                    sErrors += "; ";
                }
            }
            return sErrors;
        }

        public string GetWarning(int iIndex)
        {
            if (_WarningList == null) return string.Empty;

            if (_WarningList.Count <= iIndex) return string.Empty;

            return _WarningList[iIndex];
        }

        /// <summary>
        /// Null or empty messages are dropped. With a field name the stored text becomes, for
        /// example, 'Bad value (FieldName: CustomerNo$ Value: X1)'. Without a field name the
        /// message is stored as is and sValue is ignored.
        /// </summary>
        public void AddError(string sError, string sFieldName = "", string sValue = "")
        {
            if (!string.IsNullOrEmpty(sError))
            {
                if (string.IsNullOrEmpty(sFieldName))
                {
                    _ErrorList.Add(sError);
                }
                else
                {
                    _ErrorList.Add(string.Format("{0} (FieldName: {1} Value: {2})", sError, sFieldName, sValue));
                }
            }
        }

        /// <summary>
        /// Uses the same formatting rules as AddError, but writes to the warning list.
        /// </summary>
        public void AddWarning(string sWarning, string sFieldName, string sValue)
        {
            if (!string.IsNullOrEmpty(sWarning))
            {
                if (string.IsNullOrEmpty(sFieldName))
                {
                    _WarningList.Add(sWarning);
                }
                else
                {
                    _WarningList.Add(string.Format("{0} (FieldName: {1} Value: {2})", sWarning, sFieldName, sValue));
                }
            }
        }

        /// <summary>
        /// Adds the message with no field suffix; null or empty text is ignored.
        /// </summary>
        public void AddWarning(string sWarning)
        {
            if (!string.IsNullOrEmpty(sWarning))
            {
                _WarningList.Add(sWarning);
            }
        }

        /// <summary>
        /// Updates Document (Purchase Order) with given or auto-incremented Receipt Number
        /// </summary>
        /// <param name="sNextDocNumber">Document No.</param>
        /// <param name="sReceiptType">Type of receipt 'Item Or Invoice'</param>
        /// <returns>Next Doc key</returns>
        public string SetReceiptKey(string sNextDocNumber, string sReceiptType)
        {
            // Only an exactly empty string triggers numbering; null or whitespace goes straight to
            // SetKeyValue. nGetNextReceiptNo is called by reference, so the generated number is
            // written back into oParams[0].
            if (sNextDocNumber == string.Empty)
            {
                object[] oParams = new object[] { FLD_RECEIPT_NO };
                _MasDocument_SVC.InvokeMethodByRef(FNC_nGETNEXTRECEIPTNO, oParams);
                sNextDocNumber = (string)oParams[0];
            }

            // Both key parts must be set before the argument-less SetKey, because the receipt key
            // is made of the number plus the type.
            SetKeyValue(FLD_RECEIPT_NO, sNextDocNumber);
            SetKeyValue(FLD_RECEIPT_TYPE, sReceiptType);
            SetKey();

            return sNextDocNumber;
        }

        /// <summary>
        /// Updates Document (SO/PO) with given or auto-incremented Document Number
        /// </summary>
        /// <param name="sNextDocNumber">Document No.</param>
        /// <returns>Next Doc key</returns>
        public string SetNextDocNumber(string sNextDocNumber)
        {
            // Null, empty and whitespace all mean 'generate a number', unlike SetReceiptKey, which
            // only treats an exact empty string that way.
            string sReceiptType;

            if (string.IsNullOrWhiteSpace(sNextDocNumber))
            {
                // Starts out holding the order-number field name. The by-reference call overwrites
                // it with the generated number, and the same array is then passed to nSetKey
                // below.
                object[] oParams = new object[] { FLD_ORDER_NO };
                // Receipts need a type code next to the number: 'G' for goods and 'I' for
                // invoices. Both are set as key values before SetKey.
                if (_DocType == Mas90200DocumentType.ReceiptOfGoods | _DocType == Mas90200DocumentType.ReceiptOfInvoice)
                {
                    if (_DocType == Mas90200DocumentType.ReceiptOfGoods)
                    {
                        sReceiptType = "G";
                    }
                    else
                    {
                        sReceiptType = "I";
                    }

                    oParams = new object[] { FLD_RECEIPT_NO };
                    _MasDocument_SVC.InvokeMethodByRef(FNC_nGETNEXTRECEIPTNO, oParams);
                    SetKeyValue(FLD_RECEIPT_NO, (string)oParams[0]);
                    SetKeyValue(FLD_RECEIPT_TYPE, sReceiptType);
                    SetKey();
                }
                else
                {
                    if (_DocType == Mas90200DocumentType.SalesOrder)
                    {
                        _MasDocument_SVC.InvokeMethodByRef(FNC_nGETNEXTSALESORDERNO, oParams);
                    }
                    else if (_DocType == Mas90200DocumentType.PurchaseOrder)
                    {
                        _MasDocument_SVC.InvokeMethodByRef(FNC_nGETNEXTPURCHASEORDERNO, oParams);
                    }
                    else if (_DocType == Mas90200DocumentType.Invoice || _DocType == Mas90200DocumentType.SOInvoice 
                        || _DocType == Mas90200DocumentType.ARInvoice || _DocType == Mas90200DocumentType.APInvoice)
                    {
                        // Invoice-type documents use their own field and return early, so they
                        // skip the shared nSetKey call below.
                        oParams = new object[] { FLD_INVOICE_NO };
                        _MasDocument_SVC.InvokeMethodByRef(FNC_nGETNEXTINVOICENO, oParams);
                        SetKeyValue(FLD_INVOICE_NO, (string)oParams[0]);
                        SetKey();
                        return (string)oParams[0];
                    }
                    else if (_DocType == Mas90200DocumentType.Customer)
                    {
                        _MasDocument_SVC.InvokeMethodByRef(FNC_nGETNEXTCUSTOMERNO, oParams);
                    }

                    // For sales orders, purchase orders and customers, this passes the generated
                    // number as the key. Its status is not passed to ReturnCheck.
                    _MasDocument_SVC.InvokeMethod(FNC_SET_KEY, oParams);
                }

                return (string)oParams[0];
            }
            else
            {
                // AR and AP invoices take the number as a field value and then make an
                // argument-less key call; all other types pass the number straight to nSetKey.
                // SetValue adds the '$' suffix to 'InvoiceNo'.
                if (_DocType == Mas90200DocumentType.ARInvoice || _DocType == Mas90200DocumentType.APInvoice)
                {
                    SetValue("InvoiceNo", sNextDocNumber);                   
                    ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_KEY), _MasDocument_SVC, FNC_SET_KEY, sNextDocNumber);
                }
                else
                {
                    ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_KEY, sNextDocNumber), _MasDocument_SVC, FNC_SET_KEY, sNextDocNumber);
                }
                return sNextDocNumber;
            }
        }

        /// <summary>
        /// Updates Document (SO/PO) with given or auto-incremented Customer Number
        /// </summary>
        /// <param name="sNextDocNumber">Customer No.</param>
        /// <returns>Customer No.</returns>
        public string SetNextCustNumber(string sNextDocNumber, bool assginNextCustNo)
        {
            // When assginNextCustNo is true, the next customer number replaces whatever was passed
            // in; otherwise sNextDocNumber is used as given. The array's first entry only serves
            // as the slot for the by-reference result.
            if (assginNextCustNo)
            {
                object[] oParams = new object[] { FLD_ORDER_NO };

                _MasDocument_SVC.InvokeMethodByRef(FNC_nGETNEXTCUSTOMERNO, oParams);

                sNextDocNumber = oParams[0].ToString();
            }
            // SetKeyValue appends '$', so the key field becomes CustomerNo$ before the
            // argument-less SetKey reads it.
            SetKeyValue("CustomerNo", sNextDocNumber);
            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_KEY), _MasDocument_SVC, FNC_SET_KEY, null);
            return sNextDocNumber;
        }

        #region " Field Properties "
        public void SetValue(string sField, string sValue)
        {
            // The length check uses the field name exactly as the caller passed it, before any '$'
            // is added. A value that is too long is logged as an error but is still sent to the
            // remote object.
            if(ExceedsMaxLength(sField, sValue))
            {
                AddError(string.Format("{0} exceeds max length of {1}", sField, MasConst.FieldLengths[sField]), sField, sValue);
            }

            // String fields on the remote object end in '$'. Names that already have it are left
            // alone, so 'CustomerNo' and 'CustomerNo$' both become 'CustomerNo$'.
            if (!sField.EndsWith("$"))
            {
                sField += "$";
            }

            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_VALUE, sField, sValue), _MasDocument_SVC, sField, sValue);
        }

        /// <summary>
        /// In this numeric overload the name is sent without a '$' suffix. The length check
        /// measures the value's default ToString text, so 12.5 counts as four characters.
        /// </summary>
        public void SetValue(string sField, double dValue)
        {
            if (ExceedsMaxLength(sField, dValue))
            {
                AddError(string.Format("{0} exceeds max length of {1}", sField, MasConst.FieldLengths[sField]), sField, dValue.ToString());
            }

            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_VALUE, sField, dValue), _MasDocument_SVC, sField, dValue.ToString());
        }

        /// <summary>
        /// Integer overload with the same rules as the double one: no suffix, and the length is
        /// measured on the number's text.
        /// </summary>
        public void SetValue(string sField, int iValue)
        {
            if (ExceedsMaxLength(sField, iValue))
            {
                AddError(string.Format("{0} exceeds max length of {1}", sField, MasConst.FieldLengths[sField]), sField, iValue.ToString());
            }
            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_VALUE, sField, iValue), _MasDocument_SVC, sField, iValue.ToString());
        }

        /// <summary>
        /// A field missing from MasConst.FieldLengths never exceeds. For a listed field, the length
        /// of the value's ToString text is compared, so a null value throws NullReferenceException.
        /// </summary>
        public bool ExceedsMaxLength(string sField, object sValue)
        {
            return (MasConst.FieldLengths.ContainsKey(sField) && MasConst.FieldLengths[sField] < sValue.ToString().Length);
        }

        /// <summary>
        /// Booleans are read from the string property, with an 's' prefix added when missing. Only
        /// an exact 'Y' gives true, so 'y', 'N', an empty string or null all give false. Only the
        /// first character is tested, so an empty sField throws IndexOutOfRangeException.
        /// </summary>
        public void GetValue(string sField, out bool bValue)
        {
            string sValue;

            if (sField[0] == 's')
            {
                sValue = (string)_MasDocument_SVC.GetProperty(sField);
            }
            else
            {
                sValue = (string)_MasDocument_SVC.GetProperty("s" + sField);
            }

            if (sValue == "Y")
            {
                bValue = true;
            }
            else
            {
                bValue = false;
            }
        }

        public void GetValue(string sField, out double dValue)
        {
            if (sField[0] == 'n')
            {
                dValue = Convert.ToDouble(_MasDocument_SVC.GetProperty(sField));
            }
            else
            {
                dValue = Convert.ToDouble(_MasDocument_SVC.GetProperty("n" + sField));
            }
        }

        /// <summary>
        /// Same naming rule as the double overload. Convert.ToInt32 rounds a fractional value to
        /// the nearest integer with ties to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public void GetValue(string sField, out int iValue)
        {
            if (sField[0] == 'n')
            {
                iValue = Convert.ToInt32(_MasDocument_SVC.GetProperty(sField));
            }
            else
            {
                iValue = Convert.ToInt32(_MasDocument_SVC.GetProperty("n" + sField));
            }
        }

        /// <summary>
        /// The prefix test is case-sensitive: 'sItemCode' is used as is, but 'SalesOrderNo' becomes
        /// 'sSalesOrderNo'.
        /// </summary>
        public void GetValue(string sField, out string sValue)
        {
            if (sField[0] == 's')
            {
                sValue = (string)_MasDocument_SVC.GetProperty(sField);
            }
            else
            {
                sValue = (string)_MasDocument_SVC.GetProperty("s" + sField);
            }
        }

        /// <summary>
        /// Browse index and browse filter apply only to the header object; line browsing goes
        /// through SetSOLines or the GetLine* methods.
        /// </summary>
        public void SetBrowseIndex(string sIndex)
        {
            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_BROWSE_INDEX, sIndex, ""), _MasDocument_SVC, FNC_SET_BROWSE_INDEX, sIndex);
        }

        public void SetBrowseFilter(string sFilter)
        {
            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_SET_BROWSE_FILTER, sFilter), _MasDocument_SVC, FNC_SET_BROWSE_FILTER, sFilter);
        }

        /// <summary>
        /// Returns the raw status and also logs it, so a 0 both adds an error and reaches the
        /// caller.
        /// </summary>
        public int MoveFirst()
        {
            int iMove = (int)_MasDocument_SVC.InvokeMethod(FNC_MOVE_FIRST);
            ReturnCheck(iMove, _MasDocument_SVC, FNC_MOVE_FIRST, "");

            return iMove;
        }

        public int MovePrevious()
        {
            int iMove = (int)_MasDocument_SVC.InvokeMethod(FNC_MOVE_PREVIOUS);
            ReturnCheck(iMove, _MasDocument_SVC, FNC_MOVE_PREVIOUS, "");
            return iMove;
        }

        public int MoveNext()
        {
            int iMove = (int)_MasDocument_SVC.InvokeMethod(FNC_MOVE_NEXT);
            ReturnCheck(iMove, _MasDocument_SVC, FNC_MOVE_NEXT, "");
            return iMove;
        }

        public int MoveLast()
        {
            int iMove = (int)_MasDocument_SVC.InvokeMethod(FNC_MOVE_LAST);
            ReturnCheck(iMove, _MasDocument_SVC, FNC_MOVE_LAST, "");
            return iMove;
        }

        /// <summary>
        /// True only when nEOF returns 1; this status is not logged.
        /// </summary>
        public bool EOF()
        {
            return Convert.ToInt16(_MasDocument_SVC.InvokeMethod(FNC_EOF)) == 1;
        }

        /// <summary>
        /// Re-reads the lines child before copying, so the copied lines become the current line set
        /// for later line calls.
        /// </summary>
        public void CopyPOLines(string sPONum)
        {
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));

            _MasDocument_Line.InvokeMethod(FNC_COPY_PO_LINES, sPONum, 0);
        }

        /// <summary>
        /// Line entry starts here: it refreshes _MasDocument_Line from the header and opens a new
        /// line, which SetLineValue and WriteLine then act on. The nAddLine status is not checked.
        /// </summary>
        public void AddLine()
        {
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));
            _MasDocument_Line.InvokeMethod(FNC_ADD_LINE);
        }

        /// <summary>
        /// The result goes into a local only, so a failed delete leaves ErrorCount unchanged.
        /// </summary>
        public void DeleteLine(string sEditLineKey)
        {
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));
            int liResult = (int)_MasDocument_Line.InvokeMethod(FNC_DELETE_LINE, sEditLineKey);
        }

        /// <summary>
        /// The edit key is the plain string join of order number, sequence number and line key. For
        /// example, '0001234' + '000001' + '000002' gives '0001234000001000002', so any padding
        /// must already be in the arguments.
        /// </summary>
        public void EditLine(string sSoNo, string sLineKey, string sLineSeqNo)
        {
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));
            int liResult = (int)_MasDocument_Line.InvokeMethod(FNC_EDT_LINE, sSoNo + sLineSeqNo + sLineKey);
        }

        /// <summary>
        /// Filters the refreshed line set by the given order number, ready for LinesMoveFirst and
        /// LinesMoveNext.
        /// </summary>
        public void SetSOLines(string sSalesOrder)
        {
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));
            _MasDocument_Line.InvokeMethod(FNC_SET_BROWSE_FILTER, sSalesOrder);
        }

        /// <summary>
        /// These three need _MasDocument_Line set by an earlier line method. Their statuses are
        /// returned or tested but never logged.
        /// </summary>
        public int LinesMoveFirst()
        {
            return (int)_MasDocument_Line.InvokeMethod(FNC_MOVE_FIRST);
        }

        public int LinesMoveNext()
        {
            return (int)_MasDocument_Line.InvokeMethod(FNC_MOVE_NEXT);
        }

        public bool LinesEOF()
        {
            return Convert.ToInt16(_MasDocument_Line.InvokeMethod(FNC_EOF)) == 1;
        }

        /// <summary>
        /// Always appends '$', so callers pass the bare name, and 'ItemCode' is sent as
        /// 'ItemCode$'. ReturnCheck receives the bare name.
        /// </summary>
        public void SetLineValue(string sField, string sValue)
        {
            if (ExceedsMaxLength(sField, sValue))
            {
                AddError(string.Format("{0} exceeds max length of {1}", sField, MasConst.FieldLengths[sField]), sField, sValue);
            }

            ReturnCheck((int)_MasDocument_Line.InvokeMethod(FNC_SET_VALUE, sField + "$", sValue), _MasDocument_Line, sField, sValue);
        }

        /// <summary>
        /// Numeric line values are sent without a '$' suffix; an over-length value is logged but
        /// still sent.
        /// </summary>
        public void SetLineValue(string sField, double dValue)
        {
            if (ExceedsMaxLength(sField, dValue))
            {
                AddError(string.Format("{0} exceeds max length of {1}", sField, MasConst.FieldLengths[sField]), sField, dValue.ToString());
            }

            ReturnCheck((int)_MasDocument_Line.InvokeMethod(FNC_SET_VALUE, sField, dValue), _MasDocument_Line, sField, dValue.ToString());
        }

        public void SetLineValue(string sField, int iValue)
        {
            if (ExceedsMaxLength(sField, iValue))
            {
                AddError(string.Format("{0} exceeds max length of {1}", sField, MasConst.FieldLengths[sField]), sField, iValue.ToString());
            }

            ReturnCheck((int)_MasDocument_Line.InvokeMethod(FNC_SET_VALUE, sField, iValue), _MasDocument_Line, sField, iValue.ToString());
        }

        /// <summary>
        /// Positions the lines child on an existing line by key. A result of 0 is logged as an
        /// error and other results besides 1 as warnings.
        /// </summary>
        public void SetLineKey(string sKeyValue)
        {
            int iReturnValue = (int)_MasDocument_Line.InvokeMethod(FNC_SET_KEY, sKeyValue);
            ReturnCheck(iReturnValue, _MasDocument_Line, FNC_SET_KEY, sKeyValue);
        }

        /// <summary>
        /// Sends all five values by position in the order lot, bin, to-bin, line, pallet, so the
        /// bin location, first here, is second on the wire. Empty defaults are sent as empty
        /// strings. GetDistribution must have run first.
        /// </summary>
        public void SetDistributionLineACS(string sBinLoc, string sLotNum = "", string sToBinLoc = "", string sLineNum = "", string sPalletIDNum = "")
        {
            int iReturnValue = (int)_MasDocument_Distribution.InvokeMethod(FNC_SET_DISTRIBUTION_LINE, sLotNum, sBinLoc, sToBinLoc, sLineNum, sPalletIDNum);
            ReturnCheck(iReturnValue, _MasDocument_Distribution, FNC_SET_DISTRIBUTION_LINE, sBinLoc);
        }

        /// <summary>
        /// With a lot number the call sends lot then bin; without one only the bin is sent, so the
        /// remote method gets one or two arguments depending on sLotNum.
        /// </summary>
        public void SetDistributionLineScanForce(string sBinLoc, string sLotNum = "")
        {
            int iReturnValue;
            if (!string.IsNullOrEmpty(sLotNum))
            {
                iReturnValue = (int)_MasDocument_Distribution.InvokeMethod(FNC_SET_DISTRIBUTION_LINE, sLotNum, sBinLoc);
            }
            else
            {
                iReturnValue = (int)_MasDocument_Distribution.InvokeMethod(FNC_SET_DISTRIBUTION_LINE, sBinLoc);
            }

            ReturnCheck(iReturnValue, _MasDocument_Distribution, FNC_SET_DISTRIBUTION_LINE, sBinLoc);
        }

        /// <summary>
        /// Same prefix and 'Y' rules as GetValue, but reads from the current line;
        /// _MasDocument_Line must already be set.
        /// </summary>
        public void GetLineValue(string sField, out bool bValue)
        {
            string sValue;

            if (sField[0] == 's')
            {
                sValue = (string)_MasDocument_Line.GetProperty(sField);
            }
            else
            {
                sValue = (string)_MasDocument_Line.GetProperty("s" + sField);
            }

            if (sValue == "Y")
            {
                bValue = true;
            }
            else
            {
                bValue = false;
            }
        }

        /// <summary>
        /// Reads from the current line with the 'n' prefix rule; a null property converts to 0.
        /// </summary>
        public void GetLineValue(string sField, out double dValue)
        {
            if (sField[0] == 'n')
            {
                dValue = Convert.ToDouble(_MasDocument_Line.GetProperty(sField));
            }
            else
            {
                dValue = Convert.ToDouble(_MasDocument_Line.GetProperty("n" + sField));
            }
        }

        public void GetLineValue(string sField, out int dValue)
        {
            if (sField[0] == 'n')
            {
                dValue = Convert.ToInt32(_MasDocument_Line.GetProperty(sField));
            }
            else
            {
                dValue = Convert.ToInt32(_MasDocument_Line.GetProperty("n" + sField));
            }
        }

        public void GetLineValue(string sField, out string sValue)
        {
            if (sField[0] == 's')
            {
                sValue = (string)_MasDocument_Line.GetProperty(sField);
            }
            else
            {
                sValue = (string)_MasDocument_Line.GetProperty("s" + sField);
            }
        }

        /// <summary>
        /// Acts on the current line. The empty field name passed to ReturnCheck means a 0 result is
        /// always an error, never a user-field warning.
        /// </summary>
        public void BackOrder()
        {
            ReturnCheck((int)_MasDocument_Line.InvokeMethod("nBackOrder"), _MasDocument_Line, "", "");
        }

        /// <summary>
        /// Writes the current line through the lines child; Write is the separate header-level
        /// call.
        /// </summary>
        public void WriteLine()
        {
            ReturnCheck((int)_MasDocument_Line.InvokeMethod(FNC_WRITE), _MasDocument_Line, string.Empty, string.Empty);
        }

        /// <summary>
        /// Saves the header. Any failure text from the remote object is logged with no field name.
        /// </summary>
        public void Write()
        {
            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_WRITE), _MasDocument_SVC, string.Empty, string.Empty);
        }

        /// <summary>
        /// Needs an open distribution from GetDistribution; otherwise _MasDocument_Distribution is
        /// null and the call throws.
        /// </summary>
        public void WriteDistribution()
        {
            ReturnCheck((int)_MasDocument_Distribution.InvokeMethod(FNC_WRITE), _MasDocument_Distribution, string.Empty, string.Empty);
        }

        /// <summary>
        /// Commits the current distribution row; like WriteDistribution, it needs GetDistribution
        /// to have run first.
        /// </summary>
        public void CommitDistributionRow()
        {
            ReturnCheck((int)_MasDocument_Distribution.InvokeMethod(FNC_COMMIT_ROW), _MasDocument_Distribution, string.Empty, string.Empty);
        }
        #endregion

        #region "Set Key/ Set KeyValue "
        // Split Customer number
        public void SetCustomerNumber(string sCustomerNo, bool bUseVendor = false)
        {
            // The first two characters are the division, and everything after the third character
            // is the number. For example, '01-ABC100' gives division '01' and customer 'ABC100',
            // and the character at index 2 is dropped. Input shorter than three characters throws
            // ArgumentOutOfRangeException.
            string sDivisionNo = sCustomerNo.Substring(0, 2);

            sCustomerNo = sCustomerNo.Substring(3, sCustomerNo.Length - 3);

            SetCustomerNumber(sCustomerNo, sDivisionNo, bUseVendor);
        }

        public void SetCustomerNumber(string CustomerNo, string DivisionNo, bool bUseVendor = false)
        {
            // Vendor mode writes the AP division and vendor fields instead of the AR ones;
            // SetValue adds '$' to each name.
            if (bUseVendor)
            {
                SetValue("APDivisionNo", DivisionNo);
                SetValue("VendorNo", CustomerNo);
            }
            else
            {
                SetValue("ARDivisionNo", DivisionNo);
                SetValue("CustomerNo", CustomerNo);
            }
        }

        /// <summary>
        /// A missing node returns false with an error. Otherwise success means SetLineValue added
        /// no error, judged by comparing ErrorCount before and after; warnings do not count as
        /// failure.
        /// </summary>
        public bool SetItemCode(XmlNode xmlItemCode)
        {
            if (xmlItemCode == null)
            {
                _ErrorList.Add("Item Code required.");
                return false;
            }

            int iCurrentErrorCount = ErrorCount;

            SetLineValue("ItemCode", xmlItemCode.InnerText);

            if (iCurrentErrorCount == ErrorCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern as SetItemCode. The account text is written into the current line's
        /// ItemCode field.
        /// </summary>
        public bool SetGLAccount(XmlNode xmlAccount)
        {
            if (xmlAccount == null)
            {
                _ErrorList.Add("G/L Account required.");
                return false;
            }

            int iCurrentErrorCount = ErrorCount;

            SetLineValue("ItemCode", xmlAccount.InnerText);

            if (iCurrentErrorCount == ErrorCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Scans the current line set from the top for a line with the given item code and, when a
        /// key node is given, the same order line key; with no key node the first item match wins.
        /// A line set must already be loaded, for example by CopyPOLines. On success the lines
        /// object stays on the match, ready for SetLineValue.
        /// </summary>
        public bool FindLine(XmlNode xmlItemCode, XmlNode xmlOrderLineKey = null)
        {
            if (_MasDocument_Line == null)
            {
                _ErrorList.Add("No lines found from PO.");
                return false;
            }

            if (xmlItemCode == null)
            {
                _ErrorList.Add("Item Code required.");
                return false;
            }

            string sOrderLineKey;
            string sItemCode;
            string sSearchOrderLineKey = xmlOrderLineKey == null ? null : xmlOrderLineKey.InnerText;
            string sSearchItemCode = xmlItemCode.InnerText;
            bool bFound = false;

            LinesMoveFirst();

            GetLineValue(PROPERTY_ORDER_LINE_KEY, out sOrderLineKey);
            GetLineValue(PROPERTY_ITEM_CODE, out sItemCode);

            // The first row is tested before the loop. The loop then re-reads the current row
            // before each move.
            if ((sItemCode == sSearchItemCode && sSearchOrderLineKey == null) || (sItemCode == sSearchItemCode && sSearchOrderLineKey == sOrderLineKey))
            {
                bFound = true;
            }

            // Stops on a match or at end of set. When nothing matches, the lines object is left at
            // end of set and false is returned.
            while (!LinesEOF() & !bFound)
            {
                GetLineValue(PROPERTY_ORDER_LINE_KEY, out sOrderLineKey);
                GetLineValue(PROPERTY_ITEM_CODE, out sItemCode);

                if ((sItemCode == sSearchItemCode & sSearchOrderLineKey == null) || (sItemCode == sSearchItemCode & sSearchOrderLineKey == sOrderLineKey))
                {
                    bFound = true;
                }
                else
                {
                    LinesMoveNext();
                }
            }

            return bFound;
        }

        /// <summary>
        /// Reads nUnitPrice from the current line through GetPriceGeneric.
        /// </summary>
        public double GetUnitPrice()
        {
            return GetPriceGeneric(PROPERTY_UNIT_PRICE);
        }

        public double GetUnitCost()
        {
            return GetPriceGeneric(PROPERTY_UNIT_COST);
        }

        public double GetPrice()
        {
            return GetPriceGeneric(PROPERTY_PRICE);
        }

        /// <summary>
        /// Tries the property as a boxed double first, then as a boxed int, and returns 0.00 if
        /// both fail or the read throws. A property holding int 5 gives 5.0 and a string gives 0,
        /// so a real price of zero and a failed read look the same.
        /// </summary>
        public double GetPriceGeneric(string sPriceType)
        {
            try
            {
                return (double)_MasDocument_Line.GetProperty(sPriceType);
            }
            catch
            {
                try
                {
                    return (int)_MasDocument_Line.GetProperty(sPriceType);
                }
                catch
                {
                    return 0.00;
                }
            }
        }

        /// <summary>
        /// Refreshes the lines child, then deletes the current header record through nDelete. A 0
        /// result is logged as an error.
        /// </summary>
        public void RemoveCurrentDoc()
        {
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));
            if (_MasDocument_SVC != null)
            {
                ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_DELETE), _MasDocument_SVC, string.Empty, string.Empty);
            }
        }

        public void CopySalesOrder()
        {
            ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_COPY_SO, "true", true), _MasDocument_SVC, string.Empty, string.Empty);
        }

        /// <summary>
        /// Sets SalesOrder key to retrieve the specified order
        /// </summary>
        /// <param name="sSalesOrderNo">Sales Order Number</param>
        /// <param name="sBatch">Not used</param>
        /// <returns>True if found</returns>
        public bool GetSalesOrder(string sSalesOrderNo, string sBatch = "")
        {
            // sBatch is not forwarded, so a sales order lookup never selects a batch first.
            return CheckOrderExists(sSalesOrderNo, FLD_SALES_ORDER_NO);
        }

        /// <summary>
        /// Sets Invoice key to retrieve the specified order/batch
        /// </summary>
        /// <param name="sInvoiceNo">Invoice Number</param>
        /// <param name="sBatch">Batch to select before the lookup, if given</param>
        /// <returns>True if found</returns>
        public bool GetInvoice(string sInvoiceNo, string sBatch = "")
        {
            return CheckOrderExists(sInvoiceNo, FLD_INVOICE_NO, sBatch);
        }

        /// <summary>
        /// Optionally selects the batch, sets the order field as a key value, then calls nSetKey.
        /// Only a result of 1 counts as found. Any other result returns false and logs only the
        /// generic 'Order (...) not found.' message, because the nSetKey status is not passed to
        /// ReturnCheck. The nSetKeyValue status is not checked either.
        /// </summary>
        private bool CheckOrderExists(string sOrderNo, string sOrderNoField, string sBatch = "")
        {
            // Created even when no batch is given. nSelectBatch may write a different batch number
            // back into oParams[0], which is not read here.
            object[] oParams = new object[] { sBatch };

            if (!string.IsNullOrEmpty(sBatch))
            {
                ReturnCheck((int)_MasDocument_SVC.InvokeMethodByRef(FNC_SELECT_BATCH, oParams), _MasDocument_SVC, FNC_SELECT_BATCH, sBatch);
            }

            _MasDocument_SVC.InvokeMethod(FNC_SET_KEY_VALUE, sOrderNoField, sOrderNo);

            int iReturn = (int)_MasDocument_SVC.InvokeMethod(FNC_SET_KEY);

            if (iReturn != 1)
            {
                AddError(string.Format("Order ({0}) not found.", sOrderNo), string.Empty, string.Empty);
                return false;
            }

            return true;
        }

        public void SetIndex(string sIndexName)
        {
            int iPreviousErrorCount = ErrorCount;
            int iResult = (int)_MasDocument_SVC.InvokeMethod(FNC_SET_INDEX, sIndexName);
            ReturnCheck(iResult, _MasDocument_SVC, FNC_SET_KEY, sIndexName);
        }

        /// <summary>
        /// Returns the raw status cast to Mas90200SetKeyResult so callers can tell outcomes apart.
        /// A 0 is also logged as an error and any value besides 0 or 1 as a warning.
        /// </summary>
        public Mas90200SetKeyResult SetKey(string sKeyValue)
        {
            int iResult = (int)_MasDocument_SVC.InvokeMethod(FNC_SET_KEY, sKeyValue);
            ReturnCheck(iResult, _MasDocument_SVC, FNC_SET_KEY, sKeyValue);
            return (Mas90200SetKeyResult)iResult;
        }

        /// <summary>
        /// The argument-less form uses the key values set earlier through SetKeyValue.
        /// </summary>
        public Mas90200SetKeyResult SetKey()
        {
            int iResult = (int)_MasDocument_SVC.InvokeMethod(FNC_SET_KEY);
            ReturnCheck(iResult, _MasDocument_SVC, FNC_SET_KEY, string.Empty);
            return (Mas90200SetKeyResult)iResult;
        }

        /// <summary>
        /// Sets a key based on key name (value), the Key Value (Value of the key), and number of records found. Returns boolean true or false whether record was found.
        /// </summary>
        /// <param name="sKeyName"> 
        ///<para>String. Name of the key that we begin SetKeyValue with, which tests to see if the KeyValue exists.</para>
        ///<para>Note: the $ symbol is appended as the last character of Key Name if it is missing</para>
        /// <para>Refer to a Sage guide to see if the name of the key exists, such as CustomerNo$, ContactCode$, ShipToCode$, etc.</para>
        ///</param>
        /// <param name="sKeyValue">
        /// String. (Value of the key), and number of records found.</param>
        /// <returns>
        /// <para>True if the record is found.</para>
        /// <para>False if the record is not found.</para></returns>
        public bool SetKeyValue(string sKeyName, string sKeyValue)
        {
            if (!sKeyName.EndsWith("$"))
            {
                sKeyName += "$";
            }

            int iResult = (int)_MasDocument_SVC.InvokeMethod(FNC_SET_KEY_VALUE, sKeyName, sKeyValue);
            ReturnCheck(iResult, _MasDocument_SVC, FNC_SET_KEY_VALUE, sKeyName);
            // Only 1 counts as success. ReturnCheck receives the key name with its '$' suffix as
            // the field name.
            return iResult == 1;
        }

        /// <summary>
        /// Only a result of 1 returns true; a 0 is logged as an error together with the key value.
        /// </summary>
        public bool Find(string sKeyValue)
        {
            int iCurrentErrorCount = ErrorCount;
            int iResult = (int)_MasDocument_SVC.InvokeMethod(FNC_FIND, sKeyValue);
            ReturnCheck(iResult, _MasDocument_SVC, FNC_FIND, sKeyValue);
            return iResult == 1;
        }

        /// <summary>
        /// Resets the header object; returns true only when the remote call returns 1.
        /// </summary>
        public bool Clear()
        {
            int iPreviousErrorCount = ErrorCount;
            int iResult = (int)_MasDocument_SVC.InvokeMethod(FNC_CLEAR);
            ReturnCheck(iResult, _MasDocument_SVC, FNC_FIND, string.Empty);
            return iResult == 1;
        }
        #endregion

        /// <summary>
        /// Empties both lists. When one instance is reused for several documents, messages keep
        /// piling up unless this runs in between.
        /// </summary>
        public void ClearLogs()
        {
            _ErrorList.Clear();
            _WarningList.Clear();
        }

        public void RemoveError(string errorSubText)
        {
            // Removes every error that contains the text, using a case-sensitive match; for
            // example, RemoveError("LastError") drops the constructor's message.
            _ErrorList.RemoveAll(a => a.Contains(errorSubText));
        }

        public void RemoveWarning(string warningSubText)
        {
            // Works like RemoveError, but on the warning list.
            _WarningList.RemoveAll(a => a.Contains(warningSubText));
        }
        #endregion

        #region " Distribution Detail "
        /// <summary>
        /// Needs a current line; with none loaded it returns false and leaves the distribution
        /// unchanged. With no name it opens oDistribution. Known names match case-insensitively,
        /// with ScanForce picking the lot or non-lot object by bUseLotNum. Any other name is read
        /// as a line property exactly as given. True only means a line existed, not that the
        /// property held an object.
        /// </summary>
        public bool GetDistribution(string sAltDistributionObj = "", bool bUseLotNum = true)
        {
            bool bFound = false;

            if (_MasDocument_Line != null)
            {
                if (string.IsNullOrWhiteSpace(sAltDistributionObj))
                {
                    _MasDocument_Distribution = new DispatchObject(_MasDocument_Line.GetProperty(MAS_DOCUMENT_DISTRIBUTION));
                }
                else
                {
                    switch (sAltDistributionObj.ToUpper())
                    {
                        case SCANFORCE_MULTIBIN_OBJECT:
                            if (bUseLotNum)
                            {
                                _MasDocument_Distribution = new DispatchObject(_MasDocument_Line.GetProperty(MAS_DOCUMENT_SCANFORCE_MULTIBIN_LOT));
                            }
                            else
                            {
                                _MasDocument_Distribution = new DispatchObject(_MasDocument_Line.GetProperty(MAS_DOCUMENT_SCANFORCE_MULTIBIN_NONLOT));
                            }
                            break;
                        case ACS_MULTIBIN_OBJECT:
                            _MasDocument_Distribution = new DispatchObject(_MasDocument_Line.GetProperty(MAS_DOCUMENT_ACS_MULTIBIN));
                            break;
                        default:
                            _MasDocument_Distribution = new DispatchObject(_MasDocument_Line.GetProperty(sAltDistributionObj));
                            break;
                    }
                }
                bFound = true;
            }


            return bFound;

        }

        /// <summary>
        /// This SetKey method uses Lot/Bin No Specific set key for lot & bin
        /// </summary>
        /// <param name="sKeyValue"></param>
        /// <returns></returns>
        public Mas90200SetKeyResult SetDistributionKey(string sKeyValue)
        {
            int iResult = 0;
            // Opens the default distribution when none is open yet. If no line is loaded it stays
            // null, and the method returns 0 cast to Mas90200SetKeyResult without a remote call or
            // any log entry.
            if (_MasDocument_Distribution == null) { GetDistribution(); }

            if (_MasDocument_Distribution != null)
            {
                iResult = (int)_MasDocument_Distribution.InvokeMethod(FNC_SET_KEY, sKeyValue);
                ReturnCheck(iResult, _MasDocument_Distribution, FNC_SET_KEY, sKeyValue);
            }
            return (Mas90200SetKeyResult)iResult;
        }

        /// <summary>
        /// Does nothing when no distribution is open. This string overload appends '$' to the field
        /// name.
        /// </summary>
        public void SetDistributionValue(string sField, string sValue)
        {
            if (_MasDocument_Distribution != null)
            {
                ReturnCheck((int)_MasDocument_Distribution.InvokeMethod(FNC_SET_VALUE, sField + "$", sValue), _MasDocument_Distribution, sField, sValue);
            }
        }

        public void SetDistributionValue(string sField, double dValue)
        {
            if (_MasDocument_Distribution != null)
            {
                // For QuantityShipped, a 0 argument is replaced by the value already stored, so
                // writing 0 keeps the current quantity. With 4 stored, passing 0 writes 4 and
                // passing 3 writes 3.
                if (sField == "QuantityShipped")
                {
                    double value;
                    // Goes through the 'n' prefix rule, so this reads nQuantityShipped.
                    GetDistributionValue(sField, out value);
                    if (dValue == 0)
                    {
                        dValue = dValue + value;
                    }
                }
                ReturnCheck((int)_MasDocument_Distribution.InvokeMethod(FNC_SET_VALUE, sField, dValue), _MasDocument_Distribution, sField, dValue.ToString());
            }
        }

        public void SetDistributionValue(string sField, int iValue)
        {
            if (_MasDocument_Distribution != null)
            {
                // Integer version of the same QuantityShipped rule: a 0 argument keeps the stored
                // value.
                if (sField == "QuantityShipped")
                {
                    int value;
                    GetDistributionValue(sField, out value);
                    if (iValue == 0)
                    {
                        iValue = iValue + value;
                    }
                }
                ReturnCheck((int)_MasDocument_Distribution.InvokeMethod(FNC_SET_VALUE, sField, iValue), _MasDocument_Distribution, sField, iValue.ToString());
            }
        }

        /// <summary>
        /// Distribution getters follow the same prefix and 'Y' rules as GetValue. They need an open
        /// distribution and throw NullReferenceException when none is open.
        /// </summary>
        public void GetDistributionValue(string sField, out bool bValue)
        {
            string sValue;

            if (sField[0] == 's')
            {
                sValue = (string)_MasDocument_Distribution.GetProperty(sField);
            }
            else
            {
                sValue = (string)_MasDocument_Distribution.GetProperty("s" + sField);
            }

            if (sValue == "Y")
            {
                bValue = true;
            }
            else
            {
                bValue = false;
            }
        }

        public void GetDistributionValue(string sField, out double dValue)
        {
            if (sField[0] == 'n')
            {
                dValue = Convert.ToDouble(_MasDocument_Distribution.GetProperty(sField));
            }
            else
            {
                dValue = Convert.ToDouble(_MasDocument_Distribution.GetProperty("n" + sField));
            }
        }

        public void GetDistributionValue(string sField, out int dValue)
        {
            if (sField[0] == 'n')
            {
                dValue = Convert.ToInt32(_MasDocument_Distribution.GetProperty(sField));
            }
            else
            {
                dValue = Convert.ToInt32(_MasDocument_Distribution.GetProperty("n" + sField));
            }
        }

        public void GetDistributionValue(string sField, out string sValue)
        {
            if (sField[0] == 's')
            {
                sValue = (string)_MasDocument_Distribution.GetProperty(sField);
            }
            else
            {
                sValue = (string)_MasDocument_Distribution.GetProperty("s" + sField);
            }
        }

        /// <summary>
        /// Distribution navigation returns raw statuses without logging them; loop with
        /// DistributionEOF after DistributionMoveFirst.
        /// </summary>
        public int DistributionMoveFirst()
        {
            return (int)_MasDocument_Distribution.InvokeMethod(FNC_MOVE_FIRST);
        }

        public int DistributionMoveNext()
        {
            return (int)_MasDocument_Distribution.InvokeMethod(FNC_MOVE_NEXT);
        }

        public bool DistributionEOF()
        {
            return Convert.ToInt16(_MasDocument_Distribution.InvokeMethod(FNC_EOF)) == 1;
        }
        #endregion

        #region " Line Properties "
        /// <summary>
        /// Finds a line on document sDocNo for item sItemID. With dQtyShipped at 0 the first line
        /// with that item wins. Otherwise a line is accepted only if its remaining quantity,
        /// ordered minus shipped, covers dQtyShipped.
        /// </summary>
        public bool GetLine(string sDocNo, string sItemID, double dQtyShipped = 0.0)
        {
            string sItemCode;
            string sLineKey = string.Empty;
            double dQtyShipped_i;
            double dQtyOrdered;

            // A fresh lines object is fetched and filtered on every call, so any earlier line
            // position is lost.
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));

            _MasDocument_Line.InvokeMethod(FNC_SET_BROWSE_FILTER, sDocNo);
            _MasDocument_Line.InvokeMethod(FNC_MOVE_FIRST);

            bool bFound = false;

            // Set up search condition
            while (!(bFound | (int)_MasDocument_Line.InvokeMethod(FNC_EOF) == 1))
            {
                sItemCode = (string)_MasDocument_Line.GetProperty(PROPERTY_ITEM_CODE);
                if (sItemID == sItemCode)
                {
                    if (dQtyShipped == 0.0)
                    {
                        bFound = true;
                    }
                    else
                    {
                        // Look for the quantity shipped
                        GetLineValue("QuantityShipped", out dQtyShipped_i);
                        GetLineValue("QuantityOrdered", out dQtyOrdered);
                        // With 10 ordered and 7 shipped, 3 remain, so a request of 5 skips the
                        // line while a request of 3 or less accepts it.
                        if (dQtyShipped > (dQtyOrdered - dQtyShipped_i))
                        {
                            /* The return quantity is greater that the avalaible quantity shipped so it must be a different line. 
                             * The search condition is saved in case it has multiple shipments that contain the same item. */
                            GetLineValue("LineKey", out sLineKey);
                            // sLineKey is overwritten on each skipped match, so after the scan it
                            // holds the last such line.
                            _MasDocument_Line.InvokeMethod(FNC_MOVE_NEXT);
                        }
                        else
                        {
                            bFound = true;
                        }
                    }
                }
                else
                {
                    _MasDocument_Line.InvokeMethod(FNC_MOVE_NEXT);
                }
            }
            // If the item never matched at all, sLineKey stays empty and false is returned without
            // a second scan.
            if (!bFound & !string.IsNullOrEmpty(sLineKey))
            {
                // No line had sufficient quantity, so fall back to the last line with the item number.
                bFound = GetLineByLineKey(sDocNo, sLineKey);
            }

            return bFound;
        }

        /// <summary>
        /// Scans the filtered lines in order, comparing sLineKey for an exact match; on success the
        /// lines object stays on that line.
        /// </summary>
        public bool GetLineByLineKey(string sDocNo, string sLineKey)
        {
            string sKey;
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));

            _MasDocument_Line.InvokeMethod(FNC_SET_BROWSE_FILTER, sDocNo);
            _MasDocument_Line.InvokeMethod(FNC_MOVE_FIRST);

            bool bFound = false;

            while (!(bFound | (int)_MasDocument_Line.InvokeMethod(FNC_EOF) == 1))
            {
                sKey = (string)_MasDocument_Line.GetProperty(PROPERTY_LINE_KEY);
                if (sLineKey == sKey)
                {
                    bFound = true;
                }
                else
                {
                    _MasDocument_Line.InvokeMethod(FNC_MOVE_NEXT);
                }
            }
            return bFound;
        }

        /// <summary>
        /// Same scan, but compares the order line key read through GetLineValue, which adds the 's'
        /// prefix only when it is missing.
        /// </summary>
        public bool GetLineByOrderLineKey(string sDocNo, string sOrderLineKey)
        {
            _MasDocument_Line = new DispatchObject(_MasDocument_SVC.GetProperty(MAS_DOCUMENT_LINE));

            _MasDocument_Line.InvokeMethod(FNC_SET_BROWSE_FILTER, sDocNo);
            _MasDocument_Line.InvokeMethod(FNC_MOVE_FIRST);

            string sKey;
            bool bFound = false;

            while (!(bFound | (int)_MasDocument_Line.InvokeMethod(FNC_EOF) == 1))
            {
                GetLineValue(PROPERTY_ORDER_LINE_KEY, out sKey);
                if (sOrderLineKey == sKey)
                {
                    bFound = true;
                }
                else
                {
                    _MasDocument_Line.InvokeMethod(FNC_MOVE_NEXT);
                }
            }
            return bFound;
        }
        #endregion

        #region " Document Fields "
        /// <summary>
        /// Batch handling depends on type. SalesOrderBatch creates a batch with nCreateBatch;
        /// ReceiptOfInvoice, ARInvoice and APInvoice select a new batch with nSelectNewBatch; other
        /// types select an existing one with nSelectBatch. Each call is by reference, and the
        /// return value is whatever the remote method left in the first slot, which may differ from
        /// sBatch.
        /// </summary>
        public string AddBatch(string sBatch, string sComments = null, bool bPrivate = false)
        {
            string sPrivate;

            if (_DocType == Mas90200DocumentType.SalesOrderBatch)
            {
                sPrivate = bPrivate ? "Y" : "N";

                // The privacy flag goes out as 'Y' or 'N'. The trailing 1 is passed unchanged as
                // the fourth argument, and sComments may be null.
                object[] paramsin = new object[] { sBatch, sPrivate, sComments, 1 };

                ReturnCheck((int)_MasDocument_SVC.InvokeMethodByRef(FNC_CREATE_BATCH, paramsin), _MasDocument_SVC, FNC_CREATE_BATCH, sBatch);
                return paramsin[0].ToString();
            }
            else if (_DocType == Mas90200DocumentType.ReceiptOfInvoice 
                || _DocType == Mas90200DocumentType.ARInvoice || _DocType == Mas90200DocumentType.APInvoice)
            {
                // The caller's privacy flag and comments are overridden here, so these batches are
                // always sent as 'N' with empty comments.
                bPrivate = false;
                sComments = "";
                sPrivate = bPrivate ? "Y" : "N";
                object[] paramsin = new object[] { sBatch, sPrivate, sComments };
                ReturnCheck((int)_MasDocument_SVC.InvokeMethodByRef("nSelectNewBatch", paramsin), _MasDocument_SVC, "nSelectNewBatch", sBatch);
                return paramsin[0].ToString();
            }
            else if (_DocType == Mas90200DocumentType.ReceiptOfInvoice)
            {
                SetValue(FLD_RECEIPT_TYPE, "I");
            }

            object[] paramsin2 = new object[] { sBatch };

            ReturnCheck((int)_MasDocument_SVC.InvokeMethodByRef(FNC_SELECT_BATCH, paramsin2), _MasDocument_SVC, FNC_SELECT_BATCH, sBatch);
            return paramsin2[0].ToString();
        }

        /// <summary>
        /// Package documents call nHasPackages and treat any non-zero result as true. Tracking
        /// documents filter the browse by document number and return true when the first row has a
        /// non-empty invoice number. Other types return false.
        /// </summary>
        public bool HasPackages(string sDocNo)
        {
            switch (_DocType)
            {
                case Mas90200DocumentType.Package:
                    return (int)_MasDocument_SVC.InvokeMethod(FNC_HAS_PACKAGES, sDocNo) != 0;
                case Mas90200DocumentType.PackageTracking:
                    _MasDocument_SVC.InvokeMethod(FNC_MOVE_FIRST);
                    _MasDocument_SVC.InvokeMethod(FNC_SET_BROWSE_FILTER, sDocNo);
                    _MasDocument_SVC.InvokeMethod(FNC_MOVE_FIRST);
                    string iCount;
                    GetValue("InvoiceNo", out iCount);
                    return !string.IsNullOrEmpty(iCount);
            }

            return false;
        }

        /// <summary>
        /// Success means the removal call added no new errors; warnings do not make it fail. Types
        /// other than Package and PackageTracking make no call and return true.
        /// </summary>
        public bool DeleteAllPackages(string sDocNo)
        {
            int iPreviousErrorCount = ErrorCount;

            switch (_DocType)
            {
                case Mas90200DocumentType.Package:
                    ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_REMOVE_RECORDS, sDocNo), _MasDocument_SVC, FNC_REMOVE_RECORDS, sDocNo);
                    break;
                case Mas90200DocumentType.PackageTracking:
                    ReturnCheck((int)_MasDocument_SVC.InvokeMethod(FNC_REMOVE_TRACKING_RECORDS, sDocNo), _MasDocument_SVC, FNC_REMOVE_TRACKING_RECORDS, sDocNo);
                    break;
            }

            if (ErrorCount > iPreviousErrorCount)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region " Private Procedures "
        /// <summary>
        /// Maps a remote status onto the logs. A 0 is a failure, logged as a warning for user
        /// fields whose names start with 'U_' or 'UDF_', or for the over-shipment message when
        /// _bSkipQuantityError is set, and as an error otherwise. A 1 logs nothing. Any other value
        /// is logged as a warning, unless the last error starts with 'The Invoice no. - is
        /// invalid.', in which case nothing is logged.
        /// </summary>
        private void ReturnCheck(int iResult, DispatchObject BoiObject, string sFieldName, string sValue)
        {
            if (iResult == 0)
            {
                // The '|' operators evaluate every operand, so for each 0 result LastError is
                // fetched and sFieldName must not be null.
                if ( sFieldName.StartsWith("U_") | sFieldName.StartsWith("UDF_") | 
                    (MasFunctions.LastError(BoiObject).StartsWith("The quantity shipped exceeds the quantity ordered.") && _bSkipQuantityError) )
                {
                    AddWarning(MasFunctions.LastError(BoiObject), sFieldName, sValue);
                }
                else
                {
                    AddError(MasFunctions.LastError(BoiObject), sFieldName, sValue);
                }
            }
            else if (iResult != 1 && !MasFunctions.LastError(BoiObject).StartsWith("The Invoice no. - is invalid."))
            {
                // Records statuses other than 0 and 1 together with the remote object's last
                // message.
                AddWarning(MasFunctions.LastError(BoiObject), sFieldName, sValue);
            }
        }
        #endregion
    }
}
