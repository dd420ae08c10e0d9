/*
 * Drives the plug-in's ExportTransactions with AR invoices, AP invoices, receipts, new customers
 * and shipments, then checks the ResponseStatus entries and the rows the export wrote, read back
 * with PluginTestSupport.Query. Each test first writes its own customers, items, vendors or orders
 * under random codes from UniqueCode, so runs do not collide. Export wraps the transactions in one
 * ExportData parameter on a fresh plug-in and disconnects it afterwards. Single fails unless a
 * query returns exactly one row. The shipment test that switches on S/O batch entry sits in its
 * own collection, because it changes a module option every test reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Pub.Integration;
using Xunit;

namespace Obdalia.Tests
{
    /// <summary>
    /// ExportTransactions, the types other than the orders (shipments, invoices, receipts,
    /// customers), through the plug-in loaded as the framework loads it, against the Sage 100
    /// stand-in (source stubs/start.sh first). Each test writes its own rows as tcadmin and reads
    /// what the export wrote back through the DSN.
    /// </summary>
    public class PluginExportOtherTests
    {
        /// <summary>
        /// The same password goes to CreateMasUser and into every request, so the request logs in
        /// as the user the test just created.
        /// </summary>
        private const string PASSWORD = "d4-pw";
        /// <summary>
        /// Division for every customer and vendor row written here; transactions send it joined to
        /// the number, as "04-" plus the code, while the tables keep division and number in
        /// separate columns.
        /// </summary>
        private const string DIVISION = "04";

        /// <summary>
        /// Runs ExportTransactions with the given transactions on a new plug-in; the document
        /// numbers come from Sage 100 (the NextDocNumEmpty settings).
        /// </summary>
        internal static XmlNode Export(string sUser, string sTransactions, params string[] settings)
        {
            // Settings are a flat list of alternating names and values; these four NextDocNumEmpty
            // entries go out on every call, ahead of anything the caller adds.
            List<string> listSettings = new List<string>
            {
                "NEXTINVOICENO.NextDocNumEmpty", "true",
                "NEXTARINVOICENO.NextDocNumEmpty", "true",
                "NEXTAPINVOICENO.NextDocNumEmpty", "true",
                "NEXTRECEIPTNO.NextDocNumEmpty", "true"
            };
            // Caller settings are appended after the defaults, so a caller naming one of the four
            // sends a second Configuration parameter rather than replacing the first.
            listSettings.AddRange(settings);
            List<string> parameters = new List<string>();
            // Walks the list two entries at a time; the i + 1 < Count bound drops a trailing name
            // that has no value instead of reading past the end. For example, 11 entries give 5
            // parameters.
            for (int i = 0; i + 1 < listSettings.Count; i += 2)
                parameters.Add(PluginTestSupport.Parameter("Configuration", listSettings[i], listSettings[i + 1]));
            // sTransactions is inserted as raw XML without escaping, so callers must pass
            // well-formed Transaction elements; several may be joined, as the AP duplicate test
            // does.
            parameters.Add("<Parameter Type=\"String\" Name=\"ExportData\"><Transactions>" + sTransactions + "</Transactions></Parameter>");

            // NewPlugin is handed this list to collect the plug-in's logging events.
            List<IntegrationLoggingEventArgs> log = new List<IntegrationLoggingEventArgs>();
            // A new plug-in for each call, so no connection or setting carries over between Export
            // calls; ExportTransactions is called here without a separate Connect.
            BSPBasePlugin oPlugin = PluginTestSupport.NewPlugin(log);
            try
            {
                XmlNode xmlResponse = oPlugin.ExportTransactions(PluginTestSupport.Request(sUser, PASSWORD, parameters.ToArray()));
                // A response whose root is anything else fails here, before a caller looks for
                // statuses.
                Assert.Equal("TcBspFrameworkResponse", xmlResponse.Name);
                return xmlResponse;
            }
            finally
            {
                // Runs even when ExportTransactions throws or the assertion fails, so the plug-in
                // is always disconnected.
                oPlugin.Disconnect();
            }
        }

        /// <summary>
        /// Every transaction built here goes to account D4ACME; sBody is placed as raw XML right
        /// after AccountID.
        /// </summary>
        internal static string Transaction(string sType, string sBody)
        {
            return "<Transaction><TransactionType>" + sType + "</TransactionType><AccountID>D4ACME</AccountID>" + sBody + "</Transaction>";
        }

        /// <summary>
        /// Returns the Status elements in document order; the AP test depends on that order to tell
        /// the first transaction's status from the second's.
        /// </summary>
        internal static List<XmlElement> Statuses(XmlNode xmlResponse)
        {
            return xmlResponse.SelectNodes("ResponseStatus/Status").Cast<XmlElement>().ToList();
        }

        private static string Message(XmlElement xmlStatus)
        {
            return xmlStatus.GetAttribute("StatusMessage");
        }

        /// <summary>
        /// Writes an AR_Customer row in DIVISION under a random "D4C" code and returns only the
        /// customer number, without the division.
        /// </summary>
        private static string Customer()
        {
            string sCustomerNo = "D4C" + PluginTestSupport.UniqueCode(6);
            PluginTestSupport.Row("AR_Customer", "ARDivisionNo", DIVISION, "CustomerNo", sCustomerNo, "CustomerName", "D4 Test Customer", "City", "Springfield");
            return sCustomerNo;
        }

        /// <summary>
        /// sValuation goes to the CI_Item Valuation column; the tests pass "1" for plain items and
        /// "5" for the items they receive or ship in lots. Price and cost become StandardUnitPrice
        /// and StandardUnitCost.
        /// </summary>
        private static string Item(string sValuation, decimal dPrice, decimal dCost)
        {
            string sItemCode = "D4I" + PluginTestSupport.UniqueCode(8);
            PluginTestSupport.Row("CI_Item", "ItemCode", sItemCode, "ItemCodeDesc", "D4 item " + sValuation, "Valuation", sValuation,
                "StandardUnitPrice", dPrice, "StandardUnitCost", dCost);
            return sItemCode;
        }

        /// <summary>
        /// Writes an AP_Vendor row in DIVISION under a random "V" code and returns the number
        /// without the division.
        /// </summary>
        private static string Vendor()
        {
            string sVendorNo = "V" + PluginTestSupport.UniqueCode(6);
            PluginTestSupport.Row("AP_Vendor", "APDivisionNo", DIVISION, "VendorNo", sVendorNo, "VendorName", "D4 Test Vendor");
            return sVendorNo;
        }

        /// <summary>
        /// Runs a parameterised query and asserts exactly one row, so both a missing row and a
        /// duplicate fail before any column is read.
        /// </summary>
        private static DataRow Single(string sSql, params object[] values)
        {
            DataTable dt = PluginTestSupport.Query(sSql, values);
            Assert.Equal(1, dt.Rows.Count);
            return dt.Rows[0];
        }

        /// <summary>
        /// Trims because fixed-width text columns can come back padded with blanks;
        /// Convert.ToString turns DBNull into an empty string.
        /// </summary>
        private static string Text(DataRow row, string sColumn)
        {
            return Convert.ToString(row[sColumn]).Trim();
        }

        /// <summary>
        /// Convert.ToDecimal throws on DBNull, so a null numeric column fails the test at this
        /// point.
        /// </summary>
        private static decimal Number(DataRow row, string sColumn)
        {
            return Convert.ToDecimal(row[sColumn]);
        }

        [Fact]
        public void ARInvoice_IsCreatedForTheCustomerWithItsLine()
        {
            string sUser = PluginTestSupport.CreateMasUser(PASSWORD);
            string sCustomerNo = Customer();
            string sItemCode = Item("1", 3m, 1m);
            // The GL account number and its key are different values. The line sends the number in
            // sSalesAcctKey, and the detail row is expected to hold the key, so the export has to
            // look the account up.
            string sAccount = "4" + PluginTestSupport.UniqueCode(5);
            string sAccountKey = "K" + PluginTestSupport.UniqueCode(7);
            PluginTestSupport.Row("GL_Account", "AccountKey", sAccountKey, "Account", sAccount, "AccountDesc", "D4 sales");
            string sPONo = "D4AR" + PluginTestSupport.UniqueCode(8);

            // The customer goes out as "04-" plus the number, with invoice type CM dated
            // 2024-05-03. The line price of 3.50 differs from StandardUnitPrice 3, and
            // PriceVerification is set to assign the EDI price.
            XmlNode xmlResponse = Export(sUser, Transaction("AR Invoice",
                "<Header><sCustomerNo>" + DIVISION + "-" + sCustomerNo + "</sCustomerNo><sCustomerPONo>" + sPONo + "</sCustomerPONo>" +
                "<sInvoiceType>CM</sInvoiceType><dInvoiceDate>2024-05-03</dInvoiceDate><sComment>EDI AR</sComment></Header>" +
                "<Line><sItemCode>" + sItemCode + "</sItemCode><rQuantity>3</rQuantity><rPrice>3.50</rPrice><sSalesAcctKey>" + sAccount + "</sSalesAcctKey></Line>"),
                "PriceVerification", "Assign the EDI Unit Price (Warning)");

            // Requires exactly one Info status; statuses of other severities may also be present
            // without failing the test.
            XmlElement xmlStatus = Statuses(xmlResponse).Single(s => s.GetAttribute("StatusSeverity") == "Info");
            Assert.StartsWith("Successfully created AR Invoice #", Message(xmlStatus));
            // The invoice number is assigned by the export, so the header is found by customer and
            // PO number and its number is then compared with the end of the message.
            DataRow header = Single("SELECT InvoiceNo, InvoiceType, ARDivisionNo, InvoiceDate, Comment FROM AR_InvoiceHeader WHERE CustomerNo = ? AND CustomerPONo = ?", sCustomerNo, sPONo);
            Assert.Equal("CM", Text(header, "InvoiceType"));
            Assert.Equal(DIVISION, Text(header, "ARDivisionNo"));
            Assert.Equal(new DateTime(2024, 5, 3), Convert.ToDateTime(header["InvoiceDate"]));
            Assert.EndsWith("#" + Text(header, "InvoiceNo"), Message(xmlStatus));
            DataRow line = Single("SELECT ItemCode, Quantity, Price, SalesAcctKey FROM AR_InvoiceDetail WHERE InvoiceNo = ?", Text(header, "InvoiceNo"));
            Assert.Equal(sItemCode, Text(line, "ItemCode"));
            Assert.Equal(3m, Number(line, "Quantity"));
            // The EDI price of 3.50 is kept rather than the item's 3, as the PriceVerification
            // setting asks.
            Assert.Equal(3.5m, Number(line, "Price"));
            // Compared with the key, not with the account number that was sent.
            Assert.Equal(sAccountKey, Text(line, "SalesAcctKey"));
        }

        [Fact]
        public void APInvoice_IsCreated_AndTheSameVendorInvoiceAgainIsRefused()
        {
            string sUser = PluginTestSupport.CreateMasUser(PASSWORD);
            string sVendorNo = Vendor();
            string sItemCode = Item("1", 3m, 1.25m);
            // The test chooses the vendor invoice number, and the success message is expected to
            // carry it unchanged.
            string sInvoiceNo = "V" + PluginTestSupport.UniqueCode(9);
            string sTransaction = Transaction("AP Invoice",
                "<Header><sVendorNo>" + DIVISION + "-" + sVendorNo + "</sVendorNo><sInvoiceNo>" + sInvoiceNo + "</sInvoiceNo>" +
                "<dInvoiceDate>2024-05-04</dInvoiceDate><sComment>Vendor bill</sComment></Header>" +
                "<Line><sItemCode>" + sItemCode + "</sItemCode><rQuantity>20</rQuantity><rUnitCost>1.20</rUnitCost></Line>");

            // The same transaction twice in one request: the first should be created and the
            // second refused, because the vendor already has that invoice number.
            List<XmlElement> statuses = Statuses(Export(sUser, sTransaction + sTransaction));

            // Exactly two statuses, in transaction order: Info for the first, Error for the
            // second.
            Assert.Equal(2, statuses.Count);
            Assert.Equal("Info", statuses[0].GetAttribute("StatusSeverity"));
            Assert.Equal("Successfully created AP Invoice #" + sInvoiceNo, Message(statuses[0]));
            Assert.Equal("Error", statuses[1].GetAttribute("StatusSeverity"));
            // The error names the invoice number and the vendor as division-number, for example
            // "(04-V123456)".
            Assert.Equal(string.Format("Duplicate Vendor PO # ({0}) found for Vendor ({1}-{2}).", sInvoiceNo, DIVISION, sVendorNo), Message(statuses[1]));
            Assert.Equal("AP Invoice", statuses[1].GetAttribute("TransactionType"));
            // A single header row also shows that the refused duplicate wrote no second header.
            DataRow header = Single("SELECT APDivisionNo, VendorNo, Comment FROM AP_InvoiceHeader WHERE InvoiceNo = ?", sInvoiceNo);
            Assert.Equal(sVendorNo, Text(header, "VendorNo"));
            Assert.Equal("Vendor bill", Text(header, "Comment"));
            DataRow line = Single("SELECT ItemCode, Quantity, UnitCost FROM AP_InvoiceDetail WHERE InvoiceNo = ?", sInvoiceNo);
            Assert.Equal(20m, Number(line, "Quantity"));
            // The UnitCost comes from the line (1.20), not from the item's StandardUnitCost of
            // 1.25.
            Assert.Equal(1.2m, Number(line, "UnitCost"));
        }

        [Fact]
        public void ReceiptOfGoods_ReceivesThePurchaseOrdersLinesWithTheirLots()
        {
            string sUser = PluginTestSupport.CreateMasUser(PASSWORD);
            string sVendorNo = Vendor();
            string sBox = Item("1", 3m, 1.25m);
            string sLotItem = Item("5", 12m, 6m);
            string sPONo = "R" + PluginTestSupport.UniqueCode(6);
            PluginTestSupport.Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", sPONo, "APDivisionNo", DIVISION, "VendorNo", sVendorNo);
            PluginTestSupport.Row("PO_PurchaseOrderDetail", "PurchaseOrderNo", sPONo, "LineKey", "000001", "LineSeqNo", "000001", "ItemCode", sBox,
                "Valuation", "1", "QuantityOrdered", 20m, "OriginalQuantityOrdered", 20m, "UnitCost", 1.25m);
            PluginTestSupport.Row("PO_PurchaseOrderDetail", "PurchaseOrderNo", sPONo, "LineKey", "000002", "LineSeqNo", "000002", "ItemCode", sLotItem,
                "Valuation", "5", "QuantityOrdered", 8m, "OriginalQuantityOrdered", 8m, "UnitCost", 6m);

            XmlNode xmlResponse = Export(sUser, Transaction("Receipt of Goods",
                "<Header><sPurchaseOrderNo>" + sPONo + "</sPurchaseOrderNo><sComment>Dock 4</sComment></Header>" +
                "<Line><sItemCode>" + sBox + "</sItemCode><rQuantityReceived>15</rQuantityReceived></Line>" +
                "<Line><sItemCode>" + sLotItem + "</sItemCode><rQuantityReceived>8</rQuantityReceived>" +
                "<Lot><sLotSerialNo>LOT-R1</sLotSerialNo><rQuantityReceived>5</rQuantityReceived></Lot>" +
                "<Lot><sLotSerialNo>LOT-R2</sLotSerialNo><rQuantityReceived>3</rQuantityReceived></Lot></Line>"));

            // One status of any severity; the exact success text below shows that it reports
            // success.
            XmlElement xmlStatus = Statuses(xmlResponse).Single();
            // The receipt number is assigned by the export, so the header is found through the
            // purchase order number.
            DataRow header = Single("SELECT ReceiptType, ReceiptNo, VendorNo, Comment FROM PO_ReceiptHeader WHERE PurchaseOrderNo = ?", sPONo);
            string sReceiptNo = Text(header, "ReceiptNo");
            Assert.Equal(string.Format("Successfully created Receipt of Goods #{0} for PO #{1}", sReceiptNo, sPONo), Message(xmlStatus));
            Assert.Equal("G", Text(header, "ReceiptType"));
            Assert.Equal(sVendorNo, Text(header, "VendorNo"));
            Assert.Equal("Dock 4", Text(header, "Comment"));
            // Receipt lines point back to the order lines through OrderLineKey. Quantities are
            // formatted "0" so that 15.0000 compares as "15", giving "000001:15" and "000002:8".
            DataTable lines = PluginTestSupport.Query("SELECT OrderLineKey, ItemCode, QuantityReceived FROM PO_ReceiptDetail WHERE ReceiptType = 'G' AND ReceiptNo = ? ORDER BY OrderLineKey", sReceiptNo);
            Assert.Equal(new[] { "000001:15", "000002:8" },
                lines.Rows.Cast<DataRow>().Select(r => Text(r, "OrderLineKey") + ":" + Number(r, "QuantityReceived").ToString("0")).ToArray());
            // One tier row per lot, each with TierType 3, ordered by lot number: 5 of LOT-R1 and 3
            // of LOT-R2.
            DataTable lots = PluginTestSupport.Query("SELECT LotSerialNo, TierType, QuantityReceived FROM PO_ReceiptTierDistribution WHERE ReceiptType = 'G' AND ReceiptNo = ? ORDER BY LotSerialNo", sReceiptNo);
            Assert.Equal(new[] { "LOT-R1:3:5", "LOT-R2:3:3" },
                lots.Rows.Cast<DataRow>().Select(r => Text(r, "LotSerialNo") + ":" + Text(r, "TierType") + ":" + Number(r, "QuantityReceived").ToString("0")).ToArray());
        }

        [Fact]
        public void Receipt_ForAPurchaseOrderNotOnFile_IsRefusedWithTheDocumentsError()
        {
            string sUser = PluginTestSupport.CreateMasUser(PASSWORD);
            // This PO number is never written, so the lookup has to fail.
            string sPONo = "N" + PluginTestSupport.UniqueCode(6);

            // Uses the Receipt of Invoice type; the item code ANY is never checked because the
            // purchase order lookup fails first.
            XmlNode xmlResponse = Export(sUser, Transaction("Receipt of Invoice",
                "<Header><sPurchaseOrderNo>" + sPONo + "</sPurchaseOrderNo><sInvoiceNo>X1</sInvoiceNo></Header>" +
                "<Line><sItemCode>ANY</sItemCode><rQuantity>1</rQuantity></Line>"));

            XmlElement xmlStatus = Statuses(xmlResponse).Single();
            Assert.Equal("Error", xmlStatus.GetAttribute("StatusSeverity"));
            Assert.Equal("Receipt of Invoice", xmlStatus.GetAttribute("TransactionType"));
            // The message names the transaction type, the PO number, and the field and value that
            // failed.
            Assert.Equal(string.Format("Receipt of Invoice: Purchase Order '{0}' not found. (FieldName: PurchaseOrderNo Value: {0})", sPONo), Message(xmlStatus));
            // No receipt header exists for that PO, so the refusal wrote nothing.
            Assert.Empty(PluginTestSupport.Query("SELECT ReceiptNo FROM PO_ReceiptHeader WHERE PurchaseOrderNo = ?", sPONo).Rows);
        }

        [Fact]
        public void Customer_IsCreatedWithAShipToAddressAndAContact()
        {
            string sUser = PluginTestSupport.CreateMasUser(PASSWORD);
            // No customer number is sent; the export assigns one, and the test finds the row by
            // division and this unique name.
            string sName = "D4 New " + PluginTestSupport.UniqueCode(6);

            // sPrimaryShipToCode 0001 matches the code of the ShipTo element sent in the same
            // customer.
            XmlNode xmlResponse = Export(sUser, Transaction("Customer",
                "<Customer><sARDivisionNo>" + DIVISION + "</sARDivisionNo><sCustomerName>" + sName + "</sCustomerName>" +
                "<sAddressLine1>40 Oak Ave</sAddressLine1><sCity>Peoria</sCity><sState>IL</sState><sPrimaryShipToCode>0001</sPrimaryShipToCode>" +
                "<ShipTo><sShipToCode>0001</sShipToCode><sShipToName>D4 Warehouse</sShipToName><sShipToAddress1>41 Dock St</sShipToAddress1>" +
                "<sShipToCity>Peoria</sShipToCity><sShipToState>IL</sShipToState><sShipToZipCode>61603</sShipToZipCode></ShipTo>" +
                "<Contact><sContactCode>BUYER</sContactCode><sContactName>Pat Buyer</sContactName></Contact></Customer>"));

            XmlElement xmlStatus = Statuses(xmlResponse).Single();
            DataRow customer = Single("SELECT CustomerNo, City, PrimaryShipToCode FROM AR_Customer WHERE ARDivisionNo = ? AND CustomerName = ?", DIVISION, sName);
            string sCustomerNo = Text(customer, "CustomerNo");
            // The success message gives the new customer as division-number, as in "04-" plus the
            // assigned number.
            Assert.Equal(string.Format("Successfully created Customer #{0}-{1}", DIVISION, sCustomerNo), Message(xmlStatus));
            Assert.Equal("Peoria", Text(customer, "City"));
            Assert.Equal("0001", Text(customer, "PrimaryShipToCode"));
            // The ship-to row is keyed by division, customer and ship-to code.
            DataRow shipTo = Single("SELECT ShipToName, ShipToAddress1, ShipToZipCode FROM SO_ShipToAddress WHERE ARDivisionNo = ? AND CustomerNo = ? AND ShipToCode = '0001'", DIVISION, sCustomerNo);
            Assert.Equal("D4 Warehouse", Text(shipTo, "ShipToName"));
            Assert.Equal("41 Dock St", Text(shipTo, "ShipToAddress1"));
            Assert.Equal("61603", Text(shipTo, "ShipToZipCode"));
            // The contact is stored under code BUYER for the new customer.
            Assert.Equal("Pat Buyer", Text(Single("SELECT ContactName FROM AR_CustomerContact WHERE ARDivisionNo = ? AND CustomerNo = ? AND ContactCode = 'BUYER'", DIVISION, sCustomerNo), "ContactName"));
        }

        [Fact]
        public void Shipment_WithBothMultiBinSettingsOn_IsRefusedBeforeAnythingIsWritten()
        {
            string sUser = PluginTestSupport.CreateMasUser(PASSWORD);
            string sCustomerNo = Customer();
            string sLotItem = Item("5", 12m, 6m);
            string sSalesOrderNo = "M" + PluginTestSupport.UniqueCode(6);
            // The sales order for 5 of the lot item is written directly, so a refused shipment
            // would have an order to invoice.
            PluginTestSupport.Row("SO_SalesOrderHeader", "SalesOrderNo", sSalesOrderNo, "ARDivisionNo", DIVISION, "CustomerNo", sCustomerNo);
            PluginTestSupport.Row("SO_SalesOrderDetail", "SalesOrderNo", sSalesOrderNo, "LineKey", "000001", "LineSeqNo", "000001", "ItemCode", sLotItem,
                "Valuation", "5", "QuantityOrdered", 5m, "UnitPrice", 12m);

            // Both UseScanForceMultiBin and UseACSMultiBin are set to true in one request; that
            // combination is expected to be refused.
            XmlNode xmlResponse = Export(sUser, Transaction("Shipment",
                "<Shipment><Order><sSalesOrderNo>" + sSalesOrderNo + "</sSalesOrderNo><Pack><sTrackingID>1ZM" + sSalesOrderNo + "</sTrackingID>" +
                "<Item><sItemCode>" + sLotItem + "</sItemCode><rQuantity>5</rQuantity><Lot><sLotSerialNo>L1</sLotSerialNo><sBinNo>A1</sBinNo>" +
                "<rQuantityShipped>5</rQuantityShipped></Lot></Item></Pack></Order></Shipment>"),
                "UseScanForceMultiBin", "true", "UseACSMultiBin", "true");

            // First rather than Single: more than one status may come back, and only the first is
            // checked for the error.
            XmlElement xmlStatus = Statuses(xmlResponse).First();
            Assert.Equal("Error", xmlStatus.GetAttribute("StatusSeverity"));
            Assert.Contains("Cannot have multiple multibin framework settings enabled at once", Message(xmlStatus));
            // Neither an invoice for the order nor a tracking row for its tracking ID exists, so
            // the refusal came before anything was written.
            Assert.Empty(PluginTestSupport.Query("SELECT InvoiceNo FROM SO_InvoiceHeader WHERE SalesOrderNo = ?", sSalesOrderNo).Rows);
            Assert.Empty(PluginTestSupport.Query("SELECT InvoiceNo FROM SO_InvoiceTracking WHERE TrackingID = ?", "1ZM" + sSalesOrderNo).Rows);
        }
    }

    /// <summary>
    /// NAME links this definition to the Collection attribute below; the two strings must match
    /// exactly for the tests to run alone.
    /// </summary>
    [CollectionDefinition(NAME, DisableParallelization = true)]
    public class PluginShipmentCollection
    {
        // S/O batch entry is switched on for the shipment test only: no other test runs meanwhile.
        public const string NAME = "Plugin shipment (S/O batch entry)";
    }

    /// <summary>
    /// "Shipment": the pack-and-ship result becomes an S/O shipping invoice in a batch. Runs alone,
    /// as it switches on S/O batch entry for its time.
    /// </summary>
    [Collection(PluginShipmentCollection.NAME)]
    public class PluginExportShipmentTests
    {
        [Fact]
        public void Shipment_ShipsTheSalesOrderIntoABatchInvoiceWithALotAndTwoTrackedPackages()
        {
            // Uses the literals "d4-pw" and "04", which match the private PASSWORD and DIVISION of
            // PluginExportOtherTests that this class cannot reach.
            string sUser = PluginTestSupport.CreateMasUser("d4-pw");
            string sCustomerNo = "D4S" + PluginTestSupport.UniqueCode(6);
            PluginTestSupport.Row("AR_Customer", "ARDivisionNo", "04", "CustomerNo", sCustomerNo, "CustomerName", "D4 Ship Customer");
            string sLotItem = "D4L" + PluginTestSupport.UniqueCode(8);
            string sBox = "D4B" + PluginTestSupport.UniqueCode(8);
            PluginTestSupport.Row("CI_Item", "ItemCode", sLotItem, "Valuation", "5", "StandardUnitPrice", 12.5m);
            PluginTestSupport.Row("CI_Item", "ItemCode", sBox, "Valuation", "1", "StandardUnitPrice", 3m);
            string sSalesOrderNo = "S" + PluginTestSupport.UniqueCode(6);
            // The order asks for 10 of the lot item and 4 of the box; the shipment below ships 6
            // and 4.
            PluginTestSupport.Row("SO_SalesOrderHeader", "SalesOrderNo", sSalesOrderNo, "ARDivisionNo", "04", "CustomerNo", sCustomerNo, "CustomerPONo", "PO-" + sSalesOrderNo);
            PluginTestSupport.Row("SO_SalesOrderDetail", "SalesOrderNo", sSalesOrderNo, "LineKey", "000001", "LineSeqNo", "000001", "ItemCode", sLotItem,
                "Valuation", "5", "QuantityOrdered", 10m, "UnitPrice", 12.5m);
            PluginTestSupport.Row("SO_SalesOrderDetail", "SalesOrderNo", sSalesOrderNo, "LineKey", "000002", "LineSeqNo", "000002", "ItemCode", sBox,
                "Valuation", "1", "QuantityOrdered", 4m, "UnitPrice", 3m);
            // The batch number is chosen by the test: "D" plus four random characters.
            string sBatchNo = "D" + PluginTestSupport.UniqueCode(4);

            // Saves the current S/O BatchEntry value, or the absence of a row, so the finally
            // block can put back exactly what was there.
            DataTable options = PluginTestSupport.Query("SELECT BatchEntry FROM SY_ModuleOptions WHERE ModuleCode = 'S/O'");
            // Sets BatchEntry to Y for the duration of the export only.
            PluginTestSupport.Row("SY_ModuleOptions", "ModuleCode", "S/O", "BatchEntry", "Y");
            XmlNode xmlResponse;
            try
            {
                // Package 0001 holds 6 of the lot item from LOT-A and package 0002 holds all 4
                // boxes; each package has its own tracking ID, ending in 1 and in 2.
                xmlResponse = PluginExportOtherTests.Export(sUser, PluginExportOtherTests.Transaction("Shipment",
                    "<Shipment><sBatchNo>" + sBatchNo + "</sBatchNo><Order><sSalesOrderNo>" + sSalesOrderNo + "</sSalesOrderNo><sShipVia>UPS GROUND</sShipVia>" +
                    "<Pack><sPackageNo>0001</sPackageNo><sTrackingID>1ZD4" + sSalesOrderNo + "1</sTrackingID>" +
                    "<Item><sItemCode>" + sLotItem + "</sItemCode><rQuantity>6</rQuantity><Lot><sLotSerialNo>LOT-A</sLotSerialNo><rQuantityShipped>6</rQuantityShipped></Lot></Item></Pack>" +
                    "<Pack><sPackageNo>0002</sPackageNo><sTrackingID>1ZD4" + sSalesOrderNo + "2</sTrackingID>" +
                    "<Item><sItemCode>" + sBox + "</sItemCode><rQuantity>4</rQuantity></Item></Pack></Order></Shipment>"));
            }
            finally
            {
                // Restores the option before any assertion runs: it deletes the S/O row if none
                // existed, or writes back the saved value. This also runs when the export throws.
                if (options.Rows.Count == 0)
                    PluginTestSupport.Exec("DELETE FROM SY_ModuleOptions WHERE ModuleCode = 'S/O'");
                else
                    PluginTestSupport.Row("SY_ModuleOptions", "ModuleCode", "S/O", "BatchEntry", options.Rows[0][0]);
            }

            // The assertions come after the restore, so a failing check cannot leave batch entry
            // switched on.
            XmlElement xmlStatus = PluginExportOtherTests.Statuses(xmlResponse).Single();
            DataTable headers = PluginTestSupport.Query("SELECT InvoiceNo, BatchNo, CustomerNo, ShipVia FROM SO_InvoiceHeader WHERE SalesOrderNo = ?", sSalesOrderNo);
            Assert.Equal(1, headers.Rows.Count);
            string sInvoiceNo = headers.Rows[0]["InvoiceNo"].ToString();
            Assert.Equal(string.Format("Successfully created Invoice #{0} for SO #{1} in batch {2}", sInvoiceNo, sSalesOrderNo, sBatchNo), xmlStatus.GetAttribute("StatusMessage"));
            Assert.Equal(sBatchNo, headers.Rows[0]["BatchNo"].ToString());
            Assert.Equal(sCustomerNo, headers.Rows[0]["CustomerNo"].ToString());
            Assert.Equal("UPS GROUND", headers.Rows[0]["ShipVia"].ToString());
            // The batch must also be recorded as an active S/O batch.
            Assert.Equal(1, PluginTestSupport.Query("SELECT BatchNo FROM GL_CompanyActiveBatch WHERE ModuleCode = 'S/O' AND BatchNo = ?", sBatchNo).Rows.Count);

            // Ordered by OrderLineKey: the lot item ships 6 with 4 backordered (10 − 6 = 4), and
            // the box ships 4 with 0 backordered.
            DataTable lines = PluginTestSupport.Query("SELECT ItemCode, QuantityShipped, QuantityBackordered FROM SO_InvoiceDetail WHERE InvoiceNo = ? ORDER BY OrderLineKey", sInvoiceNo);
            Assert.Equal(new[] { sLotItem + ":6:4", sBox + ":4:0" }, lines.Rows.Cast<DataRow>()
                .Select(r => r["ItemCode"] + ":" + Convert.ToDecimal(r["QuantityShipped"]).ToString("0") + ":" + Convert.ToDecimal(r["QuantityBackordered"]).ToString("0")).ToArray());
            // One tier row for the lot item, with TierType 3 and 6 shipped from LOT-A.
            DataTable lots = PluginTestSupport.Query("SELECT LotSerialNo, TierType, QuantityShipped FROM SO_InvoiceTierDistribution WHERE InvoiceNo = ?", sInvoiceNo);
            Assert.Equal(new[] { "LOT-A:3:6" }, lots.Rows.Cast<DataRow>()
                .Select(r => r["LotSerialNo"] + ":" + r["TierType"] + ":" + Convert.ToDecimal(r["QuantityShipped"]).ToString("0")).ToArray());
            // One row for each package-and-item pair, ordered by package number.
            DataTable packages = PluginTestSupport.Query("SELECT PackageNo, ItemCode, Quantity FROM SO_PackageTrackingByItem WHERE InvoiceNo = ? ORDER BY PackageNo", sInvoiceNo);
            Assert.Equal(new[] { "0001:" + sLotItem + ":6", "0002:" + sBox + ":4" }, packages.Rows.Cast<DataRow>()
                .Select(r => r["PackageNo"] + ":" + r["ItemCode"] + ":" + Convert.ToDecimal(r["Quantity"]).ToString("0")).ToArray());
            // Each package keeps its own tracking ID.
            DataTable tracking = PluginTestSupport.Query("SELECT PackageNo, TrackingID FROM SO_InvoiceTracking WHERE InvoiceNo = ? ORDER BY PackageNo", sInvoiceNo);
            Assert.Equal(new[] { "0001:1ZD4" + sSalesOrderNo + "1", "0002:1ZD4" + sSalesOrderNo + "2" }, tracking.Rows.Cast<DataRow>()
                .Select(r => r["PackageNo"] + ":" + r["TrackingID"]).ToArray());
        }
    }
}
