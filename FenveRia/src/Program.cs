/*
 * Reads command-line switches and opens one of the AutoPack tools. Arguments parses the switches
 * into a case-insensitive table. Main resolves _sMasPath in this order: the Path switch, then the
 * registry, then the registry again after the settings dialog closes. If Action, UserName,
 * Password and Company are all given, Main dispatches on Action. Otherwise it shows the settings
 * dialog. Each action reads the SQL server, user and password from the registry and passes them
 * with the command-line credentials to a modal form, or for invoices to TcAutoPack directly.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Obdalia.Int.Platform.BSPMas90200;

namespace FenveRia
{
    class Program
    {
        /// <summary>
        /// Switch names as Arguments stores them; lookups ignore case because StringDictionary keys
        /// are case-insensitive, so "-action" and "/ACTION" both match FLD_ACTION.
        /// </summary>
        private const string FLD_ACTION = "Action";
        private const string FLD_PATH = "Path";
        private const string FLD_USER_NAME = "UserName";
        private const string FLD_PASSWORD = "Password";
        private const string FLD_COMPANY = "Company";
        private const string FLD_SQL_USER = "SQLUserName";
        private const string FLD_SQL_PASSWORD = "SQLPassword";
        private const string FLD_SQL_SERVER = "SQLServer";
        private const string FLD_INVOICE_NO = "InvoiceNo";
        private const string FLD_BATCH_NO = "BatchNo";
        private const string FLD_SHIPPER_ID = "ShipperID";

        /// <summary>
        /// Compared with == against the Action value, so unlike the switch names these must match
        /// exactly, including case.
        /// </summary>
        private const string ACTION_AP_ITEM_MAINT = "AutoPackItemMaintenance";
        private const string ACTION_AP_TEMPLATE_EDITOR = "AutoPackTemplateEditor";
        private const string ACTION_AP_ORDER_RANGE = "AutoPackOrderRange";
        private const string ACTION_AP_BY_INV_NO = "AutoPackByInvoiceNo";

        /// <summary>
        /// Set once in Main before any Run method is called, and read by each of them.
        /// </summary>
        static string _sMasPath;

        [STAThread]
        static void Main(string[] args)
        {
            Arguments CommandLine = new Arguments(args);

            _sMasPath = String.Empty;
            // An explicit Path switch wins over the registry value.
            if (CommandLine[FLD_PATH]!=null)
                _sMasPath = CommandLine[FLD_PATH];

            if (String.IsNullOrEmpty(_sMasPath))
                _sMasPath = MasFunctions.GetMasServerPathFromRegistry(String.Empty);

            // Still empty after the registry lookup, so the settings dialog is shown, and the
            // registry is read again in case the user saved a path there.
            if (String.IsNullOrEmpty(_sMasPath))
            {
                RunSettings();
                _sMasPath = MasFunctions.GetMasServerPathFromRegistry(String.Empty);
            }

            // All four switches are needed for any action; if one is missing, the settings dialog
            // opens instead, even if it already opened above.
            if (CommandLine[FLD_ACTION] != null && CommandLine[FLD_USER_NAME] != null && CommandLine[FLD_PASSWORD] != null && CommandLine[FLD_COMPANY] != null)
            {
                string sAction;
                sAction = CommandLine[FLD_ACTION];
                try
                {
                    
                    // Any other Action value, such as "autopackorderrange" in lower case, falls
                    // through to "Invalid action".
                    if (sAction == ACTION_AP_ITEM_MAINT)
                        RunAutoPackItemMaintenance(CommandLine);
                    else if (sAction == ACTION_AP_TEMPLATE_EDITOR)
                        RunAutoPackTemplateEditor(CommandLine);
                    else if (sAction == ACTION_AP_ORDER_RANGE)
                        RunAutoPackOrderRange(CommandLine);
                    else if (sAction == ACTION_AP_BY_INV_NO)
                        RunAutoPackByInvoiceNo(CommandLine);
                    else
                        MessageBox.Show("Invalid action");

                }
                catch (Exception ex)
                {
                    // An exception from any form or pack run is shown as its message, and Main
                    // then returns.
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                RunSettings();
            }
           

        }


        private static void RunSettings()
        {
            tcSettings oForm;
            oForm = new tcSettings();
            oForm.ShowDialog();
        }

        private static void RunAutoPackItemMaintenance(Arguments CommandLine)
        {
            // SQL connection values come only from the registry here, never from the command line.
            string sSQLServer, sSQLUser, sSQLPassword;
            (sSQLServer, sSQLUser, sSQLPassword)= MasFunctions.GetSQLParamsFromRegistry();

            tcAutoPackItemMaintenance oForm;
            oForm = new tcAutoPackItemMaintenance(_sMasPath, CommandLine[FLD_USER_NAME], CommandLine[FLD_PASSWORD], CommandLine[FLD_COMPANY], sSQLServer, sSQLUser, sSQLPassword);
            oForm.ShowDialog();
        }

        private static void RunAutoPackTemplateEditor(Arguments CommandLine)
        {
            string sSQLServer, sSQLUser, sSQLPassword;
            (sSQLServer, sSQLUser, sSQLPassword) = MasFunctions.GetSQLParamsFromRegistry();

            tcAutoPackTemplateEditor oForm;
            oForm = new tcAutoPackTemplateEditor(_sMasPath, CommandLine[FLD_USER_NAME], CommandLine[FLD_PASSWORD], CommandLine[FLD_COMPANY], sSQLServer, sSQLUser, sSQLPassword);
            oForm.ShowDialog();
        }

        private static void RunAutoPackOrderRange(Arguments CommandLine)
        {
            string sSQLServer, sSQLUser, sSQLPassword;
            (sSQLServer, sSQLUser, sSQLPassword) = MasFunctions.GetSQLParamsFromRegistry();

            tcAutoPackOrderRange oForm;
            oForm = new tcAutoPackOrderRange(_sMasPath, CommandLine[FLD_USER_NAME], CommandLine[FLD_PASSWORD], CommandLine[FLD_COMPANY], sSQLServer, sSQLUser, sSQLPassword);
            oForm.ShowDialog();
        }

        private static void RunAutoPackByInvoiceNo(Arguments CommandLine)
        {
            // Checked before the registry read and before TcAutoPack is built, so a missing
            // InvoiceNo costs nothing but the message.
            if (CommandLine[FLD_INVOICE_NO] == null)
            {
                MessageBox.Show("No Invoice No given.");
                return;
            }

            string sSQLServer, sSQLUser, sSQLPassword;
            (sSQLServer, sSQLUser, sSQLPassword) = MasFunctions.GetSQLParamsFromRegistry();

            TcAutoPack oPack;
            oPack = new TcAutoPack(_sMasPath, CommandLine[FLD_USER_NAME], CommandLine[FLD_PASSWORD], CommandLine[FLD_COMPANY], sSQLServer, sSQLUser, sSQLPassword);
            // BatchNo and ShipperID are optional; when absent, the properties keep whatever value
            // TcAutoPack gives them.
            if (CommandLine[FLD_BATCH_NO] != null)
                oPack.BatchNo = CommandLine[FLD_BATCH_NO];
            if (CommandLine[FLD_SHIPPER_ID] != null)
                oPack.ShipperID = CommandLine[FLD_SHIPPER_ID];

            oPack.AutoPackByInvoiceNo(CommandLine[FLD_INVOICE_NO],null, true, false);

           
        }


    }
    /// <summary>
    /// CommandLine argument extractor
    /// </summary>
    public class Arguments
    {
        /// <summary>
        /// Switch name to value; a switch given without a value is stored as "true".
        /// </summary>
        System.Collections.Specialized.StringDictionary Parameters;
        public Arguments(string[] Args)
        {
            Parameters = new System.Collections.Specialized.StringDictionary();
            // Split with a count of 3 splits at most twice: "-Action=Pack" gives "", "Action",
            // "Pack"; "/InvoiceNo" gives "", "InvoiceNo"; "12345" gives just "12345".
            System.Text.RegularExpressions.Regex Spliter = new System.Text.RegularExpressions.Regex(@"^-{1,2}|^/|=|:",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            // Strips at most one quote from each end: "'abc'" becomes abc, and "\"a b\"" becomes a
            // b.
            System.Text.RegularExpressions.Regex Remover = new System.Text.RegularExpressions.Regex(@"^['""]?(.*?)['""]?$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            // Name of a switch that has not yet received a value from a later argument.
            string Parameter = null;
            string[] Parts;

            // Valid parameters forms:
            // {-,/,--}param{ ,=,:}((",')value(",'))
            // Examples: 
            // -param1 value1 --param2 /param3:"Test-:-work" 
            //   /param4=happy -param5 '--=nice=--'
            foreach (string Txt in Args)
            {
                // Look for new parameters (-,/ or --) and a
                // possible enclosed value (=,:)
                Parts = Spliter.Split(Txt, 3);
                // When a switch is waiting, a token that does not start with a prefix is its value
                // even if it holds ":" or "=": after "-Path", "C:\Data" would otherwise split into
                // "C" and "\Data".
                if (Parameter != null && Parts[0].Length != 0)
                    Parts = new string[] { Txt };

                switch (Parts.Length)
                {
                    // Found a value (for the last parameter 
                    // found (space separator))
                    case 1:
                        if (Parameter != null)
                        {
                            // Keeps the first value when a switch repeats.
                            if (!Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] =
                                    Remover.Replace(Parts[0], "$1");

                                Parameters.Add(Parameter, Parts[0]);
                            }
                            Parameter = null;
                        }
                        // else Error: no parameter waiting for a value (skipped)
                        break;

                    // Found just a parameter
                    case 2:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            // The earlier switch got no value before this new switch, so it
                            // becomes the flag value "true".
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }

                        Parameter = Parts[1];
                        break;

                    // Parameter with enclosed value
                    case 3:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }

                        // A switch with an inline value never waits, so Parameter is cleared after
                        // the add below.
                        Parameter = Parts[1];

                        // Remove possible enclosing characters (",')
                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }

                        Parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting
            if (Parameter != null)
            {
                // A switch left last on the line with no value becomes "true".
                if (!Parameters.ContainsKey(Parameter))
                    Parameters.Add(Parameter, "true");
            }
        }

        // Retrieve a parameter value if it exists
        public string this[string Param]
        {
            get
            {
                // StringDictionary returns null for an absent key, which is why callers test
                // against null.
                return (Parameters[Param]);
            }
        }
    }
}
