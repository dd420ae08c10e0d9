/*
 * Writes trace and exception messages to AutoPackLog.txt, only after EnableDisableLogging(true) is
 * called, because bLogging starts false. The file path is relative, so it resolves against the
 * process's current directory.
 */
namespace FenveRia
{
    using System.IO;
    using System.Text;

    using Microsoft.Win32;
    using System;

    internal static class tcAutoPackLogging
    {
        #region Fields

        private const string REG_TC_MAS_SETTINGS = @"Software\AllaDex\Mas90200";

        private static string sPath;
        private static bool bLogging;
        #endregion

        #region Constructors and Destructors
        static tcAutoPackLogging()
        {
            // Relative path, so the log lands in whatever directory is current when a message is
            // written.
            sPath = "AutoPackLog.txt";
        }
        #endregion

        #region Methods
        public static void EnableDisableLogging(bool val)
        {
            bLogging = val;
        }

        public static void LogTrace(string sMessage)
        {
            if (bLogging)
                LogMessage(sMessage);
        }

        public static void LogException(Exception ex)
        {
            if (bLogging)
                LogMessage(ex.Message + "\r\n" + ex.StackTrace);
        }

        private static void LogMessage(string sMessage)
        {
            // AppendAllText creates the file if needed; a write failure throws to the caller of
            // LogTrace or LogException.
            File.AppendAllText(sPath, BuildMessageHeader() + sMessage);
        }

        private static string BuildMessageHeader()
        {
            StringBuilder sbBuilder;
            sbBuilder = new StringBuilder();
            // Starts each entry on a new line with the local time in the current culture's format,
            // for example "<<time>> message".
            sbBuilder.Append(string.Format("\r\n<<{0}>> ", DateTime.Now));
            return sbBuilder.ToString();
        }
        #endregion
    }
}
