/*
 * Maps incoming XML order, invoice and shipment data onto tcMasDocument business objects, and
 * reads or writes the Mas database and the plugin's configuration settings along the way. Ship-to
 * fields are chosen as a group, and document numbers are zero-padded to a fixed width and stored
 * back in _oConfigSettings. Drop-ship purchase orders reuse one cached document object, and batch
 * numbers and partner-level settings are cached in fields across calls. Lookup queries build SQL
 * literals through EscapeSqlLiteral and mostly run with any ambient transaction suppressed. The
 * package helpers write Pack, Item and lot XML for shipments, using up the unused quantity on item
 * rows as they go.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Pub.Integration;
using Obdalia.Int.Pub.Log;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Transactions;
using System.Net.NetworkInformation;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200 : BSPBasePlugin
    {
        /// <summary>
        /// Reads the nine ship-to elements from the header and writes them to the document as a
        /// group, in one of four cases: only a ship-to code, a code plus address data, address data
        /// without a code, or nothing at all. Each element that is missing from the XML is treated
        /// exactly like one that is present but empty.
        /// </summary>
        private void ProcessShipToAddress(tcMasDocument oMasDocument, XmlElement xmlHeader)
        {
            LogTrace("ProcessShipToAddress() start");
            string sShipToCode = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_CODE] != null)
            {
                sShipToCode = xmlHeader[BSP_FIELD_SHIPTO_CODE].InnerText;
            }
            string sShipToName = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_NAME] != null)
            {
                sShipToName = xmlHeader[BSP_FIELD_SHIPTO_NAME].InnerText;
            }
            string sShipToAddress1 = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_ADDR_1] != null)
            {
                sShipToAddress1 = xmlHeader[BSP_FIELD_SHIPTO_ADDR_1].InnerText;
            }
            string sShipToAddress2 = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_ADDR_2] != null)
            {
                sShipToAddress2 = xmlHeader[BSP_FIELD_SHIPTO_ADDR_2].InnerText;
            }
            string sShipToAddress3 = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_ADDR_3] != null)
            {
                sShipToAddress3 = xmlHeader[BSP_FIELD_SHIPTO_ADDR_3].InnerText;
            }
            string sShipToCity = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_CITY] != null)
            {
                sShipToCity = xmlHeader[BSP_FIELD_SHIPTO_CITY].InnerText;
            }
            string sShipToState = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_STATE] != null)
            {
                sShipToState = xmlHeader[BSP_FIELD_SHIPTO_STATE].InnerText;
            }
            string sShipToZip = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_ZIP] != null)
            {
                sShipToZip = xmlHeader[BSP_FIELD_SHIPTO_ZIP].InnerText;
            }
            string sShipToCountry = string.Empty;
            if (xmlHeader[BSP_FIELD_SHIPTO_COUNTRY] != null)
            {
                sShipToCountry = xmlHeader[BSP_FIELD_SHIPTO_COUNTRY].InnerText;
            }

            // Case one: a code is given and every address field is empty, so only the code is set.
            // The non-short-circuit & evaluates every operand, but the result is the same as with
            // &&.
            if (!string.IsNullOrEmpty(sShipToCode) &
                string.IsNullOrEmpty(sShipToName) &
                string.IsNullOrEmpty(sShipToAddress1) &
                string.IsNullOrEmpty(sShipToAddress2) &
                string.IsNullOrEmpty(sShipToAddress3) &
                string.IsNullOrEmpty(sShipToCity) &
                string.IsNullOrEmpty(sShipToState) &
                string.IsNullOrEmpty(sShipToZip) &
                string.IsNullOrEmpty(sShipToCountry))
            {
                // Substring(1, Length - 1) drops the first character of the constant to get the
                // document field name; a name such as "sShipToCode" would become "ShipToCode".
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_CODE.Substring(1, BSP_FIELD_SHIPTO_CODE.Length - 1), sShipToCode);
            }
            else if (!string.IsNullOrEmpty(sShipToCode) &
                    (!string.IsNullOrEmpty(sShipToName) |
                    !string.IsNullOrEmpty(sShipToAddress1) |
                    !string.IsNullOrEmpty(sShipToAddress2) |
                    !string.IsNullOrEmpty(sShipToAddress3) |
                    !string.IsNullOrEmpty(sShipToCity) |
                    !string.IsNullOrEmpty(sShipToState) |
                    !string.IsNullOrEmpty(sShipToZip) |
                    !string.IsNullOrEmpty(sShipToCountry)))
            {
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_CODE.Substring(1, BSP_FIELD_SHIPTO_CODE.Length - 1), sShipToCode);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_NAME.Substring(1, BSP_FIELD_SHIPTO_NAME.Length - 1), sShipToName);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ADDR_1.Substring(1, BSP_FIELD_SHIPTO_ADDR_1.Length - 1), sShipToAddress1);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ADDR_2.Substring(1, BSP_FIELD_SHIPTO_ADDR_2.Length - 1), sShipToAddress2);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ADDR_3.Substring(1, BSP_FIELD_SHIPTO_ADDR_3.Length - 1), sShipToAddress3);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ZIP.Substring(1, BSP_FIELD_SHIPTO_ZIP.Length - 1), sShipToZip);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_CITY.Substring(1, BSP_FIELD_SHIPTO_CITY.Length - 1), sShipToCity);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_STATE.Substring(1, BSP_FIELD_SHIPTO_STATE.Length - 1), sShipToState);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_COUNTRY.Substring(1, BSP_FIELD_SHIPTO_COUNTRY.Length - 1), sShipToCountry);
            }
            else if (string.IsNullOrEmpty(sShipToCode) &
                    (!string.IsNullOrEmpty(sShipToName) |
                    !string.IsNullOrEmpty(sShipToAddress1) |
                    !string.IsNullOrEmpty(sShipToAddress2) |
                    !string.IsNullOrEmpty(sShipToAddress3) |
                    !string.IsNullOrEmpty(sShipToCity) |
                    !string.IsNullOrEmpty(sShipToState) |
                    !string.IsNullOrEmpty(sShipToZip) |
                    !string.IsNullOrEmpty(sShipToCountry)))
            {
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_NAME.Substring(1, BSP_FIELD_SHIPTO_NAME.Length - 1), sShipToName);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ADDR_1.Substring(1, BSP_FIELD_SHIPTO_ADDR_1.Length - 1), sShipToAddress1);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ADDR_2.Substring(1, BSP_FIELD_SHIPTO_ADDR_2.Length - 1), sShipToAddress2);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ADDR_3.Substring(1, BSP_FIELD_SHIPTO_ADDR_3.Length - 1), sShipToAddress3);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_ZIP.Substring(1, BSP_FIELD_SHIPTO_ZIP.Length - 1), sShipToZip);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_CITY.Substring(1, BSP_FIELD_SHIPTO_CITY.Length - 1), sShipToCity);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_STATE.Substring(1, BSP_FIELD_SHIPTO_STATE.Length - 1), sShipToState);
                oMasDocument.SetValue(BSP_FIELD_SHIPTO_COUNTRY.Substring(1, BSP_FIELD_SHIPTO_COUNTRY.Length - 1), sShipToCountry);
            }
            else if (string.IsNullOrEmpty(sShipToCode) &
                string.IsNullOrEmpty(sShipToName) &
                string.IsNullOrEmpty(sShipToAddress1) &
                string.IsNullOrEmpty(sShipToAddress2) &
                string.IsNullOrEmpty(sShipToAddress3) &
                string.IsNullOrEmpty(sShipToCity) &
                string.IsNullOrEmpty(sShipToState) &
                string.IsNullOrEmpty(sShipToZip) &
                string.IsNullOrEmpty(sShipToCountry) &
                oMasDocument.DocType != Mas90200DocumentType.ReceiptOfGoods &
                oMasDocument.DocType != Mas90200DocumentType.ReceiptOfInvoice)
            {
                oMasDocument.AddError("No ShipTo address provided.", string.Empty, string.Empty);
            }
            LogTrace("ProcessShipToAddress() end");
        }

        /// <summary>
        /// Shorthand for a non-receipt number, so the maximum width is 7, and no channel is given.
        /// </summary>
        private string GetNextDocNum(string sFieldName, tcMasDocument oMasDocument)
        {
            return GetNextDocNum(sFieldName, false, oMasDocument);

        }

        /// <summary>
        /// Builds the next document number for sFrameworkSettingName from the requested number and
        /// an optional prefix, left-padded with zeros to 7 characters, or 6 for receipt documents.
        /// It writes the requested number back to the NEXTDOCUMENTNUMBER setting and returns the
        /// padded reference, or an empty string when the setting asks for an empty number.
        /// </summary>
        private string GetNextDocNum(string sFrameworkSettingName, bool bReceiptDocument, tcMasDocument oMasDocument, MasWsChannel channel = null) {
            string sMaxSizeError = "Next Document Number setting is creating a value ({0}) larger than the Mas Document max size ({1})";
            bool bDocPrefix;
            string sDocPrefix;
            string sDocNum = "";
            // USENEXTDOCUMENTNUMBER is passed as the last argument of every settings call below,
            // so it decides which store the per-document settings come from and are saved to.
            bool bIsIntegrationSettings = _oConfigSettings.GetBoolValue("USENEXTDOCUMENTNUMBER", false);
            bool bEmptyNextDocNumber = _oConfigSettings.GetBoolValue(string.Format("{0}.NEXTDOCNUMEMPTY", sFrameworkSettingName), false, bIsIntegrationSettings);
            // The number is requested for _sTransactionEntity before the empty-number flag is
            // checked, so the request is made even when an empty number ends up being returned.
            sDocNum = RequestNextDocumentNumber(_sTransactionEntity, bIsIntegrationSettings, string.Format("{0}.NEXTDOCUMENTNUMBER", sFrameworkSettingName));
            bDocPrefix = _oConfigSettings.GetBoolValue(string.Format("{0}.NEXTDOCNUMPREFIXFLAG", sFrameworkSettingName), false, bIsIntegrationSettings);
            sDocPrefix = _oConfigSettings.GetValue(string.Format("{0}.NEXTDOCNUMPREFIX", sFrameworkSettingName), string.Empty, bIsIntegrationSettings).ToUpper();
            if (bEmptyNextDocNumber) {
                // With no document but a channel, the sales order number comes from the channel
                // instead of being empty.
                if (oMasDocument == null && channel != null) {
                    return channel.GetNextSalesOrderNo();
                }
                LogTrace("GetNextDocNum(): <empty>");
                return string.Empty;
            }
            // Prepend leading zeros up to the maximum size
            int iMaxSize;
            if (!bReceiptDocument) {
                iMaxSize = 7;
            } else {
                iMaxSize = 6;
            }
            string sDocRef;
            // Zeros go between the prefix and the number. For example, prefix "PO" and number "12"
            // at width 7 grow to "PO0", "PO00" and so on until the result is "PO00012".
            if (bDocPrefix) {
                sDocRef = sDocPrefix + sDocNum;
                // Prepend leading zeros up to the maximum size
                while (sDocRef.Length < iMaxSize) {
                    sDocPrefix += "0";
                    sDocRef = sDocPrefix + sDocNum;
                }
            } else {
                sDocRef = sDocNum;
                // Without a prefix, zeros are put in front of the number, so "12" at width 7
                // becomes "0000012".
                while (sDocRef.Length < iMaxSize) {
                    sDocRef = "0" + sDocRef;
                }
            }

            // A reference that is already too long, such as "12345678" at width 7, is an error.
            // With a document the error is only recorded, and the code still saves the number and
            // returns the long reference; with no document an exception stops the method before
            // anything is saved.
            if (sDocRef.Length > iMaxSize) {
                if (oMasDocument != null) {
                    oMasDocument.AddError(string.Format(sMaxSizeError, sDocRef, iMaxSize), "", "");
                } else {
                    throw new Exception(string.Format(sMaxSizeError, sDocRef, iMaxSize));
                }

            }
            // Only the unpadded number is saved, not the prefix or zeros, so each call's padding
            // is built again from the bare number.
            _oConfigSettings.SetValue(string.Format("{0}.NEXTDOCUMENTNUMBER", sFrameworkSettingName), sDocNum, bIsIntegrationSettings);
            LogTrace("GetNextDocNum(): " + sDocRef);
            return sDocRef;
        }

        /// <summary>
        /// Steps the stored next number for sFieldName back by one. When the NEXTDOCNUMEMPTY
        /// setting is missing it defaults to true here, so nothing changes; a stored 5 becomes 4,
        /// and 0 stays 0.
        /// </summary>
        private void DecrementNextDocNum(string sFieldName)
        {
            double dDocNum = _oConfigSettings.GetDoubleValue(string.Format("{0}.NEXTDOCUMENTNUMBER", sFieldName), 1);
            if (!_oConfigSettings.GetBoolValue(string.Format("{0}.NEXTDOCNUMEMPTY", sFieldName), true) & dDocNum > 0)
            {
                dDocNum--;
                _oConfigSettings.SetValue(string.Format("{0}.NEXTDOCUMENTNUMBER", sFieldName), dDocNum.ToString());
            }
        }

        /// <summary>
        /// Builds a new response element whose data node, marked with the XML data mode, holds a
        /// Transactions element. That element receives the children of every XML_ITEM_IMPORT
        /// element found under the input's RESPONSE_DATA_NODE. The input must have a
        /// RESPONSE_DATA_NODE child, or Element() returns null and the next call throws.
        /// </summary>
        private XmlNode RemoveDocumentElement(XmlNode node)
        {
            XElement xml = XElement.Parse(node.OuterXml);
            XElement xml2 = new XElement(FRAMEWORK_RESPONSE_NODE,
                new XElement(RESPONSE_DATA_NODE,
                new XAttribute(RESPONSE_DATA_MODE_ATTRIBUTE, RESPONSE_DATA_MODE_XML),
                new XElement("Transactions", xml.Element(RESPONSE_DATA_NODE).Elements(XML_ITEM_IMPORT).Elements())));
            return ConvertElementToXmlNode(xml2);
        }

        /// <summary>
        /// Returns false for the customer, vendor and ship-to field names, which a generic header
        /// loop is to skip. The ship-to fields are written as a group by ProcessShipToAddress
        /// instead. The comparison is exact and case-sensitive.
        /// </summary>
        private bool DoSetHeaderField(string sFieldName)
        {
            if (sFieldName == "sCustomerNo" |
                sFieldName == BSP_FIELD_VENDOR_NO |
                sFieldName == BSP_FIELD_SHIPTO_CODE |
                sFieldName == BSP_FIELD_SHIPTO_NAME |
                sFieldName == BSP_FIELD_SHIPTO_ADDR_1 |
                sFieldName == BSP_FIELD_SHIPTO_ADDR_2 |
                sFieldName == BSP_FIELD_SHIPTO_ADDR_3 |
                sFieldName == BSP_FIELD_SHIPTO_CITY |
                sFieldName == BSP_FIELD_SHIPTO_STATE |
                sFieldName == BSP_FIELD_SHIPTO_ZIP |
                sFieldName == BSP_FIELD_SHIPTO_COUNTRY)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops the one-character prefix and looks for the rest in ARInvoiceHeaderFields. An empty
        /// name makes Substring throw, and null throws as well.
        /// </summary>
        private bool IsARInvoiceHeaderField(string sFieldName)
        {
            string sFieldNameWithoutPrefix = sFieldName.Substring(1, sFieldName.Length - 1);
            for (int i = 0; i < ARInvoiceHeaderFields.Length; i++)
            {
                if (sFieldNameWithoutPrefix == ARInvoiceHeaderFields[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same prefix stripping and lookup as IsARInvoiceHeaderField, against ARInvoiceLineFields.
        /// </summary>
        private bool IsARInvoiceLineField(string sFieldName)
        {
            string sFieldNameWithoutPrefix = sFieldName.Substring(1, sFieldName.Length - 1);
            for (int i = 0; i < ARInvoiceLineFields.Length; i++)
            {
                if (sFieldNameWithoutPrefix == ARInvoiceLineFields[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates and writes a drop-ship purchase order for the sales order sSO_No and the vendor
        /// sVendor, given as "division-vendor". It returns the new PO number, or an empty string
        /// when the PO had errors, which are reported as warnings.
        /// </summary>
        private string CreateDropShipPO(XmlElement xmlHeader, string sSO_No, string sVendor)
        {
            // This must be set before GetNextDocNum runs below, because that method requests the
            // number for _sTransactionEntity, so the number comes from this vendor.
            _sTransactionEntity = sVendor;
            if (_oPO_PurchaseOrder == null)
            {
                _oPO_PurchaseOrder = new tcMasDocument(_oSY_Session, Mas90200DocumentType.PurchaseOrder);
            }
            else
            {
                // The cached PO document is cleared for reuse. If clearing throws, a new one is
                // created, so a broken object from an earlier PO is not carried forward.
                try
                {
                    _oPO_PurchaseOrder.Clear();
                    _oPO_PurchaseOrder.ClearLogs();
                }
                catch
                {
                    _oPO_PurchaseOrder = new tcMasDocument(_oSY_Session, Mas90200DocumentType.PurchaseOrder);
                }
            }

            // The value returned by SetNextDocNumber is the one reported back to the caller and
            // used in the warnings, not the raw value from GetNextDocNum.
            string sOrderNumber = _oPO_PurchaseOrder.SetNextDocNumber(GetNextDocNum("NEXTDROPSHIPPONO", _oPO_PurchaseOrder));
            _oPO_PurchaseOrder.SetValue("OrderType", "D");
            _oPO_PurchaseOrder.SetValue("SalesOrderNo", sSO_No);
            // Division is the first two characters and the vendor number starts after the
            // separator at index 2, so "01-ACME" gives "01" and "ACME". A value shorter than three
            // characters throws.
            string sDivision = sVendor.Substring(0, 2);
            string sVendorNo = sVendor.Substring(3, sVendor.Length - 3);
            _oPO_PurchaseOrder.SetValue("APDivisionNo", sDivision);
            _oPO_PurchaseOrder.SetValue("VendorNo", sVendorNo);

            // Runs after OrderType, SalesOrderNo, division and vendor are set on the PO, so those
            // values are already in place when the copy happens.
            _oPO_PurchaseOrder.CopySalesOrder();

            // Writes POs
            if (_oPO_PurchaseOrder.ErrorCount == 0)
            {
                _oPO_PurchaseOrder.Write();
            }
            // This second check also catches errors that Write itself added.
            if (_oPO_PurchaseOrder.ErrorCount == 0)
            {
                WriteDocWarnings(_oPO_PurchaseOrder, sOrderNumber, DOCUMENTTYPE_PURCHASEORDER_DISPLAY);
                return sOrderNumber;
            }

            // On failure the PO is not written, its errors are reported as warnings, and the empty
            // result tells the caller that no drop-ship PO number exists.
            WriteDropShipErrorsAsWarnings(_oPO_PurchaseOrder, sOrderNumber, DOCUMENTTYPE_PURCHASEORDER_DISPLAY);
            return string.Empty;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Brien
        /// becomes O''Brien. Null stays null, and string.Format renders it as an empty literal.
        /// </summary>
        private static string EscapeSqlLiteral(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Looks up the item's primary vendor as "division-vendor", the format CreateDropShipPO
        /// splits. It returns an empty string when the item is not found or has no vendor.
        /// </summary>
        private string GetVendorPerItem(string sItemCode)
        {
            string sSql = string.Format("select PrimaryAPDivisionNo + '-' + PrimaryVendorNo AS 'VendorNo' from CI_Item where ItemCode = '{0}'", EscapeSqlLiteral(sItemCode));
            LogTrace(string.Format(XML_SQL_STRING, sSql));
            string sVendor = string.Empty;
            // Suppress runs the query outside any ambient transaction, so the read does not take
            // part in it.
            using (TransactionScope oTransactionScope = new TransactionScope(TransactionScopeOption.Suppress))
            {
                DataTable table = _oSY_Session.RunSql(sSql);
                if (table.Rows.Count > 0)
                {
                    // A database null in the result converts to an empty string through
                    // ToString().
                    sVendor = table.Rows[0][0].ToString();
                }
                // When both columns are empty strings, the concatenation is just the separator
                // "-". That means no vendor.
                if (sVendor == "-")
                {
                    sVendor = string.Empty;
                }

            }
            return sVendor;
        }

        /// <summary>
        /// Loads the partner-level configuration only when the account or document type differs
        /// from the previous call. It turns the settings on only when the config contains an
        /// element whose Name attribute is UsePartnerLevelSettings and whose value parses as true.
        /// For a repeated pair it only repoints the settings index.
        /// </summary>
        private void GetPartnerLevelConfigSettings(string sAcctId, string sDocument)
        {
            if ((sAcctId != _sLastAcctId) | (sDocument != _sLastTxnType))
            {
                string sPartnerLevelConfig = RequestTransactionConfiguration(sAcctId, sDocument);
                LogTrace("GetPartnerLevelConfigSettings(); " + sAcctId + ";" + sDocument + ";" + sPartnerLevelConfig);
                // The cache keys are updated before parsing, so a pair whose config fails to parse
                // is still treated as loaded on the next call.
                _sLastAcctId = sAcctId;
                _sLastTxnType = sDocument;

                XElement request = null;
                string sNodeName = "UsePartnerLevelSettings";
                try
                {
                    // Malformed XML is ignored here; it leaves request null, so partner settings
                    // end up off.
                    request = XElement.Parse(sPartnerLevelConfig).Elements().Where(el => (string)el.Attribute("Name") == sNodeName).FirstOrDefault();
                }
                catch { }

                if (request != null)
                {
                    // Text that is not "true" or "false", such as "1", fails TryParse, which sets
                    // the flag to false.
                    bool.TryParse(request.Value, out _bUsePartnerLevelSettings);
                }
                else
                {
                    _bUsePartnerLevelSettings = false;
                }

                if (_bUsePartnerLevelSettings)
                {
                    // The config is added under this account and document, and its request
                    // parameters are read again from the same XML.
                    _oConfigSettings.Add(sPartnerLevelConfig, sAcctId, sDocument);
                    XmlDocument responseXML = new XmlDocument();
                    responseXML.LoadXml(sPartnerLevelConfig);
                    ReadRequestParams(responseXML.DocumentElement);
                }
            }
            else
            {
                // Account id and document are the same, make sure the index point to them
                _oConfigSettings.SetIndex(sAcctId, sDocument);
            }
        }

        /// <summary>
        /// Decides once whether batching is on, from the first document's nBatchEnabled value, and
        /// caches that for later calls. When batching is on, it opens or reuses a batch and stores
        /// its number on the document and in _sBatchNo.
        /// </summary>
        private void SetupBatch(tcMasDocument oSO_Invoice, XmlNode xmlShipment)
        {
            // Only the first call reads nBatchEnabled; later documents reuse the cached answer
            // even if they are of another type.
            if (!_bBatchEnabledFound)
            {
                int iBatching;
                oSO_Invoice.GetValue("nBatchEnabled", out iBatching);
                if (iBatching == 1)
                {
                    _bBatchEnabled = true;
                }
                else
                {
                    _bBatchEnabled = false;
                }
                _bBatchEnabledFound = true;
            }
            LogTrace(string.Format("{0} batchingEnabled : {1}", "SetupBatch()", _bBatchEnabled.ToString()));
            // Sets Mas90 batch number
            if (_bBatchEnabled)
            {
                string sBatchNo = string.Empty;
                if (xmlShipment[BSP_FIELD_BATCH_NO] != null)
                {
                    sBatchNo = xmlShipment[BSP_FIELD_BATCH_NO].InnerText;
                }
                // With no batch number in the shipment XML, the previous batch number is reused,
                // so consecutive documents land in the same batch.
                if (string.IsNullOrEmpty(sBatchNo) & !string.IsNullOrEmpty(_sBatchNo))
                {
                    sBatchNo = _sBatchNo;
                }

                if (oSO_Invoice.DocType == Mas90200DocumentType.ReceiptOfInvoice)
                {
                    // Only affects ROI batching. Batch to distinguish between same invoice coming from an unfilled PO or filling an existing PO, and the same invoice from a filled PO
                    oSO_Invoice.SetValue("ReceiptType$", "I");
                }

                // AddBatch returns the batch number actually used, which may differ from the one
                // passed in, for example when an empty value was passed. That returned number is
                // what gets stored.
                sBatchNo = oSO_Invoice.AddBatch(sBatchNo, null, false);

                LogTrace("BatchNo=" + sBatchNo);
                oSO_Invoice.SetValue(BSP_FIELD_BATCH_NO.Substring(1, BSP_FIELD_BATCH_NO.Length - 1), sBatchNo);
                // Cached so that later shipments without their own batch number join this batch.
                _sBatchNo = sBatchNo;
            }
        }

        /// <summary>
        /// Tells whether an active S/O batch with this number exists. An empty or null number
        /// returns false without a query.
        /// </summary>
        private bool BatchExists(string sBatchNo)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(sBatchNo))
            {
                string sql = string.Format("select top 1 BatchNo from GL_CompanyActiveBatch " +
                " where BatchNo = '{0}' and ModuleCode = 'S/O'", EscapeSqlLiteral(sBatchNo));
                LogTrace(string.Format(XML_SQL_STRING, sql));
                using (TransactionScope oTransactionScope = new TransactionScope(TransactionScopeOption.Suppress))
                {
                    DataTable invoice = _oSY_Session.RunSql(sql);
                    if (invoice.Rows.Count > 0)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A PO may be acknowledged only while it has neither a last receipt number nor a last
        /// invoice number. A PO that is not found also counts as allowed, because Rows[0] throws
        /// IndexOutOfRangeException, which is caught here.
        /// </summary>
        private bool IsPOAckAllowed(string poNumber)
        {
            LogTrace("IsPOAckAllowed()");
            string nLastReceiptNo = string.Empty;
            string nLastInvoiceNo = string.Empty;
            string sql = string.Format("select LastReceiptNo, LastInvoiceNo from PO_PurchaseOrderHeader where PurchaseOrderNo = '{0}'", EscapeSqlLiteral(poNumber));
            LogTrace(string.Format(XML_SQL_STRING, sql));
            try
            {
                DataTable pohd = _oSY_Session.RunSql(sql);
                // Field<string> gives null for a database null, and null concatenates as empty in
                // the check below.
                nLastReceiptNo = pohd.Rows[0].Field<string>("LastReceiptNo");
                nLastInvoiceNo = pohd.Rows[0].Field<string>("LastInvoiceNo");
            }
            catch (IndexOutOfRangeException)
            {
                // Do Nothing
            }

            // For example, null and "" give "" and the result is true, while null and "0000123"
            // give false.
            if (string.IsNullOrEmpty(nLastReceiptNo + nLastInvoiceNo))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when exactly one header row has this PO number; zero rows or duplicate rows
        /// both give false.
        /// </summary>
        private bool CheckPOExists(string poNumber)
        {
            LogTrace("CheckPOExists() start");
            bool result = false;
            string sql = string.Format("select PurchaseOrderNo from PO_PurchaseOrderHeader where PurchaseOrderNo = '{0}'", EscapeSqlLiteral(poNumber));
            LogTrace(string.Format(XML_SQL_STRING, sql));
            if (_oSY_Session.RunSql(sql).Rows.Count == 1)
            {
                result = true;
            }
            LogTrace("CheckPOExists() end");
            return result;
        }

        /// <summary>
        /// Tells whether the detail table for the document's type already has any line for the
        /// given order or invoice number. Sales orders, SO invoices, AR invoices and AP invoices
        /// each query their own detail table.
        /// </summary>
        private bool CheckLinesExists(string sKeyNo, tcMasDocument oMasDocument)
        {
            LogTrace("CheckLinesExists() start");
            bool result = false;
            using (TransactionScope oTransactionScope = new TransactionScope(TransactionScopeOption.Suppress))
            {
                string sql = string.Empty;
                if (oMasDocument.DocType == Mas90200DocumentType.SalesOrder)
                {
                    sql = string.Format("select top 1 SalesOrderNo from SO_SalesOrderDetail where SalesOrderNo = '{0}'", EscapeSqlLiteral(sKeyNo));
                }
                else if (oMasDocument.DocType == Mas90200DocumentType.SOInvoice)
                {
                    sql = string.Format("select top 1 InvoiceNo from SO_InvoiceDetail where InvoiceNo = '{0}'", EscapeSqlLiteral(sKeyNo));
                }
                else if (oMasDocument.DocType == Mas90200DocumentType.ARInvoice)
                {
                    sql = string.Format("select top 1 InvoiceNo from AR_InvoiceDetail where InvoiceNo = '{0}'", EscapeSqlLiteral(sKeyNo));
                }
                else if (oMasDocument.DocType == Mas90200DocumentType.APInvoice)
                {
                    sql = string.Format("select top 1 InvoiceNo from AP_InvoiceDetail where InvoiceNo = '{0}'", EscapeSqlLiteral(sKeyNo));
                }
                LogTrace(string.Format(XML_SQL_STRING, sql));
                if (_oSY_Session.RunSql(sql).Rows.Count > 0)
                {
                    result = true;
                }
            }
            LogTrace("CheckLinesExists() result: " + result.ToString());
            return result;
        }

        /// <summary>
        /// Normalizes the invoice type to upper case with spaces trimmed, and falls back to "IN"
        /// for a missing, empty or unknown value. For example " cm " gives "CM" and "XX" gives
        /// "IN".
        /// </summary>
        private string GetARInvoiceType(XmlNode nodeInvoiceType)
        {
            string sInvoiceType = string.Empty;
            // Only checks for valid types, others do not use this method
            if (nodeInvoiceType != null && !string.IsNullOrEmpty(nodeInvoiceType.InnerText))
            {
                sInvoiceType = nodeInvoiceType.InnerText.ToUpper().Trim();
            }
            if (sInvoiceType != "IN" & sInvoiceType != "CM" & sInvoiceType != "DM" & sInvoiceType != "FC" & sInvoiceType != "CA" & sInvoiceType != "XD")
            {
                sInvoiceType = "IN";
            }
            return sInvoiceType;
        }

        /// <summary>
        /// Deletes an order or invoice only when bOrderExists is false, meaning it did not exist
        /// before this run. It logs in again and looks the document up by number and the current
        /// _sBatchNo before removing it. Every failure, including an unsupported type, is caught
        /// and logged rather than thrown.
        /// </summary>
        private void RemoveDocument(string sOrderNo, bool bOrderExists, Mas90200DocumentType orderType)
        {
            LogTrace("RemoveDocument(): " + sOrderNo);
            if (!bOrderExists)
            {
                try
                {
                    // The lookup below uses the session from this fresh logout and login.
                    DoLogout();
                    DoLogin();

                    tcMasDocument oDoc = new tcMasDocument(_oSY_Session, orderType);
                    // Sales orders are found with GetSalesOrder; the three invoice types are found
                    // with GetInvoice.
                    Func<string, string, bool> FindOrder;
                    switch (orderType) {
                        case Mas90200DocumentType.SalesOrder:
                            FindOrder = oDoc.GetSalesOrder;
                            break;
                        case Mas90200DocumentType.SOInvoice:
                        case Mas90200DocumentType.ARInvoice:
                        case Mas90200DocumentType.APInvoice:
                            FindOrder = oDoc.GetInvoice;
                            break;
                        default:
                            throw new ArgumentException("Order type is not valid for this method");
                    }

                    bool hasNoOrderErrors = false;
                    // Errors saying a record "is not on file." are tolerated, so the lookup still
                    // runs when the new document reports them.
                    for (int i = 0; i < oDoc.ErrorCount; i++)
                    {
                        if (oDoc.GetError(i).Contains("is not on file."))
                        {
                            hasNoOrderErrors = true;
                        }
                    }
                    if (oDoc.ErrorCount == 0 | hasNoOrderErrors)
                    {
                        // The current batch number is passed with the order number, so the lookup
                        // depends on _sBatchNo still matching the batch the document was written
                        // to.
                        if (FindOrder(sOrderNo, _sBatchNo))
                        {
                            LogTrace("Order found.");
                            oDoc.RemoveCurrentDoc();
                        }
                        else
                        {
                            LogTrace("Unable to get to Order");
                        }
                    }

                    if (oDoc.ErrorCount > 0)
                    {
                        string sErrorOut = oDoc.GetErrors();
                        LogTrace(string.Format("{0} {1}", "RemoveDocument():", sErrorOut));
                    }
                    else
                    {
                        LogTrace("Delete of Order successful");
                    }
                }
                catch (Exception exc)
                {
                    LogTrace("RemoveDocument() error: " + exc.Message);
                    LogException(exc);
                }
            }
        }

        /// <summary>
        /// Writes the package's items by matching each packaged item to rows in tblItems with the
        /// same ItemCode and unused quantity left, using up that quantity as it goes. It opens the
        /// Pack element before the first item it writes and reports this through bPackageCreated.
        /// The caller is left to close that element and keeps the running total in dPackQuantity.
        /// </summary>
        private void ProcessPackageItems(XmlWriter xmlWriter, AsnGrouping txn, DataRow pack, DataTable tblItems, ref decimal dPackQuantity,
                                            IEnumerable<DataRow> packagedItems, bool bIncludeKitItems, ref bool bPackageCreated, ref DataTable lotTableForInvoice)
        {
            LogTrace("bPackageCreated" + bPackageCreated.ToString());

            // Each item in the package is matched to an item in the corresponding ShipmentLine data
            // by ItemCode and a positive unused quantity.

            // The packed quantity not yet matched to a line, for the packaged item at index
            // iQuantityLeftOf.
            decimal dQuantityLeft = 0M;
            int iQuantityLeftOf = -1;
            for (int i = 0; i < packagedItems.Count(); i++)
            {
                LogTrace("foreach packagedItems");
                decimal dItemQuantity;
                dItemQuantity = 0M;
                var packagedItem = packagedItems.ElementAt(i);
                // The remaining quantity is reset from the packaged item only on the first visit
                // to an index. On a repeat visit caused by the i-- below, the leftover amount
                // carries over.
                if (i != iQuantityLeftOf)
                {
                    dQuantityLeft = packagedItem.Field<decimal>("Quantity");
                    iQuantityLeftOf = i;
                }
                DataRow item;
                // Without kit items, only priced lines (UnitPrice > 0) can match; with kit items,
                // any line with unused quantity can match.
                if (!bIncludeKitItems)
                {
                    item = tblItems.AsEnumerable().Where((Func<DataRow, bool>)
                        ((items) => items.Field<string>("ItemCode") == packagedItem.Field<string>("ItemCode") &&
                            items.Field<decimal>("UnusedQty") > 0M &&
                            items.Field<decimal>("UnitPrice") > 0M)).FirstOrDefault();
                }
                else
                {
                    item = tblItems.AsEnumerable().Where((Func<DataRow, bool>)
                        ((items) => items.Field<string>("ItemCode") == packagedItem.Field<string>("ItemCode") &&
                            items.Field<decimal>("UnusedQty") > 0M)).FirstOrDefault();
                }
                // Lines with ItemType "4" are never written. When no line matches, or the line is
                // skipped, the loop moves on and any packed quantity left for that item is
                // dropped.
                if (item != null && item["ItemType"].ToString() != "4")
                {
                    bool bIncludeItem;
                    bIncludeItem = true;
                    // Without kit items, kit component lines with a SalesKitLineKey that are not
                    // exploded (ExplodedKitItem "N") are left out.
                    if (!bIncludeKitItems && item.Field<string>("SalesKitLineKey") != "" && !item.IsNull("SalesKitLineKey") && item.Field<string>("ExplodedKitItem") == "N")
                    {
                        bIncludeItem = false;
                    }
                    LogTrace("bIncludeItem = " + bIncludeItem.ToString());
                    if (bIncludeItem)
                    {
                        // The smaller of the packed quantity left and the line's unused quantity
                        // is taken, e.g. packed 10 and unused 6 gives 6. That amount is then
                        // consumed from both.
                        dItemQuantity = Math.Min(dQuantityLeft, item.Field<decimal>("UnusedQty"));
                        item.EditValue<decimal>("UnusedQty", item.Field<decimal>("UnusedQty") - dItemQuantity);
                        dQuantityLeft -= dItemQuantity;
                        // Pack is written only once per package, and only when at least one item
                        // is actually included, so empty packages produce no element.
                        if (!bPackageCreated)
                        {
                            xmlWriter.WriteStartElement(XML_NODE_PACK);
                            foreach (DataColumn column in pack.Table.Columns)
                            {
                                WriteDataColumn(xmlWriter, pack, column);
                            }
                            bPackageCreated = true;
                        }
                        // When packed quantity is left, the same packaged item is run again with
                        // the rest, so it can match the next line that still has quantity left.
                        if (dQuantityLeft > 0M)
                        {
                            // For example, a packaged quantity of 10 against lines A (6 unused)
                            // and B (8 unused) first takes 6 from A, and i-- revisits the item
                            // with 4 left. A now has 0 unused, so B matches and gives 4, leaving B
                            // with 4 unused.
                            i--;
                        }
                        WritePackageItem(xmlWriter, ref dPackQuantity, dItemQuantity, lotTableForInvoice, packagedItem, item, txn.OrderNo );
                    }
                }
            }
        }

        /// <summary>
        /// Writes one Item element for the quantity itemQty matched from item: the packaged row's
        /// columns except Quantity, then the line's columns, then lot data. It adds itemQty to
        /// dPackQuantity.
        /// </summary>
        private void WritePackageItem(XmlWriter xmlWriter, ref decimal dPackQuantity, decimal itemQty, DataTable lotTableForInvoice, DataRow packagedItem, DataRow item, string InvoiceNo)
        {
            LogTrace("Writing start of Item elem");
            xmlWriter.WriteStartElement("Item");
            foreach (DataColumn column in packagedItem.Table.Columns)
            {
                if (column.ColumnName != "Quantity")
                {
                    WriteDataColumn(xmlWriter, packagedItem, column);
                }
            }
            foreach (DataColumn itemColumn in item.Table.Columns)
            {
                // The line's quantity is replaced by the matched quantity and written twice, as
                // QuantityShipped and as Quantity. The column is renamed only to supply the
                // element name, and it is restored before the filter below so it is not written a
                // third time.
                if (itemColumn.ColumnName == "QuantityShipped")
                {
                    dPackQuantity = dPackQuantity + itemQty;
                    xmlWriter.WriteElementString(itemColumn.ColumnName, itemQty.ToString());
                    itemColumn.ColumnName = "Quantity";
                    xmlWriter.WriteElementString(itemColumn.ColumnName, itemQty.ToString());
                    itemColumn.ColumnName = "QuantityShipped";
                }
                // ItemCode already came from the packaged row, and these other columns are also
                // left out of the Item element.
                if (itemColumn.ColumnName != "InvoiceNo" && itemColumn.ColumnName != "ItemCode" &&
                    itemColumn.ColumnName != "ItemType" && itemColumn.ColumnName != "ItemCodeDesc" &&
                    itemColumn.ColumnName != "AliasItemNo" && itemColumn.ColumnName != "QuantityShipped")
                {
                    WriteDataColumn(xmlWriter, item, itemColumn);
                }
            }

            if (_bDistributedLot)
            {
                // With distributed lots, one unit is taken from the first lot row for this line
                // that still has some left, and that row is written as a lot. Exactly one lot is
                // written per Item, whatever itemQty is; none is written when every lot is used
                // up.
                var firstLot = lotTableForInvoice.AsEnumerable().Where(lot => (lot.Field<int>("RemainingInLot") > 0 && lot.Field<string>("LineKey") == item.Field<string>("LineKey"))).FirstOrDefault<DataRow>();
                if (firstLot != null)
                {
                    firstLot["RemainingInLot"] = firstLot.Field<int>("RemainingInLot") - 1;
                    xmlWriter.WriteRaw(DataRowToXmlString(firstLot, XML_NODE_LOT));
                }
                LogTrace("Writing end of Item in If distributed");
                xmlWriter.WriteEndElement();
            }
            else
            {
                // Otherwise the lot rows come from the invoice's tier distribution for this line.
                // The order number passed in as InvoiceNo is used as the invoice number.
                string sql = string.Format("SELECT * FROM SO_InvoiceTierDistribution WHERE InvoiceNo = '{0}' AND LineKey = '{1}'", EscapeSqlLiteral(InvoiceNo), EscapeSqlLiteral(item.Field<string>("LineKey")));

                WriteResponseData(xmlWriter, sql, XML_NODE_LOT);
                LogTrace("Writing end of Item in else not distributed");
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Replaces values in one column using (old, new) pairs. Equals compares boxed objects, so
        /// the type must match as well as the value: int 1 does not match long 1. When more than
        /// one pair matches, the last one wins.
        /// </summary>
        public void ConvertDataTableColumnFieldValues(DataTable dt, string sColumnName, params (object, object)[] old_newfields) {
            try {
                for (int i = 0; i < dt.Rows.Count; i++) {
                    object newValue = null;
                    for (int j = 0; j < old_newfields.Count(); j++) {
                        if (dt.Rows[i][sColumnName].Equals(old_newfields[j].Item1)) {
                            newValue = old_newfields[j].Item2;
                        }
                    }
                    if (newValue != null) {
                        dt.Rows[i].BeginEdit();
                        // The length limit is removed so that a longer replacement fits. For
                        // example, with MaxLength 1, "Y" could not otherwise become "Yes".
                        if (dt.Columns[sColumnName].MaxLength != -1) {
                            dt.Columns[sColumnName].MaxLength = -1;
                        }
                        dt.Rows[i].SetField(sColumnName, newValue);
                        dt.Rows[i].EndEdit();
                        // Each changed row is marked unchanged, so the replacements do not show up
                        // as pending edits in the table.
                        dt.Rows[i].AcceptChanges();
                    }
                }
            } catch (Exception e) {
                // Any exception is logged and swallowed. Rows already converted keep their new
                // values, and the remaining rows are left as they were.
                LogTrace(e.Message + e.StackTrace);
            }
        }

        // Creates an XmlNode from an XElement
        public XmlNode ConvertElementToXmlNode(XElement element) {
            // The returned node belongs to a new XmlDocument created here, so another document
            // must import it before it can be appended there.
            using (var xmlReader = element.CreateReader()) {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(xmlReader);
                return xmlDocument.DocumentElement;
            }
        }
    }

}
