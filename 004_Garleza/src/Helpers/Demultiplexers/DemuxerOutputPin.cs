/*
 * Pin subclass built from an existing pin, adding nothing beyond the base behaviour.
 */
using System.ComponentModel.Design;
using System.Security.Principal;
using Garleza.Utilities;

namespace Garleza.Helpers.Demultiplexers
{
    public class DemuxerOutputPin : Pin
	{
		public DemuxerOutputPin(Pin pin) : base(pin)
        {
		}
	}
}
