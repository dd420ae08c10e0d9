/*
 * Writes the order transactions of an export request into Sage 100 and builds the framework
 * response from the status entries they leave behind. DoExportTxns splits the ExportData into
 * single transactions and loads the partner settings for each one. It sends purchase orders and
 * purchase order changes either to ExportSalesOrder, which uses the business objects, or to
 * CreateSalesOrderViaWebService, and every other type to DoExportOtherTxn. ExportSalesOrder keys a
 * cached sales order document, fills its header and lines through the typed field setters, writes
 * it, and then creates one drop-ship purchase order per vendor collected from its lines. Document
 * errors and warnings become Status entries through AddExportStatus, and
 * WriteExportFrameworkResponseXml writes those entries out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using System.Xml;
using Obdalia.Int.Platform.BSPMas90200.masws;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200
    {
        // Framework setting (and next-number control) of the sales order numbers, as
        // NEXTDROPSHIPPONO is for the drop-ship purchase orders.
        private const string NEXT_SALES_ORDER_NO = "NEXTSALESORDERNO";

        // Partner/company settings read for the order types.
        private const string SETTING_CREATE_DROPSHIP_PO = "CreateDropShipPO";
        /// <summary>
        /// Read per transaction into _bDoNotAddItemsOnUpdate. When it is set, a change does not add
        /// lines for items the existing order lacks; such items only produce a warning.
        /// </summary>
        private const string SETTING_DO_NOT_ADD_ITEMS_ON_UPDATE = "DoNotAddItemsOnUpdate";

        /// <summary>
        /// The {0} and {1} placeholders in these messages are filled by string.Format where each
        /// message is used.
        /// </summary>
        private const string MSG_HEADER_REQUIRED = "Transaction has no Header.";
        private const string MSG_CUSTOMER_REQUIRED = "Customer number required.";
        private const string MSG_UDF_NOT_DEFINED = "UDF not defined in Sage 100: {0}";
        /// <summary>
        /// Added as a document warning, not an error, so the sales order is still written; only the
        /// drop-ship PO for that item is skipped.
        /// </summary>
        private const string MSG_NO_DROPSHIP_VENDOR = "No primary vendor for drop-ship item '{0}'; no Drop Ship PO created for it.";
        private const string MSG_ITEM_NOT_IN_SO = "Item '{0}' not found in Sales Order No '{1}'.";
        /// <summary>
        /// Raised when the number from NEXTSALESORDERNO keys an order that already has a customer.
        /// The new order is then abandoned and the number handed back.
        /// </summary>
        private const string MSG_SO_ALREADY_EXISTS = "Sales Order {0} already exists; check the next sales order number.";
        private const string MSG_WEB_SERVICE_ERROR = "Sage 100 web service ({0}): {1}";

        /// <summary>
        /// Compared case-insensitively, both when listing a table's UDF columns and when checking a
        /// field name against that list.
        /// </summary>
        private const string UDF_PREFIX = "UDF_";
        /// <summary>
        /// Eight-digit date form used for the date fields of the business objects. The web service
        /// path also accepts it as input for OrderDate.
        /// </summary>
        private const string MAS_DATE_FORMAT = "yyyyMMdd";

        #region DoExportTxns
        /// <summary>
        /// Writes each Transaction of the ExportData into Sage 100. Each transaction is taken into a
        /// document of its own, so the "//Line"-style paths select only its own nodes. The order
        /// types are handled here, every other type by DoExportOtherTxn; a type nobody handles gets
        /// ERROR_NO_EXPORT_TRANSACTION. An exception ends only its own transaction.
        /// </summary>
        private void DoExportTxns()
        {
            // The status list is emptied at the start of each run, so the response carries only
            // the entries of this call.
            _ResponseStatusList.Clear();

            // With no ExportData the method returns before adding any status, so the response has
            // an empty status list.
            if (string.IsNullOrEmpty(_sExportData))
            {
                LogTrace("DoExportTxns(): no ExportData");
                return;
            }

            XmlDocument xmlExportData = new XmlDocument();
            // The wrapper root lets several sibling Transaction elements, which would not form one
            // XML document on their own, load as a single document.
            xmlExportData.LoadXml("<ExportData>" + _sExportData + "</ExportData>");

            foreach (XmlNode xmlNode in xmlExportData.SelectNodes("//" + XML_TRANSACTION))
            {
                // ImportNode with deep = true copies the whole transaction into its own document.
                // The "//" paths used later then search only this transaction, and the source
                // document is not touched.
                XmlDocument xmlTxnDoc = new XmlDocument();
                XmlElement xmlTransaction = (XmlElement)xmlTxnDoc.ImportNode(xmlNode, true);
                xmlTxnDoc.AppendChild(xmlTransaction);

                // A missing TransactionType or AccountID element gives an empty string rather than
                // null. An empty type then falls to the default case.
                string sTransactionType = xmlTransaction[XML_ELEMENT_TRANSACTIONTYPE] == null ? string.Empty : xmlTransaction[XML_ELEMENT_TRANSACTIONTYPE].InnerText.Trim();
                string sAccountID = xmlTransaction[XML_ELEMENT_ACCOUNTID] == null ? string.Empty : xmlTransaction[XML_ELEMENT_ACCOUNTID].InnerText.Trim();
                LogTrace(string.Format("DoExportTxns(): {0} for {1}", sTransactionType, sAccountID));

                try
                {
                    // Partner settings are loaded for each transaction before the flags below are
                    // read, so every transaction uses its own account's settings.
                    GetPartnerLevelConfigSettings(sAccountID, sTransactionType);
                    // The status entries of this transaction carry its account and type.
                    _sLastAcctId = sAccountID;
                    _sLastTxnType = sTransactionType;
                    // The setting name is passed upper-cased, so CreateDropShipPO is looked up as
                    // CREATEDROPSHIPPO. A missing setting reads as false.
                    _bCreateDropShipPO = _oConfigSettings.GetBoolValue(SETTING_CREATE_DROPSHIP_PO.ToUpper(), false);
                    _bDoNotAddItemsOnUpdate = _oConfigSettings.GetBoolValue(SETTING_DO_NOT_ADD_ITEMS_ON_UPDATE.ToUpper(), false);

                    switch (sTransactionType)
                    {
                        case DOCUMENTTYPE_PURCHASEORDER_DISPLAY:
                            // A plain Purchase Order goes through the web service only when
                            // _bUseWebService is set. Otherwise it uses the business objects as a
                            // new order, with bChange false.
                            if (_bUseWebService)
                                CreateSalesOrderViaWebService(xmlTransaction, sTransactionType, sAccountID);
                            else
                                ExportSalesOrder(xmlTransaction, sTransactionType, sAccountID, false);
                            break;
                        // This type always goes through the web service, whatever _bUseWebService
                        // says.
                        case DOCUMENTTYPE_PURCHASEORDER_VIA_WS_DISPLAY:
                            CreateSalesOrderViaWebService(xmlTransaction, sTransactionType, sAccountID);
                            break;
                        // A change passes bChange true, so ExportSalesOrder first looks for the
                        // open order of the customer PO and store.
                        case DOCUMENTTYPE_PURCHASEORDER_CHANGE_DISPLAY:
                            ExportSalesOrder(xmlTransaction, sTransactionType, sAccountID, true);
                            break;
                        default:
                            // DoExportOtherTxn returns false when no handler takes the type. The
                            // error then names the assembly version and the unhandled type.
                            if (!DoExportOtherTxn(xmlTransaction, sTransactionType, sAccountID))
                            {
                                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR,
                                    string.Format(ERROR_NO_EXPORT_TRANSACTION, Assembly.GetExecutingAssembly().GetName().Version, sTransactionType),
                                    sAccountID, sTransactionType);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is caught here, so one failing transaction adds a single Error
                    // entry and the loop goes on with the next transaction.
                    LogException(ex);
                    AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, ex.Message, sAccountID, sTransactionType);
                }
            }
        }
        #endregion

        #region WriteExportFrameworkResponseXml
        /// <summary>
        /// The export response: the root, an (empty) ResponseData in the given mode, and the
        /// statuses gathered by DoExportTxns.
        /// </summary>
        private XmlNode WriteExportFrameworkResponseXml(string sMode)
        {
            // The whole response is written through the formatted document's writer in this order:
            // framework start, an empty ResponseData carrying the mode attribute, the statuses,
            // framework end. Load then turns the written text into a document whose root element
            // is returned.
            FormattedXmlDocument xmlDoc = new FormattedXmlDocument();

            WriteBspFrameworkResponseStart(xmlDoc.writer);
            xmlDoc.writer.WriteStartElement(RESPONSE_DATA_NODE);
            xmlDoc.writer.WriteAttributeString(RESPONSE_DATA_MODE_ATTRIBUTE, sMode);
            xmlDoc.writer.WriteEndElement();
            // Emits the entries that AddExportStatus gathered during DoExportTxns.
            WriteResponseStatusXml(xmlDoc.writer);
            WriteBspFrameworkResponseEnd(xmlDoc.writer);

            xmlDoc.Load();
            return xmlDoc.doc.DocumentElement;
        }
        #endregion

        #region Status entries
        /// <summary>
        /// Adds one Status entry to the response; the account and type
        /// default to those of the transaction being exported.
        /// </summary>
        private void AddExportStatus(string sSeverity, string sMessage, string sAccountID = null, string sTransactionType = null)
        {
            LogTrace(string.Format("Status {0}: {1}", sSeverity, sMessage));
            // The ?? only replaces null. An empty string passed for the account or type is kept as
            // empty and does not fall back to the current transaction.
            AddResponseStatus(sSeverity, sMessage, sAccountID ?? _sLastAcctId, sTransactionType ?? _sLastTxnType);
        }

        /// <summary>
        /// Adds one Error entry for each document error, index 0 to ErrorCount - 1, each prefixed
        /// by FormatDocMessage with the document type and number.
        /// </summary>
        private void WriteDocErrors(tcMasDocument oMasDocument, string sDocNo, string sDocType)
        {
            for (int i = 0; i < oMasDocument.ErrorCount; i++)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, FormatDocMessage(sDocNo, sDocType, oMasDocument.GetError(i)));
            }
        }

        /// <summary>
        /// Copies the document's warnings into the response as Warning entries.
        /// </summary>
        private void WriteDocWarnings(tcMasDocument oMasDocument, string sDocNo, string sDocType)
        {
            for (int i = 0; i < oMasDocument.WarningCount; i++)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_WARNING, FormatDocMessage(sDocNo, sDocType, oMasDocument.GetWarning(i)));
            }
        }

        /// <summary>
        /// A failed drop-ship purchase order does not fail its sales order: its errors (and
        /// warnings) go into the response as Warning entries.
        /// </summary>
        private void WriteDropShipErrorsAsWarnings(tcMasDocument oMasDocument, string sDocNo, string sDocType)
        {
            for (int i = 0; i < oMasDocument.ErrorCount; i++)
            {
                // Each drop-ship error is wrapped by MSG_DROPSHIP_ERROR and added at Warning
                // severity. The document's own warnings follow as ordinary warnings.
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_WARNING, string.Format(MSG_DROPSHIP_ERROR, FormatDocMessage(sDocNo, sDocType, oMasDocument.GetError(i))));
            }
            WriteDocWarnings(oMasDocument, sDocNo, sDocType);
        }

        /// <summary>
        /// With type T, number 123 and message M this gives "T #123: M". With an empty number, for
        /// example when the order was never keyed, it gives "T: M".
        /// </summary>
        private static string FormatDocMessage(string sDocNo, string sDocType, string sMessage)
        {
            if (string.IsNullOrEmpty(sDocNo))
                return string.Format("{0}: {1}", sDocType, sMessage);
            return string.Format("{0} #{1}: {2}", sDocType, sDocNo, sMessage);
        }
        #endregion

        #region Field setters
        /// <summary>
        /// Only leaf elements carry a field; the first letter of the name is its type.
        /// </summary>
        private static bool IsFieldNode(XmlNode xmlField)
        {
            // A field name needs its one-letter type prefix plus at least one character.
            // "sComment" qualifies, while "s" and null nodes do not.
            if (xmlField == null || xmlField.NodeType != XmlNodeType.Element || xmlField.Name.Length < 2)
                return false;
            // An element with child elements is a group, such as a nested address, rather than a
            // value, so it is skipped. Text and comment children do not disqualify it.
            foreach (XmlNode xmlChild in xmlField.ChildNodes)
            {
                if (xmlChild.NodeType == XmlNodeType.Element)
                    return false;
            }
            // Only the five known prefixes pass. Because every caller checks this first,
            // SetTypedValue only ever receives one of these types.
            string sType = xmlField.Name.Substring(0, 1);
            return sType == FIELD_TYPE_STRING || sType == FIELD_TYPE_INT || sType == FIELD_TYPE_REAL || sType == FIELD_TYPE_DATE || sType == FIELD_TYPE_NUMERIC;
        }

        /// <summary>
        /// A UDF field is set only when the list of the table's UDFs (when there is one) holds it;
        /// otherwise it becomes a warning.
        /// </summary>
        private static bool IsKnownField(tcMasDocument oMasDocument, string sField, List<string> listUDFs)
        {
            // Non-UDF fields are always let through. A null list, meaning the table could not be
            // read, lets every UDF through as well.
            if (listUDFs == null || !sField.StartsWith(UDF_PREFIX, StringComparison.OrdinalIgnoreCase))
                return true;
            // Matching is case-insensitive, so UDF_Foo in the XML matches a column UDF_FOO.
            if (listUDFs.Exists(s => string.Equals(s, sField, StringComparison.OrdinalIgnoreCase)))
                return true;
            // An unknown UDF adds a warning, not an error, and the field is skipped, so the
            // document can still be written.
            oMasDocument.AddWarning(string.Format(MSG_UDF_NOT_DEFINED, sField));
            return false;
        }

        private static string ToMasDate(string sValue)
        {
            DateTime dtValue;
            // Any value that DateTime.TryParse accepts in the invariant culture is rewritten in
            // yyyyMMdd form. A value it cannot parse is passed through unchanged for Sage 100 to
            // judge.
            if (DateTime.TryParse(sValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                return dtValue.ToString(MAS_DATE_FORMAT);
            return sValue;
        }

        private static bool TryParseNumber(string sValue, out double dValue)
        {
            // NumberStyles.Number allows a leading sign, surrounding spaces, a decimal point and
            // thousands separators, but no exponent. With the invariant culture, "1,234.50" gives
            // 1234.5.
            return double.TryParse(sValue, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue);
        }

        /// <summary>
        /// Sets one value by its type prefix (s, d: text; i: whole number; r, n: number) through the
        /// setters of one level of the document (header, line or distribution). A value of the wrong
        /// form is a document error.
        /// </summary>
        private static void SetTypedValue(tcMasDocument oMasDocument, string sType, string sField, string sValue,
            Action<string, string> setText, Action<string, int> setWholeNumber, Action<string, double> setNumber)
        {
            // The three setters are method groups passed in by the caller. The compiler picks the
            // string, int and double overload of the same Set method for each delegate, so one
            // routine serves header, line and distribution.
            int iValue;
            double dValue;
            switch (sType)
            {
                case FIELD_TYPE_STRING:
                    setText(sField, sValue);
                    break;
                // Date fields go in as text, converted to yyyyMMdd by ToMasDate.
                case FIELD_TYPE_DATE:
                    setText(sField, ToMasDate(sValue));
                    break;
                // NumberStyles.Integer rejects a decimal point, so "3.0" for an i-field becomes a
                // document error rather than 3.
                case FIELD_TYPE_INT:
                    if (int.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue))
                        setWholeNumber(sField, iValue);
                    else
                        oMasDocument.AddError(MSG_INVALID_VALUE, sField, sValue);
                    break;
                // Only r and n reach this case, because IsFieldNode admitted no other prefix. Both
                // are set as double.
                default:
                    if (TryParseNumber(sValue, out dValue))
                        setNumber(sField, dValue);
                    else
                        oMasDocument.AddError(MSG_INVALID_VALUE, sField, sValue);
                    break;
            }
        }

        /// <summary>
        /// Sets one header field from a prefixed element (s, d: text; i: whole number; r, n:
        /// number). A value of the wrong form is a document error.
        /// </summary>
        private void SetHeaderValue(tcMasDocument oMasDocument, XmlNode xmlField, List<string> listUDFs)
        {
            if (!IsFieldNode(xmlField))
                return;
            // For "rDiscountRate", sType is "r" and sField is "DiscountRate". The prefix never
            // reaches Sage 100.
            string sType = xmlField.Name.Substring(0, 1);
            string sField = xmlField.Name.Substring(1);
            string sValue = xmlField.InnerText;
            if (!IsKnownField(oMasDocument, sField, listUDFs))
                return;

            SetTypedValue(oMasDocument, sType, sField, sValue, oMasDocument.SetValue, oMasDocument.SetValue, oMasDocument.SetValue);
        }

        /// <summary>
        /// Sets one field of the current line from a prefixed element. The account keys go through
        /// GetAccountKey (an account number becomes its key), the prices through ProcessUnitPrice
        /// (the PriceVerification setting); the line keys only identify the line and are not set.
        /// </summary>
        private void SetLineValue(tcMasDocument oMasDocument, XmlNode xmlField, List<string> listUDFs)
        {
            if (!IsFieldNode(xmlField))
                return;
            string sName = xmlField.Name;
            string sValue = xmlField.InnerText;

            // These names are compared with the prefix still on. The order-line and line keys only
            // identify a line and are never written as values.
            if (sName == BSP_FIELD_ORDER_LINE_KEY || sName == BSP_FIELD_LINE_KEY)
                return;
            // Account keys go to GetAccountKey, which handles the value itself. No typed setter
            // runs for them.
            if (sName == SALES_ACCT_KEY || sName == COST_OF_GOODS_ACCT_KEY)
            {
                GetAccountKey(sName, sValue, oMasDocument);
                return;
            }
            // The price setter needs the line's item code. That code must already be on the
            // current line, which ExportSalesOrderLine ensures by setting the item or finding the
            // line first.
            if (sName == BSP_FIELD_UNIT_PRICE || sName == BSP_FIELD_UNIT_COST || sName == BSP_FIELD_PRICE)
            {
                string sItemCode;
                oMasDocument.GetLineValue(BSP_FIELD_ITEM_CODE, out sItemCode);
                ProcessUnitPrice(oMasDocument, xmlField, sItemCode);
                return;
            }

            string sType = sName.Substring(0, 1);
            string sField = sName.Substring(1);
            // The UDF check runs only for ordinary fields. Keys, accounts and prices above bypass
            // it.
            if (!IsKnownField(oMasDocument, sField, listUDFs))
                return;

            // The same overload selection as in SetHeaderValue applies, this time using the
            // document's line-level setters.
            SetTypedValue(oMasDocument, sType, sField, sValue, oMasDocument.SetLineValue, oMasDocument.SetLineValue, oMasDocument.SetLineValue);
        }

        /// <summary>
        /// Sets one field of the current lot/bin distribution row from a prefixed element.
        /// </summary>
        private void SetDistributionValue(tcMasDocument oMasDocument, XmlNode xmlField, List<string> listUDFs)
        {
            if (!IsFieldNode(xmlField))
                return;
            string sType = xmlField.Name.Substring(0, 1);
            string sField = xmlField.Name.Substring(1);
            string sValue = xmlField.InnerText;
            if (!IsKnownField(oMasDocument, sField, listUDFs))
                return;

            // Distribution rows use the same typed path, through the document's distribution
            // setters.
            SetTypedValue(oMasDocument, sType, sField, sValue, oMasDocument.SetDistributionValue, oMasDocument.SetDistributionValue, oMasDocument.SetDistributionValue);
        }

        /// <summary>
        /// The UDF columns of a Sage 100 table (read once per session); null when the table can't
        /// be read, which lets every UDF through.
        /// </summary>
        private List<string> GetTableUDFs(string sTable)
        {
            try
            {
                // "where 1 = 0" returns no rows but still carries the table's column list, which
                // is all that is needed here.
                string sql = string.Format("select * from {0} where 1 = 0", sTable);
                LogTrace(string.Format(XML_SQL_STRING, sql));
                // RunSql returns a DataTable whose column names are scanned. Any exception from
                // the query is caught below.
                DataTable oTable = _oSY_Session.RunSql(sql);
                List<string> listUDFs = new List<string>();
                foreach (DataColumn oColumn in oTable.Columns)
                {
                    if (oColumn.ColumnName.StartsWith(UDF_PREFIX, StringComparison.OrdinalIgnoreCase))
                        listUDFs.Add(oColumn.ColumnName);
                }
                return listUDFs;
            }
            catch (Exception ex)
            {
                // A failure only logs and returns null. The caller's field then stays null, so the
                // read is tried again on the next order.
                LogTrace(string.Format("GetTableUDFs({0}): {1}", sTable, ex.Message));
                return null;
            }
        }
        #endregion

        #region Purchase Order / Purchase Order Change
        /// <summary>
        /// Splits the customer of the header: sARDivisionNo and sCustomerNo, or sCustomerNo alone
        /// as "division-customer" (e.g. "01-ABC").
        /// </summary>
        private static void GetHeaderCustomer(XmlElement xmlHeader, out string sDivisionNo, out string sCustomerNo)
        {
            sCustomerNo = xmlHeader[BSP_FIELD_CUSTOMER_NO] == null ? string.Empty : xmlHeader[BSP_FIELD_CUSTOMER_NO].InnerText.Trim();
            sDivisionNo = xmlHeader[BSP_FIELD_DIVISION_NO] == null ? string.Empty : xmlHeader[BSP_FIELD_DIVISION_NO].InnerText.Trim();
            // The split happens only when no division element was given. For "01-ABC", Length 6 >
            // 3 and [2] is '-', so the division is "01" and the customer "ABC". "01-" (Length 3)
            // and "ABC-1" stay whole.
            if (string.IsNullOrEmpty(sDivisionNo) && sCustomerNo.Length > 3 && sCustomerNo[2] == '-')
            {
                sDivisionNo = sCustomerNo.Substring(0, 2);
                sCustomerNo = sCustomerNo.Substring(3);
            }
        }

        private static bool IsTrue(XmlNode xmlNode)
        {
            if (xmlNode == null) return false;
            // Comparison is case-insensitive after trimming. "y", " Yes ", "true" and "1" are
            // true; a missing node, an empty value or "N" is false.
            string sValue = xmlNode.InnerText.Trim().ToUpper();
            return sValue == "Y" || sValue == "YES" || sValue == "TRUE" || sValue == "1";
        }

        /// <summary>
        /// One sales order document is kept across transactions. An existing one is reset with
        /// Clear and ClearLogs, and if either throws, a fresh document replaces it. The caller
        /// checks ErrorCount before using the result.
        /// </summary>
        private tcMasDocument GetSalesOrderDocument()
        {
            if (_oSO_SalesOrder == null)
            {
                _oSO_SalesOrder = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrder);
            }
            else
            {
                try
                {
                    _oSO_SalesOrder.Clear();
                    _oSO_SalesOrder.ClearLogs();
                }
                catch
                {
                    _oSO_SalesOrder = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrder);
                }
            }
            return _oSO_SalesOrder;
        }

        /// <summary>
        /// "Purchase Order": the customer's PO becomes a new sales order. "Purchase Order Change":
        /// the open sales order of that PO (and store) is updated, or created when there is none.
        /// Drop-ship lines get a purchase order for their item's primary vendor once the sales
        /// order is written. On error nothing is kept: the order is cleared, a half-written new
        /// order is removed and its number handed back.
        /// </summary>
        private void ExportSalesOrder(XmlElement xmlTransaction, string sTransactionType, string sAccountID, bool bChange)
        {
            LogTrace("ExportSalesOrder() start");
            XmlElement xmlHeader = xmlTransaction[XML_NODE_HEADER];
            if (xmlHeader == null)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_HEADER_REQUIRED);
                return;
            }
            // _sTransactionEntity is set to the account here and set again after the drop-ship
            // orders, so it holds the account once those are done.
            _sTransactionEntity = sAccountID;

            string sDivisionNo, sCustomerNo;
            GetHeaderCustomer(xmlHeader, out sDivisionNo, out sCustomerNo);
            string sPONo = xmlHeader[BSP_FIELD_CUSTOMER_PO_NO] == null ? string.Empty : xmlHeader[BSP_FIELD_CUSTOMER_PO_NO].InnerText.Trim();

            string sSalesOrderNo = string.Empty;
            if (bChange)
            {
                // A change looks up the sales order by customer PO number and store number. An
                // empty result means no open order matches.
                sSalesOrderNo = GetSalesOrderNo(xmlHeader[BSP_FIELD_CUSTOMER_PO_NO], xmlHeader[BSP_FIELD_UDF_TC_STORE_NO]);
            }
            // An empty number means a new order, both for a plain PO and for a change that found
            // nothing.
            bool bOrderExists = !string.IsNullOrEmpty(sSalesOrderNo);

            if (!bOrderExists)
            {
                // The customer and duplicate-PO checks apply only to new orders. An existing order
                // keeps its own customer.
                if (string.IsNullOrEmpty(sCustomerNo))
                {
                    AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_CUSTOMER_REQUIRED);
                    return;
                }
                if (CheckDuplicatePONo(Mas90200DocumentType.SalesOrder, sPONo, sCustomerNo))
                {
                    AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(ERROR_DUP_PO_DUP_CUST, sPONo, sDivisionNo + "-" + sCustomerNo, "Customer"));
                    return;
                }
            }

            // Each UDF list is read once and kept in a field. A null result from a failed read
            // leaves the field null, so the next order tries again.
            if (_listSalesOrderUDFs == null) _listSalesOrderUDFs = GetTableUDFs("SO_SalesOrderHeader");
            if (_listSalesOrderLineUDFs == null) _listSalesOrderLineUDFs = GetTableUDFs("SO_SalesOrderDetail");

            tcMasDocument oSO = GetSalesOrderDocument();
            // A document that comes back from GetSalesOrderDocument already holding errors reports
            // them, and the order is not attempted.
            if (oSO.ErrorCount > 0)
            {
                WriteDocErrors(oSO, sSalesOrderNo, DOCUMENTTYPE_SALESORDER_DISPLAY);
                return;
            }

            bool bKeyed = false;
            bool bWritten = false;
            // The vendor list is reset for each order, so only this order's drop-ship lines lead
            // to purchase orders.
            _DropShipVendors = new List<string>();
            try
            {
                // The batch is chosen before the order is keyed.
                if (oSO.IsBatchEnabled)
                {
                    // The header's batch number takes precedence. Without one, the batch used last
                    // is requested again. AddBatch returns the batch actually used, which is kept
                    // for the next order.
                    string sBatchNo = xmlHeader[BSP_FIELD_BATCH_NO] == null ? _sBatchNo : xmlHeader[BSP_FIELD_BATCH_NO].InnerText;
                    _sBatchNo = oSO.AddBatch(sBatchNo);
                    LogTrace("BatchNo=" + _sBatchNo);
                }

                if (bOrderExists)
                {
                    bKeyed = oSO.GetSalesOrder(sSalesOrderNo, _sBatchNo);
                }
                else
                {
                    // GetNextDocNum supplies the number and SetNextDocNumber keys it. The number
                    // is taken from NEXTSALESORDERNO at this point, which is why the error path
                    // below hands it back.
                    sSalesOrderNo = oSO.SetNextDocNumber(GetNextDocNum(NEXT_SALES_ORDER_NO, oSO));
                    bKeyed = oSO.ErrorCount == 0;
                    if (bKeyed)
                    {
                        // A next number that keys an order already on file (it has a customer)
                        // must not turn the new PO into a change of that order.
                        string sOrderCustomerNo;
                        // A freshly keyed new order has no customer yet. A non-empty customer
                        // means the number already belongs to an order on file.
                        oSO.GetValue(BSP_FIELD_CUSTOMER_NO, out sOrderCustomerNo);
                        if (!string.IsNullOrEmpty(sOrderCustomerNo))
                        {
                            oSO.AddError(string.Format(MSG_SO_ALREADY_EXISTS, sSalesOrderNo));
                            bKeyed = false;
                        }
                        else
                        {
                            oSO.SetCustomerNumber(sCustomerNo, sDivisionNo);
                        }
                    }
                }
                LogTrace("ExportSalesOrder() SalesOrderNo: " + sSalesOrderNo);

                if (bKeyed)
                {
                    foreach (XmlNode xmlField in xmlHeader.ChildNodes)
                    {
                        // The division is set by SetCustomerNumber, and the order and batch
                        // numbers are set above, so those elements are skipped here.
                        // DoSetHeaderField filters the remaining names further.
                        if (DoSetHeaderField(xmlField.Name) &&
                            xmlField.Name != BSP_FIELD_DIVISION_NO &&
                            xmlField.Name != BSP_FIELD_SALES_ORDER_NO &&
                            xmlField.Name != BSP_FIELD_BATCH_NO)
                        {
                            SetHeaderValue(oSO, xmlField, _listSalesOrderUDFs);
                        }
                    }

                    // A change keeps the order's ship-to unless the change brings one.
                    if (!bOrderExists || xmlHeader.SelectSingleNode("*[starts-with(local-name(), 'sShipTo')]") != null)
                    {
                        ProcessShipToAddress(oSO, xmlHeader);
                    }

                    foreach (XmlElement xmlLine in xmlTransaction.SelectNodes(XML_NODE_LINES))
                    {
                        ExportSalesOrderLine(oSO, xmlLine, sSalesOrderNo, bOrderExists);
                    }

                    // Write runs only when the header and lines left no error. bWritten is set
                    // first so that the cleanup below knows a written order may need removing.
                    if (oSO.ErrorCount == 0)
                    {
                        bWritten = true;
                        oSO.Write();
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                oSO.AddError(ex.Message);
                // After an exception, a keyed order may already have been written in part, so it
                // counts as written for the cleanup whenever it was keyed.
                bWritten = bKeyed;
            }

            // All errors and warnings are reported and the document is cleared, so an existing
            // order keeps none of the changes. A Clear failure is only logged.
            if (oSO.ErrorCount > 0)
            {
                WriteDocErrors(oSO, sSalesOrderNo, DOCUMENTTYPE_SALESORDER_DISPLAY);
                WriteDocWarnings(oSO, sSalesOrderNo, DOCUMENTTYPE_SALESORDER_DISPLAY);
                try { oSO.Clear(); } catch (Exception ex) { LogTrace("ExportSalesOrder() Clear: " + ex.Message); }
                // Only a new keyed order is removed and has its number handed back. An existing
                // order is never removed. The number is returned even when nothing was written,
                // because it was taken when the order was keyed.
                if (!bOrderExists && bKeyed)
                {
                    if (bWritten)
                    {
                        RemoveDocument(sSalesOrderNo, bOrderExists, Mas90200DocumentType.SalesOrder);
                    }
                    DecrementNextDocNum(NEXT_SALES_ORDER_NO);
                }
                LogTrace("ExportSalesOrder() end with errors");
                return;
            }

            string sMessage;
            // A plain PO reports creation. A change reports an update when the order was found,
            // and otherwise reports that the PO was not found and an order was created.
            if (!bChange)
                sMessage = MSG_CREATE_SO_SUCCESS;
            else if (bOrderExists)
                sMessage = MSG_UPDATE_SO_SUCCESS;
            else
                sMessage = MSG_PONOTFOUND_CREATE_SO;
            AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION, string.Format(sMessage, sSalesOrderNo));
            WriteDocWarnings(oSO, sSalesOrderNo, DOCUMENTTYPE_SALESORDER_DISPLAY);

            // Drop-ship purchase orders are made only after the sales order has been written
            // without errors, one per distinct vendor collected from its lines.
            if (_bCreateDropShipPO)
            {
                foreach (string sVendor in _DropShipVendors)
                {
                    string sPurchaseOrderNo = CreateDropShipPO(xmlHeader, sSalesOrderNo, sVendor);
                    if (!string.IsNullOrEmpty(sPurchaseOrderNo))
                    {
                        AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION,
                            string.Format(MSG_DROPSHIP_SUCCESS, sSalesOrderNo) + string.Format(" (PO #{0}, vendor {1})", sPurchaseOrderNo, sVendor));
                    }
                }
                _sTransactionEntity = sAccountID;
            }
            LogTrace("ExportSalesOrder() end");
        }

        /// <summary>
        /// One Line of the PO: a new sales order line, or on a change the order's line of that
        /// item (a new line when the order has none, unless DoNotAddItemsOnUpdate). rQuantity is
        /// the quantity ordered; the prices are set after it, as the line's own price is computed
        /// from the quantity. A DropShip line is marked so and its item's primary vendor noted.
        /// </summary>
        private void ExportSalesOrderLine(tcMasDocument oSO, XmlElement xmlLine, string sSalesOrderNo, bool bOrderExists)
        {
            XmlNode xmlItemCode = xmlLine[BSP_FIELD_ITEM_CODE];
            string sItemCode = xmlItemCode == null ? string.Empty : xmlItemCode.InnerText;

            bool bLineFound = false;
            // On an existing order the line is matched by item code. A line without an item code
            // always becomes a new line.
            if (bOrderExists && xmlItemCode != null)
            {
                bLineFound = oSO.GetLine(sSalesOrderNo, sItemCode);
                // With DoNotAddItemsOnUpdate set, an item the order lacks adds a warning and the
                // whole line is skipped.
                if (!bLineFound && _bDoNotAddItemsOnUpdate)
                {
                    oSO.AddWarning(string.Format(MSG_ITEM_NOT_IN_SO, sItemCode, sSalesOrderNo));
                    return;
                }
            }
            if (!bLineFound)
            {
                oSO.AddLine();
                // If SetItemCode fails, nothing else of the line is set and WriteLine is not
                // called.
                if (!oSO.SetItemCode(xmlItemCode))
                    return;
            }

            // A Quantity element takes precedence over QuantityOrdered. Either one is written as
            // the QuantityOrdered field, with the prefix stripped by Substring(1).
            XmlNode xmlQuantity = xmlLine[BSP_FIELD_QUANTITY] ?? xmlLine[BSP_FIELD_QUANTITYORDERED];
            if (xmlQuantity != null)
            {
                double dQuantity;
                // A negative or unparseable quantity is a document error, which later stops the
                // order from being written.
                if (TryParseNumber(xmlQuantity.InnerText, out dQuantity) && dQuantity >= 0)
                    oSO.SetLineValue(BSP_FIELD_QUANTITYORDERED.Substring(1), dQuantity);
                else
                    oSO.AddError(string.Format(MSG_INVALID_NUMBER, BSP_FIELD_QUANTITYORDERED.Substring(1)), sItemCode, xmlQuantity.InnerText);
            }

            bool bDropShip = IsTrue(xmlLine[BSP_FIELD_DROP_SHIP]);
            if (bDropShip)
            {
                oSO.SetLineValue(BSP_FIELD_DROP_SHIP, "Y");
            }

            // Only UnitPrice and Price are held back. UnitCost goes through SetLineValue in
            // document order with the other fields.
            List<XmlNode> listPrices = new List<XmlNode>();
            foreach (XmlNode xmlField in xmlLine.ChildNodes)
            {
                string sName = xmlField.Name;
                // The item code, quantity and drop-ship flag are skipped here because they were
                // already set above.
                if (sName == BSP_FIELD_ITEM_CODE || xmlField == xmlQuantity || sName == BSP_FIELD_DROP_SHIP)
                    continue;
                if (sName == BSP_FIELD_UNIT_PRICE || sName == BSP_FIELD_PRICE)
                    listPrices.Add(xmlField);
                else
                    SetLineValue(oSO, xmlField, _listSalesOrderLineUDFs);
            }
            foreach (XmlNode xmlPrice in listPrices)
            {
                SetLineValue(oSO, xmlPrice, _listSalesOrderLineUDFs);
            }

            // WriteLine commits the current line before the next line is added or found.
            oSO.WriteLine();

            if (bDropShip)
            {
                // Missing vendors only warn, so the sales order is still written. A vendor shared
                // by several lines is listed once and gets one purchase order.
                string sVendor = GetVendorPerItem(sItemCode);
                if (string.IsNullOrEmpty(sVendor))
                    oSO.AddWarning(string.Format(MSG_NO_DROPSHIP_VENDOR, sItemCode));
                else if (!_DropShipVendors.Contains(sVendor))
                    _DropShipVendors.Add(sVendor);
            }
        }
        #endregion

        #region Purchase Order via Web Service
        /// <summary>
        /// The sales order goes through the Sage 100 web service (IMasService) instead of the
        /// business objects: the number from the next-number setting or the service, then one
        /// CreateSalesOrder call with the header and lines. A fault of the service is the
        /// transaction's error.
        /// </summary>
        private void CreateSalesOrderViaWebService(XmlElement xmlTransaction, string sTransactionType, string sAccountID)
        {
            LogTrace("CreateSalesOrderViaWebService() start");
            XmlElement xmlHeader = xmlTransaction[XML_NODE_HEADER];
            if (xmlHeader == null)
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_HEADER_REQUIRED);
                return;
            }
            _sTransactionEntity = sAccountID;

            string sDivisionNo, sCustomerNo;
            GetHeaderCustomer(xmlHeader, out sDivisionNo, out sCustomerNo);
            // The service path only creates orders, so the customer and duplicate-PO checks always
            // apply.
            if (string.IsNullOrEmpty(sCustomerNo))
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, MSG_CUSTOMER_REQUIRED);
                return;
            }
            string sPONo = xmlHeader[BSP_FIELD_CUSTOMER_PO_NO] == null ? string.Empty : xmlHeader[BSP_FIELD_CUSTOMER_PO_NO].InnerText.Trim();
            if (CheckDuplicatePONo(Mas90200DocumentType.SalesOrder, sPONo, sCustomerNo))
            {
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(ERROR_DUP_PO_DUP_CUST, sPONo, sDivisionNo + "-" + sCustomerNo, "Customer"));
                return;
            }

            SalesOrder oSalesOrder = new SalesOrder();
            oSalesOrder.ARDivisionNo = sDivisionNo;
            oSalesOrder.CustomerNo = sCustomerNo;
            oSalesOrder.CustomerPONo = sPONo;
            foreach (XmlNode xmlField in xmlHeader.ChildNodes)
            {
                if (!IsFieldNode(xmlField)) continue;
                string sValue = xmlField.InnerText;
                // Matching on the name without its prefix means "dOrderDate" and "sOrderDate" are
                // treated alike. Header fields not listed here are ignored.
                switch (xmlField.Name.Substring(1))
                {
                    case "OrderDate":
                        DateTime dtOrder;
                        // The date is tried first with DateTime.TryParse and then as yyyyMMdd. If
                        // neither succeeds, OrderDate is left unset and no error is raised.
                        if (DateTime.TryParse(sValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtOrder)
                            || DateTime.TryParseExact(sValue, MAS_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtOrder))
                            oSalesOrder.OrderDate = dtOrder;
                        break;
                    case "ShipToCode": oSalesOrder.ShipToCode = sValue; break;
                    case "ShipToName": oSalesOrder.ShipToName = sValue; break;
                    case "ShipToAddress1": oSalesOrder.ShipToAddress1 = sValue; break;
                    case "ShipToAddress2": oSalesOrder.ShipToAddress2 = sValue; break;
                    case "ShipToAddress3": oSalesOrder.ShipToAddress3 = sValue; break;
                    case "ShipToCity": oSalesOrder.ShipToCity = sValue; break;
                    case "ShipToState": oSalesOrder.ShipToState = sValue; break;
                    case "ShipToZipCode": oSalesOrder.ShipToZipCode = sValue; break;
                    case "ShipToCountryCode": oSalesOrder.ShipToCountryCode = sValue; break;
                    case "Comment": oSalesOrder.Comment = sValue; break;
                }
            }

            // The EDI price goes with the line unless the setting keeps Sage 100's own price.
            bool bSendPrice = _oConfigSettings.GetValue("PRICEVERIFICATION", PRICE_VER_MAS_PRICE) != PRICE_VER_MAS_PRICE;
            List<SalesOrderLine> listLines = new List<SalesOrderLine>();
            foreach (XmlElement xmlLine in xmlTransaction.SelectNodes(XML_NODE_LINES))
            {
                // A line without an item code stops the whole order before the service is called.
                // No number has been taken yet, so nothing is handed back.
                if (xmlLine[BSP_FIELD_ITEM_CODE] == null)
                {
                    AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, "Item Code required.");
                    return;
                }
                SalesOrderLine oLine = new SalesOrderLine();
                oLine.ItemCode = xmlLine[BSP_FIELD_ITEM_CODE].InnerText;
                double dValue;
                XmlNode xmlQuantity = xmlLine[BSP_FIELD_QUANTITY] ?? xmlLine[BSP_FIELD_QUANTITYORDERED];
                if (xmlQuantity != null)
                {
                    // A negative or unparseable quantity likewise stops the order with one error
                    // and no service call.
                    if (!TryParseNumber(xmlQuantity.InnerText, out dValue) || dValue < 0)
                    {
                        AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(MSG_INVALID_NUMBER, BSP_FIELD_QUANTITYORDERED.Substring(1)));
                        return;
                    }
                    oLine.QuantityOrdered = dValue;
                }
                // An unparseable price is silently left off the line rather than reported.
                if (bSendPrice && xmlLine[BSP_FIELD_UNIT_PRICE] != null && TryParseNumber(xmlLine[BSP_FIELD_UNIT_PRICE].InnerText, out dValue))
                {
                    oLine.UnitPrice = dValue;
                }
                if (xmlLine[BSP_FIELD_COMMENT_TEXT] != null)
                {
                    oLine.CommentText = xmlLine[BSP_FIELD_COMMENT_TEXT].InnerText;
                }
                listLines.Add(oLine);
            }
            oSalesOrder.Lines = listLines.ToArray();

            // The logon object is kept between calls, but the user name and password are set again
            // each time from the current settings.
            if (_eWS_Logon == null)
            {
                _eWS_Logon = new Logon();
            }
            _eWS_Logon.Username = _sMasUserLogon;
            _eWS_Logon.Password = _sMasPassword;

            MasWsChannel oChannel = new MasWsChannel(_eWS_Logon, _sMasCompanyCode, _sServerName);
            string sSalesOrderNo = string.Empty;
            try
            {
                // The number comes from the next-number setting through the channel. Any fault
                // after this hands it back below.
                sSalesOrderNo = GetNextDocNum(NEXT_SALES_ORDER_NO, false, null, oChannel);
                oSalesOrder.SalesOrderNo = sSalesOrderNo;
                LogTrace(string.Format("CreateSalesOrderViaWebService() SalesOrderNo {0} via {1}", sSalesOrderNo, oChannel.Address));
                oChannel.CreateSalesOrder(oSalesOrder);
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION, string.Format(MSG_CREATE_SO_SUCCESS, sSalesOrderNo));
            }
            catch (FaultException ex)
            {
                LogTrace("CreateSalesOrderViaWebService() fault: " + ex.Message);
                // When the fault happens before a number is obtained, sSalesOrderNo is empty and
                // FormatDocMessage leaves out the "#number".
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, FormatDocMessage(sSalesOrderNo, DOCUMENTTYPE_SALESORDER_DISPLAY, ex.Message));
                DecrementNextDocNum(NEXT_SALES_ORDER_NO);
            }
            catch (CommunicationException ex)
            {
                LogException(ex);
                AddExportStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(MSG_WEB_SERVICE_ERROR, oChannel.Address, ex.Message));
                DecrementNextDocNum(NEXT_SALES_ORDER_NO);
            }
            finally
            {
                // The channel is disposed on every path, including exceptions that are not caught
                // here.
                oChannel.Dispose();
            }
            LogTrace("CreateSalesOrderViaWebService() end");
        }
        #endregion
    }
}
