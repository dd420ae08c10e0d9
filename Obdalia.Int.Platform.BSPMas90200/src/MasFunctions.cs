using System;
using Microsoft.Win32;

namespace Obdalia.Int.Platform.BSPMas90200
{
    /// <summary>
    /// Shared Sage 100 helpers: the saved settings (HKEY_CURRENT_USER\Software\AllaDex\Mas90200,
    /// written by the settings screen), login and the last error of a ProvideX object.
    /// </summary>
    public static class MasFunctions
    {
        public const string REG_TC_MAS_SETTINGS = @"Software\AllaDex\Mas90200";
        public const string REG_VALUE_PATH = "Path";
        public const string REG_VALUE_SQL_SERVER = "SQLServer";
        public const string REG_VALUE_SQL_USER = "SQLUserName";
        public const string REG_VALUE_SQL_PASSWORD = "SQLPassword";

        private const string SY_SESSION_sLAST_ERROR = "sLastErrorMsg";

        /// <summary>
        /// Returns sPath when it is given, else the saved server path, else an empty string.
        /// </summary>
        public static string GetMasServerPathFromRegistry(string sPath)
        {
            if (!string.IsNullOrEmpty(sPath))
                return sPath;

            return ReadSetting(REG_VALUE_PATH);
        }

        /// <summary>
        /// The saved SQL Server name, user and password; each is empty when not set.
        /// </summary>
        public static (string, string, string) GetSQLParamsFromRegistry()
        {
            return (ReadSetting(REG_VALUE_SQL_SERVER), ReadSetting(REG_VALUE_SQL_USER), ReadSetting(REG_VALUE_SQL_PASSWORD));
        }

        /// <summary>
        /// Logs the session in; throws with the session's last error when the login fails.
        /// </summary>
        public static void Login(tcSY_Session oSession, string sUserLogon, string sPassword, string sCompanyCode)
        {
            if (!oSession.Login(sUserLogon, sPassword, sCompanyCode))
            {
                string sError = oSession.LastError;
                throw new Exception(string.Format("Mas 90/200 login failed for user {0}, company {1}: {2}",
                    sUserLogon, sCompanyCode, string.IsNullOrEmpty(sError) ? "unknown error" : sError));
            }
        }

        /// <summary>
        /// The last error message of a ProvideX object; empty, never null.
        /// </summary>
        public static string LastError(DispatchObject oObject)
        {
            if (oObject == null || oObject.GetObject() == null)
                return string.Empty;

            return Convert.ToString(oObject.GetProperty(SY_SESSION_sLAST_ERROR)) ?? string.Empty;
        }

        private static string ReadSetting(string sName)
        {
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(REG_TC_MAS_SETTINGS))
            {
                if (oKey == null)
                    return string.Empty;
                return Convert.ToString(oKey.GetValue(sName)) ?? string.Empty;
            }
        }
    }
}
