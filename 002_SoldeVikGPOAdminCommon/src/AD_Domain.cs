/*
 * Holds the connection settings of one Active Directory domain and fills them from a DataSet that
 * is either read from an XML file or passed in. The loader applies rows marked PRIMARY='Yes' and
 * decrypts most columns with Encryption.TripleDESDecrypt. It then builds an LDAP entry path from
 * the domain name and controller, and binds with the decrypted credentials to set
 * DomainValidation. Both loading constructors log exceptions instead of throwing, so the caller
 * gets an object holding whatever was set before the failure.
 */
using System;
using System.Data;
using SoldeVik.Logger;
using System.DirectoryServices;

namespace SoldeVik.GPOAdmin.Common
{
    public class AD_Domain
    { 
        private string _domainId;
        private string _domainName;
        private string _userName;
        private string _password;
        private string _networkPath;
        private string _entrypath;
        private string _domainController;
        private string _defaultNamingContext;
        private string _xmlPath;
        private string _domainCom;
        string _onlyDomainName;
        /// <summary>
        /// True only after ValidateCredentials succeeded during loading; the loader never sets it
        /// back to false.
        /// </summary>
        private bool _domainValidation;
        /// <summary>
        /// Shared by GlobalPath and GlobalPathGPO; each setter stores the assigned value with
        /// AppConstants.globalFolder appended.
        /// </summary>
        private string _GlobalPathToStore;
        private string _backupPath;
        private string _auditPath;

        /// <summary>
        /// Left blank object creation
        /// Fill the properties or read a xml file 
        /// to fill the values.
        /// </summary>
        public AD_Domain()
        { }

        /// <summary>
        /// This constructor takes a xml file which contains 
        /// the information of the domains.
        /// </summary>
        /// <param name="xmlPath"></param>
        public AD_Domain(string xmlPath)
        {
            DataSet ds = null;
            try
            {
                this._xmlPath = xmlPath;
                ds = XmlHelper.ReadXml(_xmlPath);
                getDomainDetails(ds);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                }
            }
        }

        /// <summary>
        /// Constructur takes a dataset which contains 
        /// the information of the domains related to 
        /// the logged in user.
        /// </summary>
        /// <param name="ds"></param>
        public AD_Domain(DataSet ds)
        {
            try
            {
                getDomainDetails(ds);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            finally
            {
                // The DataSet is disposed here even though the caller passed it in, so the caller
                // must not use it afterwards.
                if (ds != null)
                {
                    ds.Dispose();
                }
            }
        }
       
        private void getDomainDetails(DataSet ds)
        {
            try 
            {
                if (ds.Tables[0] != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Only rows with PRIMARY='Yes' are applied. With several such rows each one
                    // overwrites the fields in turn and the last wins. With none, every field
                    // stays unset.
                    DataRow[] domains = ds.Tables[0].Select("PRIMARY='Yes'");
                    foreach (DataRow domain in domains)
                    {
                        Encryption em = new Encryption();
                        _domainName = domain["DOMAIN"].ToString();
                        _userName = em.TripleDESDecrypt(domain["USERNAME"].ToString());
                        _password = em.TripleDESDecrypt(domain["PASSWORD"].ToString());
                        _networkPath = em.TripleDESDecrypt(domain["NETWORKPATH"].ToString());
                        _entrypath = buildEntryPath(domain["DOMAIN"].ToString(), em.TripleDESDecrypt(domain["ENTRYPATH"].ToString()));
                        // The setter appends AppConstants.globalFolder, so GlobalPath differs from
                        // the raw network path kept in _networkPath.
                        this.GlobalPath = em.TripleDESDecrypt(domain["NETWORKPATH"].ToString());
                        // ENTRYPATH is used as the controller name here. It must be assigned
                        // before ValidateCredentials, which builds its own path from
                        // _domainController.
                        this.DomainController = em.TripleDESDecrypt(domain["ENTRYPATH"].ToString());
                        this.BackupPath = em.TripleDESDecrypt(domain["BACKUPPATH"].ToString());
                        //Getting Auditing Path
                        this.AuditPath = em.TripleDESDecrypt(domain["AUDITPATH"].ToString());

                        this.DefaultNamingContext = em.TripleDESDecrypt(domain["DN"].ToString());
                        // Only the first two labels are kept: corp.example.com gives
                        // ONLYDOMAINNAME corp and DOMAINCOM example. A single-label name leaves
                        // both unset.
                        string[] dn = domain["DOMAIN"].ToString().Split('.');
                        if (dn.Length > 1)
                        {
                            this.ONLYDOMAINNAME = dn[0];
                            this.DOMAINCOM = dn[1];
                        }
                        // A failed bind leaves _domainValidation as it was, so one successful row
                        // is enough to keep it true.
                        if (ValidateCredentials())
                        {
                            _domainValidation = true;
                        }
                        em = null;
                    }
                }
            }
            catch (Exception ex) { LogError.Publish(ex.Message); }
        }

        private string buildEntryPath(string domain, string controller)
        {
            string[] part;
            string dnsPath;
            try
            {
                part = domain.Split('.');
                dnsPath = "";
                int count = 0;
                foreach (string unit in part)
                {
                    // count marks whether a component has been written, so only the first one goes
                    // without a leading comma.
                    if (count == 0)
                    {
                        dnsPath = dnsPath + "DC=" + unit;
                    }
                    else
                    {
                        dnsPath = dnsPath + ",DC=" + unit;
                    }
                    count = 1;
                }
                part = null;
                return "LDAP://" + controller + "/" + dnsPath;
            }
            catch (Exception ex)
            { }
            return "";
        }

        /// <summary>
        /// Reports whether an LDAP bind with the stored user name and password succeeds. Any
        /// exception, including a bad password or an unreachable controller, yields false.
        /// </summary>
        private bool ValidateCredentials()
        {
            bool _validStatus = false;
            DirectoryEntry de = null;
            try
            {
                de = new DirectoryEntry(buildEntryPath(_domainName, _domainController), _userName, _password);
                // DirectoryEntry connects lazily; reading NativeObject is what actually binds to
                // the controller.
                object native = de.NativeObject;
                de.Close();
                de.Dispose();
                _validStatus = true;
            }
            catch (Exception ex)
            {
                if (de != null) de.Dispose();
            }
            return _validStatus;
        }
        public string DomainId
        {
            get { return _domainId; }
            set { _domainId = value; }
        }

        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string EntryPath
        {
            get { return _entrypath; }
            set { _entrypath = value; }
        }

        public string BackupPath
        {
            get { return _backupPath; }
            set { _backupPath = value; }
        }

        //Auditing Path
        public string AuditPath
        {
            get { return _auditPath; }
            set { _auditPath = value; }
        }

        public string DomainController
        {
            get { return _domainController; }
            set { _domainController = value; }
        }

        /// <summary>
        /// DC_Name.domainname
        /// </summary>
        public string DomainControllerComplete
        {
            // For example, dc1 and corp.example.com give dc1.corp.example.com; with nothing loaded
            // the result is just a dot.
            get { return _domainController + "." + _domainName; }
        }

        public string DefaultNamingContext
        {
            get { return _defaultNamingContext; }
            set { _defaultNamingContext = value; }
        }

        public bool DomainValidation
        {
            get { return _domainValidation; }
            set { _domainValidation = value; }
        }

        public string ONLYDOMAINNAME
        {
            get { return _onlyDomainName; }
            set { _onlyDomainName = value; }
        }

        public string DOMAINCOM
        {
            get { return _domainCom; }
            set { _domainCom = value; }
        }

        public string GlobalPath
        {
            get
            {
                return _GlobalPathToStore;
            }
            set
            {
                // Reading GlobalPath back returns the assigned value plus the folder suffix, not
                // the value as assigned.
                _GlobalPathToStore = value + AppConstants.globalFolder;
            }
        }
        /// <summary>
        /// Reads and writes the same field as GlobalPath, with the same suffix rule.
        /// </summary>
        public string GlobalPathGPO
        {
            get
            {
                return _GlobalPathToStore;
            }
            set
            {
                _GlobalPathToStore = value + AppConstants.globalFolder;
            }
        }
        
    }
}
