using System;
using System.Collections;

namespace Garleza.Utilities
{
	/// <summary>
	/// Pin.
	/// </summary>
	public partial class Pin:IConnectable, IDisposable
	{
		// Pin members
		/// <summary>
		/// Direction of pin.
		/// </summary>
		public enum tPinDirection
		{
			/// <summary>
			/// Pin permits input.
			/// </summary>
			InputPin	= 0,
			/// <summary>
			/// Pin permits output.
			/// </summary>
			OutputPin	= 1,
			/// <summary>
			/// Can not define pin's direction.
			/// </summary>
			Undefined	= -1	// Can not define pin's direction
		}

		private  bool		bDisposed = false;

		/// <summary>
		/// Native pin interface; null until a pin is attached.
		/// </summary>
		unsafe protected IPin*	m_pPin = null;

		// Conversion circle
		/// <summary>
		/// Retrieves IPin object.
		/// </summary>
		/// <param name="pin">Pin object.</param>
		/// <returns>Wrapping IPin object.</returns>
		unsafe static public implicit operator IPin*( Pin pin)	
		{	return pin.m_pPin;	}

		/// <summary>
		/// Retrieves the IPin object itself, so that two wrappers of one pin compare equal.
		/// </summary>
		unsafe static public implicit operator IPin( Pin pin)
		{	return *pin.m_pPin;	}

		// Distructor
		~Pin()
		{	Dispose();	}

		/// <summary>
		/// Another wrapper of the same pin.
		/// </summary>
		unsafe public Pin( Pin pin)
		{	m_pPin = pin.m_pPin;	}

		unsafe internal Pin( IPin* pin)
		{	m_pPin = pin;	}

		unsafe internal tPinDirection Direction
		{
			get
			{
				int			direction;
				if ( m_pPin->QueryDirection( out direction) < 0)
					return tPinDirection.Undefined;
				return (tPinDirection)direction;
			}
		}

		/// <summary>
		/// Gets whether the pin is connected.
		/// </summary>
		unsafe public bool IsConnected
		{
			get
			{
				IPin*		pConnected;
				return m_pPin->ConnectedTo( out pConnected) >= 0;
			}
		}

		/// <summary>
		/// Gets the program the pin's stream belongs to.
		/// </summary>
		unsafe public long ProgramId
		{
			get	{	return m_pPin->QueryProgramId();	}
		}

		/// <summary>
		/// Gets the pin this pin is connected to, or null.
		/// </summary>
		unsafe public Pin GetConnectedPin()
		{
			IPin*		pConnected;
			if ( m_pPin->ConnectedTo( out pConnected) < 0)
				return null;
			return new Pin( pConnected);
		}

		/// <summary>
		/// Gets the filter that owns the pin.
		/// </summary>
		unsafe public Filter GetOwnerFilter()
		{
			return new Filter( m_pPin->QueryOwner());
		}

		/// <summary>
		/// Gets the media type of the pin's connection, or null when it is not connected.
		/// </summary>
		unsafe public MediaType GetConnectionMediaType()
		{
			_AMMediaType	mt;
			if ( m_pPin->ConnectionMediaType( &mt) < 0)
				return null;
			MediaType		mediaType = new MediaType( &mt);
			Module.CoTaskMemFree( mt.pbFormat);
			return mediaType;
		}

		/// <summary>
		/// Gets the media types the pin prefers.
		/// </summary>
		unsafe public ArrayList GetMediaTypeList()
		{
			ArrayList		mediaTypeList = new ArrayList();
			foreach ( _AMMediaType mt in m_pPin->EnumMediaTypes())
			{
				_AMMediaType	copy = mt;
				mediaTypeList.Add( new MediaType( &copy));
			}
			return mediaTypeList;
		}

		/// <summary>
		/// Gets this pin when it is an input pin.
		/// </summary>
		public override ArrayList GetInputPinList()
		{	return GetPinList( tPinDirection.InputPin);	}

		/// <summary>
		/// Gets this pin when it is an output pin.
		/// </summary>
		public override ArrayList GetOutputPinList()
		{	return GetPinList( tPinDirection.OutputPin);	}

		ArrayList GetPinList( tPinDirection direction)
		{
			ArrayList		pinList = new ArrayList();
			if ( Direction == direction)
				pinList.Add( this);
			return pinList;
		}

		/// <summary>
		/// Releases the pin.
		/// </summary>
		unsafe public virtual void Dispose()
		{
			if ( !bDisposed)
			{
				m_pPin = null;
				bDisposed = true;
			}
		}
	}
}
