/*
 * Launches a group policy tool after making sure domain settings exist. Main builds the path of
 * Settings.xml under AppConstants.tortatiaDirPath and loads it into AD_Domain. If the file is
 * absent or DomainValidation is false, it shows Form_Domain_Credentials and, only when that form
 * reports isSubmitted, reads the file again before launching. OpenGPMC starts the tool, then
 * SetServiceLogon reads the settings a third time and hands the user name, password and domain
 * name to ChangeServiceLogonAs. Each method catches its own exceptions and logs only the message
 * through LogError.Publish, so failures end quietly.
 */
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin_UI;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SoldeVik.Logger;
using SoldeVik.GPOAdmin.BEL;
using System.Threading;

namespace OpenExe
{
    static class Program
    {

        [STAThread]
        static void Main()
        {
            try
            {
                string cioncDirPath = AppConstants.tortatiaDirPath;
                // This static path must be set first, because OpenGPMC and SetServiceLogon later
                // read AppConstants.localSettingsXml rather than taking it as a parameter.
                AppConstants.localSettingsXml = cioncDirPath + "\\" + "Settings.xml";
                if(File.Exists(AppConstants.localSettingsXml))
                {
                    AD_Domain objAdDomain=new AD_Domain(AppConstants.localSettingsXml);
                    if(objAdDomain.DomainValidation)
                    {
                        OpenGPMC(objAdDomain);
                    }
                    else
                    {
                        Form_Domain_Credentials frm = new Form_Domain_Credentials();
                        frm.txtPassword.Text = "";
                        frm.lblInfoMessage.Text = "";
                        frm.ShowDialog();
                        // If the dialog closes without submitting, nothing is launched and Main
                        // simply returns.
                        if (frm.isSubmitted)
                        {
                            // Waits one second before loading the settings file again with a fresh
                            // AD_Domain.
                            Thread.Sleep(1000);
                            AD_Domain objNewAdDomain = new AD_Domain(AppConstants.localSettingsXml);
                            OpenGPMC(objNewAdDomain);
                        }
                    }
                }
                else
                {
                    // The directory is created before the dialog opens.
                    if(!Directory.Exists(cioncDirPath))
                                        Directory.CreateDirectory(cioncDirPath);
                                    
                    Form_Domain_Credentials frm = new Form_Domain_Credentials();
                    frm.txtPassword.Text = "";
                    frm.ShowDialog();
                    if (frm.isSubmitted)
                    {
                        Thread.Sleep(1000);
                        AD_Domain objAdDomain = new AD_Domain(AppConstants.localSettingsXml);
                        OpenGPMC(objAdDomain);
                    }
                }
            }
            catch(Exception ex)
            {
                // Only the message is logged; the stack trace is dropped.
                LogError.Publish(ex.Message);
            }
        }
        private static void OpenGPMC(AD_Domain objAdDomain)
        {
            try
            {
                string gpoExePath = Environment.CurrentDirectory;
                string systemPath = Path.Combine(Environment.ExpandEnvironmentVariables("%windir%"), "SysWOW64");
                // The order is GPO Manager.exe in the current directory, then gpmc.msc under
                // %windir%\SysWOW64 through mmc, then gpmc.msc in the system directory.
                if (File.Exists(gpoExePath+"\\GPO Manager.exe"))
                {
                    Process.Start(gpoExePath + "\\GPO Manager.exe");
                }
                else if (File.Exists(systemPath + @"\gpmc.msc"))
                {
                    Process.Start("mmc", systemPath + @"\gpmc.msc");
                }
                else
                {
                    Process.Start("mmc", Environment.SystemDirectory + @"\gpmc.msc");
                }               
            }
            catch(Exception ex)
            {
                LogError.Publish(ex.Message);               
            }
            // This runs even when starting the process failed, because the catch above does not
            // return.
            SetServiceLogon();
        }
        private static void SetServiceLogon()
        {
            try
            {
                FileInfo settingsFile = new FileInfo(Path.GetFullPath(AppConstants.localSettingsXml));
                // If the settings file is missing, the service logon is left unchanged.
                if (settingsFile.Exists)
                {
                    AD_Domain objAdDomain = new AD_Domain(AppConstants.localSettingsXml);
                    ChangeServiceLogonAs chgLogonAs = new ChangeServiceLogonAs();
                    chgLogonAs.setlogonas(objAdDomain.UserName, objAdDomain.Password, objAdDomain.DomainName);
                }
            }
            catch(Exception ex)
            {
                // The method name is prefixed with no separator before the exception message.
                LogError.Publish("SetServiceLogon method"+ ex.Message);
            }
        }
    }
}
