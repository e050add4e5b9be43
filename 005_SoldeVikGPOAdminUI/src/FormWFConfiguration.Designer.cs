namespace SoldeVik.GPOAdmin_UI
{
    partial class FormWFConfiguration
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
            this.label1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.btnSmtpSettings = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.chkEmailNotification = new System.Windows.Forms.CheckBox();
            this.chkWfDisabled = new System.Windows.Forms.CheckBox();
            this.btnSave = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.btnExecuters = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.btnApprovers = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.chkExecutor = new System.Windows.Forms.CheckBox();
            this.chkApprover = new System.Windows.Forms.CheckBox();
            this.chkReq = new System.Windows.Forms.CheckBox();
            this.label2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.pBoxAd = new System.Windows.Forms.PictureBox();
            this.pBoxExecutor = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxAd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxExecutor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(637, 462);
            this.splitContainer1.SplitterDistance = 44;
            this.splitContainer1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(242, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 13);
            this.label1.SpecialAttr = null;
            this.label1.TabIndex = 0;
            this.label1.Text = "WorkFlow Configuration";
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.pictureBox3);
            this.splitContainer2.Panel1.Controls.Add(this.btnSmtpSettings);
            this.splitContainer2.Panel1.Controls.Add(this.chkEmailNotification);
            this.splitContainer2.Panel1.Controls.Add(this.chkWfDisabled);
            this.splitContainer2.Panel1.Controls.Add(this.btnSave);
            this.splitContainer2.Panel1.Controls.Add(this.btnExecuters);
            this.splitContainer2.Panel1.Controls.Add(this.btnApprovers);
            this.splitContainer2.Panel1.Controls.Add(this.chkExecutor);
            this.splitContainer2.Panel1.Controls.Add(this.chkApprover);
            this.splitContainer2.Panel1.Controls.Add(this.chkReq);
            this.splitContainer2.Panel1.Controls.Add(this.label2);
            this.splitContainer2.Panel1.Controls.Add(this.pBoxAd);
            this.splitContainer2.Panel1.Controls.Add(this.pBoxExecutor);
            this.splitContainer2.Panel1.Controls.Add(this.pictureBox2);
            this.splitContainer2.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer2.Panel2.Controls.Add(this.label3);
            this.splitContainer2.Size = new System.Drawing.Size(637, 414);
            this.splitContainer2.SplitterDistance = 251;
            this.splitContainer2.TabIndex = 0;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.workflow;
            this.pictureBox3.Location = new System.Drawing.Point(84, 5);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(491, 77);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 14;
            this.pictureBox3.TabStop = false;
            // 
            // btnSmtpSettings
            // 
            this.btnSmtpSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnSmtpSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSmtpSettings.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnSmtpSettings.ForeColor = System.Drawing.Color.White;
            this.btnSmtpSettings.Location = new System.Drawing.Point(456, 171);
            this.btnSmtpSettings.Name = "btnSmtpSettings";
            this.btnSmtpSettings.Size = new System.Drawing.Size(106, 23);
            this.btnSmtpSettings.TabIndex = 13;
            this.btnSmtpSettings.Text = "SMTP Settings";
            this.btnSmtpSettings.UseVisualStyleBackColor = true;
            this.btnSmtpSettings.Click += new System.EventHandler(this.btnSmtpSettings_Click);
            // 
            // chkEmailNotification
            // 
            this.chkEmailNotification.AutoSize = true;
            this.chkEmailNotification.Location = new System.Drawing.Point(254, 178);
            this.chkEmailNotification.Name = "chkEmailNotification";
            this.chkEmailNotification.Size = new System.Drawing.Size(112, 17);
            this.chkEmailNotification.TabIndex = 12;
            this.chkEmailNotification.Text = "Email Notifications";
            this.chkEmailNotification.UseVisualStyleBackColor = true;
            // 
            // chkWfDisabled
            // 
            this.chkWfDisabled.AutoSize = true;
            this.chkWfDisabled.Location = new System.Drawing.Point(254, 201);
            this.chkWfDisabled.Name = "chkWfDisabled";
            this.chkWfDisabled.Size = new System.Drawing.Size(112, 17);
            this.chkWfDisabled.TabIndex = 11;
            this.chkWfDisabled.Text = "Disable WorkFlow";
            this.chkWfDisabled.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(270, 221);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExecuters
            // 
            this.btnExecuters.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnExecuters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExecuters.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnExecuters.ForeColor = System.Drawing.Color.White;
            this.btnExecuters.Location = new System.Drawing.Point(456, 150);
            this.btnExecuters.Name = "btnExecuters";
            this.btnExecuters.Size = new System.Drawing.Size(106, 23);
            this.btnExecuters.TabIndex = 9;
            this.btnExecuters.Text = "Show Executors";
            this.btnExecuters.UseVisualStyleBackColor = true;
            this.btnExecuters.Click += new System.EventHandler(this.btnExecuters_Click);
            // 
            // btnApprovers
            // 
            this.btnApprovers.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnApprovers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApprovers.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnApprovers.ForeColor = System.Drawing.Color.White;
            this.btnApprovers.Location = new System.Drawing.Point(456, 129);
            this.btnApprovers.Name = "btnApprovers";
            this.btnApprovers.Size = new System.Drawing.Size(106, 23);
            this.btnApprovers.TabIndex = 8;
            this.btnApprovers.Text = "Show Approvers";
            this.btnApprovers.UseVisualStyleBackColor = false;
            this.btnApprovers.Click += new System.EventHandler(this.btnApprovers_Click);
            // 
            // chkExecutor
            // 
            this.chkExecutor.AutoSize = true;
            this.chkExecutor.Location = new System.Drawing.Point(123, 152);
            this.chkExecutor.Name = "chkExecutor";
            this.chkExecutor.Size = new System.Drawing.Size(278, 17);
            this.chkExecutor.TabIndex = 7;
            this.chkExecutor.Text = "Executor The one who executes the approved action";
            this.chkExecutor.UseVisualStyleBackColor = true;
            this.chkExecutor.CheckedChanged += new System.EventHandler(this.chkExecutor_CheckedChanged);
            // 
            // chkApprover
            // 
            this.chkApprover.AutoSize = true;
            this.chkApprover.Checked = true;
            this.chkApprover.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkApprover.Enabled = false;
            this.chkApprover.Location = new System.Drawing.Point(123, 129);
            this.chkApprover.Name = "chkApprover";
            this.chkApprover.Size = new System.Drawing.Size(327, 17);
            this.chkApprover.TabIndex = 6;
            this.chkApprover.Text = "Approver The one who possesses the authority to finalize action";
            this.chkApprover.UseVisualStyleBackColor = true;
            // 
            // chkReq
            // 
            this.chkReq.AutoSize = true;
            this.chkReq.Checked = true;
            this.chkReq.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkReq.Enabled = false;
            this.chkReq.Location = new System.Drawing.Point(123, 106);
            this.chkReq.Name = "chkReq";
            this.chkReq.Size = new System.Drawing.Size(243, 17);
            this.chkReq.TabIndex = 5;
            this.chkReq.Text = "Requester By Default all users are Requesters";
            this.chkReq.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(148, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(366, 13);
            this.label2.SpecialAttr = null;
            this.label2.TabIndex = 4;
            this.label2.Text = "To update the workflow as you desire, check/uncheck the appropriate roles";
            // 
            // pBoxAd
            // 
            this.pBoxAd.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.ad1;
            this.pBoxAd.Location = new System.Drawing.Point(441, 5);
            this.pBoxAd.Name = "pBoxAd";
            this.pBoxAd.Size = new System.Drawing.Size(80, 77);
            this.pBoxAd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pBoxAd.TabIndex = 3;
            this.pBoxAd.TabStop = false;
            this.pBoxAd.Visible = false;
            // 
            // pBoxExecutor
            // 
            this.pBoxExecutor.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Executor1;
            this.pBoxExecutor.Location = new System.Drawing.Point(330, 5);
            this.pBoxExecutor.Name = "pBoxExecutor";
            this.pBoxExecutor.Size = new System.Drawing.Size(105, 77);
            this.pBoxExecutor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pBoxExecutor.TabIndex = 2;
            this.pBoxExecutor.TabStop = false;
            this.pBoxExecutor.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Approver1;
            this.pictureBox2.Location = new System.Drawing.Point(218, 5);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(106, 77);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SoldeVik.GPOAdmin_UI.Properties.Resources.Requester1;
            this.pictureBox1.Location = new System.Drawing.Point(109, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(103, 77);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(635, 157);
            this.label3.SpecialAttr = null;
            this.label3.TabIndex = 0;
            // 
            // FormWFConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(637, 462);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormWFConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WorkFlow Configuration";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxAd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxExecutor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.PictureBox pBoxAd;
        private System.Windows.Forms.PictureBox pBoxExecutor;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button btnExecuters;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button btnApprovers;
        public System.Windows.Forms.CheckBox chkExecutor;
        private System.Windows.Forms.CheckBox chkApprover;
        private System.Windows.Forms.CheckBox chkReq;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label2;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button btnSave;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Label label3;
        public System.Windows.Forms.CheckBox chkWfDisabled;
        private SoldeVik.GPOAdmin_UI.Controls.GPM_Button btnSmtpSettings;
        public System.Windows.Forms.CheckBox chkEmailNotification;
        private System.Windows.Forms.PictureBox pictureBox3;
    }
}
