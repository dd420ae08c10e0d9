using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Pub.Integration;

namespace Obdalia.Tests
{
    /// <summary>
    /// Shared helpers of the plug-in tests against the Sage 100 stand-in (source stubs/start.sh
    /// first): rows written as tcadmin through DSN TcSOTAMAS90, MAS users (MariaDB accounts),
    /// request XML and a plug-in loaded the way the framework loads it.
    /// </summary>
    public static class PluginTestSupport
    {
        public const string Company = "ABC";
        private const string ADMIN_CONNECTION = "DSN=TcSOTAMAS90;UID=tcadmin;PWD=tcadmin";

        /// <summary>
        /// The MAS server folder made by start.sh.
        /// </summary>
        public static string MasPath
        {
            get { return Environment.GetEnvironmentVariable("TC_MAS_PATH") ?? "/tmp/tcmas/MAS90"; }
        }

        /// <summary>
        /// A random upper-case code of n letters and digits, to keep each test's rows apart.
        /// </summary>
        public static string UniqueCode(int iLength)
        {
            const string CHARS = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            byte[] bytes = new byte[iLength];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return new string(bytes.Select(b => CHARS[b % CHARS.Length]).ToArray());
        }

        /// <summary>
        /// Runs a statement as tcadmin; values are bound to the ? markers.
        /// </summary>
        public static int Exec(string sSql, params object[] oValues)
        {
            using (OdbcConnection conn = new OdbcConnection(ADMIN_CONNECTION))
            using (OdbcCommand cmd = NewCommand(conn, sSql, oValues))
            {
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sSql, params object[] oValues)
        {
            using (OdbcConnection conn = new OdbcConnection(ADMIN_CONNECTION))
            using (OdbcCommand cmd = NewCommand(conn, sSql, oValues))
            {
                conn.Open();
                DataTable dt = new DataTable();
                using (OdbcDataReader reader = cmd.ExecuteReader())
                    dt.Load(reader);
                return dt;
            }
        }

        private static OdbcCommand NewCommand(OdbcConnection conn, string sSql, object[] oValues)
        {
            OdbcCommand cmd = conn.CreateCommand();
            cmd.CommandText = sSql;
            foreach (object oValue in oValues ?? new object[0])
                cmd.Parameters.Add(new OdbcParameter { Value = oValue ?? DBNull.Value });
            return cmd;
        }

        /// <summary>
        /// Writes (REPLACE) one row: Row("AR_Customer", "ARDivisionNo", "01", "CustomerNo", "X", ...).
        /// </summary>
        public static void Row(string sTable, params object[] oNamesAndValues)
        {
            string[] sNames = oNamesAndValues.Where((o, i) => i % 2 == 0).Select(o => (string)o).ToArray();
            object[] oValues = oNamesAndValues.Where((o, i) => i % 2 == 1).ToArray();
            Exec(string.Format("REPLACE INTO {0} ({1}) VALUES ({2})", sTable, string.Join(", ", sNames),
                string.Join(", ", sNames.Select(s => "?"))), oValues);
        }

        /// <summary>
        /// Creates a MAS user (MariaDB account granted on MAS.*) and the company row; returns
        /// the user name.
        /// </summary>
        public static string CreateMasUser(string sPassword)
        {
            string sUser = "t" + UniqueCode(8).ToLowerInvariant();
            foreach (string sHost in new[] { "%", "localhost" })
            {
                Exec(string.Format("CREATE USER IF NOT EXISTS '{0}'@'{1}' IDENTIFIED BY '{2}'", sUser, sHost, sPassword));
                Exec(string.Format("GRANT SELECT, INSERT, UPDATE, DELETE ON MAS.* TO '{0}'@'{1}'", sUser, sHost));
            }
            Row("SY_Company", "CompanyCode", Company, "CompanyName", "Test company");
            return sUser;
        }

        /// <summary>
        /// A request: the configuration block (server path, company, user, password) followed
        /// by the given Parameter elements.
        /// </summary>
        public static XmlNode Request(string sUser, string sPassword, params string[] sParameters)
        {
            string sXml = "<TcBspFrameworkRequest><Parameters>" +
                Parameter("Configuration", "MAS90200Path", MasPath) +
                Parameter("Configuration", "CompanyCode", Company) +
                Parameter("Configuration", "UserLogon", sUser) +
                Parameter("Configuration", "Password", sPassword) +
                string.Concat(sParameters) +
                "</Parameters></TcBspFrameworkRequest>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sXml);
            return doc.DocumentElement;
        }

        /// <summary>
        /// One String parameter: P("PartnerType", "Vendor").
        /// </summary>
        public static string P(string sName, string sValue)
        {
            return Parameter("String", sName, sValue);
        }

        public static string Parameter(string sType, string sName, string sValue)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement el = doc.CreateElement("Parameter");
            el.SetAttribute("Type", sType);
            el.SetAttribute("Name", sName);
            el.InnerText = sValue;
            return el.OuterXml;
        }

        /// <summary>
        /// The plug-in, loaded as the framework loads it, with every log event collected in log.
        /// </summary>
        public static BSPBasePlugin NewPlugin(List<IntegrationLoggingEventArgs> log)
        {
            // CodeBase: the build folder, also when the test runner shadow-copies the assembly.
            string sDir = Path.GetDirectoryName(new Uri(typeof(PluginTestSupport).Assembly.CodeBase).LocalPath);
            BSPBasePlugin oPlugin = BSPBasePlugin.GetBSPPluginInstance(sDir, "Obdalia.Int.Platform.BSPMas90200.dll",
                "Obdalia.Int.Platform.BSPMas90200.BSPMas90200");
            if (log != null)
                oPlugin.OnLogMessage += (sender, e) => { lock (log) log.Add(e); };
            return oPlugin;
        }

        /// <summary>
        /// The text of each child element named sChild of every node matching sXPath.
        /// </summary>
        public static List<string> Values(XmlNode xmlResponse, string sXPath, string sChild)
        {
            return xmlResponse.SelectNodes(sXPath).Cast<XmlNode>()
                .Select(n => n.SelectSingleNode(sChild)?.InnerText).ToList();
        }
    }
}
