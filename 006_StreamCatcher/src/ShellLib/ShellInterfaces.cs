/*
 * Declares managed COM interop views of three Windows shell interfaces: the shell memory
 * allocator, a folder item filter and the shell folder. Each is bound by its interface GUID and
 * called through IUnknown-style vtable slots. PreserveSig makes every method return its raw
 * HRESULT or value instead of turning failures into exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace ShellLib
{
    /// <summary>
    /// Member order must match the native vtable, because calls are made by slot position;
    /// reordering or inserting a method calls a different native function, and the same holds for
    /// the two interfaces below.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000002-0000-0000-C000-000000000046")]
    public interface IMalloc
    {
        [PreserveSig]
        IntPtr Alloc(UInt32 cb);
        [PreserveSig]
        IntPtr Realloc(IntPtr pv, UInt32 cb);
        [PreserveSig]
        void Free(IntPtr pv);
        [PreserveSig]
        UInt32 GetSize(IntPtr pv);
        [PreserveSig]
        Int16 DidAlloc(IntPtr pv);
        [PreserveSig]
        void HeapMinimize();

    }

    /// <summary>
    /// By the shell's contract, ShouldShow returns S_OK to include an item and S_FALSE to hide it.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9CC22886-DC8E-11d2-B1D0-00C04F8EEB3E")]
    public interface IFolderFilter
    {
        [PreserveSig]
        int ShouldShow([In, MarshalAs(UnmanagedType.Interface)] Object psf, IntPtr pidlFolder,
                       IntPtr pidlItem);
        [PreserveSig]
        int GetEnumFlags([In, MarshalAs(UnmanagedType.Interface)] Object psf, IntPtr pidlFolder,
                   IntPtr phwnd, out uint pgrfFlags);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214E6-0000-0000-C000-000000000046")]
    public interface IShellFolder
    {
        /// <summary>
        /// The PIDL returned in ppidl belongs to the caller and, by shell convention, is freed
        /// through the shell allocator.
        /// </summary>
        [PreserveSig]
        int ParseDisplayName(IntPtr hwnd, IntPtr pbc,
                  [MarshalAs(UnmanagedType.LPWStr)]string pszDisplayName,
                  ref uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);

        [PreserveSig]
        int EnumObjects(IntPtr hwnd, Int32 grfFlags, out IntPtr ppenumIDList);

        [PreserveSig]
        int BindToObject(IntPtr pidl, IntPtr pbc, Guid riid, out IntPtr ppv);

        [PreserveSig]
        int BindToStorage(IntPtr pidl, IntPtr pbc, Guid riid, out IntPtr ppv);

        [PreserveSig]
        int CompareIDs(Int32 lParam, IntPtr pidl1, IntPtr pidl2);

        [PreserveSig]
        int CreateViewObject(IntPtr hwndOwner, Guid riid, out IntPtr ppv);

        /// <summary>
        /// SizeParamIndex = 0 tells the marshaler that cidl gives the length of apidl.
        /// </summary>
        [PreserveSig]
        int GetAttributesOf(UInt32 cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IntPtr[] apidl,
                  ref uint rgfInOut);

        [PreserveSig]
        int GetUIObjectOf(IntPtr hwndOwner, UInt32 cidl, IntPtr[] apidl, Guid riid,
                                        ref uint rgfReserved, out IntPtr ppv);

        [PreserveSig]
        int GetDisplayNameOf(IntPtr pidl, UInt32 uFlags, out ShellApi.STRRET pName);

        [PreserveSig]
        int SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName, UInt32 uFlags, out IntPtr ppidlOut);
    }
}
