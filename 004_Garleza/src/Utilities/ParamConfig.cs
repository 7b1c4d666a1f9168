/*
 * Defines the operations on one module parameter: its value, visibility, identity, default and the
 * values it accepts, with conversion between values and their names.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Garleza.Utilities
{
	/// <summary>
	/// Configuration of a single module parameter.
	/// </summary>
	public abstract class ParamConfig
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool SetValue ( object value, [MarshalAs(UnmanagedType.U1)] bool commit);

		public abstract object GetValue ( [MarshalAs(UnmanagedType.U1)] bool commited);

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool SetVisible ( [MarshalAs(UnmanagedType.U1)] bool visible);

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool IsVisible();

		/// <summary>
		/// InternalParamConfig returns a reference to a field it refreshes on every call, so
		/// writing through the reference changes no parameter.
		/// </summary>
		public abstract ref Guid GetParamID();

		public abstract string GetName();

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool IsReadOnly();

		public abstract object GetDefValue();

		/// <summary>
		/// InternalParamConfig always returns false here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool GetValidRange ( object minValue, object maxValue, object delta);

		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool EnumValidValues ( ref int validValuesAmount, ArrayList validValues, ArrayList valueNames);

		/// <summary>
		/// In InternalParamConfig these two map listed values to and from their names, and fall
		/// back to plain text conversion otherwise.
		/// </summary>
		public abstract string ValueToMeaning ( object value);

		public abstract object MeaningToValue ( string meaning);
	}
}
