/*
 * Edits the MAS 90/200 connection settings in a form. The constructor fills the four boxes from
 * the registry through MasFunctions. Accept writes them under the MasFunctions settings key and
 * closes with OK, while Cancel closes with Cancel and writes nothing. Enter and Esc reach Accept
 * and Cancel through the form's AcceptButton and CancelButton.
 */
namespace Obdalia.Int.Platform.BSPMas90200 {
    using System;
    using System.Windows.Forms;
    using Microsoft.Win32;

    /// <summary>
    /// The settings screen: the MAS 90/200 server path and the SQL Server name, user and password,
    /// kept in HKEY_CURRENT_USER\Software\AllaDex\Mas90200 where MasFunctions reads them. It opens
    /// with the saved values.
    /// </summary>
    public partial class tcSettings : Form {
        public tcSettings() {
            InitializeComponent();
            LoadSettings();
        }

        private void LoadSettings() {
            string sSqlServer, sSqlUser, sSqlPassword;
            txtMasPath.Text = MasFunctions.GetMasServerPathFromRegistry(string.Empty);
            (sSqlServer, sSqlUser, sSqlPassword) = MasFunctions.GetSQLParamsFromRegistry();
            txtSqlServer.Text = sSqlServer;
            txtSqlUserName.Text = sSqlUser;
            txtSqlPassword.Text = sSqlPassword;
        }

        private void SaveSettings() {
            // CreateSubKey opens the key, or creates it when it is missing. Path, server and user
            // are trimmed, but the password is stored exactly as typed, so any spaces in it are
            // kept.
            using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(MasFunctions.REG_TC_MAS_SETTINGS)) {
                oKey.SetValue(MasFunctions.REG_VALUE_PATH, txtMasPath.Text.Trim());
                oKey.SetValue(MasFunctions.REG_VALUE_SQL_SERVER, txtSqlServer.Text.Trim());
                oKey.SetValue(MasFunctions.REG_VALUE_SQL_USER, txtSqlUserName.Text.Trim());
                oKey.SetValue(MasFunctions.REG_VALUE_SQL_PASSWORD, txtSqlPassword.Text);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            using (FolderBrowserDialog dlgBrowse = new FolderBrowserDialog()) {
                dlgBrowse.Description = "Sage ERP MAS 90/200 server folder";
                // Seeding the dialog with the current text opens it at that folder; cancelling the
                // dialog leaves the box unchanged.
                dlgBrowse.SelectedPath = txtMasPath.Text;
                if (dlgBrowse.ShowDialog() == DialogResult.OK) {
                    txtMasPath.Text = dlgBrowse.SelectedPath;
                }
            }
        }

        private void btnAccept_Click(object sender, EventArgs e) {
            // Saving comes before DialogResult is set, so a caller that sees OK finds the new
            // values already in the registry.
            SaveSettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
