namespace Obdalia.Int.Platform.BSPMas90200.Dialogs {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// A calendar to pick a ship date; read ShipDate, the date in the current culture's short
    /// date format (which DateTime.Parse reads back), after OK.
    /// </summary>
    public partial class tcAutoPackShipDateSelection : Form {
        public tcAutoPackShipDateSelection() {
            InitializeComponent();
            calShipDate.SetDate(DateTime.Today);
            ShipDate = string.Empty;
        }

        /// <summary>
        /// The chosen date as text.
        /// </summary>
        public string ShipDate { get; private set; }

        private void btnOK_Click(object sender, EventArgs e) {
            ShipDate = calShipDate.SelectionStart.Date.ToShortDateString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void calShipDate_DateSelected(object sender, DateRangeEventArgs e) {
            btnOK_Click(sender, e);
        }
    }
}
