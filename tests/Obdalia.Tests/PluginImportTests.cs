/*
 * Runs the plug-in's ImportTransactions for chosen TransactionKey values and checks the XML
 * documents it returns. Each test writes invoice, sales order or purchase order rows directly
 * under random numbers from No(). It then asks for them by prefixed keys: "IN-" for invoices,
 * "ASN-" for shipments, "PO-" and "POA-" for purchase orders and their acknowledgements, and "SO-"
 * for sales orders. Import connects a new plug-in with the same request it then imports and
 * disconnects it afterwards. Refusals and not-found keys come back as Status entries, which the
 * tests compare by severity and exact text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Pub.Integration;
using Xunit;
using static Obdalia.Tests.PluginTestSupport;

namespace Obdalia.Tests
{
    /// <summary>
    /// The plug-in's ImportTransactions job against the Sage 100 stand-in: whole documents for
    /// the TransactionKey values asked for. Each test writes its own rows under random numbers.
    /// </summary>
    public class PluginImportTests
    {
        private const string PASSWORD = "pw-2";
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own user and its own
        /// log list.
        /// </summary>
        private readonly string _sUser = CreateMasUser(PASSWORD);
        private readonly List<IntegrationLoggingEventArgs> _log = new List<IntegrationLoggingEventArgs>();

        /// <summary>
        /// Each key becomes one Value element inside a single TransactionKey parameter; keys are
        /// joined without escaping.
        /// </summary>
        private XmlNode Import(params string[] sKeys)
        {
            string sKeyParameter = "<Parameter Type=\"String\" Name=\"TransactionKey\">" +
                string.Concat(sKeys.Select(k => "<Value>" + k + "</Value>")) + "</Parameter>";
            XmlNode xmlRequest = Request(_sUser, PASSWORD, sKeyParameter);
            BSPBasePlugin oPlugin = NewPlugin(_log);
            // The request is passed to Connect and then again to ImportTransactions.
            oPlugin.Connect(xmlRequest);
            try
            {
                // Disconnect in the finally block still runs after this return, or when the import
                // throws.
                return oPlugin.ImportTransactions(xmlRequest);
            }
            finally
            {
                oPlugin.Disconnect();
            }
        }

        /// <summary>
        /// Seven random characters. Invoice takes the first four for the customer PO number, so a
        /// shorter code would make Substring throw.
        /// </summary>
        private static string No()
        {
            return UniqueCode(7);
        }

        /// <summary>
        /// Writes an IN invoice dated 2024-03-05 in division 01. ASN type, consolidation and DC
        /// code go to UDF columns and default to empty; an empty ASN type makes the invoice
        /// unusable as an ASN.
        /// </summary>
        private static void Invoice(string sInvoiceNo, string sCustomerNo, string sAsnType = "", string sConsolidation = "", string sDCCode = "")
        {
            Row("SO_InvoiceHeader", "InvoiceNo", sInvoiceNo, "InvoiceType", "IN", "InvoiceDate", new DateTime(2024, 3, 5),
                "ARDivisionNo", "01", "CustomerNo", sCustomerNo, "CustomerPONo", "PO-" + sInvoiceNo.Substring(0, 4), "ShipVia", "UPS",
                "UDF_TC_ASN_TYPE", sAsnType, "UDF_TC_ASN_CONSOLIDATION", sConsolidation, "UDF_TC_DC_CODE", sDCCode);
        }

        /// <summary>
        /// Ordered and shipped are both set to dQuantity, and ExtensionAmt is their product with
        /// the price; for example, 4 × 2.5 = 10.
        /// </summary>
        private static void InvoiceLine(string sInvoiceNo, string sLineKey, string sItemCode, decimal dQuantity, decimal dPrice)
        {
            Row("SO_InvoiceDetail", "InvoiceNo", sInvoiceNo, "LineKey", sLineKey, "LineSeqNo", sLineKey, "ItemCode", sItemCode,
                "ItemCodeDesc", "Desc " + sItemCode, "QuantityOrdered", dQuantity, "QuantityShipped", dQuantity, "UnitPrice", dPrice,
                "ExtensionAmt", dQuantity * dPrice);
        }

        /// <summary>
        /// InnerText of every match, in document order.
        /// </summary>
        private static List<string> Texts(XmlNode xmlNode, string sXPath)
        {
            return xmlNode.SelectNodes(sXPath).Cast<XmlNode>().Select(n => n.InnerText).ToList();
        }

        /// <summary>
        /// The severity is spliced into the XPath, and the messages are returned in document order.
        /// </summary>
        private static List<string> Statuses(XmlNode xmlResponse, string sSeverity)
        {
            return xmlResponse.SelectNodes("ResponseStatus/Status[@StatusSeverity='" + sSeverity + "']").Cast<XmlNode>()
                .Select(n => n.Attributes["StatusMessage"].Value).ToList();
        }

        [Fact]
        public void Invoice_WithTwoLines_ComesBackWhole()
        {
            string sInvoiceNo = No();
            Invoice(sInvoiceNo, "C1");
            InvoiceLine(sInvoiceNo, "000001", "WIDGET", 4, 2.5M);
            InvoiceLine(sInvoiceNo, "000002", "GADGET", 1, 10M);
            Row("SO_InvoiceTierDistribution", "InvoiceNo", sInvoiceNo, "LineKey", "000001", "LotSerialNo", "LOT-7", "QuantityShipped", 4);
            Row("SO_InvoiceTracking", "InvoiceNo", sInvoiceNo, "PackageNo", "0001", "TrackingID", "1Z999");

            // The "IN-" prefix plus the invoice number asks for the invoice document.
            XmlNode xmlResponse = Import("IN-" + sInvoiceNo);

            // The documents are expected under ResponseData with Mode='Xml'.
            XmlNode xmlTxn = xmlResponse.SelectSingleNode("ResponseData[@Mode='Xml']/Transactions/Transaction");
            Assert.Equal("Invoice", xmlTxn["TransactionType"].InnerText);
            Assert.Equal("IN-" + sInvoiceNo, xmlTxn["TransactionKey"].InnerText);
            Assert.Equal(sInvoiceNo, xmlTxn.SelectSingleNode("Header/InvoiceNo").InnerText);
            Assert.Equal("C1", xmlTxn.SelectSingleNode("Header/CustomerNo").InnerText);
            Assert.Equal(new[] { "WIDGET", "GADGET" }, Texts(xmlTxn, "Line/ItemCode"));
            // Parsed with the invariant culture because the XML writes decimals with a dot.
            Assert.Equal(4M, decimal.Parse(xmlTxn.SelectSingleNode("Line[1]/QuantityShipped").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(new[] { "LOT-7" }, Texts(xmlTxn, "Line[1]/Lot/LotSerialNo"));
            Assert.Empty(xmlTxn.SelectNodes("Line[2]/Lot"));
            Assert.Equal(new[] { "1Z999" }, Texts(xmlTxn, "Tracking/TrackingID"));
            // Exactly one transaction for the one key.
            Assert.Single(xmlResponse.SelectNodes("ResponseData/Transactions/Transaction"));
            Assert.Empty(Statuses(xmlResponse, "Error"));
        }

        [Fact]
        public void Shipment_PickAndPack_ComesBackGroupedIntoPackagesWithItemsAndLots()
        {
            string sInvoiceNo = No();
            // ASN type "Pick and Pack" is asked for with an "ASN-" key and comes back as type
            // "Pick & Pack ASN".
            Invoice(sInvoiceNo, "C2", "Pick and Pack");
            InvoiceLine(sInvoiceNo, "000001", "WIDGET", 3, 2M);
            InvoiceLine(sInvoiceNo, "000002", "GADGET", 2, 5M);
            Row("SO_InvoiceTierDistribution", "InvoiceNo", sInvoiceNo, "LineKey", "000001", "LotSerialNo", "LOT-A", "QuantityShipped", 3);
            Row("SO_InvoiceTracking", "InvoiceNo", sInvoiceNo, "PackageNo", "0001", "TrackingID", "TRK1");
            Row("SO_InvoiceTracking", "InvoiceNo", sInvoiceNo, "PackageNo", "0002", "TrackingID", "TRK2");
            Row("SO_PackageTrackingByItem", "InvoiceNo", sInvoiceNo, "PackageNo", "0001", "ItemCode", "WIDGET", "Quantity", 3);
            Row("SO_PackageTrackingByItem", "InvoiceNo", sInvoiceNo, "PackageNo", "0002", "ItemCode", "GADGET", "Quantity", 2);

            XmlNode xmlResponse = Import("ASN-" + sInvoiceNo);

            XmlNode xmlTxn = xmlResponse.SelectSingleNode("ResponseData/Transactions/Transaction");
            Assert.Equal("Pick & Pack ASN", xmlTxn["TransactionType"].InnerText);
            Assert.Equal("ASN-" + sInvoiceNo, xmlTxn["TransactionKey"].InnerText);
            XmlNode xmlOrder = xmlTxn.SelectSingleNode("Shipment/Order");
            Assert.Equal(sInvoiceNo, xmlOrder["InvoiceNo"].InnerText);
            // Packs come back in package-number order, each with its own tracking ID.
            Assert.Equal(new[] { "TRK1", "TRK2" }, Texts(xmlOrder, "Pack/TrackingID"));
            Assert.Equal(new[] { "WIDGET" }, Texts(xmlOrder, "Pack[1]/Item/ItemCode"));
            Assert.Equal(new[] { "GADGET" }, Texts(xmlOrder, "Pack[2]/Item/ItemCode"));
            Assert.Equal(3M, decimal.Parse(xmlOrder.SelectSingleNode("Pack[1]/Item/Quantity").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(new[] { "LOT-A" }, Texts(xmlOrder, "Pack[1]/Item/Lot/LotSerialNo"));
            Assert.Empty(xmlOrder.SelectNodes("Pack[2]/Item/Lot"));
            // PackQuantity for package 0002 is the 2 stored in SO_PackageTrackingByItem.
            Assert.Equal(2M, decimal.Parse(xmlOrder.SelectSingleNode("Pack[2]/PackQuantity").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Empty(Statuses(xmlResponse, "Error"));

            // Two packages of one item shipped on two lines: the second package takes what is
            // left of the first line, then the second line, and keeps its packed quantity.
            string sTwoLinesNo = No();
            Invoice(sTwoLinesNo, "C2", "Pick and Pack");
            InvoiceLine(sTwoLinesNo, "000001", "WIDGET", 3, 2M);
            InvoiceLine(sTwoLinesNo, "000002", "WIDGET", 1, 2M);
            Row("SO_InvoiceTracking", "InvoiceNo", sTwoLinesNo, "PackageNo", "0001", "TrackingID", "TRK3");
            Row("SO_InvoiceTracking", "InvoiceNo", sTwoLinesNo, "PackageNo", "0002", "TrackingID", "TRK4");
            Row("SO_PackageTrackingByItem", "InvoiceNo", sTwoLinesNo, "PackageNo", "0001", "ItemCode", "WIDGET", "Quantity", 2);
            Row("SO_PackageTrackingByItem", "InvoiceNo", sTwoLinesNo, "PackageNo", "0002", "ItemCode", "WIDGET", "Quantity", 2);

            xmlOrder = Import("ASN-" + sTwoLinesNo).SelectSingleNode("ResponseData/Transactions/Transaction/Shipment/Order");
            Assert.Equal(new[] { 2M, 2M }, Texts(xmlOrder, "Pack/PackQuantity").Select(s => decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture)));
            Assert.Equal(new[] { 1M, 1M }, Texts(xmlOrder, "Pack[2]/Item/Quantity").Select(s => decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void Shipments_WithTheSameDcConsolidation_ShareOneAsn_AndAMismatchIsAnError()
        {
            // The first two invoices share No Pack, consolidation DC and DC code DC9; the third
            // uses DC+BOL with the same DC; the fourth has no ASN type.
            string sFirst = No(), sSecond = No(), sOther = No(), sUntyped = No();
            Invoice(sFirst, "C3", "No Pack", "DC", "DC9");
            Invoice(sSecond, "C4", "No Pack", "DC", "DC9");
            Invoice(sOther, "C3", "No Pack", "DC+BOL", "DC9");
            Invoice(sUntyped, "C3");
            InvoiceLine(sFirst, "000001", "WIDGET", 1, 1M);
            InvoiceLine(sSecond, "000001", "GADGET", 2, 1M);

            // All four keys go in one request.
            XmlNode xmlResponse = Import("ASN-" + sFirst, "ASN-" + sSecond, "ASN-" + sOther, "ASN-" + sUntyped);

            XmlNode xmlTxn = xmlResponse.SelectSingleNode("ResponseData/Transactions/Transaction");
            // The two matching shipments merge into one ASN, and the other two produce no
            // transaction.
            Assert.Single(xmlResponse.SelectNodes("ResponseData/Transactions/Transaction"));
            Assert.Equal("No Pack ASN", xmlTxn["TransactionType"].InnerText);
            // The orders appear in key order inside the shared shipment.
            Assert.Equal(new[] { sFirst, sSecond }, Texts(xmlTxn, "Shipment/Order/InvoiceNo"));
            Assert.Equal(new[] { "GADGET" }, Texts(xmlTxn, "Shipment/Order[2]/Item/ItemCode"));
            // The mismatch is reported against the first shipment of the group, and the untyped
            // invoice is refused on its own.
            Assert.Equal(new[]
            {
                "ASN Consolidation for Shipment " + sOther + " does not match shipment " + sFirst + ".",
                "Shipment " + sUntyped + " can not be imported, ASN Type has not been defined."
            }, Statuses(xmlResponse, "Error"));
        }

        [Fact]
        public void PurchaseOrder_ComesBackWithItsLines_AndAnAcknowledgementOnlyBeforeReceipt()
        {
            // sPONo has never been received; sReceivedNo carries a LastReceiptNo.
            string sPONo = No(), sReceivedNo = No();
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", sPONo, "PurchaseOrderDate", new DateTime(2024, 4, 1), "APDivisionNo", "00", "VendorNo", "ACME");
            Row("PO_PurchaseOrderDetail", "PurchaseOrderNo", sPONo, "LineKey", "000001", "LineSeqNo", "1", "ItemCode", "BOLT", "QuantityOrdered", 100);
            Row("PO_PurchaseOrderDetail", "PurchaseOrderNo", sPONo, "LineKey", "000002", "LineSeqNo", "2", "ItemCode", "NUT", "QuantityOrdered", 200);
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", sReceivedNo, "APDivisionNo", "00", "VendorNo", "ACME", "LastReceiptNo", "R00001");

            // A PO and a POA for the same order, plus a POA for the received order.
            XmlNode xmlResponse = Import("PO-" + sPONo, "POA-" + sPONo, "POA-" + sReceivedNo);

            List<XmlNode> listTxns = xmlResponse.SelectNodes("ResponseData/Transactions/Transaction").Cast<XmlNode>().ToList();
            // The types follow request order; the received order yields no transaction, only an
            // error.
            Assert.Equal(new[] { "Purchase Order", "Purchase Order Acknowledgement" }, listTxns.Select(t => t["TransactionType"].InnerText));
            Assert.Equal("ACME", listTxns[0].SelectSingleNode("Header/VendorNo").InnerText);
            Assert.Equal(new[] { "BOLT", "NUT" }, Texts(listTxns[0], "Line/ItemCode"));
            Assert.Equal("POA-" + sPONo, listTxns[1]["TransactionKey"].InnerText);
            Assert.Equal(new[] { "Purchase Order " + sReceivedNo + " can not be acknowledged, it has already been received or invoiced." }, Statuses(xmlResponse, "Error"));
        }

        [Fact]
        public void PackAndShipSummary_KeepsTheSalesOrdersOfTheShipFilters_HeadersOnly()
        {
            // Three sales orders: UPS shipping today, FEDEX shipping today, and UPS shipping 30
            // days from now.
            string sUps = No(), sFedEx = No(), sLater = No();
            DateTime dtToday = DateTime.Today;
            Row("SO_SalesOrderHeader", "SalesOrderNo", sUps, "ARDivisionNo", "01", "CustomerNo", "C6", "ShipVia", "UPS", "ShipExpireDate", dtToday);
            Row("SO_SalesOrderHeader", "SalesOrderNo", sFedEx, "ARDivisionNo", "01", "CustomerNo", "C6", "ShipVia", "FEDEX", "ShipExpireDate", dtToday);
            Row("SO_SalesOrderHeader", "SalesOrderNo", sLater, "ARDivisionNo", "01", "CustomerNo", "C6", "ShipVia", "UPS", "ShipExpireDate", dtToday.AddDays(30));
            Row("SO_SalesOrderDetail", "SalesOrderNo", sUps, "LineKey", "000001", "ItemCode", "WIDGET", "QuantityOrdered", 1);

            string sKeys = "<Parameter Type=\"String\" Name=\"TransactionKey\"><Value>SO-" + sUps + "</Value><Value>SO-" + sFedEx +
                "</Value><Value>SO-" + sLater + "</Value></Parameter>";
            // ShipVia is sent as lowercase "ups" while the rows hold "UPS"; sUps still comes back,
            // so the match ignores case.
            XmlNode xmlRequest = Request(_sUser, PASSWORD, P("ProcessingMode", "PackAndShipWarehouseShippingSummary"),
                P("ShipDate", "Today"), P("ShipVia", "ups"), sKeys);
            BSPBasePlugin oPlugin = NewPlugin(_log);
            oPlugin.Connect(xmlRequest);
            XmlNode xmlResponse = oPlugin.ImportTransactions(xmlRequest);
            oPlugin.Disconnect();

            // Only sUps is kept: sFedEx fails the ShipVia filter and sLater fails the ship date.
            Assert.Equal(new[] { "SO-" + sUps }, Texts(xmlResponse, "ResponseData/Transactions/Transaction/TransactionKey"));
            Assert.Equal("Sales Order", xmlResponse.SelectSingleNode("ResponseData/Transactions/Transaction/TransactionType").InnerText);
            // Headers only, with no Line elements, even though sUps has a detail row.
            Assert.Empty(xmlResponse.SelectNodes("ResponseData/Transactions/Transaction/Line"));
            // Orders dropped by the filters raise no warnings.
            Assert.Empty(Statuses(xmlResponse, "Warning"));
        }

        [Fact]
        public void KeyThatMatchesNothing_BringsNoDocument()
        {
            // sMissing is used for both an invoice key and a sales order key that match nothing.
            string sInvoiceNo = No(), sMissing = No();
            Invoice(sInvoiceNo, "C5");
            InvoiceLine(sInvoiceNo, "000001", "WIDGET", 1, 1M);

            // The missing keys come before and after the one that exists.
            XmlNode xmlResponse = Import("IN-" + sMissing, "IN-" + sInvoiceNo, "SO-" + sMissing);

            // Only the existing invoice comes back; the missing keys do not stop it.
            Assert.Equal(new[] { "IN-" + sInvoiceNo }, Texts(xmlResponse, "ResponseData/Transactions/Transaction/TransactionKey"));
            // Each missing key gives a Warning, not an Error, in key order.
            Assert.Equal(new[] { "Transaction IN-" + sMissing + " was not found in Sage 100.", "Transaction SO-" + sMissing + " was not found in Sage 100." },
                Statuses(xmlResponse, "Warning"));
        }
    }
}
