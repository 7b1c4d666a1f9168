/*
 * Abstract filter that splits input into programs, each exposed through ProgramList and built from
 * a filter class id.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Windows.Forms;
using Garleza.Utilities;

namespace Garleza.Helpers.Demultiplexers
{
	public abstract class Demuxer : Filter
	{
		public abstract ArrayList ProgramList{get;}

		protected Demuxer(ref Guid filterClsid) : base(ref filterClsid)
		{
		}
	}
}
