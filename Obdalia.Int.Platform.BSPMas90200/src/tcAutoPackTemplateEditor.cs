/*
 * This dialog loads and saves one company's AutoPack template. The constructor logs in to the Sage
 * session, connects to ProvideX or SQL Server, opens the shipper, invoice and, when batches are in
 * use, batch documents, and copies the saved template into the controls. Accept checks the shipper
 * and batch against those documents, copies the controls back into the template, writes it to the
 * registry and closes with OK. Cancel closes without saving.
 */
namespace Obdalia.Int.Platform.BSPMas90200 {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Edits the company's AutoPack template (tcAutoPackTemplate): the shipper, the shipping batch
    /// and the handling of shipments that already have packages that an AutoPack run takes when
    /// its caller gives none.
    /// </summary>
    public partial class tcAutoPackTemplateEditor : Form {
        private const string MSG_INVALID_SHIPPER_ID = "Shipper ID {0} is not on file.";
        private const string MSG_INVALID_BATCH_NO = "Batch {0} is not on file.";
        private const string MSG_INVALID_SHIPPING_BATCH_NO = "Batch {0} is not a valid Shipping Batch No.";
        private const string APP_NAME = "Sage ERP MAS 90/200";
        private const string APP_TITLE = "AutoPack Template ({0}) {1:d}";

        private tcSY_Session _oSY_Session;
        /// <summary>
        /// _oSO_BatchManager stays null when invoices are not batch-enabled, and that null is later
        /// what makes batch validation pass and the saved batch empty.
        /// </summary>
        private tcMasDocument _oSO_Shipper, _oSO_Shipment, _oSO_BatchManager;
        private tcAutoPackTemplate _oTemplate;

        /// <summary>
        /// Logs in Sage ERP MAS 90/200 and opens the company's template.
        /// </summary>
        public tcAutoPackTemplateEditor(string sMasPath, string sMasUserLogon, string sMasPassword, string sMasCompanyCode, string sSqlServer = "", string sSqlServerUser = "", string sSqlServerPassword = "") {
            InitializeComponent();

            _oSY_Session = new tcSY_Session(sMasPath);
            MasFunctions.Login(_oSY_Session, sMasUserLogon, sMasPassword, sMasCompanyCode);
            // Only one connection is set up: the SQL Server arguments are used only for a
            // non-ProvideX company and default to empty strings.
            if (_oSY_Session.DatabaseType == Mas90200DatabaseType.ProvideX) {
                _oSY_Session.SetupProvideXConnection(sMasUserLogon, sMasPassword, sMasCompanyCode);
            }
            else {
                _oSY_Session.SetupSqlServerConnection(sSqlServer, sSqlServerUser, sSqlServerPassword, sMasCompanyCode);
            }

            _oSO_Shipper = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Shipper);
            _oSO_Shipment = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Invoice);
            // The batch is asked for only when shipments are entered in batches.
            pnlBatch.Visible = _oSO_Shipment.IsBatchEnabled;
            if (_oSO_Shipment.IsBatchEnabled) {
                _oSO_BatchManager = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrderBatch);
            }

            this.Text = string.Format(APP_TITLE, _oSY_Session.CompanyCode, DateTime.Now.Date);

            // The template is loaded after login because its registry key is built from the
            // session's company code.
            _oTemplate = tcAutoPackTemplate.Load(_oSY_Session.CompanyCode);
            txtShipperID.Text = _oTemplate.ShipperID;
            txtBatchNo.Text = _oTemplate.BatchNo;
            // Each radio button is set from the loaded mode. Accept maps the buttons back,
            // treating Always as the fallback when none of the others is checked.
            rbRepackAll.Checked = _oTemplate.RepackMode == TcAutoPackRepackOption.Always;
            rbRepackNone.Checked = _oTemplate.RepackMode == TcAutoPackRepackOption.Never;
            rbRepackPromptFirst.Checked = _oTemplate.RepackMode == TcAutoPackRepackOption.PromptOnce;
            rbRepackPromptAll.Checked = _oTemplate.RepackMode == TcAutoPackRepackOption.PromptEach;
        }

        private void btnAccept_Click(object sender, EventArgs e) {
            // The trimmed text is written back, so the saved value and any error message both use
            // it. A blank shipper is accepted without a lookup.
            txtShipperID.Text = txtShipperID.Text.Trim();
            if (!string.IsNullOrEmpty(txtShipperID.Text) && !_oSO_Shipper.Find(txtShipperID.Text)) {
                // When the lookup fails, the document's logs are cleared before the error is
                // shown, and focus returns to the field.
                _oSO_Shipper.ClearLogs();
                MessageBox.Show(string.Format(MSG_INVALID_SHIPPER_ID, txtShipperID.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtShipperID.Focus();
                return;
            }
            if (!ValidateBatchNo()) {
                txtBatchNo.Focus();
                return;
            }

            _oTemplate.ShipperID = txtShipperID.Text;
            // With batches off the saved batch is always empty, even if text was left in the
            // hidden box.
            _oTemplate.BatchNo = _oSO_BatchManager != null ? txtBatchNo.Text : string.Empty;
            if (rbRepackNone.Checked)
                _oTemplate.RepackMode = TcAutoPackRepackOption.Never;
            else if (rbRepackPromptFirst.Checked)
                _oTemplate.RepackMode = TcAutoPackRepackOption.PromptOnce;
            else if (rbRepackPromptAll.Checked)
                _oTemplate.RepackMode = TcAutoPackRepackOption.PromptEach;
            else
                _oTemplate.RepackMode = TcAutoPackRepackOption.Always;
            _oTemplate.Save(_oSY_Session.CompanyCode);

            // OK tells the caller of ShowDialog that the template was saved; Cancel leaves the
            // registry as it was.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// A blank batch is accepted; any other is padded like the order range form pads it and
        /// must be a shipping batch on file.
        /// </summary>
        private bool ValidateBatchNo() {
            txtBatchNo.Text = txtBatchNo.Text.Trim();
            // The check passes with no lookup when batches are not enabled or the box is blank.
            if (_oSO_BatchManager == null || string.IsNullOrEmpty(txtBatchNo.Text))
                return true;

            int iBatchNo;
            // Numeric input is padded to five digits, so "12" becomes "00012". Non-numeric text
            // such as "AB1" is left as typed.
            if (int.TryParse(txtBatchNo.Text, out iBatchNo)) {
                txtBatchNo.Text = iBatchNo.ToString().PadLeft(5, '0');
            }
            // The lookup key is the fixed prefix followed by the batch text, for example
            // "S/O0100012".
            if (!_oSO_BatchManager.Find("S/O01" + txtBatchNo.Text)) {
                _oSO_BatchManager.ClearLogs();
                MessageBox.Show(string.Format(MSG_INVALID_BATCH_NO, txtBatchNo.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            string sBatchType;
            // A batch that exists but whose BatchSubType is not "S" is still rejected. No logs are
            // cleared here, since the Find succeeded.
            _oSO_BatchManager.GetValue("BatchSubType", out sBatchType);
            if (sBatchType != "S") {
                MessageBox.Show(string.Format(MSG_INVALID_SHIPPING_BATCH_NO, txtBatchNo.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
