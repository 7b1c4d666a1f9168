namespace Garleza.Player
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using Garleza.Utilities;
	using Garleza.Helpers;

	/// <summary>
	/// 
	/// A multiplex channel definition class. Contains an information on all channelś elementary streams,
	/// and provides access methods to them.
	/// 
	/// </summary>
	[Description( "Channel" )]
	public class Channel : System.ComponentModel.Component
	{
		#region Private data

		/// <summary>
		/// Video major type
		/// </summary>
		private static readonly Guid MajorTypeVideo = new Guid( "73646976-0000-0010-8000-00aa00389b71" );

		/// <summary>
		/// Audio major type
		/// </summary>
		private static readonly Guid MajorTypeAudio = new Guid( "73647561-0000-0010-8000-00aa00389b71" );

		/// <summary>
		/// Output pin list
		/// </summary>
		private ArrayList pinList;

		/// <summary>
		/// Connections list
		/// </summary>
		private ArrayList connectionList;

		/// <summary>
		/// Player view list
		/// </summary>
		private ArrayList playerViewList;

		/// <summary>
		/// Player audio list
		/// </summary>
		private ArrayList playerAudioList;

		/// <summary>
		/// Filter graph wrapper object
		/// </summary>
		private Graph filterGraph;

		#endregion

		#region Public members

		/// <summary>
		/// Gets a connection index specified by video view number
		/// </summary>
		/// <param name="playerViewNumber">Video view number</param>
		/// <returns>Connection index</returns>
		public int GetConnectionIndexByPlayerViewNumber( int playerViewNumber )
		{
			// Maps a zero-based video view number to the index of the matching connection in
			// ConnectionList. Only video connections are counted, so with connections audio,
			// video, video, view 1 gives index 2. Returns -1 when the number is negative or
			// exceeds the video count.
			int i;
			ArrayList cList = null;
			MediaType mType = null;
			ArrayList pList;
			Connection iConn = null;

			pList = null;
			mType = null;
			i = -1;
			int iCntVideo = -1;
			cList = ConnectionList;

			while ( ++i < cList.Count )
			{
				iConn = cList[ i ] as Connection;
				pList = iConn.SourcePin.GetMediaTypeList(  );
				// The stream kind is decided by the first media type the source pin offers, so
				// that list must not be empty.
				mType = pList[ 0 ] as MediaType;

				if ( MajorTypeVideo == mType.MajorType )
				{
					if ( ++iCntVideo == playerViewNumber )
						return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Gets a connection index specified by audio view number
		/// </summary>
		/// <param name="playerAudioNumber">Audio view number</param>
		/// <returns>Connection index</returns>
		public int GetConnectionIndexByPlayerAudioNumber( int playerAudioNumber )
		{
			// Maps a zero-based audio number to a connection index in the same way, counting only
			// audio connections. Returns -1 when there is no such audio connection.
			int i;
			ArrayList cList = null;
			MediaType mType = null;
			ArrayList pList;
			Connection iConn = null;

			pList = null;
			mType = null;
			i = -1;
			int iCntAudio = -1;
			cList = ConnectionList;

			while ( ++i < cList.Count )
			{
				iConn = cList[ i ] as Connection;
				pList = iConn.SourcePin.GetMediaTypeList(  );
				mType = pList[ 0 ] as MediaType;

				if ( MajorTypeAudio == mType.MajorType )
				{
					if ( ++iCntAudio == playerAudioNumber )
						return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Destroys the channel
		/// </summary>
		public void Destroy(  )
		{
			// Removes from the graph and disposes every filter each connection added. Each filter
			// is taken out of the graph before it is disposed.
			int j;
			int i;
			Filter fIntermediate;
			Pin sinkPin;
			Filter fSink;
			ArrayList fIntermediateList;
			Connection iConn = null;

			fIntermediateList = null;
			fIntermediate = null;
			sinkPin = null;
			fSink = null;
			i = 0;
			j = 0;

			for ( i = 0; i < connectionList.Count; i++ )
			{
				iConn = connectionList[ i ] as Connection;
				fIntermediateList = iConn.IntermediateFilterList;

				// Intermediate filters go first, then the sink, working from the source side
				// toward the sink for each connection.
				for ( j = 0; j < fIntermediateList.Count; j++ )
				{
					fIntermediate = fIntermediateList[ j ] as Filter;
					filterGraph.RemoveFilter( fIntermediate );
					fIntermediate.Dispose(  );
				}

				sinkPin = iConn.SinkPin;
				// A connection without a sink pin has no sink filter to remove, so only its
				// intermediate filters are released.
				if ( null != sinkPin )
				{
					fSink = sinkPin.GetOwnerFilter(  );
					filterGraph.RemoveFilter( fSink );
					fSink.Dispose(  );
				}
			}
		}
		#endregion

		#region Public access

		/// <summary>
		/// Gets output pin list
		/// </summary>
		public ArrayList PinList
		{
			get { return pinList; }
		}

		/// <summary>
		/// Gets connections list
		/// </summary>
		public ArrayList ConnectionList
		{
			get { return connectionList; }
		}

		/// <summary>
		/// Gets player view list
		/// </summary>
		public ArrayList PlayerViewList
		{
			get { return playerViewList; }
		}

		/// <summary>
		/// Gets player audio list
		/// </summary>
		public ArrayList PlayerAudioList
		{
			get { return playerAudioList; }
		}
		#endregion
	}
}
