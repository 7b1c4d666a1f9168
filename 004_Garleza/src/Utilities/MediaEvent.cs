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

		unsafe internal MediaEvent( IGraphBuilder* graph)
		{	DirectShowNative.Com.QueryInterface( graph, out m_pMediaEvent);	}

		/// <summary>
		/// Gets the graph's event handle, signalled while events wait; it stays owned by the graph.
		/// </summary>
		unsafe public IntPtr GetEventHandle()
		{
			IntPtr		handle;
			m_pMediaEvent->GetEventHandle( out handle);
			return handle;
		}

		/// <summary>
		/// Takes the next event, waiting up to timeout milliseconds; the code stays 0 when there is
		/// none. Its parameters are released with FreeEventParams.
		/// </summary>
		unsafe public void GetEvent( ref int eventCode, ref IntPtr param1, ref IntPtr param2, int timeout)
		{	m_pMediaEvent->GetEvent( out eventCode, out param1, out param2, timeout);	}

		unsafe public void FreeEventParams( int eventCode, void* param1, void* param2)
		{	m_pMediaEvent->FreeEventParams( eventCode, (IntPtr)param1, (IntPtr)param2);	}

		/// <summary>
		/// Passes the event to the application instead of handling it in the graph.
		/// </summary>
		unsafe public void CancelDefaultHandling( int eventCode)
		{	m_pMediaEvent->CancelDefaultHandling( eventCode);	}

		unsafe public void RestoreDefaultHandling( int eventCode)
		{	m_pMediaEvent->RestoreDefaultHandling( eventCode);	}

		/// <summary>
		/// Releases the interface.
		/// </summary>
		unsafe public void Dispose()
		{
			if ( !bDisposed)
			{
				m_pMediaEvent = null;
				bDisposed = true;
			}
		}
	}
}
