namespace Obdalia.Int.Platform.BSPMas90200.Dialogs {
    partial class tcAutoPackSalesOrderSelection {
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
            this.lvSalesOrders = new System.Windows.Forms.ListView();
            this.colSalesOrderNo = new System.Windows.Forms.ColumnHeader();
            this.colOrderDate = new System.Windows.Forms.ColumnHeader();
            this.colCustomerNo = new System.Windows.Forms.ColumnHeader();
            this.colBillToName = new System.Windows.Forms.ColumnHeader();
            this.colOrderStatus = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvSalesOrders
            // 
            this.lvSalesOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSalesOrders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSalesOrderNo,
            this.colOrderDate,
            this.colCustomerNo,
            this.colBillToName,
            this.colOrderStatus});
            this.lvSalesOrders.FullRowSelect = true;
            this.lvSalesOrders.HideSelection = false;
            this.lvSalesOrders.Location = new System.Drawing.Point(12, 12);
            this.lvSalesOrders.MultiSelect = false;
            this.lvSalesOrders.Name = "lvSalesOrders";
            this.lvSalesOrders.Size = new System.Drawing.Size(460, 260);
            this.lvSalesOrders.TabIndex = 0;
            this.lvSalesOrders.UseCompatibleStateImageBehavior = false;
            this.lvSalesOrders.View = System.Windows.Forms.View.Details;
            this.lvSalesOrders.SelectedIndexChanged += new System.EventHandler(this.lvSalesOrders_SelectedIndexChanged);
            this.lvSalesOrders.DoubleClick += new System.EventHandler(this.btnOK_Click);
            // 
            // colSalesOrderNo
            // 
            this.colSalesOrderNo.Text = "Sales Order";
            this.colSalesOrderNo.Width = 80;
            // 
            // colOrderDate
            // 
            this.colOrderDate.Text = "Order Date";
            this.colOrderDate.Width = 80;
            // 
            // colCustomerNo
            // 
            this.colCustomerNo.Text = "Customer";
            this.colCustomerNo.Width = 90;
            // 
            // colBillToName
            // 
            this.colBillToName.Text = "Name";
            this.colBillToName.Width = 150;
            // 
            // colOrderStatus
            // 
            this.colOrderStatus.Text = "Status";
            this.colOrderStatus.Width = 50;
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
            // tcAutoPackSalesOrderSelection
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 311);
            this.Controls.Add(this.lvSalesOrders);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "tcAutoPackSalesOrderSelection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sales Order Lookup";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvSalesOrders;
        private System.Windows.Forms.ColumnHeader colSalesOrderNo;
        private System.Windows.Forms.ColumnHeader colOrderDate;
        private System.Windows.Forms.ColumnHeader colCustomerNo;
        private System.Windows.Forms.ColumnHeader colBillToName;
        private System.Windows.Forms.ColumnHeader colOrderStatus;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
