/*
 * Fills a single-select list from the batch document when the form is built and returns the pick
 * through BatchNo. FillBatches keeps only records with the shipping sub-type and stores each
 * stripped number in its row's Tag. Selecting a row enables OK, and OK or a double-click copies
 * that Tag to BatchNo and closes with DialogResult.OK.
 */
namespace Obdalia.Int.Platform.BSPMas90200.Dialogs {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Lists the S/O shipping batches on file (SY_BatchManager_BUS, batch type "01", sub-type
    /// "S") to pick one; read BatchNo, the number without the "S/O01" prefix, after OK.
    /// </summary>
    public partial class tcAutoPackBatchSelection : Form {
        private const string BATCH_PREFIX = "S/O01";
        private const string BATCH_SUBTYPE_SHIPPING = "S";

        private tcSY_Session _oSY_Session;
        private tcMasDocument _oSO_BatchManager;

        public tcAutoPackBatchSelection(tcSY_Session SY_Session) {
            InitializeComponent();

            _oSY_Session = SY_Session;
            _oSO_BatchManager = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrderBatch);
            // Starts empty so a caller reading BatchNo after Cancel gets an empty string, not
            // null.
            BatchNo = string.Empty;

            // Runs after InitializeComponent because the fill writes into lvBatches, which that
            // call creates.
            FillBatches();
        }

        /// <summary>
        /// The chosen batch number.
        /// </summary>
        public string BatchNo { get; private set; }

        private void FillBatches() {
            string sBatchNo, sBatchSubType, sPrivateBatch, sComment;
            lvBatches.BeginUpdate();
            lvBatches.Items.Clear();
            // The same browse the order range form uses: the S/O batches of type 01.
            _oSO_BatchManager.SetBrowseFilter(BATCH_PREFIX);
            _oSO_BatchManager.MoveFirst();
            while (!_oSO_BatchManager.EOF()) {
                _oSO_BatchManager.GetValue("BatchSubType", out sBatchSubType);
                // Only shipping batches can take shipments.
                if (sBatchSubType == BATCH_SUBTYPE_SHIPPING) {
                    _oSO_BatchManager.GetValue("BatchNo", out sBatchNo);
                    // Strips the prefix, so a stored value such as S/O0100012 becomes 00012; a
                    // value without the prefix, or null, is kept as read.
                    if (sBatchNo != null && sBatchNo.StartsWith(BATCH_PREFIX))
                        sBatchNo = sBatchNo.Substring(BATCH_PREFIX.Length);
                    _oSO_BatchManager.GetValue("PrivateBatch", out sPrivateBatch);
                    _oSO_BatchManager.GetValue("Comment", out sComment);

                    ListViewItem oItem = new ListViewItem(sBatchNo);
                    oItem.SubItems.Add(sPrivateBatch);
                    oItem.SubItems.Add(sComment);
                    oItem.Tag = sBatchNo;
                    lvBatches.Items.Add(oItem);
                }
                // Sits outside the sub-type check so that skipped records still advance the
                // cursor; moved inside, the loop would stay on the same record.
                _oSO_BatchManager.MoveNext();
            }
            lvBatches.EndUpdate();
        }

        private void lvBatches_SelectedIndexChanged(object sender, EventArgs e) {
            btnOK.Enabled = lvBatches.SelectedItems.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // The list's double-click is wired to this handler as well, so this guard covers a
            // call with no row selected.
            if (lvBatches.SelectedItems.Count == 0)
                return;
            BatchNo = (string)lvBatches.SelectedItems[0].Tag;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
