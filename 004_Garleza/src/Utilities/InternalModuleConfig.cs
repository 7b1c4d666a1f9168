using System;
using System.Collections;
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

		unsafe internal InternalModuleConfig ( IModuleConfig* pModuleConfig)
		{
			m_pModuleConfig = pModuleConfig;
		}

		unsafe public override void Dispose()
		{
			if ( !bDisposed)
			{
				m_pModuleConfig = null;
				bDisposed = true;
			}
		}

		/// <summary>
		/// Stages the value; CommitChanges applies it.
		/// </summary>
		unsafe public override bool SetParamValue ( ref Guid paramID, object value)
		{
			return m_pModuleConfig->SetValue ( paramID, value) >= 0;
		}

		/// <summary>
		/// The staged value, or the value when none is staged; null for an unknown parameter.
		/// </summary>
		unsafe public override object GetParamValue ( ref Guid paramID)
		{
			object		value;
			m_pModuleConfig->GetValue ( paramID, out value);
			return value;
		}

		unsafe public override ParamConfig GetParamConfig ( ref Guid paramID)
		{
			IParamConfig*	pParamConfig;
			if ( m_pModuleConfig->GetParamConfig ( paramID, out pParamConfig) < 0)
				return null;
			return new InternalParamConfig ( pParamConfig);
		}

		unsafe public override bool IsParamSupported ( ref Guid paramID)
		{
			return m_pModuleConfig->IsSupported ( paramID) == 0;
		}

		/// <summary>
		/// Stages every parameter's default value.
		/// </summary>
		unsafe public override bool SetDefState()
		{
			return m_pModuleConfig->SetDefState() >= 0;
		}

		/// <summary>
		/// The identifiers of the module's parameters, as Guids.
		/// </summary>
		unsafe public override ArrayList EnumParams()
		{
			return new ArrayList ( m_pModuleConfig->EnumParams());
		}

		/// <summary>
		/// Applies the staged values and notifies ModuleNotify subscribers of those that changed;
		/// returns the list of changed parameter identifiers.
		/// </summary>
		unsafe public override object CommitChanges()
		{
			Guid[]		changed;
			if ( m_pModuleConfig->CommitChanges ( out changed) < 0)
				return null;
			ArrayList	changedParameters = new ArrayList ( changed);
			if ( changedParameters.Count > 0)
				raise_ModuleNotify ( changedParameters);
			return changedParameters;
		}

		unsafe public override bool DeclineChanges()
		{
			return m_pModuleConfig->DeclineChanges() >= 0;
		}

		/// <summary>
		/// Writes each parameter's value under keyName, named by its identifier; as its meaning
		/// text when preferReadable is set.
		/// </summary>
		public override bool SaveToRegistry ( RegistryKey keyRoot, string keyName, bool preferReadable)
		{
			using ( RegistryKey key = keyRoot.CreateSubKey ( keyName))
			{
				foreach ( Guid id in EnumParams())
				{
					Guid		paramID = id;
					object		value = GetParamValue ( ref paramID);
					if ( value != null)
						key.SetValue ( id.ToString ( "B"), preferReadable ? GetParamConfig ( ref paramID).ValueToMeaning ( value) : value.ToString());
				}
			}
			return true;
		}

		/// <summary>
		/// Reads back what SaveToRegistry wrote, stages and commits it; false when the key is
		/// missing or a value is refused.
		/// </summary>
		public override bool LoadFromRegistry ( RegistryKey keyRoot, string keyName, bool preferReadable)
		{
			using ( RegistryKey key = keyRoot.OpenSubKey ( keyName))
			{
				if ( key == null)
					return false;
				bool		loaded = true;
				foreach ( Guid id in EnumParams())
				{
					Guid		paramID = id;
					string		text = key.GetValue ( id.ToString ( "B")) as string;
					if ( text == null)
						continue;
					object		current = GetParamValue ( ref paramID);
					object		value = preferReadable ? GetParamConfig ( ref paramID).MeaningToValue ( text)
						: Convert.ChangeType ( text, current.GetType(), System.Globalization.CultureInfo.InvariantCulture);
					loaded &= SetParamValue ( ref paramID, value);
				}
				CommitChanges();
				return loaded;
			}
		}
	}
}
