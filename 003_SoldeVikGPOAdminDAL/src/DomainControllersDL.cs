using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.DAL
{
    /// <summary>
    /// Lists a domain's controllers for the connection form and keeps them in DC_Settings.xml
    /// (table Domain_Controllers: DOMAIN, DCName, DN, IsPrimary "Yes"/"No", IsSelected,
    /// IsAvailable), and asks the directory to replicate after a change.
    /// </summary>
    public class DomainControllersDL
    {
        /// <summary>
        /// Controllers of domainName read through domainPath (the domain's LDAP path). When
        /// dcSettingsPath is given, a selection already stored there is kept and the domain's rows
        /// in that file are replaced by the fresh list.
        /// </summary>
        public static DataTable getDomainControllers(string domainName, string domainPath, string userName, string password, DataTable dtDCS, string dcSettingsPath)
        {
            try
            {
                if (!domainPath.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
                    domainPath = "LDAP://" + domainName + "/" + General.buildDCPath(domainName);
                DataTable dtStored = string.IsNullOrEmpty(dcSettingsPath) ? null : XmlHelper.ReadXml(dcSettingsPath, dtDCS.Clone());
                string selected = "";
                if (dtStored != null)
                {
                    foreach (DataRow dr in dtStored.Select("DOMAIN='" + domainName.Replace("'", "''") + "' AND IsSelected=true"))
                        selected = dr["DCName"].ToString();
                }
                fillDomainControllers(domainName, domainPath, userName, password, dtDCS, selected);
                if (dtStored != null)
                {
                    DataTable dtFile = dtDCS.Copy();
                    foreach (DataRow dr in dtStored.Rows)
                    {
                        if (!string.Equals(dr["DOMAIN"].ToString(), domainName, StringComparison.OrdinalIgnoreCase))
                            dtFile.ImportRow(dr);
                    }
                    XmlHelper.WriteXml(dtFile, dcSettingsPath);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtDCS;
        }

        /// <summary>
        /// Manual connection: the controllers of domainName read through the given controller.
        /// </summary>
        public static DataTable getDomainControllers(string domainName, string userName, string password, string domainController, DataTable dtDCS)
        {
            try
            {
                fillDomainControllers(domainName, "LDAP://" + domainController + "/" + General.buildDCPath(domainName), userName, password, dtDCS, domainController);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtDCS;
        }

        /// <summary>
        /// The domain's rows stored in DC_Settings.xml; read from the directory when the file has
        /// none for it.
        /// </summary>
        public static DataTable getDomainControllers_xml(string domainName, string domainPath, string userName, string password, DataTable dtDCS, string dcSettingsPath)
        {
            readStored(domainName, dtDCS, dcSettingsPath);
            if (dtDCS.Rows.Count == 0)
                return getDomainControllers(domainName, domainPath, userName, password, dtDCS, dcSettingsPath);
            return dtDCS;
        }

        public static DataTable getDomainControllers_manually_xml(string domainName, DataTable dtDCS)
        {
            readStored(domainName, dtDCS, AppConstants.domainControllersSettingsPath);
            return dtDCS;
        }

        /// <summary>
        /// Replicates the directory after a change of the kind named by key (a key of
        /// AppConstants.replicationList) when Replica_Settings.xml in the repository turns that
        /// kind on. The push runs repadmin from the configured controller to its partners; a
        /// domain with a single controller has nothing to replicate. Failures are logged.
        /// </summary>
        public static void Replicate(string key)
        {
            try
            {
                AD_Domain objADDomain = new AD_Domain(AppConstants.localSettingsXml);
                DataTable dtReplica = XmlHelper.ReadXml(objADDomain.GlobalPath + AppConstants.replicaSettingsPath, "");
                if (dtReplica == null || dtReplica.Rows.Count == 0 || !dtReplica.Columns.Contains(key)
                    || !string.Equals(dtReplica.Rows[0][key].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                    return;
                if (searchDomainControllers(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password).Count < 2)
                {
                    LogError.Publish("Replicate " + key + ": " + objADDomain.DomainName + " has a single domain controller, nothing to replicate");
                    return;
                }
                using (Process repadmin = Process.Start(new ProcessStartInfo("repadmin", "/syncall " + objADDomain.DomainControllerComplete + " /AeP")
                { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true }))
                {
                    string output = repadmin.StandardOutput.ReadToEnd();
                    repadmin.WaitForExit();
                    if (repadmin.ExitCode != 0)
                        LogError.Publish("Replicate " + key + " failed: " + output);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish("Replicate " + key + ": " + ex.Message);
            }
        }

        // Each controller as {name, dNSHostName}: computer accounts whose primary group is Domain
        // Controllers (RID 516).
        private static List<string[]> searchDomainControllers(string domainPath, string userName, string password)
        {
            List<string[]> dcs = new List<string[]>();
            using (DirectoryEntry deDomain = new DirectoryEntry(domainPath, userName, password))
            using (DirectorySearcher dsDCS = new DirectorySearcher(deDomain))
            {
                dsDCS.Filter = "(&(objectClass=computer)(primaryGroupID=516))";
                foreach (SearchResult sr in dsDCS.FindAll())
                {
                    string name = sr.Properties["name"][0].ToString();
                    dcs.Add(new string[] { name, sr.Properties["dNSHostName"].Count > 0 ? sr.Properties["dNSHostName"][0].ToString() : name });
                }
            }
            return dcs;
        }

        private static void fillDomainControllers(string domainName, string domainPath, string userName, string password, DataTable dtDCS, string selected)
        {
            string dn = General.buildDCPath(domainName);
            string pdc = "";
            using (DirectoryEntry deDomain = new DirectoryEntry(domainPath, userName, password))
            {
                // fSMORoleOwner is "CN=NTDS Settings,CN=<controller>,CN=Servers,...": the PDC emulator.
                object roleOwner = deDomain.Properties["fSMORoleOwner"].Value;
                if (roleOwner != null && roleOwner.ToString().Split(',').Length > 1)
                    pdc = roleOwner.ToString().Split(',')[1].Substring(3);
            }
            foreach (string[] dc in searchDomainControllers(domainPath, userName, password))
            {
                bool isPrimary = string.Equals(dc[0], pdc, StringComparison.OrdinalIgnoreCase);
                bool isAvailable = false;
                try
                {
                    using (DirectoryEntry deDC = new DirectoryEntry("LDAP://" + dc[1] + "/" + dn, userName, password))
                    {
                        object native = deDC.NativeObject;
                        isAvailable = true;
                    }
                }
                catch (Exception ex)
                {
                    LogError.Publish("Domain controller " + dc[1] + " not reachable: " + ex.Message);
                }
                DataRow dr = dtDCS.NewRow();
                dr["DOMAIN"] = domainName;
                dr["DCName"] = dc[0];
                dr["DN"] = dn;
                dr["IsPrimary"] = isPrimary ? "Yes" : "No";
                dr["IsSelected"] = isAvailable && (selected == "" ? isPrimary : (string.Equals(dc[0], selected, StringComparison.OrdinalIgnoreCase) || string.Equals(dc[1], selected, StringComparison.OrdinalIgnoreCase)));
                dr["IsAvailable"] = isAvailable;
                dtDCS.Rows.Add(dr);
            }
        }

        private static void readStored(string domainName, DataTable dtDCS, string dcSettingsPath)
        {
            try
            {
                DataTable dtStored = XmlHelper.ReadXml(dcSettingsPath, dtDCS.Clone());
                if (dtStored == null)
                    return;
                foreach (DataRow dr in dtStored.Select("DOMAIN='" + domainName.Replace("'", "''") + "'"))
                    dtDCS.ImportRow(dr);
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
        }
    }
}
