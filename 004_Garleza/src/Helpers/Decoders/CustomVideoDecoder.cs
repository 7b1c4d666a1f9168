/*
 * Video decoder types: CustomVideoDecoder passes a caller-supplied filter CLSID to its base, and
 * EM2VideoDecoder adds no members.
 */
using System;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Garleza.Helpers.Decoders
{
	public class CustomVideoDecoder : VideoDecoder
	{
		public CustomVideoDecoder(ref Guid filterClsid)
		:base(ref filterClsid)
		{
		}
	}

	public class EM2VideoDecoder : VideoDecoder
	{
	}
}
