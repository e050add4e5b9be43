namespace SoldeVik.GPOAdmin_UI.Controls
{
    partial class RSOP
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnComputer2 = new GPM_Button();
            this.btnUser2 = new GPM_Button();
            this.lblComp2 = new GPM_Label();
            this.label5 = new GPM_Label();
            this.txtComputer2 = new GPM_TextBox();
            this.txtUser2 = new GPM_TextBox();
            this.btnComputer = new GPM_Button();
            this.btnUser = new GPM_Button();
            this.btnGet = new GPM_Button();
            this.cBoxMode = new GPM_ComboBox();
            this.label3 = new GPM_Label();
            this.lblComp1 = new GPM_Label();
            this.label1 = new GPM_Label();
            this.txtComputer1 = new GPM_TextBox();
            this.txtUser1 = new GPM_TextBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.gpM_Close = new GPM_Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gpM_Close);
            this.splitContainer1.Panel1.Controls.Add(this.btnComputer2);
            this.splitContainer1.Panel1.Controls.Add(this.btnUser2);
            this.splitContainer1.Panel1.Controls.Add(this.lblComp2);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.txtComputer2);
            this.splitContainer1.Panel1.Controls.Add(this.txtUser2);
            this.splitContainer1.Panel1.Controls.Add(this.btnComputer);
            this.splitContainer1.Panel1.Controls.Add(this.btnUser);
            this.splitContainer1.Panel1.Controls.Add(this.btnGet);
            this.splitContainer1.Panel1.Controls.Add(this.cBoxMode);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.lblComp1);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.txtComputer1);
            this.splitContainer1.Panel1.Controls.Add(this.txtUser1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(600, 520);
            this.splitContainer1.SplitterDistance = 91;
            this.splitContainer1.TabIndex = 0;
            // 
            // btnComputer2
            // 
            this.btnComputer2.BackColor = System.Drawing.Color.FromArgb(0, 104, 139);
            this.btnComputer2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnComputer2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnComputer2.ForeColor = System.Drawing.Color.White;
            this.btnComputer2.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Add;
            this.btnComputer2.Location = new System.Drawing.Point(403, 58);
            this.btnComputer2.Name = "btnComputer2";
            this.btnComputer2.Size = new System.Drawing.Size(27, 21);
            this.btnComputer2.TabIndex = 14;
            this.btnComputer2.UseVisualStyleBackColor = true;
            this.btnComputer2.Click += new System.EventHandler(this.btnComputer2_Click);
            // 
            // btnUser2
            // 
            this.btnUser2.BackColor = System.Drawing.Color.FromArgb(0, 104, 139);
            this.btnUser2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUser2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnUser2.ForeColor = System.Drawing.Color.White;
            this.btnUser2.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Add;
            this.btnUser2.Location = new System.Drawing.Point(403, 18);
            this.btnUser2.Name = "btnUser2";
            this.btnUser2.Size = new System.Drawing.Size(27, 21);
            this.btnUser2.TabIndex = 13;
            this.btnUser2.UseVisualStyleBackColor = true;
            this.btnUser2.Click += new System.EventHandler(this.btnUser2_Click);
            // 
            // lblComp2
            // 
            this.lblComp2.AutoSize = true;
            this.lblComp2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblComp2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblComp2.ForeColor = System.Drawing.Color.Black;
            this.lblComp2.Location = new System.Drawing.Point(228, 61);
            this.lblComp2.Name = "lblComp2";
            this.lblComp2.Size = new System.Drawing.Size(54, 13);
            this.lblComp2.SpecialAttr = null;
            this.lblComp2.TabIndex = 12;
            this.lblComp2.Text = "Computer";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(251, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 13);
            this.label5.SpecialAttr = null;
            this.label5.TabIndex = 11;
            this.label5.Text = "User";
            // 
            // txtComputer2
            // 
            this.txtComputer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComputer2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtComputer2.ForeColor = System.Drawing.Color.Black;
            this.txtComputer2.Location = new System.Drawing.Point(284, 58);
            this.txtComputer2.Name = "txtComputer2";
            this.txtComputer2.ReadOnly = true;
            this.txtComputer2.Size = new System.Drawing.Size(119, 21);
            this.txtComputer2.SpecialAttr = null;
            this.txtComputer2.TabIndex = 10;
            // 
            // txtUser2
            // 
            this.txtUser2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUser2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUser2.ForeColor = System.Drawing.Color.Black;
            this.txtUser2.Location = new System.Drawing.Point(284, 18);
            this.txtUser2.Name = "txtUser2";
            this.txtUser2.ReadOnly = true;
            this.txtUser2.Size = new System.Drawing.Size(119, 21);
            this.txtUser2.SpecialAttr = null;
            this.txtUser2.TabIndex = 9;
            // 
            // btnComputer
            // 
            this.btnComputer.BackColor = System.Drawing.Color.FromArgb(0, 104, 139);
            this.btnComputer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnComputer.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnComputer.ForeColor = System.Drawing.Color.White;
            this.btnComputer.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Add;
            this.btnComputer.Location = new System.Drawing.Point(180, 57);
            this.btnComputer.Name = "btnComputer";
            this.btnComputer.Size = new System.Drawing.Size(27, 22);
            this.btnComputer.TabIndex = 8;
            this.btnComputer.UseVisualStyleBackColor = true;
            this.btnComputer.Click += new System.EventHandler(this.btnComputer_Click);
            // 
            // btnUser
            // 
            this.btnUser.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUser.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnUser.ForeColor = System.Drawing.Color.White;
            this.btnUser.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Add1;
            this.btnUser.Location = new System.Drawing.Point(180, 17);
            this.btnUser.Name = "btnUser";
            this.btnUser.Size = new System.Drawing.Size(27, 22);
            this.btnUser.TabIndex = 7;
            this.btnUser.UseVisualStyleBackColor = false;
            this.btnUser.Click += new System.EventHandler(this.btnUser_Click);
            // 
            // btnGet
            // 
            this.btnGet.BackColor = System.Drawing.Color.FromArgb(0, 104, 139);
            this.btnGet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGet.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnGet.ForeColor = System.Drawing.Color.White;
            this.btnGet.Location = new System.Drawing.Point(459, 54);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(64, 23);
            this.btnGet.TabIndex = 6;
            this.btnGet.Text = "Compare";
            this.btnGet.UseVisualStyleBackColor = true;
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // cBoxMode
            // 
            this.cBoxMode.BorderColor = System.Drawing.Color.Black;
            this.cBoxMode.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cBoxMode.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cBoxMode.ForeColor = System.Drawing.Color.Black;
            this.cBoxMode.FormattingEnabled = true;
            this.cBoxMode.Items.AddRange(new object[] {
            "Logging",
            "Planning"});
            this.cBoxMode.Location = new System.Drawing.Point(493, 16);
            this.cBoxMode.Name = "cBoxMode";
            this.cBoxMode.Size = new System.Drawing.Size(98, 21);
            this.cBoxMode.SpecialAttr = null;
            this.cBoxMode.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(456, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.SpecialAttr = null;
            this.label3.TabIndex = 4;
            this.label3.Text = "Mode";
            // 
            // lblComp1
            // 
            this.lblComp1.AutoSize = true;
            this.lblComp1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblComp1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblComp1.ForeColor = System.Drawing.Color.Black;
            this.lblComp1.Location = new System.Drawing.Point(5, 61);
            this.lblComp1.Name = "lblComp1";
            this.lblComp1.Size = new System.Drawing.Size(54, 13);
            this.lblComp1.SpecialAttr = null;
            this.lblComp1.TabIndex = 3;
            this.lblComp1.Text = "Computer";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(28, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.SpecialAttr = null;
            this.label1.TabIndex = 2;
            this.label1.Text = "User";
            // 
            // txtComputer1
            // 
            this.txtComputer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComputer1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtComputer1.ForeColor = System.Drawing.Color.Black;
            this.txtComputer1.Location = new System.Drawing.Point(61, 57);
            this.txtComputer1.Name = "txtComputer1";
            this.txtComputer1.ReadOnly = true;
            this.txtComputer1.Size = new System.Drawing.Size(119, 21);
            this.txtComputer1.SpecialAttr = null;
            this.txtComputer1.TabIndex = 1;
            // 
            // txtUser1
            // 
            this.txtUser1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUser1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUser1.ForeColor = System.Drawing.Color.Black;
            this.txtUser1.Location = new System.Drawing.Point(61, 17);
            this.txtUser1.Name = "txtUser1";
            this.txtUser1.ReadOnly = true;
            this.txtUser1.Size = new System.Drawing.Size(119, 21);
            this.txtUser1.SpecialAttr = null;
            this.txtUser1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.webBrowser1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.webBrowser2);
            this.splitContainer2.Size = new System.Drawing.Size(600, 425);
            this.splitContainer2.SplitterDistance = 300;
            this.splitContainer2.TabIndex = 0;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(300, 425);
            this.webBrowser1.TabIndex = 0;
            // 
            // webBrowser2
            // 
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser2.Location = new System.Drawing.Point(0, 0);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Size = new System.Drawing.Size(296, 425);
            this.webBrowser2.TabIndex = 0;
            // 
            // gpM_Close
            // 
            this.gpM_Close.BackColor = System.Drawing.Color.FromArgb(0, 104, 139);
            this.gpM_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Close.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Close.ForeColor = System.Drawing.Color.White;
            this.gpM_Close.Location = new System.Drawing.Point(527, 54);
            this.gpM_Close.Name = "gpM_Close";
            this.gpM_Close.Size = new System.Drawing.Size(64, 23);
            this.gpM_Close.TabIndex = 15;
            this.gpM_Close.Text = "Close";
            this.gpM_Close.UseVisualStyleBackColor = true;
            this.gpM_Close.Click += new System.EventHandler(this.gpM_Close_Click);
            // 
            // RSOP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Name = "RSOP";
            this.Size = new System.Drawing.Size(600, 520);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private GPM_Button btnComputer;
        private GPM_Button btnUser;
        private GPM_Button btnGet;
        private GPM_ComboBox cBoxMode;
        private GPM_Label label3;
        private GPM_Label lblComp1;
        private GPM_Label label1;
        private GPM_TextBox txtComputer1;
        private GPM_TextBox txtUser1;
        private GPM_Button btnComputer2;
        private GPM_Button btnUser2;
        private GPM_Label lblComp2;
        private GPM_Label label5;
        private GPM_TextBox txtComputer2;
        private GPM_TextBox txtUser2;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.WebBrowser webBrowser2;
        private GPM_Button gpM_Close;
    }
}
