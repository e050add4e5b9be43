namespace SoldeVik.GPOAdmin_UI
{
    partial class Form_Import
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlImportHeader = new System.Windows.Forms.Panel();
            this.pnlHead = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.lblHeading = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.pnlBrowse = new System.Windows.Forms.Panel();
            this.btnBrowse = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.txtBkpPath = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.label2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.btnBack = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.toolStripMenuTop = new System.Windows.Forms.ToolStrip();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlImportHeader.SuspendLayout();
            this.pnlHead.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlBrowse.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlImportHeader);
            this.splitContainer1.Size = new System.Drawing.Size(778, 513);
            this.splitContainer1.SplitterDistance = 95;
            this.splitContainer1.TabIndex = 0;
            // 
            // pnlImportHeader
            // 
            this.pnlImportHeader.Controls.Add(this.pnlHead);
            this.pnlImportHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImportHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlImportHeader.Name = "pnlImportHeader";
            this.pnlImportHeader.Size = new System.Drawing.Size(776, 93);
            this.pnlImportHeader.TabIndex = 0;
            // 
            // pnlHead
            // 
            this.pnlHead.Controls.Add(this.splitContainer2);
            this.pnlHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHead.Location = new System.Drawing.Point(0, 0);
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new System.Drawing.Size(776, 93);
            this.pnlHead.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lblHeading);
            this.splitContainer2.Panel1.Controls.Add(this.pnlBrowse);
            this.splitContainer2.Panel1.Controls.Add(this.btnBack);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.toolStripMenuTop);
            this.splitContainer2.Size = new System.Drawing.Size(776, 93);
            this.splitContainer2.SplitterDistance = 64;
            this.splitContainer2.TabIndex = 0;
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblHeading.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.ForeColor = System.Drawing.Color.Black;
            this.lblHeading.Location = new System.Drawing.Point(274, 6);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(191, 13);
            this.lblHeading.SpecialAttr = null;
            this.lblHeading.TabIndex = 23;
            this.lblHeading.Text = "Import Group Policy Objects";
            // 
            // pnlBrowse
            // 
            this.pnlBrowse.Controls.Add(this.btnBrowse);
            this.pnlBrowse.Controls.Add(this.txtBkpPath);
            this.pnlBrowse.Controls.Add(this.label2);
            this.pnlBrowse.Location = new System.Drawing.Point(191, 25);
            this.pnlBrowse.Name = "pnlBrowse";
            this.pnlBrowse.Size = new System.Drawing.Size(399, 35);
            this.pnlBrowse.TabIndex = 22;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBrowse.Location = new System.Drawing.Point(280, 1);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 21;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtBkpPath
            // 
            this.txtBkpPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBkpPath.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtBkpPath.ForeColor = System.Drawing.Color.Black;
            this.txtBkpPath.Location = new System.Drawing.Point(121, 3);
            this.txtBkpPath.Name = "txtBkpPath";
            this.txtBkpPath.Size = new System.Drawing.Size(153, 21);
            this.txtBkpPath.SpecialAttr = null;
            this.txtBkpPath.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(30, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.SpecialAttr = null;
            this.label2.TabIndex = 19;
            this.label2.Text = "Backup Location:";
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.Location = new System.Drawing.Point(674, 37);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 21;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // toolStripMenuTop
            // 
            this.toolStripMenuTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripMenuTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenuTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripMenuTop.Name = "toolStripMenuTop";
            this.toolStripMenuTop.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStripMenuTop.Size = new System.Drawing.Size(776, 25);
            this.toolStripMenuTop.TabIndex = 0;
            this.toolStripMenuTop.Text = "toolStrip1";
            this.toolStripMenuTop.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsGrid_ItemClicked);
            // 
            // Form_Import
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(778, 513);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Import";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import GPO";
            this.Load += new System.EventHandler(this.Form_Import_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.pnlImportHeader.ResumeLayout(false);
            this.pnlHead.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.pnlBrowse.ResumeLayout(false);
            this.pnlBrowse.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlImportHeader;
        private System.Windows.Forms.Panel pnlHead;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Controls.GPM_Label lblHeading;
        private System.Windows.Forms.Panel pnlBrowse;
        private Controls.GPM_Button btnBrowse;
        private Controls.GPM_TextBox txtBkpPath;
        private Controls.GPM_Label label2;
        private Controls.GPM_Button btnBack;
        private System.Windows.Forms.ToolStrip toolStripMenuTop;
    }
}
