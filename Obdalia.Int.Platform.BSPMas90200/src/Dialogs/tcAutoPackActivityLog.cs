/*
 * Lists log entries one per row in a details-view list that is cleared and rebuilt whenever Log is
 * assigned, and shows the entry count in the title.
 */
namespace Obdalia.Int.Platform.BSPMas90200.Dialogs {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the log of an AutoPack run (TcAutoPack.AutopackLog), one row per entry.
    /// </summary>
    public partial class tcAutoPackActivityLog : Form {
        /// <summary>
        /// The constructor never calls FillLog, so the list stays empty until Log is assigned.
        /// </summary>
        private List<tcMasLogEntry> _lLog = new List<tcMasLogEntry>();

        public tcAutoPackActivityLog() {
            InitializeComponent();
        }

        /// <summary>
        /// The entries shown; setting it refills the list.
        /// </summary>
        public List<tcMasLogEntry> Log {
            get { return _lLog; }
            set {
                // Null becomes an empty list, so FillLog never iterates null and the title reads 0
                // entries.
                _lLog = value ?? new List<tcMasLogEntry>();
                FillLog();
            }
        }

        private void FillLog() {
            // Suppresses redrawing while rows are cleared and re-added.
            lvLog.BeginUpdate();
            lvLog.Items.Clear();
            foreach (tcMasLogEntry oEntry in _lLog) {
                // Subitems must follow the column order; LoggingKey fills Time, InvoiceNo fills
                // Shipment.
                ListViewItem oItem = new ListViewItem(oEntry.LoggingKey);
                oItem.SubItems.Add(oEntry.Status);
                oItem.SubItems.Add(oEntry.SalesOrderNo);
                oItem.SubItems.Add(oEntry.InvoiceNo);
                oItem.SubItems.Add(oEntry.Message);
                lvLog.Items.Add(oItem);
            }
            lvLog.EndUpdate();
            this.Text = string.Format("AutoPack Activity Log ({0} entries)", _lLog.Count);
        }

        private void btnClose_Click(object sender, EventArgs e) {
            // A ShowDialog caller then receives OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
