using System.Drawing;

namespace SoldeVik.GPOAdmin.DAL
{
    /// <summary>
    /// Tree icons for directory objects. The artwork is not part of the sources, so each icon is
    /// a blank 16x16 image in its place; a new bitmap is returned on every read, as a resource
    /// designer class does.
    /// </summary>
    internal static class Resource
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap OU { get { return Blank(); } }
        internal static Bitmap User { get { return Blank(); } }
        internal static Bitmap Computer { get { return Blank(); } }
        internal static Bitmap group { get { return Blank(); } }
        internal static Bitmap Domain { get { return Blank(); } }
    }
}
