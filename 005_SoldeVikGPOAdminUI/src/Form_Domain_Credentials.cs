/*
 * Collects domain credentials, a domain controller and repository, audit and backup folders,
 * checks them against Active Directory and the file system, and saves them under
 * AppConstants.tortatiaDirPath. They go into a triple-DES-encrypted settings XML, a DC settings
 * XML and a validation XML that records whether the domain was added automatically or by hand.
 * Load lists the current forest's domains in cmbDomainName, selects the one marked primary in
 * Settings.xml, and then fillForm fills either the "Credentials" tab or the "Add Credential
 * Manually" tab from AdDomain. Each tab has its own grid of domain controllers, filled from the
 * shared dtDCS table by a Show button, and clicking a check box clears the others in that grid.
 * Submit runs ValidateForm with a grid check for the automatic tab first and the manual tab
 * second, then saves, creates folders and seed files, grants the user the service logon right and
 * reconfigures a Windows service to run as that user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.BEL;
using System.Data;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices;
using SoldeVik.GPOAdmin.Utils;
using SoldeVik.GPOAdmin_UI.Base;
using System.DirectoryServices.ActiveDirectory;
using System.Management;
using System.Xml;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// UI for Providing Domain Credentials
    /// </summary>
    public partial class Form_Domain_Credentials : BaseForm
    {
        #region Variables

        /// <summary>
        /// Becomes true in btnSubmit_Click once a save path has written the settings, and the
        /// finally block there uses it to decide whether to change the service logon. Cancel resets
        /// it to false. Being public, it stays readable on the form object after Close.
        /// </summary>
        public bool isSubmitted = false;
        /// <summary>
        /// Domain controllers of the domain last fetched by either Show button or btnShowDCS_xml,
        /// with DCName, DOMAIN, DN, IsPrimary, IsSelected and IsAvailable columns. Both grids are
        /// filled only from it, and submit requires a checked grid row, so it is set by the time
        /// the submit methods mark IsSelected and write it out. Fetching on one tab replaces the
        /// table the other tab's grid was built from.
        /// </summary>
        DataTable dtDCS = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Only builds the controls; reading the forest, the settings files and AdDomain waits for
        /// the Load and Shown events.
        /// </summary>
        public Form_Domain_Credentials()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        #region Form Events

        /// <summary>
        /// Fills the domain list, picks the initial domain and styles both grids, then calls
        /// fillForm last, so its AdDomain values overwrite anything the selection handler put into
        /// the fields. Any exception that escapes the inner handlers lands in the final catch,
        /// which logs it and leaves the rest of the load undone.
        /// </summary>
        private void Form_Domain_Credentials_Load(object sender, EventArgs e)
        {
            try
            {
                SoldeVik.Logger.LogError.Publish("Step 1: Form Load");
                //to get the current forest details
                SoldeVik.Logger.LogError.Publish("Step 2: Before GetCurrentForest method");
                // Throws when no forest can be reached, for example on a machine outside a domain.
                // The outer catch then leaves the combo box empty, the grids unstyled and fillForm
                // not run.
                Forest currForest = Forest.GetCurrentForest();
                DomainCollection DomainCollection = currForest.Domains;
                Dictionary<string, string> dict = new Dictionary<string, string>();
                // Purely diagnostic logging; its own catch keeps a failure here from stopping the
                // domain list built below.
                try
                {
                    SoldeVik.Logger.LogError.Publish("Step 3: After GetCurrentForest method listing forest info ::  " + currForest);
                  
                    SoldeVik.Logger.LogError.Publish("Step 3: NamingRoleOwner ::  " + currForest.NamingRoleOwner);
                    SoldeVik.Logger.LogError.Publish("Step 4: No. of Doamin in Forest " + DomainCollection.Count.ToString());
                    foreach (Domain objDom in DomainCollection)
                    {
                        // Per-domain try, so a domain whose controllers or children cannot be
                        // queried is logged and the loop moves on to the next one.
                        try
                        {
                            SoldeVik.Logger.LogError.Publish("Forest.Name ::" + objDom.Forest.Name + " :: " + objDom.DomainControllers.Count);
                            SoldeVik.Logger.LogError.Publish("Domain.Name ::" + objDom.Name + " :: " + objDom.Children.Count);

                        }
                        catch (Exception ex)
                        {
                            SoldeVik.Logger.LogError.Publish("forest domain exception : " + ex.Message);
                        }
                    }
                }
                catch (Exception exx) {
                    SoldeVik.Logger.LogError.Publish("exception4a : " + exx.Message);
                }
                SoldeVik.Logger.LogError.Publish("Step 10:  Names of Domain in CurrentForest");
                SoldeVik.Logger.LogError.Publish("Step 11 :  Names of Domain in CurrentForest : " + DomainCollection.Count.ToString()); 
                string forest_domainname = "";

                // Builds the combo box source: the key is the LDAP path of each domain's directory
                // entry, the value is the domain name. Dictionary.Add throws on a repeated key and
                // GetDirectoryEntry can throw for an unreachable domain; either way the catch
                // below skips only that domain.
                foreach (Domain objDom in DomainCollection)
                {
                    try
                    {
                        dict.Add(objDom.GetDirectoryEntry().Path, objDom.Name);
                        // Used only in log text; for two domains it ends up as
                        // "a.example,b.example," with a trailing comma.
                        forest_domainname = forest_domainname + objDom.Name + ",";
                        SoldeVik.Logger.LogError.Publish("FOREST DOMAINS ::" + forest_domainname);
                        // The schema lookup comes after the Add, so if it throws, the domain is
                        // already in dict and still appears in the list.
                        if (!string.IsNullOrEmpty(currForest.Schema.Name))
                        {
                            SoldeVik.Logger.LogError.Publish("Schema name ::" + currForest.Schema.Name);
                        }
                    }
                    catch (Exception ex)
                    {
                        SoldeVik.Logger.LogError.Publish("FOREST DOMAINS EXCEPTION::" + ex.Message);
                    }
                }

                SoldeVik.Logger.LogError.Publish("Step 12:  Name of Domain in CurrentForest" + forest_domainname);

                // Binding the list of key/value pairs shows the domain name and makes
                // SelectedValue the LDAP path, which btnShowDCS_Click passes to
                // DomainControllersDL. The combo items keep the dictionary's enumeration order,
                // which getIndexOfValue relies on when it maps a name to an index.
                cmbDomainName.DataSource = dict.ToList();
                cmbDomainName.DisplayMember = "Value";
                cmbDomainName.ValueMember = "Key";
                SoldeVik.Logger.LogError.Publish("Step 13:  Domains are bind in combo box");

                try
                {
                    // Without Settings.xml there is no saved primary, so the first domain is
                    // selected. With no domains at all, index 0 is out of range; the catch below
                    // tries 0 again and that exception falls through to the outer catch. A missing
                    // directory makes GetFiles throw, and the catch then selects index 0.
                    DirectoryInfo di = new DirectoryInfo(AppConstants.tortatiaDirPath);
                    FileInfo[] dr = di.GetFiles("Settings.xml");
                    if (dr.Length == 0)
                    {
                        cmbDomainName.SelectedIndex = 0;
                    }
                    else
                    {
                        if (dr.Length != 0)
                        {
                            // Picks the domain whose row is marked PRIMARY = "Yes". If no row is
                            // marked, or that name is not in the forest list, getIndexOfValue
                            // returns -1, and SelectedIndex = -1 clears the selection rather than
                            // falling back to the first domain.
                            DataSet dscheck = getdomainsetting();
                            string check_domainname = getprimaryDomainName(dscheck);
                            // A null DataSet from getdomainsetting makes this line throw, and the
                            // catch turns that into selecting the first domain.
                            if (dscheck.Tables[0].Rows.Count > 0)
                            {
                                int chkIndx = getIndexOfValue(dict, check_domainname);
                                cmbDomainName.SelectedIndex = chkIndx;
                            }
                            else
                            {
                                cmbDomainName.SelectedIndex = 0;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached for an unreadable file or a null DataSet; the selection falls back
                    // to the first domain.
                    SoldeVik.Logger.LogError.Publish("Exception while reading xml :: " + ex);
                    cmbDomainName.SelectedIndex = 0;
                }
                

                // Both grids get the same treatment: the common style, no docking, and white/black
                // selection colours, so a selected row looks like an unselected one and the check
                // box is the only visible mark.
                CommonControlStyles.gridStyle(dgvDCS);
                dgvDCS.Dock = DockStyle.None;
                // Mono leaves the window filling the tab when Dock goes back to None; a resize puts it back in place.
                dgvDCS.Width++; dgvDCS.Width--;
                dgvDCS.DefaultCellStyle.SelectionBackColor = Color.White;
                dgvDCS.DefaultCellStyle.SelectionForeColor = Color.Black;

                CommonControlStyles.gridStyle(datagv_manually_disp);
                datagv_manually_disp.Dock = DockStyle.None;
                datagv_manually_disp.Width++; datagv_manually_disp.Width--;
                datagv_manually_disp.DefaultCellStyle.SelectionBackColor = Color.White;
                datagv_manually_disp.DefaultCellStyle.SelectionForeColor = Color.Black;

                // fillForm runs after the selection is set. Changing SelectedIndex above may
                // already have filled the automatic fields from Settings.xml through
                // cmbDomainName_SelectedIndexChanged, and fillForm then overwrites them from
                // AdDomain.
                fillForm();
            }

            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("End of method exception :: " + ex);
            }
        }
        /// <summary>
        /// Scans every row and keeps the last one with PRIMARY equal to "Yes"; for rows (a, Yes),
        /// (b, No), (c, Yes) it returns "c". Returns null when no row is marked, when the first
        /// table is empty, or when ds is null, since that throws inside the try and is logged.
        /// </summary>
        private string getprimaryDomainName(DataSet ds)
        {
            string selecteddomain = null;
            try
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (ds.Tables[0].Rows[i]["PRIMARY"].ToString() == "Yes")
                    {
                        selecteddomain = ds.Tables[0].Rows[i]["DOMAIN"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            return selecteddomain;
        }

        /// <summary>
        /// get All domain name and settings
        /// </summary>
        /// <returns></returns>
        private DataSet getdomainsetting()
        {
            // Returns the DataSet that XmlHelper.ReadXml builds from the local settings file, or
            // null if reading throws. Callers index Tables[0] directly, so a null result surfaces
            // as an exception inside their own try blocks.
            DataSet dscheck = null;
            try
            {
                string UDfilepath = AppConstants.localSettingsXml;
                dscheck = XmlHelper.ReadXml(UDfilepath);
                return dscheck;
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
                return dscheck;
            }
            finally
            {
                if (dscheck != null)
                {
                    dscheck.Dispose();
                }

            }
        }


        /// <summary>
        ///  To get index of Domain from Dictionary
        /// </summary>
        /// <param name="tempDict"></param>
        /// <param name="searchvalue"></param>
        /// <returns></returns>
        private int getIndexOfValue(Dictionary<string,string> tempDict, string searchvalue)
        {
            // Starts at -1 and adds one per value, so the count is the zero-based position. With
            // values "a.example" and "b.example", searching "b.example" returns 1 on the second
            // pass; a null or unknown name returns -1. The position matches a combo item only
            // because the combo list came from the same dictionary.
            int indx = -1;
            foreach(string vl in tempDict.Values)
            {
                indx = indx + 1;
                if (searchvalue == vl)
                {
                    return indx;
                }
            }
            return -1;
        }

        /// <summary>
        /// Browse button for the repository location.
        /// </summary>
        private void txtbtnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                browseDialog(txtNetworkPath);
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Opens a folder picker for the given text box and writes the chosen folder back only when
        /// the dialog ends with OK; Cancel leaves the text as it was.
        /// </summary>
        private void browseDialog(System.Windows.Forms.TextBox txtBox)
        {
            try
            {
                using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
                {

                    System.Type t = folderBrowser.GetType();
                    // The root folder is set through the private "rootFolder" field by reflection.
                    // If a runtime's dialog has no field by that name, GetField returns null,
                    // SetValue throws, the catch logs it and no dialog appears.
                    System.Reflection.FieldInfo f = t.GetField("rootFolder", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    f.SetValue(folderBrowser, Environment.SpecialFolder.Desktop);
                    folderBrowser.Description = "Select or Create Folder";
                    // Opens at the path already typed, if there is one.
                    if (txtBox.Text != "")
                    {
                        folderBrowser.SelectedPath = txtBox.Text;
                    }
                    if (folderBrowser.ShowDialog() == DialogResult.OK)
                    {
                        txtBox.Text = folderBrowser.SelectedPath;
                    }
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        #endregion

        #region Button Click Events

        /// <summary>
        /// Clears isSubmitted before closing, so the form reports that nothing was saved.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                isSubmitted = false;
                Close();
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Tries the automatic tab first (cmbDomainName, txtUserName and dgvDCS) and the manual tab
        /// second (txt_dn, txt_un and datagv_manually_disp). When the automatic condition is false,
        /// ValidateForm runs a second time in the else-if. Its messages and tab changes, and the
        /// SELECT_DC message from checkDomainControllerSelected, can then be replaced by the manual
        /// checks.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Starts from the Credentials tab; the validators then move to the tab that holds
                // the first failing field.
                tabConnection.SelectedIndex = 0;
                if (ValidateForm() && checkDomainControllerSelected())
                {
                    // There are three save paths. With no Settings.xml, a new one-row table is
                    // written; with an existing file that has this domain, that row is updated;
                    // with a file that lacks it, a new entry is appended. In each path the saved
                    // domain becomes the only row marked PRIMARY = "Yes".
                    DirectoryInfo di = new DirectoryInfo(AppConstants.tortatiaDirPath);
                    FileInfo[] dr = di.GetFiles("Settings.xml");
                    if (dr.Length == 0)
                    {
                        // The user name is stored without its domain prefix (get_username) and,
                        // like the password, paths and DN, encrypted. PRIMARY and DOMAIN stay in
                        // plain text, so getprimaryDomainName and the selection handler can match
                        // on them.
                        Encryption encyMgr = new Encryption();
                        DataTable dtConnectionSettings = Table_Schemas.ConnectionSettings();
                        DataRow drConnectionSettings = dtConnectionSettings.NewRow();
                        drConnectionSettings["PRIMARY"] = "Yes";
                        drConnectionSettings["DOMAIN"] = cmbDomainName.Text;
                        drConnectionSettings["USERNAME"] = encyMgr.TripleDESEncrypt(get_username(txtUserName.Text));
                        drConnectionSettings["PASSWORD"] = encyMgr.TripleDESEncrypt(txtPassword.Text);

                        // When the chosen repository path contains AppConstants.globalFolder,
                        // everything from its last backslash is cut off, e.g. "C:\Data\Repo\Sub"
                        // becomes "C:\Data\Repo". The stored path is then the parent that
                        // globalFolder is appended to when the folders are created after saving.
                        if (txtNetworkPath.Text.Contains(AppConstants.globalFolder))
                        {
                            txtNetworkPath.Text = txtNetworkPath.Text.Substring(0, txtNetworkPath.Text.LastIndexOf("\\"));
                        }

                        // The audit path gets the same trimming.
                        if (txtAuditLogPath.Text.Contains(AppConstants.globalFolder))
                        {
                            txtAuditLogPath.Text = txtAuditLogPath.Text.Substring(0, txtAuditLogPath.Text.LastIndexOf("\\"));
                        }

                        drConnectionSettings["NETWORKPATH"] = encyMgr.TripleDESEncrypt(txtNetworkPath.Text);
                        // ENTRYPATH holds the name of the controller checked in dgvDCS, and DN
                        // holds the directory path that General.buildDCPath derives from the
                        // domain name.
                        drConnectionSettings["ENTRYPATH"] = encyMgr.TripleDESEncrypt(selectedDomainController());
                        drConnectionSettings["BACKUPPATH"] = encyMgr.TripleDESEncrypt(txtBkpPath.Text);
                        drConnectionSettings["AUDITPATH"] = encyMgr.TripleDESEncrypt(txtAuditLogPath.Text);
                        drConnectionSettings["DN"] = encyMgr.TripleDESEncrypt(General.buildDCPath(cmbDomainName.Text));

                        dtConnectionSettings.Rows.Add(drConnectionSettings);

                        string filename = AppConstants.localSettingsXml;
                        Directory.CreateDirectory(AppConstants.tortatiaDirPath);
                        // DataTable.WriteXml replaces the whole file with this single row.
                        dtConnectionSettings.WriteXml(filename);
                        SoldeVik.Logger.LogError.Publish(cmbDomainName.Text);
                    }
                    else
                    {
                       // Existing settings file: look for a row with the same DOMAIN text.
                       bool check_domainpresent = false;
                        int domain_index = 0;
                        DataSet ds = getdomainsetting();

                        //check duplicate domain
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // If the domain appears more than once, domain_index ends on the last
                            // matching row.
                            if (ds.Tables[0].Rows[i]["DOMAIN"].ToString() == cmbDomainName.Text)
                            {
                                check_domainpresent = true;
                                domain_index = i;
                 
                            }
                        }
                         if (check_domainpresent)
                        {
                            // Every row is demoted to "No" and written out first, then the
                            // matching row is refilled and promoted. If anything between the two
                            // writes throws, the file is left with no primary row, and
                            // getprimaryDomainName returns null on the next load.
                            for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                            {
                                ds.Tables[0].Rows[k]["PRIMARY"] = "No";
                            }
                            string filename = AppConstants.localSettingsXml;
                            Directory.CreateDirectory(AppConstants.tortatiaDirPath);
                            ds.WriteXml(filename);
                            //adding new value in same index
                            Encryption encyMgr = new Encryption();
                            // this is for primary domain
                            ds.Tables[0].Rows[domain_index]["PRIMARY"] = "Yes";
                            // The row is updated in place at the same index, so the domain keeps
                            // its position in the file.
                            ds.Tables[0].Rows[domain_index]["DOMAIN"] = cmbDomainName.Text;
                            ds.Tables[0].Rows[domain_index]["USERNAME"] = encyMgr.TripleDESEncrypt(get_username(txtUserName.Text));
                            ds.Tables[0].Rows[domain_index]["PASSWORD"] = encyMgr.TripleDESEncrypt(txtPassword.Text);

                            if (txtNetworkPath.Text.Contains(AppConstants.globalFolder))
                            {
                                txtNetworkPath.Text = txtNetworkPath.Text.Substring(0, txtNetworkPath.Text.LastIndexOf("\\"));
                            }

                            if (txtAuditLogPath.Text.Contains(AppConstants.globalFolder))
                            {
                                txtAuditLogPath.Text = txtAuditLogPath.Text.Substring(0, txtAuditLogPath.Text.LastIndexOf("\\"));
                            }

                            ds.Tables[0].Rows[domain_index]["NETWORKPATH"] = encyMgr.TripleDESEncrypt(txtNetworkPath.Text);
                            ds.Tables[0].Rows[domain_index]["ENTRYPATH"] = encyMgr.TripleDESEncrypt(selectedDomainController());
                            ds.Tables[0].Rows[domain_index]["BACKUPPATH"] = encyMgr.TripleDESEncrypt(txtBkpPath.Text);
                            ds.Tables[0].Rows[domain_index]["AUDITPATH"] = encyMgr.TripleDESEncrypt(txtAuditLogPath.Text);
                            ds.Tables[0].Rows[domain_index]["DN"] = encyMgr.TripleDESEncrypt(General.buildDCPath(cmbDomainName.Text));

                            Directory.CreateDirectory(AppConstants.tortatiaDirPath);
                            ds.WriteXml(filename);

                            SoldeVik.Logger.LogError.Publish(cmbDomainName.Text);
                        }
                        else
                        {
                            // New domain: every existing row is demoted and written. The file is
                            // then reloaded as an XmlDocument, and a Connection_Settings element
                            // is appended with the same child names as the table columns.
                            // Appending it under the document element makes it the last entry and
                            // the only one marked "Yes".
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                ds.Tables[0].Rows[i]["PRIMARY"] = "No";
                            }
                            string filename = AppConstants.localSettingsXml;
                            Directory.CreateDirectory(AppConstants.tortatiaDirPath);
                            ds.WriteXml(filename);
                            //adding new domain details
                            XmlDocument xmlDoc = new XmlDocument();
                            // The load reads the file just written, so the demotions above are
                            // kept when the document is saved again.
                            xmlDoc.Load(filename);
                            XmlElement conn_setting = xmlDoc.CreateElement("Connection_Settings");
                            Encryption encyMgr = new Encryption();
                            XmlElement primary_value = xmlDoc.CreateElement("PRIMARY");
                            XmlElement domain_name = xmlDoc.CreateElement("DOMAIN");
                            XmlElement username_name = xmlDoc.CreateElement("USERNAME");
                            XmlElement pwd = xmlDoc.CreateElement("PASSWORD");
                            XmlElement networkpath = xmlDoc.CreateElement("NETWORKPATH");
                            XmlElement entrypath = xmlDoc.CreateElement("ENTRYPATH");
                            XmlElement backuppath = xmlDoc.CreateElement("BACKUPPATH");
                            XmlElement auditpath = xmlDoc.CreateElement("AUDITPATH");
                            XmlElement dn = xmlDoc.CreateElement("DN");

                            primary_value.InnerText = "Yes";
                            domain_name.InnerText = cmbDomainName.Text;
                            username_name.InnerText = encyMgr.TripleDESEncrypt(get_username(txtUserName.Text));
                            pwd.InnerText = encyMgr.TripleDESEncrypt(txtPassword.Text);

                            if (txtNetworkPath.Text.Contains(AppConstants.globalFolder))
                            {
                                txtNetworkPath.Text = txtNetworkPath.Text.Substring(0, txtNetworkPath.Text.LastIndexOf("\\"));
                            }

                            networkpath.InnerText = encyMgr.TripleDESEncrypt(txtNetworkPath.Text);
                            entrypath.InnerText = encyMgr.TripleDESEncrypt(selectedDomainController());
                            backuppath.InnerText = encyMgr.TripleDESEncrypt(txtBkpPath.Text);
                            auditpath.InnerText = encyMgr.TripleDESEncrypt(txtAuditLogPath.Text);
                            dn.InnerText = encyMgr.TripleDESEncrypt(General.buildDCPath(cmbDomainName.Text));

                            conn_setting.AppendChild(primary_value);
                            conn_setting.AppendChild(domain_name);                          
                            conn_setting.AppendChild(username_name);
                            conn_setting.AppendChild(pwd);
                            conn_setting.AppendChild(networkpath);
                            conn_setting.AppendChild(entrypath);
                            conn_setting.AppendChild(backuppath);
                            conn_setting.AppendChild(auditpath);
                            conn_setting.AppendChild(dn);
				
                            // The document is saved only after the new element is appended; an
                            // exception before that leaves the file with every row demoted.
                            xmlDoc.DocumentElement.AppendChild(conn_setting);                           
                            xmlDoc.Save(filename);
                        }
                    }

                    // Creates the repository's global folder; Directory.CreateDirectory does
                    // nothing if it already exists. GPOcreatexmlfile needs the folder to exist.
                    Directory.CreateDirectory(txtNetworkPath.Text + AppConstants.globalFolder);

                    // Set before the remaining steps, so the finally block still changes the
                    // service logon if a later step throws after the settings are saved.
                    isSubmitted = true;
                    // Reads the checked row of dgvDCS and records it in DC_Settings.xml.
                    submitDomainController();

                    //create a audit folder
                    Directory.CreateDirectory(txtAuditLogPath.Text + AppConstants.AuditFolder);

                    //create a audit folder in the network folder
                    Directory.CreateDirectory(txtNetworkPath.Text + AppConstants.AuditFolder);
                    //createnetwork folder with security
                    AdObjectsDL.createNetworkShareVolume(new AD_Domain(AppConstants.localSettingsXml), txtNetworkPath.Text);
                     // Seeds the workflow requests file in the global folder if none exists.
                     GPOcreatexmlfile();
                    //created the validation xml and in this xml the gpo add domain type is there
                    DataSet dsloadinwf = getdomainsetting();
                    // Records "Automate", so on the next run fillForm, the selection handler and
                    // txtUserName_TextChanged know which tab owns the saved values.
                    createvalidation("automate");
                    // Re-reads the settings just written and hands them to
                    // WFConfiguration.DomainDetails before the form closes.
                    WFConfiguration.DomainDetails = new AD_Domain(dsloadinwf);
                    ResetBase();
                    this.Close();
                }
                else if (ValidateForm() && checkDomainControllerSelected_manually())
                {
                    try
                    {
                        SoldeVik.Logger.LogError.Publish("Valiation is done while adding the domain from manually tab");
                        SoldeVik.Logger.LogError.Publish("Trying to save the value in xml file");

                        // Index 3 is the "Add Credential Manually" tab.
                        tabConnection.SelectedIndex = 3;

                        Encryption encyMgr = new Encryption();
                        // Always writes a new one-row table, replacing whatever domains
                        // Settings.xml held before.
                        DataTable dtConnectionSettings = Table_Schemas.ConnectionSettings();
                        DataRow drConnectionSettings = dtConnectionSettings.NewRow();
                        drConnectionSettings["PRIMARY"] = "Yes";

                        // ValidateForm filled txt_dn from the controller's defaultNamingContext,
                        // so the saved name is the one the controller reports.
                        drConnectionSettings["DOMAIN"] = txt_dn.Text;
                        SoldeVik.Logger.LogError.Publish("DOMAIN Name :" + txt_dn.Text);

                        drConnectionSettings["USERNAME"] = encyMgr.TripleDESEncrypt(get_username(txt_un.Text));
                        SoldeVik.Logger.LogError.Publish("DOMAIN Controller :" + txt_dc.Text);
                        drConnectionSettings["PASSWORD"] = encyMgr.TripleDESEncrypt(txt_pwd.Text);

                        if (txtNetworkPath.Text.Contains(AppConstants.globalFolder))
                        {
                            txtNetworkPath.Text = txtNetworkPath.Text.Substring(0, txtNetworkPath.Text.LastIndexOf("\\"));
                        }

                        if (txtAuditLogPath.Text.Contains(AppConstants.globalFolder))
                        {
                            txtAuditLogPath.Text = txtAuditLogPath.Text.Substring(0, txtAuditLogPath.Text.LastIndexOf("\\"));
                        }

                        drConnectionSettings["NETWORKPATH"] = encyMgr.TripleDESEncrypt(txtNetworkPath.Text);
                        drConnectionSettings["ENTRYPATH"] = encyMgr.TripleDESEncrypt(selectedDomainController_manually());
                        drConnectionSettings["BACKUPPATH"] = encyMgr.TripleDESEncrypt(txtBkpPath.Text);
                        drConnectionSettings["AUDITPATH"] = encyMgr.TripleDESEncrypt(txtAuditLogPath.Text);
                        drConnectionSettings["DN"] = encyMgr.TripleDESEncrypt(General.buildDCPath(txt_dn.Text));

                        dtConnectionSettings.Rows.Add(drConnectionSettings);

                        string filename = AppConstants.localSettingsXml;
                        Directory.CreateDirectory(AppConstants.tortatiaDirPath);
                        dtConnectionSettings.WriteXml(filename);
                        SoldeVik.Logger.LogError.Publish("Save the value in setting xml file");


                        SoldeVik.Logger.LogError.Publish(txt_dn.Text);

                        SoldeVik.Logger.LogError.Publish("Before submitting the domain controller value");

                        //create a folder in the nework
                        Directory.CreateDirectory(txtNetworkPath.Text + AppConstants.globalFolder);
                        isSubmitted = true;
                        // Writes dtDCS, with IsSelected marked, to DC_Settings.xml, replacing that
                        // file.
                        submitDomainController_manually();
                        // Records "Manual". Later, this makes txtUserName_TextChanged reject input
                        // on the automatic tab and makes fillForm open tab 3.
                        createvalidation("manual");

                        Directory.CreateDirectory(txtNetworkPath.Text + AppConstants.AuditFolder);

                        GPOcreatexmlfile();

                        AdObjectsDL.createNetworkShareVolume(new AD_Domain(AppConstants.localSettingsXml), txtNetworkPath.Text);
                        DataSet dsloadinwf = getdomainsetting();
                        WFConfiguration.DomainDetails = new AD_Domain(dsloadinwf);
                        ResetBase();
                        SoldeVik.Logger.LogError.Publish("Sucessfully save the data from credential manually tab");

                        Close();
                    }
                    catch (Exception ex)
                    {
                        // Errors in the manual path are only logged: no message box appears and
                        // the form stays open. If isSubmitted is already true, the finally block
                        // still runs the service change.
                        SoldeVik.Logger.LogError.Publish("exception in manually adding domain" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Other errors from validation or the automatic path are logged and shown to the
                // user, and the form stays open.
                SoldeVik.Logger.LogError.Publish(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            finally
            {
                // Runs only after a save. Because of the &&, setserviceuser is called only when
                // the logon right was granted, that is, when SetRight returned without throwing.
                if (isSubmitted && GrantUserLogOnAsAService())
                {
                    setserviceuser();
                }

            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Grants the SeServiceLogonRight right to the automatic tab's user name if one is typed,
        /// otherwise to the manual tab's. The name is passed as typed, domain prefix included.
        /// Returns true only when SetRight returned without throwing, and false when both boxes are
        /// empty or the call fails.
        /// </summary>
        protected bool GrantUserLogOnAsAService()
        {
            bool rightGranted= false;
            try
            {
                if (!string.IsNullOrEmpty(txtUserName.Text))
                {

                    LsaWrapper lsaWrapper = new LsaWrapper();
                    lsaWrapper.SetRight(txtUserName.Text, "SeServiceLogonRight");
                    rightGranted = true;
                }else  if (!string.IsNullOrEmpty(txt_un.Text))
                {
                    LsaWrapper lsaWrapper = new LsaWrapper();
                    lsaWrapper.SetRight(txt_un.Text, "SeServiceLogonRight");
                    rightGranted = true;
                }
                

            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
                
            }
            return rightGranted;
        }
        /// <summary>
        /// Switches the Windows service named "GPOManagerService" to log on as the entered account
        /// through WMI. Win32_Service.Change takes eleven arguments: the seventh and eighth are the
        /// start name and password, and the nulls leave the other settings unchanged. The service
        /// is then stopped and started again, since a new account applies only at the next start.
        /// The automatic pair is used when both its boxes are filled, otherwise the manual pair.
        /// </summary>
        protected void setserviceuser()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtUserName.Text) && !string.IsNullOrEmpty(txtPassword.Text))
                { 
                    string serviceName = "GPOManagerService";
                    // Builds the WMI object path Win32_Service.Name='GPOManagerService'.
                    string wmiPath = "Win32_Service.Name='";

                    wmiPath += serviceName;
                    wmiPath += "'";
                  
                    ManagementObject service = new ManagementObject(wmiPath);
                    //to login as the given account
                    service.InvokeMethod("Change", new object[] { null, null, null, null, null, null, txtUserName.Text,txtPassword.Text, null, null, null });
                    //Restarting the service to affect the changes
                    service.InvokeMethod("StopService", new object[] { });
                    // StartService is sent only after ChangeServiceLogonAs.waitForStop returns for
                    // this service name.
                    ChangeServiceLogonAs.waitForStop(serviceName);
                    service.InvokeMethod("StartService", new object[] { null });
                }
                else if (!string.IsNullOrEmpty(txt_un.Text) && !string.IsNullOrEmpty(txt_pwd.Text))
                { 
                    string serviceName = "GPOManagerService";
                    string wmiPath = "Win32_Service.Name='";

                    wmiPath += serviceName;
                    wmiPath += "'";
                      
                    ManagementObject service = new ManagementObject(wmiPath);
                    //to login as the given account
                    service.InvokeMethod("Change", new object[] { null, null, null, null, null, null, txt_un.Text, txt_pwd.Text, null, null, null });
                    //Restarting the service to affect the changes
                    service.InvokeMethod("StopService", new object[] { });
                    ChangeServiceLogonAs.waitForStop(serviceName);
                    service.InvokeMethod("StartService", new object[] { null });
                }
                
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Writes a one-row validation table. DOMAINADDTYPE is "Manual" when the argument is
        /// exactly "manual" and "Automate" otherwise: "automate" gives "Automate", and so would
        /// "Manual" with a capital M, since the comparison is case-sensitive. The file is replaced
        /// each time, so only the latest add type is kept.
        /// </summary>
        private void createvalidation(string adddomaintype)
        {
            try
            {
                DataTable dtvalidation = Table_Schemas.ValidationSettings();
                DataRow drvalidation = dtvalidation.NewRow();
                if (adddomaintype == "manual")
                {
                    drvalidation["DOMAINADDTYPE"] = "Manual";
                }
                else
                {
                    drvalidation["DOMAINADDTYPE"] = "Automate";
                }
                dtvalidation.Rows.Add(drvalidation);
                string filename = AppConstants.ValidationXml;
                Directory.CreateDirectory(AppConstants.tortatiaDirPath);
                dtvalidation.WriteXml(filename);
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
        }


        /// <summary>
        /// Remove domain name from username field
        /// </summary>
        /// <param name="domainname_username"></param>
        /// <returns></returns>
        private string get_username(string domainname_username)
        {
            if (domainname_username.Contains('\\'))
            {
                string[] split = domainname_username.Split('\\');
                return split[1];
            }
            else
            {
                return domainname_username;
            }
        }


        /// <summary>
        /// this file is executed the create xml file for request
        /// </summary>
        protected void GPOcreatexmlfile()
        {
            // Only seeds the requests file: if the global folder already has GpoWFRequests.xml,
            // nothing is written. GetFiles throws if the folder is missing, and the catch logs
            // that; both submit paths create the folder before calling here.
            try
            {
                DirectoryInfo di = new DirectoryInfo(txtNetworkPath.Text + AppConstants.globalFolder);
                FileInfo[] dr = di.GetFiles("GpoWFRequests.xml");
                if (dr.Length == 0)
                {
                    string filename = txtNetworkPath.Text + AppConstants.globalFolder;
                    DataSet dsgeneral = Table_Schemas.getWF_GPORequests();
                    // The new row comes from the GPO_CREATE_REQUESTS table of the schema that
                    // Table_Schemas.getWF_GPORequests returns.
                    DataRow nr = dsgeneral.Tables["GPO_CREATE_REQUESTS"].NewRow();

                    // these are sample data for showing the requests for creating GPO
                    nr["Gpo Name"] = "dummytestgpo";
                    nr["Templates Name"] = "None";
                    nr["Templates ID"] = "-1";
                    nr["Comments"] = "test";
                    nr["Gpo Status"] = "Enabled";
                    nr["Gpo Status ID"] = "2";
                    nr["RequestStatus"] = "Req";
                    nr["WmiFilter"] = "None";
                    nr["RequestedBy"] = "None";
                    nr["ModifiedBy"] = "";
                    // Each of the four date columns takes its own DateTime.Now reading.
                    nr["RequestedDate"] = System.DateTime.Now;
                    nr["ModifiedDate"] = System.DateTime.Now;
                    nr["Date"] = System.DateTime.Now;
                    nr["Time"] = System.DateTime.Now;


                    dsgeneral.Tables["GPO_CREATE_REQUESTS"].Rows.Add(nr);
                    XmlHelper.WriteXml(dsgeneral, (filename + AppConstants.GpoWFRequestsFN));
                }               
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
               
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// reset base data after save sucessfully
        /// </summary>
        private void ResetBase()
        {
            // Called only after a successful save, right before the form closes. It calls
            // ResetBaseData on this form and on a new BaseUC instance; errors are logged and do
            // not stop the close.
            try
            {
                ResetBaseData();
                BaseUC bu = new BaseUC();
                bu.ResetBaseData();

            }
            catch (Exception ex)
            { 
                    SoldeVik.Logger.LogError.Publish(ex.Message); 
            }

        }
        /// <summary>
        /// fill form if validation folder not exsist the primary values
        /// if automate ->show thesname in automte ui
        /// if manully -> show the values in manually ui
        /// </summary>
        private void fillForm()
        {
            // Chooses which tab to fill from AdDomain. Without Validation.xml, it fills the
            // automatic tab, but only when AdDomain has a non-empty UserName. With the file, the
            // first row's DOMAINADDTYPE decides. "Manual" fills the manual tab, clears the
            // automatic credential boxes and opens tab 3; any other value fills the automatic tab
            // and clears txt_dc, txt_un and txt_pwd.
            try
            {
                DirectoryInfo di = new DirectoryInfo(AppConstants.tortatiaDirPath);
                FileInfo[] dr = di.GetFiles("Validation.xml");
                if (dr.Length == 0)
                {
                    // The null and empty checks exist only on this branch. In the branch below, a
                    // null AdDomain throws and the catch logs it, leaving the fields as they were.
                    if (AdDomain != null && AdDomain.UserName != null && AdDomain.UserName != "")
                    {
                        txtDomainController.Text = AdDomain.DomainController;
                        txtNetworkPath.Text = AdDomain.GlobalPath;
                        txtBkpPath.Text = AdDomain.BackupPath;
                        txtAuditLogPath.Text = AdDomain.AuditPath;
                        // The user name is rebuilt as "DomainName\UserName", the form
                        // ValidateCredentials accepts and get_username strips again before saving.
                        txtUserName.Text = AdDomain.DomainName + "\\" + AdDomain.UserName;
                        txtPassword.Text = AdDomain.Password;
                    }

                }
                else
                {
                    DataTable dt = Table_Schemas.ValidationSettings();
                    string filename = AppConstants.ValidationXml;
                    // Only the first row is read; createvalidation writes exactly one.
                    DataTable dtvalidation = XmlHelper.ReadXml(filename, dt);
                    if (dtvalidation.Rows.Count > 0)
                    {
                        string type = dtvalidation.Rows[0]["DOMAINADDTYPE"].ToString();
                        if (type == "Manual")
                        {
                            txt_dc.Text = AdDomain.DomainController;
                            txt_dn.Text = AdDomain.DomainName;
                            txtNetworkPath.Text = AdDomain.GlobalPath;
                            txtBkpPath.Text = AdDomain.BackupPath;
                            txtAuditLogPath.Text = AdDomain.AuditPath;
                            txt_un.Text = AdDomain.DomainName + "\\" + AdDomain.UserName;
                            txt_pwd.Text = AdDomain.Password;
                            txtDomainController.Text = "";
                            txtUserName.Text = "";
                            txtPassword.Text = "";
                            tabConnection.SelectedIndex = 3;

                        }
                        else
                        {
                            txtDomainController.Text = AdDomain.DomainController;
                            txtNetworkPath.Text = AdDomain.GlobalPath;
                            txtBkpPath.Text = AdDomain.BackupPath;
                            txtAuditLogPath.Text = AdDomain.AuditPath;
                            txtUserName.Text = AdDomain.DomainName + "\\" + AdDomain.UserName;
                            txtPassword.Text = AdDomain.Password;
                            txt_dc.Text = "";
                            txt_un.Text = "";
                            txt_pwd.Text = "";
                        }



                    }

                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            // Resets the cursor even when filling fails.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Stores the selected domain controllers in xml
        /// </summary>
        private void submitDomainController()
        {
            // Records which controller of dtDCS the user checked in dgvDCS. With no
            // DC_Settings.xml, it writes dtDCS as the whole file. Otherwise it deletes the rows
            // already stored for this domain, writes the rest back, and appends dtDCS as
            // Domain_Controllers elements through an XmlDocument, so entries for other domains are
            // kept.
            try
            {
                string dcName = string.Empty;
                DirectoryInfo di = new DirectoryInfo(AppConstants.tortatiaDirPath);
                FileInfo[] dr = di.GetFiles("DC_Settings.xml");

                if (dr.Length == 0)
                {
                    // The last checked row wins; the click handler normally leaves just one. A
                    // cell whose Value is null fails the bool cast, the catch logs it and nothing
                    // is written.
                    foreach (DataGridViewRow r in dgvDCS.Rows)
                    {
                        DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;
                        if ((bool)cell.Value == true)
                        {
                            dcName = r.Cells[0].Value.ToString();
                        }
                    }
                    // Rows whose DCName equals dcName get IsSelected true. When no row was
                    // checked, dcName stays empty and no row is selected.
                    foreach (DataRow dr1 in dtDCS.Rows)
                    {
                        if (dr1["DCName"].ToString() == dcName)
                        {
                            dr1["IsSelected"] = true;
                        }
                        else
                        {
                            dr1["IsSelected"] = false;
                        }
                    }

                  
                    XmlHelper.WriteXml(dtDCS, AppConstants.domainControllersSettingsPath);
                }
                else
                {
                    //check duplicate domain
                    bool check_domainpresent = false;
                    string dcpath = AppConstants.domainControllersSettingsPath;
                    DataSet ds = XmlHelper.ReadXml(dcpath);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["DOMAIN"].ToString() == cmbDomainName.Text)
                        {
                            check_domainpresent = true;
                        }

                    }
                    if (check_domainpresent)
                    {
                        // Re-reads the file into its own DataSet to remove this domain's old rows.
                        // The loop runs backwards, so the indices of rows not yet visited stay
                        // valid if Delete removes a row outright.
                        DataSet dssup = XmlHelper.ReadXml(AppConstants.domainControllersSettingsPath);
                        DataTable dtsup = dssup.Tables[0];
                        for (int i = dtsup.Rows.Count - 1; i >= 0; i--)
                        {

                            DataRow currentRow = dtsup.Rows[i];
                            if (currentRow["DOMAIN"].ToString() == cmbDomainName.Text)
                            {
                                currentRow.Delete();
                            }
                        }

                        // Written before the XmlDocument load below, so the appended entries
                        // replace this domain's rows rather than add to them.
                        XmlHelper.WriteXml(dtsup, AppConstants.domainControllersSettingsPath);
                    }

                    foreach (DataGridViewRow r in dgvDCS.Rows)
                    {
                        DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;
                        if ((bool)cell.Value == true)
                        {
                            dcName = r.Cells[0].Value.ToString();
                        }
                    }
                    foreach (DataRow dr1 in dtDCS.Rows)
                    {
                        if (dr1["DCName"].ToString() == dcName)
                        {
                            dr1["IsSelected"] = true;
                        }
                        else
                        {
                            dr1["IsSelected"] = false;
                        }
                    }


                    // adding the domain controllers of the selected domain
                    string filename = AppConstants.domainControllersSettingsPath;



                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(filename);

                    // One Domain_Controllers element is made per dtDCS row, with children named
                    // after the columns. IsSelected and IsAvailable are lower-cased, so a bool
                    // that ToString renders as "True" is stored as "true".
                    for (int i = 0; i < dtDCS.Rows.Count; i++)
                    {
                        XmlElement dc = xmlDoc.CreateElement("Domain_Controllers");
                        XmlElement domain_name = xmlDoc.CreateElement("DOMAIN");
                        XmlElement dcname = xmlDoc.CreateElement("DCName");
                        XmlElement dn = xmlDoc.CreateElement("DN");
                        XmlElement iprimary = xmlDoc.CreateElement("IsPrimary");
                        XmlElement iselected = xmlDoc.CreateElement("IsSelected");
                        XmlElement iavailable = xmlDoc.CreateElement("IsAvailable");

                        domain_name.InnerText = dtDCS.Rows[i]["DOMAIN"].ToString();
                        dcname.InnerText = dtDCS.Rows[i]["DCName"].ToString();
                        dn.InnerText = dtDCS.Rows[i]["DN"].ToString();
                        iprimary.InnerText = dtDCS.Rows[i]["IsPrimary"].ToString();
                        iselected.InnerText = dtDCS.Rows[i]["IsSelected"].ToString().ToLower();
                        iavailable.InnerText = dtDCS.Rows[i]["IsAvailable"].ToString().ToLower();

                        dc.AppendChild(domain_name);
                        dc.AppendChild(dcname);
                        dc.AppendChild(dn);
                        dc.AppendChild(iprimary);
                        dc.AppendChild(iselected);
                        dc.AppendChild(iavailable);
                        xmlDoc.DocumentElement.AppendChild(dc);

                    }

                    xmlDoc.Save(filename);

                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
        }
        /// <summary>
        /// Manual counterpart of submitDomainController. It marks the controller checked in
        /// datagv_manually_disp and writes the whole dtDCS table to DC_Settings.xml, replacing
        /// anything stored for other domains. When nothing is checked, dcName stays empty and every
        /// row is unselected.
        /// </summary>
        private void submitDomainController_manually()
        {
            try
            {
                string dcName = string.Empty;
                foreach (DataGridViewRow r in datagv_manually_disp.Rows)
                {
                    DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;

                    if ((bool)cell.Value == true)
                    {
                        dcName = r.Cells[0].Value.ToString();
                    }
                }
                foreach (DataRow dr1 in dtDCS.Rows)
                {
                    if (dr1["DCName"].ToString() == dcName)
                    {
                        dr1["IsSelected"] = true;
                    }
                    else
                    {
                        dr1["IsSelected"] = false;
                    }
                }

                XmlHelper.WriteXml(dtDCS, AppConstants.domainControllersSettingsPath);
                SoldeVik.Logger.LogError.Publish("domain controller value is saved in xml file");
                tabConnection.SelectedIndex = 3;
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }

        }
        /// <summary>
        /// Validate Form Values
        /// </summary>
        /// <returns></returns>
        private bool ValidateForm()
        {
            // Checks user name, password, credentials, domain controller, repository path, audit
            // path and backup path, in that order. It stops at the first failure, with a message
            // in lblInfoMessage and the relevant tab selected. The first three pass when either
            // tab supplies the value. Slashes in the three paths are first turned into
            // backslashes, so "C:/Data" is checked, and later saved, as "C:\Data".
            try
            {
                txtNetworkPath.Text = txtNetworkPath.Text.Replace("/", "\\");
                txtBkpPath.Text = txtBkpPath.Text.Replace("/", "\\");
                txtAuditLogPath.Text = txtAuditLogPath.Text.Replace("/", "\\");

                // Fails only when both the automatic and the manual user name boxes are empty; the
                // password check below works the same way.
                if (txtUserName.Text == "" && txt_un.Text == "")
                {
                    tabConnection.SelectedIndex = 0;
                    lblInfoMessage.Text = "Please Enter User Name";
                    txtUserName.Focus();
                    return false;
                }

                if (txtPassword.Text == "" && txt_pwd.Text == "")
                {
                    tabConnection.SelectedIndex = 0;
                    lblInfoMessage.Text = "Please Enter Password";
                    txtPassword.Focus();
                    return false;
                }


                // Fails only if both tabs' credentials are rejected; valid automatic credentials
                // pass without the manual ones being checked.
                if (!ValidateCredentials() && !ValidateCredentials_manually())
                {
                    tabConnection.SelectedIndex = 0;
                    lblInfoMessage.Text = "Invalid Credentials";
                    return false;
                }
                try
                {
                    // The automatic tab's checked controller takes precedence; the manual one is
                    // used only when dgvDCS has none checked.
                    string selectedDC = selectedDomainController();
                    string selectedDC_manually = selectedDomainController_manually();
                    if (!string.IsNullOrEmpty(selectedDC))
                    {
                        // Reading Name makes the DirectoryEntry bind to the controller with the
                        // given credentials. A failed bind throws, and the catch below reports
                        // "Invalid Domain Controller".
                        DirectoryEntry LdapConnection = new DirectoryEntry("LDAP://" + selectedDomainController() + "/" + General.buildDCPath(cmbDomainName.Text), get_username(txtUserName.Text), txtPassword.Text);

                        if (LdapConnection.Name == null)
                        {
                            tabConnection.SelectedIndex = 0;
                            lblInfoMessage.Text = "Invalid Domain Controller";
                            txtDomainController.Focus();
                            LdapConnection.Close();
                            LdapConnection.Dispose();
                            return false;
                        }
                    }
                    else if (!string.IsNullOrEmpty(selectedDC_manually))
                    {
                        SoldeVik.Logger.LogError.Publish("Validating domain controller in manually adding domain");
                        tabConnection.SelectedIndex = 3;
                        // Asks the controller typed in txt_dc for its RootDSE and reads
                        // defaultNamingContext, turning a missing value into "". The bind happens
                        // on that property read, so an unreachable controller throws into the
                        // catch below.
                        DirectoryEntry LdapConnection2 = new DirectoryEntry("LDAP://" + txt_dc.Text + "/RootDSE", get_username(txt_un.Text), txt_pwd.Text);
                        //this line is used to check getting the exception or not
                        string defaultnamingcontext1 = (LdapConnection2.Properties["defaultNamingContext"].Value != null) ? LdapConnection2.Properties["defaultNamingContext"].Value.ToString() : "";
                        // Turns the naming context into a dotted name: "DC=example,DC=com" becomes
                        // "example.com". txt_dn is overwritten with it, and the submit path saves
                        // that value as DOMAIN.
                        txt_dn.Text = defaultnamingcontext1.Replace("DC=", "").Replace(",", ".");

                        // Binds to the controller checked in the manual grid, which need not be
                        // the one typed in txt_dc, under the naming context just read.
                        DirectoryEntry LdapConnection3 = new DirectoryEntry("LDAP://" + selectedDomainController_manually() + "/" + defaultnamingcontext1, get_username(txt_un.Text), txt_pwd.Text);
                        if (!string.IsNullOrEmpty(defaultnamingcontext1))
                        {
                            SoldeVik.Logger.LogError.Publish("dNamingContext" + defaultnamingcontext1);
                        }
                        if (!string.IsNullOrEmpty(txt_dn.Text))
                        {
                            SoldeVik.Logger.LogError.Publish("friendly domain name" + txt_dn.Text);
                        }

                        if (LdapConnection3.Name == null)
                        {
                            tabConnection.SelectedIndex = 3;
                            lblInfoMessage.Text = "Invalid Domain Controller";
                            txt_dc.Focus();
                            LdapConnection3.Close();
                            LdapConnection3.Dispose();
                            return false;
                        }

                    }
                    else
                    {
                        // Neither grid has a checked row; the tab is left as it is.
                        lblInfoMessage.Text = "Please Select Primary Domain Controller";
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    // Any bind or directory error on either tab ends here, and the automatic tab
                    // is shown even when it was the manual tab that failed.
                    SoldeVik.Logger.LogError.Publish(ex);
                    tabConnection.SelectedIndex = 0;
                    lblInfoMessage.Text = "Invalid Domain Controller";
                    txtDomainController.Focus();
                    return false;
                }
                // The repository and audit paths are required and must exist; the backup path may
                // stay empty but must exist if given.
                if (txtNetworkPath.Text == "")
                {
                    tabConnection.SelectedIndex = 1;
                    lblInfoMessage.Text = "Please Select Repository Location";
                    txtNetworkPath.Focus();
                    return false;
                }
                if (!VerifyLocationExists(txtNetworkPath.Text))
                {
                    tabConnection.SelectedIndex = 1;
                    lblInfoMessage.Text = "Invalid Path";
                    txtNetworkPath.Focus();
                    return false;
                }

                if (txtAuditLogPath.Text == "")
                {
                    tabConnection.SelectedIndex = 1;
                    lblInfoMessage.Text = "Please Select Audit Log Location";
                    txtAuditLogPath.Focus();
                    return false;
                }
                if (!VerifyLocationExists(txtAuditLogPath.Text))
                {
                    tabConnection.SelectedIndex = 1;
                    lblInfoMessage.Text = "Invalid Path";
                    txtAuditLogPath.Focus();
                    return false;
                }


                if (txtBkpPath.Text != "" && !VerifyLocationExists(txtBkpPath.Text))
                {
                    tabConnection.SelectedIndex = 2;
                    lblInfoMessage.Text = "Invalid Path";
                    txtBkpPath.Focus();
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Makesure that given Path Exists
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private bool VerifyLocationExists(string p)
        {
            // True only when the directory exists and is reachable, UNC paths included. A path
            // that DirectoryInfo rejects, such as one with invalid characters, throws and gives
            // false.
            try
            {
                DirectoryInfo di = new DirectoryInfo(p);
                return di.Exists;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Validate given Credentials
        /// </summary>
        /// <returns></returns>
        private bool ValidateCredentials()
        {
            bool result = false;
            try
            { 
                using (PrincipalContext context = new PrincipalContext(ContextType.Domain, cmbDomainName.Text))
                {
                    if (txtUserName.Text.Contains('\\'))
                    {
                        string[] split = txtUserName.Text.Split('\\');
                        if (cmbDomainName.Text.ToUpper().Contains(split[0].ToUpper()))
                        {
                            result = context.ValidateCredentials(get_username(txtUserName.Text), txtPassword.Text);
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = context.ValidateCredentials(get_username(txtUserName.Text), txtPassword.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            return result;

        }



        /// <summary>
        /// Browse button for the backup location.
        /// </summary>
        private void btnBkpBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                browseDialog(txtBkpPath);
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// To get domain Controller for Selected Domain
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowDCS_Click(object sender, EventArgs e)
        {
            // Once the automatic credentials validate, loads the selected domain's controllers
            // into dtDCS and rebuilds dgvDCS. The arguments are the domain name, its LDAP path
            // from SelectedValue, the user without prefix, the password, an empty table from
            // Table_Schemas.DomainContollers and the DC settings path. With no domain selected,
            // SelectedValue is null and the ToString call throws into the catch.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (ValidateCredentials())
                {
                    lblInfoMessage.Text = "";
                    dtDCS = DomainControllersDL.getDomainControllers(cmbDomainName.Text, cmbDomainName.SelectedValue.ToString(), get_username(txtUserName.Text), txtPassword.Text, Table_Schemas.DomainContollers(), AppConstants.domainControllersSettingsPath);
                    // Clearing before refilling keeps a second Show from duplicating rows.
                    dgvDCS.Rows.Clear();

                    foreach (DataRow dr in dtDCS.Rows)
                    {
                        DataGridViewRow r = new DataGridViewRow();
                        r.CreateCells(dgvDCS);
                        r.Cells[0].Value = dr["DCName"].ToString();
                        // IsSelected and IsAvailable are cast straight to bool. A DBNull value
                        // throws, and the catch logs it, leaving the grid filled only up to that
                        // row. Rows for unavailable controllers get a read-only check box.
                        r.Cells[1].Value = (bool)dr["IsSelected"];
                        if ((bool)dr["IsAvailable"])
                        {
                            r.Cells[1].ReadOnly = false;
                        }
                        else
                        {
                            r.Cells[1].ReadOnly = true;
                        }
                        dgvDCS.Rows.Add(r);
                    }
                }
                else
                {
                    lblInfoMessage.Text = SoldeVik.GPOAdmin_UI.Properties.Resources.INVALID_CREDENTIALS;
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Called by Shown and by the combo selection handler with null arguments. With valid
        /// automatic credentials, it queries the domain when DC_Settings.xml is missing and
        /// otherwise uses the getDomainControllers_xml variant, filling dgvDCS. Failing that, valid
        /// manual credentials fill datagv_manually_disp the same way from txt_dn, txt_un, txt_pwd
        /// and txt_dc. If neither validates, only the invalid credentials message is shown.
        /// </summary>
        private void btnShowDCS_xml(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (ValidateCredentials())
                {
                    DirectoryInfo di_xml = new DirectoryInfo(AppConstants.tortatiaDirPath);
                    FileInfo[] dr_xml = di_xml.GetFiles("DC_Settings.xml");
                    if (dr_xml.Length == 0)
                    {
                        dtDCS = DomainControllersDL.getDomainControllers(cmbDomainName.Text, cmbDomainName.SelectedValue.ToString(), get_username(txtUserName.Text), txtPassword.Text, Table_Schemas.DomainContollers(), AppConstants.domainControllersSettingsPath);
                    }
                    else
                    {
                        dtDCS = DomainControllersDL.getDomainControllers_xml(cmbDomainName.Text, cmbDomainName.SelectedValue.ToString(), get_username(txtUserName.Text), txtPassword.Text, Table_Schemas.DomainContollers(), AppConstants.domainControllersSettingsPath);
                    }

                    dgvDCS.Rows.Clear();

                    foreach (DataRow dr in dtDCS.Rows)
                    {
                        DataGridViewRow r = new DataGridViewRow();
                        r.CreateCells(dgvDCS);
                        r.Cells[0].Value = dr["DCName"].ToString();
                        r.Cells[1].Value = (bool)dr["IsSelected"];
                        if ((bool)dr["IsAvailable"])
                        {
                            r.Cells[1].ReadOnly = false;
                        }
                        else
                        {
                            r.Cells[1].ReadOnly = true;
                        }
                        dgvDCS.Rows.Add(r);
                    }
                }
                //for manual validation
                else if (ValidateCredentials_manually())
                {
                    DirectoryInfo di_xml_ma = new DirectoryInfo(AppConstants.tortatiaDirPath);
                    FileInfo[] dr_xml_ma = di_xml_ma.GetFiles("DC_Settings.xml");
                    if (dr_xml_ma.Length == 0)
                    {
                        // This overload takes the domain name, user, password and the controller
                        // typed in txt_dc, in that order.
                        dtDCS = DomainControllersDL.getDomainControllers(txt_dn.Text, get_username(txt_un.Text), txt_pwd.Text, (txt_dc.Text), Table_Schemas.DomainContollers());
                    }
                    else
                    {
                        dtDCS = DomainControllersDL.getDomainControllers_manually_xml(txt_dn.Text, Table_Schemas.DomainContollers());
                    }
                    datagv_manually_disp.Rows.Clear();
                    foreach (DataRow dr in dtDCS.Rows)
                    {
                        DataGridViewRow r = new DataGridViewRow();
                        r.CreateCells(datagv_manually_disp);
                        r.Cells[0].Value = dr["DCName"].ToString();
                        r.Cells[1].Value = (bool)dr["IsSelected"];
                        if ((bool)dr["IsAvailable"])
                        {
                            r.Cells[1].ReadOnly = false;
                        }
                        else
                        {
                            r.Cells[1].ReadOnly = true;
                        }
                        datagv_manually_disp.Rows.Add(r);
                    }
                }
                else
                {
                    lblInfoMessage.Text = SoldeVik.GPOAdmin_UI.Properties.Resources.INVALID_CREDENTIALS;
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Treats every control in pnlDCS as a UCDomainController and unchecks each rdnPrimary
        /// whose name differs from the clicked radio button's, so only the sender stays checked. A
        /// control of another type fails the cast, is logged and is skipped.
        /// </summary>
        private void rdnPrimary_Click(object sender, EventArgs e)
        {

            foreach (object ctrl in pnlDCS.Controls)
            {
                try
                {
                    UCDomainController tmp = (UCDomainController)ctrl;
                    if (tmp.rdnPrimary.Name != ((RadioButton)sender).Name)
                    {
                        tmp.rdnPrimary.Checked = false;
                    }
                }catch(Exception ex)
                    {
                        SoldeVik.Logger.LogError.Publish(ex);
                    }
            }
        }
        #endregion

        /// <summary>
        /// Make sure atleast one domain controller is selected
        /// </summary>
        /// <returns></returns>
        private bool checkDomainControllerSelected()
        {
            // Returns true on the first checked row of dgvDCS. An empty grid, no checked row, or a
            // null cell value (which fails the bool cast) all end with the SELECT_DC message, tab
            // 0 and false.
            try
            {
                foreach (DataGridViewRow r in dgvDCS.Rows)
                {
                    DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;
                    if ((bool)cell.Value == true)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            lblInfoMessage.Text = SoldeVik.GPOAdmin_UI.Properties.Resources.SELECT_DC;
            tabConnection.SelectedIndex = 0;
            return false;
        }

        /// <summary>
        /// Same test on datagv_manually_disp; on failure it shows SELECT_DC and moves to tab 3.
        /// </summary>
        private bool checkDomainControllerSelected_manually()
        {
            SoldeVik.Logger.LogError.Publish("validating the checkDomainControllerSelected_manually");
            try
            {
                foreach (DataGridViewRow r in datagv_manually_disp.Rows)
                {
                    DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;
                    if ((bool)cell.Value == true)
                    {
                        SoldeVik.Logger.LogError.Publish("Validate is sucessfully");
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            lblInfoMessage.Text = SoldeVik.GPOAdmin_UI.Properties.Resources.SELECT_DC;
            tabConnection.SelectedIndex = 3;

            SoldeVik.Logger.LogError.Publish("Validation not sucessfully");
            return false;
        }


        /// <summary>
        /// get Selected Domain Controller
        /// </summary>
        /// <returns></returns>
        private string selectedDomainController()
        {
            // Returns the name of the first checked controller in dgvDCS, or "" when none is
            // checked or a cell cannot be read; ValidateForm takes "" as nothing chosen on this
            // tab. submitDomainController takes the last checked row instead; the two agree while
            // the click handler keeps a single check.
            try
            {
                foreach (DataGridViewRow r in dgvDCS.Rows)
                {
                    DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;
                    if ((bool)cell.Value == true)
                    {
                        return r.Cells[0].Value.ToString();
                    }
                }
            }

            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
            return "";
        }


        /// <summary>
        /// Same lookup over datagv_manually_disp.
        /// </summary>
        private string selectedDomainController_manually()
        {
            try
            {
                foreach (DataGridViewRow r in datagv_manually_disp.Rows)
                {
                    DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;
                    if ((bool)cell.Value == true)
                    {
                        return r.Cells[0].Value.ToString();
                    }
                }
            }

            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
            return "";
        }




        private void dgvDCS_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvDCS_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// auto fetch the network path location
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            // With valid automatic credentials, asks AdObjectsDL.checkNetworkShareVolume for an
            // existing repository folder of the domain. The user name is passed as typed, prefix
            // included, and an empty result leaves txtNetworkPath unchanged.
            try
            {
                if (ValidateCredentials())
                {
                    string folderPath = AdObjectsDL.checkNetworkShareVolume(cmbDomainName.Text, txtUserName.Text, txtPassword.Text);
                    if (folderPath != "")
                    {
                        txtNetworkPath.Text = folderPath;
                    }
                }

            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
        }

        /// <summary>
        /// keeps a single domain controller checked in the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Toggles the clicked check box itself and sets every other row to false, so at most
            // one controller stays checked. With A checked and B not, clicking B leaves only B
            // checked; clicking B again leaves none. The column test uses CurrentCell, and a null
            // CurrentCell or cell value throws into the catch.
            try
            {
                if (dgvDCS.CurrentCell.OwningColumn.Name == "IsPrimary")
                {
                    foreach (DataGridViewRow r in dgvDCS.Rows)
                    {
                        DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;

                        if (cell.RowIndex != dgvDCS.CurrentCell.RowIndex)
                        {
                            cell.Value = false;
                        }
                        else
                        {
                            cell.Value = !(bool)cell.Value;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// validation for form(network path)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNetworkPath_TextChanged(object sender, EventArgs e)
        {
            // Clears the message only when it is the missing-repository text that ValidateForm
            // sets, so other messages stay.
            try
            {
                if (txtNetworkPath.Text != "" && lblInfoMessage.Text == "Please Select Repository Location")
                {
                    lblInfoMessage.Text = "";
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
        }


        /// <summary>
        /// Connect to Domain Controller
        /// </summary>
        /// <returns></returns>
        private bool ConnectToDomainController()
        {
            // Tries the controllers in dgvDCS in order, checks the first one that binds and stops.
            // Each one that throws updates the label and adds to inaccessibleCount: with three
            // rows where the first two throw and the third binds, the count is 2 and the third is
            // checked. When every row throws, the count equals the row count and the
            // all-inaccessible message is shown. Rows that are already checked are not cleared.
            bool success = false;
            Cursor.Current = Cursors.WaitCursor;
            int inaccessibleCount = 0;
            try
            {
                foreach (DataGridViewRow r in dgvDCS.Rows)
                {
                    try
                    {
                        using (DirectoryEntry LdapConnection = new DirectoryEntry("LDAP://" + r.Cells[0].Value.ToString() + "/" + General.buildDCPath(cmbDomainName.Text), txtUserName.Text, txtPassword.Text))
                        {
                            // A bind that succeeds but leaves Name null counts neither as a
                            // success nor as inaccessible.
                            if (LdapConnection.Name != null)
                            {
                                success = true;
                                DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;
                                cell.Value = true;
                                dgvDCS.Refresh();
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        lblInfoMessage.Text = r.Cells[0].Value.ToString() + " is inaccessible. Trying other DC please wait...";
                        lblInfoMessage.Refresh();
                        success = false;
                        inaccessibleCount++;
                    }
                }
                if (dgvDCS.Rows.Count == inaccessibleCount)
                {
                    lblInfoMessage.Text = "All Domain Controllers are inaccessible.";
                    lblInfoMessage.Refresh();
                    inaccessibleCount = 0;
                }

            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
                tabConnection.SelectedIndex = 0;
                lblInfoMessage.Text = "Invalid Domain Controller";
                txtDomainController.Focus();
                success = false;
            }
            Cursor.Current = Cursors.Default;
            return success;
        }

        /// <summary>
        /// Runs after Load, so the fields filled there supply the credentials. When AdDomain
        /// already has a user name, it reloads the controller grid through btnShowDCS_xml. A null
        /// AdDomain throws and is logged.
        /// </summary>
        private void Form_Domain_Credentials_Shown(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(AdDomain.UserName))
                {
                    btnShowDCS_xml(null, null);
                    dgvDCS.Refresh();
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Refills the automatic tab from Settings.xml when the selected domain changes. This
        /// happens only when Validation.xml exists with a type other than "Manual" and Settings.xml
        /// exists. If no row is stored for the domain, every automatic field and the grid are
        /// cleared. Otherwise the first matching row is decrypted into the fields, and
        /// btnShowDCS_xml reloads the controllers.
        /// </summary>
        private void cmbDomainName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DirectoryInfo di_valid = new DirectoryInfo(AppConstants.tortatiaDirPath);
                FileInfo[] dr_valid = di_valid.GetFiles("Validation.xml");
                if (dr_valid.Length != 0)
                {
                    DataTable dt = Table_Schemas.ValidationSettings();
                    string filename = AppConstants.ValidationXml;
                    DataTable dtvalidation = XmlHelper.ReadXml(filename, dt);
                    if (dtvalidation.Rows.Count > 0)
                    {
                        string type = dtvalidation.Rows[0]["DOMAINADDTYPE"].ToString();
                        if (type != "Manual")
                        {
                            DirectoryInfo di = new DirectoryInfo(AppConstants.tortatiaDirPath);
                            FileInfo[] dr = di.GetFiles("Settings.xml");
                            if (dr.Length != 0)
                            {
                                DataSet ds = getdomainsetting();
                                string selectedcmbValue = cmbDomainName.Text;
                                DataRow[] domainset = ds.Tables[0].Select("DOMAIN='" + selectedcmbValue + "'");
                                if (domainset == null || domainset.Length == 0)
                                {
                                    txtDomainController.Text = "";
                                    txtUserName.Text = "";
                                    txtPassword.Text = "";
                                    txtNetworkPath.Text = "";
                                    txtBkpPath.Text = "";
                                    txtAuditLogPath.Text = "";
                                    dgvDCS.Rows.Clear();
                                }
                                else
                                {
                                    Encryption encyMgr = new Encryption();
                                    txtUserName.Text = cmbDomainName.Text + "\\" + encyMgr.TripleDESDecrypt(domainset[0]["USERNAME"].ToString());
                                    txtPassword.Text = encyMgr.TripleDESDecrypt(domainset[0]["PASSWORD"].ToString());
                                    // ENTRYPATH, the saved controller name, goes into the hidden
                                    // txtDomainController box.
                                    txtDomainController.Text = encyMgr.TripleDESDecrypt(domainset[0]["ENTRYPATH"].ToString());
                                    txtNetworkPath.Text = encyMgr.TripleDESDecrypt(domainset[0]["NETWORKPATH"].ToString());
                                    txtBkpPath.Text = encyMgr.TripleDESDecrypt(domainset[0]["BACKUPPATH"].ToString());
                                    txtAuditLogPath.Text = encyMgr.TripleDESDecrypt(domainset[0]["AUDITPATH"].ToString());
                                    btnShowDCS_xml(null, null);

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
        }

        /// <summary>
        /// Manual counterpart of ValidateCredentials, with the same prefix rule and the same false
        /// on any exception, but against txt_dn with txt_un and txt_pwd.
        /// </summary>
        private bool ValidateCredentials_manually()
        {
            bool result = false;
            try
            {
                using (PrincipalContext context = new PrincipalContext(ContextType.Domain, txt_dn.Text))
                {
                    if (txt_un.Text.Contains('\\'))
                    {
                        string[] split = txt_un.Text.Split('\\');
                        if (txt_dn.Text.ToUpper().Contains(split[0].ToUpper()))
                        {
                            result = context.ValidateCredentials(get_username(txt_un.Text), txt_pwd.Text);
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = context.ValidateCredentials(get_username(txt_un.Text), txt_pwd.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            return result;

        }

        /// <summary>
        /// Show button of the manual tab. With valid manual credentials, it asks the controller
        /// typed in txt_dc for the domain's controllers and rebuilds datagv_manually_disp from
        /// dtDCS, with read-only check boxes for unavailable controllers.
        /// </summary>
        private void gpM_Button1_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (ValidateCredentials_manually())
                {
                    lblInfoMessage.Text = "";
                    dtDCS = DomainControllersDL.getDomainControllers(txt_dn.Text, get_username(txt_un.Text), txt_pwd.Text, (txt_dc.Text), Table_Schemas.DomainContollers());
                    datagv_manually_disp.Rows.Clear();

                    foreach (DataRow dr in dtDCS.Rows)
                    {
                        DataGridViewRow r = new DataGridViewRow();
                        r.CreateCells(datagv_manually_disp);
                        r.Cells[0].Value = dr["DCName"].ToString();
                        r.Cells[1].Value = (bool)dr["IsSelected"];
                        if ((bool)dr["IsAvailable"])
                        {
                            r.Cells[1].ReadOnly = false;
                        }
                        else
                        {
                            r.Cells[1].ReadOnly = true;
                        }
                        datagv_manually_disp.Rows.Add(r);
                    }
                }
                else
                {
                    lblInfoMessage.Text = SoldeVik.GPOAdmin_UI.Properties.Resources.INVALID_CREDENTIALS;
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same single-check toggle as dataGridView1_CellContentClick, for the manual grid's
        /// IsPrimary_manu column.
        /// </summary>
        private void datagv_manually_disp_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (datagv_manually_disp.CurrentCell.OwningColumn.Name == "IsPrimary_manu")
                {
                    foreach (DataGridViewRow r in datagv_manually_disp.Rows)
                    {
                        DataGridViewCheckBoxCell cell = r.Cells[1] as DataGridViewCheckBoxCell;

                        if (cell.RowIndex != datagv_manually_disp.CurrentCell.RowIndex)
                        {
                            cell.Value = false;
                        }
                        else
                        {
                            cell.Value = !(bool)cell.Value;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Once the saved add type is "Manual", typing into the automatic user name box shows a
        /// message and empties the box, so only the manual tab can supply credentials. Without
        /// Validation.xml, or with another type, typing is left alone.
        /// </summary>
        private void txtUserName_TextChanged(object sender, EventArgs e)
        {
            DirectoryInfo di_valid = new DirectoryInfo(AppConstants.tortatiaDirPath);
            FileInfo[] dr_valid = di_valid.GetFiles("Validation.xml");
            if (dr_valid.Length != 0)
            {
                DataTable dt = Table_Schemas.ValidationSettings();
                string filename = AppConstants.ValidationXml;
                DataTable dtvalidation = XmlHelper.ReadXml(filename, dt);
                if (dtvalidation.Rows.Count > 0)
                {
                    string type = dtvalidation.Rows[0]["DOMAINADDTYPE"].ToString();
                    if (type == "Manual")
                    {
                        MessageBox.Show("You have already configured the Domain Manually.");
                        txtUserName.Text = "";
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// After a Yes confirmation, deletes Validation.xml, Settings.xml and DC_Settings.xml where
        /// present and exits the application, so the next start finds no saved configuration. A
        /// failed delete is logged and the application keeps running.
        /// </summary>
        private void btn_delete_Click(object sender, EventArgs e)
        {

            try
            {
                DialogResult dialogResult = MessageBox.Show("Do you want to Delete", "Confirmation", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    DirectoryInfo di_valid = new DirectoryInfo(AppConstants.tortatiaDirPath);
                    FileInfo[] dr_valid = di_valid.GetFiles("Validation.xml");
                    FileInfo[] dr = di_valid.GetFiles("Settings.xml");
                    FileInfo[] dr_dcsetting = di_valid.GetFiles("DC_Settings.xml");
                    
                    if (dr_valid.Length != 0)
                    {
                        File.Delete(AppConstants.ValidationXml);
                    }
                    if(dr.Length!=0)
                    {
                        File.Delete(AppConstants.localSettingsXml);
                    }
                    if(dr_dcsetting.Length!=0)
                    {
                        File.Delete(AppConstants.domainControllersSettingsPath);
                    }
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
            }
            
        }

        /// <summary>
        /// Browse button for the audit log location.
        /// </summary>
        private void txtAuditbtnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                browseDialog(txtAuditLogPath);
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }

        }

    }
    #endregion
}
