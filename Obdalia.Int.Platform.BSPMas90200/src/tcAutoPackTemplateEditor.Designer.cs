namespace Obdalia.Int.Platform.BSPMas90200 {
    partial class tcAutoPackTemplateEditor {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.pnlBatch = new System.Windows.Forms.Panel();
            this.txtBatchNo = new System.Windows.Forms.TextBox();
            this.lblBatchNo = new System.Windows.Forms.Label();
            this.txtShipperID = new System.Windows.Forms.TextBox();
            this.lblShipperID = new System.Windows.Forms.Label();
            this.grpExistingShipments = new System.Windows.Forms.GroupBox();
            this.rbRepackPromptAll = new System.Windows.Forms.RadioButton();
            this.rbRepackPromptFirst = new System.Windows.Forms.RadioButton();
            this.rbRepackNone = new System.Windows.Forms.RadioButton();
            this.rbRepackAll = new System.Windows.Forms.RadioButton();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBatch.SuspendLayout();
            this.grpExistingShipments.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBatch
            // 
            this.pnlBatch.Controls.Add(this.txtBatchNo);
            this.pnlBatch.Controls.Add(this.lblBatchNo);
            this.pnlBatch.Location = new System.Drawing.Point(0, 40);
            this.pnlBatch.Name = "pnlBatch";
            this.pnlBatch.Size = new System.Drawing.Size(260, 30);
            this.pnlBatch.TabIndex = 2;
            // 
            // txtBatchNo
            // 
            this.txtBatchNo.Location = new System.Drawing.Point(100, 5);
            this.txtBatchNo.MaxLength = 5;
            this.txtBatchNo.Name = "txtBatchNo";
            this.txtBatchNo.Size = new System.Drawing.Size(56, 20);
            this.txtBatchNo.TabIndex = 1;
            // 
            // lblBatchNo
            // 
            this.lblBatchNo.AutoSize = true;
            this.lblBatchNo.Location = new System.Drawing.Point(16, 8);
            this.lblBatchNo.Name = "lblBatchNo";
            this.lblBatchNo.Size = new System.Drawing.Size(75, 13);
            this.lblBatchNo.TabIndex = 0;
            this.lblBatchNo.Text = "Batch Number";
            // 
            // txtShipperID
            // 
            this.txtShipperID.Location = new System.Drawing.Point(100, 17);
            this.txtShipperID.MaxLength = 3;
            this.txtShipperID.Name = "txtShipperID";
            this.txtShipperID.Size = new System.Drawing.Size(46, 20);
            this.txtShipperID.TabIndex = 1;
            // 
            // lblShipperID
            // 
            this.lblShipperID.AutoSize = true;
            this.lblShipperID.Location = new System.Drawing.Point(34, 20);
            this.lblShipperID.Name = "lblShipperID";
            this.lblShipperID.Size = new System.Drawing.Size(57, 13);
            this.lblShipperID.TabIndex = 0;
            this.lblShipperID.Text = "Shipper ID";
            // 
            // grpExistingShipments
            // 
            this.grpExistingShipments.Controls.Add(this.rbRepackPromptAll);
            this.grpExistingShipments.Controls.Add(this.rbRepackPromptFirst);
            this.grpExistingShipments.Controls.Add(this.rbRepackNone);
            this.grpExistingShipments.Controls.Add(this.rbRepackAll);
            this.grpExistingShipments.Location = new System.Drawing.Point(270, 7);
            this.grpExistingShipments.Name = "grpExistingShipments";
            this.grpExistingShipments.Size = new System.Drawing.Size(219, 128);
            this.grpExistingShipments.TabIndex = 3;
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
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Location = new System.Drawing.Point(333, 145);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 4;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(414, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tcAutoPackTemplateEditor
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(501, 178);
            this.Controls.Add(this.lblShipperID);
            this.Controls.Add(this.txtShipperID);
            this.Controls.Add(this.pnlBatch);
            this.Controls.Add(this.grpExistingShipments);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "tcAutoPackTemplateEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AutoPack Template";
            this.pnlBatch.ResumeLayout(false);
            this.pnlBatch.PerformLayout();
            this.grpExistingShipments.ResumeLayout(false);
            this.grpExistingShipments.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlBatch;
        private System.Windows.Forms.TextBox txtBatchNo;
        private System.Windows.Forms.Label lblBatchNo;
        private System.Windows.Forms.TextBox txtShipperID;
        private System.Windows.Forms.Label lblShipperID;
        private System.Windows.Forms.GroupBox grpExistingShipments;
        private System.Windows.Forms.RadioButton rbRepackPromptAll;
        private System.Windows.Forms.RadioButton rbRepackPromptFirst;
        private System.Windows.Forms.RadioButton rbRepackNone;
        private System.Windows.Forms.RadioButton rbRepackAll;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
    }
}
