using System;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using SoldeVik.Logger;
namespace SoldeVik.GPOAdmin.Common
{
    public class General
    {
        /// <summary>
        /// Example: "ad.example.com" gives "DC=ad,DC=example,DC=com". An empty name gives "DC=",
        /// and null gives "".
        /// </summary>
        public static string buildDCPath(string domainName)
        {
            string dnsPath = "";
            int count = 0;
            try
            {
                string[] part = domainName.Split('.');
                foreach (string unit in part)
                {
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
            }
            catch (Exception) { }
            return dnsPath;
        }

        public static bool isOSHigherThanWin7()
        {
            bool isHigherThanWin7 = false;
            try
            {
                OperatingSystem os = Environment.OSVersion;

                // Version 6.2 and above counts as higher. Version 6.1 does not.
                if (os.Version.Major > 6 || (os.Version.Major == 6 && os.Version.Minor >= 2))
                {
                    isHigherThanWin7 = true;
                }
            }
            catch(Exception ex) { }
            return isHigherThanWin7;
        }

        /// <summary>
        /// Puts a status icon in front of each grid row that carries a GPO_ID: imgDisabled when
        /// both the user and the computer settings of that GPO are disabled (flags 3 on its
        /// groupPolicyContainer), imgEnabled otherwise. Returns every GPO of the domain as
        /// Gpo_ID, DisplayName, Status ("1" some settings enabled, "0" all disabled).
        /// </summary>
        public static DataTable addImagestoGrid(AD_Domain objADDomain, DataGridView dgv, Image imgEnabled, Image imgDisabled)
        {
            DataTable dtStatus = new DataTable("GPOSTATUS") { Columns = { "Gpo_ID", "DisplayName", "Status" } };
            try
            {
                using (DirectoryEntry deADObject = new DirectoryEntry(objADDomain.EntryPath, objADDomain.UserName, objADDomain.Password))
                using (DirectorySearcher vSearcher = new DirectorySearcher(deADObject))
                {
                    vSearcher.Filter = "(objectClass=groupPolicyContainer)";
                    foreach (SearchResult sr in vSearcher.FindAll())
                    {
                        // A missing flags value counts as "0". Only exactly "3" marks a GPO as
                        // fully disabled.
                        string flags = sr.Properties["flags"].Count > 0 ? sr.Properties["flags"][0].ToString() : "0";
                        // A result without a name value throws here, which ends the whole listing
                        // and is only logged. A missing displayName becomes "".
                        dtStatus.Rows.Add(sr.Properties["name"][0].ToString(), sr.Properties["displayName"].Count > 0 ? sr.Properties["displayName"][0].ToString() : "", flags == "3" ? "0" : "1");
                    }
                }
                // The icon column is unbound, so it survives a new DataSource and is added once.
                if (!dgv.Columns.Contains("img"))
                {
                    DataGridViewImageColumn dgvim = new DataGridViewImageColumn() { Name = "img", HeaderText = "", Image = imgEnabled, Width = 20, AutoSizeMode = DataGridViewAutoSizeColumnMode.None };
                    dgv.Columns.Insert(0, dgvim);
                }
                // Without a GPO_ID column, every row keeps the column's default image, imgEnabled.
                if (dgv.Columns.Contains("GPO_ID"))
                {
                    foreach (DataGridViewRow row in dgv.Rows)
                    {
                        if (row.IsNewRow)
                            continue;
                        // Quotes are doubled so that an apostrophe in the ID cannot break the
                        // Select filter expression.
                        string gpoId = Convert.ToString(row.Cells["GPO_ID"].Value).Replace("'", "''");
                        // A row whose GPO_ID is not found in the domain gets imgEnabled.
                        row.Cells["img"].Value = dtStatus.Select("Gpo_ID='" + gpoId + "' AND Status='0'").Length > 0 ? imgDisabled : imgEnabled;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            return dtStatus;
        }

        public static SecureString ConvertToSecureString(string password)
        {
            SecureString secure = new SecureString();
            // A null password yields an empty, read-only SecureString.
            foreach (char c in password ?? "")
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }

        /// <summary>
        /// The last visible column takes the grid's remaining width.
        /// </summary>
        public static void LastGridColumnFill(DataGridView dgv)
        {
            DataGridViewColumn last = null;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                // DisplayIndex, not the order of the Columns collection, decides which column is
                // last.
                if (column.Visible && (last == null || column.DisplayIndex > last.DisplayIndex))
                    last = column;
            }
            if (last != null)
            {
                last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        /// <summary>
        /// Starts the migration table editor that comes with the Group Policy management tools.
        /// </summary>
        public static void OpenMigTable(string editor)
        {
            try
            {
                // A start failure is only logged, and the caller gets no indication of it.
                Process.Start(editor);
            }
            catch (Exception ex)
            {
                LogError.Publish("Migration table editor " + editor + " could not be started: " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces every occurrence of oldText in an HTML report; an empty report or search text
        /// leaves it unchanged.
        /// </summary>
        public static string replaceHtmlText(string htmlText, string oldText, string newText)
        {
            if (string.IsNullOrEmpty(htmlText) || string.IsNullOrEmpty(oldText))
            {
                return htmlText;
            }
            // A null newText deletes the matches.
            return htmlText.Replace(oldText, newText ?? "");
        }

        /// <summary>
        /// Quotes each folder of a path that contains a space, so cmd.exe takes the path as one
        /// argument while a file name can still be appended: C:\My Files\x becomes C:\"My Files"\x.
        /// </summary>
        public static string SpecialSpacesCMDPath(string path)
        {
            string[] parts = path.Split('\\');
            for (int i = 0; i < parts.Length; i++)
            {
                // Parts that already start with a quote are left alone, so running the method on
                // its own output changes nothing.
                if (parts[i].Contains(" ") && !parts[i].StartsWith("\""))
                {
                    parts[i] = "\"" + parts[i] + "\"";
                }
            }
            return string.Join("\\", parts);
        }

    }
}
