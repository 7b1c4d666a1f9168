using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace StreamCatcher.Utils
{
    /// <summary>The user32 window calls used to find and measure a window on the screen.</summary>
    public static class WinAPI
    {
        /// <summary>
        /// Index that Get/SetWindowLong use to reach the extended window style.
        /// </summary>
        public const int GWL_EXSTYLE = -20;
        public const int WS_EX_TRANSPARENT = 0x20;

        /// <summary>
        /// Four ints in this order with sequential layout match the Win32 RECT that GetWindowRect
        /// fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rect rect);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(Point point);
    }
}
