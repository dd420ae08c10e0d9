/*
 * Exposes typed application preferences backed by an XML settings file in the working directory,
 * through one lazily created shared instance. Each property maps to a section and entry pair in
 * the underlying TcConfig store and supplies a default when the entry is absent. A few getters
 * also write a value back, so reading them can change the stored settings. Creating the instance
 * seeds the two mapping-tool URLs when the process is not hosted. Callers reach the instance only
 * through getIntTcConfigInstance.
 */
using System;
using System.IO;
using Obdalia.Int.Pub.TcConfig;

namespace Obdalia.Int.Pub.Utils
{
    public class IntTcConfig
    {
        //const settings
        private const string INT_TCCONFIG_FILENAME = "IntTcConfig.xml";

        public const string TRACING = "Tracing";

        private const string TOOLBAR = "Toolbar";
        private const string TOOLBAR_LARGE_ICONS = "LargeIcons";
        private const string TOOLBAR_SHOW_TEXT = "ShowText";

        private const string INSTALL = "Install";
        private const string INSTALL_TYPE = "Local"; // type dft: local             

        private const string DTC = "DTC";
        private const string DTC_DEFAULT = "MSDTC";

        public const string THREADING = "Threading";
        public const string SPAWN_THREADED_EVENT = "SpawnThreadedEvent";

        public const string ACCOUNT_STATUS = "AccountStatus";
        public const string ACCOUNT_STATUS_URL = "AccountStatusURL";
        private const string ACCOUNT_STATUS_URL_DEFAULT_OLD = "http://www.vendor.example/support";
        private const string ACCOUNT_STATUS_URL_DEFAULT = "http://customercenter.vendor.example/";

        private const string BACKUP_PURGED_DATA = "BackupPurgedData";
        private const string PURGE = "Purge";

        private const string INTEGRATION_MAPPING_TOOL = "IntegrationMappingTool";
        private const string INTEGRATION_MAPPING_TOOL_URL = "https://IntegrationMappingTool.vendor.example/Default.aspx";

        private const string INTEGRATION_MAPPING_SERVICES = "IntegrationMappingToolServices";
        private const string INTEGRATION_MAPPING_SERVICES_URL = "https://IntegrationMappingTool.vendor.example/IntegrationMappingServices/BspSessionService.svc";

        private const string INTEGRATION_MAPPING_TOOL_INFO = "IntegrationMappingToolInfo";
        private const string INTEGRATION_MAPPING_TOOL_INFO_URL = "http://success.vendor.example/transaction-manager-integration-mapping-tool";

        private const string TIMEOUT = "Timeout";
        private const string REQUEST_TIMEOUT_STR = "RequestTimeout";
        private const int REQUEST_TIMEOUT_DFT = 7 * 60 * 1000;//7 * 60 * 1000 == 7min

        private const string REMOTE_ASSISTANCE = "RemoteAssistance";
        private const string REMOTE_ASSISTANCE_URL = "http://www.gotoassist.com/ph/vendor";

        private const string WINDOW_SIZE = "WindowSize";
        private const string WINDOW_SIZE_WIDTH = "WindowSizeWidth";
        private const string WINDOW_SIZE_HEIGHT = "WindowSizeHeight";
        private const int WINDOW_SIZE_WIDTH_DEFAULT = 652;
        private const int WINDOW_SIZE_HEIGHT_DEFAULT = 446;

        //members
        private TcConfig.TcConfig _oTcConfig;
        /// <summary>
        /// The single shared instance; it stays null until the first getIntTcConfigInstance call
        /// that succeeds.
        /// </summary>
        private static IntTcConfig _oIntTcConfig;

        //private constructor (singleton design pattern)
        private IntTcConfig()
        {
            // The settings file is located under the directory returned by Utils.GetWorkingDir.
            string sWorkingDir = Obdalia.Int.Pub.Utils.Utils.GetWorkingDir();
            _oTcConfig = new TcConfigXml(sWorkingDir + "\\" + INT_TCCONFIG_FILENAME); //prefs

            // Outside a hosted setup, the two mapping-tool URLs are written only when absent.
            // Values already in the file are kept, and later reads find explicit entries.
            if (!Utils.IsTMHosted())
            {
                if (!_oTcConfig.HasEntry(INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_TOOL))
                    _oTcConfig.SetValue(INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_TOOL_URL);
                if (!_oTcConfig.HasEntry(INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_SERVICES))
                    _oTcConfig.SetValue(INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_SERVICES, INTEGRATION_MAPPING_SERVICES_URL);
            }
        }

        /// <summary>
        /// Creates the instance on first use. If construction throws, the exception is swallowed
        /// and null is returned. Because the field stays null, the next call tries again, so
        /// callers must handle a null result.
        /// </summary>
        public static IntTcConfig getIntTcConfigInstance()
        {
            try
            {
                if (_oIntTcConfig == null)
                {
                    _oIntTcConfig = new IntTcConfig();
                    return _oIntTcConfig;
                }
                else
                    return _oIntTcConfig;
            }
            catch
            {
                return null;
            }
        }

        public string ProfileId
        {
            get
            {
                // Both login values live in the "Login" section and read as an empty string when
                // missing.
                return _oTcConfig.GetValue("Login", "CustProfileId", "");
            }
            set
            {
                _oTcConfig.SetValue("Login", "CustProfileId", value);
            }
        }

        public string UserName
        {
            get
            {
                return _oTcConfig.GetValue("Login", "UserName", "");
            }
            set
            {
                _oTcConfig.SetValue("Login", "UserName", value);
            }
        }

        //
        // Property to get/set the 'SpawnThreadedEvent' flag.
        //
        public bool SpawnThreadedEvent
        {
            get
            {
                // Reads true when the entry is absent.
                return _oTcConfig.GetValue(IntTcConfig.THREADING, IntTcConfig.SPAWN_THREADED_EVENT, true);
            }
            set
            {
                _oTcConfig.SetValue(IntTcConfig.THREADING, IntTcConfig.SPAWN_THREADED_EVENT, value);
            }
        }

        public bool Tracing
        {
            get
            {
                return _oTcConfig.GetValue(IntTcConfig.TRACING, IntTcConfig.TRACING, false);
            }
            set
            {
                _oTcConfig.SetValue(IntTcConfig.TRACING, IntTcConfig.TRACING, value);
            }
        }

        public bool ToolbarLargeIcons
        {
            get
            {
                return _oTcConfig.GetValue(IntTcConfig.TOOLBAR, IntTcConfig.TOOLBAR_LARGE_ICONS, false);
            }

            set
            {
                _oTcConfig.SetValue(IntTcConfig.TOOLBAR, IntTcConfig.TOOLBAR_LARGE_ICONS, value);
            }
        }

        public bool ToolbarShowText
        {
            get
            {
                return _oTcConfig.GetValue(IntTcConfig.TOOLBAR, IntTcConfig.TOOLBAR_SHOW_TEXT, true);
            }

            set
            {
                _oTcConfig.SetValue(IntTcConfig.TOOLBAR, IntTcConfig.TOOLBAR_SHOW_TEXT, value);
            }
        }

        public bool InstallType
        {
            get
            {
                // The bool is stored under section INSTALL with entry INSTALL_TYPE and reads true
                // when absent.
                return _oTcConfig.GetValue(IntTcConfig.INSTALL, IntTcConfig.INSTALL_TYPE, true);
            }
            set
            {
                _oTcConfig.SetValue(IntTcConfig.INSTALL, IntTcConfig.INSTALL_TYPE, value);
            }
        }

        public string DTCName
        {
            get
            {
                // There is no setter here; section and entry share the DTC name, and DTC_DEFAULT
                // applies when the entry is unset.
                return _oTcConfig.GetValue(IntTcConfig.DTC, IntTcConfig.DTC, IntTcConfig.DTC_DEFAULT);
            }
        }

        public string AccountStatusURL
        {
            get
            {
                string url = _oTcConfig.GetValue(IntTcConfig.ACCOUNT_STATUS, IntTcConfig.ACCOUNT_STATUS_URL, IntTcConfig.ACCOUNT_STATUS_URL_DEFAULT);
                // A stored URL that still contains the older default is migrated: the entry is
                // overwritten with the current default and that default is returned, so the next
                // read takes the plain path. A custom URL that does not contain the old one comes
                // back unchanged.
                if (url.Contains(ACCOUNT_STATUS_URL_DEFAULT_OLD))
                {
                    _oTcConfig.SetValue(IntTcConfig.ACCOUNT_STATUS, IntTcConfig.ACCOUNT_STATUS_URL, ACCOUNT_STATUS_URL_DEFAULT);
                    url = ACCOUNT_STATUS_URL_DEFAULT;
                }

                return url;
            }
            set
            {
                _oTcConfig.SetValue(IntTcConfig.ACCOUNT_STATUS, IntTcConfig.ACCOUNT_STATUS_URL, value);
            }
        }

        public bool BackupPurgedData
        {
            get
            {
                return _oTcConfig.GetValue(IntTcConfig.PURGE, IntTcConfig.BACKUP_PURGED_DATA, true);
            }

            set
            {
                _oTcConfig.SetValue(IntTcConfig.PURGE, IntTcConfig.BACKUP_PURGED_DATA, value);
            }
        }

        public string GetCompanyPath(string sPathType, int iBspCompanyID)
        {
            // Company paths use the path type as the section and the company id in decimal as the
            // entry, e.g. id 17 is kept under entry "17". An unset path reads as an empty string.
            return _oTcConfig.GetValue(sPathType, iBspCompanyID.ToString(), "");
        }

        public string GetCompanyPath(string sPathType, int iBspCompanyID, string sDefaultFilePath)
        {
            // When the stored path is null or empty, sDefaultFilePath is used and persisted, so
            // later calls to the two-argument overload return it. Both the lookup and the write go
            // through the shared instance field.
            string sFilePath = _oIntTcConfig.GetCompanyPath(sPathType, iBspCompanyID);
            if (string.IsNullOrEmpty(sFilePath))
            {
                sFilePath = sDefaultFilePath;
                _oIntTcConfig.SetCompanyPath(sPathType, iBspCompanyID, sFilePath);
            }

            return sFilePath;
        }

        public void SetCompanyPath(string sPathType, int iBspCompanyID, string sPath)
        {
            _oTcConfig.SetValue(sPathType, iBspCompanyID.ToString(), sPath);
        }

        public bool EntryExists(string sSection, string sEntry)
        {
            return _oTcConfig.HasEntry(sSection, sEntry);
        }

        public bool Exists
        {
            get
            {
                // Looks for the file under the application base directory of the current
                // AppDomain.
                FileInfo fi = new FileInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + INT_TCCONFIG_FILENAME);
                return fi.Exists;
            }
        }

        public DateTime LastModifiedDateTime()
        {
            // Reads the write time of the same path that Exists checks.
            FileInfo fi = new FileInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + INT_TCCONFIG_FILENAME);
            return fi.LastWriteTime;
        }

        public string IntegrationMappingToolUrl
        {
            get
            {
                // These URL getters only read; their defaults apply when the entry is missing and
                // are not written back.
                return _oTcConfig.GetValue(INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_TOOL_URL);
            }
        }

        public string IntegrationMappingServicesUrl
        {
            get
            {
                return _oTcConfig.GetValue(INTEGRATION_MAPPING_TOOL, INTEGRATION_MAPPING_SERVICES, INTEGRATION_MAPPING_SERVICES_URL);
            }
        }

        public string IntegrationMappingToolInfoUrl
        {
            get
            {
                return _oTcConfig.GetValue(INTEGRATION_MAPPING_TOOL_INFO, INTEGRATION_MAPPING_TOOL_INFO, INTEGRATION_MAPPING_TOOL_INFO_URL);
            }
        }

        public int RequestTimeout
        {
            get
            {
                // -1 marks a missing entry. Any value not above zero, stored or missing, is
                // replaced by REQUEST_TIMEOUT_DFT (420000 ms) and written back, so a stored 0
                // becomes 420000 on the first read.
                int miliSeconds = _oTcConfig.GetValue(TIMEOUT, REQUEST_TIMEOUT_STR, -1);

                if (miliSeconds <= 0)
                {
                    miliSeconds = REQUEST_TIMEOUT_DFT;
                    _oTcConfig.SetValue(TIMEOUT, REQUEST_TIMEOUT_STR, miliSeconds);
                }

                return miliSeconds;
            }
        }

        public string RemoteAssistanceURL
        {
            get
            {
                return _oTcConfig.GetValue(REMOTE_ASSISTANCE, REMOTE_ASSISTANCE, REMOTE_ASSISTANCE_URL);
            }
        }

        public int WindowSizeWidth
        {
            get
            {
                // The defaults of 652 by 446 apply until a size has been saved.
                return _oTcConfig.GetValue(WINDOW_SIZE, WINDOW_SIZE_WIDTH, WINDOW_SIZE_WIDTH_DEFAULT);
            }
            set
            {
                _oTcConfig.SetValue(WINDOW_SIZE, WINDOW_SIZE_WIDTH, value);
            }
        }

        public int WindowSizeHeight
        {
            get
            {
                return _oTcConfig.GetValue(WINDOW_SIZE, WINDOW_SIZE_HEIGHT, WINDOW_SIZE_HEIGHT_DEFAULT);
            }
            set
            {
                _oTcConfig.SetValue(WINDOW_SIZE, WINDOW_SIZE_HEIGHT, value);
            }
        }
    }
}
