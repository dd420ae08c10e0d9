namespace Obdalia.Int.Platform.BSPMas90200 {
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// The AutoPack template of one company: the defaults an AutoPack run takes when its caller
    /// gives none (shipper, shipping batch and what to do with shipments that are already
    /// packed). Kept under the program's registry key,
    /// HKEY_CURRENT_USER\Software\AllaDex\Mas90200\AutoPackTemplate\&lt;company&gt;; edited by
    /// tcAutoPackTemplateEditor and read by TcAutoPack.
    /// </summary>
    public class tcAutoPackTemplate {
        private const string REG_TEMPLATE_KEY = MasFunctions.REG_TC_MAS_SETTINGS + @"\AutoPackTemplate";
        private const string REG_VALUE_SHIPPER_ID = "ShipperID";
        private const string REG_VALUE_BATCH_NO = "BatchNo";
        private const string REG_VALUE_REPACK_MODE = "RepackMode";

        public tcAutoPackTemplate() {
            ShipperID = string.Empty;
            BatchNo = string.Empty;
            // The same default as the order range form's: repack existing shipments.
            RepackMode = TcAutoPackRepackOption.Always;
        }

        public string ShipperID { get; set; }

        public string BatchNo { get; set; }

        public TcAutoPackRepackOption RepackMode { get; set; }

        /// <summary>
        /// The saved template of the company; the defaults when none was saved.
        /// </summary>
        public static tcAutoPackTemplate Load(string sCompanyCode) {
            tcAutoPackTemplate oTemplate = new tcAutoPackTemplate();
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(KeyName(sCompanyCode))) {
                if (oKey != null) {
                    oTemplate.ShipperID = Convert.ToString(oKey.GetValue(REG_VALUE_SHIPPER_ID)) ?? string.Empty;
                    oTemplate.BatchNo = Convert.ToString(oKey.GetValue(REG_VALUE_BATCH_NO)) ?? string.Empty;
                    TcAutoPackRepackOption eMode;
                    if (Enum.TryParse(Convert.ToString(oKey.GetValue(REG_VALUE_REPACK_MODE)), out eMode))
                        oTemplate.RepackMode = eMode;
                }
            }
            return oTemplate;
        }

        public void Save(string sCompanyCode) {
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(KeyName(sCompanyCode))) {
                oKey.SetValue(REG_VALUE_SHIPPER_ID, ShipperID ?? string.Empty);
                oKey.SetValue(REG_VALUE_BATCH_NO, BatchNo ?? string.Empty);
                oKey.SetValue(REG_VALUE_REPACK_MODE, RepackMode.ToString());
            }
        }

        private static string KeyName(string sCompanyCode) {
            return REG_TEMPLATE_KEY + @"\" + (sCompanyCode ?? string.Empty).ToUpperInvariant();
        }
    }
}
