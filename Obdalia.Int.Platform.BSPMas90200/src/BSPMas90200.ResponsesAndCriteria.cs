/*
 * Builds the XML pieces of the plugin's list responses: collected statuses, generic row data, the
 * transaction list and the inventory catalog. Request filter fields set elsewhere in the class are
 * turned into SQL condition fragments, each appended with a leading AND onto a base query that
 * ends in "WHERE 1=1". Some filtering is not done in SQL: document number ranges, purchase order
 * acknowledgement checks, ASN shipment grouping and the whole inventory filter set are applied in
 * memory. Statuses gather in _ResponseStatusList until WriteResponseStatusXml writes and clears
 * them. ValidateInventoryReportFilters sets _bInventoryFiltersValid, so it has to run before
 * WriteInventoryReport in the same request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Pub.Utils;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Response writers, SQL criteria builders and the transaction list / inventory report
    /// writers used by the list entry points.
    /// </summary>
    public partial class BSPMas90200 : BSPBasePlugin
    {
        /// <summary>
        /// Numeric codes for the Code attribute of each Status, derived from the severity in
        /// AddResponseStatus: warning gives "1", error gives "2", and anything else gives "0".
        /// </summary>
        private const string STATUSCODE_OK = "0";
        private const string STATUSCODE_WARNING = "1";
        private const string STATUSCODE_ERROR = "2";
        private const string ACCOUNTID_ATTRIBUTE = "AccountID";
        private const string TRANSACTIONTYPE_ATTRIBUTE = "TransactionType";

        private const string XML_NODE_WAREHOUSE = "Warehouse";
        private const string XML_NODE_UNIT_OF_MEASURE = "UnitOfMeasure";
        private const string XML_NODE_ALIAS = "Alias";
        private const string ITEMSTATUS_ACTIVE = "ACTIVE";
        private const string ITEMSTATUS_INACTIVE = "INACTIVE";
        private const string ALL_WAREHOUSES = "ALL";
        private const string SHIPSTATUS_SHIPPED = "SHIPPED";
        private const string SHIPSTATUS_NOT_SHIPPED = "NOTSHIPPED";

        /// <summary>
        /// The keys are the acknowledgement status names with their spaces removed and are matched
        /// in any case, so "Back Ordered" becomes "BACKORDERED" and maps to the OrderStatus code
        /// "B".
        /// </summary>
        private static readonly Dictionary<string, string> PO_ACK_ORDER_STATUS = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "NEW", "N" }, { "OPEN", "O" }, { "BACKORDERED", "B" }, { "CHANGE", "C" }
        };

        /// <summary>
        /// Owner document of the Status nodes kept in _ResponseStatusList.
        /// </summary>
        private readonly XmlDocument _xmlStatusDoc = new XmlDocument();

        /// <summary>
        /// Set by ValidateInventoryReportFilters; WriteInventoryReport writes no items when a filter
        /// named something Sage 100 does not have.
        /// </summary>
        private bool _bInventoryFiltersValid = true;

        #region response writers

        /// <summary>
        /// Opens the root element; the status and data writers nest inside it, and
        /// WriteBspFrameworkResponseEnd must be called once to close it.
        /// </summary>
        private void WriteBspFrameworkResponseStart(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(FRAMEWORK_RESPONSE_NODE);
        }

        private void WriteBspFrameworkResponseEnd(XmlWriter xmlWriter)
        {
            // Closes the root opened by WriteBspFrameworkResponseStart.
            xmlWriter.WriteEndElement();
            // Flushing here pushes everything buffered by the writer to its output once the root
            // is closed.
            xmlWriter.Flush();
        }

        /// <summary>
        /// Adds one Status entry to the statuses written by WriteResponseStatusXml.
        /// sSeverity: XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION / _WARNING / _ERROR.
        /// </summary>
        private void AddResponseStatus(string sSeverity, string sMessage, string sAccountID = "", string sTransactionType = "")
        {
            // Status elements are created in _xmlStatusDoc rather than written straight away, so
            // they can be added at any point during a request and written later by
            // WriteResponseStatusXml.
            XmlElement xmlStatus = _xmlStatusDoc.CreateElement(RESPONSE_STATUS);
            // Any severity other than the warning and error constants, including information or an
            // unknown value, keeps code "0".
            string sCode = STATUSCODE_OK;
            if (sSeverity == XML_FRAMEWORK_STATUS_SEVERITY_WARNING) sCode = STATUSCODE_WARNING;
            else if (sSeverity == XML_FRAMEWORK_STATUS_SEVERITY_ERROR) sCode = STATUSCODE_ERROR;
            xmlStatus.SetAttribute(STATUSCODE_ATTRIBUTE, sCode);
            xmlStatus.SetAttribute(STATUSSEVERITY_ATTRIBUTE, sSeverity);
            // Null message, account or transaction type values become empty attributes, so every
            // Status carries all five attributes.
            xmlStatus.SetAttribute(STATUSMESSAGE_ATTRIBUTE, sMessage ?? string.Empty);
            xmlStatus.SetAttribute(ACCOUNTID_ATTRIBUTE, sAccountID ?? string.Empty);
            xmlStatus.SetAttribute(TRANSACTIONTYPE_ATTRIBUTE, sTransactionType ?? string.Empty);
            _ResponseStatusList.Add(xmlStatus);
        }

        /// <summary>
        /// Writes ResponseStatus with every collected status, or a single "Status OK" when there is
        /// none. The list is emptied afterwards, so statuses never carry over to the next call.
        /// </summary>
        private void WriteResponseStatusXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(RESPONSE_STATUS_NODE);
            // With no statuses collected, an information status carrying STATUS_OK is added, so
            // ResponseStatus always has at least one child.
            if (_ResponseStatusList.Count == 0)
            {
                AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_INFORMATION, STATUS_OK);
            }
            foreach (XmlNode xmlStatus in _ResponseStatusList)
            {
                xmlStatus.WriteTo(xmlWriter);
            }
            xmlWriter.WriteEndElement();
            // Clearing after writing means statuses added later in the same request start a new
            // list and are not written twice.
            _ResponseStatusList.Clear();
        }

        /// <summary>
        /// Writes ResponseData (Xml mode) with one sNodeName element per row of the SQL that getSql
        /// builds when it is called here.
        /// </summary>
        private void WriteResponseData(XmlWriter xmlWriter, Func<string> getSql, string sNodeName)
        {
            // The ResponseData element and its Xml mode attribute are written before getSql runs,
            // so the SQL is built only at this point, using whatever filter fields are set by
            // then.
            xmlWriter.WriteStartElement(RESPONSE_DATA_NODE);
            xmlWriter.WriteAttributeString(RESPONSE_DATA_MODE_ATTRIBUTE, RESPONSE_DATA_MODE_XML);
            WriteResponseData(xmlWriter, getSql(), sNodeName);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one sNodeName element per row of the SQL, one child per column; no wrapper.
        /// </summary>
        private void WriteResponseData(XmlWriter xmlWriter, string sSql, string sNodeName)
        {
            // The whole result is loaded into a DataTable before any element is written.
            DataTable dtRows = _oSY_Session.RunSql(sSql);
            WriteDataRows(xmlWriter, dtRows, sNodeName);
        }

        private void WriteDataRows(XmlWriter xmlWriter, DataTable dtRows, string sNodeName)
        {
            // Rows and columns are written in the order the DataTable returns them; an empty
            // result writes nothing.
            foreach (DataRow row in dtRows.Rows)
            {
                xmlWriter.WriteStartElement(sNodeName);
                foreach (DataColumn column in dtRows.Columns)
                {
                    WriteDataColumn(xmlWriter, row, column);
                }
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// One element named as the column: dates in the sortable format (2024-01-31T00:00:00),
        /// numbers in the invariant culture, DBNull as empty text.
        /// </summary>
        private void WriteDataColumn(XmlWriter xmlWriter, DataRow row, DataColumn column)
        {
            xmlWriter.WriteElementString(column.ColumnName, FormatValue(row[column]));
        }

        /// <summary>
        /// Turns a cell or property value into element text; used for every value this class
        /// writes, so all output shares one format.
        /// </summary>
        private static string FormatValue(object oValue)
        {
            // Both a C# null and a database null give "", so missing values are written as empty
            // elements rather than being left out.
            if (oValue == null || oValue == DBNull.Value)
                return string.Empty;
            if (oValue is DateTime)
                return ((DateTime)oValue).ToString("s", CultureInfo.InvariantCulture);
            // Trailing spaces are trimmed, so a padded column value such as "ABC   " is written as
            // "ABC"; the code sets and lookups below depend on this trimmed form when they compare
            // codes.
            return Convert.ToString(oValue, CultureInfo.InvariantCulture).TrimEnd();
        }

        private string DataRowToXmlString(DataRow row, string sNodeName)
        {
            return TcXml.DataRowToXml(row, sNodeName);
        }

        #endregion response writers

        #region SQL criteria

        /// <summary>
        /// Returns the clause (no WHERE/AND) for a match criteria: None gives "", StartsWith,
        /// Contains and EndsWith a LIKE, Range field &gt;= from AND field &lt;= to (an empty end is
        /// left open). Values are quoted by doubling single quotes, as the given SQL does.
        /// </summary>
        private string GetCriteriaSql(string sCriteria, string sField, string sValue, string sRangeFrom, string sRangeTo)
        {
            // A null or empty criteria adds no filter, whatever the value and range fields hold.
            if (string.IsNullOrEmpty(sCriteria))
                return string.Empty;

            // Spaces are removed and the text is upper-cased before the switch, so spelling
            // variants with different spacing or case select the same MATCHCRITERIA constant.
            string sCrit = sCriteria.Replace(" ", string.Empty).ToUpperInvariant();
            switch (sCrit)
            {
                case MATCHCRITERIA_STARTSWITH:
                    // An empty match value returns "", so a StartsWith with nothing to match adds
                    // no filter instead of a LIKE 'x%' that would match everything.
                    return string.IsNullOrEmpty(sValue) ? string.Empty : string.Format("{0} LIKE '{1}%'", sField, EscapeSqlValue(sValue));
                case MATCHCRITERIA_CONTAINS:
                    return string.IsNullOrEmpty(sValue) ? string.Empty : string.Format("{0} LIKE '%{1}%'", sField, EscapeSqlValue(sValue));
                case MATCHCRITERIA_ENDSWITH:
                    return string.IsNullOrEmpty(sValue) ? string.Empty : string.Format("{0} LIKE '%{1}'", sField, EscapeSqlValue(sValue));
                case MATCHCRITERIA_RANGE:
                    // Each end of the range is added only when given: from "A" alone on field
                    // CustomerNo gives "(CustomerNo >= 'A')", and both ends give "(CustomerNo >=
                    // 'A' AND CustomerNo <= 'M')".
                    List<string> listRange = new List<string>();
                    if (!string.IsNullOrEmpty(sRangeFrom))
                        listRange.Add(string.Format("{0} >= '{1}'", sField, EscapeSqlValue(sRangeFrom)));
                    if (!string.IsNullOrEmpty(sRangeTo))
                        listRange.Add(string.Format("{0} <= '{1}'", sField, EscapeSqlValue(sRangeTo)));
                    // The parentheses keep the two range conditions together when the clause is
                    // joined to others with AND.
                    return listRange.Count == 0 ? string.Empty : "(" + string.Join(" AND ", listRange) + ")";
                default:
                    // MATCHCRITERIA_NONE and anything unknown add no filter.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps a product type display name to the CI_Item.ProductType code; an unknown name is
        /// returned as given (quoted), so it matches nothing rather than everything.
        /// </summary>
        private string ConvertToSqlProductType(string sProductType)
        {
            // The name is trimmed and upper-cased before the switch, so " kit " is looked up the
            // same as "KIT".
            switch ((sProductType ?? string.Empty).Trim().ToUpperInvariant())
            {
                case ITEMTYPE_FINISHED_GOOD_DISPLAY:
                    return ITEMTYPE_FINISHED_GOOD_VALUE;
                case ITEMTYPE_RAW_MATERIAL_DISPLAY:
                    return ITEMTYPE_RAW_MATERIAL_VALUE;
                case ITEMTYPE_KIT_DISPLAY:
                    return ITEMTYPE_KIT_VALUE;
                case ITEMTYPE_DISCONTINUED_DISPLAY:
                    return ITEMTYPE_DISCONTINUED_VALUE;
                default:
                    return EscapeSqlValue(sProductType ?? string.Empty);
            }
        }

        /// <summary>
        /// Request dates must match one of these patterns exactly under the invariant culture;
        /// anything else, such as a day-first date with dots, fails to parse.
        /// </summary>
        private static readonly string[] DATE_FORMATS =
        {
            "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyyMMdd", "MM/dd/yyyy", "M/d/yyyy"
        };

        private static bool TryParseRequestDate(string sDate, out DateTime dtDate)
        {
            // The caller has already rejected null and blank input; Trim would throw on null.
            return DateTime.TryParseExact(sDate.Trim(), DATE_FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtDate);
        }

        private static string CompareDates(DateTime dtStart, DateTime dtEnd)
        {
            // Only the date parts are compared, so two values on the same day but with different
            // times count as equal.
            int iCompare = DateTime.Compare(dtStart.Date, dtEnd.Date);
            if (iCompare == 0) return TC_CONST_DATES_ARE_EQUAL;
            return iCompare < 0 ? TC_CONST_DATES_ARE_CHRONOLOGICAL : TC_CONST_DATES_ARE_NOT_CHRONOLOGICAL;
        }

        private static string SqlDateLiteral(DateTime dtDate)
        {
            // Produces an ODBC date escape such as {d 'yyyy-MM-dd'}, which keeps the SQL
            // independent of the server's date format settings.
            return "{d '" + dtDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'}";
        }

        /// <summary>
        /// Adds the DocumentDate.StartDate / EndDate filter. Either end may be empty; a date that
        /// does not parse, or a start after the end, throws.
        /// </summary>
        private void AddDocumentDateRangeCriteria(ref string sSql, string sOperator, string sField)
        {
            // Whitespace-only dates count as absent, so a request with both dates blank adds no
            // date filter.
            bool bStart = !string.IsNullOrWhiteSpace(_sDocumentStartDate);
            bool bEnd = !string.IsNullOrWhiteSpace(_sDocumentEndDate);
            if (!bStart && !bEnd)
                return;

            // These defaults are never used in the SQL; each value is only read when its own flag
            // is true.
            DateTime dtStart = DateTime.MinValue;
            DateTime dtEnd = DateTime.MaxValue;
            // One bad date fails the whole request, and the message shows both raw values
            // whichever one failed.
            if ((bStart && !TryParseRequestDate(_sDocumentStartDate, out dtStart)) ||
                (bEnd && !TryParseRequestDate(_sDocumentEndDate, out dtEnd)))
            {
                throw new Exception(string.Format(MSG_ERROR_INVALID_DATE_FORMAT, _sDocumentStartDate, _sDocumentEndDate));
            }

            string sClause;
            // When both ends are given, CompareDates decides the clause: the same day gives one
            // equality test, start before end gives an inclusive range, and a start after the end
            // throws.
            if (bStart && bEnd)
            {
                switch (CompareDates(dtStart, dtEnd))
                {
                    case TC_CONST_DATES_ARE_EQUAL:
                        sClause = string.Format("{0} = {1}", sField, SqlDateLiteral(dtStart));
                        break;
                    case TC_CONST_DATES_ARE_CHRONOLOGICAL:
                        // Both ends are inclusive, so a range from the 1st to the 3rd of a month
                        // keeps documents dated the 1st, 2nd and 3rd.
                        sClause = string.Format("{0} >= {1} AND {0} <= {2}", sField, SqlDateLiteral(dtStart), SqlDateLiteral(dtEnd));
                        break;
                    default:
                        throw new Exception(string.Format(MSG_ERROR_INVALID_DATE_RANGE, _sDocumentStartDate, _sDocumentEndDate));
                }
            }
            else if (bStart)
            {
                sClause = string.Format("{0} >= {1}", sField, SqlDateLiteral(dtStart));
            }
            else
            {
                sClause = string.Format("{0} <= {1}", sField, SqlDateLiteral(dtEnd));
            }

            // An empty clause is not possible here, because every path that reaches this call has
            // built one.
            AppendCriteria(ref sSql, sOperator, sClause);
        }

        /// <summary>
        /// Adds the DocumentNumber filter. A Range is not put in the SQL: the rows are filtered
        /// afterwards by DocumentNumberWithinRangeComparer, which compares prefix and number
        /// (so "100".."200" finds "0000150").
        /// </summary>
        private void AddDocumentNumberRangeCriteria(ref string sSql, string sOperator, string sField)
        {
            // With a Range and at least one number, SQL cannot compare the numbers correctly; the
            // rows are fetched unfiltered and checked by number in
            // WriteTransactionListResponseData.
            if (IsDocumentNumberRange())
                return;
            AppendCriteria(ref sSql, sOperator, GetCriteriaSql(_sDocumentCriteria, sField, _sDocumentValue, _sDocumentStartNumber, _sDocumentEndNumber));
        }

        private bool IsDocumentNumberRange()
        {
            // A Range with both numbers empty returns false here; GetCriteriaSql then returns ""
            // for it, so no number filter is applied at all.
            return string.Equals((_sDocumentCriteria ?? string.Empty).Replace(" ", string.Empty), MATCHCRITERIA_RANGE, StringComparison.OrdinalIgnoreCase) &&
                (!string.IsNullOrEmpty(_sDocumentStartNumber) || !string.IsNullOrEmpty(_sDocumentEndNumber));
        }

        private void AddCustomerNameCriteria(ref string sSql, string sOperator, string sField)
        {
            AppendCriteria(ref sSql, sOperator, GetCriteriaSql(_sMatchNameCriteria, sField, _sMatchNameValue, _sMatchNameRangeFrom, _sMatchNameRangeTo));
        }

        private void AddDivisionNoCriteria(ref string sSql, string sOperator, string sField)
        {
            AppendCriteria(ref sSql, sOperator, GetCriteriaSql(_sMatchDivNoCriteria, sField, _sMatchDivNoValue, _sMatchDivNoRangeFrom, _sMatchDivNoRangeTo));
        }

        private void AddBatchNoCriteria(ref string sSql, string sOperator, string sField)
        {
            AppendCriteria(ref sSql, sOperator, GetCriteriaSql(_sMatchBatchNoCriteria, sField, _sMatchBatchNoValue, _sMatchBatchNoRangeFrom, _sMatchBatchNoRangeTo));
        }

        /// <summary>
        /// The operator goes before the clause, which is why the base queries end in "WHERE 1=1":
        /// every filter can be appended as " AND ..." without tracking whether it is the first.
        /// </summary>
        private static void AppendCriteria(ref string sSql, string sOperator, string sClause)
        {
            // Empty clauses are skipped, so a missing filter leaves the SQL unchanged.
            if (!string.IsNullOrEmpty(sClause))
                sSql += " " + sOperator + " " + sClause;
        }

        /// <summary>
        /// Leaves out the documents of sTable (purchase orders unless named) whose
        /// UDF_TC_EDI_DISABLE is 'Y', when that UDF exists.
        /// </summary>
        private void Add_UDF_TC_EDI_DISABLE(ref string sSql, string sTable = "PO_PurchaseOrderHeader")
        {
            // A one-row query is used to read the table's columns; the condition is added only
            // when that column exists, so the same SQL also works on a database without it.
            if (_oSY_Session.RunSql("SELECT TOP 1 * FROM " + sTable).Columns.Contains("UDF_TC_EDI_DISABLE"))
                sSql += " AND (UDF_TC_EDI_DISABLE IS NULL OR UDF_TC_EDI_DISABLE <> 'Y')";
        }

        /// <summary>
        /// ShipStatus of the ASN list: Shipped keeps the shipments that have a tracking number
        /// (SO_InvoiceTracking), Not Shipped those that have none; any other value adds no filter.
        /// </summary>
        private void AddShipStatusCriteria(ref string sSql)
        {
            // A shipment counts as shipped when its InvoiceNo has at least one tracking row whose
            // TrackingID is not empty.
            const string SQL_TRACKED_SHIPMENTS = "SELECT InvoiceNo FROM SO_InvoiceTracking WHERE TrackingID <> ''";
            // _sShipStatus is compared exactly, with no change of case or spacing, so only the
            // constant spellings add a filter.
            if (_sShipStatus == SHIPSTATUS_SHIPPED)
                sSql += " AND InvoiceNo IN (" + SQL_TRACKED_SHIPMENTS + ")";
            else if (_sShipStatus == SHIPSTATUS_NOT_SHIPPED)
                sSql += " AND InvoiceNo NOT IN (" + SQL_TRACKED_SHIPMENTS + ")";
        }

        /// <summary>
        /// POAckStatus of the acknowledgement list, named as the purchase order statuses of
        /// DocumentStatus (New, Open, Back Ordered, Change); any other value adds no filter.
        /// </summary>
        private void AddPOAckStatusCriteria(ref string sSql)
        {
            string sOrderStatus;
            // Spaces are removed before the lookup, and the dictionary ignores case; a null or
            // unknown status adds no condition.
            if (PO_ACK_ORDER_STATUS.TryGetValue((_sPOAckStatus ?? string.Empty).Replace(" ", string.Empty), out sOrderStatus))
                sSql += " AND OrderStatus = '" + sOrderStatus + "'";
        }

        /// <summary>
        /// Sales orders (keys SO-), with bBackOrders only the back orders (OrderType B).
        /// ImportEDIPOsOnly keeps the orders that came in through EDI: those that carry the
        /// customer's PO number, which the export writes on every order it creates.
        /// </summary>
        private string GetTransactionListSalesOrderSql(bool bBackOrders)
        {
            // TransactionAmount is taxable + non-taxable + sales tax + freight - discount, so 100
            // + 50 + 8 + 10 - 5 gives 163. CustomerName joins division and customer, for example
            // "01-ABC".
            string strSql =
                "SELECT OrderType AS 'TransactionType', 'SO-' + SalesOrderNo AS 'TransactionKey', SalesOrderNo AS 'TransactionID', " +
                "OrderDate AS 'TransactionDate', ((TaxableAmt + NonTaxableAmt + SalesTaxAmt + FreightAmt) - DiscountAmt) AS 'TransactionAmount', " +
                "ARDivisionNo + '-' + CustomerNo AS 'CustomerName' " +
                "FROM SO_SalesOrderHeader WHERE 1=1";

            // The filters are appended in a fixed order after "WHERE 1=1"; each adds nothing when
            // its request fields are empty.
            AddDocumentDateRangeCriteria(ref strSql, "AND", "OrderDate");
            AddDocumentNumberRangeCriteria(ref strSql, "AND", "SalesOrderNo");
            AddCustomerNameCriteria(ref strSql, "AND", "CustomerNo");
            AddDivisionNoCriteria(ref strSql, "AND", "ARDivisionNo");
            // Passing the sales order table makes the EDI-disable check look for the column on
            // that table instead of the purchase order default.
            Add_UDF_TC_EDI_DISABLE(ref strSql, "SO_SalesOrderHeader");

            if (bBackOrders) strSql += " AND OrderType = 'B'";
            bool bEDIPOsOnly;
            // bool.TryParse accepts only "true" or "false" in any case, so values such as "Y" or
            // "1" leave the filter off.
            if (bool.TryParse(_sImportEDIPOsOnly, out bEDIPOsOnly) && bEDIPOsOnly) strSql += " AND CustomerPONo <> ''";

            LogTrace(string.Format(XML_SQL_STRING, strSql));
            return strSql;
        }

        #endregion SQL criteria

        #region transaction keys

        /// <summary>
        /// "IN-0001234" gives "IN"; a key without '-' gives "".
        /// </summary>
        private string GetDocumentTypeSegment(string sTransactionKey)
        {
            // The type is the text before the first dash, so "ASN-0001234~000001" gives "ASN".
            string sKey = (sTransactionKey ?? string.Empty).Trim();
            int iDash = sKey.IndexOf('-');
            return iDash < 0 ? string.Empty : sKey.Substring(0, iDash).ToUpperInvariant();
        }

        /// <summary>
        /// "IN-0001234" gives "0001234"; a "~HeaderSeqNo" suffix is kept for the import to split.
        /// </summary>
        private string GetDocumentNumberSegment(string sTransactionKey)
        {
            string sKey = (sTransactionKey ?? string.Empty).Trim();
            int iDash = sKey.IndexOf('-');
            // Only the first dash splits the key; a key with no dash returns the whole trimmed key
            // as the number.
            return iDash < 0 ? sKey : sKey.Substring(iDash + 1);
        }

        #endregion transaction keys

        #region transaction list

        /// <summary>
        /// Writes ResponseData/DocumentElement with one Transaction per document of _sDocumentType
        /// (RemoveDocumentElement turns DocumentElement into Transactions). ALL lists each document
        /// once: invoices, posted invoices, purchase orders and sales orders; the other views of
        /// the same rows (back orders, POAINV-, ASN-, POA-) are listed when asked for by their type.
        /// </summary>
        private void WriteTransactionListResponseData(XmlWriter xmlWriter)
        {
            List<string> listSql = new List<string>();
            // An empty document type is treated as ALL.
            string sDocumentType = string.IsNullOrEmpty(_sDocumentType) ? DOCUMENTTYPE_ALL : _sDocumentType;
            bool bAll = sDocumentType == DOCUMENTTYPE_ALL;

            if (bAll || sDocumentType == DOCUMENTTYPE_INVOICE)
                listSql.Add(GetTransactionListInvoiceSql(DOCUMENTTYPE_INVOICE));
            if (bAll || sDocumentType == DOCUMENTTYPE_POSTED_INVOICE)
                listSql.Add(GetTransactionListInvoiceSql(DOCUMENTTYPE_POSTED_INVOICE));
            if (sDocumentType == DOCUMENTTYPE_PURCHASEORDER_ACKNOWLEDGMENT_INV)
                listSql.Add(GetTransactionListInvoiceSql(DOCUMENTTYPE_PURCHASEORDER_ACKNOWLEDGMENT_INV));
            if (bAll || sDocumentType == DOCUMENTTYPE_PURCHASEORDER)
                listSql.Add(GetTransactionListPurchaseOrderSql());
            if (bAll || sDocumentType == DOCUMENTTYPE_SALESORDER)
                listSql.Add(GetTransactionListSalesOrderSql(false));
            if (sDocumentType == DOCUMENTTYPE_BACKORDER)
                listSql.Add(GetTransactionListSalesOrderSql(true));
            if (sDocumentType == DOCUMENTTYPE_ASN)
                listSql.Add(GetTransactionListInvoiceSql(DOCUMENTTYPE_ASN));
            if (sDocumentType == DOCUMENTTYPE_PURCHASEORDER_ACKNOWLEDGEMENT)
                listSql.Add(GetTransactionListPurchaseOrderSql(TXNKEY_PREFIX_POA));

            if (listSql.Count == 0)
                LogTrace(string.Format("GetTransactionList() no transaction list for document type {0}", sDocumentType));

            // The number range checker is created only when IsDocumentNumberRange holds, which is
            // also the case where AddDocumentNumberRangeCriteria left the number filter out of the
            // SQL.
            DocumentNumberWithinRangeComparer oRange = IsDocumentNumberRange() ? new DocumentNumberWithinRangeComparer(_sDocumentStartNumber, _sDocumentEndNumber) : null;

            xmlWriter.WriteStartElement(RESPONSE_DATA_NODE);
            xmlWriter.WriteAttributeString(RESPONSE_DATA_MODE_ATTRIBUTE, RESPONSE_DATA_MODE_XML);
            xmlWriter.WriteStartElement(XML_ITEM_IMPORT);
            foreach (string sSql in listSql)
            {
                DataTable dtTransactions = _oSY_Session.RunSql(sSql);
                // The rows are copied into a list first, so removing a row from the table does not
                // disturb the loop. The acknowledgement check runs only for the purchase order
                // acknowledgement type.
                foreach (DataRow row in dtTransactions.AsEnumerable().ToList())
                {
                    string sTransactionID = FormatValue(row[XML_TRANSACTION_ID]);
                    if ((oRange != null && !oRange.IncludeInResults(sTransactionID)) ||
                        (sDocumentType == DOCUMENTTYPE_PURCHASEORDER_ACKNOWLEDGEMENT && !IsPOAckAllowed(sTransactionID)))
                        dtTransactions.Rows.Remove(row);
                }

                // ASN rows go through the shipment grouping instead of being written one by one.
                if (sDocumentType == DOCUMENTTYPE_ASN)
                {
                    WriteAsnTransactions(xmlWriter, dtTransactions);
                    continue;
                }
                foreach (DataRow row in dtTransactions.Rows)
                {
                    WriteTransactionRow(xmlWriter, row);
                }
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        private void WriteTransactionRow(XmlWriter xmlWriter, DataRow row)
        {
            xmlWriter.WriteStartElement(XML_TRANSACTION);
            WriteRowColumns(xmlWriter, row);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The shipments of the ASN list, kept to the ShipDate, ShipVia and ShipAddr filters as
        /// FilterPackAndShipRows applies them on import. Shipments that share an ASN by their
        /// consolidation (AsnGrouping, as WriteImportShipments groups them) are held in
        /// _xmlConsolidatedTransactions and listed once: the first shipment's transaction with
        /// the TransactionKey of each other shipment of that ASN added, so the whole ASN imports.
        /// </summary>
        private void WriteAsnTransactions(XmlWriter xmlWriter, DataTable dtTransactions)
        {
            // Each row with its key: "ASN-0001234~000001" gives number 0001234 and HeaderSeqNo 000001.
            var listShipments = dtTransactions.AsEnumerable().Select(row => new
            {
                Row = row,
                Key = GetImportKeys(new List<string> { GetDocumentNumberSegment(FormatValue(row[XML_TRANSACTION_KEY])) })[0]
            }).ToList();
            // With no rows left there is nothing to look up, so no header query is run.
            if (listShipments.Count == 0) return;
            // Shipment headers are read once for all keys; each shipment is then matched against
            // that one table.
            DataTable dtHeaders = ReadShipmentHeaders(listShipments.Select(s => s.Key).ToList());
            FilterPackAndShipRows(dtHeaders, "ShipDate");

            Dictionary<string, XmlNode> dicAsnByKey = new Dictionary<string, XmlNode>();
            foreach (var oShipment in listShipments)
            {
                DataRow row = oShipment.Row;
                string sTransactionKey = FormatValue(row[XML_TRANSACTION_KEY]);
                // A shipment with no matching header row is left out of the list.
                DataRow rowHeader = MatchKeyRows(dtHeaders, "InvoiceNo", oShipment.Key).FirstOrDefault();
                if (rowHeader == null) continue;

                // Shipments whose consolidation key is empty are written on their own at once;
                // shipments with a key are held back and written after the loop.
                string sAsnKey = ToAsnGrouping(rowHeader).ConsolidationKey;
                XmlNode xmlAsn;
                if (sAsnKey == string.Empty)
                {
                    WriteTransactionRow(xmlWriter, row);
                }
                else if (dicAsnByKey.TryGetValue(sAsnKey, out xmlAsn))
                {
                    // A later shipment of an ASN already seen adds only its TransactionKey, placed
                    // after the last TransactionKey of the first shipment's Transaction, so one
                    // Transaction lists every key of the ASN.
                    XmlElement xmlKey = xmlAsn.OwnerDocument.CreateElement(XML_TRANSACTION_KEY);
                    xmlKey.InnerText = sTransactionKey;
                    xmlAsn.InsertAfter(xmlKey, xmlAsn.SelectNodes(XML_TRANSACTION_KEY).Cast<XmlNode>().Last());
                }
                else
                {
                    // The first shipment of an ASN is written into its own XmlDocument so its node
                    // can still be changed; the navigator's writer adds its content to the
                    // document when the using block disposes it.
                    XmlDocument xmlDoc = new XmlDocument();
                    using (XmlWriter xmlNodeWriter = xmlDoc.CreateNavigator().AppendChild())
                    {
                        WriteTransactionRow(xmlNodeWriter, row);
                    }
                    dicAsnByKey.Add(sAsnKey, xmlDoc.DocumentElement);
                    _xmlConsolidatedTransactions.Add(xmlDoc.DocumentElement);
                }
            }
            // Grouped ASNs are written after every ungrouped shipment, each once, with all of its
            // keys.
            foreach (XmlNode xmlAsn in _xmlConsolidatedTransactions)
            {
                xmlAsn.WriteTo(xmlWriter);
            }
        }

        #endregion transaction list

        #region inventory report

        /// <summary>
        /// Splits a multi-value filter on comma, semicolon or bar; an empty or blank value gives an
        /// empty array, which callers treat as no filter.
        /// </summary>
        private static string[] ParseFilterList(string sValue)
        {
            if (string.IsNullOrWhiteSpace(sValue))
                return new string[0];
            // If any entry is the ALL name, in any case, the whole list is dropped, so "A,ALL"
            // filters nothing.
            string[] sValues = BSPUtils.ParseString(sValue, ",", ";", "|");
            // "ALL" in the list means no filter.
            if (sValues.Any(s => string.Equals(s, ITEMTYPE_ALL_DISPLAY, StringComparison.OrdinalIgnoreCase)))
                return new string[0];
            // Empty entries are dropped, so "A,,B" keeps only A and B.
            return sValues.Where(s => s.Length > 0).ToArray();
        }

        /// <summary>
        /// Adds an Error status for each requested warehouse (IM_Warehouse) or product line
        /// (IM_ProductLine) that Sage 100 does not have.
        /// </summary>
        private void ValidateInventoryReportFilters()
        {
            // The flag is reset first, so a failure in an earlier request does not block this one.
            _bInventoryFiltersValid = true;

            string[] sWarehouses = ParseFilterList(_sWarehouses);
            if (sWarehouses.Length > 0)
            {
                // The known codes are read only when a warehouse filter was given, and compared
                // without regard to case.
                HashSet<string> setWarehouses = ReadCodeSet("SELECT WarehouseCode FROM IM_Warehouse");
                // Each unknown entry adds its own error status, so a warehouse named twice is
                // reported twice; known entries add nothing.
                foreach (string sWarehouse in sWarehouses.Where(s => !setWarehouses.Contains(s)))
                {
                    AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(MSG_INVALID_WHS, sWarehouse));
                    _bInventoryFiltersValid = false;
                }
            }

            string[] sProductLines = ParseFilterList(_sProductLines);
            if (sProductLines.Length > 0)
            {
                HashSet<string> setProductLines = ReadCodeSet("SELECT ProductLine FROM IM_ProductLine");
                foreach (string sProductLine in sProductLines.Where(s => !setProductLines.Contains(s)))
                {
                    AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(MSG_INVALID_PL, sProductLine));
                    _bInventoryFiltersValid = false;
                }
            }
        }

        /// <summary>
        /// The first column of every row, trimmed, compared case-insensitively.
        /// </summary>
        private HashSet<string> ReadCodeSet(string sSql)
        {
            // Codes go through FormatValue, so padded database codes match request values that
            // have no trailing spaces.
            HashSet<string> setCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in _oSY_Session.RunSql(sSql).Rows)
                setCodes.Add(FormatValue(row[0]));
            return setCodes;
        }

        /// <summary>
        /// The CI_Item.ProductType codes picked by the ProductType parameter (display names, comma
        /// separated); null means every type.
        /// </summary>
        private HashSet<string> GetInventoryProductTypes()
        {
            // A blank parameter means no product type filter.
            if (string.IsNullOrWhiteSpace(_sProductTypes))
                return null;
            HashSet<string> setTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // This list is split directly, not through ParseFilterList, so the ALL check happens
            // in the switch below.
            foreach (string sType in BSPUtils.ParseString(_sProductTypes, ",", ";", "|"))
            {
                switch (sType.ToUpperInvariant())
                {
                    // ALL anywhere in the list returns null at once, dropping any types already
                    // added.
                    case ITEMTYPE_ALL_DISPLAY:
                        return null;
                    // The combined name adds the discontinued code and then falls into the
                    // all-product case, which adds finished good, raw material and kit.
                    case ITEMTYPE_ALL_PRODUCT_PLUS_DISCONTINUED_DISPLAY:
                        setTypes.Add(ITEMTYPE_DISCONTINUED_VALUE);
                        goto case ITEMTYPE_ALL_PRODUCT_DISPLAY;
                    case ITEMTYPE_ALL_PRODUCT_DISPLAY:
                        setTypes.Add(ITEMTYPE_FINISHED_GOOD_VALUE);
                        setTypes.Add(ITEMTYPE_RAW_MATERIAL_VALUE);
                        setTypes.Add(ITEMTYPE_KIT_VALUE);
                        break;
                    default:
                        setTypes.Add(ConvertToSqlProductType(sType));
                        break;
                }
            }
            return setTypes;
        }

        /// <summary>
        /// The CI_Item.ItemType codes picked by the InventoryType parameter (Regular, Special,
        /// Charge, Comment, Miscellaneous or the codes 1-5, comma separated); null means every type.
        /// </summary>
        private HashSet<string> GetInventoryItemTypes()
        {
            // ParseFilterList handles blank values, ALL and empty entries before the names are
            // mapped.
            string[] sTypes = ParseFilterList(_sInventoryType);
            if (sTypes.Length == 0)
                return null;
            // This set uses the default case-sensitive comparer; mapped values are digit codes,
            // and other entries are kept as typed.
            HashSet<string> setTypes = new HashSet<string>();
            foreach (string sType in sTypes)
            {
                switch (sType.ToUpperInvariant())
                {
                    case "REGULAR": setTypes.Add("1"); break;
                    case "SPECIAL": setTypes.Add("2"); break;
                    case "CHARGE": setTypes.Add("3"); break;
                    case "COMMENT": setTypes.Add("4"); break;
                    case "MISC":
                    case "MISCELLANEOUS": setTypes.Add("5"); break;
                    // An entry that is not a known name, such as "3", is kept as given, so the
                    // numeric codes can be used directly.
                    default: setTypes.Add(sType); break;
                }
            }
            return setTypes;
        }

        private static decimal GetDecimal(DataRow row, string sColumn)
        {
            // A missing column or a null value counts as 0, so a column absent from the table does
            // not stop the report.
            if (!row.Table.Columns.Contains(sColumn) || row.IsNull(sColumn))
                return 0M;
            return Convert.ToDecimal(row[sColumn], CultureInfo.InvariantCulture);
        }

        private static string GetString(DataRow row, string sColumn)
        {
            return row.Table.Columns.Contains(sColumn) ? FormatValue(row[sColumn]) : string.Empty;
        }

        private static DateTime? GetDate(DataRow row, string sColumn)
        {
            // Only a real DateTime value is returned; a missing column, a null or a value of
            // another type gives null.
            if (!row.Table.Columns.Contains(sColumn) || row.IsNull(sColumn) || !(row[sColumn] is DateTime))
                return null;
            return (DateTime)row[sColumn];
        }

        /// <summary>
        /// Writes one element per public property of a catalog struct, in declaration order.
        /// </summary>
        private static void WriteStructElements(XmlWriter xmlWriter, object oStruct)
        {
            // Each property value goes through FormatValue, so decimals use the invariant culture
            // and nulls become empty elements.
            foreach (var oProperty in oStruct.GetType().GetProperties())
            {
                xmlWriter.WriteElementString(oProperty.Name, FormatValue(oProperty.GetValue(oStruct, null)));
            }
        }

        /// <summary>
        /// Builds one warehouse entry from an IM_ItemWarehouse row; any missing quantity column is
        /// read as 0.
        /// </summary>
        private static CatalogWarehouseDetail ToWarehouseDetail(DataRow row, string sWarehouseDesc)
        {
            CatalogWarehouseDetail oDetail = new CatalogWarehouseDetail();
            oDetail.WarehouseCode = GetString(row, "WarehouseCode");
            oDetail.WarehouseDesc = sWarehouseDesc;
            oDetail.QuantityOnHand = GetDecimal(row, "QuantityOnHand");
            oDetail.QuantityOnPurchaseOrder = GetDecimal(row, "QuantityOnPurchaseOrder");
            oDetail.QuantityOnSalesOrder = GetDecimal(row, "QuantityOnSalesOrder");
            oDetail.QuantityOnBackOrder = GetDecimal(row, "QuantityOnBackOrder");
            oDetail.QuantityInShipping = GetDecimal(row, "QuantityInShipping");
            DateTime? dtCount = GetDate(row, "LastPhysicalCountDate");
            // The count date is stored as yyyy-MM-dd text, so comparing two of them as strings
            // orders them by date, which SumWarehouseDetails relies on.
            oDetail.LastPhysicalCountDate = dtCount.HasValue ? dtCount.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty;
            return CompleteWarehouseDetail(oDetail);
        }

        /// <summary>
        /// Committed = on sales order + on back order; Available = on hand - committed;
        /// OnHandLessShip = on hand - in shipping.
        /// </summary>
        private static CatalogWarehouseDetail CompleteWarehouseDetail(CatalogWarehouseDetail oDetail)
        {
            // With 100 on hand, 30 on sales order, 10 on back order and 5 in shipping, Committed
            // is 40, Available 60 and OnHandLessShip 95. Available goes negative when commitments
            // exceed stock.
            oDetail.Committed = oDetail.QuantityOnSalesOrder + oDetail.QuantityOnBackOrder;
            oDetail.Available = oDetail.QuantityOnHand - oDetail.Committed;
            oDetail.OnHandLessShip = oDetail.QuantityOnHand - oDetail.QuantityInShipping;
            return oDetail;
        }

        private static CatalogWarehouseDetail SumWarehouseDetails(IEnumerable<CatalogWarehouseDetail> details, string sWarehouseCode)
        {
            // The summed entry takes the given label as its code, such as "ALL" or the requested
            // warehouses joined by commas, and has no description.
            CatalogWarehouseDetail oSum = new CatalogWarehouseDetail();
            oSum.WarehouseCode = sWarehouseCode;
            oSum.WarehouseDesc = string.Empty;
            oSum.LastPhysicalCountDate = string.Empty;
            foreach (CatalogWarehouseDetail oDetail in details)
            {
                oSum.QuantityOnHand += oDetail.QuantityOnHand;
                oSum.QuantityOnPurchaseOrder += oDetail.QuantityOnPurchaseOrder;
                oSum.QuantityOnSalesOrder += oDetail.QuantityOnSalesOrder;
                oSum.QuantityOnBackOrder += oDetail.QuantityOnBackOrder;
                oSum.QuantityInShipping += oDetail.QuantityInShipping;
                // An ordinal comparison of yyyy-MM-dd text keeps the latest count date; the empty
                // start value sorts before any date, so the first real date replaces it.
                if (string.CompareOrdinal(oDetail.LastPhysicalCountDate, oSum.LastPhysicalCountDate) > 0)
                    oSum.LastPhysicalCountDate = oDetail.LastPhysicalCountDate;
            }
            return CompleteWarehouseDetail(oSum);
        }

        /// <summary>
        /// Writes ResponseData/Catalog with one Item per CI_Item that has stock rows in the chosen
        /// warehouses: the item details, its unit of measure, one Warehouse per IM_ItemWarehouse
        /// row (or one summed Warehouse with SumQuantitiesAcrossWarehouses) and its aliases.
        /// Filters: Warehouse, ProductType, ProductLine, ItemStatus (Active/Inactive),
        /// InventoryType (CI_Item.ItemType) and Interval (items changed in the last n days).
        /// </summary>
        private void WriteInventoryReport(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(RESPONSE_DATA_NODE);
            xmlWriter.WriteAttributeString(RESPONSE_DATA_MODE_ATTRIBUTE, RESPONSE_DATA_MODE_XML);
            xmlWriter.WriteStartElement(XML_CATALOG);

            // When validation failed, the Catalog element is still written but holds no items; the
            // errors go out through the status list.
            if (_bInventoryFiltersValid)
            {
                string[] sWarehouses = ParseFilterList(_sWarehouses);
                string[] sProductLines = ParseFilterList(_sProductLines);
                HashSet<string> setProductTypes = GetInventoryProductTypes();
                HashSet<string> setItemTypes = GetInventoryItemTypes();
                // Spaces are removed and the status upper-cased, so "Active" or "In Active" match
                // the constants. Any other value, including empty, filters nothing.
                string sItemStatus = (_sItemStatus ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
                // An interval of 7 keeps items changed on or after the date 7 days before today;
                // zero or a negative interval filters nothing.
                DateTime? dtChangedSince = _iInterval > 0 ? DateTime.Today.AddDays(-_iInterval) : (DateTime?)null;

                // Warehouse descriptions and items are loaded once into case-insensitive
                // dictionaries and then looked up for each stock group.
                Dictionary<string, string> dicWarehouseDesc = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow row in _oSY_Session.RunSql("SELECT WarehouseCode, WarehouseDesc FROM IM_Warehouse").Rows)
                    dicWarehouseDesc[FormatValue(row["WarehouseCode"])] = FormatValue(row["WarehouseDesc"]);

                DataTable dtItems = _oSY_Session.RunSql("SELECT * FROM CI_Item");
                Dictionary<string, DataRow> dicItems = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow row in dtItems.Rows)
                    dicItems[FormatValue(row["ItemCode"])] = row;

                // Stock rows grouped by item, in item code order, kept to the chosen warehouses.
                var stockByItem = _oSY_Session.RunSql("SELECT * FROM IM_ItemWarehouse").AsEnumerable()
                    .Where(row => sWarehouses.Length == 0 || sWarehouses.Contains(FormatValue(row["WarehouseCode"]), StringComparer.OrdinalIgnoreCase))
                    .GroupBy(row => FormatValue(row["ItemCode"]), StringComparer.OrdinalIgnoreCase)
                    .OrderBy(group => group.Key, StringComparer.Ordinal);

                // Aliases are read once for all items; looking up an item with no aliases gives an
                // empty sequence.
                ILookup<string, DataRow> aliasesByItem = ReadAliases();

                foreach (var stock in stockByItem)
                {
                    DataRow rowItem;
                    // Stock rows whose item code is not in CI_Item add a warning and are skipped.
                    // Items with no stock rows in the chosen warehouses are never listed.
                    if (!dicItems.TryGetValue(stock.Key, out rowItem))
                    {
                        AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_WARNING, string.Format(MSG_NO_ITEM_DETAILS, stock.Key));
                        continue;
                    }

                    CatalogItemDetail oItem = new CatalogItemDetail();
                    oItem.ItemCode = GetString(rowItem, "ItemCode");
                    oItem.ItemCodeDesc = GetString(rowItem, "ItemCodeDesc");
                    oItem.ProductLine = GetString(rowItem, "ProductLine");
                    oItem.ProductType = GetString(rowItem, "ProductType");
                    oItem.ShipWeight = GetString(rowItem, "ShipWeight");
                    oItem.Volume = GetString(rowItem, "Volume");
                    oItem.WarrantyCode = GetString(rowItem, "WarrantyCode");
                    oItem.SuggestedRetailPrice = GetString(rowItem, "SuggestedRetailPrice");
                    oItem.StandardUnitPrice = GetString(rowItem, "StandardUnitPrice");

                    // Product type is compared with the codes that GetInventoryProductTypes
                    // returns; product line is compared against the request list without regard to
                    // case.
                    if (setProductTypes != null && !setProductTypes.Contains(oItem.ProductType)) continue;
                    if (sProductLines.Length > 0 && !sProductLines.Contains(oItem.ProductLine, StringComparer.OrdinalIgnoreCase)) continue;
                    if (setItemTypes != null && !setItemTypes.Contains(GetString(rowItem, "ItemType"))) continue;
                    // Only "Y" marks an item as inactive; any other value, or a missing column,
                    // counts as active.
                    bool bInactive = GetString(rowItem, "InactiveItem") == "Y";
                    if (sItemStatus == ITEMSTATUS_ACTIVE && bInactive) continue;
                    if (sItemStatus == ITEMSTATUS_INACTIVE && !bInactive) continue;
                    if (dtChangedSince.HasValue)
                    {
                        // DateUpdated is used when present, otherwise DateCreated; an item with
                        // neither date is skipped whenever an interval is set.
                        DateTime? dtUpdated = GetDate(rowItem, "DateUpdated") ?? GetDate(rowItem, "DateCreated");
                        if (!dtUpdated.HasValue || dtUpdated.Value < dtChangedSince.Value) continue;
                    }

                    CatalogUnitofMeasure oUnit = new CatalogUnitofMeasure();
                    oUnit.StandardUnitOfMeasure = GetString(rowItem, "StandardUnitOfMeasure");
                    oUnit.SalesUnitOfMeasure = GetString(rowItem, "SalesUnitOfMeasure");
                    oUnit.PackQty = GetString(rowItem, "SalesUMConvFctr");

                    // Warehouse entries are sorted by code; a warehouse not found in IM_Warehouse
                    // gets an empty description.
                    List<CatalogWarehouseDetail> listWarehouses = stock
                        .Select(row => ToWarehouseDetail(row, dicWarehouseDesc.TryGetValue(FormatValue(row["WarehouseCode"]), out string sDesc) ? sDesc : string.Empty))
                        .OrderBy(detail => detail.WarehouseCode, StringComparer.Ordinal)
                        .ToList();
                    // When summing, the per-warehouse entries are replaced by one total whose code
                    // is ALL, or the requested warehouses joined with commas as the request gave
                    // them.
                    if (_bSumQtyXWhs)
                        listWarehouses = new List<CatalogWarehouseDetail> { SumWarehouseDetails(listWarehouses, sWarehouses.Length == 0 ? ALL_WAREHOUSES : string.Join(",", sWarehouses)) };

                    xmlWriter.WriteStartElement(XML_NODE_ITEM);
                    WriteStructElements(xmlWriter, oItem);
                    xmlWriter.WriteStartElement(XML_NODE_UNIT_OF_MEASURE);
                    WriteStructElements(xmlWriter, oUnit);
                    xmlWriter.WriteEndElement();
                    foreach (CatalogWarehouseDetail oWarehouse in listWarehouses)
                    {
                        xmlWriter.WriteStartElement(XML_NODE_WAREHOUSE);
                        WriteStructElements(xmlWriter, oWarehouse);
                        xmlWriter.WriteEndElement();
                    }
                    // Aliases are looked up by the item code trimmed by FormatValue, without
                    // regard to case.
                    foreach (DataRow rowAlias in aliasesByItem[oItem.ItemCode])
                    {
                        CatalogAliasDetail oAlias = new CatalogAliasDetail();
                        oAlias.AliasItemNo = GetString(rowAlias, "AliasItemNo");
                        oAlias.Type = GetString(rowAlias, "Type");
                        oAlias.AliasItemDesc = GetString(rowAlias, "AliasItemDesc");
                        string sCustomer = GetString(rowAlias, "CustomerNo");
                        string sVendor = GetString(rowAlias, "VendorNo");
                        // Customer aliases take precedence: ARDivisionNo "01" with CustomerNo
                        // "ABC" gives "01-ABC". Vendor aliases use APDivisionNo the same way, and
                        // an alias with neither gets an empty Number.
                        oAlias.Number = sCustomer.Length > 0 ? GetString(rowAlias, "ARDivisionNo") + "-" + sCustomer
                                      : sVendor.Length > 0 ? GetString(rowAlias, "APDivisionNo") + "-" + sVendor
                                      : string.Empty;
                        xmlWriter.WriteStartElement(XML_NODE_ALIAS);
                        WriteStructElements(xmlWriter, oAlias);
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                }
            }

            // These close Catalog and ResponseData, which are written whether or not any item
            // passed the filters.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// IM_AliasItem rows by item code.
        /// </summary>
        private ILookup<string, DataRow> ReadAliases()
        {
            // Alias rows are grouped by their trimmed item code, without regard to case, to match
            // the keys used for the items.
            return _oSY_Session.RunSql("SELECT * FROM IM_AliasItem").AsEnumerable()
                .ToLookup(row => FormatValue(row["ItemCode"]), StringComparer.OrdinalIgnoreCase);
        }

        #endregion inventory report
    }
}
