/*
 * Collects a batch, shipper, optional customer, order range and optional ship date, then autopacks
 * each matching sales order in turn. The constructors attach or create a session, and
 * InitializeData opens the record documents that every handler shares. The Load handler turns on
 * batch handling only when the shipment document is batch-enabled. btnAccept_Click validates input
 * through ValidateBatchNo and ValidateCustomerNo, walks the sales-order records to build a list of
 * order numbers, and hands each one to TcAutoPack while a status panel shows progress. The
 * bCancelAutoPack flag, set by the Stop button during Application.DoEvents pumping, ends the run
 * after the current order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obdalia.Int.Platform.BSPMas90200.Dialogs;

namespace Obdalia.Int.Platform.BSPMas90200
   {
   /// <summary>
   /// Automation component to perform autopacking for a range of sales orders
   /// </summary>
   public partial class tcAutoPackOrderRange : Form
      {
        // constant definitions
        private const string MSG_INVALID_SALES_ORDER = "Sales Order {0} is not on file.";
        private const string MSG_INVALID_SHIPPER_ID = "Shipper ID {0} is not on file.";
        private const string MSG_INVALID_CUSTOMER_NO = "Customer {0} is not on file.";
        private const string MSG_INVALID_BATCH_NO = "Batch {0} is not on file.";
        private const string MSG_INVALID_SHIPPING_BATCH_NO = "Batch {0} is not a valid Shipping Batch No.";
        /// <summary>
        /// Shown only when a ship date was entered and no scanned order carried that date.
        /// </summary>
        private const string MSG_INVALID_SHIP_DATE = "No Sales Order for Ship Date {0} is on file";

        private tcSY_Session _oSY_Session;
        /// <summary>
        /// Record cursors shared by all handlers. Each Find, Move or filter call changes the
        /// position that later calls read, which is why btnAccept_Click calls Clear after it reads
        /// a range end. _oSO_BatchManager stays null unless the Load handler finds batches enabled.
        /// </summary>
        private tcMasDocument _oSO_SalesOrder, _oSO_Shipment, _oSO_Shipper, _oAR_Customer, _oSO_BatchManager;
        private tcAutoPackList orders = new tcAutoPackList();
        private tcBatchSelections batches = new tcBatchSelections();
        /// <summary>
        /// Written by btnCancelAutoPack_Click and read by the btnAccept_Click loop; it is reset at
        /// the start of every Accept.
        /// </summary>
        private bool bCancelAutoPack;

        private const string APP_NAME = "Sage ERP MAS 90/200";
        /// <summary>
        /// {0} takes the session's company code and {1:d} takes today's date in short date format.
        /// </summary>
        private const string APP_TITLE = "Shipment Automation ({0}) {1:d}";

        /// <summary>
        /// Constructs a tcAutoPackOrderRange object using an active tcSY_Session
        /// </summary>
        /// <param name="SY_Session">An active tcSY_Session obtained via a successful Login()</param>
        public tcAutoPackOrderRange(tcSY_Session SY_Session)
            : base()
            {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _oSY_Session = SY_Session;

            // Must run after InitializeComponent and after the session is assigned, because it
            // builds documents from _oSY_Session and sets properties on controls.
            InitializeData();
            }

      /// <summary>
      /// Constructs a tcAutoPackOrderRange object and logs in Sage ERP MAS 90/200
      /// </summary>
      /// <param name="sMasPath">Path to the Sage ERP MAS 90/200 application</param>
      /// <param name="sMasUserLogon">Sage ERP MAS 90/200 login name</param>
      /// <param name="sMasPassword">Sage ERP MAS 90/200 login password</param>
      /// <param name="sMasCompanyCode">Sage ERP MAS 90/200 company code</param>
      public tcAutoPackOrderRange(string sMasPath, string sMasUserLogon, string sMasPassword, string sMasCompanyCode, string sSqlServer = "", string sSqlServerUser = "", string sSqlServerPassword = "")
      {
          InitializeComponent();

          _oSY_Session = new tcSY_Session(sMasPath);
          // Logs in first, so that DatabaseType is known when the connection kind is chosen below.
          MasFunctions.Login(_oSY_Session, sMasUserLogon, sMasPassword, sMasCompanyCode);

          if (_oSY_Session.DatabaseType == Mas90200DatabaseType.ProvideX)
          {
              _oSY_Session.SetupProvideXConnection(sMasUserLogon, sMasPassword, sMasCompanyCode);
          }
          else
          {
              // The optional SQL Server arguments default to empty strings and are used only on
              // this branch.
              _oSY_Session.SetupSqlServerConnection(sSqlServer, sSqlServerUser, sSqlServerPassword, sMasCompanyCode);
          }
          
          InitializeData();
      }

      private void InitializeData()
         {
            // Session is active and we are logged in
         _oSO_SalesOrder = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrder);
         _oSO_Shipper = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Shipper);
         _oAR_Customer = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Customer);
         _oSO_Shipment = new tcMasDocument(_oSY_Session, Mas90200DocumentType.Invoice);

         this.Text = string.Format(APP_TITLE, _oSY_Session.CompanyCode, System.DateTime.Now.Date);
         pnlStatus.Visible = false;
         // Called with null arguments only to apply the initial enabled state. With the
         // first-order box empty, the last-order box and its lookup button start disabled.
         txtFirstOrder_TextChanged(null, null);
         }

      private void tcAutoPackOrderRange_Load(object sender, EventArgs e)
         {
         // Batch entry is shown only when the shipment document reports batches enabled, and only
         // then is the batch manager created.
         pnlBatch.Visible = _oSO_Shipment.IsBatchEnabled;
         if (_oSO_Shipment.IsBatchEnabled)
            {
            _oSO_BatchManager = new tcMasDocument(_oSY_Session, Mas90200DocumentType.SalesOrderBatch);
            _oSO_BatchManager.MoveFirst();
            // Filters the batch browse to keys that begin with "S/O01". The MoveFirst that follows
            // positions the cursor on the first filtered record for the navigation buttons.
            _oSO_BatchManager.SetBrowseFilter("S/O01");
            _oSO_BatchManager.MoveFirst();
            }
         else
            {
            // Shrinks the fixed form height by the hidden batch panel. For example, 262 minus 42
            // gives 220 for both the minimum and maximum height.
            this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height - pnlBatch.Size.Height);
            this.MaximumSize = new Size(this.MaximumSize.Width, this.MaximumSize.Height - pnlBatch.Size.Height);
            }
         }

      /// <summary>
      /// Validates in a fixed order: batch, shipper, customer, then range ends. It builds the order
      /// list before any packing starts, so an early return leaves nothing packed.
      /// </summary>
      private void btnAccept_Click(object sender, EventArgs e)
         {
         string sSalesOrderNo_local, sSalesOrderNoFirst_local, sSalesOrderNoLast_local, sCustomerNo_local, sCancelOrderFlag, sShipExpire;
         int iCountAttempted = 0;
         int iCountSuccess = 0;
         int iCountFailed = 0;
         int iCountRequiresDist = 0;
         List<string> lSalesOrderNoList = new List<string>();
         bool checkShipExpire;
         TcAutoPack oAutoPack;

         // Clears any stop request left from a previous run.
         bCancelAutoPack = false;

         if (_oSO_Shipment.IsBatchEnabled)
            {
            if (string.IsNullOrEmpty(txtBatchNo.Text))
               {
               MessageBox.Show("A Batch Number is required", APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               txtBatchNo.Focus();
               return;
               }

            // Passing true also checks that the batch exists and is a shipping batch. This is
            // reached only when batches are enabled, so _oSO_BatchManager is set.
            if (!ValidateBatchNo(true))
               {
               txtBatchNo.Focus();
               return;
               }
            }

         if (!_oSO_Shipper.Find(txtShipperID.Text))
            {
            MessageBox.Show(string.Format(MSG_INVALID_SHIPPER_ID, txtShipperID.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            txtShipperID.Focus();
            return;
            }

         // Besides checking the customer, this rewrites txtCustomerNo into the "DD-CCCCCCC" form
         // that the customer key built further down relies on.
         if (!ValidateCustomerNo())
            {
            txtCustomerNo.Focus();
            return;
            }

         // When only one end of the range is given, it is copied to the other end, so a single
         // order number packs just that order.
         if (string.IsNullOrEmpty(txtFirstOrder.Text) && !string.IsNullOrEmpty(txtLastOrder.Text))
            {
            txtFirstOrder.Text = txtLastOrder.Text;
            }
         if (string.IsNullOrEmpty(txtLastOrder.Text) && !string.IsNullOrEmpty(txtFirstOrder.Text))
            {
            txtLastOrder.Text = txtFirstOrder.Text;
            }

         if (!string.IsNullOrEmpty(txtFirstOrder.Text))
            {
            if (!_oSO_SalesOrder.Find(txtFirstOrder.Text))
               {
               MessageBox.Show(string.Format(MSG_INVALID_SALES_ORDER, txtFirstOrder.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               txtFirstOrder.Focus();
               return;
               }
            }
         else
            {
            // Reached only when both range boxes were empty. The first record's SalesOrderNo
            // becomes the lower bound, and Clear drops the loaded record.
            _oSO_SalesOrder.MoveFirst();
            _oSO_SalesOrder.GetValue("SalesOrderNo", out sSalesOrderNoFirst_local);
            _oSO_SalesOrder.Clear();
            txtFirstOrder.Text = sSalesOrderNoFirst_local;
            }

         if (!string.IsNullOrEmpty(txtLastOrder.Text))
            {
            if (!_oSO_SalesOrder.Find(txtLastOrder.Text))
               {
               MessageBox.Show(string.Format(MSG_INVALID_SALES_ORDER, txtLastOrder.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               txtLastOrder.Focus();
               return;
               }
            }
         else
            {
            _oSO_SalesOrder.MoveLast();
            _oSO_SalesOrder.GetValue("SalesOrderNo", out sSalesOrderNoLast_local);
            _oSO_SalesOrder.Clear();
            txtLastOrder.Text = sSalesOrderNoLast_local;
            }

         oAutoPack = new TcAutoPack(_oSY_Session);
         oAutoPack.BatchMode = true;
         oAutoPack.BatchNo = txtBatchNo.Text;
         oAutoPack.ShipperID = txtShipperID.Text;
         if (rbRepackAll.Checked)
            oAutoPack.RepackMode = TcAutoPackRepackOption.Always;
         else if (rbRepackNone.Checked)
            oAutoPack.RepackMode = TcAutoPackRepackOption.Never;
         else if (rbRepackPromptFirst.Checked)
            oAutoPack.RepackMode = TcAutoPackRepackOption.PromptOnce;
         else if (rbRepackPromptAll.Checked)
            oAutoPack.RepackMode = TcAutoPackRepackOption.PromptEach;

         // sort the order range
         if (string.Compare(txtFirstOrder.Text, txtLastOrder.Text) > 0)
         {
             // Swaps reversed bounds. For example, a first of "0000200" and a last of "0000100"
             // become a lower bound of "0000100" and an upper bound of "0000200".
             sSalesOrderNoFirst_local = txtLastOrder.Text;
             sSalesOrderNoLast_local = txtFirstOrder.Text;
         }
         else
         {
             sSalesOrderNoFirst_local = txtFirstOrder.Text;
             sSalesOrderNoLast_local = txtLastOrder.Text;
         }
         
         // find the first sales order
         if (string.IsNullOrEmpty(txtCustomerNo.Text))
            {
            // Without a customer, the scan follows the primary index from the first order. If that
            // order is not found, the scan starts at the top.
            _oSO_SalesOrder.SetBrowseIndex("KPRIMARY");
            if (!_oSO_SalesOrder.Find(sSalesOrderNoFirst_local))
               {
               _oSO_SalesOrder.MoveFirst();
               }
            }
         else
            {
            _oSO_SalesOrder.SetBrowseIndex("KCUSTOMER");
            // Assumes the formatted "DD-CCCCCCC" text. For "01-ABC" the key is "01" followed by
            // "ABC" padded with spaces to 7 characters, and the browse filter limits the scan to
            // that customer's orders.
            string sCustomerKey = txtCustomerNo.Text.Substring(0, 2) + txtCustomerNo.Text.Substring(3).PadRight(7);
            _oSO_SalesOrder.SetBrowseFilter(sCustomerKey);
            // Appends the lower order number to the customer key so the cursor starts at that
            // customer's first order in range.
            if (!_oSO_SalesOrder.Find(sCustomerKey + sSalesOrderNoFirst_local))
               {
               _oSO_SalesOrder.MoveFirst();
               }
            }
         if (!string.IsNullOrEmpty(txtShipDate.Text))
         {
             DateTime shipExpire;
             if (!DateTime.TryParse(txtShipDate.Text, out shipExpire))
             {
                 MessageBox.Show(string.Format("Ship Date {0} is not a valid date.", txtShipDate.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                 txtShipDate.Focus();
                 return;
             }
             // Stored as an eight-digit year, month, day string so it can be compared as text with
             // each order's ShipExpireDate value.
             sShipExpire = shipExpire.ToString("yyyyMMdd");
             checkShipExpire = true;
         }
         else
         {
             sShipExpire = string.Empty;
             checkShipExpire = false;
         }
         // An empty SalesOrderNo here means the cursor has no current record, so the scan is
         // skipped and the list stays empty.
         _oSO_SalesOrder.GetValue("SalesOrderNo", out sSalesOrderNo_local);
         if (!string.IsNullOrEmpty(sSalesOrderNo_local))
         {
            do
            {
                _oSO_SalesOrder.GetValue("OrderStatus", out sCancelOrderFlag);
                // Orders whose OrderStatus is "C" or "H" are never added. They also cannot end the
                // scan, because the range check below is skipped for them.
                if (((sCancelOrderFlag != "C") && (sCancelOrderFlag != "H")))
                {
                    bool bShipDateMatches = true;
                    if (!string.IsNullOrEmpty(sShipExpire))
                    {
                        // The order's ShipExpireDate is read into sCustomerNo_local and compared
                        // with the formatted entry date.
                        _oSO_SalesOrder.GetValue("ShipExpireDate", out sCustomerNo_local);
                        if (sShipExpire == sCustomerNo_local)
                        {
                            // Any order with a matching date clears this flag, even one outside
                            // the range. The ship-date error then fires only when no scanned order
                            // had that date.
                            checkShipExpire = false;
                        }
                        else
                        {
                            bShipDateMatches = false;
                        }
                    }
                    if (bShipDateMatches && (string.IsNullOrEmpty(sSalesOrderNoFirst_local) || (string.Compare(sSalesOrderNoFirst_local, sSalesOrderNo_local) <= 0)))
                    {
                        if (string.IsNullOrEmpty(sSalesOrderNoLast_local) || (string.Compare(sSalesOrderNo_local, sSalesOrderNoLast_local) <= 0))
                        {
                            lSalesOrderNoList.Add(sSalesOrderNo_local);
                        }
                        else
                        {
                            // Ends the scan at the first accepted order above the upper bound.
                            // This relies on the index returning orders in ascending number within
                            // the scan.
                            break;
                        }
                    }
                }
                // The EOF check straight after MoveNext stops the loop before it reads a value
                // from past the last record.
                _oSO_SalesOrder.MoveNext();
                if (_oSO_SalesOrder.EOF())
                    break;

                _oSO_SalesOrder.GetValue("SalesOrderNo", out sSalesOrderNo_local);
            }
            while (!_oSO_SalesOrder.EOF());
         }

         // test the Ship Date
         if ((lSalesOrderNoList.Count == 0) && checkShipExpire)
             {
               MessageBox.Show(string.Format(MSG_INVALID_SHIP_DATE, txtShipDate.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               return;
             }

         _oSO_SalesOrder.Clear();
         try
            {
            label3.Text = "";
            // Centers the status panel in the client area and brings it in front of the docked
            // panels.
            pnlStatus.Top = (ClientSize.Height - pnlStatus.Height) / 2;
            pnlStatus.Left = (ClientSize.Width - pnlStatus.Width) / 2;
            pnlStatus.Visible = true;
            pnlStatus.BringToFront();

            progressBar1.Minimum = 0;
            // Maximum equals the order count. With zero orders the bar range is 0 to 0 and the
            // loop does not run.
            progressBar1.Maximum = lSalesOrderNoList.Count();
            progressBar1.Value = 0;

            // Disabling both input panels while Application.DoEvents runs keeps Accept and the
            // fields from being used mid-run. The Stop button is on pnlStatus, so it stays usable.
            pnlBatch.Enabled = false;
            pnlOrder.Enabled = false;

            foreach (string sSalesOrderNo in lSalesOrderNoList)
               {
               label3.Text = string.Format("Processing Sales Order {0}...", sSalesOrderNo);
               progressBar1.Refresh();
               // Pumps messages so the label repaints and a Stop click can set bCancelAutoPack
               // while orders are packed.
               Application.DoEvents();

               // The null argument and chkShipAll.Checked are passed unchanged for every order.
               // Any result value not listed here is counted as neither success nor failure.
               switch (oAutoPack.AutoPackBySalesOrderNo(sSalesOrderNo, null, chkShipAll.Checked))
                  {
                  case TcAutoPackResult.Success:
                     iCountSuccess++;
                     break;

                  case TcAutoPackResult.Error:
                  case TcAutoPackResult.Locked:
                     iCountFailed++;
                     break;
                  // Counted both as a success and as needing distribution, so the summary's packed
                  // total includes these orders.
                  case TcAutoPackResult.RequiresDistribution:
                     iCountRequiresDist++;
                     iCountSuccess++;
                     break;
                  }
               // The stop flag is checked only after an order finishes, so the order in progress
               // always completes. iCountAttempted is not increased for the order on which the run
               // stops.
               if (bCancelAutoPack)
                  break;
               iCountAttempted++;
               // Capping at Maximum avoids the ArgumentOutOfRangeException that ProgressBar raises
               // for a Value above Maximum. For example, with 3 orders, after the third the value
               // is capped at 3.
               progressBar1.Value = ((iCountAttempted + 1) > progressBar1.Maximum ? progressBar1.Maximum : iCountAttempted + 1);
               Application.DoEvents();
               progressBar1.Value = iCountAttempted;
               Application.DoEvents();
               }
            }
         finally
            {
            // Runs even when packing throws, so the form is never left with disabled panels and a
            // visible status box.
            pnlStatus.Visible = false;
            pnlBatch.Enabled = true;
            pnlOrder.Enabled = true;
            }

         // Zero here means no order was listed, or every result fell outside the counted cases.
         if ((iCountSuccess + iCountFailed) == 0)
            {
            MessageBox.Show("No orders could be found to pack.");
            return;
            }

         {
            MessageBoxIcon loIcon = MessageBoxIcon.Information;
            // Lines are separated with "\r". The icon escalates from Information to Warning when
            // distribution is needed, and to Error when any order failed; later checks override
            // earlier ones.
            string lsMsg = string.Format("Autopacking {0}.\r\r{1} orders have been packed.", bCancelAutoPack ? "has been aborted" : "is complete", iCountSuccess);
            if (iCountRequiresDist > 0)
            {
                lsMsg = string.Format("{0}\r{1} orders require distribution.", lsMsg, iCountRequiresDist);
                loIcon = MessageBoxIcon.Warning;
            }
            if (iCountFailed > 0)
            {
                lsMsg = string.Format("{0}\r{1} orders could not be packed.", lsMsg, iCountFailed);
                loIcon = MessageBoxIcon.Error;
            }
            lsMsg = string.Format("{0}\r\r{1}", lsMsg, "Do you want to view the activity log?");
            if (MessageBox.Show(lsMsg, "Autopacking", MessageBoxButtons.YesNo, loIcon) == DialogResult.Yes)
            {
                // Shows the log that the same TcAutoPack instance gathered across all orders in
                // this run.
                new tcAutoPackActivityLog() { Log = oAutoPack.AutopackLog }.ShowDialog();
            }
         }
         }

      private void btnCancel_Click(object sender, EventArgs e)
         {
         this.DialogResult = DialogResult.Cancel;
         this.Close();
         }

      /// <summary>
      /// The box is filled only on OK. Setting Text in code does not raise Validating, so the
      /// chosen value is checked again on Accept.
      /// </summary>
      private void btnSelectFirstOrder_Click(object sender, EventArgs e)
         {
         tcAutoPackSalesOrderSelection lOrderSelection = new tcAutoPackSalesOrderSelection(_oSY_Session);
         lOrderSelection.ShowDialog();
         if (lOrderSelection.DialogResult == DialogResult.OK)
            {
            txtFirstOrder.Text = lOrderSelection.SalesOrderNo;
            }
         }

      private void btnSelectLastOrder_Click(object sender, EventArgs e)
         {
         tcAutoPackSalesOrderSelection lOrderSelection = new tcAutoPackSalesOrderSelection(_oSY_Session);
         lOrderSelection.ShowDialog();
         if (lOrderSelection.DialogResult == DialogResult.OK)
            {
            txtLastOrder.Text = lOrderSelection.SalesOrderNo;
            }
         }

      private void btnSelectCustomerNo_Click(object sender, EventArgs e)
         {
         tcAutoPackCustomerSelection lOrderSelection = new tcAutoPackCustomerSelection(_oSY_Session);
         lOrderSelection.ShowDialog();
         if (lOrderSelection.DialogResult == DialogResult.OK)
            {
            // A picked customer is not reformatted into "DD-CCCCCCC" until ValidateCustomerNo
            // runs, either when the box loses focus or on Accept.
            txtCustomerNo.Text = lOrderSelection.CustomerNo;
            }
         }

      private void txtCustomerNo_Validating(object sender, CancelEventArgs e)
         {
         // Skips validation when focus is moving to a button, so a lookup or Cancel click is not
         // blocked by a bad entry. Accept validates the customer again anyway.
         if (this.ActiveControl is Button)
            return;

         if (!ValidateCustomerNo())
            e.Cancel = true;

         }

      /// <summary>
      /// Returns true for an empty box, meaning no customer filter. Otherwise it splits the text
      /// into division and customer parts, checks their lengths, normalizes the text in place and
      /// looks the customer up.
      /// </summary>
      private bool ValidateCustomerNo()
         {
         if (!string.IsNullOrEmpty(txtCustomerNo.Text))
            {
            string sDivNo = string.Empty;
            string sCustNo = string.Empty;

            // With a dash, everything before it is the division and everything after it is the
            // customer. For "1-42" that gives "1" and "42".
            int dashindex = txtCustomerNo.Text.IndexOf('-');
            if (dashindex >= 0)
               {
               try { sDivNo = txtCustomerNo.Text.Substring(0, dashindex); }
               catch { }

               try { sCustNo = txtCustomerNo.Text.Substring(dashindex + 1); }
               catch { }
               }
            else
               {
               // Without a dash, the first two characters are the division. For input "1",
               // Substring(2) throws and is caught, leaving the customer empty so the "required"
               // message is shown.
               sDivNo = txtCustomerNo.Text.Substring(0, Math.Min(2, txtCustomerNo.Text.Length));
               try { sCustNo = txtCustomerNo.Text.Substring(2); }
               catch { }
               }


            if (string.IsNullOrEmpty(sCustNo))
               {
               MessageBox.Show("The Customer Number is required.",
               APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               return false;
               }
            if (sCustNo.Length > 7)
               {
               MessageBox.Show("The Customer Number is greater than 7 character(s).",
               APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               return false;
               }
            if (sDivNo.Length > 2)
               {
               MessageBox.Show("The division number is greater than 2 character(s).",
               APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               return false;
               }

            // The division is always zero-padded to 2 characters. An all-numeric customer is
            // zero-padded to 7, so "1-42" becomes "01-0000042", while "01ABC" keeps "ABC" as
            // "01-ABC".
            sDivNo = sDivNo.PadLeft(2, '0');
            int iCustNo;
            if (int.TryParse(sCustNo, out iCustNo))
               {
               sCustNo = sCustNo.PadLeft(7, '0');
               }

            txtCustomerNo.Text = sDivNo + "-" + sCustNo;

            // The lookup key is the division and the customer joined with no dash, for example
            // "010000042".
            if (!_oAR_Customer.Find(sDivNo + sCustNo))
               {
               MessageBox.Show(string.Format(MSG_INVALID_CUSTOMER_NO, txtCustomerNo.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
               return false;
               }
            }

         return true;
         }

      private void btnSelectShipDate_Click(object sender, EventArgs e)
      {
          tcAutoPackShipDateSelection lShipDateSelection = new tcAutoPackShipDateSelection();
          lShipDateSelection.ShowDialog();
          if (lShipDateSelection.DialogResult == DialogResult.OK)
          {
              txtShipDate.Text = lShipDateSelection.ShipDate;
          }
      }

      private void btnFirst_Click(object sender, EventArgs e)
         {
         // The null check keeps these buttons inert when batches are disabled and the manager was
         // never created. Each move follows the "S/O01" browse filter set in the Load handler.
         if (_oSO_BatchManager != null)
            {
            _oSO_BatchManager.MoveFirst();
            string sBatchNo;
            _oSO_BatchManager.GetValue("BatchNo", out sBatchNo);
            txtBatchNo.Text = sBatchNo;
            }
         }

      private void btnPrior_Click(object sender, EventArgs e)
         {
         if (_oSO_BatchManager != null)
            {
            _oSO_BatchManager.MovePrevious();
            string sBatchNo;
            _oSO_BatchManager.GetValue("BatchNo", out sBatchNo);
            txtBatchNo.Text = sBatchNo;
            }
         }

      private void btnNext_Click(object sender, EventArgs e)
         {
         if (_oSO_BatchManager != null)
            {
            _oSO_BatchManager.MoveNext();
            string sBatchNo;
            _oSO_BatchManager.GetValue("BatchNo", out sBatchNo);
            txtBatchNo.Text = sBatchNo;
            }
         }

      private void btnLast_Click(object sender, EventArgs e)
         {
         if (_oSO_BatchManager != null)
            {
            _oSO_BatchManager.MoveLast();
            string sBatchNo;
            _oSO_BatchManager.GetValue("BatchNo", out sBatchNo);
            txtBatchNo.Text = sBatchNo;
            }
         }

      private void txtBatchNo_Validating(object sender, CancelEventArgs e)
         {
         // Passing false only trims and pads the number on focus loss. The existence and type
         // checks run on Accept.
         if (!ValidateBatchNo(false))
            e.Cancel = true;
         }

      /// <summary>
      /// Trims the text and zero-pads numeric input to 5 digits. When CheckForExisting is true, it
      /// also requires an "S/O01" batch record whose BatchSubType is "S". Empty text returns true,
      /// and Accept checks for it separately.
      /// </summary>
      private bool ValidateBatchNo(bool CheckForExisting)
         {
         bool bSuccess = true;

         txtBatchNo.Text = txtBatchNo.Text.Trim();

         if (!string.IsNullOrEmpty(txtBatchNo.Text))
            {
            int iBatchNo;
            if (int.TryParse(txtBatchNo.Text, out iBatchNo))
               {
               // For example, "42" becomes "00042". Non-numeric text is left as typed.
               txtBatchNo.Text = iBatchNo.ToString().PadLeft(5, '0');
               }
            // Only callers that pass true reach the batch manager, and Accept does that only when
            // batches are enabled.
            if (CheckForExisting)
               {
               // lookup the batch number
               if (!_oSO_BatchManager.Find("S/O01" + txtBatchNo.Text))
                  {
                  MessageBox.Show(string.Format(MSG_INVALID_BATCH_NO, txtBatchNo.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  bSuccess = false;
                  }
               else
                  {
                  string sBatchType;
                  _oSO_BatchManager.GetValue("BatchSubType", out sBatchType);
                  if (sBatchType != "S")
                     {
                     MessageBox.Show(string.Format(MSG_INVALID_SHIPPING_BATCH_NO, txtBatchNo.Text), APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                     bSuccess = false;
                     }
                  }
               }
            }
         return bSuccess;
         }

      private void btnSelectBatchNo_Click(object sender, EventArgs e)
         {
         tcAutoPackBatchSelection lBatchSelection = new tcAutoPackBatchSelection(_oSY_Session);
         lBatchSelection.ShowDialog();
         if (lBatchSelection.DialogResult == DialogResult.OK)
            {
            txtBatchNo.Text = lBatchSelection.BatchNo;
            }
         }

      private void btnNextBatchNo_Click(object sender, EventArgs e)
         {
         string sValueToUse;
         // When called with the batch box as sender, its current text is passed to AddBatch. From
         // the button, an empty string is passed.
         if (sender == txtBatchNo)
            {
            // enter processed with incrementing the most recent batch no
            sValueToUse = txtBatchNo.Text;
            }
         else
            {
            sValueToUse = "";
            }

         // The returned batch number is shown in the box and used to address the matching
         // batch-manager record below.
         string sNewBatchNo = _oSO_Shipment.AddBatch(sValueToUse, null, false);

         txtBatchNo.Text = sNewBatchNo;

         // Writes a comment onto the batch record keyed "S/O01" plus the new number. This relies
         // on _oSO_BatchManager existing, which holds only when the batch panel is shown.
         _oSO_BatchManager.SetKey("S/O01" + sNewBatchNo);
         _oSO_BatchManager.SetValue("Comment", "Shipment Automation autopack");
         _oSO_BatchManager.Write();
         }

      private void btnCancelAutoPack_Click(object sender, EventArgs e)
         {
         // Only sets the flag. The Accept loop sees it after the current order, while
         // Application.DoEvents is pumping messages.
         bCancelAutoPack = true;
         }

      private void txtFirstOrder_TextChanged(object sender, EventArgs e)
      {
         // The upper bound can be entered or looked up only once a lower bound exists. Clearing
         // the first order disables both again.
         txtLastOrder.Enabled = !string.IsNullOrEmpty(txtFirstOrder.Text);
         btnSelectLastOrder.Enabled = !string.IsNullOrEmpty(txtFirstOrder.Text);
      }

      private void pnlOrder_Paint(object sender, PaintEventArgs e)
      {

      }
      }
   }
