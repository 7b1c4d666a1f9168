/*
 * Abstract program, giving a numeric id and its pin list.
 */
using System.Collections;

namespace Garleza.Helpers.Demultiplexers
{
	public abstract class Program
	{
		public abstract ArrayList PinList {get;}
		public abstract long Id {get;}
	}
}
