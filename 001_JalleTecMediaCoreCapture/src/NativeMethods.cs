using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace JalleTec.Media.Core.Capture
{
    /// <summary>The Win32 POINT structure.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct tagPOINT
    {
        public int x;
        public int y;
    }

    /// <summary>The user32 window calls of the capturer utilities.</summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern IntPtr WindowFromPoint(Point point);

        /// <summary>Win32 fills a RECT, so the rectangle's Width and Height get the right and bottom edges.</summary>
        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(IntPtr hWnd, ref Rectangle rc);

        [DllImport("user32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
