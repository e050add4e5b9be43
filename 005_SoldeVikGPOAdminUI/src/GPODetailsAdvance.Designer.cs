namespace SoldeVik.GPOAdmin_UI
{
    partial class GPODetailsAdvance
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
            this.lblGpoName = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.GPOTabs = new System.Windows.Forms.TabControl();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.btnExportHtml = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.btnExport = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tabLink = new System.Windows.Forms.TabPage();
            this.tabFiltering = new System.Windows.Forms.TabPage();
            this.tabDelegation = new System.Windows.Forms.TabPage();
            this.tabVersions = new System.Windows.Forms.TabPage();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.GPOTabs.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabStatus.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.lblGpoName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.GPOTabs);
            this.splitContainer1.Size = new System.Drawing.Size(794, 557);
            this.splitContainer1.SplitterDistance = 27;
            this.splitContainer1.TabIndex = 0;
            // 
            // lblGpoName
            // 
            this.lblGpoName.AutoSize = true;
            this.lblGpoName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblGpoName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblGpoName.ForeColor = System.Drawing.Color.Black;
            this.lblGpoName.Location = new System.Drawing.Point(4, 5);
            this.lblGpoName.Name = "lblGpoName";
            this.lblGpoName.Size = new System.Drawing.Size(48, 17);
            this.lblGpoName.SpecialAttr = null;
            this.lblGpoName.TabIndex = 0;
            this.lblGpoName.Text = "label1";
            // 
            // GPOTabs
            // 
            this.GPOTabs.Controls.Add(this.tabSettings);
            this.GPOTabs.Controls.Add(this.tabLink);
            this.GPOTabs.Controls.Add(this.tabFiltering);
            this.GPOTabs.Controls.Add(this.tabDelegation);
            this.GPOTabs.Controls.Add(this.tabVersions);
            this.GPOTabs.Controls.Add(this.tabStatus);
            this.GPOTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GPOTabs.Location = new System.Drawing.Point(0, 0);
            this.GPOTabs.Name = "GPOTabs";
            this.GPOTabs.SelectedIndex = 0;
            this.GPOTabs.Size = new System.Drawing.Size(792, 524);
            this.GPOTabs.TabIndex = 0;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.splitContainer2);
            this.tabSettings.Location = new System.Drawing.Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(784, 498);
            this.tabSettings.TabIndex = 0;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.btnExportHtml);
            this.splitContainer2.Panel1.Controls.Add(this.btnExport);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.webBrowser1);
            this.splitContainer2.Size = new System.Drawing.Size(778, 492);
            this.splitContainer2.SplitterDistance = 28;
            this.splitContainer2.TabIndex = 0;
            // 
            // btnExportHtml
            // 
            this.btnExportHtml.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnExportHtml.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportHtml.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnExportHtml.ForeColor = System.Drawing.Color.White;
            this.btnExportHtml.Location = new System.Drawing.Point(661, 3);
            this.btnExportHtml.Name = "btnExportHtml";
            this.btnExportHtml.Size = new System.Drawing.Size(97, 23);
            this.btnExportHtml.TabIndex = 1;
            this.btnExportHtml.Text = "Export HTML";
            this.btnExportHtml.UseVisualStyleBackColor = false;
            this.btnExportHtml.Click += new System.EventHandler(this.btnExportHtml_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnExport.ForeColor = System.Drawing.Color.White;
            this.btnExport.Location = new System.Drawing.Point(564, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(91, 23);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "Export XML";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExportXML_Click);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(778, 460);
            this.webBrowser1.TabIndex = 2;
            // 
            // tabLink
            // 
            this.tabLink.Location = new System.Drawing.Point(4, 22);
            this.tabLink.Name = "tabLink";
            this.tabLink.Size = new System.Drawing.Size(837, 498);
            this.tabLink.TabIndex = 4;
            this.tabLink.Text = "Link";
            this.tabLink.UseVisualStyleBackColor = true;
            // 
            // tabFiltering
            // 
            this.tabFiltering.Location = new System.Drawing.Point(4, 22);
            this.tabFiltering.Name = "tabFiltering";
            this.tabFiltering.Size = new System.Drawing.Size(837, 498);
            this.tabFiltering.TabIndex = 2;
            this.tabFiltering.Text = "Filtering";
            this.tabFiltering.UseVisualStyleBackColor = true;
            // 
            // tabDelegation
            // 
            this.tabDelegation.Location = new System.Drawing.Point(4, 22);
            this.tabDelegation.Name = "tabDelegation";
            this.tabDelegation.Size = new System.Drawing.Size(837, 498);
            this.tabDelegation.TabIndex = 3;
            this.tabDelegation.Text = "Delegation";
            this.tabDelegation.UseVisualStyleBackColor = true;
            // 
            // tabVersions
            // 
            this.tabVersions.Location = new System.Drawing.Point(4, 22);
            this.tabVersions.Name = "tabVersions";
            this.tabVersions.Padding = new System.Windows.Forms.Padding(3);
            this.tabVersions.Size = new System.Drawing.Size(784, 498);
            this.tabVersions.TabIndex = 1;
            this.tabVersions.Text = "Versions";
            this.tabVersions.UseVisualStyleBackColor = true;
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.pnlStatus);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus.Size = new System.Drawing.Size(784, 498);
            this.tabStatus.TabIndex = 5;
            this.tabStatus.Text = "Status";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // pnlStatus
            // 
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatus.Location = new System.Drawing.Point(3, 3);
            this.pnlStatus.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(778, 492);
            this.pnlStatus.TabIndex = 0;
            // 
            // GPODetailsAdvance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(794, 557);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.IS_WF_Admin = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GPODetailsAdvance";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GPO Details";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.GPOTabs.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl GPOTabs;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.TabPage tabVersions;
        private System.Windows.Forms.TabPage tabFiltering;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblGpoName;
        private System.Windows.Forms.TabPage tabDelegation;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button btnExport;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button btnExportHtml;
        private System.Windows.Forms.TabPage tabLink;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.Panel pnlStatus;
    }
}
