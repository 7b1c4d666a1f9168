/*
 * Demuxer built from a filter CLSID that rebuilds its programs from its output pins each time
 * ProgramList is read.
 */
using System;
using System.Collections;
using Garleza.Utilities;

namespace Garleza.Helpers.Demultiplexers
{
	public class PullDemuxer : Demuxer
	{
		public PullDemuxer(ref Guid filterClsid)
		:base(ref filterClsid)
		{}

		/// <summary>
		/// The demuxer's programs: its output pins grouped by program id, in pin order.
		/// </summary>
		public override ArrayList ProgramList
		{
			get
			{
				ArrayList programs = new ArrayList();
				Hashtable pinsByProgram = new Hashtable();

				foreach (Pin pin in GetOutputPinList())
				{
					DemuxerOutputPin outputPin = new DemuxerOutputPin(pin);
					// The hashtable maps each program id to its pin list; the first pin seen for
					// an id creates the program, so program order follows first appearance.
					// Example: pins with ids 5, 7, 5 give two programs, [pin1, pin3] and [pin2].
					ArrayList pins = pinsByProgram[outputPin.ProgramId] as ArrayList;
					if (pins == null)
					{
						pins = new ArrayList();
						pinsByProgram[outputPin.ProgramId] = pins;
						programs.Add(new InternalProgram(pins));
					}
					pins.Add(outputPin);
				}
				return programs;
			}
		}
	}
}
