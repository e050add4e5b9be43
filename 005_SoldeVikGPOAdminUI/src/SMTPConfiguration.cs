/*
 * Loads the mail-server settings for AdDomain into the fields when the form is built and writes
 * them back after the entries pass their checks. InitializeComponent has to run before fillForm,
 * because fillForm writes into the controls it creates. Ticking authentication enables the user
 * name, password and SSL fields. Save judges success by reading the stored table back, and the
 * form closes only when SaveSettings returns its exact success text.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.Common.Scheduler;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Mail server for the workflow notifications, kept in the repository's SMTPsettings.xml
    /// (table SMTP_SERVER_SETTINGS) where MailUtil reads it; user name and password are stored
    /// encrypted. SSL is used only with authentication.
    /// </summary>
    public class SMTPConfiguration : BaseForm
    {
        public TextBox txtServer;
        public TextBox txtFrom;
        public CheckBox chkAuthentication;
        public TextBox txtUserName;
        public TextBox txtPassword;
        public TextBox txtPort;
        public CheckBox chkSSL;

        public SMTPConfiguration()
        {
            InitializeComponent();
            fillForm();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "SMTP Settings", 400, 250);
            FormBuilder.Label(this, "SMTP Server :", 12, 12);
            txtServer = FormBuilder.Add(this, new TextBox(), 126, 12, 260, 21);
            FormBuilder.Label(this, "From Address :", 12, 40);
            txtFrom = FormBuilder.Add(this, new TextBox(), 126, 40, 260, 21);
            chkAuthentication = FormBuilder.Add(this, new CheckBox(), 126, 68, 260, 21, "Server requires authentication");
            chkAuthentication.CheckedChanged += (s, e) => txtUserName.Enabled = txtPassword.Enabled = chkSSL.Enabled = chkAuthentication.Checked;
            FormBuilder.Label(this, "User Name :", 12, 96);
            txtUserName = FormBuilder.Add(this, new TextBox { Enabled = false }, 126, 96, 260, 21);
            FormBuilder.Label(this, "Password :", 12, 124);
            txtPassword = FormBuilder.Add(this, new TextBox { Enabled = false, UseSystemPasswordChar = true }, 126, 124, 260, 21);
            FormBuilder.Label(this, "Port :", 12, 152);
            txtPort = FormBuilder.Add(this, new TextBox { Text = "25" }, 126, 152, 80, 21);
            chkSSL = FormBuilder.Add(this, new CheckBox { Enabled = false }, 226, 152, 160, 21, "Use SSL");
            Button btnSave = FormBuilder.Add(this, new Button(), 210, 214, 85, 25, "Save");
            btnSave.Click += btnSave_Click;
            Button btnCancel = FormBuilder.Add(this, new Button(), 301, 214, 85, 25, "Cancel");
            btnCancel.Click += (s, e) => Close();
            CancelButton = btnCancel;
        }

        private void fillForm()
        {
            try
            {
                // Only the first row of the stored table is used; a missing or empty table leaves
                // the defaults, such as port 25.
                DataTable dt = new SMTPsettings(AdDomain).SMTPsettings_Xml;
                if (dt == null || dt.Rows.Count == 0)
                    return;
                DataRow dr = dt.Rows[0];
                txtServer.Text = dr["SERVERIP"].ToString();
                txtFrom.Text = dr["FROM_ADDRESS"].ToString();
                // Setting Checked raises CheckedChanged, so loaded credentials come up in enabled
                // fields. The flag is upper-cased first, so "y" also counts.
                chkAuthentication.Checked = dr["SMTPAuthentication"].ToString().ToUpper() == "Y";
                txtPort.Text = dr["PORTNO"].ToString();
                if (chkAuthentication.Checked)
                {
                    txtUserName.Text = Encryption.Decrypt(dr["SMTPUserName"].ToString(), true);
                    txtPassword.Text = Encryption.Decrypt(dr["SMTPPassword"].ToString(), true);
                    // The SSL flag is compared without upper-casing, so only "Y" ticks it.
                    chkSSL.Checked = dr["SSL"].ToString() == "Y";
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string message = SaveSettings();
            // SaveSettings must return exactly "Saved Successfully" on success: this string picks
            // the icon and decides whether the form closes.
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, message == "Saved Successfully" ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            if (message == "Saved Successfully")
                Close();
        }

        /// <summary>
        /// Checks the entries and writes SMTPsettings.xml; returns the message for the user.
        /// </summary>
        public string SaveSettings()
        {
            int port;
            if (txtServer.Text.Trim() == "")
                return "Please Enter the SMTP Server";
            try
            {
                // The MailAddress constructor throws on empty or malformed text, and any such
                // exception becomes the warning below.
                new MailAddress(txtFrom.Text.Trim());
            }
            catch (Exception)
            {
                return "Please Enter a Valid From Address";
            }
            // The port must parse and lie in 1..65535, so "0", "70000" or "abc" are refused. A
            // user name is needed only with authentication, and the password may be empty.
            if ((chkAuthentication.Checked && txtUserName.Text.Trim() == "") || !int.TryParse(txtPort.Text, out port) || port <= 0 || port > 65535)
                return "Please Enter the User Name and a Valid Port";
            try
            {
                DataTable dt = Table_Schemas.SMTP_SERVER_SETTINGS();
                bool auth = chkAuthentication.Checked;
                // Values are added by position, so their order must match the schema's columns:
                // server, from, auth, user, password, port, SSL. Without authentication the
                // credentials are stored empty and SSL as "N", whatever the checkbox shows.
                dt.Rows.Add(txtServer.Text.Trim(), txtFrom.Text.Trim(), auth ? "Y" : "N",
                    auth ? Encryption.Encrypt(txtUserName.Text.Trim(), true) : "", auth ? Encryption.Encrypt(txtPassword.Text, true) : "",
                    txtPort.Text.Trim(), auth && chkSSL.Checked ? "Y" : "N");
                SMTPsettings settings = new SMTPsettings(AdDomain);
                settings.SMTPsettings_Xml = dt;
                // The writer only logs a failure, so the file is read back to tell.
                DataTable saved = settings.SMTPsettings_Xml;
                // Only SERVERIP is compared, so a stored row that differs in other fields still
                // counts as saved.
                return saved != null && saved.Rows.Count > 0 && saved.Rows[0]["SERVERIP"].ToString() == txtServer.Text.Trim() ? "Saved Successfully" : "SMTP Settings Could Not Be Saved. See the Log for Details.";
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
                return ex.Message;
            }
        }
    }
}
