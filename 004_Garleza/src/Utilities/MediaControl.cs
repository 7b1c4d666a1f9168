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

		unsafe internal MediaControl( IGraphBuilder* graph )
		{	DirectShowNative.Com.QueryInterface( graph, out m_pMediaControl );	}

		/// <summary>
		/// Runs all the filters in the graph.
		/// </summary>
		unsafe public void Run()
		{	m_pMediaControl->Run();	}

		/// <summary>
		/// Pauses all the filters in the graph.
		/// </summary>
		unsafe public void Pause()
		{	m_pMediaControl->Pause();	}

		/// <summary>
		/// Stops all the filters in the graph.
		/// </summary>
		unsafe public void Stop()
		{	m_pMediaControl->Stop();	}

		/// <summary>
		/// Pauses the graph so that filters can cue data, then stops it.
		/// </summary>
		unsafe public void StopWhenReady()
		{	m_pMediaControl->StopWhenReady();	}

		/// <summary>
		/// Gets the graph's state, waiting up to timeout milliseconds for a change to end.
		/// </summary>
		unsafe public tGraphState GetState( int timeout )
		{
			int			state;
			int			hr = m_pMediaControl->GetState( timeout, out state );
			if ( hr < 0 )
				return tGraphState.graphError;
			if ( hr == 0x00040237 )		// VFW_S_STATE_INTERMEDIATE
				return tGraphState.graphIntermediate;
			if ( hr == 0x00040268 )		// VFW_S_CANT_CUE
				return tGraphState.graphPausedButCannotCueData;
			return (tGraphState)state;
		}

		/// <summary>
		/// Releases the interface.
		/// </summary>
		unsafe public void Dispose()
		{
			if ( !bDisposed )
			{
				m_pMediaControl = null;
				bDisposed = true;
			}
		}
	}
}
