namespace SoldeVik.GPOAdmin_UI
{
    partial class ExtensionMasterControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtensionMasterControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuMasterControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoCheckOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addCommentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PropertiestoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuVersionControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.getToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.compareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compareWithLiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compareTwoVersionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.MenuStripTop = new SoldeVik.GPOAdmin_UI.Controls.GPM_MenuStrip();
            this.tsmiHome = new System.Windows.Forms.ToolStripMenuItem();
            this.tsWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCreateWMIFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCategorize = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBackupRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBackupall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRestoreDeleted = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRestoreBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReports = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowReports = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDomainLinkedGPO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSiteLinkedGPOs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOULinkedGPO = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAllLinkedGPOs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUnlinkedGPOs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGPOBlockedInheritanceContainers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiComputerSettingsDisabledGPOs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUserSettingsDisabledGPOs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAllSettingsDisabledGPOs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteGPOAudit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.tsOther = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelegation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRSOP = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRSOPCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMigration = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGrantPermonALL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImpMigData = new System.Windows.Forms.ToolStripMenuItem();
            this.tsComparer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsGPUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContDetails = new System.Windows.Forms.SplitContainer();
            this.pnlMasterGrid = new System.Windows.Forms.Panel();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.txtMainSearch = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.cBoxSearch = new SoldeVik.GPOAdmin_UI.Controls.GPM_ComboBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsEdit = new System.Windows.Forms.ToolStripButton();
            this.tsLock = new System.Windows.Forms.ToolStripButton();
            this.tsCloak = new System.Windows.Forms.ToolStripButton();
            this.tsCompare = new System.Windows.Forms.ToolStripButton();
            this.tsScheduleBackup = new System.Windows.Forms.ToolStripButton();
            this.tsDelete = new System.Windows.Forms.ToolStripButton();
            this.tsRefresh = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMasterGridHeader = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblConnectedName = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.tableLayoutGrid = new System.Windows.Forms.TableLayoutPanel();
            this.grdMasterGpoControl = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlDetails = new System.Windows.Forms.Panel();
            this.splitContainerGPODetails = new System.Windows.Forms.SplitContainer();
            this.lblVersions = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label4 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblComments = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label6 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblDomain = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label5 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblStatus = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label9 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblOwner = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label7 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblUniqueId = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblNoofRecords = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.gpM_Label3 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.gpM_Label2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.gpM_Label1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.lblCollapse = new System.Windows.Forms.Label();
            this.lblCopyRight = new System.Windows.Forms.Label();
            this.progressBarBottom = new System.Windows.Forms.ProgressBar();
            this.tsSearchFolder = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton2 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton16 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton3 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitButton4 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton20 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton21 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton22 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton23 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton24 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton25 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton26 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton5 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitButton6 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton27 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton28 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton29 = new System.Windows.Forms.ToolStripButton();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowGPOAudit = new System.Windows.Forms.ToolStripMenuItem();
            this.bgWorkerOnLoad = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerItemAction = new System.ComponentModel.BackgroundWorker();
            this.contextMenuMasterControl.SuspendLayout();
            this.contextMenuVersionControl.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.MenuStripTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContDetails.Panel1.SuspendLayout();
            this.splitContDetails.Panel2.SuspendLayout();
            this.splitContDetails.SuspendLayout();
            this.pnlMasterGrid.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMasterGpoControl)).BeginInit();
            this.tableLayoutPanel5.SuspendLayout();
            this.pnlDetails.SuspendLayout();
            this.splitContainerGPODetails.Panel1.SuspendLayout();
            this.splitContainerGPODetails.Panel2.SuspendLayout();
            this.splitContainerGPODetails.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuMasterControl
            // 
            this.contextMenuMasterControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.checkinToolStripMenuItem,
            this.undoCheckOutToolStripMenuItem,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.backupToolStripMenuItem,
            this.lockToolStripMenuItem,
            this.toolStripMenuItem1,
            this.addCommentsToolStripMenuItem,
            this.RenameToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.refreshToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.PropertiestoolStripMenuItem});
            this.contextMenuMasterControl.Name = "contextMenuMasterControl";
            this.contextMenuMasterControl.Size = new System.Drawing.Size(147, 312);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // checkinToolStripMenuItem
            // 
            this.checkinToolStripMenuItem.Name = "checkinToolStripMenuItem";
            this.checkinToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.checkinToolStripMenuItem.Text = "Check Out";
            // 
            // undoCheckOutToolStripMenuItem
            // 
            this.undoCheckOutToolStripMenuItem.Name = "undoCheckOutToolStripMenuItem";
            this.undoCheckOutToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.undoCheckOutToolStripMenuItem.Text = "Undo";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.importToolStripMenuItem.Text = "Import";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // backupToolStripMenuItem
            // 
            this.backupToolStripMenuItem.Name = "backupToolStripMenuItem";
            this.backupToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.backupToolStripMenuItem.Text = "Backup";
            // 
            // lockToolStripMenuItem
            // 
            this.lockToolStripMenuItem.Name = "lockToolStripMenuItem";
            this.lockToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.lockToolStripMenuItem.Text = "Lock";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.toolStripMenuItem1.Text = "Show History";
            // 
            // addCommentsToolStripMenuItem
            // 
            this.addCommentsToolStripMenuItem.Name = "addCommentsToolStripMenuItem";
            this.addCommentsToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.addCommentsToolStripMenuItem.Text = "Add Comments";
            // 
            // RenameToolStripMenuItem
            // 
            this.RenameToolStripMenuItem.Name = "RenameToolStripMenuItem";
            this.RenameToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.RenameToolStripMenuItem.Text = "Rename";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // PropertiestoolStripMenuItem
            // 
            this.PropertiestoolStripMenuItem.Name = "PropertiestoolStripMenuItem";
            this.PropertiestoolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.PropertiestoolStripMenuItem.Text = "Properties";
            // 
            // contextMenuVersionControl
            // 
            this.contextMenuVersionControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getToolStripMenuItem,
            this.viewToolStripMenuItem1,
            this.compareToolStripMenuItem,
            this.deleteToolStripMenuItem1});
            this.contextMenuVersionControl.Name = "contextMenuVersionControl";
            this.contextMenuVersionControl.Size = new System.Drawing.Size(118, 92);
            // 
            // getToolStripMenuItem
            // 
            this.getToolStripMenuItem.Name = "getToolStripMenuItem";
            this.getToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.getToolStripMenuItem.Text = "Get";
            // 
            // viewToolStripMenuItem1
            // 
            this.viewToolStripMenuItem1.Name = "viewToolStripMenuItem1";
            this.viewToolStripMenuItem1.Size = new System.Drawing.Size(117, 22);
            this.viewToolStripMenuItem1.Text = "View";
            // 
            // compareToolStripMenuItem
            // 
            this.compareToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.compareWithLiveToolStripMenuItem,
            this.compareTwoVersionsToolStripMenuItem});
            this.compareToolStripMenuItem.Name = "compareToolStripMenuItem";
            this.compareToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.compareToolStripMenuItem.Text = "Compare";
            // 
            // compareWithLiveToolStripMenuItem
            // 
            this.compareWithLiveToolStripMenuItem.Name = "compareWithLiveToolStripMenuItem";
            this.compareWithLiveToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.compareWithLiveToolStripMenuItem.Text = "Compare With Live";
            // 
            // compareTwoVersionsToolStripMenuItem
            // 
            this.compareTwoVersionsToolStripMenuItem.Name = "compareTwoVersionsToolStripMenuItem";
            this.compareTwoVersionsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.compareTwoVersionsToolStripMenuItem.Text = "Compare Two Versions";
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(117, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(584, 562);
            this.splitContainer1.SplitterDistance = 32;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.MenuStripTop);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer3.Size = new System.Drawing.Size(582, 30);
            this.splitContainer3.SplitterDistance = 435;
            this.splitContainer3.SplitterWidth = 1;
            this.splitContainer3.TabIndex = 0;
            // 
            // MenuStripTop
            // 
            this.MenuStripTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MenuStripTop.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MenuStripTop.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MenuStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHome,
            this.tsWorkflow,
            this.tsCreate,
            this.tsmiCategorize,
            this.tsmiBackupRestore,
            this.tsmiReports,
            this.tsmiConfiguration,
            this.tsOther,
            this.tsAbout,
            this.tsmiHelp});
            this.MenuStripTop.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.MenuStripTop.Location = new System.Drawing.Point(0, 0);
            this.MenuStripTop.MinimumSize = new System.Drawing.Size(0, 30);
            this.MenuStripTop.Name = "MenuStripTop";
            this.MenuStripTop.Size = new System.Drawing.Size(435, 30);
            this.MenuStripTop.Stretch = false;
            this.MenuStripTop.TabIndex = 0;
            this.MenuStripTop.Text = "menuStrip1";
            this.MenuStripTop.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MenuStripTop_ItemClicked);
            // 
            // tsmiHome
            // 
            this.tsmiHome.BackColor = System.Drawing.Color.Transparent;
            this.tsmiHome.ForeColor = System.Drawing.Color.Black;
            this.tsmiHome.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.home;
            this.tsmiHome.Name = "tsmiHome";
            this.tsmiHome.Size = new System.Drawing.Size(71, 26);
            this.tsmiHome.Text = " Home";
            // 
            // tsWorkflow
            // 
            this.tsWorkflow.BackColor = System.Drawing.Color.Transparent;
            this.tsWorkflow.ForeColor = System.Drawing.Color.Black;
            this.tsWorkflow.Name = "tsWorkflow";
            this.tsWorkflow.Size = new System.Drawing.Size(73, 26);
            this.tsWorkflow.Text = "WorkFlow";
            // 
            // tsCreate
            // 
            this.tsCreate.BackColor = System.Drawing.Color.Transparent;
            this.tsCreate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem22,
            this.toolStripMenuItem23,
            this.tsmiCreateWMIFilter});
            this.tsCreate.ForeColor = System.Drawing.Color.Black;
            this.tsCreate.Name = "tsCreate";
            this.tsCreate.Size = new System.Drawing.Size(55, 26);
            this.tsCreate.Text = "Create";
            // 
            // toolStripMenuItem22
            // 
            this.toolStripMenuItem22.BackColor = System.Drawing.Color.Transparent;
            this.toolStripMenuItem22.Name = "toolStripMenuItem22";
            this.toolStripMenuItem22.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuItem22.Text = "Create GPO";
            // 
            // toolStripMenuItem23
            // 
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            this.toolStripMenuItem23.Size = new System.Drawing.Size(169, 22);
            this.toolStripMenuItem23.Text = "Create Template";
            this.toolStripMenuItem23.Click += new System.EventHandler(this.toolStripMenuItem23_Click);
            // 
            // tsmiCreateWMIFilter
            // 
            this.tsmiCreateWMIFilter.Name = "tsmiCreateWMIFilter";
            this.tsmiCreateWMIFilter.Size = new System.Drawing.Size(169, 22);
            this.tsmiCreateWMIFilter.Text = "Create WMI Filter";
            // 
            // tsmiCategorize
            // 
            this.tsmiCategorize.BackColor = System.Drawing.Color.Transparent;
            this.tsmiCategorize.ForeColor = System.Drawing.Color.Black;
            this.tsmiCategorize.Name = "tsmiCategorize";
            this.tsmiCategorize.Size = new System.Drawing.Size(50, 26);
            this.tsmiCategorize.Text = "Filters";
            // 
            // tsmiBackupRestore
            // 
            this.tsmiBackupRestore.BackColor = System.Drawing.Color.Transparent;
            this.tsmiBackupRestore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBackupall,
            this.tsmiRestoreDeleted,
            this.tsmiRestoreBackup});
            this.tsmiBackupRestore.ForeColor = System.Drawing.Color.Black;
            this.tsmiBackupRestore.Name = "tsmiBackupRestore";
            this.tsmiBackupRestore.Size = new System.Drawing.Size(105, 26);
            this.tsmiBackupRestore.Text = "Backup/Restore";
            // 
            // tsmiBackupall
            // 
            this.tsmiBackupall.Name = "tsmiBackupall";
            this.tsmiBackupall.Size = new System.Drawing.Size(206, 22);
            this.tsmiBackupall.Text = "Backup All GPOs";
            // 
            // tsmiRestoreDeleted
            // 
            this.tsmiRestoreDeleted.Name = "tsmiRestoreDeleted";
            this.tsmiRestoreDeleted.Size = new System.Drawing.Size(206, 22);
            this.tsmiRestoreDeleted.Text = "Restore Deleted GPOs";
            // 
            // tsmiRestoreBackup
            // 
            this.tsmiRestoreBackup.Name = "tsmiRestoreBackup";
            this.tsmiRestoreBackup.Size = new System.Drawing.Size(206, 22);
            this.tsmiRestoreBackup.Text = "Restore All From Backup";
            // 
            // tsmiReports
            // 
            this.tsmiReports.BackColor = System.Drawing.Color.Transparent;
            this.tsmiReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem24,
            this.tsmiShowReports,
            this.tsmiDomainLinkedGPO,
            this.tsmiSiteLinkedGPOs,
            this.tsmiOULinkedGPO,
            this.tsmiAllLinkedGPOs,
            this.tsmiUnlinkedGPOs,
            this.tsmiGPOBlockedInheritanceContainers,
            this.tsmiComputerSettingsDisabledGPOs,
            this.tsmiUserSettingsDisabledGPOs,
            this.tsmiAllSettingsDisabledGPOs,
            this.tsmiDeleteGPOAudit,
            this.tsmiShowGPOAudit});
            this.tsmiReports.ForeColor = System.Drawing.Color.Black;
            this.tsmiReports.Name = "tsmiReports";
            this.tsmiReports.Size = new System.Drawing.Size(61, 26);
            this.tsmiReports.Text = "Reports";
            // 
            // toolStripMenuItem24
            // 
            this.toolStripMenuItem24.Name = "toolStripMenuItem24";
            this.toolStripMenuItem24.Size = new System.Drawing.Size(271, 22);
            this.toolStripMenuItem24.Text = "Save All GPO Reports";
            // 
            // tsmiShowReports
            // 
            this.tsmiShowReports.Name = "tsmiShowReports";
            this.tsmiShowReports.Size = new System.Drawing.Size(271, 22);
            this.tsmiShowReports.Text = "Show Reports";
            // 
            // tsmiDomainLinkedGPO
            // 
            this.tsmiDomainLinkedGPO.Name = "tsmiDomainLinkedGPO";
            this.tsmiDomainLinkedGPO.Size = new System.Drawing.Size(271, 22);
            this.tsmiDomainLinkedGPO.Text = "Domain Linked GPOs";
            // 
            // tsmiSiteLinkedGPOs
            // 
            this.tsmiSiteLinkedGPOs.Name = "tsmiSiteLinkedGPOs";
            this.tsmiSiteLinkedGPOs.Size = new System.Drawing.Size(271, 22);
            this.tsmiSiteLinkedGPOs.Text = "Site Linked GPOs";
            // 
            // tsmiOULinkedGPO
            // 
            this.tsmiOULinkedGPO.Name = "tsmiOULinkedGPO";
            this.tsmiOULinkedGPO.Size = new System.Drawing.Size(271, 22);
            this.tsmiOULinkedGPO.Text = "OU Linked GPOs";
            // 
            // tsmiAllLinkedGPOs
            // 
            this.tsmiAllLinkedGPOs.Name = "tsmiAllLinkedGPOs";
            this.tsmiAllLinkedGPOs.Size = new System.Drawing.Size(271, 22);
            this.tsmiAllLinkedGPOs.Text = "All Linked GPOs";
            // 
            // tsmiUnlinkedGPOs
            // 
            this.tsmiUnlinkedGPOs.Name = "tsmiUnlinkedGPOs";
            this.tsmiUnlinkedGPOs.Size = new System.Drawing.Size(271, 22);
            this.tsmiUnlinkedGPOs.Text = "Unlinked GPOs";
            // 
            // tsmiGPOBlockedInheritanceContainers
            // 
            this.tsmiGPOBlockedInheritanceContainers.Name = "tsmiGPOBlockedInheritanceContainers";
            this.tsmiGPOBlockedInheritanceContainers.Size = new System.Drawing.Size(271, 22);
            this.tsmiGPOBlockedInheritanceContainers.Text = "GPO Blocked Inheritance Containers";
            // 
            // tsmiComputerSettingsDisabledGPOs
            // 
            this.tsmiComputerSettingsDisabledGPOs.Name = "tsmiComputerSettingsDisabledGPOs";
            this.tsmiComputerSettingsDisabledGPOs.Size = new System.Drawing.Size(271, 22);
            this.tsmiComputerSettingsDisabledGPOs.Text = "Computer Settings Disabled GPOs";
            // 
            // tsmiUserSettingsDisabledGPOs
            // 
            this.tsmiUserSettingsDisabledGPOs.Name = "tsmiUserSettingsDisabledGPOs";
            this.tsmiUserSettingsDisabledGPOs.Size = new System.Drawing.Size(271, 22);
            this.tsmiUserSettingsDisabledGPOs.Text = "User Settings Disabled GPOs";
            // 
            // tsmiAllSettingsDisabledGPOs
            // 
            this.tsmiAllSettingsDisabledGPOs.Name = "tsmiAllSettingsDisabledGPOs";
            this.tsmiAllSettingsDisabledGPOs.Size = new System.Drawing.Size(271, 22);
            this.tsmiAllSettingsDisabledGPOs.Text = "All Settings Disabled GPOs";
            // 
            // tsmiDeleteGPOAudit
            // 
            this.tsmiDeleteGPOAudit.Name = "tsmiDeleteGPOAudit";
            this.tsmiDeleteGPOAudit.Size = new System.Drawing.Size(271, 22);
            this.tsmiDeleteGPOAudit.Text = "Delete Audit Reports";
            // 
            // tsmiConfiguration
            // 
            this.tsmiConfiguration.BackColor = System.Drawing.Color.Transparent;
            this.tsmiConfiguration.ForeColor = System.Drawing.Color.Black;
            this.tsmiConfiguration.Name = "tsmiConfiguration";
            this.tsmiConfiguration.Size = new System.Drawing.Size(91, 26);
            this.tsmiConfiguration.Text = "Configuration";
            // 
            // tsOther
            // 
            this.tsOther.BackColor = System.Drawing.Color.Transparent;
            this.tsOther.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelegation,
            this.tsRSOP,
            this.tsmiRSOPCompare,
            this.tsmiMigration,
            this.tsmiGrantPermonALL,
            this.toolStripMenuItem25,
            this.tsmiImpMigData,
            this.tsComparer,
            this.tsGPUpdate});
            this.tsOther.ForeColor = System.Drawing.Color.Black;
            this.tsOther.Name = "tsOther";
            this.tsOther.Size = new System.Drawing.Size(46, 26);
            this.tsOther.Text = "More";
            // 
            // tsmiDelegation
            // 
            this.tsmiDelegation.BackColor = System.Drawing.Color.Transparent;
            this.tsmiDelegation.Name = "tsmiDelegation";
            this.tsmiDelegation.Size = new System.Drawing.Size(231, 22);
            this.tsmiDelegation.Text = "Delegation";
            // 
            // tsRSOP
            // 
            this.tsRSOP.Name = "tsRSOP";
            this.tsRSOP.Size = new System.Drawing.Size(231, 22);
            this.tsRSOP.Text = "RSOP";
            // 
            // tsmiRSOPCompare
            // 
            this.tsmiRSOPCompare.Name = "tsmiRSOPCompare";
            this.tsmiRSOPCompare.Size = new System.Drawing.Size(231, 22);
            this.tsmiRSOPCompare.Text = "RSOP Compare";
            // 
            // tsmiMigration
            // 
            this.tsmiMigration.Name = "tsmiMigration";
            this.tsmiMigration.Size = new System.Drawing.Size(231, 22);
            this.tsmiMigration.Text = "Open Migration Table Editor";
            // 
            // tsmiGrantPermonALL
            // 
            this.tsmiGrantPermonALL.Name = "tsmiGrantPermonALL";
            this.tsmiGrantPermonALL.Size = new System.Drawing.Size(231, 22);
            this.tsmiGrantPermonALL.Text = "Grant Permission on All GPOs";
            // 
            // toolStripMenuItem25
            // 
            this.toolStripMenuItem25.Name = "toolStripMenuItem25";
            this.toolStripMenuItem25.Size = new System.Drawing.Size(231, 22);
            this.toolStripMenuItem25.Text = "Export Migration Data";
            // 
            // tsmiImpMigData
            // 
            this.tsmiImpMigData.Name = "tsmiImpMigData";
            this.tsmiImpMigData.Size = new System.Drawing.Size(231, 22);
            this.tsmiImpMigData.Text = "Import Migration Data";
            // 
            // tsComparer
            // 
            this.tsComparer.Name = "tsComparer";
            this.tsComparer.Size = new System.Drawing.Size(231, 22);
            this.tsComparer.Text = "Comparer";
            // 
            // tsGPUpdate
            // 
            this.tsGPUpdate.Name = "tsGPUpdate";
            this.tsGPUpdate.Size = new System.Drawing.Size(231, 22);
            this.tsGPUpdate.Text = "GP Update";
            // 
            // tsAbout
            // 
            this.tsAbout.BackColor = System.Drawing.Color.Transparent;
            this.tsAbout.ForeColor = System.Drawing.Color.Black;
            this.tsAbout.Name = "tsAbout";
            this.tsAbout.Size = new System.Drawing.Size(53, 26);
            this.tsAbout.Text = "About";
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.BackColor = System.Drawing.Color.Transparent;
            this.tsmiHelp.ForeColor = System.Drawing.Color.White;
            this.tsmiHelp.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Help_icon;
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(28, 26);
            this.tsmiHelp.Text = "";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.logo2;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(146, 30);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContDetails);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer2.Panel2.Controls.Add(this.progressBarBottom);
            this.splitContainer2.Panel2MinSize = 15;
            this.splitContainer2.Size = new System.Drawing.Size(582, 527);
            this.splitContainer2.SplitterDistance = 511;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContDetails
            // 
            this.splitContDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContDetails.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContDetails.IsSplitterFixed = true;
            this.splitContDetails.Location = new System.Drawing.Point(0, 0);
            this.splitContDetails.Name = "splitContDetails";
            this.splitContDetails.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContDetails.Panel1
            // 
            this.splitContDetails.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContDetails.Panel1.Controls.Add(this.pnlMasterGrid);
            // 
            // splitContDetails.Panel2
            // 
            this.splitContDetails.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContDetails.Panel2.Controls.Add(this.tableLayoutPanel5);
            this.splitContDetails.Panel2MinSize = 40;
            this.splitContDetails.Size = new System.Drawing.Size(582, 511);
            this.splitContDetails.SplitterDistance = 435;
            this.splitContDetails.SplitterWidth = 3;
            this.splitContDetails.TabIndex = 0;
            // 
            // pnlMasterGrid
            // 
            this.pnlMasterGrid.Controls.Add(this.splitContainer4);
            this.pnlMasterGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMasterGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlMasterGrid.Name = "pnlMasterGrid";
            this.pnlMasterGrid.Size = new System.Drawing.Size(582, 435);
            this.pnlMasterGrid.TabIndex = 0;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer4.IsSplitterFixed = true;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.tableLayoutPanel4);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer4.Panel2.Controls.Add(this.tableLayoutGrid);
            this.splitContainer4.Size = new System.Drawing.Size(582, 435);
            this.splitContainer4.SplitterDistance = 35;
            this.splitContainer4.SplitterWidth = 1;
            this.splitContainer4.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 344F));
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel6, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.toolStrip2, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.MinimumSize = new System.Drawing.Size(0, 30);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(582, 35);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 3;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel6.Controls.Add(this.button1, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.txtMainSearch, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.cBoxSearch, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(238, 3);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0, 3, 3, 2);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(341, 30);
            this.tableLayoutPanel6.TabIndex = 8;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.button1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.search;
            this.button1.Location = new System.Drawing.Point(314, 3);
            this.button1.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 8;
            this.button1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtMainSearch
            // 
            this.txtMainSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMainSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtMainSearch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMainSearch.ForeColor = System.Drawing.Color.Black;
            this.txtMainSearch.Location = new System.Drawing.Point(3, 6);
            this.txtMainSearch.Name = "txtMainSearch";
            this.txtMainSearch.Size = new System.Drawing.Size(200, 21);
            this.txtMainSearch.SpecialAttr = null;
            this.txtMainSearch.TabIndex = 4;
            this.txtMainSearch.Text = "Search..";
            this.txtMainSearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtMainSearch_MouseClick);
            this.txtMainSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMainSearch_KeyPress);
            // 
            // cBoxSearch
            // 
            this.cBoxSearch.BorderColor = System.Drawing.Color.Black;
            this.cBoxSearch.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.cBoxSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cBoxSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cBoxSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cBoxSearch.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cBoxSearch.ForeColor = System.Drawing.Color.Black;
            this.cBoxSearch.FormattingEnabled = true;
            this.cBoxSearch.Items.AddRange(new object[] {
            "Name",
            "Settings"});
            this.cBoxSearch.Location = new System.Drawing.Point(209, 6);
            this.cBoxSearch.Name = "cBoxSearch";
            this.cBoxSearch.Size = new System.Drawing.Size(94, 21);
            this.cBoxSearch.SpecialAttr = null;
            this.cBoxSearch.TabIndex = 7;
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsEdit,
            this.tsLock,
            this.tsCloak,
            this.tsCompare,
            this.tsScheduleBackup,
            this.tsDelete,
            this.tsRefresh});
            this.toolStrip2.Location = new System.Drawing.Point(200, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(38, 35);
            this.toolStrip2.TabIndex = 4;
            this.toolStrip2.Text = "toolStrip2";
            this.toolStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip2_ItemClicked);
            // 
            // tsEdit
            // 
            this.tsEdit.BackColor = System.Drawing.Color.Transparent;
            this.tsEdit.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Files_Edit_file_icon;
            this.tsEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEdit.Name = "tsEdit";
            this.tsEdit.Size = new System.Drawing.Size(45, 20);
            this.tsEdit.Text = "Edit";
            // 
            // tsLock
            // 
            this.tsLock.BackColor = System.Drawing.Color.Transparent;
            this.tsLock.Image = ((System.Drawing.Image)(resources.GetObject("tsLock.Image")));
            this.tsLock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLock.Name = "tsLock";
            this.tsLock.Size = new System.Drawing.Size(48, 20);
            this.tsLock.Text = "Lock";
            // 
            // tsCloak
            // 
            this.tsCloak.BackColor = System.Drawing.Color.Transparent;
            this.tsCloak.Image = ((System.Drawing.Image)(resources.GetObject("tsCloak.Image")));
            this.tsCloak.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCloak.Name = "tsCloak";
            this.tsCloak.Size = new System.Drawing.Size(53, 20);
            this.tsCloak.Text = "Cloak";
            // 
            // tsCompare
            // 
            this.tsCompare.BackColor = System.Drawing.Color.Transparent;
            this.tsCompare.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.compare_btn_small;
            this.tsCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCompare.Name = "tsCompare";
            this.tsCompare.Size = new System.Drawing.Size(70, 20);
            this.tsCompare.Text = "Compare";
            this.tsCompare.Click += new System.EventHandler(this.tsCompare_Click);
            // 
            // tsScheduleBackup
            // 
            this.tsScheduleBackup.BackColor = System.Drawing.Color.Transparent;
            this.tsScheduleBackup.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.App_clock_icon;
            this.tsScheduleBackup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsScheduleBackup.Name = "tsScheduleBackup";
            this.tsScheduleBackup.Size = new System.Drawing.Size(107, 20);
            this.tsScheduleBackup.Text = "Schedule Backup";
            // 
            // tsDelete
            // 
            this.tsDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsDelete.Image")));
            this.tsDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDelete.Name = "tsDelete";
            this.tsDelete.Size = new System.Drawing.Size(58, 20);
            this.tsDelete.Text = "Delete";
            this.tsDelete.Click += new System.EventHandler(this.tsDelete_Click);
            // 
            // tsRefresh
            // 
            this.tsRefresh.BackColor = System.Drawing.Color.Transparent;
            this.tsRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsRefresh.Image")));
            this.tsRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRefresh.Name = "tsRefresh";
            this.tsRefresh.Size = new System.Drawing.Size(65, 20);
            this.tsRefresh.Text = "Refresh";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.lblMasterGridHeader, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblConnectedName, 0, 1);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(194, 25);
            this.tableLayoutPanel3.TabIndex = 5;
            // 
            // lblMasterGridHeader
            // 
            this.lblMasterGridHeader.AutoSize = true;
            this.lblMasterGridHeader.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMasterGridHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMasterGridHeader.ForeColor = System.Drawing.Color.Black;
            this.lblMasterGridHeader.Location = new System.Drawing.Point(3, 0);
            this.lblMasterGridHeader.Name = "lblMasterGridHeader";
            this.lblMasterGridHeader.Size = new System.Drawing.Size(169, 12);
            this.lblMasterGridHeader.SpecialAttr = null;
            this.lblMasterGridHeader.TabIndex = 1;
            this.lblMasterGridHeader.Text = "Domain Group Policy Objects";
            // 
            // lblConnectedName
            // 
            this.lblConnectedName.BackColor = System.Drawing.Color.Transparent;
            this.lblConnectedName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblConnectedName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblConnectedName.ForeColor = System.Drawing.Color.Black;
            this.lblConnectedName.Location = new System.Drawing.Point(3, 12);
            this.lblConnectedName.Name = "lblConnectedName";
            this.lblConnectedName.Size = new System.Drawing.Size(188, 13);
            this.lblConnectedName.SpecialAttr = null;
            this.lblConnectedName.TabIndex = 2;
            this.lblConnectedName.Text = "Name";
            // 
            // tableLayoutGrid
            // 
            this.tableLayoutGrid.ColumnCount = 1;
            this.tableLayoutGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutGrid.Controls.Add(this.grdMasterGpoControl, 0, 0);
            this.tableLayoutGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutGrid.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutGrid.Name = "tableLayoutGrid";
            this.tableLayoutGrid.RowCount = 1;
            this.tableLayoutGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutGrid.Size = new System.Drawing.Size(582, 399);
            this.tableLayoutGrid.TabIndex = 0;
            // 
            // grdMasterGpoControl
            // 
            this.grdMasterGpoControl.AllowUserToAddRows = false;
            this.grdMasterGpoControl.AllowUserToDeleteRows = false;
            this.grdMasterGpoControl.AllowUserToResizeRows = false;
            this.grdMasterGpoControl.BackgroundColor = System.Drawing.Color.White;
            this.grdMasterGpoControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdMasterGpoControl.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMasterGpoControl.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMasterGpoControl.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdMasterGpoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMasterGpoControl.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grdMasterGpoControl.ReadOnly = true;
            this.grdMasterGpoControl.GridColor = System.Drawing.Color.White;
            this.grdMasterGpoControl.Location = new System.Drawing.Point(1, 1);
            this.grdMasterGpoControl.Margin = new System.Windows.Forms.Padding(1);
            this.grdMasterGpoControl.MinimumSize = new System.Drawing.Size(0, 50);
            this.grdMasterGpoControl.Name = "grdMasterGpoControl";
            this.grdMasterGpoControl.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMasterGpoControl.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdMasterGpoControl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMasterGpoControl.Size = new System.Drawing.Size(580, 397);
            this.grdMasterGpoControl.TabIndex = 6;
            this.grdMasterGpoControl.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grdMasterGpoControl_DataError);
            this.grdMasterGpoControl.SelectionChanged += new System.EventHandler(this.grdMasterGpoControl_SelectionChanged);
            this.grdMasterGpoControl.DoubleClick += new System.EventHandler(this.grdMasterGpoControl_DoubleClick);
            this.grdMasterGpoControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMasterGpoControl_MouseDown);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.pnlDetails, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel7, 0, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel5.MinimumSize = new System.Drawing.Size(0, 35);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.36364F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 63.63636F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(582, 73);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // pnlDetails
            // 
            this.pnlDetails.BackColor = System.Drawing.Color.GhostWhite;
            this.pnlDetails.Controls.Add(this.splitContainerGPODetails);
            this.pnlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetails.Location = new System.Drawing.Point(3, 29);
            this.pnlDetails.Name = "pnlDetails";
            this.pnlDetails.Size = new System.Drawing.Size(576, 41);
            this.pnlDetails.TabIndex = 7;
            // 
            // splitContainerGPODetails
            // 
            this.splitContainerGPODetails.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainerGPODetails.IsSplitterFixed = true;
            this.splitContainerGPODetails.Location = new System.Drawing.Point(0, 0);
            this.splitContainerGPODetails.Name = "splitContainerGPODetails";
            this.splitContainerGPODetails.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerGPODetails.Panel1
            // 
            this.splitContainerGPODetails.Panel1.Controls.Add(this.lblVersions);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.label4);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.lblComments);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.label6);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.lblDomain);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.label5);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.lblStatus);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.label9);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.lblOwner);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.label7);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.lblUniqueId);
            this.splitContainerGPODetails.Panel1.Controls.Add(this.label2);
            // 
            // splitContainerGPODetails.Panel2
            // 
            this.splitContainerGPODetails.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainerGPODetails.Panel2.Controls.Add(this.lblNoofRecords);
            this.splitContainerGPODetails.Panel2.Controls.Add(this.gpM_Label3);
            this.splitContainerGPODetails.Panel2.Controls.Add(this.gpM_Label2);
            this.splitContainerGPODetails.Size = new System.Drawing.Size(576, 90);
            this.splitContainerGPODetails.SplitterDistance = 46;
            this.splitContainerGPODetails.TabIndex = 12;
            // 
            // lblVersions
            // 
            this.lblVersions.AutoSize = true;
            this.lblVersions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblVersions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersions.ForeColor = System.Drawing.Color.Black;
            this.lblVersions.Location = new System.Drawing.Point(558, -1);
            this.lblVersions.Name = "lblVersions";
            this.lblVersions.Size = new System.Drawing.Size(13, 13);
            this.lblVersions.SpecialAttr = null;
            this.lblVersions.TabIndex = 23;
            this.lblVersions.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(31, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.SpecialAttr = null;
            this.label4.TabIndex = 10;
            this.label4.Text = "Comments :";
            // 
            // lblComments
            // 
            this.lblComments.AutoSize = true;
            this.lblComments.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblComments.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblComments.ForeColor = System.Drawing.Color.Black;
            this.lblComments.Location = new System.Drawing.Point(98, 23);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(0, 13);
            this.lblComments.SpecialAttr = null;
            this.lblComments.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(503, -1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(54, 13);
            this.label6.SpecialAttr = null;
            this.label6.TabIndex = 22;
            this.label6.Text = "Versions :";
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDomain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomain.ForeColor = System.Drawing.Color.Black;
            this.lblDomain.Location = new System.Drawing.Point(396, -1);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(42, 13);
            this.lblDomain.SpecialAttr = null;
            this.lblDomain.TabIndex = 21;
            this.lblDomain.Text = "Domain";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(341, -1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.SpecialAttr = null;
            this.label5.TabIndex = 20;
            this.label5.Text = "Domain   :";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(396, 14);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(38, 13);
            this.lblStatus.SpecialAttr = null;
            this.lblStatus.TabIndex = 19;
            this.lblStatus.Text = "Status";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(341, 14);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 13);
            this.label9.SpecialAttr = null;
            this.label9.TabIndex = 18;
            this.label9.Text = "Status    :";
            // 
            // lblOwner
            // 
            this.lblOwner.AutoSize = true;
            this.lblOwner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblOwner.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOwner.ForeColor = System.Drawing.Color.Black;
            this.lblOwner.Location = new System.Drawing.Point(98, 11);
            this.lblOwner.Name = "lblOwner";
            this.lblOwner.Size = new System.Drawing.Size(39, 13);
            this.lblOwner.SpecialAttr = null;
            this.lblOwner.TabIndex = 17;
            this.lblOwner.Text = "Owner";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(31, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.SpecialAttr = null;
            this.label7.TabIndex = 16;
            this.label7.Text = "Owner       :";
            // 
            // lblUniqueId
            // 
            this.lblUniqueId.AutoSize = true;
            this.lblUniqueId.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblUniqueId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUniqueId.ForeColor = System.Drawing.Color.Black;
            this.lblUniqueId.Location = new System.Drawing.Point(98, -2);
            this.lblUniqueId.Name = "lblUniqueId";
            this.lblUniqueId.Size = new System.Drawing.Size(53, 13);
            this.lblUniqueId.SpecialAttr = null;
            this.lblUniqueId.TabIndex = 15;
            this.lblUniqueId.Text = "Unique Id";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(32, -2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.SpecialAttr = null;
            this.label2.TabIndex = 14;
            this.label2.Text = "Unique Id  :";
            // 
            // lblNoofRecords
            // 
            this.lblNoofRecords.AutoSize = true;
            this.lblNoofRecords.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblNoofRecords.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblNoofRecords.ForeColor = System.Drawing.Color.Black;
            this.lblNoofRecords.Location = new System.Drawing.Point(401, 7);
            this.lblNoofRecords.Name = "lblNoofRecords";
            this.lblNoofRecords.Size = new System.Drawing.Size(11, 13);
            this.lblNoofRecords.SpecialAttr = null;
            this.lblNoofRecords.TabIndex = 2;
            this.lblNoofRecords.Text = "-";
            // 
            // gpM_Label3
            // 
            this.gpM_Label3.AutoSize = true;
            this.gpM_Label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Label3.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label3.Location = new System.Drawing.Point(285, 7);
            this.gpM_Label3.Name = "gpM_Label3";
            this.gpM_Label3.Size = new System.Drawing.Size(110, 13);
            this.gpM_Label3.SpecialAttr = null;
            this.gpM_Label3.TabIndex = 1;
            this.gpM_Label3.Text = "Total No. of Records:";
            // 
            // gpM_Label2
            // 
            this.gpM_Label2.AutoSize = true;
            this.gpM_Label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gpM_Label2.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label2.Location = new System.Drawing.Point(32, 6);
            this.gpM_Label2.Name = "gpM_Label2";
            this.gpM_Label2.Size = new System.Drawing.Size(247, 13);
            this.gpM_Label2.SpecialAttr = null;
            this.gpM_Label2.TabIndex = 0;
            this.gpM_Label2.Text = "Please Click the above + icon to show GPO Details";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tableLayoutPanel7.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel7.ColumnCount = 3;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 399F));
            this.tableLayoutPanel7.Controls.Add(this.gpM_Label1, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblCollapse, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblCopyRight, 2, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(582, 26);
            this.tableLayoutPanel7.TabIndex = 8;
            // 
            // gpM_Label1
            // 
            this.gpM_Label1.AutoSize = true;
            this.gpM_Label1.BackColor = System.Drawing.Color.Transparent;
            this.gpM_Label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.gpM_Label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gpM_Label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gpM_Label1.ForeColor = System.Drawing.Color.Black;
            this.gpM_Label1.Location = new System.Drawing.Point(39, 3);
            this.gpM_Label1.Name = "gpM_Label1";
            this.gpM_Label1.Size = new System.Drawing.Size(121, 20);
            this.gpM_Label1.SpecialAttr = null;
            this.gpM_Label1.TabIndex = 2;
            this.gpM_Label1.Text = "Selected GPO Details";
            this.gpM_Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCollapse
            // 
            this.lblCollapse.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblCollapse.AutoSize = true;
            this.lblCollapse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.lblCollapse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCollapse.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCollapse.ForeColor = System.Drawing.Color.Black;
            this.lblCollapse.Location = new System.Drawing.Point(10, 3);
            this.lblCollapse.Margin = new System.Windows.Forms.Padding(0);
            this.lblCollapse.Name = "lblCollapse";
            this.lblCollapse.Size = new System.Drawing.Size(16, 16);
            this.lblCollapse.TabIndex = 0;
            this.lblCollapse.Text = "+";
            this.lblCollapse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCollapse.Click += new System.EventHandler(this.lblCollapse_Click);
            this.lblCollapse.DoubleClick += new System.EventHandler(this.lblCollapse_DoubleClick);
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.AutoSize = true;
            this.lblCopyRight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyRight.Location = new System.Drawing.Point(183, 3);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(235, 13);
            this.lblCopyRight.TabIndex = 3;
            this.lblCopyRight.Text = "Non Commercial License - Not For Resale";
            this.lblCopyRight.Visible = false;
            // 
            // progressBarBottom
            // 
            this.progressBarBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarBottom.Location = new System.Drawing.Point(0, 0);
            this.progressBarBottom.Name = "progressBarBottom";
            this.progressBarBottom.Size = new System.Drawing.Size(582, 15);
            this.progressBarBottom.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarBottom.TabIndex = 9;
            // 
            // tsSearchFolder
            // 
            this.tsSearchFolder.Name = "tsSearchFolder";
            this.tsSearchFolder.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(47, 22);
            this.toolStripButton2.Text = "Edit";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.info;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(80, 22);
            this.toolStripButton3.Text = "WorkFlow";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.lock_btn_s;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton4.Text = "Lock";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.info;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(117, 22);
            this.toolStripButton5.Text = "Schedule Backup";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.GpoContainer;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(78, 22);
            this.toolStripSplitButton1.Text = "Restore";
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.edit_samll;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(82, 22);
            this.toolStripButton6.Text = "Templates";
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.d_arrow;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(66, 22);
            this.toolStripButton7.Text = "Refresh";
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Common;
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(72, 20);
            this.toolStripButton8.Text = "Connect";
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(31, 22);
            this.toolStripButton9.Text = "Edit";
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(64, 22);
            this.toolStripButton10.Text = "WorkFlow";
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton11.Text = "Lock";
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(101, 22);
            this.toolStripButton12.Text = "Schedule Backup";
            // 
            // toolStripSplitButton2
            // 
            this.toolStripSplitButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton2.Name = "toolStripSplitButton2";
            this.toolStripSplitButton2.Size = new System.Drawing.Size(62, 22);
            this.toolStripSplitButton2.Text = "Restore";
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(66, 22);
            this.toolStripButton13.Text = "Templates";
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Size = new System.Drawing.Size(50, 22);
            this.toolStripButton14.Text = "Refresh";
            // 
            // toolStripButton15
            // 
            this.toolStripButton15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton15.Name = "toolStripButton15";
            this.toolStripButton15.Size = new System.Drawing.Size(56, 19);
            this.toolStripButton15.Text = "Connect";
            // 
            // toolStripButton16
            // 
            this.toolStripButton16.Name = "toolStripButton16";
            this.toolStripButton16.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton18
            // 
            this.toolStripButton18.Name = "toolStripButton18";
            this.toolStripButton18.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripSplitButton3
            // 
            this.toolStripSplitButton3.Name = "toolStripSplitButton3";
            this.toolStripSplitButton3.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripSplitButton4
            // 
            this.toolStripSplitButton4.Name = "toolStripSplitButton4";
            this.toolStripSplitButton4.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripButton20
            // 
            this.toolStripButton20.Name = "toolStripButton20";
            this.toolStripButton20.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton21
            // 
            this.toolStripButton21.Name = "toolStripButton21";
            this.toolStripButton21.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton22
            // 
            this.toolStripButton22.Name = "toolStripButton22";
            this.toolStripButton22.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripButton23
            // 
            this.toolStripButton23.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton23.Name = "toolStripButton23";
            this.toolStripButton23.Size = new System.Drawing.Size(31, 22);
            this.toolStripButton23.Text = "Edit";
            // 
            // toolStripButton24
            // 
            this.toolStripButton24.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton24.Name = "toolStripButton24";
            this.toolStripButton24.Size = new System.Drawing.Size(64, 22);
            this.toolStripButton24.Text = "WorkFlow";
            // 
            // toolStripButton25
            // 
            this.toolStripButton25.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton25.Name = "toolStripButton25";
            this.toolStripButton25.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton25.Text = "Lock";
            // 
            // toolStripButton26
            // 
            this.toolStripButton26.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton26.Name = "toolStripButton26";
            this.toolStripButton26.Size = new System.Drawing.Size(101, 22);
            this.toolStripButton26.Text = "Schedule Backup";
            // 
            // toolStripSplitButton5
            // 
            this.toolStripSplitButton5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem16,
            this.toolStripMenuItem17});
            this.toolStripSplitButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton5.Name = "toolStripSplitButton5";
            this.toolStripSplitButton5.Size = new System.Drawing.Size(62, 22);
            this.toolStripSplitButton5.Text = "Restore";
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem16.Text = "Restore Backup";
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem17.Text = "Restore Deleted";
            // 
            // toolStripSplitButton6
            // 
            this.toolStripSplitButton6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem18,
            this.toolStripMenuItem19,
            this.toolStripMenuItem20,
            this.toolStripMenuItem21});
            this.toolStripSplitButton6.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.search_picker;
            this.toolStripSplitButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton6.Name = "toolStripSplitButton6";
            this.toolStripSplitButton6.Size = new System.Drawing.Size(110, 22);
            this.toolStripSplitButton6.Text = "Search Folder";
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(141, 22);
            this.toolStripMenuItem18.Text = "Locked";
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Size = new System.Drawing.Size(141, 22);
            this.toolStripMenuItem19.Text = "Cloaked";
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Size = new System.Drawing.Size(141, 22);
            this.toolStripMenuItem20.Text = "Unlinked Gpos";
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Size = new System.Drawing.Size(141, 22);
            this.toolStripMenuItem21.Text = "Checked OUT";
            // 
            // toolStripButton27
            // 
            this.toolStripButton27.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton27.Name = "toolStripButton27";
            this.toolStripButton27.Size = new System.Drawing.Size(66, 22);
            this.toolStripButton27.Text = "Templates";
            // 
            // toolStripButton28
            // 
            this.toolStripButton28.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton28.Name = "toolStripButton28";
            this.toolStripButton28.Size = new System.Drawing.Size(50, 22);
            this.toolStripButton28.Text = "Refresh";
            // 
            // toolStripButton29
            // 
            this.toolStripButton29.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton29.Name = "toolStripButton29";
            this.toolStripButton29.Size = new System.Drawing.Size(56, 19);
            this.toolStripButton29.Text = "Connect";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem6.Text = "Locked";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem7.Text = "Cloaked";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem8.Text = "Unlinked Gpos";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem9.Text = "Checked OUT";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem2.Text = "Locked";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem3.Text = "Cloaked";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem4.Text = "Unlinked Gpos";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem5.Text = "Checked OUT";
            // 
            // tsmiShowGPOAudit
            // 
            this.tsmiShowGPOAudit.Name = "tsmiShowGPOAudit";
            this.tsmiShowGPOAudit.Size = new System.Drawing.Size(271, 22);
            this.tsmiShowGPOAudit.Text = "Show Audit Reports";
            // 
            // bgWorkerOnLoad
            // 
            this.bgWorkerOnLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerOnLoad_DoWork);
            this.bgWorkerOnLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerOnLoad_RunWorkerCompleted);
            // 
            // ExtensionMasterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ExtensionMasterControl";
            this.Size = new System.Drawing.Size(584, 562);
            this.ParentChanged += new System.EventHandler(this.Extension_Master_Control_ParentChanged);
            this.contextMenuMasterControl.ResumeLayout(false);
            this.contextMenuVersionControl.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.MenuStripTop.ResumeLayout(false);
            this.MenuStripTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContDetails.Panel1.ResumeLayout(false);
            this.splitContDetails.Panel2.ResumeLayout(false);
            this.splitContDetails.ResumeLayout(false);
            this.pnlMasterGrid.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMasterGpoControl)).EndInit();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.pnlDetails.ResumeLayout(false);
            this.splitContainerGPODetails.Panel1.ResumeLayout(false);
            this.splitContainerGPODetails.Panel1.PerformLayout();
            this.splitContainerGPODetails.Panel2.ResumeLayout(false);
            this.splitContainerGPODetails.Panel2.PerformLayout();
            this.splitContainerGPODetails.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuMasterControl;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkinToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoCheckOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuVersionControl;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem compareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem compareWithLiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compareTwoVersionsToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContDetails;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Panel pnlMasterGrid;
        private System.Windows.Forms.ToolStripMenuItem RenameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PropertiestoolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.ToolStripMenuItem addCommentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripButton toolStripButton22;
        private System.Windows.Forms.ToolStripButton toolStripButton23;
        private System.Windows.Forms.ToolStripButton toolStripButton24;
        private System.Windows.Forms.ToolStripButton toolStripButton25;
        private System.Windows.Forms.ToolStripButton toolStripButton26;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripButton toolStripButton27;
        private System.Windows.Forms.ToolStripButton toolStripButton28;
        private System.Windows.Forms.ToolStripButton toolStripButton29;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripSplitButton tsSearchFolder;
        private System.ComponentModel.BackgroundWorker bgWorkerOnLoad;
        private System.ComponentModel.BackgroundWorker bgWorkerItemAction;
        public System.Windows.Forms.DataGridView grdMasterGpoControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tsEdit;
        private System.Windows.Forms.ToolStripButton tsLock;
        private System.Windows.Forms.ToolStripButton tsCloak;
        private System.Windows.Forms.ToolStripButton tsScheduleBackup;
        private System.Windows.Forms.ToolStripButton tsRefresh;
        private System.Windows.Forms.ToolStripButton tsCompare;
        private System.Windows.Forms.ToolStripMenuItem tsWorkflow;
        private System.Windows.Forms.ToolStripMenuItem tsOther;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfiguration;
        private System.Windows.Forms.ToolStripMenuItem tsAbout;
        private System.Windows.Forms.ToolStripMenuItem tsCreate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackupRestore;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackupall;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiHome;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.ToolStripMenuItem tsmiCategorize;
        private System.Windows.Forms.ToolStripMenuItem tsmiRestoreDeleted;
        private System.Windows.Forms.ToolStripMenuItem tsmiReports;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelegation;
        private System.Windows.Forms.ToolStripMenuItem tsmiMigration;
        private System.Windows.Forms.ToolStripMenuItem tsmiGrantPermonALL;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_MenuStrip MenuStripTop;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowReports;
        private System.Windows.Forms.ToolStripMenuItem tsmiRestoreBackup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem tsmiImpMigData;
        private System.Windows.Forms.ProgressBar progressBarBottom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.ToolStripMenuItem tsmiRSOPCompare;
        private System.Windows.Forms.ToolStripButton tsDelete;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblMasterGridHeader;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblConnectedName;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button button1;
        private System.Windows.Forms.ToolStripMenuItem tsComparer;
        private System.Windows.Forms.ToolStripMenuItem tsRSOP;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox txtMainSearch;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_ComboBox cBoxSearch;
        private System.Windows.Forms.ToolStripMenuItem tsGPUpdate;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGrid;
        private System.Windows.Forms.Panel pnlDetails;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblComments;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label4;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label gpM_Label1;
        private System.Windows.Forms.Label lblCollapse;
        private System.Windows.Forms.SplitContainer splitContainerGPODetails;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblVersions;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label6;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblDomain;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label5;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblStatus;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label9;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblOwner;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label7;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblUniqueId;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label2;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label gpM_Label2;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label lblNoofRecords;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label gpM_Label3;
        private System.Windows.Forms.Label lblCopyRight;
        private System.Windows.Forms.ToolStripMenuItem tsmiDomainLinkedGPO;
        private System.Windows.Forms.ToolStripMenuItem tsmiSiteLinkedGPOs;
        private System.Windows.Forms.ToolStripMenuItem tsmiOULinkedGPO;
        private System.Windows.Forms.ToolStripMenuItem tsmiGPOBlockedInheritanceContainers;
        private System.Windows.Forms.ToolStripMenuItem tsmiComputerSettingsDisabledGPOs;
        private System.Windows.Forms.ToolStripMenuItem tsmiUserSettingsDisabledGPOs;
        private System.Windows.Forms.ToolStripMenuItem tsmiAllSettingsDisabledGPOs;
        private System.Windows.Forms.ToolStripMenuItem tsmiUnlinkedGPOs;
        private System.Windows.Forms.ToolStripMenuItem tsmiAllLinkedGPOs;
        private System.Windows.Forms.ToolStripMenuItem tsmiCreateWMIFilter;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteGPOAudit;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowGPOAudit;
    }
}
