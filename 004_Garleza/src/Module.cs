/*
 * Declares the native entry points the wrappers call for memory, GUID parsing and thread
 * signalling, all as unsafe externs taking raw pointers. Each allocator has its own release
 * function, and a block must go back to the one that matches the allocator it came from.
 */
using System.Security;
using System.Runtime.InteropServices;
using Garleza;

/// <summary>
/// Native functions used by the wrappers.
/// </summary>
internal class Module
{
	[DllImport("ole32.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CLSIDFromString ( ushort* lpsz, _GUID* pclsid);

	/// <summary>
	/// Blocks from here are released with CoTaskMemFree; MediaType allocates its structure and
	/// format block this way.
	/// </summary>
	[DllImport("ole32.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* CoTaskMemAlloc ( uint size);

	[DllImport("ole32.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void CoTaskMemFree ( void* pointer);

	[DllImport("msvcrt.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new ( uint size);

	[DllImport("msvcrt.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete ( void* pointer);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* memset ( void* destination, int value, uint count);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* memcpy ( void* destination, void* source, uint count);

	[DllImport("kernel32.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetEvent ( void* hEvent);

	[DllImport("kernel32.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void EnterCriticalSection ( _RTL_CRITICAL_SECTION* pCriticalSection);

	[DllImport("kernel32.dll")]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void LeaveCriticalSection ( _RTL_CRITICAL_SECTION* pCriticalSection);
}
