/*
 * Loads the workflow settings for AdDomain through WFConfig_XML, shows them as check boxes, and
 * writes them back when the user saves. The constructor builds the controls, then fillForm reads
 * the stored row into the boxes and calls checkUncheckExecutor to lay out the role pictures.
 * Panel2 of splitContainer2 is a shared display area: it first holds the workflow text, and the
 * Approvers or Executors buttons swap in a user list. Save first passes through
 * CheckPendingRequests, which can stop it, then SaveConfiguration and a closing message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin_UI.Properties;
namespace SoldeVik.GPOAdmin_UI
{
    public partial class FormWFConfiguration : BaseForm
    {
        /// <summary>
        /// Shown in a new label in Panel2 when the form opens, in place of the designer's empty
        /// label3.
        /// </summary>
        private string wfInfo = @"       A workflow management system's objective is to automate processes by incorporating the resources necessary to carry out a particular task. Workflow is defined as a sequence of inter connected steps to carry out a process. Workflow draws the constitution for an Active Directory task to be executed, and while it acts rigid to ensure security, it is reasonably flexible to give a way to a faster execution of tasks.";
        public FormWFConfiguration()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because fillForm sets check boxes and panels that
            // InitializeComponent creates.
            fillForm();
        }
        private void fillForm()
        {
            try
            {
                // Only row 0 is read and any later rows are ignored. With a null or empty table,
                // every box keeps its designer default: Executor, Disable WorkFlow and Email
                // Notifications all unchecked.
                System.Data.DataTable dtWFconfig = GPOAdmin.Common.WFConfig_XML.getWFConfigXML(AdDomain);
                if (dtWFconfig != null && dtWFconfig.Rows != null && dtWFconfig.Rows.Count > 0)
                {
                    // Comparisons ignore case, so a stored "executor_aval" still checks the box; a
                    // value matching neither name leaves the designer default of unchecked.
                    if (dtWFconfig.Rows[0]["EXECUTOR"].ToString().ToUpper() == AppConstants.GPO_WF_EXECUTOR.EXECUTOR_AVAL.ToString().ToUpper())
                        chkExecutor.Checked = true;
                    else
                        if (dtWFconfig.Rows[0]["EXECUTOR"].ToString().ToUpper() == AppConstants.GPO_WF_EXECUTOR.EXECUTOR_UNAVAL.ToString().ToUpper())
                            chkExecutor.Checked = false;
                    // The box is the inverse of the column: a stored Disabled checks "Disable
                    // WorkFlow", and a stored Enabled clears it.
                    if (dtWFconfig.Rows[0]["WFEnabled"].ToString().ToUpper() == AppConstants.GPO_WF_Disabled.Disabled.ToString().ToUpper())
                        chkWfDisabled.Checked = true;
                    else
                        if (dtWFconfig.Rows[0]["WFEnabled"].ToString().ToUpper() == AppConstants.GPO_WF_Disabled.Enabled.ToString().ToUpper())
                            chkWfDisabled.Checked = false;
                    // Only an explicit AVAILABLE turns notifications on; any other stored value
                    // leaves the box unchecked.
                    if (dtWFconfig.Rows[0]["Notifications"].ToString().ToUpper() == AppConstants.Email_Notifications_Enum.AVAILABLE.ToString().ToUpper())
                    {
                        chkEmailNotification.Checked = true;
                    }
                }
                // Called directly because setting Checked raises CheckedChanged only when the
                // value changes. If Executor stays unchecked, for example with an empty table, no
                // event fires and the pictures would not be arranged.
                checkUncheckExecutor();
                // Removes whatever the panel holds, including the designer's label3, so only the
                // new text label is shown.
                splitContainer2.Panel2.Controls.Clear();
                Label label = new Label();
                label.Text = wfInfo;
                splitContainer2.Panel2.Controls.Add(label);
                label.Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
                // A failure while reading is logged, and the form still opens with whatever state
                // had been reached.
                LogError.Publish(ex);
            }
        }
        /// <summary>
        /// With Executor checked, the executor picture sits at x=330 and the AD picture moves to
        /// x=441, which is 330 plus the 105-pixel picture width plus 6. With it unchecked, the
        /// executor picture is hidden and the AD picture moves into the x=330 slot. Only the AD
        /// picture's location changes here, not its visibility. Errors are swallowed.
        /// </summary>
        public void checkUncheckExecutor()
        {
            try
            {
                if (chkExecutor.Checked)
                {
                    pBoxExecutor.Visible = true;
                    pBoxExecutor.Location = new System.Drawing.Point(330, 5);
                    pBoxAd.Location = new System.Drawing.Point(441, 5);

                }
                else
                {
                    pBoxExecutor.Visible = false;
                    pBoxAd.Location = new System.Drawing.Point(330, 5);
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Keeps the picture layout in step whenever the user toggles Executor.
        /// </summary>
        private void chkExecutor_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                checkUncheckExecutor();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }
        /// <summary>
        /// Set to true only when saving goes ahead, and before SaveConfiguration runs, so it stays
        /// true even if the save throws.
        /// </summary>
        public bool isSubmitted = false;
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // If this returns false because the user cancelled the prompt, nothing is saved
                // and the form stays open.
                if (CheckPendingRequests())
                {
                    isSubmitted = true;
                    MessageBox.Show(SaveConfiguration(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Closes only after the user has dismissed the result message.
                    Close();
                }

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Writes the check boxes to GpoWFConfig.xml; returns the text setWFConfigXML gives for the write.
        /// </summary>
        public string SaveConfiguration()
        {
            System.Data.DataTable dt = Table_Schemas.getWFConfig();
            dt = GPOAdmin.Common.WFConfig_XML.getWFConfigXML(AdDomain);
            // An existing row is updated in place. Otherwise a table is built from the schema and
            // given one new row. Both branches write the same five columns from the same boxes.
            if ((dt != null) && (dt.Rows != null) && (dt.Rows.Count > 0))
            {
                if (chkExecutor.Checked)
                    dt.Rows[0]["EXECUTOR"] = AppConstants.GPO_WF_EXECUTOR.EXECUTOR_AVAL.ToString();
                else
                    dt.Rows[0]["EXECUTOR"] = AppConstants.GPO_WF_EXECUTOR.EXECUTOR_UNAVAL.ToString();

                if (chkWfDisabled.Checked)
                    dt.Rows[0]["WFEnabled"] = AppConstants.GPO_WF_Disabled.Disabled;
                else
                    dt.Rows[0]["WFEnabled"] = AppConstants.GPO_WF_Disabled.Enabled;

                if (chkEmailNotification.Checked)
                    dt.Rows[0]["Notifications"] = AppConstants.Email_Notifications_Enum.AVAILABLE.ToString();
                else
                    dt.Rows[0]["Notifications"] = AppConstants.Email_Notifications_Enum.NOTAVAILABLE.ToString();


                // Every save records the current user and the local time.
                dt.Rows[0]["Modified By"] = AdDomain.UserName;
                dt.Rows[0]["Modified Date"] = DateTime.Now;

            }
            else
            {
                // Supplies the column layout for the new row when no settings could be read.
                dt = Table_Schemas.getWFConfig();
                System.Data.DataRow dr = dt.NewRow();
                if (chkExecutor.Checked)
                    dr["EXECUTOR"] = AppConstants.GPO_WF_EXECUTOR.EXECUTOR_AVAL.ToString();
                else
                    dr["EXECUTOR"] = AppConstants.GPO_WF_EXECUTOR.EXECUTOR_UNAVAL.ToString();

                if (chkWfDisabled.Checked)
                    dr["WFEnabled"] = AppConstants.GPO_WF_Disabled.Disabled;
                else
                    dr["WFEnabled"] = AppConstants.GPO_WF_Disabled.Enabled;

                if (chkEmailNotification.Checked)
                    dr["Notifications"] = AppConstants.Email_Notifications_Enum.AVAILABLE.ToString();
                else
                    dr["Notifications"] = AppConstants.Email_Notifications_Enum.NOTAVAILABLE.ToString();
                dr["Modified By"] = AdDomain.UserName;
                dr["Modified Date"] = DateTime.Now;
                dt.Rows.Add(dr);
            }

            // This returned text is what btnSave_Click shows in its message box.
            return SoldeVik.GPOAdmin.Common.WFConfig_XML.setWFConfigXML(dt, AdDomain);
        }
        /// <summary>
        /// Returns false only when the user chooses Cancel at the pending-requests prompt. It
        /// returns true when Disable WorkFlow is unchecked, when no pending request is found, when
        /// the requests file cannot be read, or when the user presses OK. For example, if the box
        /// is checked and one table has a Scheduled request, the prompt decides the result.
        /// </summary>
        private bool CheckPendingRequests()
        {
            try
            {
                if (chkWfDisabled.Checked)
                {
                    // The requests file path is the domain's global path with the workflow
                    // requests path appended.
                    System.Data.DataSet dsPendingRequests = GPOAdmin.Common.XmlHelper.ReadXml(AdDomain.GlobalPath + AppConstants.wfRequestsGlobalPath);
                    // The first table holding a Requested, Approved or Scheduled request decides the
                    // outcome from the user's answer, and later tables are not examined.
                    foreach (System.Data.DataTable dt in dsPendingRequests.Tables)
                    {
                        // A failure inside Select, for example a table without a RequestStatus
                        // column, is ignored, and the next table is checked.
                        try
                        {
                            // Matches rows in any of the three states joined by OR; other statuses
                            // do not count as pending.
                            if (dt.Select("RequestStatus='" + AppConstants.WorkFlowStatus.Requested + "' OR RequestStatus='" + AppConstants.WorkFlowStatus.Approved + "' OR RequestStatus='" + AppConstants.WorkFlowStatus.Scheduled + "'").Length > 0)
                            {
                                if (MessageBox.Show(SoldeVik.GPOAdmin_UI.Properties.Resources.PENDING_REQUESTS, "Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                    return true;
                                else
                                    return false;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Reached when no prompt was shown, or when reading the requests file failed.
            return true;
        }

        /// <summary>
        /// Replaces the panel's contents with the user list for the approvers group. Nothing in
        /// this form puts the workflow text back afterwards.
        /// </summary>
        private void btnApprovers_Click(object sender, EventArgs e)
        {
            try
            {
                UCWFUsers ucwfUsers = new UCWFUsers(AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_APPROVERS);
                splitContainer2.Panel2.Controls.Clear();
                splitContainer2.Panel2.Controls.Add(ucwfUsers);
                ucwfUsers.Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same swap as the Approvers button, but shows the executors group.
        /// </summary>
        private void btnExecuters_Click(object sender, EventArgs e)
        {
            try
            {
                UCWFUsers ucwfUsers = new UCWFUsers(AppConstants.GPO_WF_GROUP_NAMES.TORTATIA_GPOManager_EXECUTORS);
                splitContainer2.Panel2.Controls.Clear();
                splitContainer2.Panel2.Controls.Add(ucwfUsers);
                ucwfUsers.Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
            }
        }

        private void btnSmtpSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The SMTP dialog is shown modally, so this form is blocked until it closes. It is
                // disposed afterwards because a form shown with ShowDialog is not disposed when it
                // closes.
                SMTPConfiguration SMTPConfig = new SMTPConfiguration();
                SMTPConfig.ShowDialog();
                SMTPConfig.Dispose();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }
    }
}
