namespace SoldeVik.GPOAdmin.DAL.Objects
{
    /// <summary>
    /// One resultant-set-of-policy query: the user and computer (plain names, the domain prefix
    /// is added by GpoADDL.GetRSOPData), the computer's container for planning, and the mode.
    /// </summary>
    public class RSOPObject
    {
        public enum ModeEnum { LOGGING, PLANNING };

        public string UserName { get; set; }
        public string ComputerName { get; set; }
        public string ComputerSOM { get; set; }
        public ModeEnum Mode { get; set; }
    }
}
