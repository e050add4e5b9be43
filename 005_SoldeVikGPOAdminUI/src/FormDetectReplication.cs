/*
 * Checks one GPO's replication by reading its directory and SYSVOL version numbers through each
 * domain controller in turn and rating each controller. Unavailable controllers get a row with
 * empty versions. The first available controller sets the reference that later controllers are
 * compared with. The table is rebuilt and bound on open and on every Refresh.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.BEL;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.GPOAdmin.DAL;
using SoldeVik.GPOAdmin.DAL.Objects;
using SoldeVik.GPOAdmin_UI.Base;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin_UI
{
    /// <summary>
    /// Replication status of one GPO: its directory and SYSVOL versions (user and computer) as
    /// read through each domain controller. A controller is in sync when both copies agree with
    /// each other and with the first controller listed.
    /// </summary>
    public class FormDetectReplication : BaseForm
    {
        string gpoId;
        public DataGridView grdStatus;
        public DataTable dtStatus;

        public FormDetectReplication(string gpoId)
        {
            this.gpoId = gpoId;
            InitializeComponent();
            DetectReplication();
        }

        private void InitializeComponent()
        {
            FormBuilder.Dialog(this, "Replication Status", 640, 260, true);
            grdStatus = FormBuilder.Grid(this);
            grdStatus.Dock = DockStyle.Fill;
            FlowLayoutPanel bar = FormBuilder.Buttons(this);
            FormBuilder.Button(bar, "Refresh", (s, e) => DetectReplication());
        }

        public DataTable DetectReplication()
        {
            dtStatus = new DataTable("REPLICATION_STATUS")
            {
                Columns = { "Domain Controller", "AD User Version", "SYSVOL User Version", "AD Computer Version", "SYSVOL Computer Version", "Status" }
            };
            try
            {
                DataTable dtDCs = DomainControllersDL.getDomainControllers(AdDomain.DomainName, AdDomain.UserName, AdDomain.Password, AdDomain.DomainController, Table_Schemas.DomainContollers());
                string reference = null;
                foreach (DataRow dc in dtDCs.Rows)
                {
                    if (!Convert.ToBoolean(dc["IsAvailable"]))
                    {
                        dtStatus.Rows.Add(dc["DCName"], "", "", "", "", "Unavailable");
                        continue;
                    }
                    // Copy of the session's domain with DomainController set to this controller,
                    // so the version read goes through it.
                    AD_Domain dcDomain = new AD_Domain { DomainName = AdDomain.DomainName, UserName = AdDomain.UserName, Password = AdDomain.Password, EntryPath = AdDomain.EntryPath, DomainController = dc["DCName"].ToString() };
                    GPO gpo = GpoADDL.GPOADSYSVOLVersion(dcDomain, gpoId);
                    // Key of the directory versions, user then computer, e.g. 5/3; a later
                    // controller giving 5/4 is out of sync with the reference.
                    string versions = gpo.ADVersionUser + "/" + gpo.ADVersionComputer;
                    string status;
                    // Checks run in order: GPO not found, then directory and SYSVOL differing,
                    // then the reference; the message names the first controller in the list.
                    if (string.IsNullOrEmpty(gpo.ID))
                        status = "GPO Not Found";
                    else if (gpo.ADVersionUser != gpo.SYSVolVersionUser || gpo.ADVersionComputer != gpo.SYSVolVersionComputer)
                        status = "AD and SYSVOL Not In Sync";
                    else if (reference != null && reference != versions)
                        status = "Not In Sync With " + dtDCs.Rows[0]["DCName"];
                    else
                        status = "In Sync";
                    // Set after rating, so the first controller read compares with nothing, and
                    // its versions become the reference even when its own status is not In Sync.
                    if (reference == null)
                        reference = versions;
                    dtStatus.Rows.Add(dc["DCName"], gpo.ADVersionUser, gpo.SYSVolVersionUser, gpo.ADVersionComputer, gpo.SYSVolVersionComputer, status);
                }
            }
            catch (Exception ex)
            {
                LogError.Publish(ex);
            }
            // Bound after the catch, so on an error the rows gathered so far still show.
            grdStatus.DataSource = dtStatus;
            return dtStatus;
        }
    }
}
