namespace Obdalia.Int.Platform.BSPMas90200.Dialogs {
    partial class tcAutoPackBatchSelection {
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
            this.lvBatches = new System.Windows.Forms.ListView();
            this.colBatchNo = new System.Windows.Forms.ColumnHeader();
            this.colPrivateBatch = new System.Windows.Forms.ColumnHeader();
            this.colComment = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvBatches
            // 
            this.lvBatches.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBatches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBatchNo,
            this.colPrivateBatch,
            this.colComment});
            this.lvBatches.FullRowSelect = true;
            this.lvBatches.HideSelection = false;
            this.lvBatches.Location = new System.Drawing.Point(12, 12);
            this.lvBatches.MultiSelect = false;
            this.lvBatches.Name = "lvBatches";
            this.lvBatches.Size = new System.Drawing.Size(460, 260);
            this.lvBatches.TabIndex = 0;
            this.lvBatches.UseCompatibleStateImageBehavior = false;
            this.lvBatches.View = System.Windows.Forms.View.Details;
            this.lvBatches.SelectedIndexChanged += new System.EventHandler(this.lvBatches_SelectedIndexChanged);
            this.lvBatches.DoubleClick += new System.EventHandler(this.btnOK_Click);
            // 
            // colBatchNo
            // 
            this.colBatchNo.Text = "Batch No";
            this.colBatchNo.Width = 80;
            // 
            // colPrivateBatch
            // 
            this.colPrivateBatch.Text = "Private";
            this.colPrivateBatch.Width = 60;
            // 
            // colComment
            // 
            this.colComment.Text = "Comment";
            this.colComment.Width = 290;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(316, 278);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(397, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tcAutoPackBatchSelection
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 311);
            this.Controls.Add(this.lvBatches);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "tcAutoPackBatchSelection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Shipping Batch Lookup";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvBatches;
        private System.Windows.Forms.ColumnHeader colBatchNo;
        private System.Windows.Forms.ColumnHeader colPrivateBatch;
        private System.Windows.Forms.ColumnHeader colComment;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
