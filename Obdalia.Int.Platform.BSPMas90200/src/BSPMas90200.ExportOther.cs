/*
 * Exports the transaction types other than orders (shipments, sales/AR/AP invoices, P/O receipts
 * and customers) from transaction XML into Mas90200 documents held in tcMasDocument objects.
 * DoExportOtherTxn dispatches on the display type. Each export reads its header or order element,
 * keys a document with the number in the data, the order's number or a number drawn from a
 * framework next-number setting, and sets batch, header fields and lines. It writes the document
 * only while its ErrorCount is zero. Errors gathered on the document gate every later step and end
 * in EndDocumentWithErrors, which also hands back a drawn number. Invoice and receipt document
 * objects are kept in shared fields and reused across transactions through GetExportDocument, and
 * every result is reported as a status through AddExportStatus.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200
    {
        // Framework settings (next-number controls) of the numbers these exports take when the
        // transaction does not carry one, as NEXTDROPSHIPPONO is for the drop-ship purchase orders.
        private const string NEXT_INVOICE_NO = "NEXTINVOICENO";
        private const string NEXT_AR_INVOICE_NO = "NEXTARINVOICENO";
        private const string NEXT_AP_INVOICE_NO = "NEXTAPINVOICENO";
        private const string NEXT_RECEIPT_NO = "NEXTRECEIPTNO";
        /// <summary>
        /// Read per shipment with its name upper-cased and false as default. When true, an Order
        /// without sInvoiceNo is invoiced under its own sales order number instead of a drawn
        /// number.
        /// </summary>
        private const string SETTING_USE_ORDER_NUM_AS_INVOICE_NUM = "UseOrderNumAsInvoiceNum";

        /// <summary>
        /// Element names of the transaction XML. Where a document field is named, the code drops
        /// the first character with Substring(1).
        /// </summary>
        private const string BSP_FIELD_PACKAGE_NO = "sPackageNo";
        private const string BSP_FIELD_RECEIPT_NO = "sReceiptNo";
        private const string BSP_FIELD_AP_DIVISION_NO = "sAPDivisionNo";
        private const string BSP_FIELD_ACCOUNT_KEY = "sAccountKey";
        /// <summary>
        /// Any element child of a header whose name starts with this text (ordinal, so
        /// case-sensitive) makes invoice and receipt exports call ProcessShipToAddress.
        /// </summary>
        private const string SHIPTO_FIELD_PREFIX = "sShipTo";

        /// <summary>
        /// Receipt type passed to SetReceiptKey: "G" for Receipt of Goods, "I" for Receipt of
        /// Invoice.
        /// </summary>
        private const string RECEIPT_TYPE_GOODS = "G";
        private const string RECEIPT_TYPE_INVOICE = "I";
        /// <summary>
        /// Comment given to a batch that SetupShipmentBatch creates.
        /// </summary>
        private const string BATCH_COMMENT = "EDI Shipments";

        /// <summary>
        /// Status formats. The {0}/{1}/{2} slots take the transaction type or document number as
        /// each call passes them. MSG_IN_BATCH is appended to a success message when a batch is in
        /// use.
        /// </summary>
        private const string MSG_CREATE_DOC_SUCCESS = "Successfully created {0} #{1}";
        private const string MSG_SHIPMENT_SUCCESS = "Successfully created Invoice #{0} for SO #{1}";
        private const string MSG_SHIPMENT_UPDATE_SUCCESS = "Successfully updated Invoice #{0} for SO #{1}";
        private const string MSG_RECEIPT_SUCCESS = "Successfully created {0} #{1} for PO #{2}";
        private const string MSG_CREATE_CUSTOMER_SUCCESS = "Successfully created Customer #{0}";
        private const string MSG_UPDATE_CUSTOMER_SUCCESS = "Successfully updated Customer #{0}";
        private const string MSG_IN_BATCH = " in batch {0}";
        private const string MSG_SHIPMENT_NO_ORDER = "Shipment has no Order.";
        private const string MSG_SO_REQUIRED = "Sales Order number required.";
        private const string MSG_PO_REQUIRED = "Purchase Order number required.";
        private const string MSG_PO_NOT_FOUND = "Purchase Order '{0}' not found.";
        private const string MSG_ITEM_NOT_IN_PO = "Item '{0}' not found in Purchase Order '{1}'.";
        private const string MSG_VENDOR_REQUIRED = "Vendor number required.";
        private const string MSG_DIVISION_REQUIRED = "AR Division number required.";
        private const string MSG_NO_CUSTOMER_NODE = "Transaction has no Customer.";
        private const string MSG_NO_LINES_WRITTEN = "No lines were written for {0} #{1}; the document was removed.";
        /// <summary>
        /// The error and warning formats below wrap each message of a batch, ship-to or contact
        /// document with its number or code, so they land on the parent document's log.
        /// </summary>
        private const string MSG_BATCH_ERROR = "Batch Error (Batch Number: {0}): {1}";
        private const string MSG_SHIPTO_REQUIRED = "Ship To Code required.";
        private const string MSG_SHIPTO_ERROR = "Ship To Error (Ship To Code: {0}): {1}";
        private const string MSG_SHIPTO_WARNING = "Ship To Warning (Ship To Code: {0}): {1}";
        private const string MSG_CONTACT_REQUIRED = "Contact Code required.";
        private const string MSG_CONTACT_ERROR = "Contact Error (Contact Code: {0}): {1}";
        private const string MSG_CONTACT_WARNING = "Contact Warning (Contact Code: {0}): {1}";

        /// <summary>
        /// Export of the transaction types other than the orders: shipments, invoices, receipts and
        /// customers. Returns false when the type is none of them (the import-only types "Sales
        /// Order", "Invoice", "Posted Invoice", the acknowledgements, the ASN kinds and "Product
        /// Transfer and Resale Report" have nothing behind them on the export side), and the
        /// dispatcher then reports ERROR_NO_EXPORT_TRANSACTION.
        /// </summary>
        private bool DoExportOtherTxn(XmlElement xmlTransaction, string sTransactionType, string sAccountID)
        {
            // Every handled case returns true whether or not the export succeeded; success and
            // failure reach the caller only as export statuses.
            switch (sTransactionType)
            {
                case DOCUMENTTYPE_SHIPMENT_DISPLAY:
                    ExportShipment(xmlTransaction, sAccountID);
                    return true;
                // The three invoice types share one method, which picks the document type and
                // next-number setting from sTransactionType.
                case DOCUMENTTYPE_SALESINVOICE_DISPLAY:
                case DOCUMENTTYPE_ARINVOICE_DISPLAY:
                case DOCUMENTTYPE_APINVOICE_DISPLAY:
                    ExportInvoice(xmlTransaction, sTransactionType, sAccountID);
                    return true;
                // Both receipt kinds go through one method, which derives goods or invoice from
                // sTransactionType.
                case DOCUMENTTYPE_RECEIPTGOODS_DISPLAY:
                case DOCUMENTTYPE_RECEIPTINVOICE_DISPLAY:
                    ExportReceipt(xmlTransaction, sTransactionType, sAccountID);
                    return true;
                case DOCUMENTTYPE_CUSTOMER_DISPLAY:
                    ExportCustomer(xmlTransaction, sAccountID);
                    return true;
                default:
                    return false;
            }
        }

        #region helpers
        /// <summary>
        /// The trimmed text of a child element, or an empty string when there is none.
        /// </summary>
        private static string FieldText(XmlNode xmlParent, string sName)
        {
            // The XmlNode indexer gives the first child element of that name. A null parent or a
            // missing child gives empty text, so callers test with IsNullOrEmpty only; e.g. "
            // 01-ACME " reads as "01-ACME".
            XmlNode xmlField = xmlParent == null ? null : xmlParent[sName];
            return xmlField == null ? string.Empty : xmlField.InnerText.Trim();
        }

        private static bool HasShipToField(XmlNode xmlHeader)
        {
            // Only element children count, so text and comment nodes are skipped. A name such as
            // sShipToName matches the prefix.
            foreach (XmlNode xmlField in xmlHeader.ChildNodes)
            {
                if (xmlField.NodeType == XmlNodeType.Element && xmlField.Name.StartsWith(SHIPTO_FIELD_PREFIX, StringComparison.Ordinal))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The document object of a type, reused between transactions as CreatePkgByItem reuses
        /// its package object: cleared when it is of the same type, built anew otherwise or when
        /// clearing fails.
        /// </summary>
        private tcMasDocument GetExportDocument(ref tcMasDocument oMasDocument, Mas90200DocumentType docType)
        {
            // Reuse needs the same DocType. A shipment (Invoice) followed by a Sales Invoice
            // (SOInvoice) both go through _oSO_Invoice, so the second builds a new object that
            // replaces the first in that field.
            if (oMasDocument != null && oMasDocument.DocType == docType)
            {
                // A Clear or ClearLogs that throws is only traced, and control falls through to
                // building a fresh document.
                try
                {
                    oMasDocument.Clear();
                    oMasDocument.ClearLogs();
                    return oMasDocument;
                }
                catch (Exception ex)
                {
                    LogTrace("GetExportDocument() Clear: " + ex.Message);
                }
            }
            // Stored back through ref, so the owning field holds the new object for the next
            // transaction. _bSkipQuantityError is passed on to it.
            oMasDocument = new tcMasDocument(_oSY_Session, docType, null, _bSkipQuantityError);
            return oMasDocument;
        }

        /// <summary>
        /// Sets the leaf fields of a node as header fields, except the named ones and those
        /// DoSetHeaderField keeps out (partner and ship-to fields).
        /// </summary>
        private void SetHeaderFields(tcMasDocument oMasDocument, XmlNode xmlParent, params string[] sSkip)
        {
            // A child is skipped when IsFieldNode rejects it, when DoSetHeaderField refuses its
            // name, or when its name is in sSkip (exact, case-sensitive match). The rest are set
            // in XML order.
            foreach (XmlNode xmlField in xmlParent.ChildNodes)
            {
                if (!IsFieldNode(xmlField) || !DoSetHeaderField(xmlField.Name) || Array.IndexOf(sSkip, xmlField.Name) >= 0)
                    continue;
                SetHeaderValue(oMasDocument, xmlField, null);
            }
        }

        /// <summary>
        /// The vendor of an A/P header: sAPDivisionNo and sVendorNo, or sVendorNo alone as
        /// "division-vendor" (e.g. "01-ACME").
        /// </summary>
        private static void GetHeaderVendor(XmlElement xmlHeader, out string sDivisionNo, out string sVendorNo)
        {
            // An explicit sAPDivisionNo wins. Splitting happens only when it is empty, the vendor
            // text is longer than three characters and its third character is '-'. So "01-ACME"
            // gives "01" and "ACME", while "01-" or "1-ACME" stay whole with an empty division.
            sVendorNo = FieldText(xmlHeader, BSP_FIELD_VENDOR_NO);
            sDivisionNo = FieldText(xmlHeader, BSP_FIELD_AP_DIVISION_NO);
            if (string.IsNullOrEmpty(sDivisionNo) && sVendorNo.Length > 3 && sVendorNo[2] == '-')
            {
                sDivisionNo = sVendorNo.Substring(0, 2);
                sVendorNo = sVendorNo.Substring(3);
            }
        }

        /// <summary>
        /// Ends a document that failed: its errors and warnings into the response, the document
        /// cleared, and a number taken from the framework handed back.
        /// </summary>
        private void EndDocumentWithErrors(tcMasDocument oMasDocument, string sDocNo, string sDocType, string sNextNumberSetting)
        {
            // Errors and warnings go to the response before the document is cleared.
            WriteDocErrors(oMasDocument, sDocNo, sDocType);
            WriteDocWarnings(oMasDocument, sDocNo, sDocType);
            // A failed Clear is only traced, so the number is still handed back.
            try { oMasDocument.Clear(); } catch (Exception ex) { LogTrace("EndDocumentWithErrors() Clear: " + ex.Message); }
            // Callers pass null when the number came from the data, or when keying failed after
            // drawing it. Then DecrementNextDocNum is not called.
            if (!string.IsNullOrEmpty(sNextNumberSetting))
            {
                DecrementNextDocNum(sNextNumberSetting);
            }
        }
        #endregion

        #region Shipment
        /// <summary>
        /// "Shipment", the pack-and-ship result: for each Order of the Shipment, an S/O shipping
        /// invoice of the sales order in the shipment's batch, with the shipped quantities and lot
        /// distribution of its Items and, for each Pack, the package records by item and the
        /// tracking number.
        /// &lt;Shipment&gt;&lt;sBatchNo/&gt;&lt;Order&gt;&lt;sSalesOrderNo/&gt;[&lt;sInvoiceNo/&gt;]
        /// &lt;Pack&gt;&lt;sPackageNo/&gt;&lt;sTrackingID/&gt;&lt;Item&gt;&lt;sItemCode/&gt;&lt;rQuantity/&gt;
        /// &lt;Lot&gt;&lt;sLotSerialNo/&gt;&lt;rQuantityShipped/&gt;&lt;/Lot&gt;&lt;/Item&gt;&lt;/Pack&gt;&lt;/Order&gt;&lt;/Shipment&gt;;
        /// Items may also sit directly under the Order (nothing packed).
        /// </summary>
        private void ExportShipment(XmlElement xmlTransaction, string sAccountID)
        {
            LogTrace("ExportShipment() start");
            // The account of this transaction, set before any document work.
            _sTransactionEntity = sAccountID;
            _bUseOrderNumAsInvoiceNum = _oConfigSettings.GetBoolValue(SETTING_USE_ORDER_NUM_AS_INVOICE_NUM.ToUpper(), false);

            // Uses the Shipment child when present, otherwise treats the transaction element
            // itself as the shipment.
            XmlElement xmlShipment = xmlTransaction[XML_NODE_SHIPMENT] ?? xmlTransaction;
            XmlNodeList xmlOrders = xmlShipment.SelectNodes(XML_NODE_ORDER);
            // Without any Order the shipment ends with one error status and no document is
            // touched.
            if (xmlOrders.Count == 0)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_SHIPMENT_NO_ORDER);
                return;
            }
            // Each Order becomes its own invoice with its own status. An error kept on one order's
            // document ends only that order, and the loop goes on.
            foreach (XmlElement xmlOrder in xmlOrders)
            {
                ExportShipmentOrder(xmlShipment, xmlOrder);
            }
            LogTrace("ExportShipment() end");
        }

        private void ExportShipmentOrder(XmlElement xmlShipment, XmlElement xmlOrder)
        {
            string sSalesOrderNo = FieldText(xmlOrder, BSP_FIELD_SALES_ORDER_NO);
            LogTrace("ExportShipmentOrder() SalesOrderNo: " + sSalesOrderNo);
            // A missing order number ends this order with an error before any document or number
            // is taken.
            if (string.IsNullOrEmpty(sSalesOrderNo))
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_SO_REQUIRED);
                return;
            }

            // One reused invoice object serves every order of the shipment; GetExportDocument
            // clears it between orders.
            tcMasDocument oSO_Invoice = GetExportDocument(ref _oSO_Invoice, Mas90200DocumentType.Invoice);
            string sInvoiceNo = FieldText(xmlOrder, BSP_FIELD_INVOICE_NO);
            // bInvoiceExists marks an invoice found on file (update), bNumbered a number drawn
            // from NEXTINVOICENO, and bKeyed keying without errors. Together they decide below
            // whether the number is handed back and whether packages are removed.
            bool bInvoiceExists = false;
            bool bNumbered = false;
            bool bKeyed = false;
            try
            {
                // The invoice of the data, the order's own number, or the next invoice number.
                if (string.IsNullOrEmpty(sInvoiceNo) && _bUseOrderNumAsInvoiceNum)
                {
                    // E.g. order "0004567" with the setting on and no sInvoiceNo is keyed as
                    // invoice "0004567". SetKey then tells whether that invoice already exists.
                    sInvoiceNo = sSalesOrderNo;
                }
                if (!string.IsNullOrEmpty(sInvoiceNo))
                {
                    // Only KeyFound counts as existing; any other result is treated as a new
                    // invoice.
                    bInvoiceExists = oSO_Invoice.SetKey(sInvoiceNo) == Mas90200SetKeyResult.KeyFound;
                }
                else
                {
                    bNumbered = true;
                    // The drawn number goes through SetNextDocNumber, and the number it returns is
                    // the one used and reported.
                    sInvoiceNo = oSO_Invoice.SetNextDocNumber(GetNextDocNum(NEXT_INVOICE_NO, oSO_Invoice));
                }
                // Errors from keying stop all further steps. The document then goes straight to
                // the error path, and a drawn number is not handed back.
                bKeyed = oSO_Invoice.ErrorCount == 0;
                LogTrace(string.Format("ExportShipmentOrder() InvoiceNo: {0} (on file: {1})", sInvoiceNo, bInvoiceExists));

                if (bKeyed)
                {
                    // The batch is set up before the order number and fields are set.
                    SetupShipmentBatch(oSO_Invoice, xmlShipment);
                    // Naming the order on a new invoice brings the order's header and open lines.
                    if (!bInvoiceExists)
                    {
                        // Only a new invoice is tied to the order; an invoice on file keeps the
                        // order it has.
                        oSO_Invoice.SetValue(BSP_FIELD_SALES_ORDER_NO.Substring(1), sSalesOrderNo);
                    }
                    // Shipment-level fields are set first, then the order's own. The keys already
                    // used are skipped in both.
                    SetHeaderFields(oSO_Invoice, xmlShipment, BSP_FIELD_BATCH_NO, BSP_FIELD_SALES_ORDER_NO, BSP_FIELD_INVOICE_NO);
                    SetHeaderFields(oSO_Invoice, xmlOrder, BSP_FIELD_BATCH_NO, BSP_FIELD_SALES_ORDER_NO, BSP_FIELD_INVOICE_NO);

                    // The packages, or the order itself when its items are not packed.
                    List<XmlElement> listPacks = new List<XmlElement>();
                    // The Pack children of the order, gathered so their count decides packed or
                    // not.
                    foreach (XmlElement xmlPack in xmlOrder.SelectNodes(XML_NODE_PACK))
                    {
                        listPacks.Add(xmlPack);
                    }
                    bool bPacked = listPacks.Count > 0;
                    if (!bPacked)
                    {
                        // Without packs the order element stands in as a single pack. The loops
                        // below then read its Items directly and write no package or tracking
                        // records.
                        listPacks.Add(xmlOrder);
                    }

                    // Every item is checked before any line is changed. The check keeps its own
                    // list of the lots seen, so the first real write of each lot still replaces
                    // the quantity an invoice on file holds.
                    List<string> oItemLotList = new List<string>();
                    // Checking runs only if nothing failed so far, and stops at the first pack
                    // whose check fails. Any failure there leaves errors that skip all writes.
                    if (oSO_Invoice.ErrorCount == 0)
                    {
                        // A separate lot list keeps oItemLotList empty for the real writes below.
                        List<string> oCheckedLotList = new List<string>();
                        foreach (XmlElement xmlPack in listPacks)
                        {
                            if (!CheckInvoiceLinesQtyShipped(oSO_Invoice, xmlPack, sInvoiceNo, oCheckedLotList))
                                break;
                        }
                    }

                    if (oSO_Invoice.ErrorCount == 0)
                    {
                        // A shipment sent again for an invoice on file replaces its packages.
                        if (bInvoiceExists && bPacked)
                        {
                            // Only a packed resend of an invoice on file removes the old packages;
                            // an unpacked resend leaves them.
                            DeleteShipmentPackages(oSO_Invoice, sInvoiceNo);
                        }
                        // On an invoice on file, the first shipped quantity of an item replaces the
                        // line's; later ones (the item in other packages) add to it.
                        HashSet<string> itemsSeen = new HashSet<string>();
                        int iPackage = 0;
                        foreach (XmlElement xmlPack in listPacks)
                        {
                            iPackage++;
                            string sPackageNo = FieldText(xmlPack, BSP_FIELD_PACKAGE_NO);
                            if (string.IsNullOrEmpty(sPackageNo))
                            {
                                // A pack without sPackageNo is numbered by its position, e.g. the
                                // third pack gets "0003".
                                sPackageNo = iPackage.ToString("0000");
                            }
                            foreach (XmlElement xmlItem in xmlPack.SelectNodes(XML_NODE_ITEM))
                            {
                                bool bFirst = itemsSeen.Add(FieldText(xmlItem, BSP_FIELD_ITEM_CODE) + "\u0001" + FieldText(xmlItem, BSP_FIELD_ORDER_LINE_KEY));
                                UpdateInvoiceLine(oSO_Invoice, xmlItem, sInvoiceNo, oItemLotList, bInvoiceExists && bFirst);
                                if (bPacked)
                                {
                                    // One package-by-item record for each item of a packed
                                    // shipment.
                                    CreatePkgByItem(oSO_Invoice, sInvoiceNo, sPackageNo, xmlItem);
                                }
                            }
                            if (bPacked)
                            {
                                // The tracking data comes from the pack's tracking child, or from
                                // the pack element itself when it has none.
                                CreatePackageTracking(oSO_Invoice, xmlPack[XML_NODE_TRACKING] ?? xmlPack, sInvoiceNo, sPackageNo);
                            }
                        }
                    }

                    if (oSO_Invoice.ErrorCount == 0)
                    {
                        // Write runs only when no check or line update left an error.
                        oSO_Invoice.Write();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception's message becomes a document error, so it is reported through the
                // error path below.
                LogException(ex);
                oSO_Invoice.AddError(ex.Message);
            }

            if (oSO_Invoice.ErrorCount > 0)
            {
                // A drawn number is handed back only when keying succeeded.
                EndDocumentWithErrors(oSO_Invoice, sInvoiceNo, DOCUMENTTYPE_SHIPMENT_DISPLAY, bNumbered && bKeyed ? NEXT_INVOICE_NO : null);
                // For a new invoice, package records written during this attempt are removed; an
                // invoice on file is not touched here.
                if (bKeyed && !bInvoiceExists)
                {
                    DeleteShipmentPackages(oSO_Invoice, sInvoiceNo);
                }
                LogTrace("ExportShipmentOrder() end with errors");
                return;
            }

            // E.g. a new invoice "0001234" for order "0004567" reports "Successfully created
            // Invoice #0001234 for SO #0004567", plus " in batch ..." when a batch is in use.
            string sMessage = string.Format(bInvoiceExists ? MSG_SHIPMENT_UPDATE_SUCCESS : MSG_SHIPMENT_SUCCESS, sInvoiceNo, sSalesOrderNo);
            if (_bBatchEnabled && !string.IsNullOrEmpty(_sBatchNo))
            {
                sMessage += string.Format(MSG_IN_BATCH, _sBatchNo);
            }
            AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION, sMessage);
            // Warnings are reported after the success status, even on success.
            WriteDocWarnings(oSO_Invoice, sInvoiceNo, DOCUMENTTYPE_SHIPMENT_DISPLAY);
            LogTrace("ExportShipmentOrder() end");
        }

        /// <summary>
        /// The shipment's batch: a batch number of the data that is not on file is created first
        /// through the batch manager, then SetupBatch puts the invoice into it (or into the batch
        /// of the previous shipment).
        /// </summary>
        private void SetupShipmentBatch(tcMasDocument oSO_Invoice, XmlElement xmlShipment)
        {
            string sBatchNo = FieldText(xmlShipment, BSP_FIELD_BATCH_NO);
            // A batch is created only when the data names one, the invoice is batch-enabled and
            // BatchExists says it is not on file.
            if (!string.IsNullOrEmpty(sBatchNo) && oSO_Invoice.IsBatchEnabled && !BatchExists(sBatchNo))
            {
                // A separate SalesOrderBatch document adds the batch. The trace logs the number
                // AddBatch returns next to the one asked for.
                tcMasDocument oBatch = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrderBatch);
                string sCreated = oBatch.AddBatch(sBatchNo, BATCH_COMMENT, false);
                LogTrace(string.Format("SetupShipmentBatch() created batch {0} ({1})", sCreated, sBatchNo));
                // Batch errors are copied to the invoice with the batch number. SetupBatch still
                // runs, but the invoice's ErrorCount then stops the shipment order.
                for (int i = 0; i < oBatch.ErrorCount; i++)
                {
                    oSO_Invoice.AddError(string.Format(MSG_BATCH_ERROR, sBatchNo, oBatch.GetError(i)));
                }
            }
            SetupBatch(oSO_Invoice, xmlShipment);
        }

        /// <summary>
        /// Removes the package and tracking records of an invoice.
        /// </summary>
        private void DeleteShipmentPackages(tcMasDocument oSO_Invoice, string sInvoiceNo)
        {
            // An empty invoice number leaves all records alone.
            if (string.IsNullOrEmpty(sInvoiceNo))
                return;
            try
            {
                // Package and tracking objects are built once and kept in fields. Their logs are
                // cleared before each use so GetErrors reports this call.
                if (_oSO_Package == null)
                {
                    _oSO_Package = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Package, null, false);
                }
                _oSO_Package.ClearLogs();
                // Deleting is tried only when HasPackages finds records. A failed delete becomes a
                // warning, not an error, so the invoice can still be written.
                if (_oSO_Package.HasPackages(sInvoiceNo) && !_oSO_Package.DeleteAllPackages(sInvoiceNo))
                {
                    oSO_Invoice.AddWarning(_oSO_Package.GetErrors());
                }
                if (_oSO_PackageTracking == null)
                {
                    _oSO_PackageTracking = new tcMasDocument(_oSY_Session, Mas90200DocumentType.PackageTracking, null, false);
                }
                _oSO_PackageTracking.ClearLogs();
                if (_oSO_PackageTracking.HasPackages(sInvoiceNo) && !_oSO_PackageTracking.DeleteAllPackages(sInvoiceNo))
                {
                    oSO_Invoice.AddWarning(_oSO_PackageTracking.GetErrors());
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only and never reach the invoice's errors.
                LogTrace("DeleteShipmentPackages() error: " + ex.Message);
                LogException(ex);
            }
        }
        #endregion

        #region Sales Invoice / AR Invoice / AP Invoice
        /// <summary>
        /// "Sales Invoice" (S/O invoice data entry: a customer invoice, or the invoice of a sales
        /// order named by sSalesOrderNo whose Lines then give the shipped quantities), "AR Invoice"
        /// (A/R invoice: header and line fields as ARInvoiceHeaderFields / ARInvoiceLineFields
        /// list them) and "AP Invoice" (a vendor's invoice). A customer PO number (for A/P the
        /// invoice number) already on file refuses the transaction. A written invoice without
        /// lines is removed again.
        /// </summary>
        private void ExportInvoice(XmlElement xmlTransaction, string sTransactionType, string sAccountID)
        {
            LogTrace("ExportInvoice() start: " + sTransactionType);
            XmlElement xmlHeader = xmlTransaction[XML_NODE_HEADER];
            // A transaction without a header ends with an error status before any number or
            // document is taken.
            if (xmlHeader == null)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_HEADER_REQUIRED);
                return;
            }
            _sTransactionEntity = sAccountID;

            Mas90200DocumentType docType;
            string sNextNumberSetting;
            switch (sTransactionType)
            {
                case DOCUMENTTYPE_ARINVOICE_DISPLAY:
                    docType = Mas90200DocumentType.ARInvoice;
                    sNextNumberSetting = NEXT_AR_INVOICE_NO;
                    break;
                case DOCUMENTTYPE_APINVOICE_DISPLAY:
                    docType = Mas90200DocumentType.APInvoice;
                    sNextNumberSetting = NEXT_AP_INVOICE_NO;
                    break;
                // The default covers "Sales Invoice": an S/O invoice numbered from NEXTINVOICENO.
                default:
                    docType = Mas90200DocumentType.SOInvoice;
                    sNextNumberSetting = NEXT_INVOICE_NO;
                    break;
            }
            bool bVendor = docType == Mas90200DocumentType.APInvoice;

            string sDivisionNo, sPartnerNo;
            // A/P reads the vendor through GetHeaderVendor, the other types read the customer
            // through GetHeaderCustomer; both give division and number.
            if (bVendor)
                GetHeaderVendor(xmlHeader, out sDivisionNo, out sPartnerNo);
            else
                GetHeaderCustomer(xmlHeader, out sDivisionNo, out sPartnerNo);
            // A missing partner number stops the export before the duplicate check and before any
            // number is drawn.
            if (string.IsNullOrEmpty(sPartnerNo))
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, bVendor ? MSG_VENDOR_REQUIRED : MSG_CUSTOMER_REQUIRED);
                return;
            }

            string sInvoiceNo = FieldText(xmlHeader, BSP_FIELD_INVOICE_NO);
            // A/P invoices are told apart by the vendor's invoice number, the others by the
            // customer's PO number.
            string sDuplicateNo = bVendor ? sInvoiceNo : FieldText(xmlHeader, BSP_FIELD_CUSTOMER_PO_NO);
            // A duplicate refuses the whole transaction. The message names the partner as
            // "division-number", e.g. "01-ACME".
            if (CheckDuplicatePONo(docType, sDuplicateNo, sPartnerNo))
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, bVendor
                    ? string.Format(ERROR_DUP_PO_DUP_VEND, sDuplicateNo, sDivisionNo + "-" + sPartnerNo, "Vendor")
                    : string.Format(ERROR_DUP_PO_DUP_CUST, sDuplicateNo, sDivisionNo + "-" + sPartnerNo, "Customer"));
                return;
            }

            tcMasDocument oInvoice;
            // Each invoice type keeps its own reused document object; Sales Invoice shares
            // _oSO_Invoice with shipments.
            if (docType == Mas90200DocumentType.ARInvoice)
                oInvoice = GetExportDocument(ref _oAR_Invoice, docType);
            else if (docType == Mas90200DocumentType.APInvoice)
                oInvoice = GetExportDocument(ref _oAP_Invoice, docType);
            else
                oInvoice = GetExportDocument(ref _oSO_Invoice, docType);

            // bNumbered is decided from the data before drawing, so a number given in the data is
            // never handed back.
            bool bNumbered = string.IsNullOrEmpty(sInvoiceNo);
            bool bKeyed = false;
            bool bWritten = false;
            // Lines are selected before the try so their count can be checked after Write.
            XmlNodeList xmlLines = xmlTransaction.SelectNodes(XML_NODE_LINES);
            try
            {
                if (bNumbered)
                {
                    sInvoiceNo = GetNextDocNum(sNextNumberSetting, oInvoice);
                }
                // A number given in the data also goes through SetNextDocNumber, and its return
                // value is the number used.
                sInvoiceNo = oInvoice.SetNextDocNumber(sInvoiceNo);
                bKeyed = oInvoice.ErrorCount == 0;
                LogTrace("ExportInvoice() InvoiceNo: " + sInvoiceNo);

                if (bKeyed)
                {
                    // The batch is set up first; the invoice type and partner follow, then the
                    // other header fields.
                    SetupBatch(oInvoice, xmlHeader);
                    if (docType == Mas90200DocumentType.ARInvoice)
                    {
                        // A/R only: the invoice type is derived by GetARInvoiceType from the
                        // sInvoiceType element, which may be absent.
                        oInvoice.SetValue(BSP_FIELD_INVOICE_TYPE.Substring(1), GetARInvoiceType(xmlHeader[BSP_FIELD_INVOICE_TYPE]));
                    }
                    oInvoice.SetCustomerNumber(sPartnerNo, sDivisionNo, bVendor);

                    // Only S/O invoices can name a sales order, so A/R and A/P lines always go
                    // through ExportInvoiceLine.
                    string sSalesOrderNo = docType == Mas90200DocumentType.SOInvoice ? FieldText(xmlHeader, BSP_FIELD_SALES_ORDER_NO) : string.Empty;
                    if (!string.IsNullOrEmpty(sSalesOrderNo))
                    {
                        oInvoice.SetValue(BSP_FIELD_SALES_ORDER_NO.Substring(1), sSalesOrderNo);
                    }

                    foreach (XmlNode xmlField in xmlHeader.ChildNodes)
                    {
                        if (!IsFieldNode(xmlField) || !DoSetHeaderField(xmlField.Name))
                            continue;
                        string sName = xmlField.Name;
                        // Keys and fields already set above are skipped here, along with those
                        // DoSetHeaderField refuses.
                        if (sName == BSP_FIELD_INVOICE_NO || sName == BSP_FIELD_BATCH_NO || sName == BSP_FIELD_SALES_ORDER_NO ||
                            sName == BSP_FIELD_DIVISION_NO || sName == BSP_FIELD_AP_DIVISION_NO)
                            continue;
                        if (docType == Mas90200DocumentType.ARInvoice)
                        {
                            if (sName == BSP_FIELD_INVOICE_TYPE)
                                continue;
                            // A/R takes only listed header fields, or a name whose text after the
                            // first character starts with the UDF prefix (any case). Others are
                            // traced and skipped.
                            if (!IsARInvoiceHeaderField(sName) && !sName.Substring(1).StartsWith(UDF_PREFIX, StringComparison.OrdinalIgnoreCase))
                            {
                                LogTrace("ExportInvoice() not an AR invoice header field: " + sName);
                                continue;
                            }
                        }
                        SetHeaderValue(oInvoice, xmlField, null);
                    }
                    // Ship-to addresses apply only to customer invoices, and only when a ship-to
                    // field is present.
                    if (!bVendor && HasShipToField(xmlHeader))
                    {
                        ProcessShipToAddress(oInvoice, xmlHeader);
                    }

                    List<string> oItemLotList = new List<string>();
                    foreach (XmlElement xmlLine in xmlLines)
                    {
                        // With a sales order, each Line updates the order's line on the invoice,
                        // sharing one lot list. Without one, each Line adds a new line.
                        if (!string.IsNullOrEmpty(sSalesOrderNo))
                            UpdateInvoiceLine(oInvoice, xmlLine, sInvoiceNo, oItemLotList);
                        else
                            ExportInvoiceLine(oInvoice, xmlLine);
                    }

                    if (oInvoice.ErrorCount == 0)
                    {
                        oInvoice.Write();
                        // bWritten is set only when Write itself left no errors.
                        bWritten = oInvoice.ErrorCount == 0;
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                oInvoice.AddError(ex.Message);
            }

            // A written invoice must have its lines on file.
            if (bWritten && xmlLines.Count > 0 && !CheckLinesExists(sInvoiceNo, oInvoice))
            {
                oInvoice.AddError(string.Format(MSG_NO_LINES_WRITTEN, sTransactionType, sInvoiceNo));
                EndDocumentWithErrors(oInvoice, sInvoiceNo, sTransactionType, bNumbered ? sNextNumberSetting : null);
                RemoveDocument(sInvoiceNo, false, docType);
                return;
            }
            if (oInvoice.ErrorCount > 0)
            {
                // A drawn number is handed back only when keying succeeded.
                EndDocumentWithErrors(oInvoice, sInvoiceNo, sTransactionType, bNumbered && bKeyed ? sNextNumberSetting : null);
                LogTrace("ExportInvoice() end with errors");
                return;
            }

            // E.g. "Successfully created AR Invoice #0001234", with the batch suffix when a batch
            // is in use.
            string sMessage = string.Format(MSG_CREATE_DOC_SUCCESS, sTransactionType, sInvoiceNo);
            if (_bBatchEnabled && !string.IsNullOrEmpty(_sBatchNo))
            {
                sMessage += string.Format(MSG_IN_BATCH, _sBatchNo);
            }
            AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION, sMessage);
            WriteDocWarnings(oInvoice, sInvoiceNo, sTransactionType);
            LogTrace("ExportInvoice() end");
        }

        /// <summary>
        /// One new invoice line. The quantity is set before the prices (the line's own price comes
        /// with the quantity). S/O lines take rQuantity as ordered and shipped; A/R lines take only
        /// the fields ARInvoiceLineFields lists (and UDFs); A/P lines take the vendor's unit cost
        /// as it is and an account number or key in sAccountKey.
        /// </summary>
        private void ExportInvoiceLine(tcMasDocument oInvoice, XmlElement xmlLine)
        {
            Mas90200DocumentType docType = oInvoice.DocType;
            oInvoice.AddLine();
            // SetItemCode is skipped only for an A/P line that has sAccountKey and no item code.
            // If setting the item fails, the line is left unwritten.
            if (docType != Mas90200DocumentType.APInvoice || xmlLine[BSP_FIELD_ACCOUNT_KEY] == null || xmlLine[BSP_FIELD_ITEM_CODE] != null)
            {
                if (!oInvoice.SetItemCode(xmlLine[BSP_FIELD_ITEM_CODE]))
                    return;
            }

            // Prices are held back and set after every other field, so the quantity is on the line
            // first.
            List<XmlNode> listPrices = new List<XmlNode>();
            foreach (XmlNode xmlField in xmlLine.ChildNodes)
            {
                if (!IsFieldNode(xmlField))
                    continue;
                string sName = xmlField.Name;
                if (sName == BSP_FIELD_ITEM_CODE || sName == BSP_FIELD_INVOICE_NO || sName == BSP_FIELD_INVOICE_TYPE)
                    continue;

                // S/O: rQuantity sets both ordered and shipped, e.g. "12" gives 12 and 12. A
                // negative or unparsable value adds an error that names the shipped-quantity
                // field.
                if (docType == Mas90200DocumentType.SOInvoice && sName == BSP_FIELD_QUANTITY)
                {
                    double dQuantity;
                    if (TryParseNumber(xmlField.InnerText, out dQuantity) && dQuantity >= 0)
                    {
                        oInvoice.SetLineValue(BSP_FIELD_QUANTITYORDERED.Substring(1), dQuantity);
                        oInvoice.SetLineValue(BSP_FIELD_QUANTITYSHIPPED.Substring(1), dQuantity);
                    }
                    else
                    {
                        oInvoice.AddError(string.Format(MSG_INVALID_NUMBER, BSP_FIELD_QUANTITYSHIPPED.Substring(1)), sName, xmlField.InnerText);
                    }
                    continue;
                }
                // A/R lines keep only listed fields and UDF-prefixed names; others are traced and
                // dropped.
                if (docType == Mas90200DocumentType.ARInvoice && !IsARInvoiceLineField(sName) &&
                    !sName.Substring(1).StartsWith(UDF_PREFIX, StringComparison.OrdinalIgnoreCase))
                {
                    LogTrace("ExportInvoiceLine() not an AR invoice line field: " + sName);
                    continue;
                }
                if (docType == Mas90200DocumentType.APInvoice)
                {
                    // A/P: sAccountKey is resolved through GetAccountKey onto the line.
                    if (sName == BSP_FIELD_ACCOUNT_KEY)
                    {
                        GetAccountKey(sName, xmlField.InnerText, oInvoice);
                        continue;
                    }
                    if (sName == BSP_FIELD_UNIT_COST)
                    {
                        // The cost is set as parsed, with no range check; only unparsable text
                        // adds an error.
                        double dCost;
                        if (TryParseNumber(xmlField.InnerText, out dCost))
                            oInvoice.SetLineValue(BSP_FIELD_UNIT_COST.Substring(1), dCost);
                        else
                            oInvoice.AddError(MSG_INVALID_VALUE, BSP_FIELD_UNIT_COST.Substring(1), xmlField.InnerText);
                        continue;
                    }
                }
                if (sName == BSP_FIELD_UNIT_PRICE || sName == BSP_FIELD_PRICE)
                {
                    listPrices.Add(xmlField);
                    continue;
                }
                SetLineValue(oInvoice, xmlField, null);
            }
            foreach (XmlNode xmlPrice in listPrices)
            {
                SetLineValue(oInvoice, xmlPrice, null);
            }
            // WriteLine runs even when a field above added an error; the header's ErrorCount then
            // keeps the invoice from being written.
            oInvoice.WriteLine();
        }
        #endregion

        #region Receipt of Goods / Receipt of Invoice
        /// <summary>
        /// "Receipt of Goods" / "Receipt of Invoice": a P/O receipt against a purchase order on
        /// file (sPurchaseOrderNo). The order's lines are copied in; each Line of the transaction
        /// finds its line (item, optionally sOrderLineKey) and sets the quantity received
        /// (rQuantityReceived or rQuantity), its lots and its other fields.
        /// </summary>
        private void ExportReceipt(XmlElement xmlTransaction, string sTransactionType, string sAccountID)
        {
            LogTrace("ExportReceipt() start: " + sTransactionType);
            XmlElement xmlHeader = xmlTransaction[XML_NODE_HEADER];
            if (xmlHeader == null)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_HEADER_REQUIRED);
                return;
            }
            _sTransactionEntity = sAccountID;

            string sPurchaseOrderNo = FieldText(xmlHeader, BSP_FIELD_PO_NUM);
            // A receipt needs a purchase order; without one it ends before any document is taken.
            if (string.IsNullOrEmpty(sPurchaseOrderNo))
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_PO_REQUIRED);
                return;
            }

            bool bGoods = sTransactionType == DOCUMENTTYPE_RECEIPTGOODS_DISPLAY;
            // Both receipt kinds share _oPO_Receipt, so switching kind between transactions builds
            // a new object.
            tcMasDocument oReceipt = GetExportDocument(ref _oPO_Receipt, bGoods ? Mas90200DocumentType.ReceiptOfGoods : Mas90200DocumentType.ReceiptOfInvoice);

            // The PO is checked before numbering, so no number is drawn for a missing order. The
            // error is reported with an empty document number, then the logs are cleared from the
            // reused object.
            if (!CheckPOExists(sPurchaseOrderNo))
            {
                oReceipt.AddError(string.Format(MSG_PO_NOT_FOUND, sPurchaseOrderNo), BSP_FIELD_PO_NUM.Substring(1), sPurchaseOrderNo);
                WriteDocErrors(oReceipt, string.Empty, sTransactionType);
                oReceipt.ClearLogs();
                return;
            }

            string sReceiptNo = FieldText(xmlHeader, BSP_FIELD_RECEIPT_NO);
            bool bNumbered = string.IsNullOrEmpty(sReceiptNo);
            bool bKeyed = false;
            try
            {
                if (bNumbered)
                {
                    // Drawn from NEXTRECEIPTNO through the GetNextDocNum overload that takes true.
                    sReceiptNo = GetNextDocNum(NEXT_RECEIPT_NO, true, oReceipt);
                }
                // Keyed by number and receipt type "G" or "I"; the returned number is the one
                // used.
                sReceiptNo = oReceipt.SetReceiptKey(sReceiptNo, bGoods ? RECEIPT_TYPE_GOODS : RECEIPT_TYPE_INVOICE);
                bKeyed = oReceipt.ErrorCount == 0;
                LogTrace("ExportReceipt() ReceiptNo: " + sReceiptNo);

                if (bKeyed)
                {
                    SetupBatch(oReceipt, xmlHeader);
                    // The PO number is set before the other header fields, which skip it and the
                    // keys.
                    oReceipt.SetValue(BSP_FIELD_PO_NUM.Substring(1), sPurchaseOrderNo);
                    SetHeaderFields(oReceipt, xmlHeader, BSP_FIELD_PO_NUM, BSP_FIELD_RECEIPT_NO, BSP_FIELD_BATCH_NO);
                    if (HasShipToField(xmlHeader))
                    {
                        ProcessShipToAddress(oReceipt, xmlHeader);
                    }

                    // The order's lines are copied in before any Line is handled, so FindLine has
                    // lines to match.
                    oReceipt.CopyPOLines(sPurchaseOrderNo);
                    List<string> oItemLotList = new List<string>();
                    foreach (XmlElement xmlLine in xmlTransaction.SelectNodes(XML_NODE_LINES))
                    {
                        ExportReceiptLine(oReceipt, xmlLine, sReceiptNo, sPurchaseOrderNo, oItemLotList);
                    }

                    if (oReceipt.ErrorCount == 0)
                    {
                        oReceipt.Write();
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                oReceipt.AddError(ex.Message);
            }

            if (oReceipt.ErrorCount > 0)
            {
                EndDocumentWithErrors(oReceipt, sReceiptNo, sTransactionType, bNumbered && bKeyed ? NEXT_RECEIPT_NO : null);
                LogTrace("ExportReceipt() end with errors");
                return;
            }
            AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION, string.Format(MSG_RECEIPT_SUCCESS, sTransactionType, sReceiptNo, sPurchaseOrderNo));
            WriteDocWarnings(oReceipt, sReceiptNo, sTransactionType);
            LogTrace("ExportReceipt() end");
        }

        private void ExportReceiptLine(tcMasDocument oReceipt, XmlElement xmlLine, string sReceiptNo, string sPurchaseOrderNo, List<string> oItemLotList)
        {
            // The error count before FindLine shows whether FindLine reported its own failure. The
            // not-in-PO message is added only if it did not.
            int iErrorCount = oReceipt.ErrorCount;
            if (!oReceipt.FindLine(xmlLine[BSP_FIELD_ITEM_CODE], xmlLine[BSP_FIELD_ORDER_LINE_KEY]))
            {
                if (oReceipt.ErrorCount == iErrorCount)
                {
                    oReceipt.AddError(string.Format(MSG_ITEM_NOT_IN_PO, FieldText(xmlLine, BSP_FIELD_ITEM_CODE), sPurchaseOrderNo));
                }
                return;
            }

            // rQuantityReceived wins over rQuantity, and only one of them sets the quantity
            // received.
            XmlNode xmlQuantity = xmlLine[BSP_FIELD_QUANTITYRECEIVED] ?? xmlLine[BSP_FIELD_QUANTITY];
            if (xmlQuantity != null)
            {
                double dQuantity;
                // Zero is accepted; a negative or unparsable value adds an error naming the item.
                if (TryParseNumber(xmlQuantity.InnerText, out dQuantity) && dQuantity >= 0)
                    oReceipt.SetLineValue(BSP_FIELD_QUANTITYRECEIVED.Substring(1), dQuantity);
                else
                    oReceipt.AddError(string.Format(MSG_INVALID_NUMBER, BSP_FIELD_QUANTITYRECEIVED.Substring(1)), FieldText(xmlLine, BSP_FIELD_ITEM_CODE), xmlQuantity.InnerText);
            }

            // Lots and bins are distributed after the quantity and before the other fields.
            DistributeLotSerialAndBin(oReceipt, xmlLine, sReceiptNo, oItemLotList);

            foreach (XmlNode xmlField in xmlLine.ChildNodes)
            {
                // Every other child, sOrderLineKey included, goes to SetLineValue.
                if (xmlField == xmlQuantity || xmlField.Name == BSP_FIELD_ITEM_CODE)
                    continue;
                SetLineValue(oReceipt, xmlField, null);
            }
            oReceipt.WriteLine();
        }
        #endregion

        #region Customer
        /// <summary>
        /// "Customer": each Customer of the transaction (sARDivisionNo and sCustomerNo, or
        /// sCustomerNo as "division-customer"; without a number the next customer number) is
        /// created or updated with its fields, then its ShipTo addresses and Contacts;
        /// sPrimaryShipToCode and sContactCode, which name those, are set last.
        /// </summary>
        private void ExportCustomer(XmlElement xmlTransaction, string sAccountID)
        {
            LogTrace("ExportCustomer() start");
            _sTransactionEntity = sAccountID;
            XmlNodeList xmlCustomers = xmlTransaction.SelectNodes(XML_NODE_CUSTOMER);
            // A transaction without Customer elements ends with one error status.
            if (xmlCustomers.Count == 0)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_NO_CUSTOMER_NODE);
                return;
            }
            // Each Customer is created or updated and reported on its own.
            foreach (XmlElement xmlCustomer in xmlCustomers)
            {
                ExportOneCustomer(xmlCustomer);
            }
            LogTrace("ExportCustomer() end");
        }

        private void ExportOneCustomer(XmlElement xmlCustomer)
        {
            string sDivisionNo, sCustomerNo;
            GetHeaderCustomer(xmlCustomer, out sDivisionNo, out sCustomerNo);
            // The division is required; the customer number may be empty and is then drawn.
            if (string.IsNullOrEmpty(sDivisionNo))
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_DIVISION_REQUIRED);
                return;
            }

            // A fresh Customer document per customer, not reused across transactions.
            tcMasDocument oCustomer = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Customer);
            bool bNew = true;
            try
            {
                // The division key is set first, since the drawn or given number is keyed within
                // it.
                oCustomer.SetKeyValue(BSP_FIELD_DIVISION_NO.Substring(1), sDivisionNo);
                if (string.IsNullOrEmpty(sCustomerNo))
                {
                    // A drawn customer number leaves bNew true, and it is never handed back on
                    // failure.
                    sCustomerNo = oCustomer.SetNextCustNumber(string.Empty, true);
                }
                else
                {
                    oCustomer.SetKeyValue(BSP_FIELD_CUSTOMER_NO.Substring(1), sCustomerNo);
                    // A key not found means a new customer.
                    bNew = oCustomer.SetKey() != Mas90200SetKeyResult.KeyFound;
                }
                LogTrace(string.Format("ExportOneCustomer() {0}-{1} (new: {2})", sDivisionNo, sCustomerNo, bNew));

                if (oCustomer.ErrorCount == 0)
                {
                    foreach (XmlNode xmlField in xmlCustomer.ChildNodes)
                    {
                        string sName = xmlField.Name;
                        // The primary ship-to and contact codes are held back, because the records
                        // they name are written only after this first customer Write.
                        if (!IsFieldNode(xmlField) || sName == BSP_FIELD_DIVISION_NO || sName == BSP_FIELD_CUSTOMER_NO ||
                            sName == BSP_FIELD_PRIMARY_SHIP_TO_CODE || sName == BSP_FIELD_CONTACT_CODE)
                            continue;
                        SetHeaderValue(oCustomer, xmlField, null);
                    }
                    if (oCustomer.ErrorCount == 0)
                    {
                        oCustomer.Write();
                    }
                }

                // Ship-tos and contacts are written only when the customer itself wrote without
                // errors.
                if (oCustomer.ErrorCount == 0)
                {
                    foreach (XmlElement xmlShipTo in xmlCustomer.SelectNodes(BSP_FIELD_SHIP_TO))
                    {
                        ExportCustomerChild(oCustomer, Mas90200DocumentType.ShipToAddress, xmlShipTo, BSP_FIELD_SHIPTO_CODE,
                            sDivisionNo, sCustomerNo, MSG_SHIPTO_REQUIRED, MSG_SHIPTO_ERROR, MSG_SHIPTO_WARNING);
                    }
                    foreach (XmlElement xmlContact in xmlCustomer.SelectNodes(BSP_FIELD_CONTACT))
                    {
                        ExportCustomerChild(oCustomer, Mas90200DocumentType.CustomerContact, xmlContact, BSP_FIELD_CONTACT_CODE,
                            sDivisionNo, sCustomerNo, MSG_CONTACT_REQUIRED, MSG_CONTACT_ERROR, MSG_CONTACT_WARNING);
                    }

                    // The customer's primary ship-to and contact name records written just now.
                    XmlNode xmlPrimaryShipTo = xmlCustomer[BSP_FIELD_PRIMARY_SHIP_TO_CODE];
                    XmlNode xmlContactCode = xmlCustomer[BSP_FIELD_CONTACT_CODE];
                    // A second pass runs only when the children left no errors and at least one
                    // code is given. It re-keys the customer, sets both codes and writes again.
                    if (oCustomer.ErrorCount == 0 && (xmlPrimaryShipTo != null || xmlContactCode != null))
                    {
                        oCustomer.SetKeyValue(BSP_FIELD_DIVISION_NO.Substring(1), sDivisionNo);
                        oCustomer.SetKeyValue(BSP_FIELD_CUSTOMER_NO.Substring(1), sCustomerNo);
                        // The SetKey result is not checked; errors show through ErrorCount.
                        oCustomer.SetKey();
                        SetHeaderValue(oCustomer, xmlPrimaryShipTo, null);
                        SetHeaderValue(oCustomer, xmlContactCode, null);
                        if (oCustomer.ErrorCount == 0)
                        {
                            oCustomer.Write();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                oCustomer.AddError(ex.Message);
            }

            // The customer is reported as "division-customer", e.g. "01-ABC".
            string sCustomerKey = sDivisionNo + "-" + sCustomerNo;
            if (oCustomer.ErrorCount > 0)
            {
                // No next-number setting is passed, so nothing is handed back for customers.
                EndDocumentWithErrors(oCustomer, sCustomerKey, DOCUMENTTYPE_CUSTOMER_DISPLAY, null);
                return;
            }
            AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION, string.Format(bNew ? MSG_CREATE_CUSTOMER_SUCCESS : MSG_UPDATE_CUSTOMER_SUCCESS, sCustomerKey));
            WriteDocWarnings(oCustomer, sCustomerKey, DOCUMENTTYPE_CUSTOMER_DISPLAY);
        }

        /// <summary>
        /// One ship-to address or contact of a customer, keyed by division, customer and its code;
        /// its errors and warnings become the customer's.
        /// </summary>
        private void ExportCustomerChild(tcMasDocument oCustomer, Mas90200DocumentType docType, XmlElement xmlChild, string sCodeField,
            string sDivisionNo, string sCustomerNo, string sRequiredMessage, string sErrorFormat, string sWarningFormat)
        {
            // A missing code is an error on the customer, so the customer's status is reported as
            // failed. Records written before this remain.
            string sCode = FieldText(xmlChild, sCodeField);
            if (string.IsNullOrEmpty(sCode))
            {
                oCustomer.AddError(sRequiredMessage);
                return;
            }
            // A fresh document per child, keyed by division, customer and its own code field
            // without its first character.
            tcMasDocument oChild = new tcMasDocument(_oSY_Session, docType);
            oChild.SetKeyValue(BSP_FIELD_DIVISION_NO.Substring(1), sDivisionNo);
            oChild.SetKeyValue(BSP_FIELD_CUSTOMER_NO.Substring(1), sCustomerNo);
            oChild.SetKeyValue(sCodeField.Substring(1), sCode);
            // The SetKey result is not checked, so new and existing children both proceed to their
            // fields.
            oChild.SetKey();
            if (oChild.ErrorCount == 0)
            {
                foreach (XmlNode xmlField in xmlChild.ChildNodes)
                {
                    string sName = xmlField.Name;
                    // Key fields are skipped, as they were set by SetKeyValue above.
                    if (!IsFieldNode(xmlField) || sName == sCodeField || sName == BSP_FIELD_DIVISION_NO || sName == BSP_FIELD_CUSTOMER_NO)
                        continue;
                    SetHeaderValue(oChild, xmlField, null);
                }
                if (oChild.ErrorCount == 0)
                {
                    oChild.Write();
                }
            }
            // Child errors and warnings are copied with the code, e.g. "Ship To Error (Ship To
            // Code: WH1): ...". Errors then fail the customer's result.
            for (int i = 0; i < oChild.ErrorCount; i++)
            {
                oCustomer.AddError(string.Format(sErrorFormat, sCode, oChild.GetError(i)));
            }
            for (int i = 0; i < oChild.WarningCount; i++)
            {
                oCustomer.AddWarning(string.Format(sWarningFormat, sCode, oChild.GetWarning(i)));
            }
        }
        #endregion
    }
}
