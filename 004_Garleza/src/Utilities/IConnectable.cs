using System;
using System.Collections;

namespace Garleza.Utilities
{
	/// <summary>
	/// Object that exposes input and output pins.
	/// </summary>
	public abstract class IConnectable
	{
		/// <summary>
		/// Gets list of input pins.
		/// </summary>
		public abstract ArrayList GetInputPinList();

		/// <summary>
		/// Gets list of output pins.
		/// </summary>
		public abstract ArrayList GetOutputPinList();
	}
}
