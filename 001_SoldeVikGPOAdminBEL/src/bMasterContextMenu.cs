/*
 * Opens a GPO in the Group Policy editor through a hidden cmd.exe, waits for it, then for template
 * modes records a template version and deletes the GPO. The click handler stores its arguments in
 * static fields that the exit handler reads later, so each click overwrites the values of the one
 * before. Control runs from the click through edit_GPO, which saves the starting SysVol versions,
 * starts the editor and blocks, to process_Exited, which runs when the process exits or straight
 * from edit_GPO's catch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.BEL.FormBehaviour;
using SoldeVik.GPOAdmin.DAL;


namespace SoldeVik.GPOAdmin.BEL
{
    public class bMasterContextMenu
    {
        /// <summary>
        /// Set on each click and read by process_Exited after the editor closes.
        /// </summary>
        public static string gpoId = string.Empty;
        public static string copyId = string.Empty;
        static AD_Domain objAdDomain;
        /// <summary>
        /// User and computer versions are saved before the editor starts and compared in
        /// process_Exited to tell whether anything was edited.
        /// </summary>
        static int userVersion;
        static int computerVersion;
        static string mode;
        static BackgroundWorker bgWorker;

        public static void bMasterContextMenu_Click(string mod, string gpoPath, string _gpoId, AD_Domain _objAdDomain, string _copyId, System.ComponentModel.BackgroundWorker _bgWorker)
        {

            Cursor.Current = Cursors.WaitCursor;
            gpoId = _gpoId;
            objAdDomain = _objAdDomain;
            copyId = _copyId;
            mode = mod;
            bgWorker = _bgWorker;

            // Any other mode does nothing besides setting the cursor.
            switch (mode)
            {
                case "EDIT_GPO":
                    edit_GPO(gpoPath);
                    break;
                case "Templates":
                    edit_GPO(gpoPath);
                    break;
                case "Edit_Templates":
                    edit_GPO(gpoPath);
                    break;

            }

            Cursor.Current = Cursors.Default;

        }
        //call this for edit
        private static void edit_GPO(string gpoPath)
             
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // On 64-bit Windows a 32-bit process reaches the real System32 only through
                // sysnative, so that folder is tried first.
                string path = System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%windir%"), "sysnative");
                Process p = new Process();
                if (System.IO.Directory.Exists(path))
                {
                    p.StartInfo.FileName = path + "\\cmd.exe";

                }
                else
                {
                    p.StartInfo.FileName = Environment.SystemDirectory + "\\cmd.exe";
                }
                // Quotes and percent signs are removed so the path cannot end the quoted argument
                // early or be expanded as a variable by cmd.
                string safeGpoPath = (gpoPath ?? string.Empty).Replace("\"", string.Empty).Replace("%", string.Empty);
                string gpmePath = Environment.SystemDirectory + "\\gpme.msc";
                // gpme.msc is used when it exists in the system folder; otherwise the call falls
                // back to gpedit.msc.
                if (System.IO.File.Exists(gpmePath))
                {
                    p.StartInfo.Arguments = " /C gpme.msc  /gpobject:\"" + safeGpoPath + "\"";
                }
                else
                {
                    p.StartInfo.Arguments = " /C gpedit.msc  /gpobject:\"" + safeGpoPath + "\"";
                }
                p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                //get initial versions of GPOs
                //variables are updated in this method and also checked at process exit
                KeyValuePair<int, int> initialVersions = GpoADDL.GPOSysVolVersions(objAdDomain, gpoId);
                userVersion = initialVersions.Key;
                computerVersion = initialVersions.Value;

                // Exited fires only because EnableRaisingEvents is set, and WaitForExit blocks the
                // calling thread until cmd ends.
                p.Exited += process_Exited;
                p.EnableRaisingEvents = true;
                p.Start();
                p.WaitForExit();
            }
            catch (Exception ex)
            {
                // The editor could not be run (e.g. no cmd.exe): the step after the editor still runs.
                LogError.Publish(ex);
                process_Exited(null, EventArgs.Empty);
            }

            Cursor.Current = Cursors.Default;
        }
        private static void process_Exited(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // In Templates mode a version is always created and the GPO deleted, whether or
                // not anything was edited.
                if (mode == "Templates")//Templates
                {
                    Startup_Directories.checkLocalDirectory();

                    GPO_AD.createVersion(objAdDomain, gpoId, objAdDomain.GlobalPath, "", AppConstants.commons._Template.ToString());

                    GpoADDL.deleteGPO(objAdDomain, gpoId);
                }
                if (mode == "Edit_Templates")//Edit Templates
                {
                    // These versions are read from gpoId, as the starting values were.
                    KeyValuePair<int, int> versions = GpoADDL.GPOSysVolVersions(objAdDomain, gpoId);
                    // A version is made only on a change: a user version of 3 at the start and 4
                    // now creates one and deletes the copy. The GPO is deleted either way.
                    if (userVersion != versions.Key || computerVersion != versions.Value)//if some changes made to template
                    {
                        //will only create version no folder copy
                        GPO_AD.createVersion(objAdDomain, gpoId, objAdDomain.GlobalPath, "", AppConstants.commons._Template.ToString());
                        //delete copies
                        GPO_LOCAL_MOD.DeleteBackupGPO(new List<string>() { copyId }, objAdDomain, objAdDomain.GlobalPath + AppConstants.globalPathTemplates);
                    }

                    GpoADDL.deleteGPO(objAdDomain, gpoId);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
