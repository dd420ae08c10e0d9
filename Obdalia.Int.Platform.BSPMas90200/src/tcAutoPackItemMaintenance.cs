/*
 * Loads item records of one item type from a MAS 90/200 item document into an editable grid,
 * keeping a second, untouched copy of each record so a row can be reverted. The user edits pack
 * quantity and weight in the grid or imports them from a CSV file, and can export the current list
 * to CSV. On Accept, only items flagged as modified are located by item code and written back to
 * the document, then the form closes with OK. Both constructors must have an item document ready
 * before FillItemCatalog runs, because loading reads straight from it.
 */
namespace Obdalia.Int.Platform.BSPMas90200 {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public partial class tcAutoPackItemMaintenance : Form {
        /// <summary>
        /// Bound to the grid through tcItemsBindingSource; edits in the grid and from import change
        /// these objects in place.
        /// </summary>
        private tcItems itemCatalog = new tcItems();
        /// <summary>
        /// Holds a separate copy of each loaded item, paired with itemCatalog by Key, and is not
        /// changed by editing, so btnResetRow_Click can restore the loaded values.
        /// </summary>
        private tcItems itemCatalogBackup = new tcItems();
        /// <summary>
        /// Slot order for the three-element arrays built by parseCSV: item code at 0, weight at 1,
        /// pack quantity at 2, whatever order the columns have in the file.
        /// </summary>
        private enum eItemIdexes {
            itemCode, shipWeight, packQuantity
        };
        private tcSY_Session _oSY_Session; //MAS 90 session
        private tcMasDocument _oCI_Item;   //Item document
        private const string APP_NAME = "Sage ERP MAS 90/200";
        /// <summary>
        /// Example: company code ABC on a date renders the title with ABC in the brackets followed
        /// by the current date in short date format.
        /// </summary>
        private const string APP_TITLE = "AutoPack Item Maintenance ({0}) {1:d}";

        /// <summary>
        /// Uses a session that is already open and logged in, so no login or connection setup
        /// happens here.
        /// </summary>
        public tcAutoPackItemMaintenance(tcSY_Session SY_Session) {
            InitializeComponent();

            _oSY_Session = SY_Session;

            _oCI_Item = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Item, null, false);

            this.Text = string.Format(APP_TITLE, _oSY_Session.CompanyCode, DateTime.Now.Date);

            FillItemCatalog();
        }

        /// <summary>
        /// Opens and logs in its own session; the SQL Server arguments are only used when the
        /// session's database type is not ProvideX.
        /// </summary>
        public tcAutoPackItemMaintenance(string sMasPath, string sMasUserLogon, string sMasPassword, string sMasCompanyCode, string sSqlServer = "", string sSqlServerUser = "", string sSqlServerPassword = "") {
            InitializeComponent();

            _oSY_Session = new tcSY_Session(sMasPath);
            MasFunctions.Login(_oSY_Session, sMasUserLogon, sMasPassword, sMasCompanyCode);
            //set ProvideX database connection - necessary to create MasDocuments
            if (_oSY_Session.DatabaseType == Mas90200DatabaseType.ProvideX) {
                _oSY_Session.SetupProvideXConnection(sMasUserLogon, sMasPassword, sMasCompanyCode);
            }
            else {
                _oSY_Session.SetupSqlServerConnection(sSqlServer, sSqlServerUser, sSqlServerPassword, sMasCompanyCode);
            }

            _oCI_Item = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Item, null, false);

            this.Text = string.Format(APP_TITLE, _oSY_Session.CompanyCode, DateTime.Now.Date);

            FillItemCatalog();
        }

        /// <summary>
        /// Walks the item document from first to last record, builds paired item and backup objects
        /// for each accepted record, sizes the item code column to the widest code, and only then
        /// binds the list to the grid.
        /// </summary>
        private void FillItemCatalog() {
            tcItem item;
            tcItem backup;
            string sItemType, sItemCode, sItemCodeDesc, sStandardUnitOfMeasure, sShipWeight;
            int iPackQuantity;
            bool bInactiveItem;
            int unitOfMeasureColumnMaxWidth = 0;
            SizeF textSize;
            // Graphics object used only to measure item code text; disposed at the end of the
            // method.
            Graphics g = dataGridView1.CreateGraphics();

            itemCatalog.Clear();
            
            _oCI_Item.MoveFirst();
            while (!_oCI_Item.EOF()) {
                _oCI_Item.GetValue("ItemType", out sItemType);
                // Records with any other item type are skipped and get no Key.
                if (sItemType == "1") {
                    item = new tcItem();
                    backup = new tcItem();
                    // Key is the list position at insertion, so keys run 0, 1, 2 in load order;
                    // item and backup share the same key, which is how a row finds its backup
                    // later.
                    item.Key = itemCatalog.Count;
                    backup.Key = itemCatalog.Count;
                    _oCI_Item.GetValue("ItemCode", out sItemCode);
                    _oCI_Item.GetValue("ItemCodeDesc", out sItemCodeDesc);
                    _oCI_Item.GetValue("StandardUnitOfMeasure", out sStandardUnitOfMeasure);
                    _oCI_Item.GetValue("UDF_TC_PACK_QTY", out iPackQuantity);
                    _oCI_Item.GetValue("ShipWeight", out sShipWeight);
                    item.ItemCode = sItemCode;
                    item.ItemCodeDesc = sItemCodeDesc;
                    item.StandardUnitOfMeasure = sStandardUnitOfMeasure;
                    item.PackQuantity = iPackQuantity;
                    item.ShipWeight = sShipWeight;
                    // Cleared after the fields are assigned, so loading does not count as an edit
                    // for SaveItemCatalog.
                    item.Modified = false;
                    backup.ItemCode = sItemCode;
                    backup.ItemCodeDesc = sItemCodeDesc;
                    backup.StandardUnitOfMeasure = sStandardUnitOfMeasure;
                    backup.PackQuantity = iPackQuantity;
                    backup.ShipWeight = sShipWeight;
                    // InactiveItem is read only for version 4.5; for other versions both objects
                    // keep the default.
                    if (_oSY_Session.Version == Mas90200Version.v4_5) {
                        _oCI_Item.GetValue("InactiveItem", out bInactiveItem);
                        item.InactiveItem = bInactiveItem;
                        backup.InactiveItem = bInactiveItem;
                    }
                    itemCatalog.Add(item);
                    itemCatalogBackup.Add(backup);
                    // Despite the variable name, the width measured is the item code's. Example: a
                    // widest code of 130 pixels gives a 150-pixel item code column.
                    textSize = g.MeasureString(sItemCode, dataGridView1.Font);
                    if ((int)textSize.Width > unitOfMeasureColumnMaxWidth) {
                        unitOfMeasureColumnMaxWidth = (int)textSize.Width;
                    }
                }
                _oCI_Item.MoveNext();
            }
            itemCodeDataGridViewTextBoxColumn.Width = unitOfMeasureColumnMaxWidth + 20;

            // The status column is hidden only for version 4.4.
            statusDataGridViewTextBoxColumn.Visible = _oSY_Session.Version != Mas90200Version.v4_4;

            tcItemsBindingSource.DataSource = itemCatalog;
            g.Dispose();
        }

        private void btnAccept_Click(object sender, EventArgs e) {
            // Writes before closing; if saving throws, the dialog result is not set and the form
            // stays open.
            SaveItemCatalog();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes without touching the item document, so grid edits stay in memory only.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnExport_Click(object sender, EventArgs e) {
            SaveFileDialog dlgExport = new SaveFileDialog();
            dlgExport.DefaultExt = ".csv";
            dlgExport.Filter = "CSV|*.csv";
            dlgExport.Title = "Export to a file";
            dlgExport.AddExtension = true;
            if (dlgExport.ShowDialog() != DialogResult.Cancel) {
                // The export header uses the same names parseCSV looks for, so an exported file
                // can be imported back.
                ExportItemCatalog(dlgExport.FileName);
            }
        }

        private void btnImport_Click(object sender, EventArgs e) {
            OpenFileDialog dlgImport = new OpenFileDialog();
            dlgImport.DefaultExt = ".csv";
            dlgImport.Filter = "CSV|*.csv";
            dlgImport.Title = "Export to a file";
            dlgImport.AddExtension = true;
            if (dlgImport.ShowDialog() != DialogResult.Cancel) {
                try {
                // Errors from ImportItemCatalog reach here after it has already shown its own
                // message, so the user sees two message boxes.
                ImportItemCatalog(dlgImport.FileName);
                } catch (Exception ex) {
                    MessageBox.Show("Import functionally did not finish successfully.\n" + ex.Message);
                }
            }
        }

        private void btnResetRow_Click(object sender, EventArgs e) {
            // CurrentRow is null when the grid has no rows, and then nothing happens.
            if (dataGridView1.CurrentRow != null) {
                tcItem selected = (tcItem)dataGridView1.CurrentRow.DataBoundItem;
                // Matches by Key rather than list position; if no backup is found, a new tcItem
                // supplies default values.
                tcItem backup = itemCatalogBackup.Where(backups => backups.Key == selected.Key).FirstOrDefault();
                if (backup == null) {
                    backup = new tcItem();
                }
                // Only pack quantity and weight are restored, since they are the only columns the
                // grid leaves editable.
                selected.PackQuantity = backup.PackQuantity;
                selected.ShipWeight = backup.ShipWeight;
            }
        }

        /// <summary>
        /// Writes every item, modified or not, with each field in double quotes, and replaces any
        /// existing file at the path.
        /// </summary>
        private void ExportItemCatalog(string sFilePath) {
            IEnumerable<tcItem> itemQuery = from items in itemCatalog
                                           select items;
            string sLine;
            StringBuilder sb = new StringBuilder();
            sLine = "\"Item Code\",\"Pack Quantity\",\"Weight\"\n";
            sb.Append(sLine);
            foreach (tcItem item in itemQuery) {
                sLine = "\"" + item.ItemCode + "\"," +
                        "\"" + item.PackQuantity.ToString()+ "\"," +
                        "\"" + item.ShipWeight + "\"\n";
                sb.Append(sLine);
            }
            File.WriteAllText(sFilePath, sb.ToString());
        }

        /// <summary>
        /// Applies each parsed row to the item with exactly the same code, counts outcomes by
        /// reason, and shows a summary; a failure in parsing or counting is shown and then rethrown
        /// to the caller.
        /// </summary>
        private void ImportItemCatalog(string sFilePath) {
            try {
                List<string[]> lsNewDistributions = parseCSV(sFilePath);
                int recordsFailed = 0,
                    recordsFailedNotFound = 0,
                    recordsFailedCrazyQuantity = 0,
                    recordsFailedBadQuantity = 0,
                    recordsSuccess = 0;
                foreach (string[] sItem in lsNewDistributions) {
                    tcItem itemToEdit;
                    // The first item with an exactly matching code is edited; codes absent from
                    // the catalog are counted as not found.
                    itemToEdit = itemCatalog.Where(items => items.ItemCode == sItem[(int)eItemIdexes.itemCode]).FirstOrDefault();
                    if (itemToEdit != null) {
                        int OldQuantity = itemToEdit.PackQuantity;
                        string OldWeight = itemToEdit.ShipWeight;
                        try {
                            int newPackQuantity;
                            // Plain integer parse, so unlike the grid's validation a value written
                            // with a thousands separator such as 1,000 counts as not numeric.
                            if (!int.TryParse(sItem[(int)eItemIdexes.packQuantity], out newPackQuantity)) {
                                recordsFailedBadQuantity++;
                                // Throwing here sends control to the catch below, which counts the
                                // row in recordsFailed as well as in its specific counter.
                                throw new Exception("Pack Quantity of " + sItem[(int)eItemIdexes.packQuantity] + " is not a numeric value.");
                            } else if (newPackQuantity < 0) {
                                recordsFailedCrazyQuantity++;
                                throw new Exception("Pack Quantity of " + sItem[(int)eItemIdexes.packQuantity] + "must be greater than zero.");
                            }
                            itemToEdit.PackQuantity = newPackQuantity;

                            // Weight is taken as text with no numeric check.
                            itemToEdit.ShipWeight = sItem[(int)eItemIdexes.shipWeight];
                            recordsSuccess++;
                        } catch {
                            // Restores both fields so a failed row leaves the item as it was
                            // before this row.
                            itemToEdit.PackQuantity = OldQuantity;
                            itemToEdit.ShipWeight = OldWeight;
                            recordsFailed++;
                        }
                    } else {
                        recordsFailedNotFound++;
                        recordsFailed++;
                    }
                }

                string sMessage;
                sMessage = recordsSuccess.ToString() + " records successfully imported.\n";
                if (recordsFailed > 0) {
                    sMessage +=  recordsFailed.ToString() + " records failed to import.\n";
                    sMessage += "------------------------------------\n";
                    if (recordsFailedNotFound > 0)
                        sMessage += "\t" + recordsFailedNotFound.ToString() + " records not found\n";
                    if (recordsFailedBadQuantity > 0)
                        sMessage += "\t" + recordsFailedBadQuantity.ToString() + " records' Pack Quantity not a numeric value\n";
                    if (recordsFailedCrazyQuantity > 0)
                        sMessage += "\t" + recordsFailedCrazyQuantity.ToString() + " records' Pack Quantity a negative number\n";
                    // Failures not counted in any category. Example: 5 failed, 2 not found, 1 not
                    // numeric, 1 negative leaves 1 other error.
                    if (recordsFailed - recordsFailedNotFound - recordsFailedBadQuantity - recordsFailedCrazyQuantity> 0)
                        sMessage += "\t" + (recordsFailed - recordsFailedNotFound - recordsFailedBadQuantity - recordsFailedCrazyQuantity).ToString() + " other Errors.";
                }
                MessageBox.Show(sMessage);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads the header line to find which columns hold item code, weight and pack quantity,
        /// then returns one three-element array per data line, ordered by eItemIdexes with quotes
        /// removed.
        /// </summary>
        private List<string[]> parseCSV(string sFilePath) {
            int iPackQtyHeaderLoc = -1;
            int iShipWeightHeaderLoc = -1;
            int iItemCodeHeaderLoc = -1;
            List<string[]> lsOldAccounts = new List<string[]>();
            try {
                using (StreamReader csvReader = new StreamReader(sFilePath)) {
                    string sLine = csvReader.ReadLine();
                    if (string.IsNullOrEmpty(sLine))
                        throw new Exception("File located at " + sFilePath + "\nis empty or did not open properly");
                    // Splits on commas followed by an even number of quotes, that is commas
                    // outside quoted fields. Example: "A,1",5 splits into "A,1" and 5, not three
                    // parts.
                    var commaSeperater = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))");
                    string[] sLineArray = commaSeperater.Split(sLine);
                    // Stops as soon as all three headers are found; matching is case-insensitive
                    // after quotes are stripped.
                    for (int i = 0; (iPackQtyHeaderLoc == -1 || iShipWeightHeaderLoc == -1 || iItemCodeHeaderLoc == -1) && i < sLineArray.Length; i++) {
                        string field = sLineArray[i].ToUpper().Replace("\"", "");
                        if (field == "ITEM CODE" || field == "ITEMCODE" || field == "ITEM_CODE")
                            iItemCodeHeaderLoc = i;
                        else if (field == "WEIGHT")
                            iShipWeightHeaderLoc = i;
                        else if (field == "PACK QUANTITY" || field == "PACKQUANTITY" || field == "PACK_QUANTITY")
                            iPackQtyHeaderLoc = i;
                    }
                    // Any missing header aborts the whole import before any data line is read, and
                    // the message lists each missing one.
                    if (iPackQtyHeaderLoc == -1 || iShipWeightHeaderLoc == -1 || iItemCodeHeaderLoc == -1) {
                        string errorMessage = "Failed to find required header field.\n";
                        if (iItemCodeHeaderLoc == -1)
                            errorMessage += "'Item Code' Header missing from file.\n";
                        if (iShipWeightHeaderLoc == -1)
                            errorMessage += "'Weight' Header missing from file.\n";
                        if (iPackQtyHeaderLoc == -1)
                            errorMessage += "'Pack Quantity' Header missing from file.\n";
                        errorMessage += "Please ensure missing headers are displayed as above in your file.";
                        throw new Exception(errorMessage);
                    }
                    while ((sLine = csvReader.ReadLine()) != null) {
                        sLineArray = commaSeperater.Split(sLine);
                        string[] activeItem = new string[3];
                        // A data line with fewer fields than the highest header position throws
                        // here, which aborts the whole import, including the rows already parsed.
                        activeItem[(int)eItemIdexes.itemCode] = sLineArray[iItemCodeHeaderLoc].Replace("\"", "");
                        activeItem[(int)eItemIdexes.shipWeight] = sLineArray[iShipWeightHeaderLoc].Replace("\"", "");
                        activeItem[(int)eItemIdexes.packQuantity] = sLineArray[iPackQtyHeaderLoc].Replace("\"", "");
                        lsOldAccounts.Add(activeItem);
                    }
                }
            } catch (Exception ex) {
                throw ex;
            }
            return lsOldAccounts;
        }

        /// <summary>
        /// Only items with the Modified flag set are written; FillItemCatalog clears the flag on
        /// load.
        /// </summary>
        private void SaveItemCatalog() {
            IEnumerable<tcItem> modifiedQuery = from items in itemCatalog
                                                where items.Modified
                                                select items;
            foreach (tcItem item in modifiedQuery) {
                // Items whose code is no longer found in the document are skipped without any
                // message.
                if (_oCI_Item.SetKey(item.ItemCode) == Mas90200SetKeyResult.KeyFound) {
                    // A null or empty weight is written as an empty string.
                    _oCI_Item.SetValue("ShipWeight", string.IsNullOrEmpty(item.ShipWeight) ? "" : item.ShipWeight);
                    _oCI_Item.SetValue("UDF_TC_PACK_QTY", item.PackQuantity);
                    // Each item is written as soon as its values are set, so an exception partway
                    // leaves earlier items already saved.
                    _oCI_Item.Write();
                }
            }
        }

        /// <summary>
        /// Checks only the pack quantity column; cancelling keeps the user in the cell until a
        /// valid value is entered.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            if (dataGridView1.Columns[e.ColumnIndex] == packQuantityDataGridViewTextBoxColumn) {
                int quantity;
                // Integers only. A thousands separator such as 1,000 is accepted, since the
                // column displays values in N0 format.
                if (!int.TryParse(e.FormattedValue.ToString(), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out quantity)) {
                    MessageBox.Show(e.FormattedValue.ToString() + " is not a numeric value.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                } else if (quantity < 0) {
                    MessageBox.Show("Pack Quantity must be greater than zero.", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
            }
        }
    }
}
