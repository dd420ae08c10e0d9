/*
 * Serves a transaction-list or inventory-report request against the accounting system and builds
 * the SQL text those lists run on. GetTransactionList resets the filter fields, reads the request
 * parameters into them, reads the login settings, opens a session, and then writes an XML response
 * through the writer helpers. Login and logout share the session object and _iSessionID, where -1
 * means no session; DoLogout tears down the old session and, through TerminatePVXCOM, kills the
 * PVXCOM process by PID locally or through WMI on the server that holds the install path. The
 * Get...Sql methods read the shared filter fields and append criteria to a base SELECT. They must
 * run after ReadRequestParams has filled those fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Obdalia.Int.Platform.BSPPlugin;
using System.Management;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.Transactions;
using System.Diagnostics;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public partial class BSPMas90200 : BSPBasePlugin
    {
        public override XmlNode GetTransactionList(XmlNode xmlRequest)
        {
            try
            {
                // LogTrace masks UserLogon and Password element values before writing, so the raw
                // request can be logged here.
                LogTrace(string.Format(REQUEST_STRING, "GetTransactionList()", xmlRequest.OuterXml));

                //Initialize variables
                InitializeTransactionListVars();

                //Read XML data
                ProcessingMode = GetProcessingMode(xmlRequest);
                // This runs after ProcessingMode is set because ReadRequestParams skips
                // TRANSACTIONKEY parameters in inventory-report mode. It also runs after the
                // Initialize call, so filters absent from this request keep their defaults and
                // don't carry over values from an earlier request.
                ReadRequestParams(xmlRequest);

                // Runs after ReadRequestParams, which can add the configuration block to
                // _oConfigSettings and can recurse into an embedded Configuration parameter before
                // these keys are read.
                GetCommonConfigSettings();

                //Log into Mas
                DoLogin();

                // The response is streamed through respDoc.writer and only parsed into respDoc.doc
                // by Load once the closing elements are written.
                FormattedXmlDocument respDoc = new FormattedXmlDocument();

                WriteBspFrameworkResponseStart(respDoc.writer);

                // The switch tests only the enum value of the mode. TransactionList shares its
                // case with default, so any mode other than InventoryReport lands there.
                switch (ProcessingMode)
                {
                    case ImportProcessingMode.TransactionList:
                    default:
                        // In the shared default case, transaction data is written only for modes
                        // whose enum value is below InventoryReport. Higher modes get only the
                        // status and framework envelope.
                        if (ProcessingMode < ImportProcessingMode.InventoryReport)
                        {
                            WriteTransactionListResponseData(respDoc.writer);
                        }
                        break;
                    case ImportProcessingMode.InventoryReport:
                        // The inventory filters are validated before anything report-specific is
                        // written. An exception here propagates to the catch below, which logs and
                        // rethrows.
                        ValidateInventoryReportFilters();
                        WriteInventoryReport(respDoc.writer);
                        break;
                }

                // The status XML goes after the body and before the framework end element, so it
                // sits inside the same response envelope.
                WriteResponseStatusXml(respDoc.writer);
                WriteBspFrameworkResponseEnd(respDoc.writer);

                // Load must follow WriteBspFrameworkResponseEnd. Until then the written XML is not
                // a complete document.
                respDoc.Load();

                // An inventory report returns the whole document element. Every other mode returns
                // the result of passing that element through RemoveDocumentElement.
                XmlNode respParent = ProcessingMode == ImportProcessingMode.InventoryReport ? respDoc.doc.DocumentElement : RemoveDocumentElement(respDoc.doc.DocumentElement);

                LogTrace(string.Format(RESPONSE_STRING, "GetTransactionList()", respParent.OuterXml));

                return respParent;
            }
            catch (Exception ex)
            {
                LogException(ex);
                // A bare throw rethrows the original exception with its stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Login
        /// </summary>
        private void DoLogin()
        {
            // Any earlier session is torn down first. A failure there is only logged, and the new
            // login still goes ahead.
            try
            {
                if (_iSessionID != -1)
                {
                    //attempt to kill previous session
                    DoLogout();
                }
            }
            catch (Exception lgEx)
            {
                LogTrace("DoLogin() error logging out: " + lgEx.Message);
                LogException(lgEx);
            }

            // Create session
            _oSY_Session = new tcSY_Session(_sMasPath);

            //Log into datasource
            MasFunctions.Login(_oSY_Session, _sMasUserLogon, _sMasPassword, _sMasCompanyCode);

            //If Mas Database Type is Provide X then setup connection
            if (_oSY_Session.DatabaseType == Mas90200DatabaseType.ProvideX) //PVX Provide X
            {
                // DatabaseType is read only after Login, so the connection kind is known only once
                // the session has logged in. ProvideX uses the accounting credentials; otherwise
                // the SQL Server settings from GetCommonConfigSettings are used.
                _oSY_Session.SetupProvideXConnection(_sMasUserLogon, _sMasPassword, _sMasCompanyCode);
            }//else setup Sql Tx Lib connection
            else
            {
                _oSY_Session.SetupSqlServerConnection(_sSqlServer, _sSqlServerUser, _sSqlServerPassword, _sMasCompanyCode);
            }

            // CurrentPID is a string that must parse as an integer. This value is the PID that
            // DoLogout later passes to TerminatePVXCOM when Cleanup throws.
            _iSessionID = Convert.ToInt32(_oSY_Session.CurrentPID);

            // This needs the session's Version, so it can only run after login.
            AssignCorrectACSPrefix();

            LogTrace("Session ID: " + _iSessionID.ToString());
        }

        /// <summary>
        /// Ends the current session and forces its process down. It always leaves _oSY_Session null
        /// and _iSessionID at -1, whether Cleanup succeeds, fails or throws.
        /// </summary>
        private void DoLogout()
        {
            //wipe out SQL table interfaces that could have been created to break any connection needed
            _oSO_SalesOrder = null;
            // These table interfaces are cleared before Cleanup, so none of them still holds the
            // session's connection while it is torn down.
            _oSO_Invoice = null;
            _oAR_Invoice = null;
            _oAP_Invoice = null;
            _oPO_PurchaseOrder = null;
            _oSO_Package = null;
            _oSO_PackageTracking = null;
            _oPO_Receipt = null;

            // -1 stays as the PID when there is no session or no CurrentPID, and that value then
            // goes to TerminatePVXCOM.
            int pid = -1;

            try
            {
                string result = string.Empty;
                if (_oSY_Session != null && !string.IsNullOrEmpty(_oSY_Session.CurrentPID))
                {
                    // save the PID in case the CleanUp fails
                    pid = Convert.ToInt32(_oSY_Session.CurrentPID);
                    // Cleanup signals success with a null or empty string. Any other text is the
                    // error message, which is only logged.
                    result = _oSY_Session.Cleanup();
                    if (string.IsNullOrEmpty(result))
                    {
                        LogTrace("Session CleanUp success, Session ID: " + pid.ToString());
                    }
                    else
                    {
                        LogTrace("Session CleanUp Failed, Session ID: " + pid.ToString() + " Error: " + result);
                    }
                }
                else
                {
                    LogTrace("Session CleanUp success.");
                }
            }
            catch (Exception ex)
            {
                LogTrace("DoLogout() Session CleanUp error: " + ex.Message);
                LogException(ex);

                // If Cleanup throws, the PID saved at login is used instead. The process can then
                // still be terminated even if the session can no longer report it.
                pid = _iSessionID;
            }

            // Make sure all the processes are down and also if cleanup failed  
            TerminatePVXCOM(pid);

            _oSY_Session = null;
            _iSessionID = -1;
        }

        /// <summary>
        /// Kills a PVXCOM process by PID. If any process with that name runs on this machine, only
        /// a local match is killed. If none runs locally, the PID is terminated through WMI on the
        /// server derived from _sMasPath.
        /// </summary>
        public void TerminatePVXCOM(int iCurrentPID)
        {
            bool bProcessExist = false;
            string sServerName = string.Empty;

            LogTrace("TerminatePVXCOM() Current PID: " + iCurrentPID.ToString());

            //Look for any instances of the PVXCOM process
            foreach (Process p in Process.GetProcessesByName(PROCESS_NAME_PVXCOM))
            {
                // Only the process whose Id equals the given PID is killed. Other PVXCOM instances
                // on this machine are left running.
                if (p.Id == iCurrentPID)
                {
                    LogTrace("TerminatePVXCOM() Kill PID: " + iCurrentPID.ToString());
                    p.Kill();    //Assure that an instance matched by the current pid is always killed
                }

                // This flag is set for any local PVXCOM process, matching or not. So the remote
                // WMI path runs only when no PVXCOM process exists locally at all.
                bProcessExist = true;
            }

            //if no local process was found
            if (!bProcessExist)
            {
                // A path not starting with two backslashes is treated as a drive path, such as
                // M:\..., and is resolved to its network provider name.
                if (!_sMasPath.StartsWith("\\\\"))
                {
                    //get server name from mapped drive
                    sServerName = GetServerNameByDrive();
                }
                else
                {
                    // A UNC path already starts with the server name, so it is used directly
                    // before the trim and split below.
                    sServerName = _sMasPath;
                }

                // The server name is taken from the mapped drive's provider path or from the UNC
                // path; for a path like \\SRV\share\MAS90 trimming the leading backslashes and the
                // split give "SRV".
                sServerName = sServerName.TrimStart('\\').Split('\\')[0];
                LogTrace("TerminatePVXCOM() Server Name: " + sServerName);

                //kill process through WMI
                try
                {
                    // Connects to the remote server's root\cimv2 namespace and selects
                    // Win32_Process rows whose ProcessID equals the PID. Each match gets the WMI
                    // Terminate method.
                    ManagementScope scope = new ManagementScope(@"\\" + sServerName + @"\root\cimv2");
                    SelectQuery selectQuery = new SelectQuery("select * from Win32_process where ProcessID = " + iCurrentPID.ToString());
                    using (ManagementObjectSearcher win32Ser = new ManagementObjectSearcher(scope, selectQuery))
                    {
                        foreach (ManagementObject proc in win32Ser.Get())
                        {
                            LogTrace("TerminatePVXCOM() Terminate");
                            proc.InvokeMethod("Terminate", null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    // WMI failures are logged and then raised as a new exception whose text also
                    // carries the session's LastError.
                    throw new Exception(string.Format("Error attempting to terminate pvxcom.  Message: {1}, Inner Exception: {0},  LastError: {2}", ex.Message, ex.InnerException, _oSY_Session.LastError));
                }
            }
        }

        /// <summary>
        /// Maps the drive letter of _sMasPath to the provider name that Windows reports for that
        /// logical disk. For a mapped network drive this is its UNC path. Returns
        /// MAP_DRIVE_NOT_FOUND when no name is found or the query fails.
        /// </summary>
        public string GetServerNameByDrive()
        {
            string sServerName = string.Empty;

            //get drive name
            string strDriveName = _sMasPath.Substring(0, 2);

            try
            {
                //query windows for mapped drive
                ManagementObjectSearcher winSearch = new ManagementObjectSearcher(@"root\CIMV2", "SELECT Providername FROM Win32_LogicalDisk WHERE Name = '" + strDriveName + "'");
                ManagementObjectCollection result = winSearch.Get();
                if (result == null)
                {
                    return MAP_DRIVE_NOT_FOUND;
                }

                // If several rows match, the last row's value wins. A local disk gives an empty
                // provider name, which falls through to MAP_DRIVE_NOT_FOUND.
                foreach (ManagementObject tempObject in result)
                {
                    sServerName = Convert.ToString(tempObject.GetPropertyValue("Providername"));
                }
            }
            catch (ManagementException mEx)
            {
                // A ManagementException is only logged. Execution continues with an empty name, so
                // the method returns MAP_DRIVE_NOT_FOUND instead of throwing.
                LogTrace("An error occurred while getting mapped drive Provider Name: " + mEx.Message);
                LogException(mEx);
            }

            //if no mapped drive found
            if (string.IsNullOrEmpty(sServerName))
            {
                return MAP_DRIVE_NOT_FOUND;
            }
            else
            {
                return sServerName;
            }
        }

        /// <summary>
        /// Every trace line passes through the masking step, so credentials inside XML parameters
        /// are never written as typed.
        /// </summary>
        private void LogTrace(string sMessage)
        {
            sMessage = HideXMLStringFieldValues(sMessage, "UserLogon", "Password");
            this._LogMgr.LogMessage(sMessage);
        }

        /// <summary>
        /// Hides the string field values on an xml message for the fields passed in
        /// </summary>
        /// <param name="sMessage">String to alter</param>
        /// <param name="sFields">Fields to hide field values</param>
        private string HideXMLStringFieldValues(string sMessage, params string[] sFields)
        {
            // At least one field name must be passed, since sFields[0] is read unconditionally.
            string sExpression = string.Empty;
            string sNewString = string.Empty;
            string sFieldOr = string.Empty;

            //Build up the or statement for the replace
            sFieldOr = sFields[0];
            for (int i = 1; i < sFields.Length; i++)
            {
                sFieldOr += "|" + sFields[i];
            }

            // With UserLogon and Password this builds ((UserLogon|Password)[^>]*">)[^<]*<. The
            // pattern matches from the field name up to the closing quote and >, then the text up
            // to the next <.
            sExpression = string.Format("(({0})[^>]*\\\">)[^<]*<", sFieldOr);

            // Group 1 keeps the name and tag end and only the text is replaced. For example,
            // Name="SQLServer.Password">abc< becomes Name="SQLServer.Password">*****<, and
            // IgnoreCase also catches PASSWORD.
            sNewString = "$1*****<";

            return Regex.Replace(sMessage, sExpression, sNewString, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Copies each recognised parameter into its filter or option field. Unknown names are
        /// ignored, and names that don't appear leave the field as the Initialize methods set it.
        /// </summary>
        private void ReadRequestParams(XmlNode xmlRequest)
        {
            // The leading // searches the whole owner document from its root, not only below
            // xmlRequest, so the first Parameters element anywhere is used.
            XmlNode xmlParamParent = xmlRequest.SelectSingleNode("//Parameters");

            if (xmlParamParent == null)
            {
                return;
            }

            // When the first child is a Configuration-typed parameter, the whole Parameters block
            // is handed to _oConfigSettings. GetCommonConfigSettings reads its keys after this.
            if (xmlParamParent.HasChildNodes && xmlParamParent.FirstChild.Attributes["Type"] != null && xmlParamParent.FirstChild.Attributes["Type"].Value == "Configuration")
            {
                _oConfigSettings.Add(xmlParamParent.OuterXml, string.Empty, string.Empty);
            }

            foreach (XmlNode node in xmlParamParent.ChildNodes)
            {
                // Each child element must carry both Type and Name attributes. Type is read here,
                // but only Name decides the field.
                string cType = node.Attributes["Type"].Value;
                string cName = node.Attributes["Name"].Value;
                string cValue = node.InnerXml;  // use the InnerXml for cases where the OuterXml has been passed in.  ie:  Configuration node for IRT

                // Names are matched after removing spaces and upper-casing. For example, "Match
                // Name.Criteria" is matched as MATCHNAME.CRITERIA.
                cName = cName.Replace(" ", string.Empty).ToUpper();
                switch (cName)
                {
                    case "MATCHNAME.CRITERIA":
                        // Criteria values only have spaces removed and keep their case. Value and
                        // range entries are upper-cased instead.
                        _sMatchNameCriteria = cValue.Replace(" ", string.Empty);
                        break;
                    case "MATCHNAME.VALUE":
                        _sMatchNameValue = cValue.ToUpper();
                        break;
                    case "MATCHNAME.RANGEFROM":
                        _sMatchNameRangeFrom = cValue.ToUpper();
                        break;
                    case "MATCHNAME.RANGETO":
                        _sMatchNameRangeTo = cValue.ToUpper();
                        break;
                    case "MATCHDIVISIONNO.CRITERIA":
                        _sMatchDivNoCriteria = cValue.Replace(" ", string.Empty);
                        break;
                    case "MATCHDIVISIONNO.VALUE":
                        _sMatchDivNoValue = cValue.ToUpper();
                        break;
                    case "MATCHDIVISIONNO.RANGEFROM":
                        _sMatchDivNoRangeFrom = cValue.ToUpper();
                        break;
                    case "MATCHDIVISIONNO.RANGETO":
                        _sMatchDivNoRangeTo = cValue.ToUpper();
                        break;
                    case "MASTERBILLTO":
                        _sMasterBillTo = cValue.ToUpper();
                        break;
                    case "PARTNERTYPE":
                        _sPartnerType = cValue.ToUpper();
                        break;
                    case "ITEMTYPE":
                        _sItemType = cValue.ToUpper();
                        break;
                    case "MATCHBATCHNO.CRITERIA":
                        _sMatchBatchNoCriteria = cValue.Replace(" ", string.Empty);
                        break;
                    case "MATCHBATCHNO.VALUE":
                        _sMatchBatchNoValue = cValue.ToUpper();
                        break;
                    case "MATCHBATCHNO.RANGEFROM":
                        _sMatchBatchNoRangeFrom = cValue.ToUpper();
                        break;
                    case "MATCHBATCHNO.RANGETO":
                        _sMatchBatchNoRangeTo = cValue.ToUpper();
                        break;
                    case "DOCUMENTTYPE":
                        _sDocumentType = cValue.Replace(" ", string.Empty).ToUpper();
                        break;
                    case "DOCUMENTSTATUS":
                        _sDocumentStatus = cValue.Replace(" ", string.Empty).ToUpper();
                        break;
                    case "ORDERTYPE":
                        _sOrderType = cValue.Replace(" ", string.Empty).ToUpper();
                        break;
                    case "INVOICETYPE":
                        _sInvoiceType = cValue.Replace(" ", string.Empty).ToUpper();
                        break;
                    case "DOCUMENTDATE.STARTDATE":
                        // Date values are stored exactly as received, with no parsing or
                        // validation here.
                        _sDocumentStartDate = cValue;
                        break;
                    case "DOCUMENTDATE.ENDDATE":
                        _sDocumentEndDate = cValue;
                        break;
                    case "DOCUMENTNUMBER.CRITERIA":
                        _sDocumentCriteria = cValue.Replace(" ", string.Empty);
                        break;
                    case "DOCUMENTNUMBER.VALUE":
                        _sDocumentValue = cValue.ToUpper();
                        break;
                    case "DOCUMENTNUMBER.RANGEFROM":
                        _sDocumentStartNumber = cValue.ToUpper();
                        break;
                    case "DOCUMENTNUMBER.RANGETO":
                        _sDocumentEndNumber = cValue.ToUpper();
                        break;
                    case "TRANSACTIONKEY":
                        // Transaction keys are ignored in inventory-report mode, so the key lists
                        // keep whatever state they already had.
                        if (ProcessingMode == ImportProcessingMode.InventoryReport) break;
                        cValue = node.InnerXml;
                        _sTransactionKeys = cValue;
                        if (_sTransactionKeys != string.Empty)
                        {
                            // Only a non-empty key string is parsed. An empty one leaves the typed
                            // key lists as they were.
                            ParseTransactionKeyValues(_sTransactionKeys);
                        }
                        break;
                    case "EXPORTDATA":
                        _sExportData = node.InnerXml;
                        break;
                    case "CONFIGURATION":
                        // The Configuration node's inner XML is parsed as its own document and its
                        // Parameters are read recursively through this method.
                        ReadConfigData(node);
                        break;
                    case "ALTERNATEDISTRIBUTIONOBJECT":
                        _sAltDistributionObj = cValue;
                        break;
                    case "SHIPSTATUS":
                        _sShipStatus = cValue.Replace(" ", string.Empty).ToUpper();
                        break;
                    case "POACKSTATUS":
                        _sPOAckStatus = cValue;
                        break;
                    case "IMPORTEDIPOSONLY":
                        _sImportEDIPOsOnly = cValue;
                        break;
                    case "SHIPDATE":
                        _sShipmentDateSelect = cValue;
                        break;
                    case "SHIPDATERANGE.STARTDATE":
                        _sShipmentDateStartDate = cValue;
                        break;
                    case "SHIPDATERANGE.ENDDATE":
                        _sShipmentDateEndDate = cValue;
                        break;
                    case "SHIPADDR.CRITERIA":
                        _sShipAddressCriteria = cValue.Replace(" ", string.Empty).ToUpper();
                        break;
                    case "SHIPADDR.VALUE":
                        _sShipAddressValue = cValue;
                        break;
                    case "SHIPVIA":
                        _sShipVia = cValue;
                        break;
                    case "PRODUCTTYPE":
                        _sProductTypes = cValue;
                        break;
                    case "PRODUCTLINE":
                        _sProductLines = cValue;
                        break;
                    case "CREATESALESORDERVIAWEBSERVICE":
                        // TryParse sets the flag to false when the text is not a valid boolean, so
                        // a bad value turns the option off rather than failing.
                        Boolean.TryParse(cValue, out _bUseWebService);
                        break;
                    case "SERVERNAME":
                        _sServerName = cValue;
                        break;
                    case "WAREHOUSE":
                        _sWarehouses = cValue;
                        break;
                    case "SUMQUANTITIESACROSSWAREHOUSES":
                        Boolean.TryParse(cValue, out _bSumQtyXWhs);
                        break;
                    case "USESCANFORCEMULTIBIN":
                        Boolean.TryParse(cValue, out _bUseScanForceMultiBin);
                        break;
                    case "USEACSMULTIBIN":
                        Boolean.TryParse(cValue, out _bUseACSMultiBin);
                        break;
                    case "INVENTORYTYPE":
                        _sInventoryType = cValue;
                        break;
                    case "INTERVAL":
                        // Unlike the other parameters, a bad interval throws and stops the whole
                        // request.
                        _iInterval = GetCatalogInterval(cValue);
                        break;
                    case "ITEMSTATUS":
                        _sItemStatus = cValue.ToUpper();
                        break;
                    case "SKIPQTYERROR":
                        Boolean.TryParse(cValue, out _bSkipQuantityError);
                        break;
                }
            }
        }

        /// <summary>
        /// Accepts only a positive integer number of days. For example, "7" gives 7, "0" and "-3"
        /// throw with the " greater than 0" wording, and "abc" throws without it.
        /// </summary>
        private int GetCatalogInterval(string sParameterValue)
        {
            string sErrorFormat = "Error: Please enter an integer{0} in the 'Pull Items that have changed within the last X day(s)' textbox.";
            string sDynamicError = " greater than 0";

            if (sParameterValue == "0")
            {
                throw new Exception(string.Format(sErrorFormat, sDynamicError));
            }
            int iTempValue = 0;
            if (!int.TryParse(sParameterValue, out iTempValue))
            {
                throw new Exception(string.Format(sErrorFormat, string.Empty));
            }

            if (iTempValue <= 0)
            {
                throw new Exception(string.Format(sErrorFormat, sDynamicError));
            }

            return iTempValue;
        }

        private void AssignCorrectACSPrefix()
        {
            // Chooses the multibin table prefix from the session's version, so it needs an active
            // session. Version 9.0 and later use SO_140MB, and earlier versions use SO404.
            if (_oSY_Session.Version >= Mas90200Version.v9_0)
            {
                _sACSMultibinPrefix = "SO_140MB";
            }
            else
            {
                _sACSMultibinPrefix = "SO404";
            }
        }

        /// <summary>
        /// Reads the login and SQL Server settings that DoLogin uses. It must run before DoLogin
        /// and after any configuration has been added from the request.
        /// </summary>
        private void GetCommonConfigSettings()
        {
            _sMasPath = _oConfigSettings.GetValue("MAS90200PATH");
            _sMasCompanyCode = _oConfigSettings.GetValue("COMPANYCODE");
            _sMasUserLogon = _oConfigSettings.GetValue("USERLOGON");
            _sMasPassword = _oConfigSettings.GetValue("PASSWORD");
            _sSqlServer = _oConfigSettings.GetValue("SQLSERVER.SERVERNAME");
            _sSqlServerUser = _oConfigSettings.GetValue("SQLSERVER.USERNAME");
            _sSqlServerPassword = _oConfigSettings.GetValue("SQLSERVER.PASSWORD");
        }

        /// <summary>
        /// Sorts each Value entry into a list by its document-type segment and stores only its
        /// number segment. The type codes are the prefixes the list queries put in front of their
        /// TransactionKey columns, such as IN, PI, ASN and POAINV.
        /// </summary>
        private void ParseTransactionKeyValues(string sTransactionKeys)
        {
            XmlNodeList oNodeList;
            string cKeyType = string.Empty;

            // All lists are recreated on every call, so keys from an earlier request never mix
            // with this one.
            _InvoiceTxnIds = new List<string>();
            _PostedInvoiceTxnIds = new List<string>();
            _AdvancedShipNoticeTxnIds = new List<string>();
            _PurchaseOrderTxnIds = new List<string>();
            _SalesOrderTxnIds = new List<string>();
            _PurchaseOrderAcknowledgementTxnIds = new List<string>();
            _PurchaseOrderAcknowledgementInvoiceTxnIds = new List<string>();

            try
            {
                // The raw key XML is wrapped in a Values root, so several sibling Value elements
                // form one valid document.
                XmlNode oTxnKeyValuesNode = StringToXmlNode(sTransactionKeys, "Values");
                oNodeList = oTxnKeyValuesNode.SelectNodes("//Value");
                foreach (XmlNode oValueNode in oNodeList)
                {
                    switch (GetDocumentTypeSegment(oValueNode.InnerText))
                    {
                        case "IN":
                            _InvoiceTxnIds.Add(GetDocumentNumberSegment(oValueNode.InnerText));
                            break;
                        case "PI":
                            _PostedInvoiceTxnIds.Add(GetDocumentNumberSegment(oValueNode.InnerText));
                            break;
                        case "ASN":
                            _AdvancedShipNoticeTxnIds.Add(GetDocumentNumberSegment(oValueNode.InnerText));
                            break;
                        case "PO":
                            _PurchaseOrderTxnIds.Add(GetDocumentNumberSegment(oValueNode.InnerText));
                            break;
                        case "SO":
                            _SalesOrderTxnIds.Add(GetDocumentNumberSegment(oValueNode.InnerText));
                            break;
                        case "POA":
                            _PurchaseOrderAcknowledgementTxnIds.Add(GetDocumentNumberSegment(oValueNode.InnerText));
                            break;
                        case "POAINV":
                            _PurchaseOrderAcknowledgementInvoiceTxnIds.Add(GetDocumentNumberSegment(oValueNode.InnerText));
                            break;
                        // Entries with an unrecognised type segment are silently dropped.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the input unescaped inside an optional root element and reparses it, so the input
        /// must be well-formed XML. An empty input returns null, and with no root name the input
        /// must already have a single root.
        /// </summary>
        private XmlNode StringToXmlNode(string sInputString, string sRootElementName)
        {
            if (sInputString == string.Empty) return null;

            FormattedXmlDocument oXmlDoc = new FormattedXmlDocument();
            oXmlDoc.writer.Formatting = Formatting.Indented;
            if (sRootElementName != string.Empty)
            {
                oXmlDoc.writer.WriteStartElement(sRootElementName);
            }
            oXmlDoc.writer.WriteRaw(sInputString);
            if (sRootElementName != string.Empty)
            {
                oXmlDoc.writer.WriteEndElement();
            }

            oXmlDoc.Load();
            return oXmlDoc.doc.DocumentElement;
        }

        private void ReadConfigData(XmlNode xmlConfig)
        {
            // The inner XML must itself be a complete document with a single root, since LoadXml
            // requires one.
            _sConfiguration = xmlConfig.InnerXml;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_sConfiguration);

            XmlNode parameters = doc.SelectSingleNode("//Parameters");
            ReadRequestParams(parameters);
        }

        /// <summary>
        /// Resets the partner-list filters to a customer list with no name or division criteria.
        /// </summary>
        private void InitializePartnerListVars()
        {
            _sPartnerType = PARTNERTYPE_CUSTOMER;
            _sMatchNameCriteria = MATCHCRITERIA_NONE;
            _sMatchNameValue = string.Empty;
            _sMatchNameRangeFrom = string.Empty;
            _sMatchNameRangeTo = string.Empty;
            _sMatchDivNoCriteria = MATCHCRITERIA_NONE;
            _sMatchDivNoValue = string.Empty;
            _sMatchDivNoRangeFrom = string.Empty;
            _sMatchDivNoRangeTo = string.Empty;
        }

        private void InitializeAddressListVars()
        {
            _sPartnerType = PARTNERTYPE_CUSTOMER;
            _sMatchNameCriteria = MATCHCRITERIA_NONE;
            _sMatchNameValue = string.Empty;
            _sMatchNameRangeFrom = string.Empty;
            _sMatchNameRangeTo = string.Empty;
        }

        private void InitializeItemListVars()
        {
            _sItemType = "ALL";
            _sMatchNameCriteria = MATCHCRITERIA_NONE;
            _sMatchNameValue = string.Empty;
            _sMatchNameRangeFrom = string.Empty;
            _sMatchNameRangeTo = string.Empty;
        }

        /// <summary>
        /// Resets every filter that the transaction queries read, including the ASN ship filters.
        /// Criteria default to none, type to ALL, and the rest to empty.
        /// </summary>
        private void InitializeTransactionListVars()
        {
            _sPartnerType = PARTNERTYPE_CUSTOMER;
            _sDocumentType = "ALL";
            _sDocumentStatus = string.Empty;
            _sOrderType = string.Empty;
            _sInvoiceType = string.Empty;
            _sDocumentStartDate = string.Empty;
            _sDocumentEndDate = string.Empty;
            _sDocumentCriteria = string.Empty;
            _sDocumentValue = string.Empty;
            _sDocumentStartNumber = string.Empty;
            _sDocumentEndNumber = string.Empty;
            _sTransactionKeys = string.Empty;
            _sMatchNameCriteria = MATCHCRITERIA_NONE;
            _sMatchNameValue = string.Empty;
            _sMatchNameRangeFrom = string.Empty;
            _sMatchNameRangeTo = string.Empty;
            _sMatchDivNoCriteria = MATCHCRITERIA_NONE;
            _sMatchDivNoValue = string.Empty;
            _sMatchDivNoRangeFrom = string.Empty;
            _sMatchDivNoRangeTo = string.Empty;
            _sMatchBatchNoCriteria = MATCHCRITERIA_NONE;
            _sMatchBatchNoValue = string.Empty;
            _sMatchBatchNoRangeFrom = string.Empty;
            _sMatchBatchNoRangeTo = string.Empty;
            _xmlConsolidatedTransactions = new List<XmlNode>();

            // Advanced Ship Notice Variables
            _sShipStatus = string.Empty;
            _sImportEDIPOsOnly = string.Empty;
            _sShipmentDateSelect = string.Empty;
            _sShipmentDateStartDate = string.Empty;
            _sShipmentDateEndDate = string.Empty;
            _sShipAddressCriteria = string.Empty;
            _sShipAddressValue = string.Empty;
            _sShipVia = string.Empty;
        }

        /// <summary>
        /// Clears per-export state and starts a fresh warning list.
        /// </summary>
        private void InitializeExportVars()
        {
            _sExportData = string.Empty;
            _sConfiguration = string.Empty;
            _sLastAcctId = string.Empty;
            _sLastTxnType = string.Empty;
            _sBatchNo = string.Empty;
            _bBatchEnabledFound = false;
            _bBatchEnabled = false;

            _warningList = new List<string>();
        }

        /// <summary>
        /// Builds the partner query from the vendor or customer tables. Any partner type other than
        /// the vendor constant is treated as a customer.
        /// </summary>
        private string GetPartnerSql()
        {
            string strSql;
            string strMatchField;
            string strMatchDivNoField;

            if (_sPartnerType == PARTNERTYPE_VENDOR)
            {
                strSql = "SELECT APDivisionNo + '-' + VendorNo AS 'PartnerNo', VendorName AS 'PartnerName' FROM AP_Vendor";
                strMatchField = "VendorNo";
                strMatchDivNoField = "APDivisionNo";
            }
            else
            {
                strSql = "SELECT ARDivisionNo + '-' + CustomerNo AS 'PartnerNo', CustomerName AS 'PartnerName' FROM AR_Customer";
                strMatchField = "CustomerNo";
                strMatchDivNoField = "ARDivisionNo";
            }

            // GetCriteriaSql returns an empty string when there is nothing to filter on, and an
            // empty clause is not added.
            string strMatchNameClause = GetCriteriaSql(_sMatchNameCriteria, strMatchField, _sMatchNameValue, _sMatchNameRangeFrom, _sMatchNameRangeTo);
            string strMatchDivNoClause = GetCriteriaSql(_sMatchDivNoCriteria, strMatchDivNoField, _sMatchDivNoValue, _sMatchDivNoRangeFrom, _sMatchDivNoRangeTo);
            string strMasterBillTo = string.Empty;

            if (!string.IsNullOrEmpty(_sMasterBillTo) && _sPartnerType == PARTNERTYPE_CUSTOMER)
            {
                // The bill-to filter applies only to customers. Single quotes are doubled so a
                // value such as O'NEIL stays one SQL literal.
                strMasterBillTo = " CustomerNo IN (SELECT SoldToCustomerNo FROM AR_BillToSoldTo WHERE BillToCustomerNo = '" + _sMasterBillTo.Replace("'", "''") + "')";
            }

            if (!string.IsNullOrEmpty(strMatchNameClause))
            {
                strSql += " WHERE " + strMatchNameClause;
            }

            if (!string.IsNullOrEmpty(strMatchDivNoClause))
            {
                // Each clause opens WHERE if none exists yet, otherwise it joins with AND. For
                // example, a customer with only a division clause X and bill-to ABC gives ...FROM
                // AR_Customer WHERE X AND CustomerNo IN (...'ABC').
                if (!strSql.Contains("WHERE"))
                {
                    strSql += " WHERE " + strMatchDivNoClause;
                }
                else
                {
                    strSql += " AND " + strMatchDivNoClause;
                }
            }

            if (!string.IsNullOrEmpty(strMasterBillTo))
            {
                if (!strSql.Contains("WHERE"))
                {
                    strSql += " WHERE " + strMasterBillTo;
                }
                else
                {
                    strSql += " AND " + strMasterBillTo;
                }
            }

            LogTrace(string.Format(XML_SQL_STRING, strSql));

            return strSql;
        }

        private string GetAddressSql()
        {
            // Ship-to rows report ShipToName both as PartnerName and in its own column, keyed by
            // division and customer number.
            string strSql = "select ARDivisionNo + '-' + CustomerNo AS 'PartnerNo', ShipToName AS 'PartnerName', ShipToCode, ShipToName, ShipToAddress1, ShipToAddress2, ShipToCity, ShipToState, ShipToZipCode from SO_ShipToAddress";
            string strField = "CustomerNo";
            string strMatchClause = GetCriteriaSql(_sMatchNameCriteria, strField, _sMatchNameValue, _sMatchNameRangeFrom, _sMatchNameRangeTo);

            if (!string.IsNullOrEmpty(strMatchClause))
            {
                strSql += " WHERE " + strMatchClause;
            }

            LogTrace(string.Format(XML_SQL_STRING, strSql));

            return strSql;
        }

        private string GetItemSql()
        {
            // The base WHERE clause already excludes product type D, so every later filter joins
            // with AND.
            string strSql = "SELECT ProductType AS 'ItemType', ItemCode, ItemCodeDesc FROM CI_Item WHERE ProductType <> 'D'";
            if (_oSY_Session.Version == Mas90200Version.v4_5)
            {
                // Only version 4.5 adds the inactive-item filter.
                strSql += " AND InactiveItem = 'N'";
            }

            if (!string.IsNullOrEmpty(_sItemType) && _sItemType != "ALL")
            {
                // The requested item type is converted to the stored product-type code first. ALL
                // or an empty type adds no filter.
                strSql += " AND ProductType = '" + ConvertToSqlProductType(_sItemType) + "'";
            }

            string strMatchClause = GetCriteriaSql(_sMatchNameCriteria, "ItemCode", _sMatchNameValue, _sMatchNameRangeFrom, _sMatchNameRangeTo);

            if (!string.IsNullOrEmpty(strMatchClause))
            {
                strSql += " AND " + strMatchClause;
            }

            LogTrace(string.Format(XML_SQL_STRING, strSql));

            return strSql;
        }

        /// <summary>
        /// Builds the invoice list query for open, ASN, purchase-order-acknowledgment or posted
        /// invoices. The types differ only in key prefix, source table and, for posted invoices,
        /// the amount columns.
        /// </summary>
        private string GetTransactionListInvoiceSql(string sInvoiceType)
        {
            string cTxnKeyFormat;
            string cTxnAmountSql;
            string cInvoiceTable;
            string strSql;

            cTxnAmountSql = "((TaxableAmt + NonTaxableAmt + SalesTaxAmt + FreightAmt) - DiscountAmt)";
            switch (sInvoiceType)
            {
                case DOCUMENTTYPE_PURCHASEORDER_ACKNOWLEDGMENT_INV:
                    cTxnKeyFormat = "'POAINV-' + InvoiceNo{0}";
                    cInvoiceTable = "SO_InvoiceHeader";
                    break;
                case DOCUMENTTYPE_ASN:
                    cTxnKeyFormat = "'ASN-' + InvoiceNo{0}";
                    cInvoiceTable = "SO_InvoiceHeader";
                    break;
                case DOCUMENTTYPE_POSTED_INVOICE:
                    cTxnKeyFormat = "'PI-' + InvoiceNo{0}";
                    cTxnAmountSql = "((TaxableSalesAmt + NonTaxableSalesAmt + SalesTaxAmt + FreightAmt) - DiscountAmt)";
                    cInvoiceTable = "AR_InvoiceHistoryHeader";
                    break;
                default:
                    cTxnKeyFormat = "'IN-' + InvoiceNo{0}";
                    cInvoiceTable = "SO_InvoiceHeader";
                    break;
            }

            // WHERE 1=1 lets each Add...Criteria helper append its own AND clause without checking
            // whether a WHERE already exists.
            strSql = "SELECT InvoiceType AS 'TransactionType', {0} AS 'TransactionKey', InvoiceNo AS 'TransactionID', InvoiceDate AS 'TransactionDate', {1} AS 'TransactionAmount', ARDivisionNo + '-' + CustomerNo AS 'CustomerName' FROM {2} WHERE 1=1";
            strSql = String.Format(strSql, cTxnKeyFormat, cTxnAmountSql, cInvoiceTable);
            // The first Format leaves the {0} from the key format in the string, and this second
            // Format fills it. For example, with duplicate invoice numbers the default key becomes
            // 'IN-' + InvoiceNo + '~' + HeaderSeqNo.
            strSql = String.Format(strSql, (_bDuplicateInvoiceNumbers ? " + '~' + HeaderSeqNo" : ""));
            AddDocumentDateRangeCriteria(ref strSql, "AND", "InvoiceDate");
            AddDocumentNumberRangeCriteria(ref strSql, "AND", "InvoiceNo");
            AddCustomerNameCriteria(ref strSql, "AND", "CustomerNo");
            AddDivisionNoCriteria(ref strSql, "AND", "ARDivisionNo");
            // Posted invoices come from the history table, and the batch filter is applied to
            // every invoice kind except those.
            if (sInvoiceType != DOCUMENTTYPE_POSTED_INVOICE) AddBatchNoCriteria(ref strSql, "AND", "BatchNo");

            if (!string.IsNullOrEmpty(_sDocumentStatus))
            {
                switch (_sDocumentStatus)
                {
                    // Status values are matched after ReadRequestParams removed spaces and
                    // upper-cased them. Any unmatched status adds no filter.
                    case "INVOICE/ASN:NEW":
                        strSql += " AND OrderStatus = 'N'";
                        break;
                    case "INVOICE/ASN:OPEN":
                        strSql += " AND OrderStatus = 'O'";
                        break;
                    case "INVOICE/ASN:CLOSED":
                        strSql += " AND OrderStatus = 'C'";
                        break;
                    case "INVOICE/ASN:HOLD":
                        strSql += " AND OrderStatus = 'H'";  // Hold
                        break;
                    default:
                        break;
                }
            }

            if (!string.IsNullOrEmpty(_sInvoiceType))
            {
                switch (_sInvoiceType)
                {
                    case "CREDITMEMO":
                        strSql += " AND InvoiceType = 'CM'";
                        break;
                    case "DEBITMEMO":
                        strSql += " AND InvoiceType = 'DM'";
                        break;
                    case "STANDARD":
                        strSql += " AND InvoiceType = 'IN'";
                        break;
                    default:
                        // A non-empty but unrecognised invoice type still limits rows to the three
                        // listed kinds. An empty type adds no filter.
                        strSql += " AND InvoiceType IN ('CM', 'DM', 'IN')";
                        break;
                }
            }

            // Only the ASN list gets the ship-status filter and the EDI-disable filter on the
            // invoice table.
            if (sInvoiceType == DOCUMENTTYPE_ASN)
            {
                AddShipStatusCriteria(ref strSql);
                Add_UDF_TC_EDI_DISABLE(ref strSql, cInvoiceTable);
            }

            LogTrace(string.Format(XML_SQL_STRING, strSql));

            return strSql;
        }

        /// <summary>
        /// Produces a clause such as AND InvoiceNo IN ('A', 'O''B') from ("AND", "InvoiceNo", ["A",
        /// "O'B"]), doubling quotes inside each value.
        /// </summary>
        private string BuildInClause(string sLogicalOperator, string sFieldName, List<string> transactions)
        {
            StringBuilder inClause = new StringBuilder();
            inClause.Append($"{sLogicalOperator} {sFieldName} IN (");

            foreach (string t in transactions)
            {
                inClause.Append($"'{t?.Replace("'", "''")}'");
                // The separator is left out when the value equals the list's last value, so the
                // last item closes the list without a trailing comma.
                if (t != transactions.Last())
                {
                    inClause.Append(", ");
                }
            }

            inClause.Append(")");

            return inClause.ToString();
        }

        /// <summary>
        /// Produces a parenthesised OR chain, for example " (InvoiceNo = 'A' OR InvoiceNo = 'B') ",
        /// with the same quote doubling and last-value test as BuildInClause.
        /// </summary>
        private string BuildOrClause(string sFieldName, List<string> transactions)
        {
            StringBuilder inClause = new StringBuilder();

            inClause.Append(" (");

            foreach (string t in transactions)
            {
                inClause.Append($"{sFieldName} = '{t?.Replace("'", "''")}'");
                if (t != transactions.Last())
                {
                    inClause.Append(" OR ");
                }
            }

            inClause.Append(") ");

            return inClause.ToString();
        }

        /// <summary>
        /// Builds the purchase order list query. The key prefix defaults to the purchase-order
        /// prefix, and the acknowledgment prefix also adds the acknowledgment-status filter.
        /// </summary>
        private string GetTransactionListPurchaseOrderSql(string sKeyPrefix = TXNKEY_PREFIX_PURCHASE_ORDER)
        {
            // The {0} slot is filled below with either the revision column or nothing, so the
            // SELECT list changes with the table's schema.
            string strSql =
                "SELECT OrderType AS 'TransactionType', '" + sKeyPrefix + "' + PurchaseOrderNo AS 'TransactionKey', PurchaseOrderNo AS 'TransactionID', " +
                "PurchaseOrderDate AS 'TransactionDate', (TaxableAmt + NonTaxableAmt + SalesTaxAmt + FreightAmt) AS 'TransactionAmount', " +
                "APDivisionNo + '-' + VendorNo AS 'CustomerName' " +
                "{0} " +
                "FROM PO_PurchaseOrderHeader WHERE 1=1";

            //Revision
            if (_oSY_Session.RunSql("SELECT TOP 1 * FROM PO_PurchaseOrderHeader").Columns.Contains("UDF_TC_REVISION_NO"))
                strSql = String.Format(strSql, ", UDF_TC_REVISION_NO");
            else
                strSql = String.Format(strSql, string.Empty);

            // The on-hold setting is read from configuration on every call. When true, on-hold
            // orders are left out.
            _bExcludeOnHoldPO = _oConfigSettings.GetBoolValue("EXCLUDEONHOLDPO", false);

            if (_bExcludeOnHoldPO) strSql += " AND OnHold = 'N' ";

            AddDocumentDateRangeCriteria(ref strSql, "AND", "PurchaseOrderDate");
            AddDocumentNumberRangeCriteria(ref strSql, "AND", "PurchaseOrderNo");
            AddCustomerNameCriteria(ref strSql, "AND", "VendorNo");
            AddDivisionNoCriteria(ref strSql, "AND", "APDivisionNo");
            Add_UDF_TC_EDI_DISABLE(ref strSql);

            String cQueryCriteria = string.Empty;
            // The batch clause is built into a separate string here only to learn whether a batch
            // filter was requested. The clause itself is never added to the query.
            AddBatchNoCriteria(ref cQueryCriteria, "AND", "BatchNo");

            //If a batch number is passed skip all normal processing
            //to prevent duplicate export data.
            if (!string.IsNullOrEmpty(cQueryCriteria))
            {
                // This condition is never true for non-null order numbers, so the query returns
                // zero rows whenever a batch number is given.
                strSql += " AND PurchaseOrderNo <> PurchaseOrderNo";
            }

            switch (_sDocumentStatus)
            {
                case "PURCHASEORDER:NEW":
                    strSql += " AND OrderStatus = 'N'";
                    break;
                case "PURCHASEORDER:OPEN":
                    strSql += " AND OrderStatus = 'O'";
                    break;
                case "PURCHASEORDER:BACKORDERED":
                    strSql += " AND OrderStatus = 'B'";
                    break;
                case "PURCHASEORDER:CHANGE":
                    strSql += " AND OrderStatus = 'C'";
                    break;
                case "PURCHASEORDER:COMPLETE":
                    strSql += " AND OrderStatus = 'X'";
                    break;
                default:
                    // With no recognised status, completed orders with status X are left out.
                    // COMPLETE is the only way to list them.
                    strSql += " AND OrderStatus <> 'X'";
                    break;
            }
            if (sKeyPrefix == TXNKEY_PREFIX_POA) AddPOAckStatusCriteria(ref strSql);

            switch (_sOrderType)
            {
                case "DROPSHIP":
                    strSql += " AND OrderType = 'D'";
                    break;
                case "MASTERORDER":
                    strSql += " AND OrderType = 'M'";
                    break;
                case "MATERIALREQUISITION":
                    strSql += " AND OrderType = 'X'";
                    break;
                case "REPEATINGORDER":
                    strSql += " AND OrderType = 'R'";
                    break;
                case "STANDARD":
                    strSql += " AND OrderType = 'S'";
                    break;
                default:
                    // OrderType X here is material requisition, which is separate from the
                    // OrderStatus X used for completed orders above.
                    strSql += " AND OrderType IN ('S', 'D', 'M', 'R', 'X')"; //Exclude blanket purchase orders
                    break;
            }

            LogTrace(string.Format(XML_SQL_STRING, strSql));

            return strSql;
        }
    }
}
