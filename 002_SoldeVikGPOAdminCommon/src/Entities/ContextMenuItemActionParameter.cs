namespace SoldeVik.GPOAdmin.Common.Entities
{
    /// <summary>
    /// What a menu action needs besides the row: the view it was started from, whether the user
    /// may execute (workflow admin), and the domain.
    /// </summary>
    public class ContextMenuItemActionParameter
    {
        public AppConstants.FormType FormType { get; set; }
        public bool isWfAdmin { get; set; }
        public AD_Domain Domain { get; set; }
    }
}
