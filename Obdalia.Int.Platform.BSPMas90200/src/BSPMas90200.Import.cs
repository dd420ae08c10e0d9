/*
 * Builds the ResponseData XML for an import request by turning each type's requested transaction
 * keys into ImportKeys, querying the header rows with an IN clause and querying details, lots and
 * tracking with an OR clause over the header numbers found. Plain documents are written as one
 * Transaction per header row, in request order. Shipments take their own path: each invoice row is
 * checked for ASN type and consolidation, grouped into ASNs and written with packages, items and
 * lots in the layout of its ordering. In the pack-and-ship modes, headers are first filtered by
 * ship date, ship via and ship-to address, and keys removed by these filters are not reported as
 * missing. Shared helpers match rows by document number and HeaderSeqNo, sort lines, copy rows
 * into new tables and force numeric columns to decimal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// ImportTransactions: the whole documents asked for by TransactionKey.
    /// </summary>
    public partial class BSPMas90200 : BSPBasePlugin
    {
        /// <summary>
        /// Prefixes put in front of a requested key when it is written back as TransactionKey and
        /// in not-found messages; for example, key "0001234" of a posted invoice becomes
        /// "PI-0001234".
        /// </summary>
        private const string TXNKEY_PREFIX_INVOICE = "IN-";
        private const string TXNKEY_PREFIX_POSTED_INVOICE = "PI-";
        private const string TXNKEY_PREFIX_ASN = "ASN-";
        private const string TXNKEY_PREFIX_PURCHASE_ORDER = "PO-";
        private const string TXNKEY_PREFIX_SALES_ORDER = "SO-";
        private const string TXNKEY_PREFIX_POA = "POA-";
        private const string TXNKEY_PREFIX_POA_INVOICE = "POAINV-";

        /// <summary>
        /// AsnName and PackQuantity are element names written into the output, while UnusedQty and
        /// RemainingInLot are working columns added only to the per-shipment copies of lines and
        /// lots.
        /// </summary>
        private const string XML_NODE_ASN_NAME = "AsnName";
        private const string XML_NODE_PACK_QUANTITY = "PackQuantity";
        private const string COLUMN_UNUSED_QTY = "UnusedQty";
        private const string COLUMN_REMAINING_IN_LOT = "RemainingInLot";
        /// <summary>
        /// IsAsnItemLine compares this value with the raw text of ItemType to drop comment lines.
        /// </summary>
        private const string ITEMTYPE_COMMENT_LINE = "4";

        /// <summary>
        /// Format strings passed to AddResponseStatus; the consolidation message takes the order
        /// number as {0} and the consolidation code as {1}.
        /// </summary>
        private const string MSG_TRANSACTION_NOT_FOUND = "Transaction {0} was not found in Sage 100.";
        private const string MSG_POACK_NOT_ALLOWED = "Purchase Order {0} can not be acknowledged, it has already been received or invoiced.";
        private const string MSG_ASN_CONSOLIDATION_NOT_APPLICABLE = "ASN Consolidation '{1}' for Shipment {0} can not be applied, it needs a DC Code and one of the consolidations DC, DC+BOL, CUST+DC or CUST+DC+BOL.";

        /// <summary>
        /// ReadShipmentHeaders adds these as string columns when the query result lacks them and
        /// converts their DBNull values to "", so the grouping code can trim and compare them as
        /// text.
        /// </summary>
        private static readonly string[] ASN_HEADER_UDFS = { "UDF_TC_ASN_TYPE", "UDF_TC_ASN_CONSOLIDATION", "UDF_TC_DC_CODE", "UDF_TC_BILL_OF_LADING" };

        /// <summary>
        /// One requested document number, with the "~HeaderSeqNo" part split off when the key
        /// carries one (duplicate invoice numbers).
        /// </summary>
        private sealed class ImportKey
        {
            /// <summary>
            /// Key is the trimmed request text, used in TransactionKey and in messages. Number is
            /// the part before the delimiter, used in SQL and as TransactionID. HeaderSeqNo is ""
            /// when the key has no delimiter.
            /// </summary>
            public string Key;
            public string Number;
            public string HeaderSeqNo;
        }

        /// <summary>
        /// Writes ResponseData/Transactions with one Transaction per requested document found in
        /// Sage 100: TransactionType, TransactionKey, TransactionID, the Header and its Lines (the
        /// invoices also their Lots and Tracking). Shipments (ASN-) are written per ASN: shipments
        /// with the same consolidation key share one, and each has the packages, items and lots in
        /// the order of its ASN type. A key that matches nothing writes no document, only a
        /// Warning status.
        /// </summary>
        private void WriteImportTransactionResponseData(XmlWriter xmlWriter)
        {
            // Refreshed from the config settings on each call, before any document is written.
            _bDistributedLot = _oConfigSettings.GetBoolValue("DISTRIBUTEDLOT", false);

            // Opens ResponseData and then Transactions; the two WriteEndElement calls at the end
            // close them in reverse order, so every writer called in between must leave its own
            // elements balanced.
            xmlWriter.WriteStartElement(RESPONSE_DATA_NODE);
            xmlWriter.WriteAttributeString(RESPONSE_DATA_MODE_ATTRIBUTE, RESPONSE_DATA_MODE_XML);
            xmlWriter.WriteStartElement(XML_TRANSACTIONS);

            // In the summary pack-and-ship mode, sales orders are written with their headers only;
            // every other mode includes their lines.
            bool bSalesOrderLines = ProcessingMode != ImportProcessingMode.PackAndShipWarehouseShippingSummary;

            // Each call handles one document type on its own, and the two final flags are bLines
            // and bShipping. Only open invoices pass bShipping, which adds tier-distribution lots
            // and tracking. POA reads the PO tables, and POA invoice reads the SO invoice tables
            // under its own prefix and type.
            WriteImportDocuments(xmlWriter, _InvoiceTxnIds, TXNKEY_PREFIX_INVOICE, DOCUMENTTYPE_INVOICE_DISPLAY, "SO_InvoiceHeader", "SO_InvoiceDetail", "InvoiceNo", true, true);
            WriteImportDocuments(xmlWriter, _PostedInvoiceTxnIds, TXNKEY_PREFIX_POSTED_INVOICE, DOCUMENTTYPE_POSTEDINVOICE_DISPLAY, "AR_InvoiceHistoryHeader", "AR_InvoiceHistoryDetail", "InvoiceNo", true, false);
            WriteImportShipments(xmlWriter, _AdvancedShipNoticeTxnIds);
            WriteImportDocuments(xmlWriter, _PurchaseOrderTxnIds, TXNKEY_PREFIX_PURCHASE_ORDER, DOCUMENTTYPE_PURCHASEORDER_DISPLAY, "PO_PurchaseOrderHeader", "PO_PurchaseOrderDetail", "PurchaseOrderNo", true, false);
            WriteImportDocuments(xmlWriter, _SalesOrderTxnIds, TXNKEY_PREFIX_SALES_ORDER, DOCUMENTTYPE_SALESORDER_DISPLAY, "SO_SalesOrderHeader", "SO_SalesOrderDetail", "SalesOrderNo", bSalesOrderLines, false);
            WriteImportDocuments(xmlWriter, _PurchaseOrderAcknowledgementTxnIds, TXNKEY_PREFIX_POA, DOCUMENTTYPE_POAACKNOWLEDGMENT_DISPLAY, "PO_PurchaseOrderHeader", "PO_PurchaseOrderDetail", "PurchaseOrderNo", true, false);
            WriteImportDocuments(xmlWriter, _PurchaseOrderAcknowledgementInvoiceTxnIds, TXNKEY_PREFIX_POA_INVOICE, DOCUMENTTYPE_POAACKNOWLEDGMENTINV_DISPLAY, "SO_InvoiceHeader", "SO_InvoiceDetail", "InvoiceNo", true, false);

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// True for the four pack-and-ship processing modes. These modes turn on the header filters
        /// and let a shipment without an ASN type default to pick and pack.
        /// </summary>
        private bool IsPackAndShipMode()
        {
            return ProcessingMode == ImportProcessingMode.PackAndShipWarehouseShippingDetailed ||
                   ProcessingMode == ImportProcessingMode.PackAndShipWarehouseShippingSummary ||
                   ProcessingMode == ImportProcessingMode.PackAndShipNewASN ||
                   ProcessingMode == ImportProcessingMode.PackAndShipUpdateASN;
        }

        #region documents

        /// <summary>
        /// Header, lines and (bShipping) the invoice lots and tracking of each requested document
        /// of one type. In the pack-and-ship modes the sales orders are kept to the ship filters.
        /// A purchase order acknowledgement is written only when IsPOAckAllowed allows it.
        /// </summary>
        private void WriteImportDocuments(XmlWriter xmlWriter, List<string> listTxnIds, string sKeyPrefix, string sTransactionType,
                                          string sHeaderTable, string sDetailTable, string sKeyField, bool bLines, bool bShipping)
        {
            // When nothing of this type was requested, no query runs and nothing is written.
            List<ImportKey> listKeys = GetImportKeys(listTxnIds);
            if (listKeys.Count == 0) return;

            // Headers are looked up by Number only; MatchKeyRows applies the HeaderSeqNo part of a
            // key later.
            DataTable dtHeaders = RunImportSql(sHeaderTable, sKeyField, listKeys.Select(k => k.Number).ToList());
            // Documents left out by the pack-and-ship filters are not reported as missing.
            DataTable dtUnfiltered = dtHeaders.Copy();
            // Only sales orders are filtered, and on ShipExpireDate; the other types keep all
            // their rows even in pack-and-ship mode.
            if (IsPackAndShipMode() && sKeyPrefix == TXNKEY_PREFIX_SALES_ORDER)
            {
                FilterPackAndShipRows(dtHeaders, "ShipExpireDate");
            }

            // Numbers of the headers left after filtering, as the FormatValue text that the later
            // matching compares, so the detail queries skip filtered-out documents.
            List<string> listFound = dtHeaders.AsEnumerable().Select(row => FormatValue(row[sKeyField])).Distinct().ToList();
            // Skipped when no header was found, and a null table below means that part is not
            // written. Lines are put into entry order by SortLines.
            DataTable dtLines = (bLines && listFound.Count > 0) ? SortLines(RunImportOrSql(sDetailTable, sKeyField, listFound)) : null;
            DataTable dtLots = (bShipping && listFound.Count > 0) ? RunImportOrSql("SO_InvoiceTierDistribution", sKeyField, listFound) : null;
            DataTable dtTracking = (bShipping && listFound.Count > 0) ? RunImportOrSql("SO_InvoiceTracking", sKeyField, listFound) : null;

            // Output follows the request order, not the order of the query result.
            foreach (ImportKey oKey in listKeys)
            {
                List<DataRow> listHeaders = MatchKeyRows(dtHeaders, sKeyField, oKey);
                if (listHeaders.Count == 0)
                {
                    // A key is warned about only when it is absent before filtering too; a
                    // document dropped by the pack-and-ship filters is skipped without any status.
                    if (MatchKeyRows(dtUnfiltered, sKeyField, oKey).Count == 0)
                        AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_WARNING, string.Format(MSG_TRANSACTION_NOT_FOUND, sKeyPrefix + oKey.Key), string.Empty, sTransactionType);
                    continue;
                }

                // The acknowledgement check runs once per key, before any of its headers is
                // written, so a refused key writes nothing at all.
                if (sKeyPrefix == TXNKEY_PREFIX_POA && !IsPOAckAllowed(oKey.Number))
                {
                    AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(MSG_POACK_NOT_ALLOWED, oKey.Number), string.Empty, sTransactionType);
                    continue;
                }

                // A number without a HeaderSeqNo can match several headers (duplicate invoice
                // numbers); each one becomes its own Transaction carrying the same key and ID.
                foreach (DataRow rowHeader in listHeaders)
                {
                    xmlWriter.WriteStartElement(XML_TRANSACTION);
                    xmlWriter.WriteElementString(XML_TRANSACTION_TYPE, sTransactionType);
                    xmlWriter.WriteElementString(XML_TRANSACTION_KEY, sKeyPrefix + oKey.Key);
                    xmlWriter.WriteElementString(XML_TRANSACTION_ID, oKey.Number);

                    xmlWriter.WriteStartElement(XML_NODE_HEADER);
                    WriteRowColumns(xmlWriter, rowHeader);
                    xmlWriter.WriteEndElement();

                    if (dtLines != null)
                    {
                        // Lines are matched to this header by number and, when both tables have
                        // the column, by HeaderSeqNo, so duplicate invoice numbers don't share
                        // lines.
                        foreach (DataRow rowLine in MatchDocumentRows(dtLines, sKeyField, rowHeader))
                        {
                            xmlWriter.WriteStartElement(XML_NODE_LINE);
                            WriteRowColumns(xmlWriter, rowLine);
                            if (dtLots != null)
                            {
                                // Within the same header, lots are tied to a line by LineKey and
                                // written as raw XML inside that Line element.
                                string sLineKey = FormatValue(rowLine["LineKey"]);
                                foreach (DataRow rowLot in MatchDocumentRows(dtLots, sKeyField, rowHeader).Where(lot => FormatValue(lot["LineKey"]) == sLineKey))
                                {
                                    xmlWriter.WriteRaw(DataRowToXmlString(rowLot, XML_NODE_LOT));
                                }
                            }
                            xmlWriter.WriteEndElement();
                        }
                    }

                    // Tracking rows follow all the lines, as siblings inside the Transaction.
                    if (dtTracking != null)
                    {
                        foreach (DataRow rowTracking in MatchDocumentRows(dtTracking, sKeyField, rowHeader))
                        {
                            xmlWriter.WriteStartElement(XML_NODE_TRACKING);
                            WriteRowColumns(xmlWriter, rowTracking);
                            xmlWriter.WriteEndElement();
                        }
                    }

                    // Closes Transaction.
                    xmlWriter.WriteEndElement();
                }
            }
        }

        #endregion documents

        #region shipments

        /// <summary>
        /// The shipments (SO invoices) asked for by ASN- keys, grouped into ASNs: a shipment with
        /// an ASN Consolidation joins the earlier shipments of the same AsnGrouping key, any other
        /// is an ASN of its own. Shipments that can not be placed get an Error status and are left
        /// out: no ASN type (SHIPMENT_CAN_NOT_BE_IMPORTED_ASN), header rows that disagree on the
        /// consolidation (SHIPMENT_CONTAINS_MULTIPLE_ASN_CONSOLIDATION_TYPES), a consolidation
        /// without a key, and a consolidation or ASN type that differs from an earlier shipment of
        /// the same customer and DC or of the same ASN (ASN_CONSOLIDATION_FOR_SHIPMENT_DOES_NOT_MATCH_SHIPMENT).
        /// Pack and ship: NewASN writes the items without packages (they are packed there) and
        /// UpdateASN the packages; a shipment without an ASN type is then taken as Pick and Pack.
        /// </summary>
        private void WriteImportShipments(XmlWriter xmlWriter, List<string> listTxnIds)
        {
            // When no ASN keys were requested, no query runs and nothing is written.
            List<ImportKey> listKeys = GetImportKeys(listTxnIds);
            if (listKeys.Count == 0) return;

            // The header UDFs come back as text with DBNull turned into "", which the trimming and
            // comparisons below rely on.
            DataTable dtHeaders = ReadShipmentHeaders(listKeys);
            // This copy holds every row from before filtering and is used only to tell not-found
            // keys from filtered-out ones.
            DataTable dtUnfiltered = dtHeaders.Copy();
            if (IsPackAndShipMode())
            {
                // Shipments are filtered on ShipDate rather than on ShipExpireDate.
                FilterPackAndShipRows(dtHeaders, "ShipDate");
            }

            // listAccepted holds the placed shipments in order and is scanned for conflicts.
            // dicOrdering and dicTxnKey keep each shipment's normalized ordering and its ASN- key.
            // listAsns keeps the ASNs in creation order, and dicAsnByKey finds the open ASN of a
            // consolidation key.
            List<AsnGrouping> listAccepted = new List<AsnGrouping>();
            Dictionary<AsnGrouping, string> dicOrdering = new Dictionary<AsnGrouping, string>();
            Dictionary<AsnGrouping, string> dicTxnKey = new Dictionary<AsnGrouping, string>();
            List<List<AsnGrouping>> listAsns = new List<List<AsnGrouping>>();
            Dictionary<string, List<AsnGrouping>> dicAsnByKey = new Dictionary<string, List<AsnGrouping>>();

            foreach (ImportKey oKey in listKeys)
            {
                string sShipmentKey = TXNKEY_PREFIX_ASN + oKey.Key;
                List<DataRow> listHeaders = MatchKeyRows(dtHeaders, "InvoiceNo", oKey);
                if (listHeaders.Count == 0)
                {
                    if (MatchKeyRows(dtUnfiltered, "InvoiceNo", oKey).Count == 0)
                        AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_WARNING, string.Format(MSG_TRANSACTION_NOT_FOUND, sShipmentKey), string.Empty, DOCUMENTTYPE_SHIPMENT_DISPLAY);
                    continue;
                }
                // Every header row of one invoice number must carry the same consolidation,
                // compared trimmed and ignoring case. For example, "DC" and " dc " agree but "DC"
                // and "" do not, and then the whole key is rejected.
                if (listHeaders.Select(row => row["UDF_TC_ASN_CONSOLIDATION"].ToString().Trim()).Distinct(StringComparer.OrdinalIgnoreCase).Count() > 1)
                {
                    AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(SHIPMENT_CONTAINS_MULTIPLE_ASN_CONSOLIDATION_TYPES, oKey.Number), string.Empty, DOCUMENTTYPE_SHIPMENT_DISPLAY);
                    continue;
                }

                // Each header row (several when the number repeats) is placed on its own, and a
                // rejection skips only that row.
                foreach (DataRow rowHeader in listHeaders)
                {
                    AsnGrouping oShipment = ToAsnGrouping(rowHeader);

                    // The raw ASN type is mapped to one of four orderings; in the pack-and-ship
                    // modes an empty or unknown type becomes pick and pack instead of an error.
                    string sOrdering = GetAsnOrdering(oShipment.AsnType);
                    if (sOrdering == string.Empty && IsPackAndShipMode())
                    {
                        sOrdering = AsnGrouping.ASN_ORDERING_SOPI;
                    }
                    if (sOrdering == string.Empty)
                    {
                        AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(SHIPMENT_CAN_NOT_BE_IMPORTED_ASN, oShipment.OrderNo), string.Empty, DOCUMENTTYPE_SHIPMENT_DISPLAY);
                        continue;
                    }

                    string sConsolidation = oShipment.AsnConsolidation;
                    // Reading the key clears AsnConsolidation when the DC code is missing.
                    string sAsnKey = oShipment.ConsolidationKey;
                    // A consolidation was asked for but gave no key, for example because there is
                    // no DC code, so the shipment can't join an ASN and is rejected with its order
                    // number and the requested code.
                    if (sConsolidation != string.Empty && sAsnKey == string.Empty)
                    {
                        AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(MSG_ASN_CONSOLIDATION_NOT_APPLICABLE, oShipment.OrderNo, sConsolidation), string.Empty, DOCUMENTTYPE_SHIPMENT_DISPLAY);
                        continue;
                    }

                    // Finds the first accepted shipment that clashes with this one. A clash is the
                    // same consolidation key with another ordering, or the same customer (division
                    // and number) and DC code with a different consolidation or, when this one is
                    // consolidated, a different ordering. For example, two shipments of one
                    // customer to DC "100", one "DC" and one unconsolidated, clash, and the later
                    // one is rejected.
                    AsnGrouping oConflict = listAccepted.FirstOrDefault(other =>
                        (sAsnKey != string.Empty && other.ConsolidationKey == sAsnKey && dicOrdering[other] != sOrdering) ||
                        (oShipment.DCCode != string.Empty && other.DCCode == oShipment.DCCode &&
                         other.ARDivisionNo == oShipment.ARDivisionNo && other.CustomerNo == oShipment.CustomerNo &&
                         (other.AsnConsolidation != oShipment.AsnConsolidation || (sAsnKey != string.Empty && dicOrdering[other] != sOrdering))));
                    if (oConflict != null)
                    {
                        // The message names both this shipment and the earlier one it clashes
                        // with.
                        AddResponseStatus(XML_FRAMEWORK_STATUS_SEVERITY_ERROR, string.Format(ASN_CONSOLIDATION_FOR_SHIPMENT_DOES_NOT_MATCH_SHIPMENT, oShipment.OrderNo, oConflict.OrderNo), string.Empty, DOCUMENTTYPE_SHIPMENT_DISPLAY);
                        continue;
                    }

                    // Only accepted shipments are recorded, so later conflict checks compare only
                    // against shipments that will be written.
                    listAccepted.Add(oShipment);
                    dicOrdering[oShipment] = sOrdering;
                    dicTxnKey[oShipment] = sShipmentKey;

                    List<AsnGrouping> listAsn;
                    // A shipment without a consolidation key always opens a new ASN. A
                    // consolidated one joins the ASN already opened for its key, or opens one and
                    // registers it. For example, keys A, B, C where A and C share a key give two
                    // ASNs: [A, C] and [B].
                    if (sAsnKey == string.Empty || !dicAsnByKey.TryGetValue(sAsnKey, out listAsn))
                    {
                        listAsn = new List<AsnGrouping>();
                        listAsns.Add(listAsn);
                        if (sAsnKey != string.Empty) dicAsnByKey.Add(sAsnKey, listAsn);
                    }
                    listAsn.Add(oShipment);
                }
            }

            // When nothing was accepted, no detail queries run and nothing is written.
            if (listAccepted.Count == 0) return;

            // The detail queries cover all accepted invoices at once; MatchDocumentRows later
            // splits the rows per shipment.
            List<string> listInvoices = listAccepted.Select(s => s.OrderNo).Distinct().ToList();
            DataTable dtLines = SortLines(RunImportOrSql("SO_InvoiceDetail", "InvoiceNo", listInvoices));
            // QuantityShipped and UnitPrice must be decimal because IsAsnItemLine and the
            // UnusedQty setup read them with Field<decimal>. Missing string columns are added so
            // the lookups by name below don't throw.
            EnsureDecimalColumn(dtLines, "QuantityShipped");
            EnsureDecimalColumn(dtLines, "UnitPrice");
            foreach (string sColumn in new[] { "ItemType", "SalesKitLineKey", "ExplodedKitItem", "LineKey", "AliasItemNo", "ItemCodeDesc" })
            {
                if (!dtLines.Columns.Contains(sColumn)) dtLines.Columns.Add(sColumn, typeof(string));
            }
            // Packages are SO_InvoiceTracking rows, SO_PackageTrackingByItem gives the item
            // quantities per package, and lots come from the tier distribution.
            DataTable dtPackages = RunImportOrSql("SO_InvoiceTracking", "InvoiceNo", listInvoices);
            DataTable dtPackageItems = RunImportOrSql("SO_PackageTrackingByItem", "InvoiceNo", listInvoices);
            DataTable dtLots = RunImportOrSql("SO_InvoiceTierDistribution", "InvoiceNo", listInvoices);
            bool bIncludeKitItems = _oConfigSettings.GetBoolValue("INCLUDEKITITEMS", false);

            foreach (List<AsnGrouping> listAsn in listAsns)
            {
                // The first shipment of an ASN supplies its type, key, ID, name and Shipment
                // header. All members share one ordering, since a shipment whose key matched with
                // another ordering was rejected.
                AsnGrouping oFirst = listAsn[0];
                string sOrdering = dicOrdering[oFirst];

                xmlWriter.WriteStartElement(XML_TRANSACTION);
                xmlWriter.WriteElementString(XML_TRANSACTION_TYPE, GetAsnDocumentType(sOrdering));
                xmlWriter.WriteElementString(XML_TRANSACTION_KEY, dicTxnKey[oFirst]);
                xmlWriter.WriteElementString(XML_TRANSACTION_ID, oFirst.OrderNo);
                xmlWriter.WriteElementString(XML_NODE_ASN_NAME, GetAsnName(sOrdering));

                xmlWriter.WriteStartElement(XML_NODE_SHIPMENT);
                WriteRowColumns(xmlWriter, oFirst.HeaderRow);

                // New ASNs are packed by pack and ship, so their items go without packages.
                if (ProcessingMode == ImportProcessingMode.PackAndShipNewASN)
                {
                    // This changes only the layout written below; the TransactionType and AsnName
                    // already written keep the ASN's own ordering.
                    sOrdering = AsnGrouping.ASN_ORDERING_SOI;
                }

                // Each shipment of the ASN becomes an Order; for pallets it becomes one Pack per
                // package, each holding an Order.
                foreach (AsnGrouping oShipment in listAsn)
                {
                    // A per-shipment copy of its lines whose UnusedQty starts equal to
                    // QuantityShipped. AcceptChanges leaves the copy unmodified before it is
                    // passed to ProcessPackageItems.
                    DataTable dtOrderLines = CopyRows(MatchDocumentRows(dtLines, "InvoiceNo", oShipment.HeaderRow), dtLines);
                    dtOrderLines.Columns.Add(COLUMN_UNUSED_QTY, typeof(decimal));
                    foreach (DataRow rowLine in dtOrderLines.Rows)
                    {
                        rowLine[COLUMN_UNUSED_QTY] = rowLine.Field<decimal>("QuantityShipped");
                    }
                    dtOrderLines.AcceptChanges();

                    // Packages are ordered by PackageNo as ordinal text, so "10" comes before "9".
                    List<DataRow> listPackages = MatchDocumentRows(dtPackages, "InvoiceNo", oShipment.HeaderRow).OrderBy(p => FormatValue(p["PackageNo"]), StringComparer.Ordinal).ToList();
                    List<DataRow> listOrderLots = MatchDocumentRows(dtLots, "InvoiceNo", oShipment.HeaderRow).ToList();
                    // A per-shipment copy of the lots, passed by ref to ProcessPackageItems. Its
                    // RemainingInLot is the shipped quantity rounded up to a whole number (2.25
                    // gives 3), or 1 when the lot table has no QuantityShipped column.
                    DataTable dtLotsForInvoice = CopyRows(listOrderLots, dtLots);
                    dtLotsForInvoice.Columns.Add(COLUMN_REMAINING_IN_LOT, typeof(int));
                    foreach (DataRow rowLot in dtLotsForInvoice.Rows)
                    {
                        rowLot[COLUMN_REMAINING_IN_LOT] = dtLotsForInvoice.Columns.Contains("QuantityShipped") ? (int)Math.Ceiling(Convert.ToDecimal(rowLot["QuantityShipped"], CultureInfo.InvariantCulture)) : 1;
                    }

                    // Pallet layout: each package opens a Pack, whose columns leave out InvoiceNo,
                    // and then an Order inside it. bPackageCreated starts true because the Pack is
                    // already open here.
                    if (sOrdering == AsnGrouping.ASN_ORDERING_STOI)
                    {
                        // Pallet: Shipment, Pack (the pallet), Order, Item.
                        foreach (DataRow rowPackage in listPackages)
                        {
                            DataTable dtPack = CopyRows(new[] { rowPackage }, dtPackages, "InvoiceNo");
                            xmlWriter.WriteStartElement(XML_NODE_PACK);
                            WriteRowColumns(xmlWriter, dtPack.Rows[0]);
                            WriteAsnOrderStart(xmlWriter, oShipment, dicTxnKey[oShipment]);
                            decimal dPackQuantity = 0M;
                            bool bPackageCreated = true;
                            ProcessPackageItems(xmlWriter, oShipment, dtPack.Rows[0], dtOrderLines, ref dPackQuantity,
                                                GetPackagedItems(dtPackageItems, rowPackage, dtOrderLines), bIncludeKitItems, ref bPackageCreated, ref dtLotsForInvoice);
                            // Closes the Order; PackQuantity is written after it, and then the
                            // Pack is closed.
                            xmlWriter.WriteEndElement();
                            xmlWriter.WriteElementString(XML_NODE_PACK_QUANTITY, FormatValue(dPackQuantity));
                            xmlWriter.WriteEndElement();
                        }
                        // Pallet shipments skip the shared Order writing below.
                        continue;
                    }

                    WriteAsnOrderStart(xmlWriter, oShipment, dicTxnKey[oShipment]);
                    // Pick and pack: bPackageCreated starts false. Only when ProcessPackageItems
                    // returns it true is PackQuantity written and one more element closed here,
                    // the package element it left open.
                    if (sOrdering == AsnGrouping.ASN_ORDERING_SOPI)
                    {
                        // Pick and pack: Order, Pack, Item, Lot.
                        foreach (DataRow rowPackage in listPackages)
                        {
                            DataTable dtPack = CopyRows(new[] { rowPackage }, dtPackages, "InvoiceNo");
                            decimal dPackQuantity = 0M;
                            bool bPackageCreated = false;
                            ProcessPackageItems(xmlWriter, oShipment, dtPack.Rows[0], dtOrderLines, ref dPackQuantity,
                                                GetPackagedItems(dtPackageItems, rowPackage, dtOrderLines), bIncludeKitItems, ref bPackageCreated, ref dtLotsForInvoice);
                            if (bPackageCreated)
                            {
                                xmlWriter.WriteElementString(XML_NODE_PACK_QUANTITY, FormatValue(dPackQuantity));
                                xmlWriter.WriteEndElement();
                            }
                        }
                    }
                    else
                    {
                        // Standard: Order, Item, Pack, Lot. No pack: Order, Item, Lot.
                        List<DataRow> listPackageItems = MatchDocumentRows(dtPackageItems, "InvoiceNo", oShipment.HeaderRow).ToList();
                        // The standard and no-pack layouts walk the lines in sorted order and skip
                        // those that IsAsnItemLine rejects.
                        foreach (DataRow rowLine in dtOrderLines.Rows)
                        {
                            if (!IsAsnItemLine(rowLine, bIncludeKitItems)) continue;

                            xmlWriter.WriteStartElement(XML_NODE_ITEM);
                            // Item columns leave out InvoiceNo, HeaderSeqNo and the working
                            // UnusedQty column.
                            WriteRowColumns(xmlWriter, rowLine, "InvoiceNo", "HeaderSeqNo", COLUMN_UNUSED_QTY);
                            if (sOrdering == AsnGrouping.ASN_ORDERING_SOIP)
                            {
                                string sItemCode = FormatValue(rowLine["ItemCode"]);
                                // An item's packages are found by ItemCode within this shipment; a
                                // package with no tracking row still gets a Pack holding just its
                                // PackageNo.
                                foreach (DataRow rowPackageItem in listPackageItems.Where(p => FormatValue(p["ItemCode"]) == sItemCode))
                                {
                                    DataRow rowPackage = listPackages.FirstOrDefault(p => FormatValue(p["PackageNo"]) == FormatValue(rowPackageItem["PackageNo"]));
                                    xmlWriter.WriteStartElement(XML_NODE_PACK);
                                    if (rowPackage != null)
                                    {
                                        WriteRowColumns(xmlWriter, rowPackage, "InvoiceNo");
                                    }
                                    else
                                    {
                                        xmlWriter.WriteElementString("PackageNo", FormatValue(rowPackageItem["PackageNo"]));
                                    }
                                    xmlWriter.WriteElementString("Quantity", FormatValue(rowPackageItem["Quantity"]));
                                    xmlWriter.WriteEndElement();
                                }
                            }
                            string sLineKey = FormatValue(rowLine["LineKey"]);
                            // Lots are attached by LineKey, as in WriteImportDocuments, and come
                            // from the original lot rows, not from the RemainingInLot copy.
                            foreach (DataRow rowLot in listOrderLots.Where(lot => FormatValue(lot["LineKey"]) == sLineKey))
                            {
                                xmlWriter.WriteRaw(DataRowToXmlString(rowLot, XML_NODE_LOT));
                            }
                            xmlWriter.WriteEndElement();
                        }
                    }
                    // Closes the Order.
                    xmlWriter.WriteEndElement();
                }

                // Closes the Shipment and then the Transaction.
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// The SO_InvoiceHeader rows of the shipments, with the ASN UDFs as text ("" where Sage 100
        /// has none).
        /// </summary>
        private DataTable ReadShipmentHeaders(List<ImportKey> listKeys)
        {
            // Queried by Number only; MatchKeyRows applies the HeaderSeqNo later.
            DataTable dtHeaders = RunImportSql("SO_InvoiceHeader", "InvoiceNo", listKeys.Select(k => k.Number).ToList());
            foreach (string sUdf in ASN_HEADER_UDFS)
            {
                if (!dtHeaders.Columns.Contains(sUdf)) dtHeaders.Columns.Add(sUdf, typeof(string));
                // The tuple maps DBNull to string.Empty in this column.
                ConvertDataTableColumnFieldValues(dtHeaders, sUdf, (DBNull.Value, string.Empty));
            }
            return dtHeaders;
        }

        /// <summary>
        /// Normalizes the ASN fields so comparisons ignore padding and the case of the
        /// consolidation; for example, " dc+bol " becomes "DC+BOL".
        /// </summary>
        private static AsnGrouping ToAsnGrouping(DataRow rowHeader)
        {
            AsnGrouping oShipment = new AsnGrouping(rowHeader);
            oShipment.AsnType = oShipment.AsnType.Trim();
            oShipment.AsnConsolidation = oShipment.AsnConsolidation.Trim().ToUpperInvariant();
            oShipment.DCCode = oShipment.DCCode.Trim();
            return oShipment;
        }

        /// <summary>
        /// Opens the Order element of one shipment: its key and its header columns.
        /// </summary>
        private void WriteAsnOrderStart(XmlWriter xmlWriter, AsnGrouping oShipment, string sTransactionKey)
        {
            // Left open; the caller closes it after writing the order's contents.
            xmlWriter.WriteStartElement(XML_NODE_ORDER);
            xmlWriter.WriteElementString(XML_TRANSACTION_KEY, sTransactionKey);
            WriteRowColumns(xmlWriter, oShipment.HeaderRow);
        }

        /// <summary>
        /// The items of one package as ProcessPackageItems matches them: ItemCode, the item's
        /// description and alias from the shipment line, and the packed Quantity.
        /// </summary>
        private IEnumerable<DataRow> GetPackagedItems(DataTable dtPackageItems, DataRow rowPackage, DataTable dtOrderLines)
        {
            // A detached table of this package's items. Description and alias come from the first
            // shipment line with the same ItemCode, or "" when there is none.
            DataTable dtItems = new DataTable("PackagedItem");
            dtItems.Columns.Add("ItemCode", typeof(string));
            dtItems.Columns.Add("ItemCodeDesc", typeof(string));
            dtItems.Columns.Add("AliasItemNo", typeof(string));
            dtItems.Columns.Add("Quantity", typeof(decimal));

            string sInvoiceNo = FormatValue(rowPackage["InvoiceNo"]);
            string sPackageNo = FormatValue(rowPackage["PackageNo"]);
            // Item rows are matched by invoice and package number only; HeaderSeqNo is not
            // compared.
            foreach (DataRow rowItem in dtPackageItems.AsEnumerable().Where(p => FormatValue(p["InvoiceNo"]) == sInvoiceNo && FormatValue(p["PackageNo"]) == sPackageNo))
            {
                string sItemCode = FormatValue(rowItem["ItemCode"]);
                DataRow rowLine = dtOrderLines.AsEnumerable().FirstOrDefault(l => FormatValue(l["ItemCode"]) == sItemCode);
                dtItems.Rows.Add(sItemCode,
                                 rowLine == null ? string.Empty : FormatValue(rowLine["ItemCodeDesc"]),
                                 rowLine == null ? string.Empty : FormatValue(rowLine["AliasItemNo"]),
                                 Convert.ToDecimal(rowItem["Quantity"], CultureInfo.InvariantCulture));
            }
            // The rows are collected into a list, so the result is built once, here.
            return dtItems.AsEnumerable().ToList();
        }

        /// <summary>
        /// The lines an ASN lists outside packages, by the rules ProcessPackageItems applies:
        /// something shipped, no comment lines, and without kit items a positive price and no
        /// unexploded kit component.
        /// </summary>
        private static bool IsAsnItemLine(DataRow rowLine, bool bIncludeKitItems)
        {
            // Checks run in order: nothing shipped, then comment line, then, without kit items, a
            // zero or negative price and a kit component whose ExplodedKitItem is "N".
            if (rowLine.Field<decimal>("QuantityShipped") <= 0M) return false;
            if (rowLine["ItemType"].ToString() == ITEMTYPE_COMMENT_LINE) return false;
            if (!bIncludeKitItems)
            {
                if (rowLine.Field<decimal>("UnitPrice") <= 0M) return false;
                if (!rowLine.IsNull("SalesKitLineKey") && rowLine.Field<string>("SalesKitLineKey") != "" && rowLine.Field<string>("ExplodedKitItem") == "N") return false;
            }
            return true;
        }

        /// <summary>
        /// The ASN type (UDF_TC_ASN_TYPE) as one of the four orderings, or "" when it is none.
        /// </summary>
        private static string GetAsnOrdering(string sAsnType)
        {
            // Null and padding count as empty, matches ignore case, and the shipment document-type
            // names are accepted as aliases. For example, a value equal to ASN_ORDERING_SOIP_VI in
            // any case maps to ASN_ORDERING_SOIP.
            string sType = (sAsnType ?? string.Empty).Trim();
            if (Same(sType, AsnGrouping.ASN_ORDERING_SOPI) || Same(sType, AsnGrouping.ASN_ORDERING_SOPI2) || Same(sType, AsnGrouping.ASN_ORDERING_SOPI_VI) || Same(sType, DOCUMENTTYPE_SHIPMENT_PICK_PACK))
                return AsnGrouping.ASN_ORDERING_SOPI;
            if (Same(sType, AsnGrouping.ASN_ORDERING_SOIP) || Same(sType, AsnGrouping.ASN_ORDERING_SOIP_VI) || Same(sType, DOCUMENTTYPE_SHIPMENT_STANDARD))
                return AsnGrouping.ASN_ORDERING_SOIP;
            if (Same(sType, AsnGrouping.ASN_ORDERING_SOI) || Same(sType, AsnGrouping.ASN_ORDERING_SOI_VI) || Same(sType, DOCUMENTTYPE_SHIPMENT_NO_PACK))
                return AsnGrouping.ASN_ORDERING_SOI;
            if (Same(sType, AsnGrouping.ASN_ORDERING_STOI) || Same(sType, DOCUMENTTYPE_SHIPMENT_PALLET))
                return AsnGrouping.ASN_ORDERING_STOI;
            return string.Empty;
        }

        private static bool Same(string sValue, string sConstant)
        {
            return string.Equals(sValue, sConstant, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The reverse of GetAsnOrdering, used for TransactionType; an unknown ordering falls back
        /// to the generic shipment display type.
        /// </summary>
        private static string GetAsnDocumentType(string sOrdering)
        {
            switch (sOrdering)
            {
                case AsnGrouping.ASN_ORDERING_SOPI: return DOCUMENTTYPE_SHIPMENT_PICK_PACK;
                case AsnGrouping.ASN_ORDERING_SOIP: return DOCUMENTTYPE_SHIPMENT_STANDARD;
                case AsnGrouping.ASN_ORDERING_SOI: return DOCUMENTTYPE_SHIPMENT_NO_PACK;
                case AsnGrouping.ASN_ORDERING_STOI: return DOCUMENTTYPE_SHIPMENT_PALLET;
                default: return DOCUMENTTYPE_SHIPMENT_DISPLAY;
            }
        }

        /// <summary>
        /// Any ordering other than the first three, including "", gets the pallet name.
        /// </summary>
        private static string GetAsnName(string sOrdering)
        {
            switch (sOrdering)
            {
                case AsnGrouping.ASN_ORDERING_SOPI: return AsnGrouping.ASN_NAME_SOPI;
                case AsnGrouping.ASN_ORDERING_SOIP: return AsnGrouping.ASN_NAME_SOIP;
                case AsnGrouping.ASN_ORDERING_SOI: return AsnGrouping.ASN_NAME_SOI;
                default: return AsnGrouping.ASN_NAME_STOI;
            }
        }

        #endregion shipments

        #region pack and ship filters

        /// <summary>
        /// Keeps the rows that pass the pack-and-ship filters: ShipDate (ALL, TODAY, TOMORROW,
        /// TODAYANDTOMORROW, THISWEEK or RANGE with ShipDateRange.StartDate/EndDate) on
        /// sDateColumn, ShipVia, and ShipAddr.Criteria/Value on the ship-to code, name, address
        /// and city. A date that does not parse, or a start after the end, throws.
        /// </summary>
        private void FilterPackAndShipRows(DataTable dtRows, string sDateColumn)
        {
            // The defaults give an open range; each selection narrows the from and to dates, which
            // are compared as dates only.
            DateTime dtFrom = DateTime.MinValue;
            DateTime dtTo = DateTime.MaxValue;
            bool bDateFilter = true;
            DateTime dtToday = DateTime.Today;
            // Spaces are removed and the value upper-cased before it is compared with the
            // selection constants.
            switch ((_sShipmentDateSelect ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant())
            {
                case PACKANDSHIP_SHIPMENTDATE_SELECTION_TODAY:
                    dtFrom = dtTo = dtToday;
                    break;
                case PACKANDSHIP_SHIPMENTDATE_SELECTION_TOMORROW:
                    dtFrom = dtTo = dtToday.AddDays(1);
                    break;
                case PACKANDSHIP_SHIPMENTDATE_SELECTION_TODAYANDTOMORROW:
                    dtFrom = dtToday;
                    dtTo = dtToday.AddDays(1);
                    break;
                case PACKANDSHIP_SHIPMENTDATE_SELECTION_THISWEEK:
                    // The week runs from Sunday to Saturday. DayOfWeek is 0 for Sunday, so on a
                    // Wednesday (3) the range is the previous Sunday to the next Saturday.
                    dtFrom = dtToday.AddDays(-(int)dtToday.DayOfWeek);
                    dtTo = dtFrom.AddDays(6);
                    break;
                case PACKANDSHIP_SHIPMENTDATE_SELECTION_RANGE:
                    bool bStart = !string.IsNullOrWhiteSpace(_sShipmentDateStartDate);
                    bool bEnd = !string.IsNullOrWhiteSpace(_sShipmentDateEndDate);
                    // Only the dates supplied are parsed, and either one failing throws with both
                    // raw values.
                    if ((bStart && !TryParseRequestDate(_sShipmentDateStartDate, out dtFrom)) || (bEnd && !TryParseRequestDate(_sShipmentDateEndDate, out dtTo)))
                    {
                        throw new Exception(string.Format(MSG_ERROR_INVALID_DATE_FORMAT, _sShipmentDateStartDate, _sShipmentDateEndDate));
                    }
                    // A missing bound leaves the range open on that side; for example, a start
                    // alone gives start to DateTime.MaxValue.
                    if (!bStart) dtFrom = DateTime.MinValue;
                    if (!bEnd) dtTo = DateTime.MaxValue;
                    // Compared as dates only, so equal start and end days are a valid one-day
                    // range.
                    if (dtFrom.Date > dtTo.Date)
                    {
                        throw new Exception(string.Format(MSG_ERROR_INVALID_DATE_RANGE, _sShipmentDateStartDate, _sShipmentDateEndDate));
                    }
                    break;
                default:
                    // PACKANDSHIP_SHIPMENTDATE_SELECTION_ALL and no selection.
                    bDateFilter = false;
                    break;
            }

            // ShipVia is compared whole and ignoring case. The address filter needs both a value
            // and a criteria other than NONE.
            string sShipVia = (_sShipVia ?? string.Empty).Trim();
            string sAddressCriteria = (_sShipAddressCriteria ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            string sAddressValue = (_sShipAddressValue ?? string.Empty).Trim();

            // ToList snapshots the rows, so removing them from the table inside the loop is
            // allowed.
            foreach (DataRow row in dtRows.AsEnumerable().ToList())
            {
                bool bKeep = true;
                if (bDateFilter)
                {
                    // A row fails the date filter when the table lacks the date column or its
                    // value is not a DateTime, such as DBNull.
                    bKeep = dtRows.Columns.Contains(sDateColumn) && row[sDateColumn] is DateTime &&
                            ((DateTime)row[sDateColumn]).Date >= dtFrom.Date && ((DateTime)row[sDateColumn]).Date <= dtTo.Date;
                }
                if (bKeep && sShipVia != string.Empty)
                {
                    bKeep = dtRows.Columns.Contains("ShipVia") && Same(FormatValue(row["ShipVia"]), sShipVia);
                }
                if (bKeep && sAddressValue != string.Empty && sAddressCriteria != string.Empty && sAddressCriteria != MATCHCRITERIA_NONE)
                {
                    // The row is kept when any present ship-to column matches; when none of these
                    // columns exist, Any is false and the row is dropped.
                    bKeep = new[] { "ShipToCode", "ShipToName", "ShipToAddress1", "ShipToAddress2", "ShipToAddress3", "ShipToCity" }
                        .Where(c => dtRows.Columns.Contains(c))
                        .Any(c => MatchesCriteria(FormatValue(row[c]), sAddressCriteria, sAddressValue));
                }
                if (!bKeep)
                {
                    dtRows.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// An unknown criteria falls back to whole-value equality, and every case ignores case.
        /// </summary>
        private static bool MatchesCriteria(string sText, string sCriteria, string sValue)
        {
            switch (sCriteria)
            {
                case MATCHCRITERIA_STARTSWITH:
                    return sText.StartsWith(sValue, StringComparison.OrdinalIgnoreCase);
                case MATCHCRITERIA_ENDSWITH:
                    return sText.EndsWith(sValue, StringComparison.OrdinalIgnoreCase);
                case MATCHCRITERIA_CONTAINS:
                    return sText.IndexOf(sValue, StringComparison.OrdinalIgnoreCase) >= 0;
                default:
                    return string.Equals(sText, sValue, StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion pack and ship filters

        #region rows

        /// <summary>
        /// The requested keys of one type, each once, in the order asked; "0001234~000001" gives
        /// number 0001234 and HeaderSeqNo 000001.
        /// </summary>
        private static List<ImportKey> GetImportKeys(List<string> listTxnIds)
        {
            // A null list gives an empty list, so callers return early.
            List<ImportKey> listKeys = new List<ImportKey>();
            if (listTxnIds == null) return listKeys;
            // Blank entries are dropped and the rest trimmed; duplicates are removed ignoring
            // case, keeping the first spelling in request order.
            foreach (string sTxnId in listTxnIds.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()).Distinct(StringComparer.OrdinalIgnoreCase))
            {
                // The key is split at the first delimiter, and a key without one keeps Number
                // equal to Key. Any text after the delimiter, even empty, becomes HeaderSeqNo, so
                // "123~" gets HeaderSeqNo "" and matches every header of 123.
                int iDelimiter = sTxnId.IndexOf(PROCESSED_INVOICE_TRANKEY_DELIMITER, StringComparison.Ordinal);
                listKeys.Add(new ImportKey
                {
                    Key = sTxnId,
                    Number = iDelimiter < 0 ? sTxnId : sTxnId.Substring(0, iDelimiter),
                    HeaderSeqNo = iDelimiter < 0 ? string.Empty : sTxnId.Substring(iDelimiter + PROCESSED_INVOICE_TRANKEY_DELIMITER.Length)
                });
            }
            return listKeys;
        }

        /// <summary>
        /// SELECT * FROM sTable WHERE 1=1 AND sKeyField IN (...).
        /// </summary>
        private DataTable RunImportSql(string sTable, string sKeyField, List<string> listValues)
        {
            // Values are deduplicated ignoring case before BuildInClause, and "1=1" lets the
            // clause start with AND. The SQL is traced before it runs.
            string sSql = string.Format("SELECT * FROM {0} WHERE 1=1 {1}", sTable, BuildInClause("AND", sKeyField, listValues.Distinct(StringComparer.OrdinalIgnoreCase).ToList()));
            LogTrace(string.Format(XML_SQL_STRING, sSql));
            return _oSY_Session.RunSql(sSql);
        }

        /// <summary>
        /// SELECT * FROM sTable WHERE (sKeyField = ... OR ...), for the rows that belong to the
        /// headers found.
        /// </summary>
        private DataTable RunImportOrSql(string sTable, string sKeyField, List<string> listValues)
        {
            // Values are deduplicated the same way, and the OR clause is appended directly after
            // WHERE.
            string sSql = string.Format("SELECT * FROM {0} WHERE{1}", sTable, BuildOrClause(sKeyField, listValues.Distinct(StringComparer.OrdinalIgnoreCase).ToList()));
            LogTrace(string.Format(XML_SQL_STRING, sSql));
            return _oSY_Session.RunSql(sSql);
        }

        /// <summary>
        /// The header rows of one requested key; with a HeaderSeqNo only that one.
        /// </summary>
        private static List<DataRow> MatchKeyRows(DataTable dtHeaders, string sKeyField, ImportKey oKey)
        {
            // Number is compared ignoring case and HeaderSeqNo exactly; the HeaderSeqNo test is
            // skipped when the key has none or the table lacks the column.
            return dtHeaders.AsEnumerable().Where(row =>
                Same(FormatValue(row[sKeyField]), oKey.Number) &&
                (oKey.HeaderSeqNo == string.Empty || !dtHeaders.Columns.Contains("HeaderSeqNo") || FormatValue(row["HeaderSeqNo"]) == oKey.HeaderSeqNo)).ToList();
        }

        /// <summary>
        /// The rows of dtRows that belong to one header: same document number and, when both
        /// carry it, same HeaderSeqNo.
        /// </summary>
        private static IEnumerable<DataRow> MatchDocumentRows(DataTable dtRows, string sKeyField, DataRow rowHeader)
        {
            string sNumber = FormatValue(rowHeader[sKeyField]);
            // HeaderSeqNo is compared only when both tables have the column. The result is a list,
            // so callers can enumerate it more than once.
            bool bSeqNo = dtRows.Columns.Contains("HeaderSeqNo") && rowHeader.Table.Columns.Contains("HeaderSeqNo");
            string sSeqNo = bSeqNo ? FormatValue(rowHeader["HeaderSeqNo"]) : string.Empty;
            return dtRows.AsEnumerable().Where(row => Same(FormatValue(row[sKeyField]), sNumber) && (!bSeqNo || FormatValue(row["HeaderSeqNo"]) == sSeqNo)).ToList();
        }

        /// <summary>
        /// Lines in entry order: LineSeqNo, else DetailSeqNo, else LineKey.
        /// </summary>
        private static DataTable SortLines(DataTable dtLines)
        {
            // The first of these columns present sets the sort, and a table with none keeps its
            // order. ToTable returns a new sorted table, and the sort also stays set on the
            // input's DefaultView.
            string sSort = new[] { "LineSeqNo", "DetailSeqNo", "LineKey" }.FirstOrDefault(c => dtLines.Columns.Contains(c));
            if (sSort == null) return dtLines;
            DataView dvLines = dtLines.DefaultView;
            dvLines.Sort = sSort;
            return dvLines.ToTable();
        }

        /// <summary>
        /// A new table with the columns of dtSchema, except sExcluded, holding copies of the rows.
        /// </summary>
        private static DataTable CopyRows(IEnumerable<DataRow> rows, DataTable dtSchema, params string[] sExcluded)
        {
            // Only column names and types are carried over. Values are copied by column name, so
            // excluded columns are never read.
            DataTable dtCopy = new DataTable(dtSchema.TableName);
            foreach (DataColumn column in dtSchema.Columns)
            {
                if (!sExcluded.Contains(column.ColumnName)) dtCopy.Columns.Add(column.ColumnName, column.DataType);
            }
            foreach (DataRow row in rows)
            {
                dtCopy.Rows.Add(dtCopy.Columns.Cast<DataColumn>().Select(c => row[c.ColumnName]).ToArray());
            }
            // AcceptChanges leaves the copied rows unchanged instead of marked as Added.
            dtCopy.AcceptChanges();
            return dtCopy;
        }

        /// <summary>
        /// Makes the column decimal (the package matching reads it as decimal), whatever numeric
        /// type the driver gave.
        /// </summary>
        private static void EnsureDecimalColumn(DataTable dtRows, string sColumn)
        {
            // A missing column is added and filled with 0 for every row, so readers never find
            // DBNull in it.
            if (!dtRows.Columns.Contains(sColumn))
            {
                dtRows.Columns.Add(sColumn, typeof(decimal)).DefaultValue = 0M;
                foreach (DataRow row in dtRows.Rows) row[sColumn] = 0M;
                return;
            }
            // Otherwise a decimal twin column is filled, with null read as 0, the old column is
            // removed, and the new one is renamed and moved to the old position so column order
            // stays the same.
            DataColumn oldColumn = dtRows.Columns[sColumn];
            if (oldColumn.DataType == typeof(decimal)) return;
            int iOrdinal = oldColumn.Ordinal;
            DataColumn newColumn = dtRows.Columns.Add(sColumn + "_decimal", typeof(decimal));
            foreach (DataRow row in dtRows.Rows)
            {
                row[newColumn] = row.IsNull(oldColumn) ? 0M : Convert.ToDecimal(row[oldColumn], CultureInfo.InvariantCulture);
            }
            dtRows.Columns.Remove(oldColumn);
            newColumn.ColumnName = sColumn;
            newColumn.SetOrdinal(iOrdinal);
            dtRows.AcceptChanges();
        }

        /// <summary>
        /// Writes each column in table order through WriteDataColumn, skipping the names in
        /// sExcluded.
        /// </summary>
        private void WriteRowColumns(XmlWriter xmlWriter, DataRow row, params string[] sExcluded)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!sExcluded.Contains(column.ColumnName)) WriteDataColumn(xmlWriter, row, column);
            }
        }

        #endregion rows
    }
}
