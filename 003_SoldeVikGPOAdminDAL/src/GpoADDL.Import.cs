using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GPMGMTLib;
using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.GPOAdmin.DAL
{
    public partial class GpoADDL
    {
        /// <summary>
        /// Method to import GPO
        /// </summary>
        /// <param name="gpoId">ID of the GPO</param>
        /// <param name="gpoBKPID">ID of the Backup version of the GPO</param>
        /// <param name="objADDomain">AD Domain Information</param>
        /// <param name="bkpDir">Backup directory to take the backup</param>
        public static string ImportGpoSettings(string gpoId, string gpoBKPID, AD_Domain objADDomain, string bkpDir)
        {
            try
            {
                GPM objGPM = new GPMClass();
            GPMConstants gpmConstants = objGPM.GetConstants();
            GPMDomain objDomain = objGPM.GetDomain(objADDomain.DomainName, objADDomain.DomainControllerComplete, gpmConstants.UseAnyDC);
            GPMBackupDir backupDIR = objGPM.GetBackupDir(bkpDir);

            GPMGPO gpobj = objDomain.GetGPO(gpoId);

            object migrationTable = null;
            object gpmProgress = null;
            object gpmCancel = null;

            GPMBackup gpobkp = backupDIR.GetBackup(gpoBKPID);

            // Import replaces the GPO's settings but not its links, which is why the links are
            // rebuilt below; OverallStatus throws when the import failed.
            gpobj.Import(0, gpobkp,
                         ref migrationTable,
                         ref gpmProgress,
                         out gpmCancel).OverallStatus();

            List<string> linkedOus = new List<string>();

            DataTable dtLinks = new DataTable();
            dtLinks.TableName = "GPO_LINKS";
            dtLinks.Columns.Add("Location");
            dtLinks.Columns.Add("Enforced");
            dtLinks.Columns.Add("Enabled");
            dtLinks.Columns.Add("Path");
            try
            {
                dtLinks.ReadXml(bkpDir + "\\" + gpoBKPID + "\\" + @"OULinks.xml");
            }
            catch (Exception exc)
            {}
            if (dtLinks != null)
            {
                foreach (DataRow dr in dtLinks.Rows)
                {
                    linkedOus.Add(dr["Path"].ToString());
                }
            }

                // Existing links are replaced by the backup's, so that links not in the backup are
                // not kept; a backup without OULinks.xml leaves the links as they are.
                if (File.Exists(bkpDir + "\\" + gpoBKPID + "\\" + @"OULinks.xml"))
                {
                    GpoADDL.RemoveGPOLink(objADDomain, gpoId);
                    GpoADDL.LinkGPOs(objADDomain, linkedOus, gpoId);
                }

            return "Successfully Restored";
        }
            catch (Exception exc1)
            {
                Logger.LogError.Publish(exc1);
                // Failures come back as the exception message in place of the success text, so
                // callers tell them apart only by comparing the string.
                return exc1.Message;
            }
        }
    }
}
