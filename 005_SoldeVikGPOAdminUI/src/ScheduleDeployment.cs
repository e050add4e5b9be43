namespace SoldeVik.GPOAdmin_UI
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using SoldeVik.GPOAdmin.BEL;
    using SoldeVik.GPOAdmin.Common;
    using SoldeVik.GPOAdmin.Utils;
    using SoldeVik.GPOAdmin_UI.Base;
    using SoldeVik.GPOAdmin_UI.Controls;
    using SoldeVik.GPOAdmin_UI.WorkFlow;
    using SoldeVik.Logger;
    using System.Data.OleDb;
    using System.Data;

    /// <summary>
    /// Dialog that schedules one workflow request, given by WFID and the table holding it, for a
    /// date and time, and records the action in the daily audit file.
    /// </summary>
    public class ScheduleDeployment : BaseForm
    {
        private IContainer components = null;
        private Controls.GPM_Label lblVald;
        private Controls.GPM_Button btnCancel;
        private Controls.GPM_Button btnOk;
        public DateTimePicker calTime;
        public DateTimePicker calScheduleDate;        
        private Controls.GPM_Label label1;
        private Controls.GPM_Label label2;
        private Controls.GPM_Label label3;
        public Controls.GPM_TextBox txtComments;


        MasterGridSelectedItems parent;
        string WFID;
        string TableName;
        string RequestType;
        string RequestTypeTable;

        protected override void Dispose(bool disposing)
        {            
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblVald = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.btnCancel = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.btnOk = new SoldeVik.GPOAdmin_UI.Controls.GPM_Button();
            this.calTime = new System.Windows.Forms.DateTimePicker();
            this.calScheduleDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label2 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.label3 = new SoldeVik.GPOAdmin_UI.Controls.GPM_Label();
            this.txtComments = new SoldeVik.GPOAdmin_UI.Controls.GPM_TextBox();
            this.SuspendLayout();
            // 
            // lblVald
            // 
            this.lblVald.AutoSize = true;
            this.lblVald.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblVald.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblVald.ForeColor = System.Drawing.Color.Maroon;
            this.lblVald.Location = new System.Drawing.Point(106, 151);
            this.lblVald.Name = "lblVald";
            this.lblVald.Size = new System.Drawing.Size(0, 13);
            this.lblVald.SpecialAttr = null;
            this.lblVald.TabIndex = 17;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(169, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(104)))), ((int)(((byte)(139)))));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(88, 182);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // calTime
            // 
            this.calTime.CustomFormat = "HH:mm";
            this.calTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.calTime.Location = new System.Drawing.Point(107, 59);
            this.calTime.Name = "calTime";
            this.calTime.ShowUpDown = true;
            this.calTime.Size = new System.Drawing.Size(87, 20);
            this.calTime.TabIndex = 19;            
            // 
            // calScheduleDate
            // 
            this.calScheduleDate.Location = new System.Drawing.Point(107, 33);
            this.calScheduleDate.Name = "calScheduleDate";
            this.calScheduleDate.Size = new System.Drawing.Size(200, 20);
            this.calScheduleDate.TabIndex = 18;            
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(72, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.SpecialAttr = null;
            this.label1.TabIndex = 20;
            this.label1.Text = "Date:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(72, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.SpecialAttr = null;
            this.label2.TabIndex = 21;
            this.label2.Text = "Time:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(45, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.SpecialAttr = null;
            this.label3.TabIndex = 22;
            this.label3.Text = "Comments:";
            // 
            // txtComments
            // 
            this.txtComments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComments.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtComments.ForeColor = System.Drawing.Color.Black;
            this.txtComments.Location = new System.Drawing.Point(106, 93);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(200, 39);
            this.txtComments.SpecialAttr = null;
            this.txtComments.TabIndex = 23;
            // 
            // ScheduleDeployment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(333, 217);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.calTime);
            this.Controls.Add(this.calScheduleDate);
            this.Controls.Add(this.lblVald);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ScheduleDeployment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schedule Deployment";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// _TableName names the table in the requests file, or GPO_SCHEDULE_REQUESTS to reschedule
        /// a request already in the schedule file; reqtype is read only in that case.
        /// </summary>
        public ScheduleDeployment(MasterGridSelectedItems _Parent, string reqtype, string _WfId, string _TableName)
        {
           InitializeComponent();
            parent = _Parent;
            WFID = _WfId;
            RequestType = reqtype;
            TableName = _TableName;
           
        }

        /// <summary>
        /// Empty audit schema, also used when the day's audit data has no GPO_AUDIT_TBL table. All
        /// columns are untyped strings.
        /// </summary>
        public static DataSet GPOAuditDt()
        {
            DataSet ds = new DataSet();
            DataTable AuditTBL = new DataTable("GPO_AUDIT_TBL");
            AuditTBL.Columns.Add("Id");
            AuditTBL.Columns.Add("Gpo Name");
            AuditTBL.Columns.Add("Templates Name");
            AuditTBL.Columns.Add("Templates ID");
            AuditTBL.Columns.Add("Comments");
            AuditTBL.Columns.Add("Gpo Status");
            AuditTBL.Columns.Add("Gpo Status ID");
            AuditTBL.Columns.Add("WmiFilter");
            AuditTBL.Columns.Add("Username");
            AuditTBL.Columns.Add("Action");
            AuditTBL.Columns.Add("Date");
            ds.Tables.Add(AuditTBL);
            return ds;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string message = ScheduleRequest();
            // An empty message means there is nothing to show, as when the date check fails and
            // lblVald carries the text.
            if (message != "")
                MessageBox.Show(message);
        }

        /// <summary>
        /// Moves the request to GpoWFScheduleRequests.xml as Scheduled at the chosen date and time
        /// (the service runs it then); returns the message for the user ("" = none).
        /// </summary>
        public string ScheduleRequest()
        {
            string message = "";
            try
            {
                // Kept in RequestComments for the audit row and, on reschedule, for the request's
                // Comments.
                RequestComments.comment = txtComments.Text.Trim();
                lblVald.Text = "";
                DataSet dsTable = Table_Schemas.getWF_GPORequests();
                if (ValidateDate())
                {
                    bool isfile = false;
                    int counttry = 0;
                    while (!isfile)
                    {
                        try
                        {

                            // FileShare.None fails while any other process has the requests file
                            // open; that IOException is the busy case retried below.
                            using (FileStream f = new FileStream(AdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                            {

                            // The request leaves the requests file only once the schedule file holds it.
                            DataSet dsRequests = null;
                            string saved = "";
                            if (TableName != "GPO_SCHEDULE_REQUESTS")
                            {
                                DataSet ds1 = Table_Schemas.getWF_GPORequests();
                                ds1.ReadXml(f);
                                // The copy is taken before the Delete so the row's fields can
                                // still be read into the schedule file and the audit row.
                                dsTable = ds1.Copy();
                                // Select(...)[0] throws when WFID is not in the table; that
                                // message is not the busy text, so the loop stops and shows it.
                                ds1.Tables[TableName].Select("Id='" + WFID + "'")[0].Delete();
                                // The lock is released here, before the requests file is rewritten
                                // further down through its path.
                                f.Close();
                                dsRequests = ds1;
                            }
                            else
                            {
                                // For a reschedule the requests file is only opened as a busy
                                // check; the row comes from the schedule file.
                                f.Close();
                                DataSet ds1 = XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getWF_GPORequests());
                                dsTable = ds1.Copy();
                            }

                            if (TableName == "GPO_CREATE_REQUESTS")
                            {
                                DataSet ds1 = XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getWF_GPORequests());
                                // The row is copied field by field with status Scheduled; Comments
                                // keeps the original request's text, not the one typed here.
                                DataRow drCreate = ds1.Tables["GPO_CREATE_REQUESTS"].NewRow();
                                drCreate["Id"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Id"].ToString().Trim();
                                drCreate["Gpo Name"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Gpo Name"].ToString().Trim();
                                drCreate["Templates Name"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Templates Name"].ToString().Trim();
                                drCreate["Templates ID"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Templates ID"].ToString().Trim();
                                drCreate["Comments"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Comments"].ToString().Trim();
                                drCreate["Gpo Status"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Gpo Status"].ToString().Trim();
                                drCreate["Gpo Status ID"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Gpo Status ID"].ToString().Trim();
                                drCreate["RequestStatus"] = AppConstants.WorkFlowStatus.Scheduled.ToString();
                                drCreate["WmiFilter"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["WmiFilter"].ToString().Trim();
                                drCreate["RequestedBy"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["RequestedBy"].ToString().Trim();
                                drCreate["ModifiedBy"] = AdDomain.UserName;
                                drCreate["RequestedDate"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["RequestedDate"].ToString().Trim();
                                drCreate["ModifiedDate"] = DateTime.Now;
                                // Date holds the picker's full DateTime in the current culture's
                                // format; Time holds the picker text as HH:mm, e.g. 14:30.
                                drCreate["Date"] = calScheduleDate.Value.ToString();
                                drCreate["Time"] = calTime.Text;
                                ds1.Tables["GPO_CREATE_REQUESTS"].Rows.Add(drCreate);
                                saved = XmlHelper.WriteXml(ds1, AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath);

                            }
                            else if (TableName == "GPO_MODIFY_REQUESTS")
                            {

                                DataSet ds1 = XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getWF_GPORequests());
                                DataRow drModify = ds1.Tables["GPO_MODIFY_REQUESTS"].NewRow();
                                drModify["Id"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Id"].ToString().Trim();
                                drModify["GPO_ID"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["GPO_ID"].ToString().Trim();
                                drModify["COPY_ID"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["COPY_ID"].ToString().Trim();
                                drModify["Gpo Name"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Gpo Name"].ToString().Trim();
                                drModify["Comments"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Comments"].ToString().Trim();
                                drModify["RequestStatus"] = AppConstants.WorkFlowStatus.Scheduled.ToString();
                                drModify["RequestedBy"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["RequestedBy"].ToString().Trim();
                                drModify["ModifiedBy"] = AdDomain.UserName;
                                drModify["RequestedDate"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["RequestedDate"].ToString().Trim();
                                drModify["ModifiedDate"] = DateTime.Now;
                                drModify["Date"] = calScheduleDate.Value.ToString();
                                drModify["Time"] = calTime.Text;
                                ds1.Tables["GPO_MODIFY_REQUESTS"].Rows.Add(drModify);
                                saved = XmlHelper.WriteXml(ds1, AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath);

                            }
                            else if (TableName == "GPO_DELETE_REQUESTS")
                            {
                                DataSet ds1 = XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getWF_GPORequests());
                                DataRow drDelete = ds1.Tables["GPO_DELETE_REQUESTS"].NewRow();
                                drDelete["Id"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Id"].ToString().Trim();
                                drDelete["GPO_ID"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["GPO_ID"].ToString().Trim();
                                drDelete["Gpo Name"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Gpo Name"].ToString().Trim();
                                drDelete["Comments"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Comments"].ToString().Trim();
                                drDelete["RequestStatus"] = AppConstants.WorkFlowStatus.Scheduled.ToString();
                                drDelete["RequestedBy"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["RequestedBy"].ToString().Trim();
                                drDelete["ModifiedBy"] = AdDomain.UserName;
                                drDelete["RequestedDate"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["RequestedDate"].ToString().Trim();
                                drDelete["ModifiedDate"] = DateTime.Now;
                                drDelete["Date"] = calScheduleDate.Value.ToString();
                                drDelete["Time"] = calTime.Text;
                                ds1.Tables["GPO_DELETE_REQUESTS"].Rows.Add(drDelete);
                                saved = XmlHelper.WriteXml(ds1, AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath);

                            }
                            else if (TableName == "GPO_SCHEDULE_REQUESTS")
                            {
                                // RequestType must be Create, Modify or Delete; otherwise
                                // RequestTypeTable stays unset and the lookup below throws.
                                DataSet ds1 = XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath, Table_Schemas.getWF_GPORequests());
                                if (RequestType == "Create")
                                    RequestTypeTable = "GPO_CREATE_REQUESTS";
                                else if (RequestType == "Modify")
                                    RequestTypeTable = "GPO_MODIFY_REQUESTS";
                                else if (RequestType == "Delete")
                                    RequestTypeTable = "GPO_DELETE_REQUESTS";
                                DataRow drSchedule = ds1.Tables[RequestTypeTable].Select("Id='" + WFID + "'")[0];
                                drSchedule["RequestStatus"] = AppConstants.WorkFlowStatus.Scheduled.ToString();
                                drSchedule["Date"] = calScheduleDate.Value.ToString();
                                drSchedule["Time"] = calTime.Text;
                                drSchedule["ModifiedBy"] = AdDomain.UserName;
                                drSchedule["ModifiedDate"] = DateTime.Now;
                                // A reschedule replaces the stored comment with the new one.
                                drSchedule["Comments"] = RequestComments.comment;
                                saved = XmlHelper.WriteXml(ds1, AdDomain.GlobalPath + AppConstants.wfScheduleReqGlobalPath);
                            }
                            // WriteXml returns an empty string on success and the error text
                            // otherwise; throwing hands it to the catch below, which retries only
                            // on the busy text.
                            if (saved != "")
                                throw new IOException(saved);
                            // Written only after the schedule file holds the request, and only
                            // when a row was deleted from the requests data.
                            if (dsRequests != null)
                                XmlHelper.WriteXml(dsRequests, AdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath);

                            if (!Directory.Exists(WFConfiguration.AuditLogPath))
                            {
                                Directory.CreateDirectory(WFConfiguration.AuditLogPath);
                            }

                            // One audit file per day, named by the prefix plus the day as dd MMM
                            // yyyy; the month name follows the current culture.
                            String file = AppConstants.wfAuditingGlobalPath + DateTime.Now.ToString("dd MMM yyyy") + ".xml";
                            DataSet GpoAuditDs = XmlHelper.ReadXml(WFConfiguration.AuditLogPath + file, GPOAuditDt());
                            DataRow NewAuditRow = null;
                            // Falls back to a fresh schema when the read set has no audit table.
                            if (GpoAuditDs.Tables["GPO_AUDIT_TBL"] != null)
                            {
                                NewAuditRow = GpoAuditDs.Tables["GPO_AUDIT_TBL"].NewRow();
                            }
                            else
                            {
                                GpoAuditDs = GPOAuditDt();
                                NewAuditRow = GpoAuditDs.Tables["GPO_AUDIT_TBL"].NewRow();
                            }
                            if (TableName != "GPO_SCHEDULE_REQUESTS")
                            {
                                NewAuditRow["Gpo Name"] = dsTable.Tables[TableName].Select("Id='" + WFID + "'")[0]["Gpo Name"].ToString();
                            }
                            else
                            {
                                // For a reschedule dsTable is a copy of the schedule file, so the
                                // row is found in the request type's table.
                                NewAuditRow["Gpo Name"] = dsTable.Tables[RequestTypeTable].Select("Id='" + WFID + "'")[0]["Gpo Name"].ToString();
                            }
                            NewAuditRow["Templates Name"] = "";
                            NewAuditRow["Templates ID"] = "";
                            NewAuditRow["Comments"] = RequestComments.comment;
                            NewAuditRow["Gpo Status"] = "";
                            NewAuditRow["Gpo Status ID"] = "";
                            NewAuditRow["Username"] = AdDomain.UserName;
                            NewAuditRow["Action"] = "Request  Scheduled";
                            NewAuditRow["Date"] = DateTime.Now;
                            GpoAuditDs.Tables["GPO_AUDIT_TBL"].Rows.Add(NewAuditRow);
                            XmlHelper.WriteXml(GpoAuditDs, WFConfiguration.AuditLogPath + file);

                            isfile = true;
                            // The form closes before the message returns; btnOk_Click still shows
                            // it afterwards.
                            Close();
                            message = "Scheduled Successfully";
                            }
                        }
                        catch (Exception ex)
                        {
                           LogError.Publish(ex.Message);
                            // The busy check matches English IOException text. Each busy failure
                            // sleeps 5 s and retries; the sixth one gives up, so there are about
                            // 25 s of waiting at most.
                            if ((ex.Message.ToLower().Contains("because it is being used by another process")) && counttry > 4)
                            {
                                message = "System is busy. Please try after sometime";
                                break;
                            }
                            else if (!ex.Message.ToLower().Contains("because it is being used by another process"))
                            {
                                message = ex.Message;
                                break;
                            }
                            else
                                counttry++;
                            // Reached only in the busy case; the sleep blocks the UI thread for
                            // those 5 s.
                            System.Threading.Thread.Sleep(5000);
                        }
                    }

                }
                else
                {
                    lblVald.Text = Properties.Resources.VALD_DATE;

                }
            }
            catch (Exception Ex)
            {
                // Catches failures before the retry loop, such as building the schema.
                message = Ex.Message;
                LogError.Publish(Ex);
            }
            return message;
        }
        private bool ValidateDate()
        {
            try
            {
                return true;
            }
            catch (Exception)
            { }
            return false;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        
    }
}
