using System;


namespace Garleza.Utilities
{
	/// <summary>
	/// Retrieves the interfaces for control the Filter Graph Manager's streaming
	/// state. These include methods that run, pause, or stop a filter graph.
	/// </summary>
	public sealed class MediaControl:IDisposable
	{
		// members
		private bool		bDisposed = false;
		/// <summary>
		/// Raw interface exposed through the conversion operator below.
		/// </summary>
		unsafe protected IMediaControl*		m_pMediaControl = null;

		/// <summary>
		/// Returns the stored pointer without adding a reference.
		/// </summary>
		unsafe static public implicit operator IMediaControl*( MediaControl mediaControl )
		{	return mediaControl.m_pMediaControl;	}
	}
}
