using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace JalleTec.Media.Core.Capture
{
    public class CapturerUtils
    {
        //定义Api函数
        [DllImport("User32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// Win32 fills a RECT of left, top, right and bottom, so Width and Height receive the right
        /// and bottom edges rather than sizes.
        /// </summary>
        [DllImport("User32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rectangle rc);
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindow(IntPtr hwnd, uint wCmd);
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int GetWindowTextLength(IntPtr hwnd);

        /// <summary>
        /// Win32 command values for GetWindow: the next window in z-order, and the owner window.
        /// </summary>
        private const uint GW_HWNDNEXT = 2;
        private const uint GW_OWNER = 4;

        public CapturerUtils()
        {
        }

        /**
         * return foreground window bounds
         **/
        public Rectangle GetForegroundWindowBounds()
        {
            Rectangle rc = new Rectangle();
            GetWindowRect(GetForegroundWindow(), ref rc);
            // GetWindowRect writes right and bottom where Width and Height stand.
            return Rectangle.FromLTRB(rc.X, rc.Y, rc.Width, rc.Height);
        }

        /**
         * return foreground top window bounds
         **/
        public Rectangle GetTopOwnerWindowBounds()
        {
            Rectangle rc = new Rectangle();
            // Need to call WindowFromPoint() from each point until to find ones which is not the 
            // child window of the foreground window.
            int offset = 1;
            while (true)
            {
                // Probes points down the diagonal, (1,1), (2,2) and so on, one pixel further on
                // each pass.
                Point point = new Point(offset, offset);
                IntPtr hwnd = NativeMethods.WindowFromPoint(point);
                IntPtr ownerHwnd = GetWindow(hwnd, GW_OWNER);
                if (hwnd != ownerHwnd)
                {
                    // The window chosen from here, may be the desktop window.
                    if (0 < GetWindowTextLength(hwnd))
                    {
                        // GetRect also brings the inspected window to the front, so each probe can
                        // change which window is foreground.
                        tagPOINT pt = GetRect(hwnd, ref rc);
                        if ((pt.x != 0) && (pt.y != 0))
                        {
                            break;
                        }
                        else
                        {
                            offset++;
                            continue;
                        }
                    }
                    else
                    {
                        // Get all the title existing windows
                        IntPtr firstHwnd = hwnd;
                        // Walks the windows after the untitled one in z-order, up to the last one,
                        // and returns the first titled one whose width and height are both nonzero.
                        while ((hwnd = GetWindow(hwnd, GW_HWNDNEXT)) != firstHwnd && hwnd != IntPtr.Zero)
                        {
                            if (0 < GetWindowTextLength(hwnd))
                            {
                                tagPOINT point2 = GetRect(hwnd, ref rc);
                                // Check whether get a window which is part of the screen.
                                if ((point2.x != 0) && (0 != point2.y))
                                {
                                    return Rectangle.FromLTRB(rc.X, rc.Y, rc.Width, rc.Height);
                                }
                            }
                        }
                    }
                }
                offset++;
            }
            // rc holds the bounds of the last window passed to GetRect, right and bottom in Width and
            // Height.
            return Rectangle.FromLTRB(rc.X, rc.Y, rc.Width, rc.Height);
        }

        public tagPOINT GetRect(IntPtr pHwnd, ref Rectangle rc)
        {
            NativeMethods.GetWindowRect(pHwnd, ref rc);
            tagPOINT points = new tagPOINT();
            // With the right edge held in Width, the difference is the window width: left 100 and
            // right 900 give 800.
            points.x = Math.Abs(rc.X - rc.Width);
            points.y = Math.Abs(rc.Y - rc.Height);
            NativeMethods.SetForegroundWindow(pHwnd);
            return points;
        }

    }
}
