/*
 * Reads the customer records into a single-select list when the form is built and returns the pick
 * through CustomerNo. FillCustomers walks the customer document from MoveFirst until EOF and
 * stores each row's combined key in its Tag. OK or a double-click copies the selected Tag to
 * CustomerNo and closes with DialogResult.OK.
 */
namespace Obdalia.Int.Platform.BSPMas90200.Dialogs {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Lists the customers on file (AR_Customer_BUS) to pick one; read CustomerNo, in the
    /// "division-customer" form (e.g. 01-0000123), after OK.
    /// </summary>
    public partial class tcAutoPackCustomerSelection : Form {
        private tcSY_Session _oSY_Session;
        private tcMasDocument _oAR_Customer;

        public tcAutoPackCustomerSelection(tcSY_Session SY_Session) {
            InitializeComponent();

            _oSY_Session = SY_Session;
            _oAR_Customer = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Customer);
            // Empty, not null, until OK sets it, so Cancel leaves an empty string.
            CustomerNo = string.Empty;

            FillCustomers();
        }

        /// <summary>
        /// The chosen customer as division, dash and customer number.
        /// </summary>
        public string CustomerNo { get; private set; }

        private void FillCustomers() {
            string sDivisionNo, sCustomerNo, sCustomerName;
            lvCustomers.BeginUpdate();
            lvCustomers.Items.Clear();
            _oAR_Customer.MoveFirst();
            while (!_oAR_Customer.EOF()) {
                _oAR_Customer.GetValue("ARDivisionNo", out sDivisionNo);
                _oAR_Customer.GetValue("CustomerNo", out sCustomerNo);
                _oAR_Customer.GetValue("CustomerName", out sCustomerName);

                // Joins division and number with a dash, so 02 and ABC give 02-ABC; a null part
                // joins as empty, giving -ABC.
                string sKey = sDivisionNo + "-" + sCustomerNo;
                ListViewItem oItem = new ListViewItem(sKey);
                oItem.SubItems.Add(sCustomerName);
                oItem.Tag = sKey;
                lvCustomers.Items.Add(oItem);

                _oAR_Customer.MoveNext();
            }
            lvCustomers.EndUpdate();
        }

        private void lvCustomers_SelectedIndexChanged(object sender, EventArgs e) {
            // Keeps OK disabled, as the designer starts it, until a row is selected.
            btnOK.Enabled = lvCustomers.SelectedItems.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            if (lvCustomers.SelectedItems.Count == 0)
                return;
            CustomerNo = (string)lvCustomers.SelectedItems[0].Tag;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
