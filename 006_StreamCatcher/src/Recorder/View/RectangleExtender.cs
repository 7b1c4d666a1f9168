using System.Drawing;
using System.Windows.Forms;

namespace StreamCatcher.Recorder.View
{
    /// <summary>
    /// Translates a rectangle from the System.Windows.Forms.Formws.SystemInformation.VirtualScreen 
    /// coordinate system to the Screen.AllScreens coordinate-system and vice-versa.
    /// </summary>
    static class RectangleExtender
    {
        /// <summary>
        /// Converts an rectangle from Screen.AllScreens coordinate-system to the 
        /// System.Windows.Forms.Formws.SystemInformation.VirtualScreen coordinate system.
        /// </summary>
        public static Rectangle ToVirtualScreen(Rectangle rectangle)
        {
            // Subtracts the virtual screen origin; with the origin at (-1920, 0), the point
            // (-1920, 100) maps to (0, 100). The size is unchanged.
            return new Rectangle(new Point(rectangle.X - SystemInformation.VirtualScreen.X,rectangle.Y - SystemInformation.VirtualScreen.Y), rectangle.Size);
        }

        /// <summary>
        /// Converts an rectangle from the System.Windows.Forms.Formws.SystemInformation.VirtualScreen coordinate
        /// system to the Screen.AllScreens coordinate-system.
        /// </summary>
        internal static Rectangle FromVirtualScreen(Rectangle rectangle)
        {
            // Inverse of ToVirtualScreen: adds the origin back, so the two calls round-trip a
            // rectangle.
            return new Rectangle(new Point(rectangle.X + SystemInformation.VirtualScreen.X, rectangle.Y + SystemInformation.VirtualScreen.Y), rectangle.Size);
        }
    }
}
