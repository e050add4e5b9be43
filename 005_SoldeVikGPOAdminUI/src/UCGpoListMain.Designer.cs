namespace SoldeVik.GPOAdmin_UI
{
    partial class UCGpoListMain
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grdMasterGpoControl = new System.Windows.Forms.DataGridView();
            this.lblMasterGridHeader = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.progressBarBottom = new System.Windows.Forms.ProgressBar();
            this.bgWorkeronLoad = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerContextMenuClick = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMasterGpoControl)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1Collapsed
            // 
            this.splitContainer1.Panel1Collapsed = true;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(584, 562);
            this.splitContainer1.SplitterDistance = 46;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.progressBarBottom);
            this.splitContainer2.Size = new System.Drawing.Size(584, 562);
            this.splitContainer2.SplitterDistance = 504;
            this.splitContainer2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.grdMasterGpoControl, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMasterGridHeader, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.871886F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 94.12811F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(584, 504);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // grdMasterGpoControl
            // 
            this.grdMasterGpoControl.AllowUserToAddRows = false;
            this.grdMasterGpoControl.AllowUserToDeleteRows = false;
            this.grdMasterGpoControl.AllowUserToResizeRows = false;
            this.grdMasterGpoControl.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdMasterGpoControl.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grdMasterGpoControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdMasterGpoControl.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMasterGpoControl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.grdMasterGpoControl.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMasterGpoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMasterGpoControl.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grdMasterGpoControl.Location = new System.Drawing.Point(3, 31);
            this.grdMasterGpoControl.MultiSelect = false;
            this.grdMasterGpoControl.Name = "grdMasterGpoControl";
            this.grdMasterGpoControl.RowHeadersVisible = false;
            this.grdMasterGpoControl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMasterGpoControl.Size = new System.Drawing.Size(578, 449);
            this.grdMasterGpoControl.TabIndex = 7;
            // 
            // lblMasterGridHeader
            // 
            this.lblMasterGridHeader.AutoSize = true;
            this.lblMasterGridHeader.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMasterGridHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMasterGridHeader.Location = new System.Drawing.Point(3, 15);
            this.lblMasterGridHeader.Name = "lblMasterGridHeader";
            this.lblMasterGridHeader.Size = new System.Drawing.Size(578, 13);
            this.lblMasterGridHeader.TabIndex = 1;
            this.lblMasterGridHeader.Text = "Domain Group Policy Objects";
            // 
            // progressBarBottom
            // 
            this.progressBarBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarBottom.Location = new System.Drawing.Point(0, 36);
            this.progressBarBottom.Name = "progressBarBottom";
            this.progressBarBottom.Size = new System.Drawing.Size(584, 18);
            this.progressBarBottom.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarBottom.TabIndex = 2;
            // 
            // bgWorkeronLoad
            // 
            this.bgWorkeronLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkeronLoad_DoWork);
            this.bgWorkeronLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkeronLoad_RunWorkerCompleted);
            // 
            // bgWorkerContextMenuClick
            // 
            this.bgWorkerContextMenuClick.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerContextMenuClick_DoWork);
            this.bgWorkerContextMenuClick.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerContextMenuClick_RunWorkerCompleted);
            // 
            // UCGpoListMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UCGpoListMain";
            this.Size = new System.Drawing.Size(584, 562);
            this.ParentChanged += new System.EventHandler(this.UCGpoListMain_ParentChanged);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMasterGpoControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblMasterGridHeader;
        public System.Windows.Forms.DataGridView grdMasterGpoControl;
        private System.ComponentModel.BackgroundWorker bgWorkeronLoad;
        private System.Windows.Forms.ProgressBar progressBarBottom;
        private System.ComponentModel.BackgroundWorker bgWorkerContextMenuClick;
    }
}
