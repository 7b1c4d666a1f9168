/*
 * Audio decoder types: CustomAudioDecoder takes a given filter CLSID, and EAudioDecoder adds no
 * members.
 */
using System;
using System.Windows.Forms;
using Garleza.Utilities;

namespace Garleza.Helpers.Decoders
{
	public class CustomAudioDecoder : AudioDecoder
	{
		
		public CustomAudioDecoder(ref Guid filterClsid)
		:base(ref filterClsid)
		{
		}			
	}

	public class EAudioDecoder : AudioDecoder
	{

	}


}
