/*
 * Decides whether a GPO has changed since its most recent backup and, when it has, creates a new
 * backup version and records what changed. Each IntelligentBackupAgent overload reads the GPO's
 * XML from the directory into XMLAD and compares it with backup XML. On a change it calls
 * createVersion, then writeChangesetAudit, which gets a one-line summary from CompareXmlData and
 * appends it to an audit XML file under the domain's global path. The overload that takes the
 * backup XML from its caller also records the GPO's links through writeOupaths. Each public method
 * logs the message of any exception it catches instead of passing it on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SoldeVik.GPOAdmin.DAL;
using System.Data;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;
using System.Windows.Forms;
using System.Data.SqlClient;
using SoldeVik.GPOAdmin.Utils;
using System.Xml;
using System.ComponentModel;
using System.Xml.Linq;

namespace SoldeVik.GPOAdmin.BEL
{
    public class Audit
    {
        /// <summary>
        /// Each IntelligentBackupAgent call overwrites this with the GPO XML read from the
        /// directory, which may be null, and leaves it there for the caller to read afterwards.
        /// </summary>
        public string XMLAD 
        {
            get;
            set;
        }
        /// <summary>
        /// This method will be cehck recent changes and will create audit on particular GPO
        /// </summary>
        /// <param name="objADDomain">AD information</param>
        /// <param name="GPOID">GPO ID</param>
        /// <param name="GPOName">GPO Name</param>
        /// <param name="Comments">comments</param>
        /// <param name="changedBy">Username who do the changes</param>
        public void IntelligentBackupAgent(AD_Domain objADDomain, string GPOID,string GPOName, string Comments, string changedBy)
        {
            // Because checkchanges starts false, a case that reaches neither assignment below
            // skips the backup: directory XML missing while a backup exists, or directory XML
            // without User and Computer tables while the backup has both.
            bool checkchanges=false;
            string backupID = string.Empty;
            DataSet dsAD = null;
            DataSet dsBKP = null;
            // Only null gets the default label passed to createVersion; an empty string is kept as
            // is.
            Comments = Comments == null ? "GPM Auto-Backup" : Comments;
            try
            {
               string XMLBkp = null;
               
               // XMLAD is assigned before any check, so it is overwritten even when no backup
               // follows.
               XMLAD=GPO_LOCAL_MOD.GetADGPOxml(objADDomain,GPOID);
               // The backup is looked up under GlobalPath\GPOID; with GlobalPath C:\G and GPOID G1
               // that is C:\G\G1.
               XMLBkp= GPO_LOCAL_MOD.GetRecentBackupGPOXml(objADDomain,GPOID,objADDomain.GlobalPath+"\\"+GPOID);
                
                

                // Both XML present means compare; a missing backup means back up, whether or not
                // the directory XML exists; only the directory XML missing means no backup.
                if (XMLAD != null && XMLBkp!=null)
                {
                    if (XMLAD != null)
                    {
                        dsAD = XmlHelper.ReadXmlToDs(XMLAD);
                    }
                       
                    if (XMLBkp != null)
                        dsBKP = XmlHelper.ReadXmlToDs(XMLBkp);

                    // A backup that parsed to null or lacks either table counts as changed, so a
                    // partial backup is followed by a fresh one.
                    if (dsBKP != null && dsBKP.Tables != null && dsBKP.Tables.Contains("User") && dsBKP.Tables.Contains("Computer"))
                    {
                        if (dsAD != null && dsAD.Tables != null && dsAD.Tables.Contains("User") && dsAD.Tables.Contains("Computer"))
                        {
                            // Only the first cell of the first row of each table is compared, so
                            // differences elsewhere do not start a backup. Example: a User cell of
                            // 3 in the directory and 2 in the backup sets checkchanges. An empty
                            // table makes Rows[0] throw, which the catch logs, and no version is
                            // made.
                            if (dsAD.Tables["User"].Rows[0][0].ToString() != dsBKP.Tables["User"].Rows[0][0].ToString()
                                || dsAD.Tables["Computer"].Rows[0][0].ToString() != dsBKP.Tables["Computer"].Rows[0][0].ToString())
                            {
                                checkchanges = true;
                            }
                        }
                    }
                    else
                        checkchanges = true;

                 }
                else if (XMLBkp == null)
                    checkchanges = true;

                if (checkchanges)
                {
                   // The ID returned here becomes BACKUP_ID in the audit row. The audit path is
                   // GlobalPath followed directly by gpoAuditsettingsGlobal, with no separator
                   // added.
                   backupID= GPO_AD.createVersion(objADDomain, GPOID, objADDomain.GlobalPath, Comments, GPOID);
                   // When XMLBkp is null, CompareXmlData cannot load it and returns an empty
                   // string, so the row is still written with an empty CHANGE_SUMMARY.
                   writeChangesetAudit(GPOID, backupID, GPOName, "GPM System Audit", changedBy, XMLAD, XMLBkp, objADDomain.GlobalPath + AppConstants.gpoAuditsettingsGlobal);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// Makes the same decision as the overload above, but the caller supplies the backup XML in
        /// place of GetRecentBackupGPOXml, and a backup also writes OULinks.xml for the new
        /// version.
        /// </summary>
        public void IntelligentBackupAgent(AD_Domain objADDomain, string GPOID, string GPOName, string xmlBkp, string Comments, string changedBy)
        {
            bool checkchanges = false;
            string backupID = string.Empty;
            DataSet dsAD = null;
            DataSet dsBKP = null;
            Comments = Comments == null ? "GPM Auto-Backup" : Comments;
            try
            {
                XMLAD = GPO_LOCAL_MOD.GetADGPOxml(objADDomain, GPOID);
                

                if (XMLAD != null && xmlBkp != null)
                {
                    if (XMLAD != null)
                    {
                        dsAD = XmlHelper.ReadXmlToDs(XMLAD);
                    }

                    if (xmlBkp != null)
                        dsBKP = XmlHelper.ReadXmlToDs(xmlBkp);

                    if (dsBKP != null && dsBKP.Tables != null && dsBKP.Tables.Contains("User") && dsBKP.Tables.Contains("Computer"))
                    {
                        if (dsAD != null && dsAD.Tables != null && dsAD.Tables.Contains("User") && dsAD.Tables.Contains("Computer"))
                        {
                            if (dsAD.Tables["User"].Rows[0][0].ToString() != dsBKP.Tables["User"].Rows[0][0].ToString()
                                || dsAD.Tables["Computer"].Rows[0][0].ToString() != dsBKP.Tables["Computer"].Rows[0][0].ToString())
                            {
                                checkchanges = true;
                            }
                        }
                    }
                    else
                        checkchanges = true;

                }
                else if (xmlBkp == null)
                    checkchanges = true;

                if (checkchanges)
                {
                    backupID = GPO_AD.createVersion(objADDomain, GPOID, objADDomain.GlobalPath, Comments, GPOID);
                    writeChangesetAudit(GPOID, backupID, GPOName, "GPM System Audit", changedBy, XMLAD, xmlBkp, objADDomain.GlobalPath + AppConstants.gpoAuditsettingsGlobal);
                    // This runs after createVersion, so the links file lands in the new version's
                    // folder, GlobalPath\GPOID\backupID.
                    writeOupaths(objADDomain, GPOID, backupID, objADDomain.GlobalPath);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message); 
            }
        }

        /// <summary>
        /// This method will create ou xml under backup path
        /// </summary>
        /// <param name="objADDomain">AD information</param>
        /// <param name="gpoID">GPO ID</param>
        /// <param name="backupId">Backup ID</param>
        /// <param name="backUpPath">Backup path</param>
        public void writeOupaths(AD_Domain objADDomain, string gpoID, string backupId, string backUpPath)
        {
            DataTable dtgpoLinks = new DataTable();
            List<string> backups = new List<string>();
            try
            {
                // WriteXml needs a table name before it will serialise a DataTable, and the name
                // also tags each row element in OULinks.xml.
                dtgpoLinks.TableName = "GPO_LINKS";
                dtgpoLinks.Columns.Add("Location");
                dtgpoLinks.Columns.Add("Enforced");
                dtgpoLinks.Columns.Add("Enabled");
                dtgpoLinks.Columns.Add("Path");
                
                // The empty four-column table goes to searchGPOLinks with the GPO ID, and whatever
                // rows it holds afterwards are written. A GPO with no links still gets a file with
                // no rows.
                GpoADDL.searchGPOLinks(objADDomain, dtgpoLinks, gpoID);
                
                if (dtgpoLinks != null)
                {
                    // This ensures backUpPath\gpoID\backupId, the folder the file is written under.
                    SoldeVik.GPOAdmin.Common.Startup_Directories.FolderCheck(backUpPath + "\\" + gpoID + "\\" + backupId);


                    string bkpPath = backUpPath + "\\" + gpoID + "\\" + backupId;
                    // The file is written only if the folder exists; otherwise nothing is written
                    // and no error is raised. Example: backUpPath C:\B, gpoID G1 and backupId 7
                    // give C:\B\G1\7\OULinks.xml.
                    if (Directory.Exists(bkpPath))
                        dtgpoLinks.WriteXml(bkpPath + "\\OULinks.xml");

                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }
        /// <summary>
        /// This method will track changes in GPO
        /// </summary>
        /// <param name="gpoId">GPO ID</param>
        /// <param name="backupId">Backup ID</param>
        /// <param name="gpoName">GPO Name</param>
        /// <param name="Description">Description</param>
        /// <param name="changedBy">Username</param>
        public void writeChangesetAudit(string gpoId, string backupId, string gpoName, string Description, string changedBy, string xml1, string xml2, string path)
        {
            try
            {
                // IntelligentBackupAgent passes the directory XML as xml1 and the backup XML as
                // xml2.
                string summaryOfChanges = CompareXmlData(xml1, xml2);

                DataTable dt = Table_Schemas.GPO_CHANGES_AUDIT();

                // The table starts as the empty schema and, if the file exists, takes its rows, so
                // each call rewrites the whole file with every earlier row plus one new row.
                if (File.Exists(path))
                {
                    dt = SoldeVik.GPOAdmin.Common.XmlHelper.ReadXml(path, dt);
                }

                DataRow row = dt.NewRow();

                row["BACKUP_ID"] = backupId;
                row["GPO_ID"] = gpoId;
                row["DESCRIPTION"] = Description;
                row["CHANGE_SUMMARY"] = summaryOfChanges;
                row["CHANGED_BY"] = changedBy;

                dt.Rows.Add(row);

                // This is the last step, so an exception earlier leaves the existing file as it
                // was.
                dt.WriteXml(path);

            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
        }
        /// <summary>
        /// This method will get the changes occured at GPO
        /// </summary>
        private string CompareXmlData(string xml1, string xml2)
        {
            // Any exception returns an empty string, because the summary is only assembled after
            // all loading and matching have finished.
            string changedobjects = string.Empty;
            try
            {
                List<XmlNode> xmlExtensions1 = new List<XmlNode>();
                List<XmlNode> xmlExtensions2 = new List<XmlNode>();
                List<string> listRemoved = new List<string>();
                List<string> listAdded = new List<string>();

                XmlDocument xmlDoc1 = new XmlDocument();
                // With no resolver, loading resolves no external DTDs or entities.
                xmlDoc1.XmlResolver = null;
                xmlDoc1.LoadXml(xml1);

                XmlDocument xmlDoc2 = new XmlDocument();
                xmlDoc2.XmlResolver = null;
                xmlDoc2.LoadXml(xml2);

                // The tag match finds Extension elements at any depth. The direct children of each
                // are the units compared, flattened into one list per document.
                XmlNodeList xnlExtensions1 = xmlDoc1.GetElementsByTagName("Extension");
                XmlNodeList xnlExtensions2 = xmlDoc2.GetElementsByTagName("Extension");

                foreach (XmlNode xnlCurr in xnlExtensions1)
                {
                    foreach (XmlNode xn in xnlCurr.ChildNodes)
                    {
                        xmlExtensions1.Add(xn);
                    }
                }

                foreach (XmlNode xnlCurr in xnlExtensions2)
                {
                    foreach (XmlNode xn in xnlCurr.ChildNodes)
                    {
                        xmlExtensions2.Add(xn);

                    }
                }

                foreach (XmlNode node in xmlExtensions1)
                {
                    // Each comparison parses both nodes again into XDocuments before DeepEquals,
                    // so the work grows with the product of the two list sizes.
                    var inBackup = xmlExtensions2.Where(node1 =>
                    {
                        return XNode.DeepEquals(XDocument.Parse(node1.OuterXml), XDocument.Parse(node.OuterXml));
                    }
                    ).FirstOrDefault();

                    if ((inBackup == null))
                    {
                        // The nested checks ensure node.FirstChild.FirstChild exists; an unmatched
                        // node with no grandchild adds nothing. The label recorded is the text of
                        // that grandchild.
                        if (node.ChildNodes != null && node.ChildNodes.Count > 0)
                        {
                            if (node.FirstChild.ChildNodes != null && node.FirstChild.ChildNodes.Count > 0)
                            {

                                listRemoved.Add(node.FirstChild.FirstChild.InnerText);

                            }
                        }

                    }
                }

                foreach (XmlNode node in xmlExtensions2)
                {
                    var inBackup = xmlExtensions1.Where(node1 =>
                    {
                        return XNode.DeepEquals(XDocument.Parse(node1.OuterXml), XDocument.Parse(node.OuterXml));
                    }).FirstOrDefault();

                    if (inBackup == null)
                    {
                        if (node.ChildNodes != null && node.ChildNodes.Count > 0)
                        {
                            if (node.FirstChild.ChildNodes != null && node.FirstChild.ChildNodes.Count > 0)
                            {
                                // A label already in listRemoved is skipped, so a node whose
                                // content differs between the documents is listed once. Example:
                                // xml1 has label X with value 1 and xml2 has X with value 2.
                                // Neither matches, X enters listRemoved and is skipped here, and
                                // the summary is X.
                                if (!listRemoved.Contains(node.FirstChild.FirstChild.InnerText))
                                {
                                    listAdded.Add(node.FirstChild.FirstChild.InnerText);
                                }
                            }
                        }
                    }
                }

                // The separator is added only when both parts are non-empty: removed [A, B] and
                // added [C] give "A, B, C", and an empty removed list with added [C] gives "C".
                // Repeats within one list are kept.
                changedobjects += string.Join(", ", listRemoved.ToArray());
                if (changedobjects.Length > 0 && listAdded.Count > 0)
                    changedobjects += ", ";
                changedobjects += string.Join(", ", listAdded.ToArray());

            }


            catch (Exception)
            {
            }
            return changedobjects;
        }

    }
}
