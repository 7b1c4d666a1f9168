using System;

namespace Garleza.Utilities
{
	/// <summary>
	/// The IMediaSeeking interface exposes methods for seeking media positions, 
	/// setting playback rates, and working with media durations.
	/// </summary>
	public sealed partial class MediaSeeking:IDisposable
	{
		#region Enums
		/// <summary>
		/// Controls seeking methods behavior. 
		/// Use these flags to set the seeking capabilities of a stream.
		/// For more information see 
		/// <see cref="IMediaSeeking.SetPositions"/>.
		/// </summary>
		[Flags]
		public enum	tSeekingCapabilities
		{
			/// <summary>
			/// Seek can be done only on the this stream and
			/// cannot be changed during seeking.
			/// </summary>
			Source					= 0x0100,
			/// <summary>
			/// Seek can be done in segments.
			/// </summary>
			CanDoSegments			= 0x0080,
			/// <summary>
			/// Seek can be done backwards.
			/// </summary>
			CanPlayBackwards		= 0x0040,
			/// <summary>
			/// Multiplexing methods that provides information on supported timestamps.
			/// </summary>
			CanGetDuration			= 0x0020,
			/// <summary>
			/// Get information about stop position.
			/// </summary>
			CanGetStopPos			= 0x0010,
			/// <summary>
			/// Can return information about current position.
			/// </summary>
			CanGetCurrentPos		= 0x0008,
			/// <summary>
			/// Can return data seeking backwards from a given position. 
			/// </summary>
			CanSeekBackwards		= 0x0004,
			/// <summary>
			/// Can return data seeking forwards from a given position. 
			/// </summary>
			CanSeekForwards			= 0x0002,
			/// <summary>
			/// Can return data seeking from a given position.
			/// </summary>
			CanSeekAbsolute			= 0x0001
		}

		/// <summary>
		/// Positioning flags.
		/// </summary>
		[Flags]
		public enum	tPositioningMode
		{
			/// <summary>
			/// Data seeking without a position.
			/// </summary>
			NoPositioning			= 0x0000,
			/// <summary>
			/// Data seeking from a given position.
			/// </summary>
			AbsolutePositioning		= 0x0001,
			/// <summary>
			/// Data seeking from a current position. 
			/// </summary>
			RelativePositioning		= 0x0002,
			/// <summary>
			/// Data seeking from a current position.
			/// </summary>
			IncrementalPositioning	= RelativePositioning | 0x0001,
			/// <summary>
			/// Can move to the key frame (data section) at the closest position.
			/// </summary>
			SeekToKeyFrame			= 0x0004,
			/// <summary>
			/// Returns a time stamp suitable for the timestamp of the stream.
			/// Instead of <see cref="NoFlush"/> flag.
			/// </summary>
			ReturnTime				= 0x0008,
			/// <summary>
			/// Seek from a segment position instead of overall timeline.
			/// Before terminating the segment, EC_ENDOFSEGMENT event 
			/// is fired and seeks again. In other words, this application has to 
			/// again call the IMediaSeeking::SetPositions method to set a new segment.
			/// During this seeking, the last sample before reaching the segment position
			/// is repeatedly sent downstream until the segment end.
			/// This flag assumes that the user of this interface only wants
			/// to get samples consecutively in the segment after seeking.
			/// </summary>
			Segment					= 0x0010,
			/// <summary>
			/// Changes the current position and stop position. 
			/// When used with IMediaControl.Pause, either the current position or 
			/// the stop position can be changed. When a graph is stopped, either one 
			/// changes and the other also changes because based on the DirectShow 
			/// model, flushing cannot occur when the graph is stopped. When the graph 
			/// is running, if NoFlush is specified, all components in the graph 
			/// continue processing and the current position and stop position are 
			/// changed on the fly. This is useful for looping seamlessly or 
			/// dynamically joining segments. If this flag is not specified, 
			/// flushing occurs, that is, the graph becomes inactive.
			/// </summary>
			NoFlush					= 0x0020
		}
		#endregion

		// Members
		private bool		bDisposed = false;
		/// <summary>
		/// Seeking interface; capability bits combine with OR, e.g. CanSeekAbsolute |
		/// CanSeekForwards = 0x0003.
		/// </summary>
		unsafe protected IMediaSeeking*		m_pMediaSeeking = null;

		/// <summary>
		/// Returns the stored pointer without adding a reference; the wrapper must stay alive while
		/// it is used.
		/// </summary>
		unsafe static public implicit operator IMediaSeeking*( MediaSeeking mediaSeeking)
		{	return mediaSeeking.m_pMediaSeeking;	}


		// Distructor
		~MediaSeeking()
		{	Dispose();	}

		unsafe internal MediaSeeking( IGraphBuilder* graph)
		{	DirectShowNative.Com.QueryInterface( graph, out m_pMediaSeeking);	}

		/// <summary>
		/// Gets or sets the current position, in 100 ns units.
		/// </summary>
		unsafe public long Position
		{
			get
			{
				long		position;
				m_pMediaSeeking->GetCurrentPosition( out position);
				return position;
			}
			set	{	m_pMediaSeeking->SetPositions( &value, null);	}
		}

		/// <summary>
		/// Releases the interface.
		/// </summary>
		unsafe public void Dispose()
		{
			if ( !bDisposed)
			{
				m_pMediaSeeking = null;
				bDisposed = true;
			}
		}
	}
}
