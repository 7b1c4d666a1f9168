/*
 * Defines the contract for reading, staging, committing and persisting a module's parameters, plus
 * the ModuleNotify event. Implementations stage values with SetParamValue or SetDefState, then
 * apply them with CommitChanges or drop them with DeclineChanges. They call raise_ModuleNotify to
 * report the identifiers that changed.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Garleza.Utilities
{
	/// <summary>
	/// Configuration of module parameters.
	/// </summary>
	public abstract class ModuleConfig : IDisposable
	{
		/// <summary>
		/// Handles notification about changed parameters.
		/// </summary>
		public delegate void ModuleNotifyEventHandler ( ArrayList changedParameters);

		private ModuleNotifyEventHandler m_ModuleNotifyHandler = null;

		public abstract void Dispose();

		/// <summary>
		/// Boolean results and arguments are marshalled as a single byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool SetParamValue ( ref Guid paramID, object value);

		public abstract object GetParamValue ( ref Guid paramID);

		public abstract ParamConfig GetParamConfig ( ref Guid paramID);

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool IsParamSupported ( ref Guid paramID);

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool SetDefState();

		public abstract ArrayList EnumParams();

		/// <summary>
		/// InternalModuleConfig returns an ArrayList of changed Guids here, or null when the native
		/// commit fails.
		/// </summary>
		public abstract object CommitChanges();

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool DeclineChanges();

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool SaveToRegistry ( RegistryKey keyRoot, string keyName, [MarshalAs(UnmanagedType.U1)] bool preferReadable);

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool LoadFromRegistry ( RegistryKey keyRoot, string keyName, [MarshalAs(UnmanagedType.U1)] bool preferReadable);

		/// <summary>
		/// Occurs when module parameters are changed.
		/// </summary>
		public virtual event ModuleNotifyEventHandler ModuleNotify
		{
			// Synchronized accessors lock on this instance, so subscribing, unsubscribing and
			// raising never interleave.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ModuleNotifyHandler = (ModuleNotifyEventHandler)Delegate.Combine ( m_ModuleNotifyHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ModuleNotifyHandler = (ModuleNotifyEventHandler)Delegate.Remove ( m_ModuleNotifyHandler, value);
			}
		}

		/// <summary>
		/// Raises ModuleNotify event.
		/// </summary>
		/// <param name="changedParameters">List of changed parameters.</param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected virtual void raise_ModuleNotify ( ArrayList changedParameters)
		{
			// Handlers run while the instance lock is held, so another thread adding or removing a
			// handler waits until they return.
			if ( m_ModuleNotifyHandler != null)
				m_ModuleNotifyHandler ( changedParameters);
		}
	}
}
