using System;

namespace Garleza.Utilities
{
	/// <summary>
	/// Retrieves the interface for Filter Graph Manager's event handling.
	/// </summary>
	public sealed class MediaEvent:IDisposable
	{
		#region Enums
		/// <summary>
		/// Controls whether or not event notification is enabled.
		/// </summary>
		[Flags]
		public enum tEventNotification
		{
			/// <summary>
			/// Enables event notification.
			/// </summary>
			EventNotificationEnabled	= 0,
			/// <summary>
			/// Disables event notification.
			/// </summary>
			EventNotificationDisabled	= 1
		}
		#endregion
		// Class member
		private bool		bDisposed = false;
		/// <summary>
		/// Raw event interface exposed through the conversion operator below.
		/// </summary>
		unsafe protected IMediaEventEx*		m_pMediaEvent = null;

		/// <summary>
		/// Returns the stored pointer without adding a reference; EventNotificationEnabled is zero,
		/// so test it by equality rather than as a set bit.
		/// </summary>
		unsafe static public implicit operator IMediaEventEx*( MediaEvent mediaEvent)
		{	return mediaEvent.m_pMediaEvent;	}
	}
}
