namespace SoldeVik.GPOAdmin_UI
{
    partial class Form_Domain_Credentials
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        public void InitializeComponent()
        {
            this.tabConnection = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dgvDCS = new System.Windows.Forms.DataGridView();
            this.DomainController = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsPrimary = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btndisplyDC = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.label8 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.pnlDCS = new System.Windows.Forms.FlowLayoutPanel();
            this.cmbDomainName = new SoldeVik.GPOAdmin_UI.Controls.GPM_ComboBox();
            this.txtDomainController = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.label5 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.txtPassword = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.txtUserName = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.label3 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gpM_Button2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.txtAuditLogPath = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.gpM_Label6 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label9 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.btnCheck = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.lblInfoNetwork = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label4 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.txtbtnBrowse = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.txtNetworkPath = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.tabBkpLoc = new System.Windows.Forms.TabPage();
            this.label10 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label6 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label7 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.btnBkpBrowse = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.txtBkpPath = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btn_delete = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.txt_dn = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.datagv_manually_disp = new System.Windows.Forms.DataGridView();
            this.DomainController_manu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsPrimary_manu = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.gpM_Button1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.gpM_Label1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.txt_dc = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.gpM_Label2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.txt_pwd = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.txt_un = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.gpM_Label3 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.gpM_Label4 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.gpM_Label5 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblInfoMessage = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.btnCancel = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.btnSubmit = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.tabConnection.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDCS)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabBkpLoc.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datagv_manually_disp)).BeginInit();
            this.SuspendLayout();
            // 
            // tabConnection
            // 
           
            this.tabConnection.Controls.Add(this.tabPage1);
            this.tabConnection.Controls.Add(this.tabPage2);
            
            this.tabConnection.Controls.Add(this.tabBkpLoc);
            this.tabConnection.Controls.Add(this.tabPage3);
            this.tabConnection.Location = new System.Drawing.Point(0, 0);
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.SelectedIndex = 0;
            this.tabConnection.Size = new System.Drawing.Size(500, 285);
            this.tabConnection.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.dgvDCS);
            this.tabPage1.Controls.Add(this.btndisplyDC);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.pnlDCS);
            this.tabPage1.Controls.Add(this.cmbDomainName);
            this.tabPage1.Controls.Add(this.txtDomainController);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtPassword);
            this.tabPage1.Controls.Add(this.txtUserName);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(492, 259);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Credentials";
            // 
            // dgvDCS
            // 
            this.dgvDCS.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDCS.BackgroundColor = System.Drawing.Color.White;
            this.dgvDCS.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvDCS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDCS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DomainController,
            this.IsPrimary});
            this.dgvDCS.GridColor = System.Drawing.Color.White;
            this.dgvDCS.Location = new System.Drawing.Point(88, 138);
            this.dgvDCS.Name = "dgvDCS";
            this.dgvDCS.RowHeadersVisible = false;
            this.dgvDCS.Size = new System.Drawing.Size(290, 118);
            this.dgvDCS.TabIndex = 20;
            this.dgvDCS.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // DomainController
            // 
            this.DomainController.FillWeight = 118.7817F;
            this.DomainController.HeaderText = "Domain Controller";
            this.DomainController.Name = "DomainController";
            this.DomainController.ReadOnly = true;
            // 
            // IsPrimary
            // 
            this.IsPrimary.FillWeight = 81.21828F;
            this.IsPrimary.HeaderText = "Is Primary";
            this.IsPrimary.Name = "IsPrimary";
            this.IsPrimary.ReadOnly = true;
            // 
            // btndisplyDC
            // 
            this.btndisplyDC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btndisplyDC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btndisplyDC.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btndisplyDC.ForeColor = System.Drawing.Color.White;
            this.btndisplyDC.Location = new System.Drawing.Point(296, 111);
            this.btndisplyDC.Name = "btndisplyDC";
            this.btndisplyDC.Size = new System.Drawing.Size(75, 22);
            this.btndisplyDC.TabIndex = 19;
            this.btndisplyDC.Text = "Show";
            this.btndisplyDC.UseVisualStyleBackColor = true;
            this.btndisplyDC.Click += new System.EventHandler(this.btnShowDCS_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(173, 116);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(113, 13);
            this.label8.SpecialAttr = null;
            this.label8.TabIndex = 18;
            this.label8.Text = "Domain Controllers";
            // 
            // pnlDCS
            // 
            this.pnlDCS.AutoScroll = true;
            this.pnlDCS.Location = new System.Drawing.Point(428, 141);
            this.pnlDCS.Name = "pnlDCS";
            this.pnlDCS.Size = new System.Drawing.Size(43, 118);
            this.pnlDCS.TabIndex = 17;
            this.pnlDCS.Visible = false;
            // 
            // cmbDomainName
            // 
            this.cmbDomainName.BorderColor = System.Drawing.Color.Black;
            this.cmbDomainName.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cmbDomainName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDomainName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbDomainName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbDomainName.ForeColor = System.Drawing.Color.Black;
            this.cmbDomainName.FormattingEnabled = true;
            this.cmbDomainName.Location = new System.Drawing.Point(178, 28);
            this.cmbDomainName.Name = "cmbDomainName";
            this.cmbDomainName.Size = new System.Drawing.Size(193, 21);
            this.cmbDomainName.SpecialAttr = null;
            this.cmbDomainName.TabIndex = 8;
            this.cmbDomainName.SelectedIndexChanged += new System.EventHandler(this.cmbDomainName_SelectedIndexChanged);
            // 
            // txtDomainController
            // 
            this.txtDomainController.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDomainController.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtDomainController.ForeColor = System.Drawing.Color.Black;
            this.txtDomainController.Location = new System.Drawing.Point(178, 4);
            this.txtDomainController.MaxLength = 200;
            this.txtDomainController.Name = "txtDomainController";
            this.txtDomainController.Size = new System.Drawing.Size(193, 21);
            this.txtDomainController.SpecialAttr = null;
            this.txtDomainController.TabIndex = 7;
            this.txtDomainController.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(79, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 13);
            this.label5.SpecialAttr = null;
            this.label5.TabIndex = 6;
            this.label5.Text = "Domain Controller:";
            this.label5.Visible = false;
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPassword.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtPassword.ForeColor = System.Drawing.Color.Black;
            this.txtPassword.Location = new System.Drawing.Point(178, 86);
            this.txtPassword.MaxLength = 260;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(193, 21);
            this.txtPassword.SpecialAttr = null;
            this.txtPassword.TabIndex = 10;
            // 
            // txtUserName
            // 
            this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUserName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUserName.ForeColor = System.Drawing.Color.Black;
            this.txtUserName.Location = new System.Drawing.Point(178, 56);
            this.txtUserName.MaxLength = 400;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(193, 21);
            this.txtUserName.SpecialAttr = null;
            this.txtUserName.TabIndex = 9;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(118, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.SpecialAttr = null;
            this.label3.TabIndex = 2;
            this.label3.Text = "Password:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(112, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.SpecialAttr = null;
            this.label2.TabIndex = 1;
            this.label2.Text = "User Name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(129, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.SpecialAttr = null;
            this.label1.TabIndex = 0;
            this.label1.Text = "Domain:";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.gpM_Button2);
            this.tabPage2.Controls.Add(this.txtAuditLogPath);
            this.tabPage2.Controls.Add(this.gpM_Label6);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.btnCheck);
            this.tabPage2.Controls.Add(this.lblInfoNetwork);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.txtbtnBrowse);
            this.tabPage2.Controls.Add(this.txtNetworkPath);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(492, 259);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Repository Location";
            // 
            // gpM_Button2
            // 
            this.gpM_Button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.gpM_Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Button2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Button2.ForeColor = System.Drawing.Color.White;
            this.gpM_Button2.Location = new System.Drawing.Point(345, 168);
            this.gpM_Button2.Name = "gpM_Button2";
            this.gpM_Button2.Size = new System.Drawing.Size(75, 22);
            this.gpM_Button2.TabIndex = 19;
            this.gpM_Button2.Text = "Browse";
            this.gpM_Button2.UseVisualStyleBackColor = true;
            this.gpM_Button2.Click += new System.EventHandler(this.txtAuditbtnBrowse_Click);
            // 
            // txtAuditLogPath
            // 
            this.txtAuditLogPath.BackColor = System.Drawing.Color.White;
            this.txtAuditLogPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAuditLogPath.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtAuditLogPath.ForeColor = System.Drawing.Color.Black;
            this.txtAuditLogPath.Location = new System.Drawing.Point(158, 168);
            this.txtAuditLogPath.Name = "txtAuditLogPath";
            this.txtAuditLogPath.Size = new System.Drawing.Size(181, 21);
            this.txtAuditLogPath.SpecialAttr = null;
            this.txtAuditLogPath.TabIndex = 18;
            // 
            // gpM_Label6
            // 
            this.gpM_Label6.AutoSize = true;
            this.gpM_Label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label6.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Label6.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label6.Location = new System.Drawing.Point(50, 170);
            this.gpM_Label6.Name = "gpM_Label6";
            this.gpM_Label6.Size = new System.Drawing.Size(104, 13);
            this.gpM_Label6.SpecialAttr = null;
            this.gpM_Label6.TabIndex = 17;
            this.gpM_Label6.Text = "Audit Path Location:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(59, 215);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(361, 13);
            this.label9.SpecialAttr = null;
            this.label9.TabIndex = 13;
            this.label9.Text = "Note: Write Permission on UNC Path is required If UNC Connection is Used";
            // 
            // btnCheck
            // 
            this.btnCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCheck.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCheck.ForeColor = System.Drawing.Color.White;
            this.btnCheck.Location = new System.Drawing.Point(169, 118);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(151, 23);
            this.btnCheck.TabIndex = 12;
            this.btnCheck.Text = "Fetch Repository Location";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // lblInfoNetwork
            // 
            this.lblInfoNetwork.AutoSize = true;
            this.lblInfoNetwork.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblInfoNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoNetwork.ForeColor = System.Drawing.Color.Black;
            this.lblInfoNetwork.Location = new System.Drawing.Point(56, 29);
            this.lblInfoNetwork.Name = "lblInfoNetwork";
            this.lblInfoNetwork.Size = new System.Drawing.Size(410, 13);
            this.lblInfoNetwork.SpecialAttr = null;
            this.lblInfoNetwork.TabIndex = 3;
            this.lblInfoNetwork.Text = "Please Select a Common Repository Location to Save Application Data";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(50, 79);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 13);
            this.label4.SpecialAttr = null;
            this.label4.TabIndex = 2;
            this.label4.Text = "Repository Location:";
            // 
            // txtbtnBrowse
            // 
            this.txtbtnBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.txtbtnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.txtbtnBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtbtnBrowse.ForeColor = System.Drawing.Color.White;
            this.txtbtnBrowse.Location = new System.Drawing.Point(345, 74);
            this.txtbtnBrowse.Name = "txtbtnBrowse";
            this.txtbtnBrowse.Size = new System.Drawing.Size(75, 22);
            this.txtbtnBrowse.TabIndex = 1;
            this.txtbtnBrowse.Text = "Browse";
            this.txtbtnBrowse.UseVisualStyleBackColor = true;
            this.txtbtnBrowse.Click += new System.EventHandler(this.txtbtnBrowse_Click);
            // 
            // txtNetworkPath
            // 
            this.txtNetworkPath.BackColor = System.Drawing.Color.White;
            this.txtNetworkPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNetworkPath.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtNetworkPath.ForeColor = System.Drawing.Color.Black;
            this.txtNetworkPath.Location = new System.Drawing.Point(158, 76);
            this.txtNetworkPath.Name = "txtNetworkPath";
            this.txtNetworkPath.Size = new System.Drawing.Size(181, 21);
            this.txtNetworkPath.SpecialAttr = null;
            this.txtNetworkPath.TabIndex = 11;
            this.txtNetworkPath.TextChanged += new System.EventHandler(this.txtNetworkPath_TextChanged);
            // 
            // tabBkpLoc
            // 
            this.tabBkpLoc.BackColor = System.Drawing.Color.White;
            this.tabBkpLoc.Controls.Add(this.label10);
            this.tabBkpLoc.Controls.Add(this.label6);
            this.tabBkpLoc.Controls.Add(this.label7);
            this.tabBkpLoc.Controls.Add(this.btnBkpBrowse);
            this.tabBkpLoc.Controls.Add(this.txtBkpPath);
            this.tabBkpLoc.Location = new System.Drawing.Point(4, 22);
            this.tabBkpLoc.Name = "tabBkpLoc";
            this.tabBkpLoc.Padding = new System.Windows.Forms.Padding(3);
            this.tabBkpLoc.Size = new System.Drawing.Size(492, 259);
            this.tabBkpLoc.TabIndex = 2;
            this.tabBkpLoc.Text = "Backup/Restore Location";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(59, 170);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(361, 13);
            this.label10.SpecialAttr = null;
            this.label10.TabIndex = 16;
            this.label10.Text = "Note: Write Permission on UNC Path is required If UNC Connection is Used";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(106, 29);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(275, 13);
            this.label6.SpecialAttr = null;
            this.label6.TabIndex = 14;
            this.label6.Text = "Please Select a Location to Save Backup Data";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(54, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.SpecialAttr = null;
            this.label7.TabIndex = 13;
            this.label7.Text = "Backup Location:";
            // 
            // btnBkpBrowse
            // 
            this.btnBkpBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnBkpBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBkpBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnBkpBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBkpBrowse.Location = new System.Drawing.Point(339, 74);
            this.btnBkpBrowse.Name = "btnBkpBrowse";
            this.btnBkpBrowse.Size = new System.Drawing.Size(75, 22);
            this.btnBkpBrowse.TabIndex = 12;
            this.btnBkpBrowse.Text = "Browse";
            this.btnBkpBrowse.UseVisualStyleBackColor = true;
            this.btnBkpBrowse.Click += new System.EventHandler(this.btnBkpBrowse_Click);
            // 
            // txtBkpPath
            // 
            this.txtBkpPath.BackColor = System.Drawing.Color.White;
            this.txtBkpPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBkpPath.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtBkpPath.ForeColor = System.Drawing.Color.Black;
            this.txtBkpPath.Location = new System.Drawing.Point(145, 76);
            this.txtBkpPath.Name = "txtBkpPath";
            this.txtBkpPath.Size = new System.Drawing.Size(181, 21);
            this.txtBkpPath.SpecialAttr = null;
            this.txtBkpPath.TabIndex = 15;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btn_delete);
            this.tabPage3.Controls.Add(this.txt_dn);
            this.tabPage3.Controls.Add(this.datagv_manually_disp);
            this.tabPage3.Controls.Add(this.gpM_Button1);
            this.tabPage3.Controls.Add(this.gpM_Label1);
            this.tabPage3.Controls.Add(this.txt_dc);
            this.tabPage3.Controls.Add(this.gpM_Label2);
            this.tabPage3.Controls.Add(this.txt_pwd);
            this.tabPage3.Controls.Add(this.txt_un);
            this.tabPage3.Controls.Add(this.gpM_Label3);
            this.tabPage3.Controls.Add(this.gpM_Label4);
            this.tabPage3.Controls.Add(this.gpM_Label5);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(492, 259);
            this.tabPage3.TabIndex = 3;
            this.tabPage3.Text = "Add Credential Manually";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btn_delete
            // 
            this.btn_delete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btn_delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_delete.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_delete.ForeColor = System.Drawing.Color.White;
            this.btn_delete.Location = new System.Drawing.Point(395, 109);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(75, 22);
            this.btn_delete.TabIndex = 33;
            this.btn_delete.Text = "Delete";
            this.btn_delete.UseVisualStyleBackColor = true;
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // txt_dn
            // 
            this.txt_dn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_dn.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txt_dn.ForeColor = System.Drawing.Color.Black;
            this.txt_dn.Location = new System.Drawing.Point(196, 28);
            this.txt_dn.MaxLength = 200;
            this.txt_dn.Name = "txt_dn";
            this.txt_dn.Size = new System.Drawing.Size(193, 21);
            this.txt_dn.SpecialAttr = null;
            this.txt_dn.TabIndex = 26;
            // 
            // datagv_manually_disp
            // 
            this.datagv_manually_disp.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.datagv_manually_disp.BackgroundColor = System.Drawing.Color.White;
            this.datagv_manually_disp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.datagv_manually_disp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagv_manually_disp.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DomainController_manu,
            this.IsPrimary_manu});
            this.datagv_manually_disp.GridColor = System.Drawing.Color.White;
            this.datagv_manually_disp.Location = new System.Drawing.Point(106, 137);
            this.datagv_manually_disp.Name = "datagv_manually_disp";
            this.datagv_manually_disp.RowHeadersVisible = false;
            this.datagv_manually_disp.Size = new System.Drawing.Size(290, 118);
            this.datagv_manually_disp.TabIndex = 31;
            this.datagv_manually_disp.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagv_manually_disp_CellContentClick);
            // 
            // DomainController_manu
            // 
            this.DomainController_manu.FillWeight = 118.7817F;
            this.DomainController_manu.HeaderText = "Domain Controller";
            this.DomainController_manu.Name = "DomainController_manu";
            this.DomainController_manu.ReadOnly = true;
            // 
            // IsPrimary_manu
            // 
            this.IsPrimary_manu.FillWeight = 81.21828F;
            this.IsPrimary_manu.HeaderText = "Is Primary";
            this.IsPrimary_manu.Name = "IsPrimary_manu";
            this.IsPrimary_manu.ReadOnly = true;
            // 
            // gpM_Button1
            // 
            this.gpM_Button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.gpM_Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Button1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Button1.ForeColor = System.Drawing.Color.White;
            this.gpM_Button1.Location = new System.Drawing.Point(314, 110);
            this.gpM_Button1.Name = "gpM_Button1";
            this.gpM_Button1.Size = new System.Drawing.Size(75, 22);
            this.gpM_Button1.TabIndex = 29;
            this.gpM_Button1.Text = "Show";
            this.gpM_Button1.UseVisualStyleBackColor = true;
            this.gpM_Button1.Click += new System.EventHandler(this.gpM_Button1_Click);
            // 
            // gpM_Label1
            // 
            this.gpM_Label1.AutoSize = true;
            this.gpM_Label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gpM_Label1.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label1.Location = new System.Drawing.Point(191, 115);
            this.gpM_Label1.Name = "gpM_Label1";
            this.gpM_Label1.Size = new System.Drawing.Size(113, 13);
            this.gpM_Label1.SpecialAttr = null;
            this.gpM_Label1.TabIndex = 29;
            this.gpM_Label1.Text = "Domain Controllers";
            // 
            // txt_dc
            // 
            this.txt_dc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_dc.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txt_dc.ForeColor = System.Drawing.Color.Black;
            this.txt_dc.Location = new System.Drawing.Point(196, 3);
            this.txt_dc.MaxLength = 200;
            this.txt_dc.Name = "txt_dc";
            this.txt_dc.Size = new System.Drawing.Size(193, 21);
            this.txt_dc.SpecialAttr = null;
            this.txt_dc.TabIndex = 25;
            // 
            // gpM_Label2
            // 
            this.gpM_Label2.AutoSize = true;
            this.gpM_Label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Label2.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label2.Location = new System.Drawing.Point(97, 6);
            this.gpM_Label2.Name = "gpM_Label2";
            this.gpM_Label2.Size = new System.Drawing.Size(96, 13);
            this.gpM_Label2.SpecialAttr = null;
            this.gpM_Label2.TabIndex = 24;
            this.gpM_Label2.Text = "Domain Controller:";
            // 
            // txt_pwd
            // 
            this.txt_pwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_pwd.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txt_pwd.ForeColor = System.Drawing.Color.Black;
            this.txt_pwd.Location = new System.Drawing.Point(196, 85);
            this.txt_pwd.MaxLength = 260;
            this.txt_pwd.Name = "txt_pwd";
            this.txt_pwd.PasswordChar = '*';
            this.txt_pwd.Size = new System.Drawing.Size(193, 21);
            this.txt_pwd.SpecialAttr = null;
            this.txt_pwd.TabIndex = 28;
            // 
            // txt_un
            // 
            this.txt_un.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_un.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txt_un.ForeColor = System.Drawing.Color.Black;
            this.txt_un.Location = new System.Drawing.Point(196, 55);
            this.txt_un.MaxLength = 400;
            this.txt_un.Name = "txt_un";
            this.txt_un.Size = new System.Drawing.Size(193, 21);
            this.txt_un.SpecialAttr = null;
            this.txt_un.TabIndex = 27;
            // 
            // gpM_Label3
            // 
            this.gpM_Label3.AutoSize = true;
            this.gpM_Label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Label3.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label3.Location = new System.Drawing.Point(136, 88);
            this.gpM_Label3.Name = "gpM_Label3";
            this.gpM_Label3.Size = new System.Drawing.Size(57, 13);
            this.gpM_Label3.SpecialAttr = null;
            this.gpM_Label3.TabIndex = 23;
            this.gpM_Label3.Text = "Password:";
            // 
            // gpM_Label4
            // 
            this.gpM_Label4.AutoSize = true;
            this.gpM_Label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label4.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Label4.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label4.Location = new System.Drawing.Point(130, 58);
            this.gpM_Label4.Name = "gpM_Label4";
            this.gpM_Label4.Size = new System.Drawing.Size(63, 13);
            this.gpM_Label4.SpecialAttr = null;
            this.gpM_Label4.TabIndex = 22;
            this.gpM_Label4.Text = "User Name:";
            // 
            // gpM_Label5
            // 
            this.gpM_Label5.AutoSize = true;
            this.gpM_Label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label5.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Label5.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label5.Location = new System.Drawing.Point(147, 31);
            this.gpM_Label5.Name = "gpM_Label5";
            this.gpM_Label5.Size = new System.Drawing.Size(46, 13);
            this.gpM_Label5.SpecialAttr = null;
            this.gpM_Label5.TabIndex = 21;
            this.gpM_Label5.Text = "Domain:";
            // 
            // lblInfoMessage
            // 
            this.lblInfoMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblInfoMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoMessage.ForeColor = System.Drawing.Color.Maroon;
            this.lblInfoMessage.Location = new System.Drawing.Point(7, 288);
            this.lblInfoMessage.Name = "lblInfoMessage";
            this.lblInfoMessage.Size = new System.Drawing.Size(484, 22);
            this.lblInfoMessage.SpecialAttr = null;
            this.lblInfoMessage.TabIndex = 20;
            this.lblInfoMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(267, 313);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSubmit
            // 
            
            this.btnSubmit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSubmit.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnSubmit.ForeColor = System.Drawing.Color.White;
            this.btnSubmit.Location = new System.Drawing.Point(186, 313);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 22);
            this.btnSubmit.TabIndex = 12;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // Form_Domain_Credentials
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(499, 337);
            this.Controls.Add(this.lblInfoMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabConnection);
            this.Controls.Add(this.btnSubmit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Domain_Credentials";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Domain Credentials";
            this.Load += new System.EventHandler(this.Form_Domain_Credentials_Load);
            this.Shown += new System.EventHandler(this.Form_Domain_Credentials_Shown);
            this.tabConnection.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDCS)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabBkpLoc.ResumeLayout(false);
            this.tabBkpLoc.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datagv_manually_disp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TabControl tabConnection;
        private System.Windows.Forms.TabPage tabPage1;
        private Controls.GPM_Button btnCancel;
        private Controls.GPM_Button btnSubmit;
        public Controls.GPM_TextBox txtPassword;
        private Controls.GPM_TextBox txtUserName;
        private Controls.GPM_Label label3;
        private Controls.GPM_Label label2;
        private Controls.GPM_Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private Controls.GPM_Label label4;
        private Controls.GPM_Button txtbtnBrowse;
        private Controls.GPM_TextBox txtNetworkPath;
        private Controls.GPM_Label lblInfoNetwork;
        private Controls.GPM_TextBox txtDomainController;
        private Controls.GPM_Label label5;
        private Controls.GPM_ComboBox cmbDomainName;
        private System.Windows.Forms.TabPage tabBkpLoc;
        private Controls.GPM_Label label6;
        private Controls.GPM_Label label7;
        private Controls.GPM_Button btnBkpBrowse;
        private Controls.GPM_TextBox txtBkpPath;
        public SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblInfoMessage;
        private System.Windows.Forms.FlowLayoutPanel pnlDCS;
        private Controls.GPM_Label label8;
        private Controls.GPM_Button btndisplyDC;
        private Controls.GPM_Button btnCheck;
        private System.Windows.Forms.DataGridView dgvDCS;
        private System.Windows.Forms.DataGridViewTextBoxColumn DomainController;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsPrimary;
        private Controls.GPM_Label label9;
        private System.Windows.Forms.TabPage tabPage3;
        private Controls.GPM_TextBox txt_dn;
        private System.Windows.Forms.DataGridView datagv_manually_disp;
        private Controls.GPM_Button gpM_Button1;
        private Controls.GPM_Label gpM_Label1;
        private Controls.GPM_TextBox txt_dc;
        private Controls.GPM_Label gpM_Label2;
        public Controls.GPM_TextBox txt_pwd;
        private Controls.GPM_TextBox txt_un;
        private Controls.GPM_Label gpM_Label3;
        private Controls.GPM_Label gpM_Label4;
        private Controls.GPM_Label gpM_Label5;
        private System.Windows.Forms.DataGridViewTextBoxColumn DomainController_manu;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsPrimary_manu;
        private Controls.GPM_Button btn_delete;
        private Controls.GPM_Button gpM_Button2;
        private Controls.GPM_TextBox txtAuditLogPath;
        private Controls.GPM_Label gpM_Label6;
        private Controls.GPM_Label label10;
    }
}
