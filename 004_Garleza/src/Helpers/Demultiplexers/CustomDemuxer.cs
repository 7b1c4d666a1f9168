/*
 * Demuxer built from a caller-supplied filter CLSID whose ProgramList always returns null rather
 * than a list.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Garleza.Helpers.Demultiplexers
{
	public class CustomDemuxer : Demuxer
	{
		public CustomDemuxer(ref Guid filterClsid)
		:base(ref filterClsid)
		{}


		public override ArrayList ProgramList
		{
			get
			{
				return null;
			}
		}
	}
}
