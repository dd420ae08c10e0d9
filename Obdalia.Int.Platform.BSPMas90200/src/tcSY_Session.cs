/*
 * Wraps a COM session object that is created through a script host. The constructor resolves the
 * server path, initializes the host with it and creates the session object. After that, Login has
 * to succeed before GetMasObject hands out objects bound to that session. Login also works out the
 * version, first from a status file under the server path and, when that file is missing or empty,
 * from a SQL query through RunSql, which needs SetupProvideXConnection or SetupSqlServerConnection
 * to have run first. Cleanup ends and releases the session.
 */
using System;
using System.IO;
using System.Transactions;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public class tcSY_Session
    {
        #region variables

        #region Constants

        private const string PROVIDEX_SCRIPT = "ProvideX.Script";
        private const string PROVIDEX_INIT = "Init";
        private const string PROVIDEX_NEWOBJECT = "NewObject";

        private const string MAS_VERSION_FILE = @"SOA\wkstatus.flp";

        private const string DATE_FORMAT = "yyyyMMdd";

        #region SY_Session

        private const string MODULE_SESSION = "SYS";

        private const string SY_SESSION = "SY_Session";
        private const string SY_SESSION_sLAST_ERROR = "sLastErrorMsg";
        private const string SY_SESSION_nLOGON = "nLogon";
        private const string SY_SESSION_nSET_USER = "nSetUser";
        private const string SY_SESSION_nSET_COMPANY = "nSetCompany";
        private const string SY_SESSION_nSET_DATE = "nSetDate";
        private const string SY_SESSION_nSET_MODULE = "nSetModule";
        private const string SY_SESSION_nLOOKUP_TASK = "nLookupTask";
        private const string SY_SESSION_nSET_PROGRAM = "nSetProgram";
        private const string SY_SESSION_nCLEANUP = "nCleanUp";

        #endregion SY_Session

        #endregion Constants

        /// <summary>
        /// The script host is used once for Init with the server path and afterwards for every
        /// NewObject call, including the session object itself.
        /// </summary>
        private DispatchObject _ProvideXScript;
        private DispatchObject _SY_Session;
        /// <summary>
        /// _Version stays NONE until Login detects a version. _DatabaseType starts as ProvideX and
        /// changes only when the session reports nSQL above zero.
        /// </summary>
        private Mas90200Version _Version;
        private Mas90200DatabaseType _DatabaseType;
        /// <summary>
        /// Null until one of the two Setup methods runs. RunSql opens it on first use.
        /// </summary>
        private System.Data.Odbc.OdbcConnection _MasConnection;
        private string _sPath;
        /// <summary>
        /// The user and company fields are assigned only after every step of Login has succeeded.
        /// </summary>
        private string _sUserLogon;
        private string _sCompanyCode;

        #endregion variables

        #region constructor

        /// <summary>
        /// Three steps run in a fixed order: create the script host, resolve the server path, then
        /// Init the host with that path before asking it for the session object. Each failure is
        /// rethrown as a plain Exception with context. The path-lookup wrapper keeps only the inner
        /// message and passes no inner exception.
        /// </summary>
        public tcSY_Session(string sPath)
        {
            _Version = Mas90200Version.NONE;
            _DatabaseType = Mas90200DatabaseType.ProvideX;
            try
            {
                _ProvideXScript = new DispatchObject(PROVIDEX_SCRIPT);
            }
            catch (Exception ex)
            {
                throw new Exception("Error creating Mas 90/200 ProvideX script: " + ex, ex);
            }

            try
            {
                _sPath = MasFunctions.GetMasServerPathFromRegistry(sPath);
            }
            catch (Exception ex)
            {
                throw new Exception("Error calling GetMasServerPathFromRegistry: " +
                                        ex.Message);
            }
            try
            {
                _ProvideXScript.InvokeMethod(PROVIDEX_INIT, new object[] { _sPath });
                _SY_Session = new DispatchObject(_ProvideXScript.InvokeMethod(PROVIDEX_NEWOBJECT, new object[] { SY_SESSION })); //"SY_Session"
            }
            catch (Exception ex)
            {
                throw new Exception("Error connecting to Mas 90/200, please verify path (" +
                                        sPath + ") specified " +
                                        "Error: " + ex.Message + ", InnerException: " + ex.InnerException);
            }
        }

        #endregion constructor

        #region public properties

        public string LastError
        {
            get
            {
                // Delegates to MasFunctions.LastError with the live session object on every read
                // rather than caching a value.
                return MasFunctions.LastError(_SY_Session);
            }
        }

        public Mas90200Version Version
        {
            get { return _Version; }
        }

        public Mas90200DatabaseType DatabaseType
        {
            get { return _DatabaseType; }
        }

        public string UserLogon
        {
            get { return _sUserLogon; }
        }

        public string CompanyCode
        {
            get { return _sCompanyCode; }
        }

        public string CurrentPID
        {
            // Read from the session's nCurrentPID property on each access and returned as text.
            get { return _SY_Session.GetProperty("nCurrentPID").ToString(); }
        }

        #endregion public properties

        #region public methods

        // Need to be carefull with logins. Login don't apply automatically to all 
        //open sessions. Each session process need to login to a session
        public bool Login(string sUserLogon, string sPassword, string sCompanyCode)
        {
            if ((int)_SY_Session.InvokeMethod(SY_SESSION_nLOGON) == 0 &&
                (int)_SY_Session.InvokeMethod(SY_SESSION_nSET_USER, sUserLogon, sPassword) == 0)
                return false;

            // A zero result from nSetCompany makes Login return false before any version detection
            // or field assignment happens.
            if ((int)_SY_Session.InvokeMethod(SY_SESSION_nSET_COMPANY, sCompanyCode) == 0)
                return false;
            
            // Runs before the user and company are stored. If version detection throws, the
            // exception leaves Login and UserLogon and CompanyCode keep their previous values.
            GetSystemInfo(sUserLogon, sPassword, sCompanyCode);

            _sCompanyCode = sCompanyCode;
            _sUserLogon = sUserLogon;
            return true;
        }

        // Dispose of SY_Session Class
        public string Cleanup()
        {
            // Returns an empty string on success or the exception message on failure. Because
            // nCleanUp and Dispose share one try, an exception from nCleanUp means Dispose is not
            // reached.
            string sError = string.Empty;
            try
            {
                _SY_Session.InvokeMethod(SY_SESSION_nCLEANUP);
                _SY_Session.Dispose();
            }
            catch (Exception e)
            {
                sError = e.Message;
            }
            return sError;
        }

        public DispatchObject GetMasObject(string sModule, string sUI, string sMasObject, string sUdtTableName = null)
        {
            // Before each object is created, the session's date is set to today as yyyyMMdd
            // (four-digit year, then two-digit month and day). Its module is set to sModule, and
            // its program to the task id that nLookupTask returns for sUI.
            _SY_Session.InvokeMethod(SY_SESSION_nSET_DATE, sModule, DateTime.Now.ToString(DATE_FORMAT));
            _SY_Session.InvokeMethod(SY_SESSION_nSET_MODULE, sModule);
            _SY_Session.InvokeMethod(SY_SESSION_nSET_PROGRAM, (int)_SY_Session.InvokeMethod(SY_SESSION_nLOOKUP_TASK, sUI));

            // This object name gets extra NewObject arguments (the module, a fixed "01" and 0),
            // and sUdtTableName is ignored for it.
            if (sMasObject == "SY_BatchManager_BUS")
                return new DispatchObject(_ProvideXScript.InvokeMethod(PROVIDEX_NEWOBJECT, sMasObject, _SY_Session.GetObject(), sModule, "01", 0));

            // For every other object, the table name is passed as an extra NewObject argument only
            // when it is non-empty.
            if (string.IsNullOrEmpty(sUdtTableName))
            {
                return new DispatchObject(_ProvideXScript.InvokeMethod(PROVIDEX_NEWOBJECT, sMasObject, _SY_Session.GetObject()));
            }
            else
            {
                return new DispatchObject(_ProvideXScript.InvokeMethod(PROVIDEX_NEWOBJECT, sMasObject, _SY_Session.GetObject(), sUdtTableName));
            }
        }

        public void SetupProvideXConnection(string sUserLogon, string sPassword, string sCompanyCode)
        {
            // Only builds the connection from a DSN and the given credentials. It is not opened
            // here.
            _MasConnection = new System.Data.Odbc.OdbcConnection("DSN=TcSOTAMAS90" + ";UID=" + sUserLogon + ";PWD=" + sPassword + ";Company=" + sCompanyCode);
        }

        public void SetupSqlServerConnection(string sDatabase, string sUserLogon, string sPassword, string sCompanyCode)
        {
            // The database name is the company code with MAS_ in front, so company ABC gives
            // MAS_ABC.
            _MasConnection = new System.Data.Odbc.OdbcConnection("Driver=SQL Server" + ";Server=" + sDatabase + ";Database=MAS_" + sCompanyCode + ";Uid=" + sUserLogon + ";Pwd=" + sPassword + ";");
        }

        public System.Data.DataTable RunSql(string sSql)
        {
            // Opens the connection only when it is closed, and leaves it open after the query so
            // later calls reuse it.
            if (_MasConnection.State == System.Data.ConnectionState.Closed)
            {
                try { _MasConnection.Open(); }
                catch (Exception) { }
            }

            System.Data.Odbc.OdbcCommand Cmd = _MasConnection.CreateCommand();
            Cmd.CommandText = sSql;
            System.Data.Odbc.OdbcDataReader sqlReader = Cmd.ExecuteReader();
            System.Data.DataTable returnValue = new System.Data.DataTable();
            // The whole result set is copied into a new DataTable through the reader before
            // returning.
            returnValue.Load(sqlReader);
            return returnValue;
        }

        #endregion public methods

        #region private methods

        private void GetSystemInfo(string sUserLogon, string sPassword, string sCompanyCode)
        {
            // The server path is resolved again from _sPath and the status file is read whole. A
            // missing file leaves sVersion empty, which sends detection to the SQL fallback below.
            string sWkstatus_flp_path = Path.Combine(MasFunctions.GetMasServerPathFromRegistry(_sPath), MAS_VERSION_FILE);
            string sVersion = string.Empty;
            if (File.Exists(sWkstatus_flp_path))
            {
                using (StreamReader flpFile = new StreamReader(sWkstatus_flp_path))
                {
                    sVersion = flpFile.ReadToEnd();
                    flpFile.Close();
                }
            }

            if (sVersion.Length > 0)
            {
                // Substring tests run in this order, so "4.45" must come before "4.4": text
                // containing 4.45 also contains 4.4 and would otherwise be recorded as v4_4. Text
                // matching none of the listed versions leaves _Version unchanged.
                if (sVersion.Contains("4.45"))
                {
                    _Version = Mas90200Version.v4_45;
                }
                else if (sVersion.Contains("4.4"))
                {
                    _Version = Mas90200Version.v4_4;
                }
                else if (sVersion.Contains("4.5"))
                {
                    _Version = Mas90200Version.v4_5;
                }
                else if (sVersion.Contains("5.0"))
                {
                    _Version = Mas90200Version.v5_0;
                }
                else if (sVersion.Contains("5.1"))
                {
                    _Version = Mas90200Version.v5_1;
                }
                else if (sVersion.Contains("5.2"))
                {
                    _Version = Mas90200Version.v5_2;
                }
                else if (sVersion.Contains("5.3"))
                {
                    _Version = Mas90200Version.v5_3;
                }
                else if (sVersion.Contains("5.4"))
                {
                    _Version = Mas90200Version.v5_4;
                }
                else if (sVersion.Contains("6.0"))
                {
                    _Version = Mas90200Version.v6_0;
                }
                else if (sVersion.Contains("6.1"))
                {
                    _Version = Mas90200Version.v6_1;
                }
                else if (sVersion.Contains("6.2"))
                {
                    _Version = Mas90200Version.v6_2;
                }
                else if (sVersion.Contains("7.0"))
                {
                    _Version = Mas90200Version.v7_0;
                }
            }
            else
            {
                GetSystemVersionViaSql();
            }
            // Checked whichever way the version was found. Any positive nSQL marks the database as
            // SqlServer, and otherwise the ProvideX default stays.
            if ((int)_SY_Session.GetProperty("nSQL") > 0)
                _DatabaseType = Mas90200DatabaseType.SqlServer;
        }

        private void GetSystemVersionViaSql()
        {
            // Suppress runs the query outside any ambient transaction the caller may have open.
            using (TransactionScope masTransaction = new TransactionScope(TransactionScopeOption.Suppress))
            {
                System.Data.DataTable dbTable = RunSql(@"SELECT Version FROM SY_System");
                if (dbTable.Rows.Count > 0)
                {
                    // Only the first column of the first row is read. The StartsWith order matters
                    // as above: "4.45.0" also starts with "4.4", so the 4.45 test has to come
                    // first.
                    string sMasVersion = dbTable.Rows[0][0].ToString();
                    if (sMasVersion.StartsWith("4.45"))
                    {
                        _Version = Mas90200Version.v4_45;
                    }
                    else if (sMasVersion.StartsWith("4.4"))
                    {
                        _Version = Mas90200Version.v4_4;
                    }
                    else if (sMasVersion.StartsWith("4.5"))
                    {
                        _Version = Mas90200Version.v4_5;
                    }
                    else if (sMasVersion.StartsWith("5.0"))
                    {
                        _Version = Mas90200Version.v5_0;
                    }
                    else if (sMasVersion.StartsWith("5.1"))
                    {
                        _Version = Mas90200Version.v5_1;
                    }
                    else if (sMasVersion.StartsWith("5.2"))
                    {
                        _Version = Mas90200Version.v5_2;
                    }
                    else if (sMasVersion.StartsWith("5.3"))
                    {
                        _Version = Mas90200Version.v5_3;
                    }
                    else if (sMasVersion.StartsWith("5.4"))
                    {
                        _Version = Mas90200Version.v5_4;
                    }
                    else if (sMasVersion.StartsWith("6.0"))
                    {
                        _Version = Mas90200Version.v6_0;
                    }
                    else if (sMasVersion.StartsWith("6.1"))
                    {
                        _Version = Mas90200Version.v6_1;
                    }
                    else if (sMasVersion.StartsWith("6.2"))
                    {
                        _Version = Mas90200Version.v6_2;
                    }
                    else if (sMasVersion.StartsWith("7.0"))
                    {
                        _Version = Mas90200Version.v7_0;
                    }
                }
                else
                {
                    // An empty SY_System result resets the version to NONE, while a returned
                    // string that matches no listed version leaves the previous value in place.
                    _Version = Mas90200Version.NONE;
                }
            }
        }
        #endregion private methods
    }
}
