/*
 * Unit tests that drive the shared utility library through its public calls and check the results
 * against hand-worked expectations: schedule recurrences, NPOI .xls reports, SMTP mail, delimited
 * files, XML config files, session and permission singletons, cookie parsing, dataset change XML,
 * document numbers, SSCC codes, e-mail lists and logging. Files are written to unique temp paths
 * and deleted in finally blocks. The config and logging tests need the TMWorkingDir app setting.
 * UtilsTestEnv.RequireWorkingDir runs in those test classes' constructors, so a missing setting
 * fails each test at once. Several tests go through process-wide singletons, so their state
 * carries over between tests in the same run.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Obdalia.Int.Pub.Log;
using Obdalia.Int.Pub.TcConfig;
using Obdalia.Int.Pub.Utils;
using Xunit;

namespace Obdalia.Tests
{
    /// <summary>
    /// Helpers shared by the test classes below.
    /// </summary>
    internal static class UtilsTestEnv
    {
        /// <summary>
        /// IntTcConfig.xml and the LogMgr files go to Utils.GetWorkingDir(), which reads the app
        /// setting TMWorkingDir (the test project's App.config sets it to a temporary folder).
        /// </summary>
        public static void RequireWorkingDir()
        {
            // Only checks that the setting is present and non-empty, not that the folder exists or
            // is writable.
            if (String.IsNullOrEmpty(ConfigurationManager.AppSettings["TMWorkingDir"]))
                throw new InvalidOperationException("App.config must set appSettings TMWorkingDir to a writable folder ending with '/'.");
        }

        /// <summary>
        /// Returns a unique path under the system temp folder, so parallel tests never share a
        /// file. Nothing is created on disk; the caller writes and deletes the file.
        /// </summary>
        public static string TempFile(string ext)
        {
            // The "N" format gives 32 hex digits with no hyphens.
            return Path.Combine(Path.GetTempPath(), "obdalia-utils-" + Guid.NewGuid().ToString("N") + ext);
        }
    }

    public class UtilsScheduleTests
    {
        [Fact]
        public void Weekly_NextRunLandsOnNextChosenWeekday()
        {
            // Factory code 1 is expected to yield the weekly type; the cast throws
            // InvalidCastException if it does not.
            TcSchWeeklyRecurrence rec = (TcSchWeeklyRecurrence)new TcSchRecurrenceFactory().CreateRecurrence(1);
            rec.Monday = true;
            rec.Thursday = true;
            // DateTime equality ignores Kind, so the Unspecified expected values below still match
            // this Utc start.
            rec.StartTime = new DateTime(2024, 1, 1, 9, 0, 0, DateTimeKind.Utc); // a Monday

            // Run on Thursday 4 Jan at 09:30: the Thursday run is done, next is Monday 8 Jan.
            DateTime next = rec.GetNextRecurrenceStartTime("2024-01-04T09:30:00");
            // Only Monday and Thursday are chosen. 4 Jan 09:30 is after that Thursday's 09:00 run,
            // so the search moves on to Monday 8 Jan at the start time of day.
            Assert.Equal(new DateTime(2024, 1, 8, 9, 0, 0), next);

            // Every second week: weeks of 1 Jan, 15 Jan, ... so the 8 Jan week is skipped.
            rec.PatternInterval = 2;
            // Weeks are counted from the week of StartTime. With interval 2, only the weeks of 1,
            // 15 and 29 Jan count, so Monday 8 Jan is not eligible.
            Assert.Equal(new DateTime(2024, 1, 15, 9, 0, 0), rec.GetNextRecurrenceStartTime("2024-01-04T09:30:00"));
        }

        [Fact]
        public void Monthly_SecondTuesday_And_DailyOccurrenceLimit()
        {
            // Factory code 2 is used as the monthly pattern here, and code 0 below as daily.
            TcSchRecurrenceBase monthly = new TcSchRecurrenceFactory().CreateRecurrence(2);
            monthly.OptionsType = 1;   // calculated
            monthly.WeekNumber = 1;    // second
            monthly.WeekDay = 5;       // Tuesday
            // The time of day for every run comes from StartTime, here 08:00.
            monthly.StartTime = new DateTime(2024, 1, 1, 8, 0, 0, DateTimeKind.Utc);
            // 9 Jan (second Tuesday of January) has passed, so next is 13 Feb.
            Assert.Equal(new DateTime(2024, 2, 13, 8, 0, 0), monthly.GetNextRecurrenceStartTime("2024-01-10T12:00:00"));

            TcSchRecurrenceBase monthlyDay = new TcSchRecurrenceFactory().CreateRecurrence(2);
            monthlyDay.OptionsType = 0;
            // February 2024 is a leap month, so day 31 clamps to the 29th, not the 28th.
            monthlyDay.DayOfMonthInterval = 31; // clamps to the month's last day
            monthlyDay.StartTime = new DateTime(2024, 1, 1, 8, 0, 0, DateTimeKind.Utc);
            // Asked from 1 Feb 00:00, the clamped run on 29 Feb 08:00 is the first one after that
            // moment.
            Assert.Equal(new DateTime(2024, 2, 29, 8, 0, 0), monthlyDay.GetNextRecurrenceStartTime("2024-02-01T00:00:00"));

            TcSchRecurrenceBase daily = new TcSchRecurrenceFactory().CreateRecurrence(0);
            daily.PatternInterval = 2;
            daily.EndType = 1;          // limit by occurrences
            daily.Occurences = 3;       // 1, 3 and 5 Jan
            daily.StartTime = new DateTime(2024, 1, 1, 6, 0, 0, DateTimeKind.Utc);
            // At 3 Jan 07:00 the 3 Jan 06:00 run has passed, so the third and last allowed run, 5
            // Jan, is next.
            Assert.Equal(new DateTime(2024, 1, 5, 6, 0, 0), daily.GetNextRecurrenceStartTime("2024-01-03T07:00:00"));
            // Once the occurrence limit is used up, DateTime.MinValue is returned as the
            // no-more-runs value rather than null or an exception.
            Assert.Equal(DateTime.MinValue, daily.GetNextRecurrenceStartTime("2024-01-05T07:00:00"));

            // An unknown pattern code gives null, not an exception.
            Assert.Null(new TcSchRecurrenceFactory().CreateRecurrence(3));
        }
    }

    public class UtilsReportTests
    {
        /// <summary>
        /// Loads an .xls (HSSF) workbook and returns one sheet, or null if no sheet has that name.
        /// The stream is closed before returning. The workbook goes out through the parameter
        /// because font lookups such as GetFont(book) need it.
        /// </summary>
        private static ISheet ReadSheet(string path, string name, out HSSFWorkbook book)
        {
            using (FileStream fs = File.OpenRead(path))
                book = new HSSFWorkbook(fs);
            return book.GetSheet(name);
        }

        [Fact]
        public void GenerateReportXLS_WritesCaptionsAndRows_SkippingHelperColumns()
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("Report");
            // Header text is expected to come from Caption. The other columns keep the default
            // caption, which equals the column name.
            dt.Columns.Add("Name").Caption = "Partner";
            // GroupingFld is absent from the expected header, so the report leaves this column out
            // and shifts the later columns left.
            dt.Columns.Add("GroupingFld");
            dt.Columns.Add("OrderDate");
            dt.Columns.Add("Amount");
            // Every value is a string. The test expects the writer to turn parsable dates into
            // date cells but to leave numbers as text.
            dt.Rows.Add("Acme", "g1", "2024-03-05T10:00:00", "12.5");
            dt.Rows.Add("Bolt", "g2", "not a date", "7");
            string path = UtilsTestEnv.TempFile(".xls");
            try
            {
                TcReports.GenerateReportXLS(ds, path, "Sales");

                HSSFWorkbook book;
                ISheet sheet = ReadSheet(path, "Sales", out book);
                Assert.NotNull(sheet);
                IRow header = sheet.GetRow(0);
                // Three header cells, not four, confirms the skipped column leaves no gap.
                Assert.Equal(new[] { "Partner", "OrderDate", "Amount" }, header.Cells.Select(c => c.StringCellValue).ToArray());
                Assert.True(header.GetCell(0).CellStyle.GetFont(book).IsBold);

                Assert.Equal("Acme", sheet.GetRow(1).GetCell(0).StringCellValue);
                // A parsable date string becomes a real date cell, so DateCellValue reads it back
                // as a DateTime.
                Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), sheet.GetRow(1).GetCell(1).DateCellValue);
                // "12.5" stays a text cell; reading NumericCellValue here would throw.
                Assert.Equal("12.5", sheet.GetRow(1).GetCell(2).StringCellValue);
                // unparsable dates stay as text
                Assert.Equal("not a date", sheet.GetRow(2).GetCell(1).StringCellValue);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void GenerateTxnHistoryReportXLS_PutsLatestMilestonesAndRelatedDocs()
        {
            string[] cols = { "BspCompanyID", "TxnID", "ActionID", "DocumentTxnID", "ActionDate", "PartnerName", "EdiDocNumber",
                              "EdiDocName", "TxnType", "DocNum", "AltDocNum", "IntegratedDocNum", "TxnAmount", "TxnCtrlNum",
                              "CreationMethod", "CreationDate", "SendDate", "AcknowledgedDate" };
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("History");
            foreach (string c in cols) dt.Columns.Add(c);
            // Builds a row from a sparse dictionary and fills every missing column with "" instead
            // of DBNull, so each row has a value in each of the 18 columns.
            Func<Dictionary<string, string>, DataRow> add = values =>
            {
                DataRow r = dt.NewRow();
                foreach (string c in cols) r[c] = values.ContainsKey(c) ? values[c] : "";
                dt.Rows.Add(r);
                return r;
            };
            // The row with an empty ActionID and DocumentTxnID holds the transaction's own
            // details.
            add(new Dictionary<string, string> { { "BspCompanyID", "1" }, { "TxnID", "T1" }, { "PartnerName", "Acme" }, { "EdiDocNumber", "850" }, { "TxnAmount", "99.50" } });
            // Two Sent actions for the same TxnID: the test expects only the later date (5 Jan) to
            // reach the report.
            add(new Dictionary<string, string> { { "BspCompanyID", "1" }, { "TxnID", "T1" }, { "ActionID", ((int)TcEnums.ActionStatus.Sent).ToString() }, { "ActionDate", "2024-01-02" } });
            add(new Dictionary<string, string> { { "BspCompanyID", "1" }, { "TxnID", "T1" }, { "ActionID", ((int)TcEnums.ActionStatus.Sent).ToString() }, { "ActionDate", "2024-01-05" } });
            // ParseComplete is dated before the Sent rows, so the milestone columns do not depend
            // on row order or date order.
            add(new Dictionary<string, string> { { "BspCompanyID", "1" }, { "TxnID", "T1" }, { "ActionID", ((int)TcEnums.ActionStatus.ParseComplete).ToString() }, { "ActionDate", "2024-01-01" } });
            // A row with DocumentTxnID set and no BspCompanyID is a related document for T1. It is
            // expected on its own sheet row after the main one, in columns 19 and up.
            add(new Dictionary<string, string> { { "TxnID", "T1" }, { "DocumentTxnID", "D1" }, { "EdiDocNumber", "856" }, { "DocNum", "SO1" }, { "CreationMethod", "Auto" }, { "CreationDate", "2024-01-03" } });
            string path = UtilsTestEnv.TempFile(".xls");
            try
            {
                // The sheet name "TransactionHistory" is fixed by the writer, not taken from the
                // DataSet.
                TcReports.GenerateTxnHistoryReportXLS(ds, path);

                HSSFWorkbook book;
                ISheet sheet = ReadSheet(path, "TransactionHistory", out book);
                Assert.Equal("Send Date", sheet.GetRow(0).GetCell(10).StringCellValue);
                IRow main = sheet.GetRow(1);
                Assert.Equal("Acme", main.GetCell(0).StringCellValue);
                // The text "99.50" is expected as a numeric cell, unlike the plain report, which
                // keeps numbers as text.
                Assert.Equal(99.5, main.GetCell(7).NumericCellValue);
                Assert.Equal("2024-01-05", main.GetCell(10).StringCellValue); // latest Sent
                Assert.Equal("2024-01-01", main.GetCell(11).StringCellValue); // ParseComplete
                // Milestones with no action row still get an empty text cell, not a missing cell;
                // GetCell would return null for a missing one.
                Assert.Equal("", main.GetCell(12).StringCellValue);           // never printed
                IRow related = sheet.GetRow(2);
                Assert.Equal("856", related.GetCell(19).StringCellValue);
                Assert.Equal("SO1", related.GetCell(20).StringCellValue);
                Assert.Equal("2024-01-03", related.GetCell(22).StringCellValue);
            }
            finally { File.Delete(path); }
        }
    }

    public class UtilsEmailTests
    {
        /// <summary>A one-message SMTP listener on 127.0.0.1 that records what it receives.</summary>
        private sealed class MiniSmtpServer
        {
            /// <summary>
            /// Port 0 lets the OS choose a free loopback port. The chosen port is only known after
            /// Start.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Data and Commands are filled on the listener's task. Callers should read them only
            /// after awaiting Done.
            /// </summary>
            public readonly StringBuilder Data = new StringBuilder();
            public readonly List<string> Commands = new List<string>();
            public Task Done;

            /// <summary>
            /// Read this after Start. Before binding, LocalEndpoint still reports port 0.
            /// </summary>
            public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

            public void Start()
            {
                _listener.Start();
                Done = Task.Run(() =>
                {
                    try
                    {
                        // Accepts exactly one client, so a second Send in the same test would
                        // never be answered.
                        using (TcpClient client = _listener.AcceptTcpClient())
                        using (NetworkStream ns = client.GetStream())
                        using (StreamReader reader = new StreamReader(ns, Encoding.ASCII))
                        using (StreamWriter writer = new StreamWriter(ns, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                        {
                            writer.WriteLine("220 localhost test SMTP");
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                Commands.Add(line);
                                // Matching uses the first four characters uppercased, so "RCPT
                                // TO:<...>", "MAIL FROM:" and "EHLO host" all fall through to a
                                // plain 250 OK.
                                string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                                if (cmd == "DATA")
                                {
                                    writer.WriteLine("354 end with .");
                                    // Message lines are stored until the lone "." terminator.
                                    // Headers and the MIME body all land in Data.
                                    while ((line = reader.ReadLine()) != null && line != ".")
                                        Data.AppendLine(line);
                                    writer.WriteLine("250 queued");
                                }
                                else if (cmd == "QUIT")
                                {
                                    writer.WriteLine("221 bye");
                                    // QUIT ends the session; the using blocks then close the
                                    // socket.
                                    break;
                                }
                                else
                                    writer.WriteLine("250 OK");
                            }
                        }
                    }
                    finally { _listener.Stop(); }
                });
            }
        }

        [Fact]
        public async Task Send_DeliversMessageWithAttachmentToSmtpServer()
        {
            MiniSmtpServer server = new MiniSmtpServer();
            // The listener must be started before Send and before Port is read.
            server.Start();
            string attachment = UtilsTestEnv.TempFile(".csv");
            byte[] content = Encoding.ASCII.GetBytes("id,qty\r\n1,5\r\n");
            File.WriteAllBytes(attachment, content);
            try
            {
                TcEmail mail = new TcEmail();
                mail.MailFrom = "sender@example.com";
                // Two recipients separated by ';'. The test expects a RCPT TO command for the
                // second one, not just the first.
                mail.MailTo = "one@example.com;two@example.com";
                mail.MailSubject = "Weekly report";
                mail.MailBody = "See attached.";
                mail.SMTPServer = "127.0.0.1";
                mail.SMTPPort = server.Port;
                mail.Attachments.Add(attachment);
                mail.Send();

                // Waits up to 10 seconds. If the delay wins, Assert.Same fails instead of the test
                // hanging on an unfinished session.
                Assert.Same(server.Done, await Task.WhenAny(server.Done, Task.Delay(10000)));
                // Awaiting again rethrows any exception from the server task, and makes its writes
                // to Data and Commands visible here.
                await server.Done;
                string data = server.Data.ToString();
                Assert.Contains(server.Commands, c => c.StartsWith("RCPT TO:", StringComparison.OrdinalIgnoreCase) && c.Contains("two@example.com"));
                Assert.Contains("Subject: Weekly report", data);
                Assert.Contains(Path.GetFileName(attachment), data);
                // Base64 attachment bodies are wrapped across lines, so line breaks are removed
                // before searching for the encoded content.
                Assert.Contains(Convert.ToBase64String(content), data.Replace("\r\n", ""));
            }
            finally { File.Delete(attachment); }
        }
    }

    public class UtilsFileTests
    {
        [Fact]
        public void DelimitedFile_ParsesQuotedFields_AndFormatCsvFieldQuotes()
        {
            // The text has a quoted field with a comma, a field with doubled quotes, an empty
            // line, and a row ending in an empty last field.
            string text = "Name,Qty\r\n\"Smith, J\",3\r\n\"say \"\"hi\"\"\",4\r\n\r\nplain,\r\n";
            string path = UtilsTestEnv.TempFile(".csv");
            File.WriteAllText(path, text);
            try
            {
                // The same text is loaded from a path, from raw bytes, and from bytes with a UTF-8
                // BOM. All three must give the same result, so the BOM must not end up in the
                // first column name.
                foreach (TcDelimitedFile file in new[] { new TcDelimitedFile(path, ',', true), new TcDelimitedFile(Encoding.UTF8.GetBytes(text), ',', true),
                                                                new TcDelimitedFile(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(text)).ToArray(), ',', true) })
                {
                    Assert.Equal(new[] { "Name", "Qty" }, file.ColumnNames);
                    // the header line is no data row; the blank line is dropped
                    Assert.Equal(3, file.RowCount);
                    Assert.Equal(new[] { "Smith, J", "3" }, file.GetRow(0));
                    Assert.Equal(new[] { "say \"hi\"", "4" }, file.GetRow(1));
                    // A trailing delimiter yields an empty last field, not a shorter row.
                    Assert.Equal(new[] { "plain", "" }, file.GetRow(2));
                    // Reading past the last row returns null rather than throwing.
                    Assert.Null(file.GetRow(3));
                }
            }
            finally { File.Delete(path); }

            // Only fields that contain the delimiter or a quote are wrapped. Inner quotes are
            // doubled, so x"y becomes "x""y".
            Assert.Equal("\"a,b\"", TcFileUtils.FormatCsvField("a,b"));
            Assert.Equal("\"x\"\"y\"", TcFileUtils.FormatCsvField("x\"y"));
            Assert.Equal("plain", TcFileUtils.FormatCsvField("plain"));
            string line = string.Join(",", new[] { "a,b", "x\"y", "z" }.Select(TcFileUtils.FormatCsvField));
            // Round trip: formatting each field and then parsing the joined line gives back the
            // original values.
            Assert.Equal(new[] { "a,b", "x\"y", "z" }, TcFileUtils.ParseCsvFields(line, ','));
        }
    }

    public class UtilsConfigTests
    {
        public UtilsConfigTests() { UtilsTestEnv.RequireWorkingDir(); }

        [Fact]
        public void TcConfigXml_MissingFileIsEmpty_SetValueWritesAtOnce_BadValuesGiveDefault()
        {
            string path = UtilsTestEnv.TempFile(".xml");
            try
            {
                // Opening a missing file is not an error; it acts as an empty store.
                TcConfigXml cfg = new TcConfigXml(path);
                Assert.False(cfg.HasEntry("A", "B"));
                Assert.Equal("dft", cfg.GetValue("A", "B", "dft"));
                // Reads alone never create the file.
                Assert.False(File.Exists(path));

                // Each SetValue is expected to save immediately; no separate save call exists
                // before the File.Exists check.
                cfg.SetValue("A", "B", "hello");
                cfg.SetValue("A", "Num", "not a number");
                cfg.SetValue("Flags", "On", true);
                Assert.True(File.Exists(path));

                // A fresh instance on the same path proves the values were persisted and not just
                // cached.
                TcConfigXml reread = new TcConfigXml(path);
                Assert.Equal("hello", reread.GetValue("A", "B", ""));
                // A stored value that does not parse as the requested type gives the caller's
                // default (5), not an exception.
                Assert.Equal(5, reread.GetValue("A", "Num", 5));
                Assert.True(reread.GetValue("Flags", "On", false));
                Assert.True(reread.GetValue("Flags", "Missing", true));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void IntTcConfig_ReadsAndWritesTheProfileInTheWorkingDir()
        {
            // Process-wide singleton backed by IntTcConfig.xml in the working directory, so values
            // persist across runs.
            IntTcConfig config = IntTcConfig.getIntTcConfigInstance();
            Assert.NotNull(config);

            config.WindowSizeWidth = 800;
            // A missing RequestTimeout is expected to read as 420000 and to be written to the
            // file, which the direct file check below confirms.
            Assert.Equal(420000, config.RequestTimeout); // default written back when missing
            // Company paths are stored per company id: section "ImportPath", key "12".
            Assert.Equal("C:\\Imports", config.GetCompanyPath("ImportPath", 12, "C:\\Imports"));
            // Utils.GetTMImportPath is expected to read the same entry that GetCompanyPath just
            // wrote.
            Assert.Equal("C:\\Imports", Utils.GetTMImportPath(12));

            // Reads the profile file directly to check what the singleton saved, independent of
            // its in-memory state.
            TcConfigXml file = new TcConfigXml(Utils.GetWorkingDir() + "\\IntTcConfig.xml");
            Assert.Equal(800, file.GetValue("WindowSize", "WindowSizeWidth", 0));
            Assert.Equal(420000, file.GetValue("Timeout", "RequestTimeout", 0));
            Assert.True(file.HasEntry("IntegrationMappingTool", "IntegrationMappingTool"));
            Assert.Equal("C:\\Imports", file.GetValue("ImportPath", "12", ""));
        }
    }

    public class UtilsSessionTests
    {
        [Fact]
        public void SessionAndPermissions_AreReadFromXml()
        {
            XmlDocument session = new XmlDocument();
            session.LoadXml("<Request><Session><UserId>7</UserId><UserName>jdoe</UserName></Session></Request>");
            TcSessionMgr mgr = TcSessionMgr.getTcSessionMgrInstance();
            // Given the Request element, the manager finds the Session child itself.
            mgr.LoadSessionData(session.DocumentElement);
            Assert.Equal("jdoe", mgr.UserName);
            // UserId is kept as a string, so "7" is compared, not the number 7.
            Assert.Equal("7", mgr.UserId);

            XmlDocument perms = new XmlDocument();
            perms.LoadXml("<UserPermissions>" +
                          "<Permissions><PermissionId>5</PermissionId><IsActive>true</IsActive></Permissions>" +
                          "<Permissions><PermissionId>6</PermissionId><IsActive>false</IsActive></Permissions>" +
                          "</UserPermissions>");
            // The overload taking an element builds the shared instance. The parameterless one
            // must return that same object.
            TcUsrPermissions p = TcUsrPermissions.getTcUsrPermissionsInstance(perms.DocumentElement);
            Assert.Same(p, TcUsrPermissions.getTcUsrPermissionsInstance());
            Assert.True(p.IsPermissionActive(5));
            Assert.False(p.IsPermissionActive(6));
            // An id that is not listed reads as inactive, the same as an explicit false.
            Assert.False(p.IsPermissionActive(9));
        }

        [Fact]
        public void CookieJar_ParsesCookieHeader()
        {
            WebHeaderCollection headers = new WebHeaderCollection();
            // The header mixes "; " and ";" separators, repeats sid, has a value containing '='
            // and ends with ';'.
            headers.Add("Cookie", "sid=abc; theme=a=b;sid=zzz;");
            CookieJar jar = new CookieJar(headers);
            // The later sid=zzz does not replace the first value.
            Assert.Equal("abc", jar.GetCookie("sid"));   // first value wins
            // Only the first '=' splits name from value, so theme keeps "a=b".
            Assert.Equal("a=b", jar.GetCookie("theme"));
            string value;
            Assert.False(jar.TryGetCookie("missing", out value));
            // xUnit's Assert.Throws needs the exact type, so these calls must throw
            // System.Exception itself, not a subclass.
            Assert.Throws<Exception>(() => jar.GetCookie("missing"));
            // A request with no Cookie header fails at construction, not at lookup.
            Assert.Throws<Exception>(() => new CookieJar(new WebHeaderCollection()));
        }
    }

    public class UtilsHelperTests
    {
        [Fact]
        public void DataSetChangesToXml_ListsModifiedAddedAndDeletedKeys()
        {
            DataSet ds = new DataSet("Orders");
            DataTable dt = ds.Tables.Add("Line");
            dt.Columns.Add("Id", typeof(int));
            dt.Columns.Add("Qty", typeof(int));
            dt.Columns.Add("Note", typeof(string));
            // Rows.Find below needs a primary key. The key column also decides what the Deleted
            // section keeps.
            dt.PrimaryKey = new[] { dt.Columns["Id"] };
            dt.Rows.Add(1, 10, "first");
            dt.Rows.Add(2, 20, "second");
            // After AcceptChanges nothing is pending, so the change XML is null rather than an
            // empty element.
            dt.AcceptChanges();
            Assert.Null(Utils.DataSetChangesToXml(ds, true, false));

            dt.Rows.Find(1)["Qty"] = 11;
            // A deleted row's current values can't be read; only its original version is
            // reachable, and that is where the key 2 must come from.
            dt.Rows.Find(2).Delete();
            // The null Note is stored as DBNull.
            dt.Rows.Add(3, 30, null);

            XmlNode xml = Utils.DataSetChangesToXml(ds, true, false);
            // The root element takes the DataSet name, with one element per table holding
            // Modified, Added and Deleted groups.
            Assert.Equal("Orders", xml.Name);
            // Modified rows carry their key Id so the receiver can match them, plus the changed
            // Qty.
            Assert.Equal("11", xml.SelectSingleNode("Line/Modified/Line[Id='1']/Qty").InnerText);
            XmlNode added = xml.SelectSingleNode("Line/Added/Line");
            Assert.Equal("30", added.SelectSingleNode("Qty").InnerText);
            Assert.Null(added.SelectSingleNode("Id"));    // keys are not sent for new rows
            Assert.Null(added.SelectSingleNode("Note"));  // empty fields left out
            XmlNode deleted = xml.SelectSingleNode("Line/Deleted/Line");
            Assert.Equal("2", deleted.SelectSingleNode("Id").InnerText);
            Assert.Null(deleted.SelectSingleNode("Qty")); // keys only
        }

        [Fact]
        public void IncrementDocNum_CarriesThroughNines()
        {
            // Only the trailing digit run is incremented, and a carry passes through the 9s: A19
            // gives A20.
            Assert.Equal("A20", Utils.IncrementDocNum("A19"));
            Assert.Equal("100", Utils.IncrementDocNum("99"));
            // Leading zeros keep the width ("0099" to "0100"). With no zero to absorb the carry,
            // the number grows: "99" gives "100".
            Assert.Equal("SO-0100", Utils.IncrementDocNum("SO-0099"));
            Assert.Equal("1", Utils.IncrementDocNum(null));
            // With no trailing digits, "1" is put in front instead of appended.
            Assert.Equal("1ABC", Utils.IncrementDocNum("ABC"));
        }

        [Fact]
        public void Ucc128_BuildsSsccWithCheckDigit_AndRollsExtension()
        {
            // GS1 example SSCC: extension 1, company 0614141, serial 123456789 -> check digit 7
            Assert.Equal(7, Utils.GetUcc128CheckDigit("10614141123456789"));
            // With weights 3 and 1 from the right, the 17 digits sum to 143, and 150 - 143 gives
            // check digit 7. The result is application identifier 00, then the 17 digits, then the
            // check digit.
            Assert.Equal("00106141411234567897", Utils.GetUCC128("00", "1", "0614141", "123456789", false));
            // The readable form pads the serial to nine digits (42 becomes 000000042) and spaces
            // the parts. For 10614141000000042 the weighted sum is 58, so the check digit is 2.
            Assert.Equal("(00) 1 0614141 000000042 2", Utils.GetUCC128("00", "1", "0614141", "42", true));

            string country = "00", ext = "1", company = "0614141", serial = "999999999";
            // The serial is at its nine-digit maximum, so it wraps to zeros and the carry moves
            // into the extension, 1 to 2.
            Utils.IncrementUCC128(ref country, ref ext, ref company, ref serial);
            Assert.Equal("2", ext);
            Assert.Equal("000000000", serial);
        }

        [Fact]
        public void EmailAddressChecks_FindTheFirstBadAddress()
        {
            Assert.True(Utils.IsValidEmail("john.doe@example.com"));
            Assert.False(Utils.IsValidEmail("john.doe@"));
            string bad;
            // A return of 0 means every address is valid, and the out value is then "".
            Assert.Equal(0, Utils.ValidateEmailAddressList("a@b.com;c@d.org", out bad, ';'));
            Assert.Equal("", bad);
            // The bad address is reported by its 1-based position (2), and its text is returned
            // through the out parameter.
            Assert.Equal(2, Utils.ValidateEmailAddressList("a@b.com;bad@;c@d.org", out bad, ';'));
            Assert.Equal("bad@", bad);
        }
    }

    public class LogMgrTests
    {
        public LogMgrTests() { UtilsTestEnv.RequireWorkingDir(); }

        [Fact]
        public void LogMessage_AppendsALineToTheLogFile_OnlyWhenAsked()
        {
            LogMgr log = new LogMgr();
            string marker = "marker-" + Guid.NewGuid().ToString("N");
            // Traced on purpose with the bool flag: the message and the extra value 42 become
            // tab-separated fields on one line.
            log.LogMessage(true, marker, 42);
            // Both this marker and the untraced one contain the base marker. Single below fails if
            // either was written.
            log.LogMessage(LogMgrTraceMode.Never, marker + "-never");
            // With Tracing off, the overload without a trace argument writes nothing.
            log.Tracing = false;
            log.LogMessage(marker + "-untraced");

            string text = File.ReadAllText(log.FileName);
            // Splitting on '\n' can leave a trailing '\r', which the StartsWith and Contains
            // checks ignore.
            string line = text.Split('\n').Single(l => l.Contains(marker));
            // Each entry is expected to begin with "<<".
            Assert.StartsWith("<<", line);
            Assert.Contains("\t" + marker + "\t42\t", line);
        }
    }
}
