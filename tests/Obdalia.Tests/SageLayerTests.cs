/*
 * Tests the Sage 100 plug-in helpers and the session layer. BspPluginRulesTests needs no database:
 * it checks settings precedence, document-number ranges and string helpers. MasStandInFixture is
 * made once and shared by every fact in SageLayerTests through IClassFixture. As tcadmin over ODBC
 * it creates a MariaDB account on MAS.* for two host patterns and a company row, and Dispose
 * removes them. Each fact logs a tcSY_Session on with these credentials, writes or reads through
 * tcMasDocument and SQL, and calls Cleanup in finally.
 */
using System;
using System.Data;
using System.Data.Odbc;
using Obdalia.Int.Platform.BSPMas90200;
using Obdalia.Int.Platform.BSPPlugin;
using Xunit;

namespace Obdalia.Tests
{
    /// <summary>
    /// Rules of the plug-in helpers in 004 (no Sage 100 needed).
    /// </summary>
    public class BspPluginRulesTests
    {
        /// <summary>
        /// These are the company-level settings: there is no FormatConfigID, and ExcludeOnHoldPO is
        /// false, the opposite of the partner entries, so each lookup shows which level answered.
        /// </summary>
        private const string COMPANY =
            "<Parameters><Parameter Type=\"Configuration\" Name=\"CompanyCode\">ABC</Parameter>" +
            "<Parameter Type=\"Configuration\" Name=\"ExcludeOnHoldPO\">false</Parameter>" +
            "<Parameter Type=\"Configuration\" Name=\"PriceVerificationTolerance\">0.5</Parameter></Parameters>";

        /// <summary>
        /// Builds partner settings keyed by iFormatConfigID; a null sUsePartner leaves the
        /// UsePartnerLevelSettings element out entirely.
        /// </summary>
        private static string Partner(int iFormatConfigID, string sUsePartner, string sExclude)
        {
            return "<Parameters FormatConfigID=\"" + iFormatConfigID + "\">" +
                   (sUsePartner == null ? "" : "<Parameter Name=\"UsePartnerLevelSettings\">" + sUsePartner + "</Parameter>") +
                   "<Parameter Name=\"ExcludeOnHoldPO\">" + sExclude + "</Parameter></Parameters>";
        }

        [Fact]
        public void ConfigSettings_PartnerLevelSettingDecidesWhichValueWins()
        {
            ConfigSettings oSettings = new ConfigSettings();
            // The company entry is added with an empty partner and an empty document type.
            oSettings.Add(COMPANY, "", "");
            oSettings.Add(Partner(7, "true", "true"), "ACME", "Purchase Order");
            // ACME opts into partner-level values and BETA does not, though both set
            // ExcludeOnHoldPO to true.
            oSettings.Add(Partner(8, "false", "true"), "BETA", "Purchase Order");
            // A second entry without a FormatConfigID cannot become another company entry.
            oSettings.Add("<Parameters><Parameter Name=\"ExcludeOnHoldPO\">true</Parameter></Parameters>", "X", "Y");
            // A repeated FormatConfigID keeps the first entry.
            oSettings.Add(Partner(7, "true", "false"), "ACME", "Purchase Order");
            // Company, ACME and BETA remain; the two rejected adds leave the count at 3.
            Assert.Equal(3, oSettings.Count);

            // SetIndex picks the entry by partner name and document type for the reads and writes
            // that follow.
            oSettings.SetIndex("ACME", "Purchase Order");
            Assert.True(oSettings.GetBoolValue("ExcludeOnHoldPO", false));
            // With a third argument of false the result is false, the company value, instead of
            // ACME's own true.
            Assert.False(oSettings.GetBoolValue("ExcludeOnHoldPO", true, false));
            // Missing at partner level: the company value is the fallback, names ignore case.
            Assert.Equal("ABC", oSettings.GetValue("companycode"));
            // 0.5 exists only in the company entry; it is compared to three decimal places.
            Assert.Equal(0.5, oSettings.GetDoubleValue("PriceVerificationTolerance", 0), 3);
            Assert.Equal("dflt", oSettings.GetValue("NoSuchSetting", "dflt"));
            // An unknown name returns the given default, with or without the third argument.
            Assert.Equal("dflt", oSettings.GetValue("NoSuchSetting", "dflt", false));

            oSettings.SetIndex("BETA", "Purchase Order");
            // BETA's UsePartnerLevelSettings is false, so the company's false wins over BETA's own
            // true.
            Assert.False(oSettings.GetBoolValue("ExcludeOnHoldPO", true));

            // Writing follows the same precedence and marks only the written entry as updated.
            oSettings.SetValue("ExcludeOnHoldPO", "false");
            // Index 0 is the company entry, where BETA's precedence sends the write; index 2, BETA
            // itself, stays unmarked.
            Assert.True(oSettings.IsUpdated(0));
            Assert.False(oSettings.IsUpdated(2));

            // Settings text that opens with an XML declaration is added like any other.
            ConfigSettings oDeclared = new ConfigSettings();
            // The declaration put before COMPANY means the text no longer starts with the
            // Parameters element.
            oDeclared.Add("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + COMPANY, "", "");
            Assert.Equal(1, oDeclared.Count);
            Assert.Equal("ABC", oDeclared.GetValue("CompanyCode"));
        }

        [Fact]
        public void DocumentNumberWithinRangeComparer_ComparesPrefixThenNumber()
        {
            // Numeric bounds compare by value, so the leading zero of 0150 is ignored, while the
            // letter in A150 keeps it out.
            DocumentNumberWithinRangeComparer oNumbers = new DocumentNumberWithinRangeComparer("100", "200");
            Assert.True(oNumbers.IncludeInResults("0150"));
            Assert.False(oNumbers.IncludeInResults("99"));
            Assert.False(oNumbers.IncludeInResults("201"));
            Assert.False(oNumbers.IncludeInResults("A150"));

            // The prefix decides first: B999 lies between A and C whatever its number. A099 and
            // C051 fall outside the numbers at the boundary prefixes, and D comes after C.
            DocumentNumberWithinRangeComparer oPrefixed = new DocumentNumberWithinRangeComparer("A100", "C050");
            Assert.True(oPrefixed.IncludeInResults("A100"));
            Assert.True(oPrefixed.IncludeInResults("B999"));
            Assert.False(oPrefixed.IncludeInResults("A099"));
            Assert.False(oPrefixed.IncludeInResults("C051"));
            Assert.False(oPrefixed.IncludeInResults("D001"));

            // There is only a lower bound; INVB001 passes because the prefix INVB sorts after INV.
            DocumentNumberWithinRangeComparer oFromOnly = new DocumentNumberWithinRangeComparer("INV100");
            Assert.True(oFromOnly.IncludeInResults("INV100"));
            Assert.False(oFromOnly.IncludeInResults("INV099"));
            Assert.True(oFromOnly.IncludeInResults("INVB001"));
            // A cleared bound no longer filters.
            oFromOnly.RangeFrom = "";
            Assert.True(oFromOnly.IncludeInResults("INV099"));

            // A number too long for an int is taken without an exception.
            Assert.True(new DocumentNumberWithinRangeComparer("12345678901", "").IncludeInResults("100"));
        }

        [Fact]
        public void BSPUtils_ParsesListsAndConvertsEuropeanDates()
        {
            // Items are trimmed and empty items are dropped, so " 000, 001,,002 " gives three
            // codes.
            Assert.Equal(new[] { "000", "001", "002" }, BSPUtils.ParseString(" 000, 001,,002 ", ","));
            // Extra delimiters can be passed as further arguments; here ; does the split and ,
            // finds nothing.
            Assert.Equal(new[] { "A", "B" }, BSPUtils.ParseString("A;B", ",", ";"));

            // Only the first string changes, 25/12/2020 becoming 12/25/2020. 5/3/2020 with
            // one-digit parts, 32/01/2020 with no day 32 and 01/13/2020 with no month 13 come back
            // as given.
            Assert.Equal("12/25/2020", BSPUtils.ConvertEuropeonDateFormat("25/12/2020"));
            Assert.Equal("5/3/2020", BSPUtils.ConvertEuropeonDateFormat("5/3/2020"));
            Assert.Equal("32/01/2020", BSPUtils.ConvertEuropeonDateFormat("32/01/2020"));
            Assert.Equal("01/13/2020", BSPUtils.ConvertEuropeonDateFormat("01/13/2020"));

            // The part after the last dot is the extension, returned in upper case.
            Assert.Equal("XML", BSPUtils.FindFileExtensionType("in.bound.xml"));
            string sText = "A-1 b_2!";
            // The string is changed in place through ref: the underscore stays, while the hyphen,
            // the space and ! are removed.
            BSPUtils.RemoveNonAlphaNumericCharacters(ref sText);
            Assert.Equal("A1b_2", sText);
        }
    }

    /// <summary>
    /// A MAS user (a MariaDB account) and a company of the Sage 100 stand-in, made once for the
    /// tests of the Sage 100 layer. Needs `. stubs/start.sh` in the shell that runs the tests.
    /// </summary>
    public sealed class MasStandInFixture : IDisposable
    {
        public readonly string MasPath;
        public readonly string User;
        /// <summary>
        /// The password is random per run, so no account left over from an earlier run shares it.
        /// </summary>
        public readonly string Password = "Pw-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public readonly string Company;

        public MasStandInFixture()
        {
            // start.sh exports TC_MAS_PATH; without it the fixture fails at once instead of every
            // fact failing at login.
            MasPath = Environment.GetEnvironmentVariable("TC_MAS_PATH");
            if (string.IsNullOrEmpty(MasPath))
                throw new InvalidOperationException("TC_MAS_PATH is not set: run `. stubs/start.sh` before the tests.");
            // Six GUID characters give a user such as e1a2b3c and a company such as E1A for the
            // suffix 1A2B3C.
            string sSuffix = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            User = "e" + sSuffix.ToLowerInvariant();
            Company = "E" + sSuffix.Substring(0, 2);
            using (OdbcConnection oAdmin = Admin())
            {
                // One account is made per host pattern, so the login is accepted whether it
                // matches localhost or the any-host entry.
                foreach (string sHost in new[] { "%", "localhost" })
                {
                    // Account names cannot be parameters; both are made here from a GUID.
                    Execute(oAdmin, "CREATE USER '" + User + "'@'" + sHost + "' IDENTIFIED BY '" + Password + "'");
                    Execute(oAdmin, "GRANT SELECT, INSERT, UPDATE, DELETE ON MAS.* TO '" + User + "'@'" + sHost + "'");
                }
                // The company row is bound through parameters; Dispose deletes it by the same
                // code.
                Execute(oAdmin, "INSERT INTO SY_Company (CompanyCode, CompanyName) VALUES (?, ?)", Company, "Helper E test company");
            }
        }

        public static OdbcConnection Admin()
        {
            // The connection is returned already open, and the caller disposes it.
            OdbcConnection oConnection = new OdbcConnection("DSN=TcSOTAMAS90;UID=tcadmin;PWD=tcadmin");
            oConnection.Open();
            return oConnection;
        }

        public static void Execute(OdbcConnection oConnection, string sSql, params object[] oValues)
        {
            using (OdbcCommand oCommand = new OdbcCommand(sSql, oConnection))
            {
                foreach (object oValue in oValues)
                    oCommand.Parameters.AddWithValue("p" + oCommand.Parameters.Count, oValue);
                oCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns a session that is already logged on; the caller must call Cleanup on it.
        /// </summary>
        public tcSY_Session LoggedOn()
        {
            tcSY_Session oSession = new tcSY_Session(MasPath);
            MasFunctions.Login(oSession, User, Password, Company);
            return oSession;
        }

        public void Dispose()
        {
            // Any failure here is swallowed, so cleanup cannot fail the test run.
            try
            {
                using (OdbcConnection oAdmin = Admin())
                {
                    Execute(oAdmin, "DELETE FROM SY_Company WHERE CompanyCode = ?", Company);
                    foreach (string sHost in new[] { "%", "localhost" })
                        Execute(oAdmin, "DROP USER IF EXISTS '" + User + "'@'" + sHost + "'");
                }
            }
            catch (Exception)
            {
                // The stand-in may have been restarted meanwhile; its database is made anew then.
            }
        }
    }

    /// <summary>
    /// The Sage 100 layer of 003 (tcSY_Session, MasFunctions, tcMasDocument) against the stand-in.
    /// </summary>
    public class SageLayerTests : IClassFixture<MasStandInFixture>
    {
        private readonly MasStandInFixture _mas;

        public SageLayerTests(MasStandInFixture mas)
        {
            _mas = mas;
        }

        [Fact]
        public void Session_LogsInAndReadsVersion_WrongPasswordFailsWithSessionMessage()
        {
            // Cleanup sits in finally, so the session is released even when an assertion fails.
            tcSY_Session oSession = _mas.LoggedOn();
            try
            {
                // start.sh writes "Version 4.50" into SOA\wkstatus.flp.
                Assert.Equal(Mas90200Version.v4_5, oSession.Version);
                Assert.Equal(Mas90200DatabaseType.ProvideX, oSession.DatabaseType);
                Assert.Equal(_mas.User, oSession.UserLogon);
                Assert.Equal(_mas.Company, oSession.CompanyCode);
            }
            finally
            {
                oSession.Cleanup();
            }

            // With the wrong password, Login throws a plain Exception whose message contains
            // LastError, and no user logon is recorded.
            tcSY_Session oWrong = new tcSY_Session(_mas.MasPath);
            Exception ex = Assert.Throws<Exception>(() => MasFunctions.Login(oWrong, _mas.User, "not-" + _mas.Password, _mas.Company));
            Assert.False(string.IsNullOrEmpty(oWrong.LastError));
            Assert.Contains(oWrong.LastError, ex.Message);
            Assert.Null(oWrong.UserLogon);

            // ZZ9 is a company code the fixture never creates.
            tcSY_Session oNoCompany = new tcSY_Session(_mas.MasPath);
            ex = Assert.Throws<Exception>(() => MasFunctions.Login(oNoCompany, _mas.User, _mas.Password, "ZZ9"));
            Assert.Contains(oNoCompany.LastError, ex.Message);
            oNoCompany.Cleanup();
        }

        [Fact]
        public void Document_WritesThroughBusinessObject_AndSqlReadsItBack()
        {
            tcSY_Session oSession = _mas.LoggedOn();
            try
            {
                // A fresh item code for each run makes SetKey create the record instead of finding
                // one.
                string sItemCode = "E-" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
                tcMasDocument oItem = new tcMasDocument(oSession, Mas90200DocumentType.Item);
                Assert.True(oItem.SetKeyValue("ItemCode", sItemCode));
                // SetKey with no argument uses the key value set just before.
                Assert.Equal(Mas90200SetKeyResult.KeyCreated, oItem.SetKey());
                oItem.SetValue("ItemCodeDesc", "Helper E widget");
                oItem.SetValue("ProductLine", "EW");
                oItem.Write();
                Assert.Equal(0, oItem.ErrorCount);

                // The SQL read goes through a separate ProvideX connection, set up with the same
                // credentials.
                oSession.SetupProvideXConnection(_mas.User, _mas.Password, _mas.Company);
                DataTable oRows = oSession.RunSql("SELECT ItemCodeDesc, ProductLine FROM CI_Item WHERE ItemCode = '" + sItemCode + "'");
                Assert.Equal(1, oRows.Rows.Count);
                Assert.Equal("Helper E widget", oRows.Rows[0]["ItemCodeDesc"].ToString());
                Assert.Equal("EW", oRows.Rows[0]["ProductLine"].ToString());

                // The same key again finds the record on file.
                tcMasDocument oAgain = new tcMasDocument(oSession, Mas90200DocumentType.Item);
                oAgain.SetKey(sItemCode);
                string sDesc;
                oAgain.GetValue("ItemCodeDesc", out sDesc);
                Assert.Equal("Helper E widget", sDesc);

                // A new document number comes back by reference from the business object.
                tcMasDocument oOrder = new tcMasDocument(oSession, Mas90200DocumentType.SalesOrder);
                // The argument is empty; the seven-digit number is filled in by the business
                // object.
                string sOrderNo = oOrder.SetNextDocNumber("");
                Assert.Matches("^[0-9]{7}$", sOrderNo);
                Assert.Equal(0, oOrder.ErrorCount);
            }
            finally
            {
                oSession.Cleanup();
            }
        }

        [Fact]
        public void Document_ReturnCheck_SortsResultsIntoErrorsAndWarnings()
        {
            tcSY_Session oSession = _mas.LoggedOn();
            try
            {
                tcMasDocument oItem = new tcMasDocument(oSession, Mas90200DocumentType.Item);

                // nSetKey: 0 is an error, 1 a record on file, 2 a new record.
                Assert.Equal(Mas90200SetKeyResult.Error, oItem.SetKey(""));
                Assert.Equal(1, oItem.ErrorCount);
                Assert.Contains("ItemCode", oItem.GetError(0));
                string sItemCode = "E-" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
                Assert.Equal(Mas90200SetKeyResult.KeyCreated, oItem.SetKey(sItemCode));
                Assert.Equal(0, oItem.WarningCount);
                oItem.Write();

                // A failure on a user-defined field is only a warning; on any other field an error.
                oItem.ClearLogs();
                oItem.SetValue("UDF_TC_NOT_DEFINED", "x");
                Assert.Equal(0, oItem.ErrorCount);
                Assert.Equal(1, oItem.WarningCount);
                Assert.Contains("UDF_TC_NOT_DEFINED", oItem.GetWarning(0));
                // NotDefined lacks the UDF_ prefix, so the same failure counts as an error.
                oItem.SetValue("NotDefined", "x");
                Assert.Equal(1, oItem.ErrorCount);

                // A value longer than the field holds is reported before it reaches Sage 100.
                oItem.ClearLogs();
                // 31 characters is one more than the maximum of 30 named in the message.
                oItem.SetValue("ItemCodeDesc", new string('x', 31));
                Assert.Contains("ItemCodeDesc exceeds max length of 30", oItem.GetErrors());

                tcMasDocument oFound = new tcMasDocument(oSession, Mas90200DocumentType.Item);
                // A second document finds the item written above: KeyFound, with no errors and no
                // warnings.
                Assert.Equal(Mas90200SetKeyResult.KeyFound, oFound.SetKey(sItemCode));
                Assert.Equal(0, oFound.ErrorCount + oFound.WarningCount);
            }
            finally
            {
                oSession.Cleanup();
            }
        }
    }
}
