/*
 * Runs as a Windows service that wakes once a minute, reads scheduled GPO jobs from local and
 * network settings XML, and runs whichever ones are due against Active Directory. OnStart starts a
 * thread-pool timer whose callback, Check, builds a fresh JobCheck for each tick and runs
 * deployments first and backups second. JobCheck reads DateTime.Now once when it is built, so
 * every comparison in one tick uses the same instant. It builds its AD_Domain only when a due job
 * needs one, then reuses it for the rest of that tick. ProjectInstaller registers the service and
 * starts it as soon as it is installed.
 */
using System;
using System.Data;
using SoldeVik.Logger;
using System.Threading;
using System.Timers;
using System.ServiceProcess;
using System.Collections.Generic;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;

namespace QualeTor
{
     /// <summary>
     /// Registers the service to run as LocalSystem with automatic start, so no user name or
     /// password is stored. RunInstaller(true) lets the standard install tools find this class.
     /// </summary>
     [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private IContainer components = null;
        private System.ServiceProcess.ServiceProcessInstaller TortatiaGpoAdminService = new System.ServiceProcess.ServiceProcessInstaller();
        private System.ServiceProcess.ServiceInstaller serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();

        ///// <summary>
        ///// Cleansup the component when disposing
        ///// </summary>
        ///// <param name="disposing">Indicates when disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        ///// <summary>
        ///// Initializes the component.
        ///// </summary>
        private void InitializeComponent()
        {
            // 
            // TortatiaGpoAdminService
            // 
            TortatiaGpoAdminService.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            TortatiaGpoAdminService.Password = null;
            TortatiaGpoAdminService.Username = null;
            // 
            // serviceInstaller1
            // 
            serviceInstaller1.Description = "SoldeViktems Inc";
            serviceInstaller1.DisplayName = "GPOManagerService";
            serviceInstaller1.ServiceName = "GPOManagerService";
            serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            Installers.AddRange(new System.Configuration.Install.Installer[] {
            TortatiaGpoAdminService, serviceInstaller1});
        }
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the service right after base.Install registers it, so the first timer tick comes
        /// about a minute after install instead of after the next reboot. If the start fails, the
        /// exception leaves Install and install-time error handling deals with it.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            ServiceController objServiceController = new ServiceController("GPOManagerService");
            objServiceController.Start();
        }

        /// <summary>
        /// Calls base.Uninstall first and only then asks the service to stop.
        /// </summary>
        public override void Uninstall(System.Collections.IDictionary stateSaver)
        {

            base.Uninstall(stateSaver);
            // Any stop failure, such as the service already being stopped, is caught and ignored
            // so that uninstall still completes.
            try
            {
                ServiceController objServiceController = new ServiceController("GPOManagerService");
                objServiceController.Stop();
            }
            catch (Exception ex)
            {
            }
        }

    } 

    /// <summary>
    /// Hosts the minute timer. Each tick works on its own JobCheck, so no schedule data is carried
    /// from one tick to the next.
    /// </summary>
    public class TortatiaGPMService : ServiceBase
    {
        ///// <summary>
        ///// Required designer variable.
        ///// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // TortatiaGPMService
            // 
            this.ServiceName = "TortatiaGPMService";
        }

        #endregion Component Designer generated code

        /// <summary>
        /// Static, so OnStop can reach the timer that OnStart created. Keeping the reference also
        /// stops the timer from being garbage collected while the service runs.
        /// </summary>
        public static System.Threading.Timer tTimer;

        public TortatiaGPMService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs one deployment pass right away, with no timer. Any exception is swallowed.
        /// </summary>
        public void test()
        {
            JobCheck objJobCheck = null;
            try
            {
                objJobCheck = new JobCheck();
                objJobCheck.runScheduledDeployments();
            }
            catch (Exception e)
            {
          
            }


        }
        
        /// <summary>
        /// Uses a 60000 ms due time and a 60000 ms period, so the first check runs one minute after
        /// start and then every minute. Backups match on the exact minute, so a tick that falls in
        /// a different minute from the scheduled one does not run that backup.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            TimerCallback timerCallBack = new TimerCallback(Check);
            AutoResetEvent autoevent = new AutoResetEvent(false);
            tTimer = new System.Threading.Timer(timerCallBack, autoevent, 60000, 60000);

        }
        /// <summary>
        /// Instance flag that skips deployments in _timer_Elapsed when it is already set on entry.
        /// The finally block clears it after every call.
        /// </summary>
        bool deploymentRunning = false;
        /// <summary>
        /// Runs deployments only when deploymentRunning is false, then always runs backups, logging
        /// the first exception and disposing the JobCheck in finally.
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            JobCheck objJobCheck = null;
            try
            {
                objJobCheck = new JobCheck();
                if (!deploymentRunning)
                {
                    deploymentRunning = true;
                    objJobCheck.runScheduledDeployments();
                }
                objJobCheck.runScheduledBackups();
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            finally
            {
                deploymentRunning = false;
                objJobCheck.Dispose();
            }
        }
        
        /// <summary>
        /// Timer callback. Runs on a thread-pool thread, and the state argument is not read.
        /// </summary>
        private void Check(object state)
        {
            JobCheck objJobCheck = null;
            try
            {
                objJobCheck = new JobCheck();
                // Deployments and backups each sit in their own try, so an exception in the
                // deployment pass is logged and the backup pass still runs on the same tick.
                try
                {
                           objJobCheck.runScheduledDeployments();
                }
                catch (Exception ex)
                {
                    LogError.Publish(ex.Message);
                }
            
                try
                {
                    objJobCheck.runScheduledBackups();
                }
                catch (Exception ex)
                {
                    LogError.Publish(ex.Message);
                }
                
            }
            catch (Exception ex)
            {
             }

        }
        /// <summary>
        /// Disposing the timer stops further ticks. If OnStart never ran, tTimer is null, and the
        /// exception from Dispose is caught and ignored.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // A callback already running when Dispose is called is not waited for here.
                tTimer.Dispose();
            }
            catch (Exception ex)
            { 
            }
        }
    }

    /// <summary>
    /// Does one tick of scheduling work: it decides which backup rows and deployment requests are
    /// due at todaysDate and hands them to the data-layer classes.
    /// </summary>
    public class JobCheck : IDisposable
    {
        /// <summary>
        /// Captured once when the object is built. A JobCheck kept across ticks would keep
        /// comparing against this old time.
        /// </summary>
        private DateTime todaysDate = DateTime.Now;
        /// <summary>
        /// Built lazily from localSettingsXml by the first backup or deployment that is due, then
        /// shared by both passes for this instance.
        /// </summary>
        private AD_Domain objAdDomain=null;
        // Flag: Has Dispose already been called?
        bool disposed = false;
        IntPtr handle;
        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Guard that makes repeated Dispose calls harmless.
            if (disposed)
                return;

            // Managed objects are released only on the explicit Dispose path. On the finalizer
            // path, where disposing is false, they may already have been collected.
            if (disposing)
            {
                // Free any other managed objects here.
                component.Dispose();
            }

            // Free any unmanaged objects here.
            handle = IntPtr.Zero;
            disposed = true;
        }

        private System.ComponentModel.Component component = new System.ComponentModel.Component();

        public JobCheck()
        {
            
        }
        /// <summary>
        /// Finalizer fallback for when Dispose is never called. It passes false so only unmanaged
        /// state is reset.
        /// </summary>
        ~JobCheck()
        {
            Dispose(false);
        }

        /// <summary>
        /// Back UP Job
        /// </summary>
        public void runScheduledBackups()
        {

            // Starts as an empty table with the settings schema. It is replaced only when the
            // backup settings file exists, so with no file the loop never runs.
            DataTable dtLocalSettings = Table_Schemas.GPO_APP_SETTINGS_LOCAL();
            try
            {
                if (System.IO.File.Exists(AppConstants.localSettingsXml2))
                {
                    dtLocalSettings = XmlHelper.ReadXml(AppConstants.localSettingsXml2, "");

                    if (dtLocalSettings != null && dtLocalSettings.Rows != null)
                    {
                        // Each row is one backup schedule with Frequency, Date, Hours, Minutes,
                        // GPO_ID, Path and Comments columns.
                        for (int i = 0; i < dtLocalSettings.Rows.Count; i++)
                        {
                            // A per-row try means one bad row, such as an unparsable Date, is
                            // logged and the remaining rows are still checked.
                            try
                            {
                                // Frequency is compared with the enum member names as text, so a
                                // value in any other spelling or case matches no branch and is
                                // skipped.
                                if (dtLocalSettings.Rows[i]["Frequency"].ToString() == AppConstants.commons.Once.ToString())
                                {
                                    // Once runs only on the calendar day in the stored Date.
                                    // createBackup then narrows this to the stored hour and
                                    // minute.
                                    if (Convert.ToDateTime(dtLocalSettings.Rows[i]["Date"].ToString()).ToShortDateString() == todaysDate.ToShortDateString())
                                    {
                                        this.createBackup(dtLocalSettings.Rows[i], todaysDate);
                                    }
                                }
                                else if (dtLocalSettings.Rows[i]["Frequency"].ToString() == AppConstants.commons.Hourly.ToString())
                                {
                                    // The Date column supplies only the day here. Its own time of
                                    // day is dropped by .Date below.
                                    DateTime OldDate = Convert.ToDateTime(dtLocalSettings.Rows[i]["Date"].ToString());

                                    // The stored Date, Hours and Minutes give the first run. From
                                    // then on createBackup runs it every hour at the stored Minutes:
                                    // a row with Hours 14 and Minutes 5 runs at 14:05, 15:05 and
                                    // so on, seconds dropped on both sides.
                                    DateTime oldDateWithHHMMSS = OldDate.Date
                                                        .AddHours(Convert.ToInt32(dtLocalSettings.Rows[i]["Hours"]))
                                                        .AddMinutes(Convert.ToInt32(dtLocalSettings.Rows[i]["Minutes"]))
                                                        .AddSeconds(0);
                                    // Now rounded down to the whole minute. For example, 14:05:40
                                    // becomes 14:05:00, so a row set for 14:05 counts as due.
                                    DateTime newDateWithHHMMSS = todaysDate.Date
                                                        .AddHours(todaysDate.Hour)
                                                        .AddMinutes(todaysDate.Minute)
                                                        .AddSeconds(0);
                                    if (oldDateWithHHMMSS <= newDateWithHHMMSS)
                                        this.createBackup(dtLocalSettings.Rows[i], todaysDate);
                                }
                                else if (dtLocalSettings.Rows[i]["Frequency"].ToString() == AppConstants.commons.Daily.ToString())
                                {
                                    // Daily rows pass this point every day. Only the hour and
                                    // minute check in createBackup limits them.
                                    this.createBackup(dtLocalSettings.Rows[i], todaysDate);
                                }
                                else if (dtLocalSettings.Rows[i]["Frequency"].ToString() == AppConstants.commons.Weekly.ToString())
                                {
                                    // Weekly runs on the weekday of the stored Date. For example,
                                    // a Date that fell on a Tuesday runs every Tuesday at the
                                    // stored time.
                                    if (Convert.ToDateTime(dtLocalSettings.Rows[i]["Date"].ToString()).DayOfWeek == todaysDate.DayOfWeek)
                                    {
                                        this.createBackup(dtLocalSettings.Rows[i], todaysDate);
                                    }
                                }
                                else if (dtLocalSettings.Rows[i]["Frequency"].ToString() == AppConstants.commons.Monthly.ToString())
                                {
                                    // Monthly matches on day of month, so a stored day of 31
                                    // matches only in months that have 31 days.
                                    if (Convert.ToDateTime(dtLocalSettings.Rows[i]["Date"].ToString()).Day == todaysDate.Day)
                                    {
                                        this.createBackup(dtLocalSettings.Rows[i], todaysDate);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                LogError.Publish(ex.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { 
                LogError.Publish(ex.ToString());
            }
            finally
            {
                // Clears and disposes whichever table ended up here, whether that is the empty
                // schema table or the one read from XML.
                if (dtLocalSettings != null)
                {
                    dtLocalSettings.Clear();
                    dtLocalSettings.Dispose();
                }
            }

        }

        /// <summary>
        /// Final gate for every backup frequency. It checks the row's hour and minute against
        /// todaysDate, then backs up one GPO or all of them.
        /// </summary>
        public void createBackup(DataRow dRow, DateTime todaysDate)
        {

            try
            {
                // Parsing and re-printing drops leading zeros so the text compares with
                // DateTime.Hour and Minute: "05" becomes 5 and then "5", which equals Minute 5.
                // Every frequency but Hourly therefore also needs the current hour, and every one
                // the current minute, to match the row's Hours and Minutes.
                if (dRow["Frequency"].ToString() == AppConstants.commons.Hourly.ToString() || int.Parse(dRow["Hours"].ToString()).ToString() == todaysDate.Hour.ToString())
                    if (int.Parse(dRow["Minutes"].ToString()).ToString() == todaysDate.Minute.ToString())
                    {

                        // The first due job builds the AD_Domain. Later jobs in the same JobCheck
                        // reuse it.
                        if (this.objAdDomain == null)
                        {
                            this.objAdDomain = new AD_Domain(AppConstants.localSettingsXml);
                        }

                        {
                            // A GPO_ID of "0" means back up every GPO to Path. Any other value
                            // backs up only that GPO, with the row's Comments.
                            if (dRow["GPO_ID"].ToString() != "0")
                                GpoADDL.backupGPO(this.objAdDomain, dRow["GPO_ID"].ToString(), dRow["Path"].ToString(), dRow["Comments"].ToString());
                            else
                            {
                                // The all-GPO backup has its own try, so its failure is logged
                                // with just the message. The outer catch also logs only
                                // ex.Message.
                                try
                                {
                                    GpoADDL.backupAllGPOService(this.objAdDomain, dRow["Path"].ToString());
                                }
                                catch (Exception ex)
                                {
                                    LogError.Publish(ex.Message);
                                }
                            }}
                    }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }


        }
        /// <summary>
        /// Static helper that backs up all GPOs for the row passed as an object.
        /// </summary>
        public static void backupALL(object data, AD_Domain objADDomain)
        {
            try
            {
                // If data is not a DataRow, the cast throws and the exception is logged rather
                // than passed to the caller.
                DataRow dRow = (DataRow)data;
                GpoADDL.backupAllGPOService(objADDomain, dRow["Path"].ToString());
                dRow = null;
            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }

        }

        /// <summary>
        /// Deployment Job
        /// </summary>
        public void runScheduledDeployments()
        {
            DataSet dtsLocalRequestCollections = null;
            DataRow[] drApprovedRequests = null;
            try
            {
                // Reads the local application settings. Their PRIMARY row says where the shared
                // request files are stored.
                DataTable dtAppSettings = XmlHelper.ReadXml(AppConstants.localSettingsXml, "");
                if (dtAppSettings != null)
                {
                    Encryption objEncrypt = new Encryption();
                    // The network path is read encrypted from the PRIMARY settings row. With no such
                    // row this throws, and the outer catch logs it, so no requests run on that tick.
                    dtsLocalRequestCollections = XmlHelper.ReadXml(objEncrypt.TripleDESDecrypt(dtAppSettings.Select("PRIMARY='Yes'")[0]["NETWORKPATH"].ToString())
                        + AppConstants.globalFolder + AppConstants.wfScheduleReqGlobalPath);

                    // Dropped once the path is decrypted. Nothing later in this method uses it.
                    objEncrypt = null;

                    // Each table holds one kind of request, and its TableName later chooses the
                    // FormType.
                    foreach (DataTable tbl in dtsLocalRequestCollections.Tables)
                    {
                        try
                        {
                            // Only rows whose RequestStatus equals Scheduled are considered.
                            drApprovedRequests = tbl.Select(" RequestStatus = '" + AppConstants.WorkFlowStatus.Scheduled.ToString() + "'");
                        }
                        catch (Exception)
                        { 
                            // A table without a RequestStatus column makes Select throw. Setting
                            // the result to null skips that table instead of ending the pass.
                            drApprovedRequests = null;
                        }
                        
                        // A table with no Scheduled rows gives an empty array, so the inner loop
                        // does not run.
                        if (drApprovedRequests != null)
                        {
                            foreach (DataRow dRow in drApprovedRequests)
                            {
                                try
                                {
                                    // A request runs only on its stored calendar day. Requests
                                    // from earlier days are not picked up here.
                                    if (DateTime.Parse(dRow["Date"].ToString()).Date == todaysDate.Date)
                                    {
                                       
                                        if (DateTime.Parse(dRow["Date"].ToString()).Month == todaysDate.Month)
                                        {
                                            if (DateTime.Parse(dRow["Date"].ToString()).Year == todaysDate.Year)
                                            {
                                                // Time is expected as "HH:mm". A value without a
                                                // colon makes arTime[1] throw, and the row's catch
                                                // logs the error.
                                                string[] arTime = dRow["Time"].ToString().Split(':');
                                                // Exact hour match with a minute at or before now.
                                                // "14:30" is due on any tick from 14:30 to 14:59,
                                                // but not at 14:29 and not at 15:00.
                                                if (int.Parse(arTime[0]) == todaysDate.Hour && int.Parse(arTime[1]) <= todaysDate.Minute)
                                                {

                                                    AppConstants.FormType objFormType = AppConstants.FormType.Null;
                                                    // Shares the AD_Domain with the backup pass of the
                                                    // same JobCheck when one was already built.
                                                    if (this.objAdDomain == null)
                                                    {
                                                        this.objAdDomain = new AD_Domain(AppConstants.localSettingsXml);
                                                    }

                                                    // Runs the request only when the configured
                                                    // account's user is found in Admins or Domain
                                                    // Admins. Otherwise the request is skipped without a
                                                    // log entry.
                                                    if (AdObjectsDL.isExistsInAdmins(this.objAdDomain, this.objAdDomain.UserName) || AdObjectsDL.isExistsInDomainAdmins(this.objAdDomain, this.objAdDomain.UserName))
                                                    {
                                                        ServiceBL objServiceBL = null;
                                                        try
                                                        {
                                                            // Maps the table name to a request kind. Any other
                                                            // table name leaves FormType.Null, which is still
                                                            // passed to ExecuteSchedule.
                                                            if (dRow.Table.TableName == "GPO_CREATE_REQUESTS")
                                                            {
                                                                objFormType = AppConstants.FormType.RequestCreate;
                                                            }
                                                            else if (dRow.Table.TableName == "GPO_MODIFY_REQUESTS")
                                                            {
                                                                objFormType = AppConstants.FormType.RequestModify;
                                                            }
                                                            else if (dRow.Table.TableName == "GPO_DELETE_REQUESTS")
                                                            {
                                                                objFormType = AppConstants.FormType.RequestDelete;
                                                            }

                                                            
                                                            // A new ServiceBL for each request. Its exceptions
                                                            // are logged here, so the next request still runs.
                                                            objServiceBL = new ServiceBL();
                                                            objServiceBL.ExecuteSchedule(objFormType, this.objAdDomain, dRow);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            LogError.Publish(ex.Message);
                                                        }
                                                        finally 
                                                        {
                                                            objServiceBL = null;
                                                        }
                                                        
                                                    }

                                                }


                                            }



                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    LogError.Publish(ex.Message);
                                }
                                finally { }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogError.Publish(ex.Message);
            }
            finally
            {
                drApprovedRequests = null;
                // Releases the request data set even after a failure. When reading or decrypting
                // failed, it is still null and is skipped.
                if (dtsLocalRequestCollections != null)
                {
                    dtsLocalRequestCollections.Clear();
                    dtsLocalRequestCollections.Dispose();
                }
            }



        }
    }
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Hosts the single scheduler service.
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new TortatiaGPMService() 
			};
            // Blocks and hands control to the Service Control Manager, which then calls OnStart
            // and OnStop.
            ServiceBase.Run(ServicesToRun);
        }
     }
}
