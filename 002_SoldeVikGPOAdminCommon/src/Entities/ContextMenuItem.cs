/*
 * A context menu entry's display text paired with its image path.
 */
namespace SoldeVik.GPOAdmin.Common.Entities
{
    public class ContextMenuItem
    {
        public string ItemText { get; set; }
        public string ImagePath { get; set; }
    }
}
