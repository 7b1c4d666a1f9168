// Stand-in for the Windows shell's list of browser windows (shdocvw through its interop assembly
// Interop.SHDocVw). It lists the windows of the surf browser open on the X display: surf keeps the
// address it shows in the window property _SURF_URI. Top-level windows are read, and the windows one
// level below them, where a window manager has framed them. No display: an empty list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace SHDocVw
{
    /// <summary>A browser window.</summary>
    public class InternetExplorer
    {
        internal InternetExplorer(string url)
        {
            LocationURL = url;
        }

        /// <summary>The address the window shows.</summary>
        public string LocationURL { get; private set; }
    }

    /// <summary>The browser windows open now, as InternetExplorer items.</summary>
    public class ShellWindows : IEnumerable
    {
        private readonly List<InternetExplorer> mWindows = new List<InternetExplorer>();

        public ShellWindows()
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            if (display == IntPtr.Zero)
            {
                return;
            }
            IntPtr property = XInternAtom(display, "_SURF_URI", false);
            foreach (IntPtr top in Children(display, XDefaultRootWindow(display)))
            {
                if (!Add(display, top, property))
                {
                    foreach (IntPtr inner in Children(display, top))
                    {
                        Add(display, inner, property);
                    }
                }
            }
            XCloseDisplay(display);
        }

        public IEnumerator GetEnumerator()
        {
            return mWindows.GetEnumerator();
        }

        /// <summary>Adds the window if it carries the address property.</summary>
        private bool Add(IntPtr display, IntPtr window, IntPtr property)
        {
            IntPtr type, count, after, data;
            int format;
            if (XGetWindowProperty(display, window, property, IntPtr.Zero, new IntPtr(4096), false, IntPtr.Zero,
                    out type, out format, out count, out after, out data) != 0 || data == IntPtr.Zero)
            {
                return false;
            }
            byte[] bytes = new byte[count.ToInt32()];
            Marshal.Copy(data, bytes, 0, bytes.Length);
            XFree(data);
            mWindows.Add(new InternetExplorer(Encoding.UTF8.GetString(bytes)));
            return true;
        }

        private static IntPtr[] Children(IntPtr display, IntPtr window)
        {
            IntPtr root, parent, children;
            int count;
            if (XQueryTree(display, window, out root, out parent, out children, out count) == 0 || children == IntPtr.Zero)
            {
                return new IntPtr[0];
            }
            IntPtr[] windows = new IntPtr[count];
            Marshal.Copy(children, windows, 0, count);
            XFree(children);
            return windows;
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libX11")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11")]
        private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [DllImport("libX11")]
        private static extern int XGetWindowProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr offset, IntPtr length, bool delete,
            IntPtr requestedType, out IntPtr actualType, out int actualFormat, out IntPtr count, out IntPtr bytesAfter, out IntPtr data);

        [DllImport("libX11")]
        private static extern int XFree(IntPtr data);
    }
}
