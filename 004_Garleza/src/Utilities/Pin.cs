using System;

namespace Garleza.Utilities
{
	/// <summary>
	/// Pin.
	/// </summary>
	public partial class Pin:IConnectable, IDisposable
	{
		// Pin members
		/// <summary>
		/// Direction of pin.
		/// </summary>
		public enum tPinDirection
		{
			/// <summary>
			/// Pin permits input.
			/// </summary>
			InputPin	= 0,
			/// <summary>
			/// Pin permits output.
			/// </summary>
			OutputPin	= 1,
			/// <summary>
			/// Can not define pin's direction.
			/// </summary>
			Undefined	= -1	// Can not define pin's direction
		}

		private  bool		bDisposed = false;

		/// <summary>
		/// Native pin interface; null until a pin is attached.
		/// </summary>
		unsafe protected IPin*	m_pPin = null;

		// Conversion circle
		/// <summary>
		/// Retrieves IPin object.
		/// </summary>
		/// <param name="pin">Pin object.</param>
		/// <returns>Wrapping IPin object.</returns>
		unsafe static public implicit operator IPin*( Pin pin)	
		{	return pin.m_pPin;	}

		// Distructor
		~Pin()
		{	Dispose();	}
	}
}
