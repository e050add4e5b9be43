/*
 * Drives single ticks of the service's JobCheck against the directory server. Scheduled backups
 * and scheduled GPO create requests are written to files, and each test checks what one or two
 * runs do with them. The constructor points both static local-settings paths in AppConstants at a
 * temp folder for each test, and Dispose restores the saved values. ScheduleCreate writes one
 * create request into the repository's schedule file, and RequestStatus reads back that row's
 * status. The tests schedule either for the current minute or for an hour ahead, to check what
 * runs when due and what waits.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using QualeTor;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using Xunit;

namespace GpoAdmin.Tests
{
    // One service tick (JobCheck) against the Samba DC, with the local settings files in a temp folder.
    public class ServiceTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gpoadmin-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the original static
        /// paths that Dispose puts back.
        /// </summary>
        private readonly string settings = AppConstants.localSettingsXml, schedules = AppConstants.localSettingsXml2;
        private readonly AD_Domain domain;

        /// <summary>
        /// The wait below keeps a test inside one minute: at second 55 it sleeps (61 - 55) = 6
        /// seconds and resumes at second 1 of the next minute.
        /// </summary>
        public ServiceTests()
        {
            Directory.CreateDirectory(folder);
            domain = SettingsTests.Domain(folder);
            AppConstants.localSettingsXml = Path.Combine(folder, "Settings.xml");
            AppConstants.localSettingsXml2 = Path.Combine(folder, "GPO_APP_SETTINGS_LOCAL.xml");
            // A tick compares the rows with the minute it was made in: keep each test inside one minute.
            if (DateTime.Now.Second > 50)
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
        }

        public void Dispose()
        {
            AppConstants.localSettingsXml = settings;
            AppConstants.localSettingsXml2 = schedules;
            Directory.Delete(folder, true);
        }

        private string BackupFolder()
        {
            // CreateDirectory returns the existing folder when it is already there, so repeated
            // calls give the same path.
            return Directory.CreateDirectory(Path.Combine(folder, "bkp")).FullName;
        }

        // A create request as ScheduleDeployment writes it to the repository's schedule file.
        private void ScheduleCreate(string name, DateTime at)
        {
            // The DataSet comes from the shared request schema, so the column names below must
            // match it.
            DataSet ds = Table_Schemas.getWF_GPORequests();
            DataRow dr = ds.Tables["GPO_CREATE_REQUESTS"].NewRow();
            dr["Gpo Name"] = name;
            dr["Templates Name"] = "None";
            dr["Templates ID"] = "-1";
            dr["Gpo Status"] = "All Enable";
            dr["Gpo Status ID"] = "2";
            dr["RequestStatus"] = AppConstants.WorkFlowStatus.Scheduled.ToString();
            dr["WmiFilter"] = "None";
            dr["RequestedBy"] = "requestor1";
            dr["RequestedDate"] = DateTime.Now;
            // Date holds the whole DateTime text and Time only the 24-hour hour and minute, for
            // example 14:05.
            dr["Date"] = at.ToString();
            dr["Time"] = at.ToString("HH:mm");
            ds.Tables["GPO_CREATE_REQUESTS"].Rows.Add(dr);
            // The file holds only this one request, which lets RequestStatus read row 0.
            XmlHelper.WriteXml(ds, domain.GlobalPath + AppConstants.wfScheduleReqGlobalPath);
        }

        private string RequestStatus()
        {
            // Reads the status of row 0 of GPO_CREATE_REQUESTS, the single request that
            // ScheduleCreate wrote.
            return XmlHelper.ReadXml(domain.GlobalPath + AppConstants.wfScheduleReqGlobalPath).Tables["GPO_CREATE_REQUESTS"].Rows[0]["RequestStatus"].ToString();
        }

        // An Hourly row first due 25 hours ago runs again at its minute.
        [Theory]
        [InlineData("Daily", 0)]
        [InlineData("Weekly", 0)]
        [InlineData("Monthly", 0)]
        [InlineData("Hourly", 25)]
        public void BackupScheduledForNowIsWritten(string frequency, int hoursAgo)
        {
            string bkp = BackupFolder();
            // The schedule's date and hour come from first, but its minute always comes from now.
            // For Hourly with 25, a run at 10:30 gives 09 on the previous day with minute 30,
            // which puts an hourly run at the current minute.
            DateTime now = DateTime.Now, first = now.AddHours(-hoursAgo);
            // The GPO's id is looked up on the DC by name, and bkp is the target folder; the last
            // argument is only a label.
            Gpo_Xml_BL.scheduleBackup("Sales Policy", GpoADDL.getGpoIdByName(domain, "Sales Policy"), bkp, frequency, first.ToShortDateString(), first.ToString("HH"), now.ToString("mm"), "scheduled");

            new JobCheck().runScheduledBackups();

            // Each backup is a subfolder of bkp, so exactly one means the schedule ran once in
            // this tick.
            string[] backups = Directory.GetDirectories(bkp);
            Assert.Single(backups);
            Assert.Contains("Sales Policy", File.ReadAllText(Path.Combine(backups[0], "bkupInfo.xml")));
            Assert.True(File.Exists(Path.Combine(backups[0], "OULinks.xml")));
        }

        [Fact]
        public void ScheduledCreateRequestRunsOnceAndIsMarked()
        {
            string name = "Scheduled " + Guid.NewGuid().ToString("N").Substring(0, 8), id;
            int created = 0;
            ScheduleCreate(name, DateTime.Now);
            try
            {
                // Two ticks in the same minute: the test expects the first to create the GPO and
                // mark the request Executed, and the second to do nothing more.
                new JobCheck().runScheduledDeployments();
                new JobCheck().runScheduledDeployments();
                Assert.Equal(AppConstants.WorkFlowStatus.Executed.ToString(), RequestStatus());
            }
            finally
            {
                // Deletes every GPO with that name, counting the deletions; a count of 1 proves
                // that a single GPO was created. The cap of 3 ends the loop even if a deletion
                // leaves the name resolvable.
                while (created < 3 && (id = GpoADDL.getGpoIdByName(domain, name)) != "")
                {
                    GpoADDL.deleteGPO(domain, id);
                    created++;
                }
            }
            // This is checked after finally, so the cleanup runs even when the count is wrong.
            Assert.Equal(1, created);
        }

        [Fact]
        public void RowsNotYetDueDoNothing()
        {
            string bkp = BackupFolder(), name = "Scheduled " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime later = DateTime.Now.AddHours(1);
            // A Daily schedule for all GPOs (id "0"), due one hour from now, so this tick has
            // nothing to back up.
            Gpo_Xml_BL.scheduleBackup("All GPOs", "0", bkp, "Daily", later.ToShortDateString(), later.ToString("HH"), later.ToString("mm"), "later");
            ScheduleCreate(name, later);

            JobCheck tick = new JobCheck();
            tick.runScheduledDeployments();
            tick.runScheduledBackups();

            // GetFileSystemEntries returns both files and folders, so any output from the backup
            // run fails this check.
            Assert.Empty(Directory.GetFileSystemEntries(bkp));
            Assert.Equal(AppConstants.WorkFlowStatus.Scheduled.ToString(), RequestStatus());
            Assert.Equal("", GpoADDL.getGpoIdByName(domain, name));
        }
    }
}
