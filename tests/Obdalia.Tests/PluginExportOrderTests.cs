/*
 * Runs the plug-in's ExportTransactions entry point for the order transaction types and checks
 * what it wrote to the MAS tables, which are read back through the DSN's SQL. The class fixture
 * seeds the customer, ship-to, vendor and items, and starts the web service host for the whole
 * test class. Each test builds a Transactions document from small string helpers and calls Export
 * or ExportWithHostNumber. Those helpers re-seed the rows, pass configuration pairs as parameters,
 * answer the plug-in's configuration and next-number events, and return the Status elements. Tests
 * then pick statuses by severity, take the sales order number from the status message, and query
 * the order, detail and purchase order tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Pub.Integration;
using TcMasWebService;
using Xunit;

namespace Obdalia.Tests
{
    /// <summary>
    /// The MAS data the order exports need, written through the DSN as tcadmin (PluginTestSupport):
    /// a MAS user, the company, a customer with a ship-to, two items (one with a primary vendor),
    /// the vendor; and the web service stand-in on 127.0.0.1 (the address of the test
    /// configuration's masws.IMasService endpoint). Needs the Sage 100 stand-in (stubs/start.sh).
    /// </summary>
    public class PluginExportOrderFixture : IDisposable
    {
        /// <summary>
        /// Password given to PluginTestSupport.CreateMasUser for the static User, and sent with
        /// every export request.
        /// </summary>
        public const string PASSWORD = "d3-pw";
        public const string DIVISION = "01";
        public const string CUSTOMER = "D3CUST";
        public const string ITEM1 = "D3-WIDGET";
        public const string ITEM2 = "D3-GADGET";
        public const string VENDOR = "D3VEND";
        /// <summary>
        /// Must match the masws.IMasService endpoint in the test configuration, or the "via Web
        /// Service" exports cannot reach the host started below.
        /// </summary>
        public const string WS_ADDRESS = "http://127.0.0.1:18093/MasService";

        /// <summary>
        /// Static, so the MAS user is created once per test run when the fixture type is first
        /// used, not once per fixture instance.
        /// </summary>
        public static readonly string User = PluginTestSupport.CreateMasUser(PASSWORD);

        /// <summary>
        /// Seeds the rows before starting the host, so the service already sees the customer and
        /// items when the first test calls it.
        /// </summary>
        public PluginExportOrderFixture()
        {
            EnsureData();
            MasWebServiceHost.Start(WS_ADDRESS);
        }

        /// <summary>
        /// Writes the rows (again: the stand-in's start script recreates the MAS database).
        /// </summary>
        public static void EnsureData()
        {
            PluginTestSupport.Row("SY_Company", "CompanyCode", PluginTestSupport.Company, "CompanyName", "Test company");
            // The customer is keyed by division and number, which Header joins as "01-D3CUST"; the
            // ship-to code "0001" is the one Header sends.
            PluginTestSupport.Row("AR_Customer", "ARDivisionNo", DIVISION, "CustomerNo", CUSTOMER, "CustomerName", "D3 Customer",
                "AddressLine1", "1 Main St", "City", "Springfield", "State", "IL", "ZipCode", "62701");
            PluginTestSupport.Row("SO_ShipToAddress", "ARDivisionNo", DIVISION, "CustomerNo", CUSTOMER, "ShipToCode", "0001",
                "ShipToName", "D3 Store 1", "ShipToAddress1", "2 Dock Rd", "ShipToCity", "Springfield", "ShipToState", "IL", "ShipToZipCode", "62702");
            PluginTestSupport.Row("AP_Vendor", "APDivisionNo", DIVISION, "VendorNo", VENDOR, "VendorName", "D3 Vendor");
            // ITEM1's StandardUnitPrice of 10 is the MAS price that the price verification test
            // compares with an EDI price of 12.
            PluginTestSupport.Row("CI_Item", "ItemCode", ITEM1, "ItemCodeDesc", "Widget", "StandardUnitPrice", 10.0, "StandardUnitCost", 4.0);
            // Only ITEM2 names a primary vendor, D3VEND, so it is the item whose drop-ship line
            // becomes a purchase order for that vendor.
            PluginTestSupport.Row("CI_Item", "ItemCode", ITEM2, "ItemCodeDesc", "Gadget", "StandardUnitPrice", 25.0, "StandardUnitCost", 11.0,
                "PrimaryAPDivisionNo", DIVISION, "PrimaryVendorNo", VENDOR);
        }

        /// <summary>
        /// Stops the host that the constructor started; xUnit calls this once, after every test in
        /// the class has run.
        /// </summary>
        public void Dispose()
        {
            MasWebServiceHost.Stop();
        }

        public static DataTable Query(string sSql, params object[] values)
        {
            return PluginTestSupport.Query(sSql, values);
        }
    }

    /// <summary>
    /// ExportTransactions, the order types: through the plug-in's entry point, against the Sage
    /// 100 stand-in; what the export wrote is read back with the DSN's SQL.
    /// </summary>
    public class PluginExportOrderTests : IClassFixture<PluginExportOrderFixture>
    {
        /// <summary>
        /// Builds a PO number from "D3" and the first 10 hex digits of a new GUID in upper case, 12
        /// characters in all, so runs do not trip the duplicate customer PO check.
        /// </summary>
        private static string NewPO()
        {
            return "D3" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper();
        }

        /// <summary>
        /// Concatenates raw markup with no escaping, so header and line strings can carry extra
        /// child elements. Every transaction goes out under the account ID D3ACME, which tests
        /// compare with the status AccountID.
        /// </summary>
        private static string Transaction(string sType, string sHeader, params string[] lines)
        {
            return "<Transaction><TransactionType>" + sType + "</TransactionType><AccountID>D3ACME</AccountID>" +
                   "<Header>" + sHeader + "</Header>" +
                   string.Concat(lines.Select(l => "<Line>" + l + "</Line>")) + "</Transaction>";
        }

        /// <summary>
        /// Sends the customer as division, hyphen and customer number, for example "01-D3CUST",
        /// with ship-to code 0001 from the seeded row.
        /// </summary>
        private static string Header(string sPO)
        {
            return "<sCustomerNo>" + PluginExportOrderFixture.DIVISION + "-" + PluginExportOrderFixture.CUSTOMER + "</sCustomerNo>" +
                   "<sCustomerPONo>" + sPO + "</sCustomerPONo><sShipToCode>0001</sShipToCode>";
        }

        /// <summary>
        /// Invariant culture keeps the decimal point, so 2.5 is written as "2.5" whatever the
        /// machine's culture. sExtra is appended after rQuantity, for example a comment, DropShip
        /// flag or unit price.
        /// </summary>
        private static string Line(string sItem, double dQuantity, string sExtra = "")
        {
            return "<sItemCode>" + sItem + "</sItemCode><rQuantity>" + dQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</rQuantity>" + sExtra;
        }

        /// <summary>
        /// Runs ExportTransactions on a new plug-in and returns the Status elements; the sales
        /// order numbers come from the business object (NEXTSALESORDERNO.NextDocNumEmpty).
        /// </summary>
        private static List<XmlElement> Export(string sTransactions, params string[] settings)
        {
            // A null next number makes the plug-in take sales order numbers from the business
            // object rather than from the host.
            return ExportWithHostNumber(null, sTransactions, settings);
        }

        /// <summary>
        /// With sNextNumber, the host answers the next sales order number instead.
        /// </summary>
        private static List<XmlElement> ExportWithHostNumber(string sNextNumber, string sTransactions, params string[] settings)
        {
            // Settings are flat key/value pairs. NEXTSALESORDERNO.NextDocNumEmpty is "true" only
            // when no host number is given, and drop-ship PO numbers always come from the business
            // object. The caller's pairs are appended after these.
            List<string> settingList = new List<string> { "NEXTSALESORDERNO.NextDocNumEmpty", sNextNumber == null ? "true" : "false", "NEXTDROPSHIPPONO.NextDocNumEmpty", "true" };
            settingList.AddRange(settings);
            // Re-seeds before every export, so each test finds the customer, items and vendor even
            // if the database was recreated after the fixture ran.
            PluginExportOrderFixture.EnsureData();
            List<string> parameters = new List<string>();
            // Walks the list two entries at a time, so an odd trailing key with no value is
            // skipped.
            for (int i = 0; i + 1 < settingList.Count; i += 2)
                parameters.Add(PluginTestSupport.Parameter("Configuration", settingList[i], settingList[i + 1]));
            XmlDocument xmlExportData = new XmlDocument();
            XmlElement xmlParameter = xmlExportData.CreateElement("Parameter");
            xmlParameter.SetAttribute("Type", "String");
            xmlParameter.SetAttribute("Name", "ExportData");
            // InnerXml parses the transactions, so malformed markup throws here, before the
            // plug-in is created.
            xmlParameter.InnerXml = "<Transactions>" + sTransactions + "</Transactions>";
            parameters.Add(xmlParameter.OuterXml);

            BSPBasePlugin oPlugin = PluginTestSupport.NewPlugin(null);
            // The plug-in asks the host for a transaction configuration; an empty one with Success
            // set lets the export go on.
            oPlugin.OnRequestTransactionConfiguration += (s, e) => { e.Configuration = string.Empty; e.Success = true; };
            // Returns sNextNumber, which is null for Export. It matters when NextDocNumEmpty is
            // "false", as in the existing-order test.
            oPlugin.OnRequestNextDocumentNumber += (s, e) => { e.NextDocumentNumber = sNextNumber; e.Success = true; };
            try
            {
                // The request carries the fixture's MAS user and password, with the configuration
                // pairs and ExportData as parameters.
                XmlNode xmlResponse = oPlugin.ExportTransactions(
                    PluginTestSupport.Request(PluginExportOrderFixture.User, PluginExportOrderFixture.PASSWORD, parameters.ToArray()));
                Assert.Equal("TcBspFrameworkResponse", xmlResponse.Name);
                // A response without Xml-mode ResponseData fails the test before any status is
                // read.
                Assert.NotNull(xmlResponse.SelectSingleNode("ResponseData[@Mode='Xml']"));
                return xmlResponse.SelectNodes("ResponseStatus/Status").Cast<XmlElement>().ToList();
            }
            finally
            {
                // Runs even when an assertion above fails, so each test's plug-in is disconnected.
                oPlugin.Disconnect();
            }
        }

        /// <summary>
        /// Takes the text of sFormat before "{0}" as the prefix, asserts the status message starts
        /// with it, and returns the word that follows. With "Successfully created SO #{0}" and the
        /// message "Successfully created SO #X and more", it returns X. A format without "{0}"
        /// makes Substring throw.
        /// </summary>
        private static string SalesOrderNo(XmlElement xmlStatus, string sFormat)
        {
            string sPrefix = sFormat.Substring(0, sFormat.IndexOf("{0}"));
            string sMessage = xmlStatus.GetAttribute("StatusMessage");
            Assert.StartsWith(sPrefix, sMessage);
            return sMessage.Substring(sPrefix.Length).Split(' ')[0];
        }

        /// <summary>
        /// Asserts exactly one status of the severity. On failure the message lists every status as
        /// "severity: message" joined by " | ".
        /// </summary>
        private static XmlElement Single(List<XmlElement> statuses, string sSeverity)
        {
            List<XmlElement> matches = statuses.Where(s => s.GetAttribute("StatusSeverity") == sSeverity).ToList();
            Assert.True(matches.Count == 1, string.Join(" | ", statuses.Select(s => s.GetAttribute("StatusSeverity") + ": " + s.GetAttribute("StatusMessage"))));
            return matches[0];
        }

        /// <summary>
        /// A two-line PO becomes one sales order. The header keeps division, customer, PO and
        /// ship-to; the lines keep LineKey order, quantities 5 and 2, and the second line's
        /// comment.
        /// </summary>
        [Fact]
        public void PurchaseOrder_WithTwoLines_CreatesTheSalesOrder()
        {
            string sPO = NewPO();
            List<XmlElement> statuses = Export(Transaction("Purchase Order", Header(sPO),
                Line(PluginExportOrderFixture.ITEM1, 5), Line(PluginExportOrderFixture.ITEM2, 2, "<sCommentText>fragile</sCommentText>")));

            XmlElement xmlStatus = Single(statuses, "Info");
            Assert.Equal("D3ACME", xmlStatus.GetAttribute("AccountID"));
            Assert.Equal("Purchase Order", xmlStatus.GetAttribute("TransactionType"));
            string sSalesOrderNo = SalesOrderNo(xmlStatus, "Successfully created SO #{0}");

            DataTable oHeader = PluginExportOrderFixture.Query(
                "SELECT ARDivisionNo, CustomerNo, CustomerPONo, ShipToCode FROM SO_SalesOrderHeader WHERE SalesOrderNo = ?", sSalesOrderNo);
            Assert.Equal(1, oHeader.Rows.Count);
            Assert.Equal(PluginExportOrderFixture.DIVISION, oHeader.Rows[0]["ARDivisionNo"]);
            Assert.Equal(PluginExportOrderFixture.CUSTOMER, oHeader.Rows[0]["CustomerNo"]);
            Assert.Equal(sPO, oHeader.Rows[0]["CustomerPONo"]);
            Assert.Equal("0001", oHeader.Rows[0]["ShipToCode"]);

            DataTable oLines = PluginExportOrderFixture.Query(
                "SELECT ItemCode, QuantityOrdered, CommentText FROM SO_SalesOrderDetail WHERE SalesOrderNo = ? ORDER BY LineKey", sSalesOrderNo);
            Assert.Equal(2, oLines.Rows.Count);
            Assert.Equal(PluginExportOrderFixture.ITEM1, oLines.Rows[0]["ItemCode"]);
            Assert.Equal(5m, Convert.ToDecimal(oLines.Rows[0]["QuantityOrdered"]));
            Assert.Equal(PluginExportOrderFixture.ITEM2, oLines.Rows[1]["ItemCode"]);
            Assert.Equal(2m, Convert.ToDecimal(oLines.Rows[1]["QuantityOrdered"]));
            Assert.Equal("fragile", oLines.Rows[1]["CommentText"]);
        }

        /// <summary>
        /// The same transaction is sent twice. The first creates the order and the second gets the
        /// duplicate customer PO error, so only one header carries that PO.
        /// </summary>
        [Fact]
        public void PurchaseOrder_SentTwice_IsRefusedAsDuplicate()
        {
            string sPO = NewPO();
            string sTransaction = Transaction("Purchase Order", Header(sPO), Line(PluginExportOrderFixture.ITEM1, 1));
            Single(Export(sTransaction), "Info");

            // The expected text is built from the PO and the division-customer pair, so any change
            // in the plug-in's wording fails this assertion.
            XmlElement xmlError = Single(Export(sTransaction), "Error");
            Assert.Equal(string.Format("Duplicate Customer PO # ({0}) found for Customer ({1}-{2}).", sPO, PluginExportOrderFixture.DIVISION, PluginExportOrderFixture.CUSTOMER),
                xmlError.GetAttribute("StatusMessage"));
            Assert.Equal(1, PluginExportOrderFixture.Query("SELECT SalesOrderNo FROM SO_SalesOrderHeader WHERE CustomerPONo = ?", sPO).Rows.Count);
        }

        /// <summary>
        /// The first order's number is fed back as the host's next number for a second PO. The
        /// plug-in must refuse it, and the first order must keep its single ITEM1 line and not gain
        /// ITEM2 with quantity 9.
        /// </summary>
        [Fact]
        public void PurchaseOrder_NextNumberOfAnExistingOrder_IsRefusedAndTheOrderKept()
        {
            string sSalesOrderNo = SalesOrderNo(Single(Export(Transaction("Purchase Order", Header(NewPO()), Line(PluginExportOrderFixture.ITEM1, 1))), "Info"),
                "Successfully created SO #{0}");

            XmlElement xmlError = Single(ExportWithHostNumber(sSalesOrderNo, Transaction("Purchase Order", Header(NewPO()), Line(PluginExportOrderFixture.ITEM2, 9))), "Error");
            Assert.Contains("Sales Order " + sSalesOrderNo + " already exists", xmlError.GetAttribute("StatusMessage"));
            DataTable oLines = PluginExportOrderFixture.Query("SELECT ItemCode FROM SO_SalesOrderDetail WHERE SalesOrderNo = ?", sSalesOrderNo);
            Assert.Equal(1, oLines.Rows.Count);
            Assert.Equal(PluginExportOrderFixture.ITEM1, oLines.Rows[0]["ItemCode"]);
        }

        /// <summary>
        /// A change for a PO that has an order updates that same order number. A change for a PO
        /// with none creates an order and reports it with a different message.
        /// </summary>
        [Fact]
        public void PurchaseOrderChange_UpdatesTheOrderOfThatPO_OrCreatesOne()
        {
            string sPO = NewPO();
            string sSalesOrderNo = SalesOrderNo(Single(Export(Transaction("Purchase Order", Header(sPO), Line(PluginExportOrderFixture.ITEM1, 3))), "Info"),
                "Successfully created SO #{0}");

            // The change raises the quantity of the order's line and adds a line.
            List<XmlElement> statuses = Export(Transaction("Purchase Order Change", Header(sPO),
                Line(PluginExportOrderFixture.ITEM1, 7), Line(PluginExportOrderFixture.ITEM2, 1)));
            Assert.Equal(sSalesOrderNo, SalesOrderNo(Single(statuses, "Info"), "Successfully updated SO #{0}"));
            DataTable oLines = PluginExportOrderFixture.Query(
                "SELECT ItemCode, QuantityOrdered FROM SO_SalesOrderDetail WHERE SalesOrderNo = ? ORDER BY LineKey", sSalesOrderNo);
            Assert.Equal(2, oLines.Rows.Count);
            // The ITEM1 line is updated in place from 3 to 7, not added again, since the line
            // count is 2 and ITEM2 is second in LineKey order.
            Assert.Equal(7m, Convert.ToDecimal(oLines.Rows[0]["QuantityOrdered"]));
            Assert.Equal(PluginExportOrderFixture.ITEM2, oLines.Rows[1]["ItemCode"]);

            // A change of a PO with no order creates the order.
            string sNewPO = NewPO();
            statuses = Export(Transaction("Purchase Order Change", Header(sNewPO), Line(PluginExportOrderFixture.ITEM1, 1)));
            // This longer format goes through the same prefix logic, so the number is the word
            // after "SO #".
            string sNewOrder = SalesOrderNo(Single(statuses, "Info"),
                "Purchase Order number and Store Number was not found. A new Sales Order was created with SO #{0}");
            Assert.Equal(sNewPO, PluginExportOrderFixture.Query("SELECT CustomerPONo FROM SO_SalesOrderHeader WHERE SalesOrderNo = ?", sNewOrder).Rows[0][0]);
        }

        /// <summary>
        /// With CreateDropShipPO on, the line flagged DropShip produces a drop-ship purchase order
        /// tied to the sales order.
        /// </summary>
        [Fact]
        public void PurchaseOrder_DropShipLine_CreatesTheVendorsPurchaseOrder()
        {
            string sPO = NewPO();
            List<XmlElement> statuses = Export(Transaction("Purchase Order", Header(sPO),
                Line(PluginExportOrderFixture.ITEM1, 4), Line(PluginExportOrderFixture.ITEM2, 6, "<DropShip>Y</DropShip>")),
                "CreateDropShipPO", "true");

            List<XmlElement> infos = statuses.Where(s => s.GetAttribute("StatusSeverity") == "Info").ToList();
            // Expects two Info statuses, the sales order first and then the drop-ship PO, and uses
            // their order below.
            Assert.True(infos.Count == 2, string.Join(" | ", statuses.Select(s => s.GetAttribute("StatusMessage"))));
            string sSalesOrderNo = SalesOrderNo(infos[0], "Successfully created SO #{0}");
            Assert.StartsWith("Created Drop Ship PO based on SO #" + sSalesOrderNo, infos[1].GetAttribute("StatusMessage"));

            DataTable oPO = PluginExportOrderFixture.Query(
                "SELECT PurchaseOrderNo, OrderType, APDivisionNo, VendorNo FROM PO_PurchaseOrderHeader WHERE SalesOrderNo = ?", sSalesOrderNo);
            Assert.Equal(1, oPO.Rows.Count);
            // The PO has order type "D" and goes to ITEM2's primary vendor from CI_Item. It has
            // only the drop-ship line: ITEM2 with quantity 6, not ITEM1.
            Assert.Equal("D", oPO.Rows[0]["OrderType"]);
            Assert.Equal(PluginExportOrderFixture.VENDOR, oPO.Rows[0]["VendorNo"]);
            DataTable oPOLines = PluginExportOrderFixture.Query(
                "SELECT ItemCode, QuantityOrdered FROM PO_PurchaseOrderDetail WHERE PurchaseOrderNo = ?", oPO.Rows[0]["PurchaseOrderNo"]);
            Assert.Equal(1, oPOLines.Rows.Count);
            Assert.Equal(PluginExportOrderFixture.ITEM2, oPOLines.Rows[0]["ItemCode"]);
            Assert.Equal(6m, Convert.ToDecimal(oPOLines.Rows[0]["QuantityOrdered"]));
        }

        /// <summary>
        /// A type the plug-in does not handle gets an Error status that keeps the transaction's
        /// type. The integration version text between the two checked ends is not fixed by the
        /// test.
        /// </summary>
        [Fact]
        public void UnknownTransactionType_GetsItsErrorStatus()
        {
            List<XmlElement> statuses = Export(Transaction("Purchase Order Cancellation", Header(NewPO()), Line(PluginExportOrderFixture.ITEM1, 1)));
            XmlElement xmlError = Single(statuses, "Error");
            Assert.StartsWith("Invalid Export Transaction type (Sage 100 Integration version ", xmlError.GetAttribute("StatusMessage"));
            // The expected suffix has two spaces after the colon.
            Assert.EndsWith("):  Purchase Order Cancellation", xmlError.GetAttribute("StatusMessage"));
            Assert.Equal("Purchase Order Cancellation", xmlError.GetAttribute("TransactionType"));
        }

        /// <summary>
        /// One known item and one unknown one: there is an error, no Info, and no header for the
        /// PO. The valid first line must not leave a partial order behind.
        /// </summary>
        [Fact]
        public void PurchaseOrder_LineOfUnknownItem_LeavesNoOrder()
        {
            string sPO = NewPO();
            List<XmlElement> statuses = Export(Transaction("Purchase Order", Header(sPO),
                Line(PluginExportOrderFixture.ITEM1, 1), Line("D3-NO-SUCH-ITEM", 1)));
            Assert.Contains(statuses, s => s.GetAttribute("StatusSeverity") == "Error");
            Assert.DoesNotContain(statuses, s => s.GetAttribute("StatusSeverity") == "Info");
            Assert.Equal(0, PluginExportOrderFixture.Query("SELECT SalesOrderNo FROM SO_SalesOrderHeader WHERE CustomerPONo = ?", sPO).Rows.Count);
        }

        /// <summary>
        /// ITEM1's MAS price is 10 and the EDI line sends 12. With "Validate" the plug-in errors
        /// and writes no order. With "Assign" it creates the order at 12 and issues a warning with
        /// the same text.
        /// </summary>
        [Fact]
        public void PurchaseOrder_PriceVerification_ValidateRefusesAnotherPrice_EdiPriceWarns()
        {
            string sPO = NewPO();
            List<XmlElement> statuses = Export(Transaction("Purchase Order", Header(sPO), Line(PluginExportOrderFixture.ITEM1, 1, "<rUnitPrice>12</rUnitPrice>")),
                "PriceVerification", "Validate EDI/MAS Price (Error if Different)");
            Assert.EndsWith("Price Difference for Item: D3-WIDGET EDI price: 12 Mas price: 10", Single(statuses, "Error").GetAttribute("StatusMessage"));
            Assert.Equal(0, PluginExportOrderFixture.Query("SELECT SalesOrderNo FROM SO_SalesOrderHeader WHERE CustomerPONo = ?", sPO).Rows.Count);

            // The same PO is reused, which only works because the first export wrote no order;
            // otherwise the duplicate PO check would refuse it.
            statuses = Export(Transaction("Purchase Order", Header(sPO), Line(PluginExportOrderFixture.ITEM1, 1, "<rUnitPrice>12</rUnitPrice>")),
                "PriceVerification", "Assign the EDI Unit Price (Warning)");
            string sSalesOrderNo = SalesOrderNo(Single(statuses, "Info"), "Successfully created SO #{0}");
            Assert.EndsWith("Price Difference for Item: D3-WIDGET EDI price: 12 Mas price: 10", Single(statuses, "Warning").GetAttribute("StatusMessage"));
            Assert.Equal(12m, Convert.ToDecimal(PluginExportOrderFixture.Query("SELECT UnitPrice FROM SO_SalesOrderDetail WHERE SalesOrderNo = ?", sSalesOrderNo).Rows[0][0]));
        }

        /// <summary>
        /// The "via Web Service" type creates the order through the hosted service. Ship-to name
        /// comes from the seeded ship-to row, and ITEM2's price of 25 from CI_Item, since the line
        /// sends no unit price.
        /// </summary>
        [Fact]
        public void PurchaseOrderViaWebService_CreatesTheOrderThroughTheService()
        {
            string sPO = NewPO();
            List<XmlElement> statuses = Export(Transaction("Purchase Order via Web Service", Header(sPO),
                Line(PluginExportOrderFixture.ITEM1, 2), Line(PluginExportOrderFixture.ITEM2, 3)));
            string sSalesOrderNo = SalesOrderNo(Single(statuses, "Info"), "Successfully created SO #{0}");

            DataTable oLines = PluginExportOrderFixture.Query(
                "SELECT h.CustomerPONo, h.ShipToName, d.ItemCode, d.QuantityOrdered, d.UnitPrice FROM SO_SalesOrderHeader h JOIN SO_SalesOrderDetail d ON d.SalesOrderNo = h.SalesOrderNo WHERE h.SalesOrderNo = ? ORDER BY d.LineKey",
                sSalesOrderNo);
            Assert.Equal(2, oLines.Rows.Count);
            Assert.Equal(sPO, oLines.Rows[0]["CustomerPONo"]);
            Assert.Equal("D3 Store 1", oLines.Rows[0]["ShipToName"]);
            Assert.Equal(3m, Convert.ToDecimal(oLines.Rows[1]["QuantityOrdered"]));
            Assert.Equal(25m, Convert.ToDecimal(oLines.Rows[1]["UnitPrice"]));

            // The service refuses a customer that is not on file: the fault is the error status.
            statuses = Export(Transaction("Purchase Order via Web Service",
                "<sCustomerNo>01-NOSUCH</sCustomerNo><sCustomerPONo>" + NewPO() + "</sCustomerPONo>", Line(PluginExportOrderFixture.ITEM1, 1)));
            // The second transaction sends no ship-to code and an unknown customer; the service's
            // fault comes back as the export's single Error status.
            Assert.Contains("Customer 01-NOSUCH is not on file.", Single(statuses, "Error").GetAttribute("StatusMessage"));
        }
    }
}
