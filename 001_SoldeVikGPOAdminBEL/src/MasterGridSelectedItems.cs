/*
 * Holds what is selected in a master grid (an id, path, copy id and name), alongside check-out,
 * lock and search state and the grid's full GPO table.
 */
using System;
using System.Data;
using SoldeVik.GPOAdmin.Common;
namespace SoldeVik.GPOAdmin.BEL
{
    public class MasterGridSelectedItems
    {
        public string MasterGridSelectedID { get; set; }
        public string MasterGridSelectedGPOPath { get; set; }
        public string MasterGridCopyGPOID { get; set; }
        public bool CheckedOut { get; set; }
        public bool Locked { get; set; }
        public string MasterGridSelectedGPOName { get; set; }
        public AppConstants.GPO_Search SearchType
        {
            get;
            set;
        }
        public string SearchText
        {
            get;
            set;
        }

        public DataTable ALLGPOS { get; set; }

        /// <summary>
        /// Sets only five properties; CheckedOut and Locked stay false, SearchType keeps its enum
        /// default and SearchText stays null until assigned. ALLGPOS refers to the caller's
        /// DataTable instance, not a copy of it.
        /// </summary>
        public MasterGridSelectedItems(string _MasterGridSelectedID, string _MasterGridSelectedGPOPath, string _MasterGridCopyGPOID, string _MasterGridSelectedGPOName, DataTable _ALLGPOS)
        {
            try
            {
                MasterGridSelectedID = _MasterGridSelectedID;
                MasterGridSelectedGPOPath = _MasterGridSelectedGPOPath;
                MasterGridCopyGPOID = _MasterGridCopyGPOID;
                MasterGridSelectedGPOName = _MasterGridSelectedGPOName;
                ALLGPOS = _ALLGPOS;
            }
            catch (Exception ex)
            {
              
            }
        }
    }
}
