/*
 * Runs a fixed sequence of library calls, one after another, and prints each result on standard
 * output: a weekly schedule, an Excel report read back with NPOI, a parsed CSV, a zip round trip,
 * an e-mail with the CSV attached, an encrypt/decrypt round trip and a report event's XML. Steps
 * share the temp working folder, and the CSV from step 3 is reused by steps 4 and 5. Only the SMTP
 * step needs the network. The program returns 1 on bad arguments and 0 after the last step.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Obdalia.Int.Pub.Common;
using Obdalia.Int.Pub.Common.Events;
using Obdalia.Int.Pub.Utils;
using Obdalia.Pub.Utils;

namespace LibraryExample
{
    /// <summary>
    /// Calls, once each, the library jobs that nothing else in the repo reaches, and prints what
    /// comes back. The input is the command line; the rest (table, files) is made on the spot in
    /// a fresh folder under the temp folder.
    ///
    ///     mono LibraryExample.exe &lt;smtpHost&gt; &lt;smtpPort&gt; [secret] [runTime]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            // Both the SMTP host and a numeric port are required; because of the short-circuit,
            // args[1] is parsed only when at least two arguments exist.
            if (args.Length < 2 || !int.TryParse(args[1], out port))
            {
                Console.Error.WriteLine("usage: LibraryExample.exe <smtpHost> <smtpPort> [secret] [runTime, e.g. 2024-01-04T09:30:00]");
                return 1;
            }
            // The optional third argument is the plain text for the encryption step, and it is
            // printed in clear at step 6.
            string secret = args.Length > 2 ? args[2] : "Server=db;Password=s3cret";
            // The default is the current UTC time in the sortable "s" format, the same shape the
            // usage text shows, because GetNextRecurrenceStartTime takes the time as a string.
            string runTime = args.Length > 3 ? args[3] : DateTime.UtcNow.ToString("s");
            string dir = Path.Combine(Path.GetTempPath(), "libraryexample");
            // The folder is wiped on every run so files left from an earlier run do not end up in
            // the zip or in the unzipped listing that step 4 compares.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            // Everything written to this folder is zipped in step 4, so only the report and the
            // CSV should go here.
            string files = Directory.CreateDirectory(Path.Combine(dir, "files")).FullName;

            // 1. Schedule (007): weekly on Monday and Thursday at 09:00 from Monday 1 Jan 2024.
            TcSchRecurrenceBase rec = new TcSchRecurrenceFactory().CreateRecurrence(1);
            rec.Monday = true;
            rec.Thursday = true;
            rec.StartTime = new DateTime(2024, 1, 1, 9, 0, 0, DateTimeKind.Utc);
            Console.WriteLine("[schedule] weekly Mon+Thu 09:00, run at {0}: next run {1:yyyy-MM-dd HH:mm (ddd)}",
                runTime, rec.GetNextRecurrenceStartTime(runTime));

            // 2. Excel report (007) of a DataSet; read back with NPOI.
            DataSet ds = new DataSet();
            // Columns added without a type hold strings, so the dates and amounts reach the report
            // as text.
            DataTable dt = ds.Tables.Add("Orders");
            dt.Columns.Add("Partner");
            dt.Columns.Add("OrderDate");
            dt.Columns.Add("Amount");
            dt.Rows.Add("Acme", "2024-03-05T10:00:00", "12.50");
            dt.Rows.Add("Bolt", "2024-03-06T11:30:00", "7.00");
            string xls = Path.Combine(files, TcReports.GetReportFileName("Orders", "xls"));
            TcReports.GenerateReportXLS(ds, xls, "Orders");
            ISheet sheet;
            // The sheet is used after the stream closes; the HSSFWorkbook constructor reads the
            // whole stream first.
            using (FileStream fs = File.OpenRead(xls))
                sheet = new HSSFWorkbook(fs).GetSheet("Orders");
            // LastRowNum is zero-based, so adding 1 gives 3 for the header plus two data rows;
            // cell 1 of row 1 is the first order's OrderDate.
            Console.WriteLine("[report] {0} ({1} bytes), sheet '{2}', {3} rows, header: {4}; row 1 date cell: {5:yyyy-MM-dd HH:mm}",
                Path.GetFileName(xls), new FileInfo(xls).Length, sheet.SheetName, sheet.LastRowNum + 1,
                string.Join(" | ", sheet.GetRow(0).Cells.Select(c => c.StringCellValue)), sheet.GetRow(1).GetCell(1).DateCellValue);

            // 3. Delimited file (007): a CSV with a quoted comma and quoted quotes.
            string csv = Path.Combine(files, "items.csv");
            // The second line has a comma inside quotes and the third has doubled quotes, so a
            // quote-aware parser yields three fields per line, with the description of the third
            // line coming out as Nut "M10".
            File.WriteAllText(csv, "Item,Description,Qty\r\nA-1,\"Bolt, 10mm\",40\r\nB-2,\"Nut \"\"M10\"\"\",25\r\n");
            TcDelimitedFile file = new TcDelimitedFile(csv, ',', true);
            Console.WriteLine("[delimited] {0}: columns {1}; {2} rows", Path.GetFileName(csv),
                string.Join(" | ", file.ColumnNames), file.RowCount);
            for (int i = 0; i < file.RowCount; i++)
                Console.WriteLine("[delimited]   row {0}: {1}", i, string.Join(" | ", file.GetRow(i)));

            // 4. Zip (009): the folder above, zipped and unzipped elsewhere.
            string zip = Path.Combine(dir, "files.zip");
            string unzipped = Directory.CreateDirectory(Path.Combine(dir, "unzipped")).FullName + Path.DirectorySeparatorChar;
            // The zip is written in the parent folder, not in the folder being zipped, so it
            // cannot contain itself.
            new TcZipFileMgr().ZipFile(zip, files);
            Console.WriteLine("[zip] {0}: {1} bytes, valid: {2}", zip, new FileInfo(zip).Length, TcZipFileMgr.TestZipFileValidity(zip, true));
            new TcZipFileMgr().UnZipFile(zip, unzipped);
            // Ordering keeps the output stable between runs; each unzipped file is compared byte
            // for byte with the file of the same name in the source folder.
            foreach (string f in Directory.GetFiles(unzipped).OrderBy(f => f))
                Console.WriteLine("[zip]   unzipped {0}: {1} bytes, same as original: {2}", Path.GetFileName(f), new FileInfo(f).Length,
                    File.ReadAllBytes(f).SequenceEqual(File.ReadAllBytes(Path.Combine(files, Path.GetFileName(f)))));

            // 5. E-mail (007) with the CSV attached, to the SMTP server of the command line.
            TcEmail mail = new TcEmail();
            mail.MailFrom = "example@localhost";
            mail.MailTo = "buyer@localhost;clerk@localhost";
            mail.MailSubject = "Items " + DateTime.UtcNow.ToString("s");
            mail.MailBody = "Item list attached: " + (file.RowCount - 1) + " items.";
            mail.SMTPServer = args[0];
            mail.SMTPPort = port;
            mail.Attachments.Add(csv);
            // A send failure throws out of Main, so steps 6 and 7 do not run.
            mail.Send();
            Console.WriteLine("[email] sent '{0}' to {1} through {2}:{3} with {4}", mail.MailSubject, mail.MailTo, args[0], port, Path.GetFileName(csv));

            // 6. Encryption (005).
            string cipher = DataEncryption.Encrypt(secret);
            Console.WriteLine("[encrypt] '{0}' -> {1}", secret, cipher);
            Console.WriteLine("[decrypt] {0} -> '{1}'", cipher, DataEncryption.Decrypt(cipher));

            // 7. An event's request XML (005): a report search query.
            ReportEventArgs e = new ReportEventArgs();
            // SdkEnum takes the enum member's name as a string, not its numeric value.
            e.SdkEnum = EnumSdkServices.SdkInterfaces.ReportSearchQuery.ToString();
            e.ReportTitle = "Items";
            e.BSPCompanyID = 1;
            e.ReportType = TransactionReportType.Summary;
            e.ReportDateRange = TransactionReportDateRange.Custom;
            e.ReportStartDate = new DateTime(2024, 3, 1);
            e.ReportEndDate = new DateTime(2024, 3, 31);
            e.AddPartner("Acme");
            e.AddDocumentType("850");
            e.AddDirection(TransactionReportDirection.Incoming);
            Console.WriteLine("[event] ReportEventArgs.ToXml(): {0}", e.ToXml().OuterXml);
            return 0;
        }
    }
}
