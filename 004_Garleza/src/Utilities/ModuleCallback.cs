/*
 * Lays out a native callback object whose ParametersModified keeps a private copy of the changed
 * parameter identifiers and signals an event, both under the object's critical section.
 */
using System.Runtime.InteropServices;

namespace Garleza.Utilities
{
	/// <summary>
	/// Module parameters modification callback implementation.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal unsafe struct ModuleCallback
	{
		/// <summary>
		/// The explicit offsets fix where native code finds each field, so this layout must not
		/// change.
		/// </summary>
		[FieldOffset(8)]
		internal void*					m_hEvent;
		[FieldOffset(12)]
		internal _RTL_CRITICAL_SECTION	m_CriticalSection;
		[FieldOffset(36)]
		internal _GUID*					m_pParamIDs;
		[FieldOffset(40)]
		internal int					m_nParamCount;

		public static int QueryInterface ( ModuleCallback* callback, _GUID* riid, void** ppvObject)
		{
			return 0;
		}

		public static uint AddRef ( ModuleCallback* callback)
		{
			return 0;
		}

		public static uint Release ( ModuleCallback* callback)
		{
			return 0;
		}

		public static void Lock ( ModuleCallback* callback)
		{
			Module.EnterCriticalSection ( &callback->m_CriticalSection);
		}

		public static void Unlock ( ModuleCallback* callback)
		{
			Module.LeaveCriticalSection ( &callback->m_CriticalSection);
		}

		//	Stores identifiers of modified parameters and signals the event.
		public static int ParametersModified ( ModuleCallback* callback, int cParams, _GUID* pParamIDs)
		{
			// A count of zero or less stores nothing, leaves the event unsignalled and still
			// returns 0.
			if ( cParams > 0)
			{
				Lock ( callback);
				if ( callback->m_pParamIDs != null)
				{
					Module.delete ( callback->m_pParamIDs);
					callback->m_pParamIDs = null;
				}
				// Replaces the earlier list. For 3 parameters this allocates and copies 3 × 16 =
				// 48 bytes.
				callback->m_pParamIDs = (_GUID*) Module.@new ( (uint)(cParams * sizeof(_GUID)));
				callback->m_nParamCount = cParams;
				Module.memcpy ( callback->m_pParamIDs, pParamIDs, (uint)(cParams * sizeof(_GUID)));
				Module.SetEvent ( callback->m_hEvent);
				Unlock ( callback);
			}
			return 0;
		}
	}
}
