/*
 * Carries one permission entry of a GPO: who holds it, which permission, whether it was inherited,
 * and a separately settable selectedDN.
 */
namespace SoldeVik.GPOAdmin.Common
{
    public class GPOPermissionsConstants
    {
        public string Name { get; set; }
        public string Permission { get; set; }
        public bool Inherited { get; set; }

        public string selectedDN { get; set; }
        
        public GPOPermissionsConstants(string _Name, string _Permission, bool _Inherited)
        {
            Name = _Name;
            Permission = _Permission;
            Inherited = _Inherited;
        }
    }
}
