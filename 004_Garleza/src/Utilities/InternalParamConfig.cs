using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Garleza.Utilities
{
	/// <summary>
	/// Summary description for InternalParamConfig.
	/// </summary>
	internal class InternalParamConfig : ParamConfig
	{
		/// <summary>
		/// Native interface wrapped by this object; the constructor stores the pointer as given.
		/// </summary>
		unsafe private IParamConfig*	m_pParamConfig = null;

		unsafe public InternalParamConfig ( IParamConfig*	pParamConfig)
		{
			m_pParamConfig =  pParamConfig;
		}



		private Guid			m_ParamID;

		// ParamConfig overrides
		unsafe public override bool SetValue ( object value, bool commit)
		{
			return m_pParamConfig->SetValue ( value, commit) >= 0;
		}

		unsafe public override object GetValue ( bool commited)
		{
			return m_pParamConfig->GetValue ( commited);
		}

		unsafe public override bool SetVisible ( bool visible)
		{
			m_pParamConfig->Visible = visible;
			return true;
		}

		unsafe public override bool IsVisible()
		{
			return m_pParamConfig->Visible;
		}

		unsafe public override ref Guid GetParamID()
		{
			m_ParamID = m_pParamConfig->GetParamID();
			return ref m_ParamID;
		}

		unsafe public override string GetName()
		{
			return m_pParamConfig->GetName();
		}

		unsafe public override bool IsReadOnly()
		{
			return m_pParamConfig->IsReadOnly();
		}

		unsafe public override object GetDefValue()
		{
			return m_pParamConfig->GetDefValue();
		}

		/// <summary>
		/// Fills the lists with the values the parameter takes and their names; false when it takes
		/// any value.
		/// </summary>
		unsafe public override bool EnumValidValues ( ref int validValuesAmount, ArrayList validValues, ArrayList valueNames)
		{
			string[]	names;
			object[]	values = m_pParamConfig->EnumValidValues ( out names);
			validValues.AddRange ( values);
			valueNames.AddRange ( names);
			validValuesAmount = values.Length;
			return values.Length > 0;
		}

		/// <summary>
		/// The name of a listed value, or the value's text.
		/// </summary>
		unsafe public override string ValueToMeaning ( object value)
		{
			string[]	names;
			int			index = Array.IndexOf ( m_pParamConfig->EnumValidValues ( out names), value);
			return index >= 0 && index < names.Length ? names[index] : Convert.ToString ( value, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The listed value of a name, or the text converted to the type of the current value.
		/// </summary>
		unsafe public override object MeaningToValue ( string meaning)
		{
			string[]	names;
			object[]	values = m_pParamConfig->EnumValidValues ( out names);
			int			index = Array.IndexOf ( names, meaning);
			if ( index >= 0 && index < values.Length)
				return values[index];
			return Convert.ChangeType ( meaning, GetValue ( true).GetType(), System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets valid parameters range.
		/// </summary>
		/// <param name="minValue">Minimum value contained in range.</param>
		/// <param name="maxValue">Maximum value contained in range.</param>
		/// <param name="delta">Delta between two valid values.</param>
		/// <returns>Successfull execution status.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetValidRange ( object minValue, object maxValue, object delta)
		{
			// Always returns false and leaves the three passed objects unchanged.
			return false;
		}
	}
}
