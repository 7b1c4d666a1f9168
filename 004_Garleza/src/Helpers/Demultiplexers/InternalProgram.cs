/*
 * Groups a demuxer's output pins into one program; its id is the first pin's ProgramId, so the
 * list must not be empty.
 */
using System.Collections;
using Microsoft.VisualC;

namespace Garleza.Helpers.Demultiplexers
{
	internal class InternalProgram : Program
	{
		public InternalProgram(ArrayList list)
		{
			pinList = list;
		}

		public override ArrayList PinList
		{
			get
			{
				return pinList;
			}
		}

		public override long Id
		{
			get
			{
				DemuxerOutputPin pin = pinList[0] as DemuxerOutputPin;
				return pin.ProgramId;
			}
		}

		ArrayList pinList;
	}
}
