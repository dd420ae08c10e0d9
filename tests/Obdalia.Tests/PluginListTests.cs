/*
 * Tests the plug-in's session, list and import jobs by seeding rows under random codes and
 * asserting on the XML each job returns and on what it logs. Each test builds a request for its
 * own user with Req, gets a plug-in through Connected or NewPlugin, then reads the response by
 * XPath. A shared _log list collects logging events, so a test can check that nothing, or exactly
 * one thing, was logged at Critical level. Transaction keys read from a list are fed back to
 * ImportTransactions, checking that keys from a list import as the same documents.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Pub.Integration;
using Xunit;
using static Obdalia.Tests.PluginTestSupport;

namespace Obdalia.Tests
{
    /// <summary>
    /// The plug-in's session and list jobs (Connect, Disconnect, GetParameterValues,
    /// TestConnection, GetPartnerList, GetAddressList, GetItemList, GetTransactionList) against the
    /// Sage 100 stand-in. Each test writes its own rows under random codes.
    /// </summary>
    public class PluginListTests
    {
        /// <summary>
        /// Password given to the user created for each test; xUnit builds a new class instance per
        /// test, so each test has its own user.
        /// </summary>
        private const string PASSWORD = "pw-1";
        private readonly string _sUser = CreateMasUser(PASSWORD);
        /// <summary>
        /// Receives every logging event of the plug-ins built with NewPlugin(_log); tests search it
        /// for Critical entries and read the exception from args[0].
        /// </summary>
        private readonly List<IntegrationLoggingEventArgs> _log = new List<IntegrationLoggingEventArgs>();

        /// <summary>
        /// Every request built here carries this test's user and password, followed by whatever
        /// P(...) parameters the test passes.
        /// </summary>
        private XmlNode Req(params string[] sParameters)
        {
            return Request(_sUser, PASSWORD, sParameters);
        }

        /// <summary>
        /// Connect returns null on success, so a non-null result fails the test here rather than in
        /// a later list call.
        /// </summary>
        private BSPBasePlugin Connected(XmlNode xmlRequest)
        {
            BSPBasePlugin oPlugin = NewPlugin(_log);
            Assert.Null(oPlugin.Connect(xmlRequest));
            return oPlugin;
        }

        [Fact]
        public void Connect_ReadsConfigurationWithoutLogin_GetParameterValuesNull_TestConnectionNoOp()
        {
            // A user that does not exist: Connect only reads the configuration, it does not log in.
            BSPBasePlugin oPlugin = NewPlugin(_log);
            // The user name gets a random suffix. This Connect returns null and nothing Critical
            // is logged, which only holds if Connect does not check the credentials.
            Assert.Null(oPlugin.Connect(Request("nobody" + UniqueCode(4), "x")));
            Assert.Null(oPlugin.GetParameterValues(Req()));
            // No result to check: the test only requires that TestConnection does not throw and
            // logs nothing Critical.
            oPlugin.TestConnection();
            Assert.DoesNotContain(_log, e => e.eventType == TraceEventType.Critical);
        }

        [Fact]
        public void Disconnect_LogsOutAndTheNextCallLogsInAgain()
        {
            string sCust = "D" + UniqueCode(6);
            Row("AR_Customer", "ARDivisionNo", "01", "CustomerNo", sCust, "CustomerName", "Disconnect test");
            XmlNode xmlRequest = Req(P("MatchName.Criteria", "Starts With"), P("MatchName.Value", sCust));
            BSPBasePlugin oPlugin = Connected(xmlRequest);
            // Single proves the login behind Connect worked before Disconnect is tested.
            Assert.Single(Values(oPlugin.GetPartnerList(xmlRequest), "//Partner", "PartnerNo"));

            // The pvxcom / WMI clean-up is Windows-only: it logs and Disconnect goes on.
            oPlugin.Disconnect();
            // The same request after Disconnect still returns the partner, so the plug-in must
            // open a new session on its own. PartnerNo is division, a dash, then the customer
            // number.
            Assert.Equal(new[] { "01-" + sCust }, Values(oPlugin.GetPartnerList(xmlRequest), "//Partner", "PartnerNo"));
            // A second Disconnect, after the re-login, must also pass without throwing.
            oPlugin.Disconnect();
        }

        [Fact]
        public void GetPartnerList_CustomersAndVendorsWithTheirFilters()
        {
            string sPrefix = UniqueCode(5);
            Row("AR_Customer", "ARDivisionNo", "01", "CustomerNo", sPrefix + "A", "CustomerName", "Alpha Stores");
            Row("AR_Customer", "ARDivisionNo", "02", "CustomerNo", sPrefix + "B", "CustomerName", "Beta Mart");
            // Holds the prefix but does not start with it, so a Starts With match must leave it
            // out.
            Row("AR_Customer", "ARDivisionNo", "01", "CustomerNo", "X" + sPrefix, "CustomerName", "Other");
            // Links bill-to 01-prefixA to sold-to 02-prefixB; the MasterBillTo filter below relies
            // on this row.
            Row("AR_BillToSoldTo", "BillToDivisionNo", "01", "BillToCustomerNo", sPrefix + "A", "SoldToDivisionNo", "02", "SoldToCustomerNo", sPrefix + "B");
            string sVendor = UniqueCode(6);
            Row("AP_Vendor", "APDivisionNo", "03", "VendorNo", sVendor, "VendorName", "Vendor Three");

            // The value is lower-cased while the codes are upper-case, so the match must ignore
            // case to find both customers.
            XmlNode xmlStarts = Req(P("MatchName.Criteria", "Starts With"), P("MatchName.Value", sPrefix.ToLower()));
            BSPBasePlugin oPlugin = Connected(xmlStarts);
            XmlNode xmlResponse = oPlugin.GetPartnerList(xmlStarts);
            // Sorted before comparing, so the test does not depend on the order the plug-in
            // returns.
            Assert.Equal(new[] { "01-" + sPrefix + "A", "02-" + sPrefix + "B" }, Values(xmlResponse, "ResponseData/Partner", "PartnerNo").OrderBy(s => s));
            Assert.Contains("Alpha Stores", Values(xmlResponse, "ResponseData/Partner", "PartnerName"));
            // A successful partner list carries an Info status; the transaction list below carries
            // none.
            Assert.Equal("Info", xmlResponse.SelectSingleNode("ResponseStatus/Status/@StatusSeverity").Value);

            // A fresh instance, with no Connect before it, logs in with the request's own configuration.
            Assert.Equal(2, Values(NewPlugin(_log).GetPartnerList(xmlStarts), "ResponseData/Partner", "PartnerNo").Count);

            // Division range and master bill-to narrow the same list.
            Assert.Equal(new[] { "02-" + sPrefix + "B" }, Values(oPlugin.GetPartnerList(Req(P("MatchName.Criteria", "StartsWith"),
                P("MatchName.Value", sPrefix), P("MatchDivisionNo.Criteria", "Range"), P("MatchDivisionNo.RangeFrom", "02"),
                P("MatchDivisionNo.RangeTo", "02"))), "//Partner", "PartnerNo"));
            // MasterBillTo prefixA keeps only customers sold to under that bill-to, which is
            // 02-prefixB through the AR_BillToSoldTo row.
            Assert.Equal(new[] { "02-" + sPrefix + "B" }, Values(oPlugin.GetPartnerList(Req(P("MatchName.Criteria", "Starts With"),
                P("MatchName.Value", sPrefix), P("MasterBillTo", sPrefix + "A"))), "//Partner", "PartnerNo"));

            // Vendors, matched on the end of the vendor number.
            Assert.Equal(new[] { "03-" + sVendor }, Values(oPlugin.GetPartnerList(Req(P("PartnerType", "Vendor"),
                P("MatchName.Criteria", "Ends With"), P("MatchName.Value", sVendor.Substring(1)))), "//Partner", "PartnerNo"));
        }

        [Fact]
        public void GetAddressList_ShipToAddressesOfTheMatchedCustomers()
        {
            string sCust = UniqueCode(7);
            // Only this ship-to has address fields; Store 2 and Other show that rows with just a
            // name are still listed.
            Row("SO_ShipToAddress", "ARDivisionNo", "01", "CustomerNo", sCust, "ShipToCode", "0001", "ShipToName", "Store 1",
                "ShipToAddress1", "1 Main St", "ShipToCity", "Springfield", "ShipToState", "IL", "ShipToZipCode", "62701");
            Row("SO_ShipToAddress", "ARDivisionNo", "01", "CustomerNo", sCust, "ShipToCode", "0002", "ShipToName", "Store 2");
            Row("SO_ShipToAddress", "ARDivisionNo", "01", "CustomerNo", "Z" + sCust, "ShipToCode", "0001", "ShipToName", "Other");

            // Substring(1, 5) cuts off the first character, so the value sits inside both sCust
            // and "Z" + sCust; Contains therefore matches two customers and all three ship-to
            // rows.
            XmlNode xmlRequest = Req(P("MatchName.Criteria", "Contains"), P("MatchName.Value", sCust.Substring(1, 5)));
            XmlNode xmlResponse = Connected(xmlRequest).GetAddressList(xmlRequest);

            XmlNodeList partners = xmlResponse.SelectNodes("ResponseData/Partner");
            // Each ship-to address becomes its own Partner, so one customer with two ship-tos
            // gives two entries.
            Assert.Equal(3, partners.Count);
            // Partner and ship-to code together pick one entry, because two entries share the
            // PartnerNo.
            XmlNode xmlStore1 = xmlResponse.SelectSingleNode("ResponseData/Partner[PartnerNo='01-" + sCust + "' and ShipToCode='0001']");
            Assert.Equal("Store 1", xmlStore1.SelectSingleNode("PartnerName").InnerText);
            Assert.Equal("1 Main St", xmlStore1.SelectSingleNode("ShipToAddress1").InnerText);
            Assert.Equal("62701", xmlStore1.SelectSingleNode("ShipToZipCode").InnerText);
        }

        [Fact]
        public void GetItemList_FiltersByItemTypeAndCode()
        {
            string sPrefix = "T" + UniqueCode(6);
            Row("CI_Item", "ItemCode", sPrefix + "F", "ItemCodeDesc", "Finished", "ProductType", "F");
            Row("CI_Item", "ItemCode", sPrefix + "R", "ItemCodeDesc", "Raw", "ProductType", "R");
            Row("CI_Item", "ItemCode", sPrefix + "D", "ItemCodeDesc", "Discontinued", "ProductType", "D");
            // Product type F, like the first item, but flagged inactive; only InactiveItem tells
            // the two apart.
            Row("CI_Item", "ItemCode", sPrefix + "I", "ItemCodeDesc", "Inactive", "ProductType", "F", "InactiveItem", "Y");

            XmlNode xmlAll = Req(P("MatchName.Criteria", "Starts With"), P("MatchName.Value", sPrefix));
            BSPBasePlugin oPlugin = Connected(xmlAll);
            // Discontinued items never; inactive ones not on version 4.50 (the stand-in's).
            Assert.Equal(new[] { sPrefix + "F", sPrefix + "R" }, Values(oPlugin.GetItemList(xmlAll), "ResponseData/Item", "ItemCode").OrderBy(s => s));

            // "Raw Material" has to select product type R: exactly one item comes back and its
            // ItemType is R.
            XmlNode xmlResponse = oPlugin.GetItemList(Req(P("ItemType", "Raw Material"), P("MatchName.Criteria", "Starts With"), P("MatchName.Value", sPrefix)));
            XmlNode xmlItem = xmlResponse.SelectSingleNode("ResponseData/Item");
            Assert.Single(xmlResponse.SelectNodes("ResponseData/Item").Cast<XmlNode>());
            Assert.Equal("R", xmlItem.SelectSingleNode("ItemType").InnerText);
            Assert.Equal("Raw", xmlItem.SelectSingleNode("ItemCodeDesc").InnerText);
        }

        [Fact]
        public void FailedLogin_IsLoggedWithTheSessionMessageAndRethrown()
        {
            BSPBasePlugin oPlugin = NewPlugin(_log);
            XmlNode xmlRequest = Request(_sUser, "wrong-password");
            // Connect is given the wrong password and its result is not checked; the login failure
            // has to surface on the first list call.
            oPlugin.Connect(xmlRequest);
            Exception ex = Assert.ThrowsAny<Exception>(() => oPlugin.GetItemList(xmlRequest));
            // Exactly one Critical event, and it carries the very exception the call threw, not a
            // copy or wrapper.
            IntegrationLoggingEventArgs oCritical = Assert.Single(_log, e => e.eventType == TraceEventType.Critical);
            Assert.Same(ex, oCritical.args[0]);
            Assert.Contains("login failed", ex.Message, StringComparison.OrdinalIgnoreCase);
            // The message names the user, so a failed login can be traced from the log alone.
            Assert.Contains(_sUser, ex.Message);
        }

        /// <summary>
        /// Reads only the first TransactionKey; ListKeys covers transactions that hold several.
        /// </summary>
        private static string Key(XmlNode xmlTransaction)
        {
            return xmlTransaction.SelectSingleNode("TransactionKey").InnerText;
        }

        [Fact]
        public void GetTransactionList_ListsInvoicesPostedInvoicesAndPurchaseOrdersWithKeysAndAmounts()
        {
            string sCust = UniqueCode(6);
            string sNo = UniqueCode(6);
            // TransactionAmount should be 100 + 20 + 8 + 5 - 3 = 130: taxable, non-taxable, tax
            // and freight added, discount taken off.
            Row("SO_InvoiceHeader", "InvoiceNo", "I" + sNo, "InvoiceType", "IN", "InvoiceDate", new DateTime(2024, 3, 1), "ARDivisionNo", "01",
                "CustomerNo", sCust, "OrderStatus", "N", "TaxableAmt", 100m, "NonTaxableAmt", 20m, "SalesTaxAmt", 8m, "FreightAmt", 5m, "DiscountAmt", 3m);
            // Posted invoice: 200 + 16 + 10 = 226, asserted as PI-H below.
            Row("AR_InvoiceHistoryHeader", "InvoiceNo", "H" + sNo, "InvoiceType", "IN", "InvoiceDate", new DateTime(2024, 2, 1), "ARDivisionNo", "01",
                "CustomerNo", sCust, "TaxableSalesAmt", 200m, "SalesTaxAmt", 16m, "FreightAmt", 10m);
            // Purchase order in vendor division 02: 300 + 24 + 12 = 336. The UDF revision number
            // has to be copied to the output.
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", "P" + sNo, "PurchaseOrderDate", new DateTime(2024, 6, 1), "OrderType", "S", "OrderStatus", "O",
                "APDivisionNo", "02", "VendorNo", sCust, "TaxableAmt", 300m, "SalesTaxAmt", 24m, "FreightAmt", 12m, "UDF_TC_REVISION_NO", "3");
            // Sales order with no amount columns; only its key SO-S is checked.
            Row("SO_SalesOrderHeader", "SalesOrderNo", "S" + sNo, "OrderDate", new DateTime(2024, 3, 1), "ARDivisionNo", "01", "CustomerNo", sCust);

            XmlNode xmlRequest = Req(P("DocumentType", "ALL"), P("MatchName.Criteria", "Starts With"), P("MatchName.Value", sCust));
            XmlNode xmlResponse = Connected(xmlRequest).GetTransactionList(xmlRequest);

            Assert.Equal("TcBspFrameworkResponse", xmlResponse.Name);
            // The list response is an XML document whose ResponseData carries a Mode attribute of
            // Xml.
            Assert.Equal("Xml", xmlResponse.SelectSingleNode("ResponseData/@Mode").Value);
            List<XmlNode> transactions = xmlResponse.SelectNodes("ResponseData/Transactions/Transaction").Cast<XmlNode>().ToList();
            // Each document once: not the invoice again as POAINV- or ASN-, nor the order as POA-.
            Assert.Equal(new[] { "IN-I" + sNo, "PI-H" + sNo, "PO-P" + sNo, "SO-S" + sNo }, transactions.Select(Key).OrderBy(s => s, StringComparer.Ordinal));

            XmlNode xmlInvoice = transactions.Single(t => Key(t) == "IN-I" + sNo);
            Assert.Equal(130m, decimal.Parse(xmlInvoice.SelectSingleNode("TransactionAmount").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("I" + sNo, xmlInvoice.SelectSingleNode("TransactionID").InnerText);
            // CustomerName holds the division and number (01-sCust), not a name.
            Assert.Equal("01-" + sCust, xmlInvoice.SelectSingleNode("CustomerName").InnerText);
            Assert.StartsWith("2024-03-01", xmlInvoice.SelectSingleNode("TransactionDate").InnerText);
            XmlNode xmlPosted = transactions.Single(t => Key(t) == "PI-H" + sNo);
            Assert.Equal(226m, decimal.Parse(xmlPosted.SelectSingleNode("TransactionAmount").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            XmlNode xmlPO = transactions.Single(t => Key(t) == "PO-P" + sNo);
            Assert.Equal(336m, decimal.Parse(xmlPO.SelectSingleNode("TransactionAmount").InnerText, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("3", xmlPO.SelectSingleNode("UDF_TC_REVISION_NO").InnerText);
            // For a purchase order CustomerName holds the vendor's division and number, 02 here.
            Assert.Equal("02-" + sCust, xmlPO.SelectSingleNode("CustomerName").InnerText);
            // Unlike the partner list, a successful transaction list carries no ResponseStatus at
            // all.
            Assert.Null(xmlResponse.SelectSingleNode("//ResponseStatus"));
        }

        [Fact]
        public void GetTransactionList_DateRangeStatusAndNumberRangeNarrowTheList()
        {
            string sVendor = UniqueCode(6);
            string sNo = UniqueCode(4);
            // Four orders: 100 in January; 200 and 300 in February; 400 in March with status X.
            // The status filters below treat X as complete.
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", sNo + "100", "PurchaseOrderDate", new DateTime(2024, 1, 10), "OrderStatus", "O", "APDivisionNo", "01", "VendorNo", sVendor);
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", sNo + "200", "PurchaseOrderDate", new DateTime(2024, 2, 10), "OrderStatus", "O", "APDivisionNo", "01", "VendorNo", sVendor);
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", sNo + "300", "PurchaseOrderDate", new DateTime(2024, 2, 20), "OrderStatus", "N", "APDivisionNo", "01", "VendorNo", sVendor);
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", sNo + "400", "PurchaseOrderDate", new DateTime(2024, 3, 10), "OrderStatus", "X", "APDivisionNo", "01", "VendorNo", sVendor);
            string sMatch = P("MatchName.Criteria", "Starts With") + P("MatchName.Value", sVendor);
            XmlNode xmlAll = Req(P("DocumentType", "Purchase Order"), sMatch);
            BSPBasePlugin oPlugin = Connected(xmlAll);

            // Completed orders are left out unless asked for.
            Assert.Equal(new[] { "PO-" + sNo + "100", "PO-" + sNo + "200", "PO-" + sNo + "300" },
                oPlugin.GetTransactionList(xmlAll).SelectNodes("//Transaction").Cast<XmlNode>().Select(Key).OrderBy(s => s));
            // Start and end dates are both inclusive. 1 to 29 February keeps 200 (10 February) and
            // 300 (20 February) and drops 100 (January) and 400 (March).
            Assert.Equal(new[] { "PO-" + sNo + "200", "PO-" + sNo + "300" }, oPlugin.GetTransactionList(Req(P("DocumentType", "Purchase Order"), sMatch,
                P("DocumentDate.StartDate", "2024-02-01"), P("DocumentDate.EndDate", "2024-02-29"))).SelectNodes("//Transaction").Cast<XmlNode>().Select(Key).OrderBy(s => s));
            // From 1 February with status Open: 200 has O and stays; 300 has N and is dropped; 400
            // has X and is dropped.
            Assert.Equal(new[] { "PO-" + sNo + "200" }, oPlugin.GetTransactionList(Req(P("DocumentType", "Purchase Order"), sMatch,
                P("DocumentDate.StartDate", "2024-02-01"), P("DocumentStatus", "Purchase Order:Open"))).SelectNodes("//Transaction").Cast<XmlNode>().Select(Key));
            // Asking for Complete returns the X order that the default list leaves out.
            Assert.Equal(new[] { "PO-" + sNo + "400" }, oPlugin.GetTransactionList(Req(P("DocumentType", "Purchase Order"), sMatch,
                P("DocumentStatus", "Purchase Order:Complete"))).SelectNodes("//Transaction").Cast<XmlNode>().Select(Key));
            // The range compares whole numbers as text: sNo+"150" to sNo+"300" holds 200 and 300
            // and leaves out 100 and 400.
            Assert.Equal(new[] { "PO-" + sNo + "200", "PO-" + sNo + "300" }, oPlugin.GetTransactionList(Req(P("DocumentType", "Purchase Order"), sMatch,
                P("DocumentNumber.Criteria", "Range"), P("DocumentNumber.RangeFrom", sNo + "150"), P("DocumentNumber.RangeTo", sNo + "300")))
                .SelectNodes("//Transaction").Cast<XmlNode>().Select(Key).OrderBy(s => s));

            // A start date after the end date is an error, logged and rethrown.
            Assert.ThrowsAny<Exception>(() => oPlugin.GetTransactionList(Req(P("DocumentType", "Purchase Order"), sMatch,
                P("DocumentDate.StartDate", "2024-03-01"), P("DocumentDate.EndDate", "2024-02-01"))));
            // The date check fails inside the call, and its exception is logged as Critical before
            // it reaches the caller.
            Assert.Contains(_log, e => e.eventType == TraceEventType.Critical && ((Exception)e.args[0]).Message.Contains("greater than the end date"));
            // A document type without a list gives none.
            Assert.Empty(oPlugin.GetTransactionList(Req(P("DocumentType", "Receipt of Goods"), sMatch)).SelectNodes("//Transaction"));
        }

        /// <summary>
        /// Every TransactionKey of the list, one string per Transaction (a consolidated ASN joins its keys with a space).
        /// </summary>
        private List<string> ListKeys(BSPBasePlugin oPlugin, params string[] sParameters)
        {
            // Keys of one transaction are joined with a space, and the list is sorted ordinally,
            // so a consolidated ASN compares as one string.
            return oPlugin.GetTransactionList(Req(sParameters)).SelectNodes("//Transaction").Cast<XmlNode>()
                .Select(t => string.Join(" ", t.SelectNodes("TransactionKey").Cast<XmlNode>().Select(k => k.InnerText))).OrderBy(s => s, StringComparer.Ordinal).ToList();
        }

        private XmlNode Import(BSPBasePlugin oPlugin, IEnumerable<string> sKeys)
        {
            // Splits the space-joined keys from ListKeys back into separate Value elements, so a
            // consolidated ASN is requested by each of its keys.
            string sKeyParameter = "<Parameter Type=\"String\" Name=\"TransactionKey\">" +
                string.Concat(sKeys.SelectMany(k => k.Split(' ')).Select(k => "<Value>" + k + "</Value>")) + "</Parameter>";
            return oPlugin.ImportTransactions(Req(sKeyParameter));
        }

        private static List<string> Sorted(XmlNode xmlNode, string sXPath)
        {
            // Ordinal order matches ListKeys, so lists and imports can be compared directly.
            return xmlNode.SelectNodes(sXPath).Cast<XmlNode>().Select(n => n.InnerText).OrderBy(s => s, StringComparer.Ordinal).ToList();
        }

        private const string IMPORTED_KEYS = "ResponseData/Transactions/Transaction/TransactionKey";

        [Fact]
        public void GetTransactionList_SalesOrdersAndBackOrders_EdiOrdersOnly_KeysImport()
        {
            string sCust = UniqueCode(6);
            string sNo = UniqueCode(6);
            // B is a back order (OrderType B); B and E have a customer PO number, M has none.
            Row("SO_SalesOrderHeader", "SalesOrderNo", "B" + sNo, "OrderType", "B", "ARDivisionNo", "01", "CustomerNo", sCust, "CustomerPONo", "EDI-1");
            Row("SO_SalesOrderHeader", "SalesOrderNo", "E" + sNo, "OrderType", "S", "ARDivisionNo", "01", "CustomerNo", sCust, "CustomerPONo", "EDI-2");
            Row("SO_SalesOrderHeader", "SalesOrderNo", "M" + sNo, "OrderType", "S", "ARDivisionNo", "01", "CustomerNo", sCust);
            string sMatch = P("MatchName.Criteria", "Starts With") + P("MatchName.Value", sCust);
            BSPBasePlugin oPlugin = Connected(Req(sMatch));

            List<string> listOrders = ListKeys(oPlugin, P("DocumentType", "Sales Order"), sMatch);
            Assert.Equal(new[] { "SO-B" + sNo, "SO-E" + sNo, "SO-M" + sNo }, listOrders);
            // The SalesOrder-BackOrder type keeps only OrderType B.
            Assert.Equal(new[] { "SO-B" + sNo }, ListKeys(oPlugin, P("DocumentType", "SalesOrder-BackOrder"), sMatch));
            // ImportEDIPOsOnly drops M, the one order without a CustomerPONo.
            Assert.Equal(new[] { "SO-B" + sNo, "SO-E" + sNo }, ListKeys(oPlugin, P("DocumentType", "Sales Order"), P("ImportEDIPOsOnly", "true"), sMatch));
            // Importing the listed keys gives back exactly the same keys.
            Assert.Equal(listOrders, Sorted(Import(oPlugin, listOrders), IMPORTED_KEYS));
        }

        [Fact]
        public void GetTransactionList_AdvanceShipNotices_ConsolidatedOnce_ShipStatus_KeysImport()
        {
            string sCust = UniqueCode(6);
            string sNo = UniqueCode(6);
            foreach (string sShipment in new[] { "A", "B", "C" })
            {
                bool bConsolidated = sShipment != "A";
                // A stands alone; B and C have DC consolidation with the same DC code, so they
                // form one ASN.
                Row("SO_InvoiceHeader", "InvoiceNo", sShipment + sNo, "ARDivisionNo", "01", "CustomerNo", sCust, "UDF_TC_ASN_TYPE", "No Pack",
                    "UDF_TC_ASN_CONSOLIDATION", bConsolidated ? "DC" : "", "UDF_TC_DC_CODE", bConsolidated ? "D" + sNo : "");
            }
            // Only invoice A has a tracking row, which is what makes it count as Shipped below.
            Row("SO_InvoiceTracking", "InvoiceNo", "A" + sNo, "PackageNo", "0001", "TrackingID", "1Z" + sNo);
            string sMatch = P("MatchName.Criteria", "Starts With") + P("MatchName.Value", sCust);
            BSPBasePlugin oPlugin = Connected(Req(sMatch));

            // B and C share one ASN by their DC consolidation: listed once, with both keys.
            List<string> listAsns = ListKeys(oPlugin, P("DocumentType", "Advance Ship Notice"), sMatch);
            Assert.Equal(new[] { "ASN-A" + sNo, "ASN-B" + sNo + " ASN-C" + sNo }, listAsns);
            Assert.Equal(new[] { "ASN-A" + sNo }, ListKeys(oPlugin, P("DocumentType", "Advance Ship Notice"), P("ShipStatus", "Shipped"), sMatch));
            XmlNode xmlImport = Import(oPlugin, listAsns);
            // The consolidated ASN comes back as one transaction keyed by its first invoice,
            // ASN-B; ASN-C has no transaction of its own.
            Assert.Equal(new[] { "ASN-A" + sNo, "ASN-B" + sNo }, Sorted(xmlImport, IMPORTED_KEYS));
            // Both consolidated invoices appear as orders under that one shipment.
            Assert.Equal(new[] { "B" + sNo, "C" + sNo }, Sorted(xmlImport, "//Transaction[TransactionKey='ASN-B" + sNo + "']/Shipment/Order/InvoiceNo"));
        }

        [Fact]
        public void GetTransactionList_PurchaseOrderAcknowledgements_NotReceived_POAckStatus_KeysImport()
        {
            string sVendor = UniqueCode(6);
            string sNo = UniqueCode(6);
            // N is new and O is open; R is open too but has a LastReceiptNo.
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", "N" + sNo, "OrderStatus", "N", "APDivisionNo", "01", "VendorNo", sVendor);
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", "O" + sNo, "OrderStatus", "O", "APDivisionNo", "01", "VendorNo", sVendor);
            Row("PO_PurchaseOrderHeader", "PurchaseOrderNo", "R" + sNo, "OrderStatus", "O", "APDivisionNo", "01", "VendorNo", sVendor, "LastReceiptNo", "R00001");
            string sMatch = P("MatchName.Criteria", "Starts With") + P("MatchName.Value", sVendor);
            BSPBasePlugin oPlugin = Connected(Req(sMatch));

            // A received order can not be acknowledged any more.
            List<string> listAcks = ListKeys(oPlugin, P("DocumentType", "Purchase Order Acknowledgement"), sMatch);
            Assert.Equal(new[] { "POA-N" + sNo, "POA-O" + sNo }, listAcks);
            // The acknowledgements import under the same keys they were listed with.
            Assert.Equal(listAcks, Sorted(Import(oPlugin, listAcks), IMPORTED_KEYS));
            // POAckStatus Open keeps the O order and drops the N order.
            Assert.Equal(new[] { "POA-O" + sNo }, ListKeys(oPlugin, P("DocumentType", "Purchase Order Acknowledgement"), P("POAckStatus", "Open"), sMatch));
        }

        /// <summary>
        /// Seeds two warehouses, one product line and two items on that line: item 1 (finished
        /// good, 100 in warehouse 1 and 40 in warehouse 2) and item 2 (raw material, 7 in warehouse
        /// 2 only). Returns the shared item prefix.
        /// </summary>
        private string SetUpInventory(out string sWarehouse1, out string sWarehouse2, out string sLine)
        {
            string sPrefix = "V" + UniqueCode(6);
            sWarehouse1 = UniqueCode(3);
            sWarehouse2 = UniqueCode(3);
            sLine = UniqueCode(4);
            Row("IM_Warehouse", "WarehouseCode", sWarehouse1, "WarehouseDesc", "Main");
            Row("IM_Warehouse", "WarehouseCode", sWarehouse2, "WarehouseDesc", "East");
            Row("IM_ProductLine", "ProductLine", sLine, "ProductLineDesc", "Test line");
            Row("CI_Item", "ItemCode", sPrefix + "1", "ItemCodeDesc", "Widget", "ProductLine", sLine, "ProductType", "F", "StandardUnitPrice", 9.5m);
            Row("CI_Item", "ItemCode", sPrefix + "2", "ItemCodeDesc", "Raw", "ProductLine", sLine, "ProductType", "R");
            // Committed should be 10 on sales order + 5 on back order = 15, and Available 100 - 15
            // = 85.
            Row("IM_ItemWarehouse", "ItemCode", sPrefix + "1", "WarehouseCode", sWarehouse1, "QuantityOnHand", 100m, "QuantityOnSalesOrder", 10m, "QuantityOnBackOrder", 5m);
            Row("IM_ItemWarehouse", "ItemCode", sPrefix + "1", "WarehouseCode", sWarehouse2, "QuantityOnHand", 40m);
            Row("IM_ItemWarehouse", "ItemCode", sPrefix + "2", "WarehouseCode", sWarehouse2, "QuantityOnHand", 7m);
            return sPrefix;
        }

        private static decimal Qty(XmlNode xmlWarehouse, string sName)
        {
            return decimal.Parse(xmlWarehouse.SelectSingleNode(sName).InnerText, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void InventoryReport_QuantitiesPerWarehouseOrSummed()
        {
            string sWhs1, sWhs2, sLine;
            string sPrefix = SetUpInventory(out sWhs1, out sWhs2, out sLine);
            string sFilters = P("ProcessingMode", "Inventory Report") + P("Warehouse", sWhs1 + "," + sWhs2) + P("ProductLine", sLine);
            // Finished Good leaves out item 2 (type R), so exactly one Item is expected.
            XmlNode xmlRequest = Req(sFilters, P("ProductType", "Finished Good"));
            BSPBasePlugin oPlugin = Connected(xmlRequest);

            XmlNode xmlResponse = oPlugin.GetTransactionList(xmlRequest);
            // The inventory report returns an Info status, unlike the transaction lists.
            Assert.Equal("Info", xmlResponse.SelectSingleNode("ResponseStatus/Status/@StatusSeverity").Value);
            XmlNode xmlItem = xmlResponse.SelectSingleNode("ResponseData/Catalog/Item");
            Assert.Single(xmlResponse.SelectNodes("ResponseData/Catalog/Item").Cast<XmlNode>());
            Assert.Equal(sPrefix + "1", xmlItem.SelectSingleNode("ItemCode").InnerText);
            XmlNode xmlMain = xmlItem.SelectSingleNode("Warehouse[WarehouseCode='" + sWhs1 + "']");
            Assert.Equal(100m, Qty(xmlMain, "QuantityOnHand"));
            Assert.Equal(15m, Qty(xmlMain, "Committed"));
            Assert.Equal(85m, Qty(xmlMain, "Available"));
            Assert.Equal(40m, Qty(xmlItem.SelectSingleNode("Warehouse[WarehouseCode='" + sWhs2 + "']"), "QuantityOnHand"));

            // Summed across the warehouses, one Warehouse per item; only the second warehouse.
            xmlResponse = oPlugin.GetTransactionList(Req(sFilters, P("SumQuantitiesAcrossWarehouses", "true")));
            XmlNode xmlSum = xmlResponse.SelectSingleNode("ResponseData/Catalog/Item[ItemCode='" + sPrefix + "1']/Warehouse");
            // Summed: 100 + 40 = 140 in the single Warehouse element.
            Assert.Equal(140m, Qty(xmlSum, "QuantityOnHand"));
            Assert.Single(xmlResponse.SelectNodes("ResponseData/Catalog/Item[ItemCode='" + sPrefix + "1']/Warehouse").Cast<XmlNode>());
            // Only warehouse 2 and every product type: both items have stock there, so both are
            // listed, in code order, without sorting in the test.
            xmlResponse = oPlugin.GetTransactionList(Req(P("ProcessingMode", "Inventory Report"), P("Warehouse", sWhs2), P("ProductLine", sLine),
                P("ProductType", "All"), P("SumQuantitiesAcrossWarehouses", "false")));
            Assert.Equal(new[] { sPrefix + "1", sPrefix + "2" }, Values(xmlResponse, "ResponseData/Catalog/Item", "ItemCode"));
        }

        [Fact]
        public void InventoryReport_UnknownWarehouseOrProductLineIsAnErrorStatus()
        {
            string sWhs = UniqueCode(3);
            string sLine = UniqueCode(4);
            // The deletes make sure the random codes do not exist, so both lookups must fail.
            Exec("DELETE FROM IM_Warehouse WHERE WarehouseCode = ?", sWhs);
            Exec("DELETE FROM IM_ProductLine WHERE ProductLine = ?", sLine);
            XmlNode xmlRequest = Req(P("ProcessingMode", "Inventory Report"), P("Warehouse", sWhs), P("ProductLine", sLine));

            XmlNode xmlResponse = Connected(xmlRequest).GetTransactionList(xmlRequest);

            List<XmlNode> statuses = xmlResponse.SelectNodes("ResponseStatus/Status").Cast<XmlNode>().ToList();
            // One error status per unknown filter, warehouse first and product line second; the
            // call returns them instead of throwing.
            Assert.Equal(2, statuses.Count);
            Assert.All(statuses, s => Assert.Equal("Error", s.Attributes["StatusSeverity"].Value));
            Assert.Equal("Warehouse '" + sWhs + "' doesn't exist in Sage 100.", statuses[0].Attributes["StatusMessage"].Value);
            Assert.Equal("ProductLine '" + sLine + "' doesn't exist in Sage 100.", statuses[1].Attributes["StatusMessage"].Value);
            // With a filter unknown, no items are listed at all.
            Assert.Empty(xmlResponse.SelectNodes("ResponseData/Catalog/Item"));
        }
    }
}
