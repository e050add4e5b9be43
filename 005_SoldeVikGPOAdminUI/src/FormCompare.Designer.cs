namespace SoldeVik.GPOAdmin_UI
{
    partial class FormCompare
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.gpmExport1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.lblOld = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.gpmExport2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.lblNew = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.wbOld = new System.Windows.Forms.WebBrowser();
            this.wbNew = new System.Windows.Forms.WebBrowser();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(977, 573);
            this.splitContainer1.SplitterDistance = 28;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.gpmExport1);
            this.splitContainer3.Panel1.Controls.Add(this.lblOld);
            this.splitContainer3.Panel2.Controls.Add(this.gpmExport2);
            this.splitContainer3.Panel2.Controls.Add(this.lblNew);
            this.splitContainer3.Size = new System.Drawing.Size(977, 28);
            this.splitContainer3.SplitterDistance = 470;
            this.splitContainer3.TabIndex = 0;
            // 
            // gpmExport1
            // 
            this.gpmExport1.BackColor = System.Drawing.Color.FromArgb(0, 104, 139);
            this.gpmExport1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpmExport1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpmExport1.ForeColor = System.Drawing.Color.White;
            this.gpmExport1.Location = new System.Drawing.Point(3, 2);
            this.gpmExport1.Name = "gpmExport1";
            this.gpmExport1.Size = new System.Drawing.Size(75, 23);
            this.gpmExport1.TabIndex = 4;
            this.gpmExport1.Text = "Export";
            this.gpmExport1.UseVisualStyleBackColor = false;
            this.gpmExport1.Click += new System.EventHandler(this.gpmExport1_Click);
            // 
            // lblOld
            // 
            this.lblOld.AutoSize = true;
            this.lblOld.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblOld.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOld.ForeColor = System.Drawing.Color.Black;
            this.lblOld.Location = new System.Drawing.Point(222, 9);
            this.lblOld.Name = "lblOld";
            this.lblOld.Size = new System.Drawing.Size(26, 13);
            this.lblOld.TabIndex = 3;
            this.lblOld.Text = "Old";
            // 
            // gpmExport2
            // 
            this.gpmExport2.BackColor = System.Drawing.Color.FromArgb(0, 104, 139);
            this.gpmExport2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpmExport2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpmExport2.ForeColor = System.Drawing.Color.White;
            this.gpmExport2.Location = new System.Drawing.Point(3, 4);
            this.gpmExport2.Name = "gpmExport2";
            this.gpmExport2.Size = new System.Drawing.Size(75, 23);
            this.gpmExport2.TabIndex = 5;
            this.gpmExport2.Text = "Export";
            this.gpmExport2.UseVisualStyleBackColor = false;
            this.gpmExport2.Click += new System.EventHandler(this.gpmExport2_Click);
            // 
            // lblNew
            // 
            this.lblNew.AutoSize = true;
            this.lblNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNew.ForeColor = System.Drawing.Color.Black;
            this.lblNew.Location = new System.Drawing.Point(250, 12);
            this.lblNew.Name = "lblNew";
            this.lblNew.Size = new System.Drawing.Size(32, 13);
            this.lblNew.TabIndex = 4;
            this.lblNew.Text = "New";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.wbOld);
            this.splitContainer2.Panel2.Controls.Add(this.wbNew);
            this.splitContainer2.Size = new System.Drawing.Size(977, 541);
            this.splitContainer2.SplitterDistance = 470;
            this.splitContainer2.TabIndex = 1;
            // 
            // wbOld
            // 
            this.wbOld.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbOld.Location = new System.Drawing.Point(0, 0);
            this.wbOld.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbOld.Name = "wbOld";
            this.wbOld.Size = new System.Drawing.Size(470, 541);
            this.wbOld.TabIndex = 0;
            // 
            // wbNew
            // 
            this.wbNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbNew.Location = new System.Drawing.Point(0, 0);
            this.wbNew.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbNew.Name = "wbNew";
            this.wbNew.Size = new System.Drawing.Size(503, 541);
            this.wbNew.TabIndex = 1;
            // 
            // FormCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(977, 573);
            this.Controls.Add(this.splitContainer1);
            this.Name = "FormCompare";
            this.Text = "Comparer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.WebBrowser wbNew;
        private System.Windows.Forms.WebBrowser wbOld;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button gpmExport1;
        public SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblOld;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button gpmExport2;
        public SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblNew;
    }
}
