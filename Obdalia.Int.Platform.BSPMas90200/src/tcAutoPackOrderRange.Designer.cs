using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Obdalia.Int.Platform.BSPMas90200
   {
   partial class tcAutoPackOrderRange
      {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private IContainer components = null;
      private System.Windows.Forms.Panel pnlBatch;
      private System.Windows.Forms.Button btnSelectBatchNo;
      private System.Windows.Forms.TextBox txtBatchNo;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Panel pnlOrder;
      private System.Windows.Forms.TextBox txtShipperID;
      private System.Windows.Forms.Label lblShipperID;
      private System.Windows.Forms.Button btnCancel;
      private System.Windows.Forms.Button btnAccept;
      private System.Windows.Forms.Button btnNextBatchNo;
      private System.Windows.Forms.CheckBox chkShipAll;
      private System.Windows.Forms.Button btnSelectLastOrder;
      private System.Windows.Forms.TextBox txtLastOrder;
      private System.Windows.Forms.Button btnSelectFirstOrder;
      private System.Windows.Forms.TextBox txtFirstOrder;
      private System.Windows.Forms.Label lblOrderRange;
      private System.Windows.Forms.GroupBox grpExistingShipments;
      private System.Windows.Forms.RadioButton rbRepackPromptAll;
      private System.Windows.Forms.RadioButton rbRepackPromptFirst;
      private System.Windows.Forms.RadioButton rbRepackNone;
      private System.Windows.Forms.RadioButton rbRepackAll;
      private System.Windows.Forms.Button btnSelectCustomerNo;
      private System.Windows.Forms.TextBox txtCustomerNo;
      private System.Windows.Forms.Label lblCustomerNo;
      private System.Windows.Forms.Button btnLast;
      private System.Windows.Forms.Button btnNext;
      private System.Windows.Forms.Button btnPrior;
      private System.Windows.Forms.Button btnFirst;
      private System.Windows.Forms.ToolTip toolTip1;
      private System.Windows.Forms.Panel pnlStatus;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.ProgressBar progressBar1;
      private System.Windows.Forms.Button btnCancelAutoPack;
      private System.Windows.Forms.Label lblShipDate;
      private System.Windows.Forms.TextBox txtShipDate;
      private System.Windows.Forms.Button btnSelectShipDate;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
         {
         if (disposing && (components != null))
            {
            components.Dispose();
            }
         base.Dispose(disposing);
         }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tcAutoPackOrderRange));
            this.pnlBatch = new System.Windows.Forms.Panel();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrior = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnNextBatchNo = new System.Windows.Forms.Button();
            this.btnSelectBatchNo = new System.Windows.Forms.Button();
            this.txtBatchNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlOrder = new System.Windows.Forms.Panel();
            this.btnSelectShipDate = new System.Windows.Forms.Button();
            this.lblShipDate = new System.Windows.Forms.Label();
            this.txtShipDate = new System.Windows.Forms.TextBox();
            this.btnSelectCustomerNo = new System.Windows.Forms.Button();
            this.txtCustomerNo = new System.Windows.Forms.TextBox();
            this.lblCustomerNo = new System.Windows.Forms.Label();
            this.grpExistingShipments = new System.Windows.Forms.GroupBox();
            this.rbRepackPromptAll = new System.Windows.Forms.RadioButton();
            this.rbRepackPromptFirst = new System.Windows.Forms.RadioButton();
            this.rbRepackNone = new System.Windows.Forms.RadioButton();
            this.rbRepackAll = new System.Windows.Forms.RadioButton();
            this.chkShipAll = new System.Windows.Forms.CheckBox();
            this.btnSelectLastOrder = new System.Windows.Forms.Button();
            this.txtLastOrder = new System.Windows.Forms.TextBox();
            this.btnSelectFirstOrder = new System.Windows.Forms.Button();
            this.txtFirstOrder = new System.Windows.Forms.TextBox();
            this.lblOrderRange = new System.Windows.Forms.Label();
            this.txtShipperID = new System.Windows.Forms.TextBox();
            this.lblShipperID = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancelAutoPack = new System.Windows.Forms.Button();
            this.pnlBatch.SuspendLayout();
            this.pnlOrder.SuspendLayout();
            this.grpExistingShipments.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBatch
            // 
            this.pnlBatch.Controls.Add(this.btnLast);
            this.pnlBatch.Controls.Add(this.btnNext);
            this.pnlBatch.Controls.Add(this.btnPrior);
            this.pnlBatch.Controls.Add(this.btnFirst);
            this.pnlBatch.Controls.Add(this.btnNextBatchNo);
            this.pnlBatch.Controls.Add(this.btnSelectBatchNo);
            this.pnlBatch.Controls.Add(this.txtBatchNo);
            this.pnlBatch.Controls.Add(this.label1);
            this.pnlBatch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBatch.Location = new System.Drawing.Point(0, 0);
            this.pnlBatch.Name = "pnlBatch";
            this.pnlBatch.Size = new System.Drawing.Size(524, 42);
            this.pnlBatch.TabIndex = 2;
            // 
            // btnLast
            // 
            this.btnLast.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.last;
            this.btnLast.Location = new System.Drawing.Point(365, 15);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(24, 24);
            this.btnLast.TabIndex = 7;
            this.toolTip1.SetToolTip(this.btnLast, "Last");
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnNext
            // 
            this.btnNext.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.next;
            this.btnNext.Location = new System.Drawing.Point(335, 15);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(24, 24);
            this.btnNext.TabIndex = 6;
            this.toolTip1.SetToolTip(this.btnNext, "next");
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrior
            // 
            this.btnPrior.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.prior;
            this.btnPrior.Location = new System.Drawing.Point(305, 15);
            this.btnPrior.Name = "btnPrior";
            this.btnPrior.Size = new System.Drawing.Size(24, 24);
            this.btnPrior.TabIndex = 5;
            this.toolTip1.SetToolTip(this.btnPrior, "Prior");
            this.btnPrior.UseVisualStyleBackColor = true;
            this.btnPrior.Click += new System.EventHandler(this.btnPrior_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.first;
            this.btnFirst.Location = new System.Drawing.Point(275, 15);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(24, 24);
            this.btnFirst.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnFirst, "First");
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnNextBatchNo
            // 
            this.btnNextBatchNo.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.nextdoc;
            this.btnNextBatchNo.Location = new System.Drawing.Point(244, 15);
            this.btnNextBatchNo.Name = "btnNextBatchNo";
            this.btnNextBatchNo.Size = new System.Drawing.Size(24, 24);
            this.btnNextBatchNo.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnNextBatchNo, "Next Batch");
            this.btnNextBatchNo.UseVisualStyleBackColor = true;
            this.btnNextBatchNo.Click += new System.EventHandler(this.btnNextBatchNo_Click);
            // 
            // btnSelectBatchNo
            // 
            this.btnSelectBatchNo.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.search;
            this.btnSelectBatchNo.Location = new System.Drawing.Point(214, 15);
            this.btnSelectBatchNo.Name = "btnSelectBatchNo";
            this.btnSelectBatchNo.Size = new System.Drawing.Size(24, 24);
            this.btnSelectBatchNo.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnSelectBatchNo, "Lookup");
            this.btnSelectBatchNo.UseVisualStyleBackColor = true;
            this.btnSelectBatchNo.Click += new System.EventHandler(this.btnSelectBatchNo_Click);
            // 
            // txtBatchNo
            // 
            this.txtBatchNo.Location = new System.Drawing.Point(100, 19);
            this.txtBatchNo.MaxLength = 5;
            this.txtBatchNo.Name = "txtBatchNo";
            this.txtBatchNo.Size = new System.Drawing.Size(56, 20);
            this.txtBatchNo.TabIndex = 1;
            this.txtBatchNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtBatchNo_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Batch Number";
            // 
            // pnlOrder
            // 
            this.pnlOrder.Controls.Add(this.btnSelectShipDate);
            this.pnlOrder.Controls.Add(this.lblShipDate);
            this.pnlOrder.Controls.Add(this.txtShipDate);
            this.pnlOrder.Controls.Add(this.btnSelectCustomerNo);
            this.pnlOrder.Controls.Add(this.txtCustomerNo);
            this.pnlOrder.Controls.Add(this.lblCustomerNo);
            this.pnlOrder.Controls.Add(this.grpExistingShipments);
            this.pnlOrder.Controls.Add(this.chkShipAll);
            this.pnlOrder.Controls.Add(this.btnSelectLastOrder);
            this.pnlOrder.Controls.Add(this.txtLastOrder);
            this.pnlOrder.Controls.Add(this.btnSelectFirstOrder);
            this.pnlOrder.Controls.Add(this.txtFirstOrder);
            this.pnlOrder.Controls.Add(this.lblOrderRange);
            this.pnlOrder.Controls.Add(this.txtShipperID);
            this.pnlOrder.Controls.Add(this.lblShipperID);
            this.pnlOrder.Controls.Add(this.btnCancel);
            this.pnlOrder.Controls.Add(this.btnAccept);
            this.pnlOrder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOrder.Location = new System.Drawing.Point(0, 47);
            this.pnlOrder.MaximumSize = new System.Drawing.Size(524, 176);
            this.pnlOrder.MinimumSize = new System.Drawing.Size(524, 176);
            this.pnlOrder.Name = "pnlOrder";
            this.pnlOrder.Size = new System.Drawing.Size(524, 176);
            this.pnlOrder.TabIndex = 3;
            this.pnlOrder.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlOrder_Paint);
            // 
            // btnSelectShipDate
            // 
            this.btnSelectShipDate.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.calendar;
            this.btnSelectShipDate.Location = new System.Drawing.Point(244, 120);
            this.btnSelectShipDate.Name = "btnSelectShipDate";
            this.btnSelectShipDate.Size = new System.Drawing.Size(24, 24);
            this.btnSelectShipDate.TabIndex = 17;
            this.btnSelectShipDate.UseVisualStyleBackColor = true;
            this.btnSelectShipDate.Click += new System.EventHandler(this.btnSelectShipDate_Click);
            // 
            // lblShipDate
            // 
            this.lblShipDate.AutoSize = true;
            this.lblShipDate.Location = new System.Drawing.Point(37, 128);
            this.lblShipDate.Name = "lblShipDate";
            this.lblShipDate.Size = new System.Drawing.Size(54, 13);
            this.lblShipDate.TabIndex = 16;
            this.lblShipDate.Text = "Ship Date";
            // 
            // txtShipDate
            // 
            this.txtShipDate.Location = new System.Drawing.Point(100, 121);
            this.txtShipDate.Name = "txtShipDate";
            this.txtShipDate.Size = new System.Drawing.Size(138, 20);
            this.txtShipDate.TabIndex = 7;
            // 
            // btnSelectCustomerNo
            // 
            this.btnSelectCustomerNo.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.search;
            this.btnSelectCustomerNo.Location = new System.Drawing.Point(244, 40);
            this.btnSelectCustomerNo.Name = "btnSelectCustomerNo";
            this.btnSelectCustomerNo.Size = new System.Drawing.Size(24, 24);
            this.btnSelectCustomerNo.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnSelectCustomerNo, "Lookup");
            this.btnSelectCustomerNo.UseVisualStyleBackColor = true;
            this.btnSelectCustomerNo.Click += new System.EventHandler(this.btnSelectCustomerNo_Click);
            // 
            // txtCustomerNo
            // 
            this.txtCustomerNo.Location = new System.Drawing.Point(100, 43);
            this.txtCustomerNo.MaxLength = 10;
            this.txtCustomerNo.Name = "txtCustomerNo";
            this.txtCustomerNo.Size = new System.Drawing.Size(138, 20);
            this.txtCustomerNo.TabIndex = 2;
            this.txtCustomerNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtCustomerNo_Validating);
            // 
            // lblCustomerNo
            // 
            this.lblCustomerNo.AutoSize = true;
            this.lblCustomerNo.Location = new System.Drawing.Point(23, 46);
            this.lblCustomerNo.Name = "lblCustomerNo";
            this.lblCustomerNo.Size = new System.Drawing.Size(68, 13);
            this.lblCustomerNo.TabIndex = 14;
            this.lblCustomerNo.Text = "Customer No";
            // 
            // grpExistingShipments
            // 
            this.grpExistingShipments.Controls.Add(this.rbRepackPromptAll);
            this.grpExistingShipments.Controls.Add(this.rbRepackPromptFirst);
            this.grpExistingShipments.Controls.Add(this.rbRepackNone);
            this.grpExistingShipments.Controls.Add(this.rbRepackAll);
            this.grpExistingShipments.Location = new System.Drawing.Point(293, 7);
            this.grpExistingShipments.Name = "grpExistingShipments";
            this.grpExistingShipments.Size = new System.Drawing.Size(219, 128);
            this.grpExistingShipments.TabIndex = 9;
            this.grpExistingShipments.TabStop = false;
            this.grpExistingShipments.Text = "Existing Shipment Processing";
            // 
            // rbRepackPromptAll
            // 
            this.rbRepackPromptAll.AutoSize = true;
            this.rbRepackPromptAll.Location = new System.Drawing.Point(16, 95);
            this.rbRepackPromptAll.Name = "rbRepackPromptAll";
            this.rbRepackPromptAll.Size = new System.Drawing.Size(180, 17);
            this.rbRepackPromptAll.TabIndex = 3;
            this.rbRepackPromptAll.Text = "Ask for each shipment that exists";
            this.rbRepackPromptAll.UseVisualStyleBackColor = true;
            // 
            // rbRepackPromptFirst
            // 
            this.rbRepackPromptFirst.AutoSize = true;
            this.rbRepackPromptFirst.Location = new System.Drawing.Point(16, 72);
            this.rbRepackPromptFirst.Name = "rbRepackPromptFirst";
            this.rbRepackPromptFirst.Size = new System.Drawing.Size(172, 17);
            this.rbRepackPromptFirst.TabIndex = 2;
            this.rbRepackPromptFirst.Text = "Ask once if any shipments exist";
            this.rbRepackPromptFirst.UseVisualStyleBackColor = true;
            // 
            // rbRepackNone
            // 
            this.rbRepackNone.AutoSize = true;
            this.rbRepackNone.Location = new System.Drawing.Point(16, 49);
            this.rbRepackNone.Name = "rbRepackNone";
            this.rbRepackNone.Size = new System.Drawing.Size(181, 17);
            this.rbRepackNone.TabIndex = 1;
            this.rbRepackNone.Text = "Do not repack existing shipments";
            this.rbRepackNone.UseVisualStyleBackColor = true;
            // 
            // rbRepackAll
            // 
            this.rbRepackAll.AutoSize = true;
            this.rbRepackAll.Checked = true;
            this.rbRepackAll.Location = new System.Drawing.Point(16, 26);
            this.rbRepackAll.Name = "rbRepackAll";
            this.rbRepackAll.Size = new System.Drawing.Size(151, 17);
            this.rbRepackAll.TabIndex = 0;
            this.rbRepackAll.TabStop = true;
            this.rbRepackAll.Text = "Repack existing shipments";
            this.rbRepackAll.UseVisualStyleBackColor = true;
            // 
            // chkShipAll
            // 
            this.chkShipAll.AutoSize = true;
            this.chkShipAll.Location = new System.Drawing.Point(20, 150);
            this.chkShipAll.Name = "chkShipAll";
            this.chkShipAll.Size = new System.Drawing.Size(125, 17);
            this.chkShipAll.TabIndex = 8;
            this.chkShipAll.Text = "Ship all items in order";
            this.chkShipAll.UseVisualStyleBackColor = true;
            // 
            // btnSelectLastOrder
            // 
            this.btnSelectLastOrder.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.search;
            this.btnSelectLastOrder.Location = new System.Drawing.Point(244, 92);
            this.btnSelectLastOrder.Name = "btnSelectLastOrder";
            this.btnSelectLastOrder.Size = new System.Drawing.Size(24, 24);
            this.btnSelectLastOrder.TabIndex = 7;
            this.toolTip1.SetToolTip(this.btnSelectLastOrder, "Lookup");
            this.btnSelectLastOrder.UseVisualStyleBackColor = true;
            this.btnSelectLastOrder.Click += new System.EventHandler(this.btnSelectLastOrder_Click);
            // 
            // txtLastOrder
            // 
            this.txtLastOrder.Location = new System.Drawing.Point(100, 95);
            this.txtLastOrder.MaxLength = 7;
            this.txtLastOrder.Name = "txtLastOrder";
            this.txtLastOrder.Size = new System.Drawing.Size(138, 20);
            this.txtLastOrder.TabIndex = 6;
            // 
            // btnSelectFirstOrder
            // 
            this.btnSelectFirstOrder.Image = global::Obdalia.Int.Platform.BSPMas90200.Properties.Resources.search;
            this.btnSelectFirstOrder.Location = new System.Drawing.Point(244, 66);
            this.btnSelectFirstOrder.Name = "btnSelectFirstOrder";
            this.btnSelectFirstOrder.Size = new System.Drawing.Size(24, 24);
            this.btnSelectFirstOrder.TabIndex = 5;
            this.toolTip1.SetToolTip(this.btnSelectFirstOrder, "Lookup");
            this.btnSelectFirstOrder.UseVisualStyleBackColor = true;
            this.btnSelectFirstOrder.Click += new System.EventHandler(this.btnSelectFirstOrder_Click);
            // 
            // txtFirstOrder
            // 
            this.txtFirstOrder.Location = new System.Drawing.Point(100, 69);
            this.txtFirstOrder.MaxLength = 7;
            this.txtFirstOrder.Name = "txtFirstOrder";
            this.txtFirstOrder.Size = new System.Drawing.Size(138, 20);
            this.txtFirstOrder.TabIndex = 4;
            this.txtFirstOrder.TextChanged += new System.EventHandler(this.txtFirstOrder_TextChanged);
            // 
            // lblOrderRange
            // 
            this.lblOrderRange.AutoSize = true;
            this.lblOrderRange.Location = new System.Drawing.Point(23, 72);
            this.lblOrderRange.Name = "lblOrderRange";
            this.lblOrderRange.Size = new System.Drawing.Size(68, 13);
            this.lblOrderRange.TabIndex = 7;
            this.lblOrderRange.Text = "Order Range";
            // 
            // txtShipperID
            // 
            this.txtShipperID.Location = new System.Drawing.Point(100, 17);
            this.txtShipperID.MaxLength = 3;
            this.txtShipperID.Name = "txtShipperID";
            this.txtShipperID.Size = new System.Drawing.Size(46, 20);
            this.txtShipperID.TabIndex = 0;
            // 
            // lblShipperID
            // 
            this.lblShipperID.AutoSize = true;
            this.lblShipperID.Location = new System.Drawing.Point(34, 20);
            this.lblShipperID.Name = "lblShipperID";
            this.lblShipperID.Size = new System.Drawing.Size(57, 13);
            this.lblShipperID.TabIndex = 4;
            this.lblShipperID.Text = "Shipper ID";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(437, 141);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Location = new System.Drawing.Point(356, 141);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 10;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // pnlStatus
            // 
            this.pnlStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStatus.Controls.Add(this.label3);
            this.pnlStatus.Controls.Add(this.progressBar1);
            this.pnlStatus.Controls.Add(this.btnCancelAutoPack);
            this.pnlStatus.Location = new System.Drawing.Point(122, 17);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(282, 112);
            this.pnlStatus.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "label3";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(19, 16);
            this.progressBar1.MarqueeAnimationSpeed = 0;
            this.progressBar1.Maximum = 60;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(248, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 13;
            // 
            // btnCancelAutoPack
            // 
            this.btnCancelAutoPack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelAutoPack.Location = new System.Drawing.Point(76, 76);
            this.btnCancelAutoPack.Name = "btnCancelAutoPack";
            this.btnCancelAutoPack.Size = new System.Drawing.Size(132, 23);
            this.btnCancelAutoPack.TabIndex = 12;
            this.btnCancelAutoPack.Text = "Stop Auto-packing";
            this.btnCancelAutoPack.UseVisualStyleBackColor = true;
            this.btnCancelAutoPack.Click += new System.EventHandler(this.btnCancelAutoPack_Click);
            // 
            // tcAutoPackOrderRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 223);
            this.Controls.Add(this.pnlStatus);
            this.Controls.Add(this.pnlBatch);
            this.Controls.Add(this.pnlOrder);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(540, 262);
            this.MinimumSize = new System.Drawing.Size(540, 262);
            this.Name = "tcAutoPackOrderRange";
            this.Text = "Shipment Automation";
            this.Load += new System.EventHandler(this.tcAutoPackOrderRange_Load);
            this.pnlBatch.ResumeLayout(false);
            this.pnlBatch.PerformLayout();
            this.pnlOrder.ResumeLayout(false);
            this.pnlOrder.PerformLayout();
            this.grpExistingShipments.ResumeLayout(false);
            this.grpExistingShipments.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.ResumeLayout(false);

      }

      #endregion


      }
   }
