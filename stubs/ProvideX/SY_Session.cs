// STAND-IN for the Sage 100 (MAS 90/200) session object SY_Session. The MAS user is a MariaDB
// account: nSetUser checks it by opening the DSN TcSOTAMAS90 with its credentials, and the open
// connection then serves every business object of the session. nSetCompany checks a SY_Company row.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;

namespace ProvideX
{
    public class SY_Session : PvxObject
    {
        public const string Dsn = "TcSOTAMAS90";

        private static readonly Dictionary<string, int> _tasks = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        private OdbcConnection _connection;
        private string _user = string.Empty;
        private string _company = string.Empty;
        private DateTime _date = DateTime.Today;
        private int _program;

        internal SY_Session()
        {
            Method("nLogon", a => nLogon());
            Method("nSetUser", a => nSetUser(Str(a, 0), Str(a, 1)));
            Method("nSetCompany", a => nSetCompany(Str(a, 0)));
            Method("nSetDate", a => nSetDate(Str(a, 0), Str(a, 1)));
            Method("nSetModule", a => nSetModule(Str(a, 0)));
            Method("nLookupTask", a => nLookupTask(Str(a, 0)));
            Method("nSetProgram", a => nSetProgram(Int(a, 0)));
            Method("nCleanUp", a => nCleanUp());
        }

        protected override string ObjectName { get { return "SY_Session"; } }

        internal OdbcConnection Connection { get { return _connection; } }
        internal string UserLogon { get { return _user; } }
        internal DateTime SessionDate { get { return _date; } }

        /// <summary>The UI task named by the last nSetProgram (e.g. SO_Shipping_UI).</summary>
        internal string ProgramName
        {
            get
            {
                lock (_tasks)
                {
                    foreach (KeyValuePair<string, int> kv in _tasks)
                        if (kv.Value == _program)
                            return kv.Key;
                }
                return string.Empty;
            }
        }

        /// <summary>Workstation logon: not available here, so 0 and the caller goes on to nSetUser.</summary>
        public int nLogon()
        {
            // This always returns 0 in this stub, whereas Sage 100 can succeed here when the
            // Windows logon is tied to a Sage 100 user.
            return Fail("No workstation logon is available; use nSetUser.");
        }

        public int nSetUser(string user, string password)
        {
            CloseConnection();
            if (string.IsNullOrEmpty(user))
                return Fail("User logon is required.");
            OdbcConnection cn = new OdbcConnection("DSN=" + Dsn + ";UID=" + OdbcValue(user) + ";PWD=" + OdbcValue(password ?? string.Empty));
            try
            {
                cn.Open();
            }
            catch (Exception ex)
            {
                cn.Dispose();
                if (ex.Message.IndexOf("Access denied", StringComparison.OrdinalIgnoreCase) >= 0)
                    return Fail("The user logon or password is invalid.");
                return Fail("Unable to reach the MAS database through " + Dsn + ": " + ex.Message);
            }
            _connection = cn;
            _user = user;
            _company = string.Empty;
            LastErrorMsg = string.Empty;
            return 1;
        }

        public int nSetCompany(string company)
        {
            if (_connection == null)
                return Fail("No user is logged on.");
            try
            {
                object found = MasDb.Scalar(_connection, null, "SELECT CompanyCode FROM SY_Company WHERE CompanyCode = ?", company ?? string.Empty);
                if (found == null)
                    return Fail(string.Format("The company code {0} is not on file.", company));
            }
            catch (Exception ex)
            {
                return Fail(ex.Message);
            }
            _company = company;
            LastErrorMsg = string.Empty;
            return 1;
        }

        public int nSetDate(string module, string date)
        {
            DateTime d;
            if (!MasValue.TryParseDate(date ?? string.Empty, out d))
                return Fail(string.Format("The date {0} is invalid.", date));
            // The module argument is ignored, so one date serves every business object of the
            // session, whereas Sage 100 sets the date of the named module.
            _date = d;
            return 1;
        }

        public int nSetModule(string module)
        {
            if (string.IsNullOrEmpty(_company))
                return Fail("No company is selected.");
            if (string.IsNullOrEmpty(module))
                return Fail("Module code is required.");
            return 1;
        }

        public int nLookupTask(string ui)
        {
            if (string.IsNullOrEmpty(ui))
            {
                Fail("Task name is required.");
                return 0;
            }
            lock (_tasks)
            {
                int id;
                // Any new name gets the next number, so a name that is not blank never returns 0
                // here, unlike Sage 100, which gives 0 for a task that is not on file. The numbers
                // are shared by every session in the process.
                if (!_tasks.TryGetValue(ui, out id))
                    _tasks[ui] = id = _tasks.Count + 1;
                return id;
            }
        }

        public int nSetProgram(int id)
        {
            lock (_tasks)
            {
                if (id <= 0 || id > _tasks.Count)
                    return Fail(string.Format("Task {0} is not on file.", id));
            }
            _program = id;
            return 1;
        }

        public int nCleanUp()
        {
            CloseConnection();
            _company = string.Empty;
            _user = string.Empty;
            return 1;
        }

        /// <summary>Throws unless a user and company are set; business objects need both.</summary>
        internal void EnsureReady(string objectName)
        {
            // Only the user and company are checked, so the stub needs neither nSetModule nor
            // nSetProgram, whereas Sage 100 refuses to create a business object until the
            // session's program is set.
            if (_connection == null || string.IsNullOrEmpty(_company))
            {
                LastErrorMsg = "The session is not logged on to a company; " + objectName + " cannot be created.";
                throw new InvalidOperationException(LastErrorMsg);
            }
        }

        protected override bool TryGetProperty(string name, out object value)
        {
            switch (name.ToLowerInvariant())
            {
                case "slasterrormsg": value = LastErrorMsg; return true;
                case "ncurrentpid": value = Process.GetCurrentProcess().Id; return true;
                case "nsql": value = 0; return true;
            }
            value = null;
            return false;
        }

        private void CloseConnection()
        {
            if (_connection != null)
            {
                try { _connection.Close(); } catch (Exception) { }
                _connection.Dispose();
                _connection = null;
            }
        }

        private static string OdbcValue(string v)
        {
            return v.IndexOfAny(new[] { ';', '{', '}' }) >= 0 ? "{" + v.Replace("}", "}}") + "}" : v;
        }
    }
}
