/*
 * Helpers for output files. They pick a name that does not collide with an existing file, build a
 * name from the current time, and delete a file to the recycle bin through the Windows shell API.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using StreamCatcher.Config;

namespace StreamCatcher.Services
{
  internal static class MediaService
  {
    /// <summary>
    /// Inserts " 2", " 3" and so on before the extension until no file with that name exists.
    /// Example: if "rec.mp3" and "rec 2.mp3" exist, the result is "rec 3.mp3" in the same folder; a
    /// free name is returned unchanged.
    /// </summary>
    public static string CreateUniqueFileName(string fileName)
    {
      string result = fileName;
      string name = System.IO.Path.GetFileNameWithoutExtension(fileName);
      string path = System.IO.Path.GetDirectoryName(fileName);
      string ext = System.IO.Path.GetExtension(fileName);
      int count = 2;

      while (System.IO.File.Exists(result))
			{
        result = System.IO.Path.Combine(path, name + " " + count++ + ext);
			}

      return result;
    }

    /// <summary>
    /// Creates a file name from the current date and time.
    /// </summary>
    public static string CreateTimeBasedFileName()
    {
			// Gives year, month, day, an underscore and 24-hour time down to the second, with no
			// extension. Two calls within the same second return the same name.
			return DateTime.Now.ToString("yyyyMMdd_HHmmss");
    }

    public class FileHandler
    {
      public enum FileOperations : int
      {
        FO_MOVE = 1,
        FO_COPY = 2,
        FO_DELETE = 3,
        FO_RENAME = 4,
      }

      [Flags]
      public enum ShellFileOperationFlags : int
      {
        FOF_MULTIDESTFILES = 0x0001,
        FOF_CONFIRMMOUSE = 0x0002,
        FOF_SILENT = 0x0004,
        FOF_RENAMEONCOLLISION = 0x0008,
        FOF_NOCONFIRMATION = 0x0010,
        FOF_WANTMAPPINGHANDLE = 0x0020,
        FOF_ALLOWUNDO = 0x0040,
        FOF_FILESONLY = 0x0080,
        FOF_SIMPLEPROGRESS = 0x0100,
        FOF_NOCONFIRMMKDIR = 0x0200,
        FOF_NOERRORUI = 0x0400,
        FOF_NOCOPYSECURITYATTRIBS = 0x0800,
        FOF_NORECURSION = 0x1000,
        FOF_NO_CONNECTED_ELEMENTS = 0x2000,
        FOF_WANTNUKEWARNING = 0x4000,
        FOF_NORECURSEREPARSE = 0x8000
      }

      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
      public struct SHFILEOPSTRUCT
      {
        public IntPtr hwnd;
        public UInt32 wFunc;
        public IntPtr pFrom;
        public IntPtr pTo;
        /// <summary>
        /// fFlags is 16 bits wide, which holds every flag listed above; the highest is 0x8000.
        /// </summary>
        public UInt16 fFlags;
        public Int32 fAnyOperationsAborted;
        public IntPtr hNameMappings;
        [MarshalAs(UnmanagedType.LPWStr)]
        public String lpszProgressTitle;
      }

      [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
      public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

      public static void DeleteFile(string fname)
      {
        // send to recycle bin
        SHFILEOPSTRUCT shfo = new SHFILEOPSTRUCT();
        shfo.hwnd = IntPtr.Zero;
        shfo.wFunc = (uint)FileOperations.FO_DELETE;
        shfo.fFlags = (ushort)(ShellFileOperationFlags.FOF_NOCONFIRMATION | ShellFileOperationFlags.FOF_ALLOWUNDO);
        // The shell expects pFrom as a list ended by two null characters: the appended '\0' plus
        // the terminator that StringToHGlobalUni writes.
        string strTempFrom = fname + '\0';
        shfo.pFrom = Marshal.StringToHGlobalUni(strTempFrom);
        shfo.fAnyOperationsAborted = 0;
        shfo.hNameMappings = IntPtr.Zero;
        MediaService.FileHandler.SHFileOperation(ref shfo);
        // Frees the unmanaged copy of the path after the shell call returns.
        Marshal.FreeHGlobal(shfo.pFrom);
      }
    }
  }
}
