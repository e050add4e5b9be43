/*
 * Keeps a trial or full licence state in a per-user registry key and decides at startup whether
 * the program may run. ValidateTrial and ValidateFull each create the key on a first run and
 * reject the run when the stored last-opened time is after the clock. They then measure the
 * allowed window from the stored install date, and only when every check passes do they write the
 * current time back as the last-opened date. Each stored value is a DateTime or build-type string
 * passed through Encryption's TripleDES methods and read back with DateTime.Parse.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;


namespace SoldeVik.GPOAdmin.Common
{
    public class Licence
    {
        /// <summary>
        /// Writes only when the key is absent, marking the build as trial and stamping install and
        /// last-opened dates with the same encrypted time; an existing key, even one from a full
        /// build, is left untouched.
        /// </summary>
        private static void firstTime()
        {
            Encryption em = new Encryption();
            RegistryKey key = Registry.CurrentUser;

            if (key.OpenSubKey("SOFTWARE\\MireVo\\GPOManager2") == null)
            {
                key = key.OpenSubKey("SOFTWARE", true);
                key = key.CreateSubKey("MireVo");
                key = key.CreateSubKey("GPOManager2");

                DateTime dt = DateTime.Now;
                string s1 = em.TripleDESEncrypt(dt.ToString());
                string dtLast = em.TripleDESEncrypt("TRIAL");

                key.SetValue("BuildType", dtLast);
                key.SetValue("InstallDate", s1);
                key.SetValue("LastOpenedDate", s1);
            }
        }

        /// <summary>
        /// This is the same first-run setup for the full build. When the key already exists and
        /// BuildType decrypts to TRIAL, the type becomes FULL and both dates are reset to now, so
        /// the 13-month window starts at the upgrade. A missing BuildType makes ToString throw, and
        /// ValidateFull ignores that exception.
        /// </summary>
        private static void FullBuildFirstTime()
        {
            Encryption em = new Encryption();
            RegistryKey key = Registry.CurrentUser;
            
            if (key.OpenSubKey("SOFTWARE\\MireVo\\GPOManager2") == null)
            {
                key = key.OpenSubKey("SOFTWARE", true);
                key = key.CreateSubKey("MireVo");
                key = key.CreateSubKey("GPOManager2");

                DateTime dt = DateTime.Now;
                string s1 = em.TripleDESEncrypt(dt.ToString());
                string dtLast = em.TripleDESEncrypt("FULL");

                key.SetValue("BuildType", dtLast);
                key.SetValue("InstallDate", s1);
                key.SetValue("LastOpenedDate", s1);
            }
            else
            {
                RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey
                    (@"SOFTWARE\MireVo\GPOManager2", true);
                if (rk != null)
                {
                    string dtLast = rk.GetValue("BuildType").ToString();

                    string sBuildType = em.TripleDESDecrypt(dtLast);

                    if (sBuildType == "TRIAL")
                    {
                        string stDt = em.TripleDESEncrypt( "FULL");
                        DateTime dtNow = DateTime.Now;
                        string s1 = em.TripleDESEncrypt(dtNow.ToString());

                        rk.SetValue("BuildType", stDt, RegistryValueKind.String);
                        rk.SetValue("InstallDate", s1, RegistryValueKind.String);
                        rk.SetValue("LastOpenedDate", s1, RegistryValueKind.String);

                        rk.Close();
                    }
                }
            }
        }


        /// <summary>
        /// If any step throws, for example because the key or value is missing, the error is logged
        /// and the default DateTime (year 1) is returned; CheckTweaks then sees a time earlier than
        /// now.
        /// </summary>
        public static DateTime AppLastOpenedDate()
        {
            DateTime dt = new DateTime();
            try
            {
                Encryption em = new Encryption();
                RegistryKey key = Registry.CurrentUser;
                
                RegistryKey rk = key.OpenSubKey(@"SOFTWARE\MireVo\GPOManager2", false);

                dt = DateTime.Parse(em.TripleDESDecrypt(rk.GetValue("LastOpenedDate").ToString()));
                rk.Close();
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
            return dt;
        }


        /// <summary>
        /// On failure the year-1 default makes the expiry checks fail, since install date plus 30
        /// days minus now is a huge negative day count.
        /// </summary>
        public static DateTime AppInstallDate()
        {
            DateTime dt = new DateTime();
            try
            {
                Encryption em = new Encryption();
                RegistryKey key = Registry.CurrentUser;
                
                RegistryKey rk = key.OpenSubKey(@"SOFTWARE\MireVo\GPOManager2", false);

                dt = DateTime.Parse(em.TripleDESDecrypt(rk.GetValue("InstallDate").ToString()));
                rk.Close();
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
            return dt;
        }


        /// <summary>
        /// This overwrites only LastOpenedDate. If the key is missing, OpenSubKey returns null and
        /// the resulting exception is logged rather than thrown.
        /// </summary>
        public static void AppLastOpenedDate(DateTime dtNow)
        {
            try
            {
                Encryption em = new Encryption();
                string s1 = em.TripleDESEncrypt(dtNow.ToString());
                
                RegistryKey key = Registry.CurrentUser;

                RegistryKey rk = key.OpenSubKey(@"SOFTWARE\MireVo\GPOManager2", true);

                rk.SetValue("LastOpenedDate", s1);
                rk.Close();
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex.Message);
            }
        }

        /// <summary>
        /// The order is setup, clock check, 30-day window, then the last-opened stamp. It returns
        /// false after offering the purchase page.
        /// </summary>
        public static bool ValidateTrial()
        {
            try
            {
                // Validates the trial FirstTime
                firstTime();
            }
            catch (Exception )
            {
               
            }
            // Check Licence Tweaking
            if (CheckTweaks() == false)
            {
                // The stored last-opened time is ahead of the clock. Because it is not rewritten
                // on failure, the check keeps failing until the clock passes it.
                DialogResult dlgBuy = System.Windows.Forms.MessageBox.Show("Unauthorized Date Interrupt Occurred. Trial Expired! Would you like to Buy Now", "Trial Status", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information);
                if (dlgBuy == DialogResult.Yes)
                {
                    // Where no browser can be started, the failure is logged and the check still fails.
                    try { System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.gpo-vendor.example/active-directory-gpomanager.php"); }
                    catch (Exception ex) { SoldeVik.Logger.LogError.Publish(ex.Message); }
                }
                return false;
            }


            //validate Trial Peiod Expired
            if ((AppInstallDate().AddDays(30) - DateTime.Now).Days < 0 || (AppInstallDate().AddDays(30) - DateTime.Now).Days > 30)
            {
                // This is reached when the remaining days are negative or above 30. Installing 31
                // days ago gives -1 and is rejected; installing 10 days ago gives 20 and passes.
                // An install date more than a day ahead gives over 30 and is rejected.
                // TimeSpan.Days truncates toward zero, so 12 hours past the end still gives 0 and
                // passes.
                DialogResult dlgBuy = System.Windows.Forms.MessageBox.Show("MireVo GPOManager Trial Version Has Expired Would you like to Buy Now", "Trial Status", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                if (dlgBuy == DialogResult.Yes)
                {
                    // Where no browser can be started, the failure is logged and the check still fails.
                    try { System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.gpo-vendor.example/active-directory-gpomanager.php"); }
                    catch (Exception ex) { SoldeVik.Logger.LogError.Publish(ex.Message); }
                }
                return false;
            }


            DialogResult dlg = System.Windows.Forms.MessageBox.Show("You are using MireVo GPO Manager Trial, you have " + (AppInstallDate().AddDays(30) - DateTime.Now).Days + " days left.", "Trial Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            if (dlg == DialogResult.Yes)
            {
                System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.gpo-vendor.example/active-directory-gpomanager.php");
            }
            // The stamp is written only after a successful run, so CheckTweaks compares the clock
            // with the latest accepted start.
            AppLastOpenedDate(DateTime.Now);
            return true;
        }



        /// <summary>
        /// This follows the same order as ValidateTrial, but the window is 13 months from the
        /// install or upgrade time.
        /// </summary>
        public static bool ValidateFull()
        {
            try
            {
                // Validates the full build FirstTime
                FullBuildFirstTime();
            }
            catch (Exception )
            {

            }
            // Check Licence Tweaking
            if (CheckTweaks() == false)
            {
                DialogResult dlgBuy = System.Windows.Forms.MessageBox.Show("Unauthorized Date Interrupt Occurred. Licence Expired! Would you like to Renew Now", "Product Status", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information);
                if (dlgBuy == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.gpo-vendor.example/active-directory-gpomanager.php");
                }
                return false;
            }


            //validate Licence Period Expired
            if ((AppInstallDate().AddMonths(13) - DateTime.Now).Days < 0 || (AppInstallDate().AddMonths(13) - DateTime.Now).Days > 395)
            {
                // A run 13 months and one day after install gives -1 and is rejected. The upper
                // bound of 395, about 13 months of days, rejects an install date set far in the
                // future.
                DialogResult dlgBuy = System.Windows.Forms.MessageBox.Show("MireVo GPOManager Licence Expired Would you like to Renew Now", "Product Status", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                if (dlgBuy == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.gpo-vendor.example/active-directory-gpomanager.php");
                }
                return false;
            }

            // The reminder shows only in the last 29 days: 12 days left shows the prompt, while 30
            // days left shows nothing.
            if ((AppInstallDate().AddMonths(13) - DateTime.Now).Days <= 29)
            {
                DialogResult dlg = System.Windows.Forms.MessageBox.Show("You are using MireVo GPO Manager, you have " + (AppInstallDate().AddMonths(13) - DateTime.Now).Days + " days left for Renewal.", "Product Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                if (dlg == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("IEXPLORE.EXE", "http://www.gpo-vendor.example/active-directory-gpomanager.php");
                }
            }

            AppLastOpenedDate(DateTime.Now);
            return true;
        }

        /// <summary>
        /// This returns false only when the stored last-opened time is later than now, which
        /// catches a clock moved back. A failed read gives year 1 and passes.
        /// </summary>
        public static bool CheckTweaks()
        {
            //Check today current date less than AppLastOpenedDate
            if (AppLastOpenedDate() > DateTime.Now)
                return false;

            return true;
        }
    }
}
