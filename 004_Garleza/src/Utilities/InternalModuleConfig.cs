using System.Threading;
using Microsoft.Win32;

namespace Garleza.Utilities
{
	/// <summary>
	/// Summary description for InternalModuleConfig.
	/// </summary>
	internal partial class InternalModuleConfig : ModuleConfig
	{
		/// <summary>
		/// Native configuration interface wrapped by this object.
		/// </summary>
		unsafe private IModuleConfig*  m_pModuleConfig = null;

		unsafe private ModuleCallback* m_pModuleCallback = null;
		private Thread workerThread = null;
		unsafe private void* m_hCallbackEvent = null;
		private bool bDone = false;
		private bool bDisposed = false;

		// ModuleConfig member
		~InternalModuleConfig()
		{
			// Finalizer runs on the finalizer thread, so Dispose must cope with being called from
			// there.
			Dispose();
		}
	}
}
