/*
 * Acts as a minimal host for one plug-in loaded by assembly file and type name. It runs one named
 * entry point per run and prints its XML response. The entry point is matched case-insensitively
 * against a fixed list, and the request file's root element becomes the request. When a request is
 * given, Connect opens the session first. The finally block disconnects after every entry point
 * except Connect, on success and failure alike. Host answers the plug-in's events: partner
 * configuration comes from files, and document numbers come from a counter file that persists
 * across runs. Exit codes are 2 for usage errors, 1 for load or call failures and 0 for success.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using Obdalia.Int.Pub.Integration;

namespace PluginHost
{
    /// <summary>
    /// Example host of the Sage 100 plug-in: does the integration framework's part and no more.
    /// Loads BSPMas90200 through BSPBasePlugin.GetBSPPluginInstance, answers the configuration and
    /// next-document-number events, prints the log events, sends the request file to the entry
    /// point named on the command line and prints the response.
    ///
    ///     mono PluginHost.exe &lt;EntryPoint&gt; &lt;request.xml&gt;
    ///
    /// As the framework does, every entry point runs inside a session: Connect(request) first,
    /// then the entry point, then Disconnect().
    /// </summary>
    internal static class Program
    {
        private const string PLUGIN_ASSEMBLY = "Obdalia.Int.Platform.BSPMas90200.dll";
        private const string PLUGIN_TYPE = "Obdalia.Int.Platform.BSPMas90200.BSPMas90200";

        /// <summary>
        /// These spellings are canonical: the argument is mapped onto one of them, so the switch
        /// and the equality tests below can compare exact strings.
        /// </summary>
        private static readonly string[] ENTRY_POINTS =
        {
            "Connect", "Disconnect", "TestConnection", "GetParameterValues", "GetPartnerList", "GetAddressList",
            "GetItemList", "GetTransactionList", "ImportTransactions", "ExportTransactions"
        };

        private static int Main(string[] args)
        {
            // A request file is required unless the entry point is Disconnect or TestConnection;
            // for example, "testconnection" alone is accepted, while "GetItemList" without a file
            // is a usage error.
            if (args.Length < 1 || !ENTRY_POINTS.Contains(args[0], StringComparer.OrdinalIgnoreCase) ||
                (args.Length < 2 && !IsNoRequestEntryPoint(args[0])))
            {
                Console.Error.WriteLine("usage: mono PluginHost.exe <EntryPoint> <request.xml>");
                Console.Error.WriteLine("  EntryPoint: " + string.Join(", ", ENTRY_POINTS));
                return 2;
            }
            // This maps the argument to its canonical spelling, for example "getitemlist" becomes
            // "GetItemList".
            string sEntryPoint = ENTRY_POINTS.First(s => string.Equals(s, args[0], StringComparison.OrdinalIgnoreCase));

            XmlNode xmlRequest = null;
            if (args.Length > 1)
            {
                XmlDocument doc = new XmlDocument();
                // The request is loaded before the plug-in, so a missing or malformed file stops
                // the run before any session exists.
                doc.Load(args[1]);
                xmlRequest = doc.DocumentElement;
            }

            string sHostDir = AppDomain.CurrentDomain.BaseDirectory;
            BSPBasePlugin oPlugin = BSPBasePlugin.GetBSPPluginInstance(sHostDir, PLUGIN_ASSEMBLY, PLUGIN_TYPE);
            if (oPlugin == null)
            {
                Console.Error.WriteLine("cannot load " + PLUGIN_TYPE + " from " + Path.Combine(sHostDir, PLUGIN_ASSEMBLY));
                return 1;
            }

            Host oHost = new Host(sHostDir);
            // The handlers are attached before any plug-in call so that events raised during
            // Connect or the entry point are answered.
            oPlugin.OnLogMessage += oHost.OnLogMessage;
            oPlugin.OnRequestTransactionConfiguration += oHost.OnRequestTransactionConfiguration;
            oPlugin.OnRequestNextDocumentNumber += oHost.OnRequestNextDocumentNumber;

            try
            {
                // The session opens with the request's configuration (path, company, user, password).
                if (xmlRequest != null)
                {
                    // Without a request file no session is opened here, so Disconnect and
                    // TestConnection then run with no prior Connect.
                    XmlNode xmlConnect = oPlugin.Connect(xmlRequest);
                    // Connect always has a request, because it is not one of the no-request entry
                    // points, so it always returns here and never reaches the switch.
                    if (sEntryPoint == "Connect")
                    {
                        PrintResponse("Connect", xmlConnect);
                        return 0;
                    }
                }

                XmlNode xmlResponse = null;
                switch (sEntryPoint)
                {
                    // Disconnect needs no call here; the finally block makes it.
                    case "Disconnect":
                        break;
                    case "TestConnection":
                        // TestConnection returns nothing to print, so its response shows as
                        // "(null)".
                        oPlugin.TestConnection();
                        break;
                    case "GetParameterValues":
                        xmlResponse = oPlugin.GetParameterValues(xmlRequest);
                        break;
                    case "GetPartnerList":
                        xmlResponse = oPlugin.GetPartnerList(xmlRequest);
                        break;
                    case "GetAddressList":
                        xmlResponse = oPlugin.GetAddressList(xmlRequest);
                        break;
                    case "GetItemList":
                        xmlResponse = oPlugin.GetItemList(xmlRequest);
                        break;
                    case "GetTransactionList":
                        xmlResponse = oPlugin.GetTransactionList(xmlRequest);
                        break;
                    case "ImportTransactions":
                        xmlResponse = oPlugin.ImportTransactions(xmlRequest);
                        break;
                    case "ExportTransactions":
                        xmlResponse = oPlugin.ExportTransactions(xmlRequest);
                        break;
                }
                if (sEntryPoint != "Disconnect")
                    PrintResponse(sEntryPoint, xmlResponse);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(sEntryPoint + " failed: " + ex.Message);
                return 1;
            }
            finally
            {
                // The finally block also runs after the returns above and when Connect threw. The
                // Connect entry point is the only one left connected, since it exists to open a
                // session.
                if (sEntryPoint != "Connect")
                {
                    oPlugin.Disconnect();
                    Console.WriteLine("Disconnect: done");
                }
            }
        }

        private static bool IsNoRequestEntryPoint(string sEntryPoint)
        {
            return string.Equals(sEntryPoint, "Disconnect", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(sEntryPoint, "TestConnection", StringComparison.OrdinalIgnoreCase);
        }

        private static void PrintResponse(string sEntryPoint, XmlNode xmlResponse)
        {
            Console.WriteLine(sEntryPoint + " response:");
            if (xmlResponse == null)
            {
                Console.WriteLine("(null)");
                return;
            }
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            StringBuilder sb = new StringBuilder();
            // The writer must be disposed before the StringBuilder is read, so that all buffered
            // output is flushed into it.
            using (XmlWriter w = XmlWriter.Create(sb, settings))
            {
                xmlResponse.WriteTo(w);
            }
            Console.WriteLine(sb.ToString());
        }
    }

    /// <summary>
    /// The framework's answers to the plug-in's events.
    /// </summary>
    internal class Host
    {
        private readonly string _sPartnerConfigDir;
        private readonly string _sNextDocumentNumberFile;
        private readonly long _iFirstDocumentNumber;

        public Host(string sHostDir)
        {
            // The directory is taken relative to the host directory, unless the setting is an
            // absolute path, which Path.Combine returns unchanged. The default is the "partners"
            // folder.
            _sPartnerConfigDir = Path.Combine(sHostDir, ConfigurationManager.AppSettings["PartnerConfigDir"] ?? "partners");
            // Unlike PartnerConfigDir, a relative setting here is not combined with the host
            // directory, so it resolves against the current directory.
            _sNextDocumentNumberFile = ConfigurationManager.AppSettings["NextDocumentNumberFile"] ??
                Path.Combine(sHostDir, "next-document-numbers.txt");
            // A missing or non-numeric setting starts new counters at 1.
            if (!long.TryParse(ConfigurationManager.AppSettings["FirstDocumentNumber"], out _iFirstDocumentNumber))
                _iFirstDocumentNumber = 1;
        }

        /// <summary>
        /// Prints each log event on standard error: its type and its arguments (an exception as
        /// its type and message).
        /// </summary>
        public void OnLogMessage(object sender, IntegrationLoggingEventArgs e)
        {
            // Null args yield an empty line body, and Convert.ToString turns null elements into
            // empty strings.
            IEnumerable<string> parts = (e.args ?? new object[0]).Select(a =>
                a is Exception ? a.GetType().Name + ": " + ((Exception)a).Message : Convert.ToString(a));
            Console.Error.WriteLine("[" + e.eventType + "] " + string.Join(" ", parts));
        }

        /// <summary>
        /// Answers with the partner configuration file &lt;AccountID&gt;.&lt;TransactionFormat&gt;.xml,
        /// else &lt;AccountID&gt;.xml, from PartnerConfigDir; with nothing when there is none.
        /// </summary>
        public void OnRequestTransactionConfiguration(object sender, IntegrationConfigurationEventArgs e)
        {
            // The format-specific file wins: for account A1 and format 850, A1.850.xml is tried
            // before A1.xml, and FirstOrDefault gives null when neither exists.
            string sFile = new[]
            {
                Path.Combine(_sPartnerConfigDir, e.AccountID + "." + e.TransactionFormat + ".xml"),
                Path.Combine(_sPartnerConfigDir, e.AccountID + ".xml")
            }.FirstOrDefault(File.Exists);
            // A missing file is still reported as success, with an empty configuration.
            e.Configuration = sFile == null ? string.Empty : File.ReadAllText(sFile);
            e.Success = true;
            Console.Error.WriteLine(string.Format("[host] configuration for {0} / {1}: {2}", e.AccountID, e.TransactionFormat, sFile ?? "none"));
        }

        /// <summary>
        /// Answers with the next number of the counter named by NextDocumentControl, kept in
        /// NextDocumentNumberFile ("control=number" lines) so that later runs go on counting.
        /// </summary>
        public void OnRequestNextDocumentNumber(object sender, IntegrationConfigurationEventArgs e)
        {
            string sControl = string.IsNullOrEmpty(e.NextDocumentControl) ? "DEFAULT" : e.NextDocumentControl;
            // Keys ignore case, so "inv" and "INV" share one counter; when the file repeats a
            // name, the last line wins.
            Dictionary<string, long> counters = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(_sNextDocumentNumberFile))
            {
                foreach (string sLine in File.ReadAllLines(_sNextDocumentNumberFile))
                {
                    // Splitting at the last '=' lets names contain '='. Lines with no name or no
                    // numeric value are skipped, and they are dropped when the file is rewritten.
                    int iEq = sLine.LastIndexOf('=');
                    long iValue;
                    if (iEq > 0 && long.TryParse(sLine.Substring(iEq + 1), out iValue))
                        counters[sLine.Substring(0, iEq)] = iValue;
                }
            }
            long iNext;
            // The stored value is the number to hand out next: "INV=42" returns 42 and stores 43,
            // and an unknown control returns the first number and stores that number plus 1.
            if (!counters.TryGetValue(sControl, out iNext))
                iNext = _iFirstDocumentNumber;
            counters[sControl] = iNext + 1;
            string sDir = Path.GetDirectoryName(_sNextDocumentNumberFile);
            if (!string.IsNullOrEmpty(sDir))
                Directory.CreateDirectory(sDir);
            // The whole file is rewritten, with every counter read above plus the updated one.
            File.WriteAllLines(_sNextDocumentNumberFile, counters.Select(kv => kv.Key + "=" + kv.Value).ToArray());

            e.NextDocumentNumber = iNext.ToString();
            e.Success = true;
            Console.Error.WriteLine(string.Format("[host] next document number for {0}: {1}", sControl, e.NextDocumentNumber));
        }
    }
}
