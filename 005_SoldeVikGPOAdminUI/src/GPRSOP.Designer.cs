using SoldeVik.GPOAdmin_UI.Controls;
namespace SoldeVik.GPOAdmin_UI
{
    partial class GPRSOP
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
        private void InitializeComponent()
        {
            this.btnComputer = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.btnUser = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.lblComp1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.txtComputer1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.txtUser1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.btnGet = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.cBoxMode = new SoldeVik.GPOAdmin_UI.Controls.GPM_ComboBox();
            this.label3 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.gpM_Close = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.SuspendLayout();
            // 
            // btnComputer
            // 
            this.btnComputer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnComputer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnComputer.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnComputer.ForeColor = System.Drawing.Color.White;
            this.btnComputer.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Add;
            this.btnComputer.Location = new System.Drawing.Point(210, 66);
            this.btnComputer.Name = "btnComputer";
            this.btnComputer.Size = new System.Drawing.Size(27, 23);
            this.btnComputer.TabIndex = 14;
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
            this.btnUser.Location = new System.Drawing.Point(210, 26);
            this.btnUser.Name = "btnUser";
            this.btnUser.Size = new System.Drawing.Size(27, 22);
            this.btnUser.TabIndex = 13;
            this.btnUser.UseVisualStyleBackColor = false;
            this.btnUser.Click += new System.EventHandler(this.btnUser_Click);
            // 
            // lblComp1
            // 
            this.lblComp1.AutoSize = true;
            this.lblComp1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblComp1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblComp1.ForeColor = System.Drawing.Color.Black;
            this.lblComp1.Location = new System.Drawing.Point(32, 71);
            this.lblComp1.Name = "lblComp1";
            this.lblComp1.Size = new System.Drawing.Size(58, 13);
            this.lblComp1.SpecialAttr = null;
            this.lblComp1.TabIndex = 12;
            this.lblComp1.Text = "Computer:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(57, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.SpecialAttr = null;
            this.label1.TabIndex = 11;
            this.label1.Text = "User:";
            // 
            // txtComputer1
            // 
            this.txtComputer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComputer1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtComputer1.ForeColor = System.Drawing.Color.Black;
            this.txtComputer1.Location = new System.Drawing.Point(91, 67);
            this.txtComputer1.Name = "txtComputer1";
            this.txtComputer1.ReadOnly = true;
            this.txtComputer1.Size = new System.Drawing.Size(119, 21);
            this.txtComputer1.SpecialAttr = null;
            this.txtComputer1.TabIndex = 10;
            // 
            // txtUser1
            // 
            this.txtUser1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUser1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtUser1.ForeColor = System.Drawing.Color.Black;
            this.txtUser1.Location = new System.Drawing.Point(91, 27);
            this.txtUser1.Name = "txtUser1";
            this.txtUser1.ReadOnly = true;
            this.txtUser1.Size = new System.Drawing.Size(119, 21);
            this.txtUser1.SpecialAttr = null;
            this.txtUser1.TabIndex = 9;
            // 
            // btnGet
            // 
            this.btnGet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnGet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGet.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnGet.ForeColor = System.Drawing.Color.White;
            this.btnGet.Location = new System.Drawing.Point(91, 135);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(60, 23);
            this.btnGet.TabIndex = 17;
            this.btnGet.Text = "Get";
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
            this.cBoxMode.Location = new System.Drawing.Point(91, 95);
            this.cBoxMode.Name = "cBoxMode";
            this.cBoxMode.Size = new System.Drawing.Size(143, 21);
            this.cBoxMode.SpecialAttr = null;
            this.cBoxMode.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(53, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.SpecialAttr = null;
            this.label3.TabIndex = 15;
            this.label3.Text = "Mode:";
            // 
            // gpM_Close
            // 
            this.gpM_Close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.gpM_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Close.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Close.ForeColor = System.Drawing.Color.White;
            this.gpM_Close.Location = new System.Drawing.Point(174, 135);
            this.gpM_Close.Name = "gpM_Close";
            this.gpM_Close.Size = new System.Drawing.Size(60, 23);
            this.gpM_Close.TabIndex = 18;
            this.gpM_Close.Text = "Close";
            this.gpM_Close.UseVisualStyleBackColor = true;
            this.gpM_Close.Click += new System.EventHandler(this.gpM_Close_Click);
            // 
            // GPRSOP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(305, 181);
            this.Controls.Add(this.gpM_Close);
            this.Controls.Add(this.btnGet);
            this.Controls.Add(this.cBoxMode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnComputer);
            this.Controls.Add(this.btnUser);
            this.Controls.Add(this.lblComp1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtComputer1);
            this.Controls.Add(this.txtUser1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GPRSOP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Group Policy Result";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private GPM_Button btnComputer;
        private GPM_Button btnUser;
        private GPM_Label lblComp1;
        private GPM_Label label1;
        private GPM_TextBox txtComputer1;
        private GPM_TextBox txtUser1;
        private GPM_Button btnGet;
        private GPM_ComboBox cBoxMode;
        private GPM_Label label3;
        private GPM_Button gpM_Close;

    }
}
