namespace SoldeVik.GPOAdmin.DAL.Objects
{
    /// <summary>
    /// Name, id and the user and computer version numbers of one GPO, as kept in the directory
    /// (AD) and in its SYSVOL folder; the two differ while replication is incomplete.
    /// </summary>
    public class GPO
    {
        public string Name { get; set; }
        public string ID { get; set; }
        public int ADVersionUser { get; set; }
        public int ADVersionComputer { get; set; }
        public int SYSVolVersionUser { get; set; }
        public int SYSVolVersionComputer { get; set; }
    }
}
