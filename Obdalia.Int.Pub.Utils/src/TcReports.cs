/*
 * Builds Excel workbooks from the first table of a DataSet using Infragistics.Excel, saves them to
 * a caller-supplied path, and prepares the report folders and timestamped file names.
 * GenerateReportXLS copies any table generically, with column captions as headers.
 * GenerateTxnHistoryReportXLS lays out transaction history instead: it places each triggering
 * transaction on one row, fills fixed columns with the latest date of each action type, and lists
 * related document rows beneath it. Column reads that may hit a missing column or a null value go
 * through GetFieldValue, which turns both into empty text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;


using Infragistics.Excel;
using Obdalia.Int.Pub.Utils;
using Obdalia.Int.Pub.TcConfig;
using Obdalia.Localizations.DateTimeConversions;

namespace Obdalia.Int.Pub.Utils
{
    /// <summary>
    /// Static and without fields, so every method stands alone and they can be called in any order.
    /// </summary>
    public static class TcReports
    {
        #region private methods
        // helper method to get a string value from a datarow, if column/field doesn't exist then an empty string is returned.
        private static string GetFieldValue(DataRow dataRow, string sColumnName)
        {
            string sFieldValue = "";
            try
            {
                // DBNull.Value converts to empty text through ToString, so a null field ends up as
                // "" just like a missing column.
                sFieldValue = dataRow[sColumnName].ToString();
                if (string.IsNullOrEmpty(sFieldValue))
                    sFieldValue = "";
            }
            catch (ArgumentException)
            {
                // The DataRow string indexer throws ArgumentException when the table has no column
                // of that name; it is caught here so callers can filter on optional columns
                // without checking the schema first.
                sFieldValue = "";
            }

            return sFieldValue;
        }

        #endregion private methods

        #region properties

        private static string FileNameTimeStamp
        {
            // hh is the 12-hour clock and tt appends the current culture's AM/PM designator, so a
            // time of 2:05:09 in the afternoon ends in "02_05_09PM".
            get { return "yyyy_MM_dd_hh_mm_sstt"; }
        }

        #endregion properties

        #region public methods
        /// <summary>
        /// Produces "&lt;title&gt;_&lt;UTC timestamp&gt;.&lt;ext&gt;", for example
        /// "Sales_..._02_05_09PM.xls" for title "Sales" and extension "xls"; the extension is
        /// passed without its dot.
        /// </summary>
        public static string GetReportFileName( string sReportTitle, string sFileExt)
        {
            return string.Format("{0}_{1}.{2}", sReportTitle, System.DateTime.UtcNow.ToString(FileNameTimeStamp), sFileExt);
        }

        /// <summary>
        /// Writes every row of the first table to a sheet named after sReportType, with column
        /// captions in row 0 and data from row 1, then saves the workbook to sFileName.
        /// </summary>
        public static void GenerateReportXLS(DataSet dsTxnHistory, string sFileName, string sReportType)
        {
            // Columns with these names are left out of both the header and the data rows.
            List<string> weirdColumnNames = new List<string> { "GroupingFld", "SummaryFld", "DateFormat" };
            // Row 0 holds the headers, so data starts at row 1.
            int iCurrentRow = 1;
            int i;
            
            Workbook wBook = new Workbook();
            Worksheet wSheet = wBook.Worksheets.Add(sReportType);

            // add the header columns
            i = 0;
            foreach (DataColumn dcColumn in dsTxnHistory.Tables[0].Columns)
            {
                if (weirdColumnNames.Contains(dcColumn.ColumnName))
                    continue;
                // The Caption is written rather than the ColumnName, so a caption set on the
                // DataColumn becomes the visible header.
                wSheet.Rows[0].Cells[i].Value = dcColumn.Caption;
                // i advances only for columns actually written, so the skipped columns leave no
                // gaps and data cells stay under their headers.
                i++;
            }

            foreach (DataRow drRow in dsTxnHistory.Tables[0].Rows)
            {
                // The cell index restarts for each row and follows the same skip rule as the
                // header loop, which keeps each row aligned with row 0.
                i = 0;
                foreach (DataColumn dcColumn in dsTxnHistory.Tables[0].Columns)
                {
                    if (weirdColumnNames.Contains(dcColumn.ColumnName))
                        continue;
                    // A column is treated as a date when "Date" appears after its first character
                    // (e.g. "SendDate") and its value is non-empty; everything else is written as
                    // text.
                    if (dcColumn.ColumnName.ToString().IndexOf("Date") > 0 && !string.IsNullOrEmpty(drRow[dcColumn].ToString()))
                    {
                        DateTime dt = DateTimeStringConversionHandler.convertInvariantCultureDateStringToUtcDate(drRow[dcColumn].ToString());
                        // A result equal to DateTime.MinValue marked Utc is not written as a date;
                        // the original text is kept instead.
                        if (dt != DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc))
                        {
                            // Storing a DateTime rather than its text lets Excel treat the cell as
                            // a date value.
                            wSheet.Rows[iCurrentRow].Cells[i].Value = dt;
                        }
                        else
                        {
                            wSheet.Rows[iCurrentRow].Cells[i].Value = drRow[dcColumn].ToString();
                        }
                    }
                    else
                    {
                        wSheet.Rows[iCurrentRow].Cells[i].Value = drRow[dcColumn].ToString();
                    }
                    i++;
                }
                iCurrentRow++;
            }

            // this bolds and underlines the header column
            wSheet.Rows[0].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
            wSheet.Rows[0].CellFormat.Font.UnderlineStyle = FontUnderlineStyle.Single;

            // Save is the last step, so an exception while filling cells leaves no file on disk.
            wBook.Save(sFileName);
        }

        /// <summary>
        /// Writes a transaction history sheet with 25 fixed columns, one block of rows per
        /// triggering transaction, and saves it to sFileName.
        /// </summary>
        public static void GenerateTxnHistoryReportXLS(DataSet dsTxnHistory, string sFileName)
        {
            int iCurrentRow = 1;

            Workbook wBook = new Workbook();
            Worksheet wSheet = wBook.Worksheets.Add("TransactionHistory");

            // add the header columns
            wSheet.Rows[0].Cells[0].Value = "Partner Name";
            // Columns 0 to 18 describe the triggering transaction's own row; columns 19 to 24 are
            // filled only on the related document rows written beneath it.
            wSheet.Rows[0].Cells[1].Value = "EDI Document Number";
            wSheet.Rows[0].Cells[2].Value = "EDI Document Name";
            wSheet.Rows[0].Cells[3].Value = "Transaction Type";
            wSheet.Rows[0].Cells[4].Value = "Document Number";
            wSheet.Rows[0].Cells[5].Value = "Alternate Document Number";
            wSheet.Rows[0].Cells[6].Value = "Integrated Document Number";
            wSheet.Rows[0].Cells[7].Value = "Transaction Amount";
            wSheet.Rows[0].Cells[8].Value = "Transaction Control Number";
            wSheet.Rows[0].Cells[9].Value = "Acknowledged";
            wSheet.Rows[0].Cells[10].Value = "Send Date";
            wSheet.Rows[0].Cells[11].Value = "Transaction Modified";
            wSheet.Rows[0].Cells[12].Value = "Transaction Printed";
            wSheet.Rows[0].Cells[13].Value = "Transaction Exported";
            wSheet.Rows[0].Cells[14].Value = "Transaction Fulfilled";
            wSheet.Rows[0].Cells[15].Value = "Packing List Printed";
            wSheet.Rows[0].Cells[16].Value = "Exported To Shipping";
            wSheet.Rows[0].Cells[17].Value = "Imported From Shipping";
            wSheet.Rows[0].Cells[18].Value = "Labels Printed";
            wSheet.Rows[0].Cells[19].Value = "Related EDI Document Number";
            wSheet.Rows[0].Cells[20].Value = "Related Document Number";
            wSheet.Rows[0].Cells[21].Value = "Creation Method";
            wSheet.Rows[0].Cells[22].Value = "Creation Date";
            wSheet.Rows[0].Cells[23].Value = "Sent Date";
            wSheet.Rows[0].Cells[24].Value = "Acknowledged Date";

            // get the top level triggering transactions
            List<DataRow> TriggerTxnDataRows = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "BspCompanyID") != "" &&
                                                                                                    GetFieldValue(txns, "TxnID") != "" &&
                                                                                                    GetFieldValue(txns, "ActionID") == "" &&
                                                                                                    GetFieldValue(txns, "DocumentTxnID") == "").ToList();
            // The trigger rows selected above have a company and transaction ID but no ActionID
            // and no DocumentTxnID; every other row of the table is looked up per trigger by
            // matching TxnID.
            foreach (DataRow TxnRow in TriggerTxnDataRows)
            {
                string sTxnRowTxnID = GetFieldValue(TxnRow, "TxnID");

                // Related document rows share the trigger's TxnID and carry a DocumentTxnID; they
                // keep the table's order.
                List<DataRow> ActionDataRows = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => !string.IsNullOrEmpty(GetFieldValue(txns, "DocumentTxnID")) &&
                                                                                                    GetFieldValue(txns, "TxnID") == sTxnRowTxnID).ToList();

                // An acknowledgement counts when ActionID holds the decimal text of either
                // AckDataReceived or AckSpooling. Sorting is on the ActionDate text, so "latest"
                // means the greatest string, and FirstOrDefault yields null when no row matches.
                DataRow AckReceivedDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => (GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.AckDataReceived).ToString() ||
                                                                                                GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.AckSpooling).ToString()) &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                // Each of the following lookups repeats this pattern for one ActionStatus:
                // matching TxnID, descending ActionDate text, first row or null. With the related
                // rows that makes eleven full scans of the table per trigger.
                DataRow PODataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.ParseComplete).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow PrintDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.Printed).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow ShippingExportDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.Exported).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow FulfilledDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.Fulfilled).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow PackingListDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.WarehouseDocPrinted).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow ExportedToShippingDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.WarehouseDataExported).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow ImportedFromShippingDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.WarehouseDataImported).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow LabelsPrintedDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.WarehsouseLabelPrinted).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();

                DataRow SentDataRow = dsTxnHistory.Tables[0].AsEnumerable().Where(txns => GetFieldValue(txns, "ActionID") == ((int)TcEnums.ActionStatus.Sent).ToString() &&
                                                                                                GetFieldValue(txns, "TxnID") == sTxnRowTxnID)
                                                                                                .OrderByDescending(txns => GetFieldValue(txns, "ActionDate")).FirstOrDefault();
                decimal dTxnAmount;
                // Overwritten by TryParse below; the value only matters if parsing succeeds.
                dTxnAmount = 0;

                // Field<string> requires these columns to exist and hold strings; a DBNull value
                // comes back as null and leaves the cell empty.
                wSheet.Rows[iCurrentRow].Cells[0].Value = TxnRow.Field<string>("PartnerName");
                wSheet.Rows[iCurrentRow].Cells[1].Value = TxnRow.Field<string>("EdiDocNumber");
                wSheet.Rows[iCurrentRow].Cells[2].Value = TxnRow.Field<string>("EdiDocName");
                wSheet.Rows[iCurrentRow].Cells[3].Value = TxnRow.Field<string>("TxnType");
                wSheet.Rows[iCurrentRow].Cells[4].Value = TxnRow.Field<string>("DocNum");
                wSheet.Rows[iCurrentRow].Cells[5].Value = TxnRow.Field<string>("AltDocNum");
                wSheet.Rows[iCurrentRow].Cells[6].Value = TxnRow.Field<string>("IntegratedDocNum");
                // TryParse uses the current culture, so "12.50" becomes 12.50m where "." is the
                // decimal separator. Empty or non-numeric text writes 0.
                if (Decimal.TryParse(GetFieldValue(TxnRow, "TxnAmount"), out dTxnAmount))
                    wSheet.Rows[iCurrentRow].Cells[7].Value = dTxnAmount;
                else
                    wSheet.Rows[iCurrentRow].Cells[7].Value = 0;
                wSheet.Rows[iCurrentRow].Cells[8].Value = TxnRow.Field<string>("TxnCtrlNum");
                // Action dates are copied as text, not converted to DateTime, and a missing action
                // row leaves its cell empty.
                wSheet.Rows[iCurrentRow].Cells[9].Value = AckReceivedDataRow == null ? "" : GetFieldValue(AckReceivedDataRow, "ActionDate");
                // Column 10 ("Send Date") takes the Sent action, while column 9 ("Acknowledged")
                // above takes the acknowledgement date.
                wSheet.Rows[iCurrentRow].Cells[10].Value = SentDataRow == null ? "" : GetFieldValue(SentDataRow, "ActionDate");
                // Column 11 ("Transaction Modified") is filled from the ParseComplete action.
                wSheet.Rows[iCurrentRow].Cells[11].Value = PODataRow == null ? "" : GetFieldValue(PODataRow, "ActionDate");
                wSheet.Rows[iCurrentRow].Cells[12].Value = PrintDataRow == null ? "" : GetFieldValue(PrintDataRow, "ActionDate");
                wSheet.Rows[iCurrentRow].Cells[13].Value = ShippingExportDataRow == null ? "" : GetFieldValue(ShippingExportDataRow, "ActionDate");
                wSheet.Rows[iCurrentRow].Cells[14].Value = FulfilledDataRow == null ? string.Empty : GetFieldValue(FulfilledDataRow, "ActionDate");
                wSheet.Rows[iCurrentRow].Cells[15].Value = PackingListDataRow == null ? "" : GetFieldValue(PackingListDataRow, "ActionDate");
                wSheet.Rows[iCurrentRow].Cells[16].Value = ExportedToShippingDataRow == null ? "" : GetFieldValue(ExportedToShippingDataRow, "ActionDate");
                wSheet.Rows[iCurrentRow].Cells[17].Value = ImportedFromShippingDataRow == null ? "" : GetFieldValue(ImportedFromShippingDataRow, "ActionDate");
                wSheet.Rows[iCurrentRow].Cells[18].Value = LabelsPrintedDataRow == null ? "" : GetFieldValue(LabelsPrintedDataRow, "ActionDate");
                // The trigger row takes one sheet row; related rows follow directly beneath it.
                iCurrentRow++;

                // For example, a trigger on row 1 with two related rows fills rows 2 and 3, leaves
                // row 4 blank, and the next trigger starts on row 5.
                for (int i = 0; i < ActionDataRows.Count; i++)
                {
                    // These three columns must hold a value, because ToString is called on the
                    // result of Field<string> and a null would throw.
                    wSheet.Rows[iCurrentRow].Cells[19].Value = ActionDataRows[i].Field<string>("EdiDocNumber").ToString();
                    wSheet.Rows[iCurrentRow].Cells[20].Value = ActionDataRows[i].Field<string>("DocNum").ToString();
                    wSheet.Rows[iCurrentRow].Cells[21].Value = ActionDataRows[i].Field<string>("CreationMethod").ToString();
                    // The date columns go through GetFieldValue, so a missing or null date writes
                    // an empty cell instead of throwing.
                    wSheet.Rows[iCurrentRow].Cells[22].Value = GetFieldValue(ActionDataRows[i], "CreationDate");
                    wSheet.Rows[iCurrentRow].Cells[23].Value = GetFieldValue(ActionDataRows[i], "SendDate");
                    wSheet.Rows[iCurrentRow].Cells[24].Value = GetFieldValue(ActionDataRows[i], "AcknowledgedDate");
                    iCurrentRow++;
                }
                // add in a line between each txn.
                iCurrentRow++;
            }

            // this bolds and underlines the header column
            wSheet.Rows[0].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
            wSheet.Rows[0].CellFormat.Font.UnderlineStyle = FontUnderlineStyle.Single;

            wBook.Save(sFileName);
        }

        /// <summary>
        /// Returns true when "&lt;folder&gt;\Reports\" already exists or was just created, and
        /// false when creation throws for any reason; no exception reaches the caller.
        /// </summary>
        public static bool CheckReportsFolder(string sApplicationFolderName)
        {
            // The path is built with backslashes, so a folder of "C:\App" gives "C:\App\Reports\".
            string sReportFilePath = string.Format("{0}\\{1}\\",sApplicationFolderName, "Reports");
            if (!Directory.Exists(sReportFilePath))
            {
                try
                {
                    Directory.CreateDirectory(sReportFilePath);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same pattern as CheckReportsFolder, for a "Report_Data" folder under the directory
        /// Utils.GetWorkingDir returns.
        /// </summary>
        public static bool EnsureReportDataFolderExists()
        {
            string sReportDataFilePath = string.Format("{0}\\Report_Data", Utils.GetWorkingDir());
            if (!Directory.Exists(sReportDataFilePath))
            {
                try
                {
                    Directory.CreateDirectory(sReportDataFilePath);
                    return true;
                }
                catch
                {
                    // Any failure to create the folder is reported only through the false return
                    // value.
                    return false;
                }
            }
            return true;
        }
        #endregion public methods
    }
}
