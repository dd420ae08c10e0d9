/*
 * Runs the FenveRia program's forms and the AutoPack classes against a live database reached
 * through PluginTestSupport. Each instance creates a user and a company of its own and sets S/O
 * BatchEntry to N. Dispose restores the previous value and removes the company's template registry
 * key. Forms are created directly and never shown. Control, Field and Invoke reach their private
 * controls, fields and handlers through reflection. A DialogAnswerer timer answers the modal boxes
 * this code opens and records their text, which the assertions read. Helpers insert items,
 * shippers, customers, orders and shipments, and query the package tracking rows written by
 * packing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Obdalia.Int.Platform.BSPMas90200;
using Obdalia.Int.Platform.BSPMas90200.Dialogs;
using Xunit;

namespace Obdalia.Tests
{
    /// <summary>
    /// xUnit matches this name against the Collection attribute on FenveRiaTests, so both refer to
    /// the same constant.
    /// </summary>
    [CollectionDefinition(NAME, DisableParallelization = true)]
    public class FenveRiaCollection
    {
        // These tests switch S/O batch entry and write the program's registry settings: no other
        // test runs meanwhile.
        public const string NAME = "FenveRia (S/O batch entry, registry settings)";
    }

    /// <summary>
    /// The FenveRia program and the AutoPack classes against the Sage 100 stand-in (source
    /// stubs/start.sh first; ProvideX.dll beside the test assembly). Each test makes its own
    /// company, MAS user, items and orders; dialogs the code opens are answered by DialogAnswerer.
    /// </summary>
    [Collection(FenveRiaCollection.NAME)]
    public class FenveRiaTests : IDisposable
    {
        /// <summary>
        /// The password of the user created for each test. It is passed to the form constructors,
        /// the TcAutoPack constructor and the program's command-line arguments.
        /// </summary>
        private const string PASSWORD = "pw1";
        /// <summary>
        /// "F" plus two unique characters. The AutoPack template is stored in the registry under
        /// this code, and Dispose deletes it.
        /// </summary>
        private readonly string _sCompany;
        private readonly string _sUser;
        private readonly DialogAnswerer _oDialogs = new DialogAnswerer();
        /// <summary>
        /// The S/O BatchEntry value as it was before the test, or no rows if none existed; Dispose
        /// uses it to restore the value.
        /// </summary>
        private readonly DataTable _dtModuleOptions;

        /// <summary>
        /// xUnit creates a new instance for each test, so this setup and Dispose run around every
        /// test.
        /// </summary>
        public FenveRiaTests()
        {
            _sUser = PluginTestSupport.CreateMasUser(PASSWORD);
            // An own company keeps this test's AutoPack template (registry, per company) apart.
            _sCompany = "F" + PluginTestSupport.UniqueCode(2);
            PluginTestSupport.Row("SY_Company", "CompanyCode", _sCompany, "CompanyName", "FenveRia test");
            _dtModuleOptions = PluginTestSupport.Query("SELECT BatchEntry FROM SY_ModuleOptions WHERE ModuleCode = 'S/O'");
            PluginTestSupport.Row("SY_ModuleOptions", "ModuleCode", "S/O", "BatchEntry", "N");
        }

        /// <summary>
        /// Stops the dialog timer first. If no S/O row existed before, it deletes the row the
        /// constructor wrote; otherwise it writes the old BatchEntry back. Passing false to
        /// DeleteSubKeyTree means a missing template key raises no error.
        /// </summary>
        public void Dispose()
        {
            _oDialogs.Dispose();
            if (_dtModuleOptions.Rows.Count == 0)
                PluginTestSupport.Exec("DELETE FROM SY_ModuleOptions WHERE ModuleCode = 'S/O'");
            else
                PluginTestSupport.Row("SY_ModuleOptions", "ModuleCode", "S/O", "BatchEntry", _dtModuleOptions.Rows[0][0]);
            Registry.CurrentUser.DeleteSubKeyTree(MasFunctions.REG_TC_MAS_SETTINGS + @"\AutoPackTemplate\" + _sCompany, false);
        }

        // ---------------------------------------------------------------- job 1: settings screen
        [Fact]
        public void Settings_SavedValuesComeBackOnReopen_AndAreThePathTheActionsRead()
        {
            // These are the four registry values the settings form writes. They are saved first so
            // that the finally block can put the user's own values back.
            string[] sNames = { MasFunctions.REG_VALUE_PATH, MasFunctions.REG_VALUE_SQL_SERVER, MasFunctions.REG_VALUE_SQL_USER, MasFunctions.REG_VALUE_SQL_PASSWORD };
            Dictionary<string, object> dictSaved = new Dictionary<string, object>();
            // CreateSubKey opens the key or creates it. A value that does not exist reads as null,
            // which the finally block treats as "delete".
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(MasFunctions.REG_TC_MAS_SETTINGS))
                foreach (string sName in sNames)
                    dictSaved[sName] = oKey.GetValue(sName);
            try
            {
                using (tcSettings oForm = new tcSettings())
                {
                    Control<TextBox>(oForm, "txtMasPath").Text = PluginTestSupport.MasPath;
                    Control<TextBox>(oForm, "txtSqlServer").Text = "sqlhost";
                    Control<TextBox>(oForm, "txtSqlUserName").Text = "squser";
                    Control<TextBox>(oForm, "txtSqlPassword").Text = "sqpw";
                    // With no extra arguments, Invoke passes (null, EventArgs.Empty), as an event
                    // handler expects.
                    Invoke(oForm, "btnAccept_Click");
                    Assert.Equal(DialogResult.OK, oForm.DialogResult);
                }
                // A second, new form must load the values that the first one saved.
                using (tcSettings oForm = new tcSettings())
                {
                    Assert.Equal(PluginTestSupport.MasPath, Control<TextBox>(oForm, "txtMasPath").Text);
                    Assert.Equal("sqlhost", Control<TextBox>(oForm, "txtSqlServer").Text);
                    Assert.Equal("sqpw", Control<TextBox>(oForm, "txtSqlPassword").Text);
                }
                // Reading back through the functions that the actions use shows that the form and
                // the actions agree on the key and value names.
                Assert.Equal(PluginTestSupport.MasPath, MasFunctions.GetMasServerPathFromRegistry(string.Empty));
                Assert.Equal(("sqlhost", "squser", "sqpw"), MasFunctions.GetSQLParamsFromRegistry());
            }
            finally
            {
                using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(MasFunctions.REG_TC_MAS_SETTINGS))
                    foreach (string sName in sNames)
                    {
                        // A value that was absent before the test is removed again, not left
                        // holding test data; false means no error if it is already gone.
                        if (dictSaved[sName] == null)
                            oKey.DeleteValue(sName, false);
                        else
                            oKey.SetValue(sName, dictSaved[sName]);
                    }
            }
        }

        // ------------------------------------------------------ job 2: AutoPack item maintenance
        [Fact]
        public void ItemMaintenance_AcceptWritesPackQtyAndWeight_CsvExportImport_ResetRow()
        {
            // Unique item codes keep rows from other runs from colliding with this one.
            string sItemA = "FA" + PluginTestSupport.UniqueCode(8);
            string sItemB = "FB" + PluginTestSupport.UniqueCode(8);
            Item(sItemA, 6, "1.25");
            // B starts with a pack quantity of 0 and no weight, so the values the import sets can
            // be told apart.
            Item(sItemB, 0, "");

            using (tcAutoPackItemMaintenance oForm = new tcAutoPackItemMaintenance(PluginTestSupport.MasPath, _sUser, PASSWORD, _sCompany))
            {
                // Reads the form's private catalog. The test changes these tcItem objects
                // directly, and they are the same objects that accept saves.
                tcItems oCatalog = (tcItems)Field(oForm, "itemCatalog");
                tcItem oA = oCatalog.Single(i => i.ItemCode == sItemA);
                tcItem oB = oCatalog.Single(i => i.ItemCode == sItemB);
                Assert.Equal(6, oA.PackQuantity);
                Assert.Equal("1.25", oA.ShipWeight);
                Assert.False(oA.Modified);

                // CSV export lists the items; the import sets B's values and reports unknown codes.
                string sFile = Path.Combine(Path.GetTempPath(), "fenveria-" + sItemA + ".csv");
                Invoke(oForm, "ExportItemCatalog", sFile);
                // Export writes quoted fields: item code, pack quantity, weight.
                Assert.Contains("\"" + sItemA + "\",\"6\",\"1.25\"", File.ReadAllText(sFile));
                // The header puts the columns in a different order from the export. B's expected
                // values (24 and 0.5) show that import matches columns by header name. NOSUCH is
                // the one code counted as not found.
                File.WriteAllText(sFile, "\"Weight\",\"Item Code\",\"Pack Quantity\"\n\"0.5\",\"" + sItemB + "\",\"24\"\n\"1\",\"NOSUCH\",\"3\"\n");
                Invoke(oForm, "ImportItemCatalog", sFile);
                File.Delete(sFile);
                // The import result is the last message box that DialogAnswerer recorded.
                Assert.Contains("1 records successfully imported.", _oDialogs.Messages.Last());
                Assert.Contains("1 records not found", _oDialogs.Messages.Last());
                Assert.Equal(24, oB.PackQuantity);
                Assert.Equal("0.5", oB.ShipWeight);

                // An edited row goes back to its loaded values on reset.
                oA.PackQuantity = 99;
                DataGridView oGrid = Control<DataGridView>(oForm, "dataGridView1");
                // Gives the grid a binding context so that it builds its rows from the data
                // source, even though the form is never shown.
                oGrid.BindingContext = new BindingContext();
                // Checks that grid row and catalog index line up before that index is used to
                // select A's row.
                Assert.Equal(sItemA, oGrid.Rows[oCatalog.IndexOf(oA)].Cells[0].Value);
                oGrid.CurrentCell = oGrid.Rows[oCatalog.IndexOf(oA)].Cells[0];
                Invoke(oForm, "btnResetRow_Click", null, EventArgs.Empty);
                Assert.Equal(6, oA.PackQuantity);
                // The weight is changed after the reset, so accept writes 2.75 while the pack
                // quantity stays at its loaded 6.
                oA.ShipWeight = "2.75";

                Invoke(oForm, "btnAccept_Click", null, EventArgs.Empty);
            }

            // ORDER BY ItemCode puts "FA…" before "FB…", so row 0 is A and row 1 is B.
            DataTable dt = PluginTestSupport.Query("SELECT ItemCode, UDF_TC_PACK_QTY, ShipWeight FROM CI_Item WHERE ItemCode IN (?, ?) ORDER BY ItemCode", sItemA, sItemB);
            // 6, not 99, because the reset undid the edit before accept.
            Assert.Equal(6, Convert.ToInt32(dt.Rows[0]["UDF_TC_PACK_QTY"]));
            Assert.Equal("2.75", dt.Rows[0]["ShipWeight"]);
            Assert.Equal(24, Convert.ToInt32(dt.Rows[1]["UDF_TC_PACK_QTY"]));
            Assert.Equal("0.5", dt.Rows[1]["ShipWeight"]);
        }

        // --------------------------------------------------------- job 3: AutoPack order range
        [Fact]
        public void OrderRange_RefusesMissingShipper_PacksEachOrderInRange_ShowsTallyAndLog()
        {
            string sShipper = Shipper();
            string sItem = "FI" + PluginTestSupport.UniqueCode(8);
            Item(sItem, 10, "1.5");
            string sCustomer = Customer();
            // Both orders share this unique prefix, so the range and the LIKE count below cover
            // exactly these two.
            string sPrefix = "Q" + PluginTestSupport.UniqueCode(5);
            SalesOrder(sPrefix + "1", sCustomer, sItem, 25);
            SalesOrder(sPrefix + "2", sCustomer, sItem, 10);

            using (tcAutoPackOrderRange oForm = new tcAutoPackOrderRange(PluginTestSupport.MasPath, _sUser, PASSWORD, _sCompany))
            {
                Control<TextBox>(oForm, "txtFirstOrder").Text = sPrefix + "1";
                Control<TextBox>(oForm, "txtLastOrder").Text = sPrefix + "2";
                Control<CheckBox>(oForm, "chkShipAll").Checked = true;

                // ZZ9 has no shipper row, so the first accept is refused and no invoice header may
                // appear for the prefix.
                Control<TextBox>(oForm, "txtShipperID").Text = "ZZ9";
                Invoke(oForm, "btnAccept_Click", null, EventArgs.Empty);
                Assert.Equal("Shipper ID ZZ9 is not on file.", _oDialogs.Messages.Last());
                Assert.Equal(0, Count("SO_InvoiceHeader", "SalesOrderNo LIKE ?", sPrefix + "%"));

                Control<TextBox>(oForm, "txtShipperID").Text = sShipper;
                // Answering Yes lets the confirmation box go through, so packing runs.
                _oDialogs.AnswerYes = true;
                Invoke(oForm, "btnAccept_Click", null, EventArgs.Empty);
            }

            // The tally is looked for in any recorded message, not just the last one.
            Assert.Contains(_oDialogs.Messages, m => m.Contains("Autopacking is complete.") && m.Contains("2 orders have been packed."));
            List<tcMasLogEntry> lLog = _oDialogs.ActivityLog;
            Assert.NotNull(lLog);
            // Two Success entries, one for each order in the range.
            Assert.Equal(2, lLog.Count(e => e.LogStatus == tcMasLogStatus.Success));

            // 25 at 10 a package: 10, 10, 5 at 1.5 each; 10: one package.
            string sInvoice1 = Shipment(sPrefix + "1");
            Assert.Equal(new[] { 10.0, 10.0, 5.0 }, Packages(sInvoice1).Select(r => Convert.ToDouble(r["Quantity"])).ToArray());
            // Each weight is quantity × 1.5: 10 × 1.5 = 15, 15, then 5 × 1.5 = 7.5, read back as
            // text.
            Assert.Equal(new[] { "15", "15", "7.5" }, PluginTestSupport.Query("SELECT Weight FROM SO_InvoiceTracking WHERE InvoiceNo = ? ORDER BY PackageNo", sInvoice1)
                .Rows.Cast<DataRow>().Select(r => (string)r["Weight"]).ToArray());
            DataRow oHeader = PluginTestSupport.Query("SELECT ShipperID, NumberOfPackages, Weight FROM SO_InvoiceHeader WHERE InvoiceNo = ?", sInvoice1).Rows[0];
            Assert.Equal(sShipper, oHeader["ShipperID"]);
            Assert.Equal(3, Convert.ToInt32(oHeader["NumberOfPackages"]));
            // The header holds the totals: 3 packages and 15 + 15 + 7.5 = 37.5.
            Assert.Equal(37.5, Convert.ToDouble(oHeader["Weight"]));
            // 10 at 10 to a package gives exactly one package.
            Assert.Single(Packages(Shipment(sPrefix + "2")));
        }

        // ------------------------------------------------------ job 4: AutoPack by invoice number
        [Fact]
        public void Program_AutoPackByInvoiceNo_PacksTheNamedShipment_AndAsksForTheInvoiceNo()
        {
            string sShipper = Shipper();
            string sItem = "FI" + PluginTestSupport.UniqueCode(8);
            Item(sItem, 4, "2");
            string sOrder = "R" + PluginTestSupport.UniqueCode(6);
            SalesOrder(sOrder, Customer(), sItem, 6);
            // The shipment is made first, so the action packs an existing invoice named by number.
            string sInvoice = NewShipment(sOrder);

            // Arguments use "-Name=Value" form; ShipperID is passed with ':' as its separator.
            RunProgram("-Action=AutoPackByInvoiceNo", "-UserName=" + _sUser, "-Password=" + PASSWORD, "-Company=" + _sCompany,
                "-Path=" + PluginTestSupport.MasPath, "-InvoiceNo=" + sInvoice, "-ShipperID:" + sShipper);
            // 6 at 4 to a package gives packages of 4 and 2, and 6 × 2 = 12 for the weight.
            Assert.Equal(string.Format("Shipment {0} of Sales Order {1} packed: 2 package(s), weight 12.", sInvoice, sOrder), _oDialogs.Messages.Last());
            Assert.Equal(new[] { 4.0, 2.0 }, Packages(sInvoice).Select(r => Convert.ToDouble(r["Quantity"])).ToArray());

            // The same action with no InvoiceNo argument has to stop with a message.
            RunProgram("-Action=AutoPackByInvoiceNo", "-UserName=" + _sUser, "-Password=" + PASSWORD, "-Company=" + _sCompany, "-Path=" + PluginTestSupport.MasPath);
            Assert.Equal("No Invoice No given.", _oDialogs.Messages.Last());

            RunProgram("-Action=AutoPackNothing", "-UserName=" + _sUser, "-Password=" + PASSWORD, "-Company=" + _sCompany, "-Path=" + PluginTestSupport.MasPath);
            Assert.Equal("Invalid action", _oDialogs.Messages.Last());

            // A value given apart from its name keeps a drive letter's colon.
            Assert.Equal(@"C:\MAS90", new FenveRia.Arguments(new[] { "-Path", @"C:\MAS90", "-Company", _sCompany })["Path"]);
        }

        [Fact]
        public void AutoPack_ShipmentElsewhere_MissingShipment_AndLotItems_GiveTheirResults()
        {
            // This test needs batch entry on; Dispose restores the value saved in the constructor.
            PluginTestSupport.Row("SY_ModuleOptions", "ModuleCode", "S/O", "BatchEntry", "Y");
            string sItem = "FL" + PluginTestSupport.UniqueCode(8);
            Item(sItem, 0, "1");
            string sOrder = "L" + PluginTestSupport.UniqueCode(6);
            SalesOrder(sOrder, Customer(), sItem, 3);
            PluginTestSupport.Exec("UPDATE SO_SalesOrderDetail SET Valuation = '5' WHERE SalesOrderNo = ?", sOrder);
            string sInvoice = NewShipment(sOrder);
            // The shipment is put in batch 00007, and the packer's batch is compared against it.
            PluginTestSupport.Exec("UPDATE SO_InvoiceHeader SET BatchNo = '00007' WHERE InvoiceNo = ?", sInvoice);

            TcAutoPack oPack = new TcAutoPack(PluginTestSupport.MasPath, _sUser, PASSWORD, _sCompany) { BatchMode = true };
            oPack.BatchNo = "00008";
            // The packer is in batch 00008, so it reports NotInbatch and writes no packages.
            Assert.Equal(TcAutoPackResult.NotInbatch, oPack.AutoPackBySalesOrderNo(sOrder, null, true));
            Assert.Empty(Packages(sInvoice));

            // A random invoice number is not on file: the result is Error, and the reason goes to
            // AutopackLog.
            Assert.Equal(TcAutoPackResult.Error, oPack.AutoPackByInvoiceNo("X" + PluginTestSupport.UniqueCode(6), null, true, false));
            Assert.Contains("is not on file", oPack.AutopackLog.Last().Message);

            // No pack quantity: the whole line in one package; a lot item needs distribution.
            oPack.BatchNo = "7";
            Assert.Equal(TcAutoPackResult.RequiresDistribution, oPack.AutoPackBySalesOrderNo(sOrder, null, true));
            Assert.Equal(new[] { 3.0 }, Packages(sInvoice).Select(r => Convert.ToDouble(r["Quantity"])).ToArray());
        }

        // ------------------------------------------------------------ job 5: template editor
        [Fact]
        public void TemplateEditor_SavesDefaults_AndTheNextRunUsesThem()
        {
            string sShipper = Shipper();
            string sItem = "FT" + PluginTestSupport.UniqueCode(8);
            Item(sItem, 5, "1");
            string sOrder = "T" + PluginTestSupport.UniqueCode(6);
            SalesOrder(sOrder, Customer(), sItem, 5);

            using (tcAutoPackTemplateEditor oForm = new tcAutoPackTemplateEditor(PluginTestSupport.MasPath, _sUser, PASSWORD, _sCompany))
            {
                Control<TextBox>(oForm, "txtShipperID").Text = "ZZ9";
                Invoke(oForm, "btnAccept_Click", null, EventArgs.Empty);
                Assert.Equal("Shipper ID ZZ9 is not on file.", _oDialogs.Messages.Last());

                Control<TextBox>(oForm, "txtShipperID").Text = sShipper;
                Control<RadioButton>(oForm, "rbRepackNone").Checked = true;
                Invoke(oForm, "btnAccept_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, oForm.DialogResult);
            }

            // A new TcAutoPack for the same company is expected to read the saved template: the
            // shipper and the repack mode.
            TcAutoPack oPack = new TcAutoPack(PluginTestSupport.MasPath, _sUser, PASSWORD, _sCompany) { BatchMode = true };
            Assert.Equal(sShipper, oPack.ShipperID);
            Assert.Equal(TcAutoPackRepackOption.Never, oPack.RepackMode);
            Assert.Equal(TcAutoPackResult.Success, oPack.AutoPackBySalesOrderNo(sOrder, null, true));
            string sInvoice = Shipment(sOrder);
            Assert.Equal(sShipper, PluginTestSupport.Query("SELECT ShipperID FROM SO_InvoiceHeader WHERE InvoiceNo = ?", sInvoice).Rows[0][0]);

            // Packed already, and the template says never repack: the packages stay as they are.
            PluginTestSupport.Exec("UPDATE SO_PackageTrackingByItem SET Quantity = 1 WHERE InvoiceNo = ?", sInvoice);
            // A fresh TcAutoPack, so the template is read again before this second run.
            Assert.Equal(TcAutoPackResult.Success, new TcAutoPack(PluginTestSupport.MasPath, _sUser, PASSWORD, _sCompany) { BatchMode = true }
                .AutoPackByInvoiceNo(sInvoice, null, true, false));
            Assert.Equal(1.0, Convert.ToDouble(Packages(sInvoice).Single()["Quantity"]));
        }

        // ------------------------------------------------------------------------- helpers
        private void Item(string sItemCode, int iPackQty, string sWeight)
        {
            PluginTestSupport.Row("CI_Item", "ItemCode", sItemCode, "ItemType", "1", "ItemCodeDesc", "Test " + sItemCode,
                "UDF_TC_PACK_QTY", iPackQty, "ShipWeight", sWeight, "StandardUnitPrice", 2);
        }

        private string Shipper()
        {
            // Three unique characters; the refused "ZZ9" is never created.
            string sShipper = PluginTestSupport.UniqueCode(3);
            PluginTestSupport.Row("SO_ShipperID", "ShipperID", sShipper, "ShipperName", "Test shipper");
            return sShipper;
        }

        private string Customer()
        {
            // All test customers are created in AR division "01", which SalesOrder also uses.
            string sCustomer = "C" + PluginTestSupport.UniqueCode(6);
            PluginTestSupport.Row("AR_Customer", "ARDivisionNo", "01", "CustomerNo", sCustomer, "CustomerName", "Test customer");
            return sCustomer;
        }

        /// <summary>
        /// An order with one detail line (LineKey 000001) for the whole quantity.
        /// </summary>
        private void SalesOrder(string sOrder, string sCustomer, string sItem, double dQty)
        {
            PluginTestSupport.Row("SO_SalesOrderHeader", "SalesOrderNo", sOrder, "OrderDate", DateTime.Today, "ARDivisionNo", "01",
                "CustomerNo", sCustomer, "BillToName", "Test customer", "OrderStatus", "N");
            PluginTestSupport.Row("SO_SalesOrderDetail", "SalesOrderNo", sOrder, "LineKey", "000001", "LineSeqNo", "000001",
                "ItemCode", sItem, "ItemType", "1", "QuantityOrdered", dQty, "UnitPrice", 2);
        }

        /// <summary>
        /// A shipment of the order written the way shipping data entry writes one: the order named
        /// on a new shipping invoice, every line shipped.
        /// </summary>
        private string NewShipment(string sOrder)
        {
            // A session of its own, logged in as the test user and company and ended with Cleanup
            // once written.
            tcSY_Session oSession = new tcSY_Session(PluginTestSupport.MasPath);
            MasFunctions.Login(oSession, _sUser, PASSWORD, _sCompany);
            tcMasDocument oShipment = new tcMasDocument(oSession, Mas90200DocumentType.Invoice);
            // Takes the next invoice number, which is also the value returned.
            string sInvoice = oShipment.SetNextDocNumber(null);
            oShipment.SetValue("SalesOrderNo", sOrder);
            oShipment.SetSOLines(sInvoice);
            oShipment.LinesMoveFirst();
            // WriteLine has to run before LinesMoveNext so that each line's shipped quantity is
            // kept.
            while (!oShipment.LinesEOF())
            {
                double dOrdered;
                oShipment.GetLineValue("QuantityOrdered", out dOrdered);
                oShipment.SetLineValue("QuantityShipped", dOrdered);
                oShipment.WriteLine();
                oShipment.LinesMoveNext();
            }
            oShipment.Write();
            // An empty error text is the success check; it fails the test before the invoice
            // number is returned.
            Assert.Equal(string.Empty, oShipment.GetErrors());
            oSession.Cleanup();
            return sInvoice;
        }

        private static string Shipment(string sOrder)
        {
            DataTable dt = PluginTestSupport.Query("SELECT InvoiceNo FROM SO_InvoiceHeader WHERE SalesOrderNo = ?", sOrder);
            // Exactly one invoice is allowed for the order, so a second shipment fails here.
            Assert.Equal(1, dt.Rows.Count);
            return (string)dt.Rows[0][0];
        }

        private static List<DataRow> Packages(string sInvoice)
        {
            // Ordered by PackageNo, so callers can compare quantities in package order.
            return PluginTestSupport.Query("SELECT PackageNo, ItemCode, Quantity FROM SO_PackageTrackingByItem WHERE InvoiceNo = ? ORDER BY PackageNo", sInvoice)
                .Rows.Cast<DataRow>().ToList();
        }

        private static int Count(string sTable, string sWhere, params object[] oValues)
        {
            // The table and condition are joined into the SQL, and oValues fill its '?'
            // placeholders.
            return Convert.ToInt32(PluginTestSupport.Query("SELECT COUNT(*) FROM " + sTable + " WHERE " + sWhere, oValues).Rows[0][0]);
        }

        private static void RunProgram(params string[] sArgs)
        {
            // Main is a static, non-public method of FenveRia.Program, found through the assembly
            // that holds Arguments.
            MethodInfo oMain = typeof(FenveRia.Arguments).Assembly.GetType("FenveRia.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // sArgs is wrapped in an object[], so it arrives as Main's single string[] parameter
            // and is not spread into several arguments.
            oMain.Invoke(null, new object[] { sArgs });
        }

        private static T Control<T>(Form oForm, string sName) where T : Control
        {
            // The search includes nested controls. Single fails if no control, or more than one,
            // has the name.
            return (T)oForm.Controls.Find(sName, true).Single();
        }

        private static object Field(object oTarget, string sName)
        {
            return oTarget.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTarget);
        }

        /// <summary>
        /// Calls a non-public instance method. With no arguments it passes (null, EventArgs.Empty),
        /// as event handlers expect. It rethrows the inner exception with its original stack, so a
        /// test sees the real failure and not TargetInvocationException.
        /// </summary>
        private static object Invoke(object oTarget, string sMethod, params object[] oArgs)
        {
            if (oArgs.Length == 0)
                oArgs = new object[] { null, EventArgs.Empty };
            try
            {
                return oTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oTarget, oArgs);
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Answers the modal dialogs the code under test opens on this thread: a timer (it ticks
        /// inside the modal loop) records each message box's text and presses Yes (when AnswerYes)
        /// or closes it, and takes the activity log dialog's Log before closing it.
        /// </summary>
        private sealed class DialogAnswerer : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks through the message loop on this thread, which keeps it
            /// running while a modal dialog blocks the caller.
            /// </summary>
            private readonly Timer _oTimer = new Timer { Interval = 50 };
            /// <summary>
            /// Kept in the order the boxes appeared, so Last() is the most recent one.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            public bool AnswerYes;
            /// <summary>
            /// Null until an activity log dialog has been seen.
            /// </summary>
            public List<tcMasLogEntry> ActivityLog;

            public DialogAnswerer()
            {
                _oTimer.Tick += (sender, e) => Answer();
                _oTimer.Start();
            }

            private void Answer()
            {
                // Takes a copy of the list first, because closing a form changes OpenForms during
                // the loop.
                foreach (Form oForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (oForm is tcAutoPackActivityLog)
                    {
                        ActivityLog = ((tcAutoPackActivityLog)oForm).Log;
                        oForm.Close();
                    }
                    else if (oForm.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo oText = oForm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        // Reads the text from the private msgbox_text field when it exists;
                        // otherwise it uses the form's caption.
                        Messages.Add(oText != null ? Convert.ToString(oText.GetValue(oForm)) : oForm.Text);
                        // The "&" that marks an access key is removed before the button text is
                        // compared.
                        Button oYes = oForm.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                        if (AnswerYes && oYes != null)
                            oForm.DialogResult = DialogResult.Yes;
                        else
                            oForm.Close();
                    }
                }
            }

            public void Dispose()
            {
                // Stopping the timer keeps it from answering dialogs after this test has ended.
                _oTimer.Stop();
                _oTimer.Dispose();
            }
        }
    }
}
