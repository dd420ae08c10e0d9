/*
 * Lists sales orders in a single-select list when the form is built and returns the chosen order
 * number through SalesOrderNo. FillSalesOrders walks the sales order document from MoveFirst until
 * EOF and adds one row per record. Each row shows the date reformatted by FormatMasDate, the
 * customer as division-number, and the raw status. Only the order number goes into the Tag.
 * Selecting a row enables OK, and OK or a double-click copies that Tag to SalesOrderNo and closes
 * with DialogResult.OK.
 */
namespace Obdalia.Int.Platform.BSPMas90200.Dialogs {
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Lists the sales orders on file (SO_SalesOrder_bus) to pick one; read SalesOrderNo after OK.
    /// </summary>
    public partial class tcAutoPackSalesOrderSelection : Form {
        private tcSY_Session _oSY_Session;
        private tcMasDocument _oSO_SalesOrder;

        public tcAutoPackSalesOrderSelection(tcSY_Session SY_Session) {
            InitializeComponent();

            _oSY_Session = SY_Session;
            _oSO_SalesOrder = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrder);
            // Starts empty so reading SalesOrderNo after Cancel gives an empty string.
            SalesOrderNo = string.Empty;

            FillSalesOrders();
        }

        /// <summary>
        /// The chosen sales order number.
        /// </summary>
        public string SalesOrderNo { get; private set; }

        private void FillSalesOrders() {
            string sSalesOrderNo, sOrderDate, sDivisionNo, sCustomerNo, sBillToName, sOrderStatus;
            lvSalesOrders.BeginUpdate();
            lvSalesOrders.Items.Clear();
            _oSO_SalesOrder.MoveFirst();
            while (!_oSO_SalesOrder.EOF()) {
                _oSO_SalesOrder.GetValue("SalesOrderNo", out sSalesOrderNo);
                _oSO_SalesOrder.GetValue("OrderDate", out sOrderDate);
                _oSO_SalesOrder.GetValue("ARDivisionNo", out sDivisionNo);
                _oSO_SalesOrder.GetValue("CustomerNo", out sCustomerNo);
                _oSO_SalesOrder.GetValue("BillToName", out sBillToName);
                _oSO_SalesOrder.GetValue("OrderStatus", out sOrderStatus);

                ListViewItem oItem = new ListViewItem(sSalesOrderNo);
                oItem.SubItems.Add(FormatMasDate(sOrderDate));
                // For display only; the Tag carries the order number, so this combined customer
                // text never reaches the caller.
                oItem.SubItems.Add(sDivisionNo + "-" + sCustomerNo);
                oItem.SubItems.Add(sBillToName);
                oItem.SubItems.Add(sOrderStatus);
                oItem.Tag = sSalesOrderNo;
                lvSalesOrders.Items.Add(oItem);

                _oSO_SalesOrder.MoveNext();
            }
            lvSalesOrders.EndUpdate();
        }

        /// <summary>
        /// MAS dates come as yyyyMMdd; shown in the short date format of the current culture.
        /// </summary>
        private static string FormatMasDate(string sMasDate) {
            DateTime dtDate;
            // Exact parse with the invariant culture, so only eight digits in year, month, day
            // order succeed whatever the user's locale. Null, empty or other text fails and is
            // shown unchanged.
            if (DateTime.TryParseExact(sMasDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtDate))
                return dtDate.ToShortDateString();
            return sMasDate;
        }

        private void lvSalesOrders_SelectedIndexChanged(object sender, EventArgs e) {
            btnOK.Enabled = lvSalesOrders.SelectedItems.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // Double-clicking the list also calls this handler, so the guard covers a call with no
            // row selected.
            if (lvSalesOrders.SelectedItems.Count == 0)
                return;
            SalesOrderNo = (string)lvSalesOrders.SelectedItems[0].Tag;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
