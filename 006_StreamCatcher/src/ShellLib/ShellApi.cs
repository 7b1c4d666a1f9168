using System;
using System.Runtime.InteropServices;

namespace ShellLib
{
    /// <summary>The shell32 calls and structures of the shell helpers.</summary>
    public static class ShellApi
    {
        /// <summary>A string the shell returns: as a wide string pointer, an offset or a short ANSI string.</summary>
        [StructLayout(LayoutKind.Explicit, Size = 264)]
        public struct STRRET
        {
            [FieldOffset(0)]
            public uint uType;
            [FieldOffset(4)]
            public IntPtr pOleStr;
            [FieldOffset(4)]
            public uint uOffset;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern void SHAddToRecentDocs(uint flags, string path);

        [DllImport("shell32.dll")]
        public static extern void SHAddToRecentDocs(uint flags, IntPtr pidl);
    }
}
