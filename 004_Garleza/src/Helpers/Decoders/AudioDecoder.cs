/*
 * Filter subclass exposing only the two base-class construction paths to derived decoders.
 */
using System;
using Garleza.Utilities;

namespace Garleza.Helpers.Decoders
{
    public class AudioDecoder : Filter
	{
		protected AudioDecoder(ref Guid filterClsid) : base(ref filterClsid)
		{
		}

		protected AudioDecoder()
		{
		}
	}
}
