namespace Obdalia.Int.Platform.BSPMas90200 {
    partial class tcSettings {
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
            this.lblMasPath = new System.Windows.Forms.Label();
            this.txtMasPath = new System.Windows.Forms.TextBox();
            this.lblSqlServer = new System.Windows.Forms.Label();
            this.txtSqlServer = new System.Windows.Forms.TextBox();
            this.lblSqlUserName = new System.Windows.Forms.Label();
            this.txtSqlUserName = new System.Windows.Forms.TextBox();
            this.lblSqlPassword = new System.Windows.Forms.Label();
            this.txtSqlPassword = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMasPath
            // 
            this.lblMasPath.AutoSize = true;
            this.lblMasPath.Location = new System.Drawing.Point(12, 18);
            this.lblMasPath.Name = "lblMasPath";
            this.lblMasPath.Size = new System.Drawing.Size(90, 13);
            this.lblMasPath.TabIndex = 0;
            this.lblMasPath.Text = "Mas 90/200 Path";
            // 
            // txtMasPath
            // 
            this.txtMasPath.Location = new System.Drawing.Point(110, 15);
            this.txtMasPath.Name = "txtMasPath";
            this.txtMasPath.Size = new System.Drawing.Size(300, 20);
            this.txtMasPath.TabIndex = 1;
            // 
            // lblSqlServer
            // 
            this.lblSqlServer.AutoSize = true;
            this.lblSqlServer.Location = new System.Drawing.Point(12, 46);
            this.lblSqlServer.Name = "lblSqlServer";
            this.lblSqlServer.Size = new System.Drawing.Size(90, 13);
            this.lblSqlServer.TabIndex = 2;
            this.lblSqlServer.Text = "SQL Server";
            // 
            // txtSqlServer
            // 
            this.txtSqlServer.Location = new System.Drawing.Point(110, 43);
            this.txtSqlServer.Name = "txtSqlServer";
            this.txtSqlServer.Size = new System.Drawing.Size(200, 20);
            this.txtSqlServer.TabIndex = 3;
            // 
            // lblSqlUserName
            // 
            this.lblSqlUserName.AutoSize = true;
            this.lblSqlUserName.Location = new System.Drawing.Point(12, 74);
            this.lblSqlUserName.Name = "lblSqlUserName";
            this.lblSqlUserName.Size = new System.Drawing.Size(90, 13);
            this.lblSqlUserName.TabIndex = 4;
            this.lblSqlUserName.Text = "SQL User Name";
            // 
            // txtSqlUserName
            // 
            this.txtSqlUserName.Location = new System.Drawing.Point(110, 71);
            this.txtSqlUserName.Name = "txtSqlUserName";
            this.txtSqlUserName.Size = new System.Drawing.Size(200, 20);
            this.txtSqlUserName.TabIndex = 5;
            // 
            // lblSqlPassword
            // 
            this.lblSqlPassword.AutoSize = true;
            this.lblSqlPassword.Location = new System.Drawing.Point(12, 102);
            this.lblSqlPassword.Name = "lblSqlPassword";
            this.lblSqlPassword.Size = new System.Drawing.Size(90, 13);
            this.lblSqlPassword.TabIndex = 6;
            this.lblSqlPassword.Text = "SQL Password";
            // 
            // txtSqlPassword
            // 
            this.txtSqlPassword.Location = new System.Drawing.Point(110, 99);
            this.txtSqlPassword.Name = "txtSqlPassword";
            this.txtSqlPassword.PasswordChar = '*';
            this.txtSqlPassword.Size = new System.Drawing.Size(200, 20);
            this.txtSqlPassword.TabIndex = 7;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(416, 14);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 22);
            this.btnBrowse.TabIndex = 9;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Location = new System.Drawing.Point(284, 130);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 10;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(365, 130);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tcSettings
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(452, 165);
            this.Controls.Add(this.lblMasPath);
            this.Controls.Add(this.txtMasPath);
            this.Controls.Add(this.lblSqlServer);
            this.Controls.Add(this.txtSqlServer);
            this.Controls.Add(this.lblSqlUserName);
            this.Controls.Add(this.txtSqlUserName);
            this.Controls.Add(this.lblSqlPassword);
            this.Controls.Add(this.txtSqlPassword);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "tcSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sage ERP MAS 90/200 Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblMasPath;
        private System.Windows.Forms.TextBox txtMasPath;
        private System.Windows.Forms.Label lblSqlServer;
        private System.Windows.Forms.TextBox txtSqlServer;
        private System.Windows.Forms.Label lblSqlUserName;
        private System.Windows.Forms.TextBox txtSqlUserName;
        private System.Windows.Forms.Label lblSqlPassword;
        private System.Windows.Forms.TextBox txtSqlPassword;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
    }
}
