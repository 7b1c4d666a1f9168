/*
 * Wraps a native media-type structure that this object allocates on the COM task heap, along with
 * a separately allocated format block that it copies rather than shares. Each constructor
 * allocates a zeroed structure and then deep-copies the source into it. The properties read and
 * write fields of that one structure, and Dispose releases the format block before the structure
 * itself.
 */
using System;
using System.Runtime.InteropServices;

namespace Garleza.Utilities
{
	// Summary description for MediaType.
	public partial class MediaType : IDisposable
	{
		private  bool		bDisposed = false;
		/// <summary>
		/// Owned by this object from construction until Dispose; it is null only after
		/// InternalDeleteMediaType.
		/// </summary>
		unsafe _AMMediaType*	m_pMediaType = null;
		// MediaType member

		//	Initialize internal media type structure.
		unsafe private	void	InternalInitMediaType()
		{
			if ( m_pMediaType != null)
				InternalDeleteMediaType();
			m_pMediaType = (_AMMediaType*) Module.CoTaskMemAlloc(
				(uint)sizeof(_AMMediaType));

			// Zeroing leaves pbFormat null, which InternalFreeMediaType relies on when
			// InternalCopyMediaType calls it on the fresh structure.
			Module.memset( m_pMediaType, 0, (uint)sizeof(_AMMediaType));
			m_pMediaType->bFixedSizeSamples = 1;
			m_pMediaType->lSampleSize = 1;
		}


		//	Release resources and cleanup internal media type structure.
		unsafe private	void	InternalDeleteMediaType()
		{
			if ( m_pMediaType == null)
				return;
			// The format block goes first, since its pointer cannot be read once the structure is
			// freed.
			InternalFreeMediaType();

			Module.CoTaskMemFree ( m_pMediaType);
			m_pMediaType = null;
		}

		//	Copies the structure and its format block; returns an HRESULT.
		unsafe private	int		InternalCopyMediaType ( _AMMediaType* mt)
		{
			// Releasing this object's own block first keeps it from leaking when the struct
			// assignment below overwrites pbFormat.
			InternalFreeMediaType();
			*m_pMediaType = *mt;
			// The assignment copied the source's pbFormat pointer. Clearing it means this object
			// never frees or shares the caller's block, even when the allocation below fails.
			m_pMediaType->cbFormat = 0;
			m_pMediaType->pbFormat = null;
			// For example, cbFormat 88 with a non-null pbFormat allocates and copies 88 bytes; a
			// zero size or a null pointer leaves the copy with no format block.
			if ( mt->cbFormat > 0 && mt->pbFormat != null)
			{
				m_pMediaType->pbFormat = (byte*) Module.CoTaskMemAlloc( (uint)mt->cbFormat);
				if ( m_pMediaType->pbFormat == null)
					return unchecked( (int)0x8007000E);	// E_OUTOFMEMORY
				Module.memcpy( m_pMediaType->pbFormat, mt->pbFormat, (uint)mt->cbFormat);
				// The size is set only after the bytes are copied, so on failure the structure
				// still reads as having no format.
				m_pMediaType->cbFormat = mt->cbFormat;
			}
			return 0;
		}

		//	Releases the format block the structure points to.
		unsafe private	void	InternalFreeMediaType()
		{
			// Dereferences m_pMediaType, so it must only run while the structure is allocated.
			if ( m_pMediaType->pbFormat != null)
				Module.CoTaskMemFree( m_pMediaType->pbFormat);
			m_pMediaType->cbFormat = 0;
			m_pMediaType->pbFormat = null;
		}

		/// <summary>
		/// Retrieves the native structure, which stays owned by this object.
		/// </summary>
		unsafe public static explicit operator _AMMediaType*( MediaType mediaType)
		{	return mediaType.m_pMediaType;	}

		//	MediaType constructor.
		unsafe public MediaType ( MediaType mediaType)
		{
			bDisposed = false;

			InternalInitMediaType();
			// The caller keeps ownership of the source and its format block, so the caller may
			// free the source's pbFormat right after construction.
			int				hr = InternalCopyMediaType ( mediaType.m_pMediaType);
			if ( hr < 0)
				throw new ApplicationException( String.Format(
					"ERROR: MediaType can not be constructed.\n Error code is 0x{0:X}",
					hr));
		}

		//	MediaType constructor.
		unsafe public MediaType ( _AMMediaType* mt)
		{
			bDisposed = false;

			InternalInitMediaType();
			int				hr = InternalCopyMediaType ( mt);
			if ( hr < 0)
				throw new ApplicationException( String.Format(
					"ERROR: MediaType can not be constructed.\n Error code is 0x{0:X}",
					hr));
		}


		#region Overrides of Object Methods
		/// <summary>
		/// Releases resources.
		/// </summary>
		public virtual unsafe void	Dispose()
		{
			if ( !bDisposed)
			{
				if ( m_pMediaType != null)
					InternalDeleteMediaType();
				bDisposed = true;
			}
		}
		#endregion


		#region MediaType Properties
		/// <summary>
		/// Gets or sets majortype.
		/// </summary>
		unsafe public Guid		MajorType
		{
			get
			{
				// Guid's constructor takes signed fields, so Data1, Data2 and Data3 are cast bit
				// for bit to int and short.
				return new Guid ( (int)m_pMediaType->majortype.Data1,	
					(short)m_pMediaType->majortype.Data2,
					(short)m_pMediaType->majortype.Data3,
					m_pMediaType->majortype.Data4_0,
					m_pMediaType->majortype.Data4_1,
					m_pMediaType->majortype.Data4_2,
					m_pMediaType->majortype.Data4_3,
					m_pMediaType->majortype.Data4_4,
					m_pMediaType->majortype.Data4_5,
					m_pMediaType->majortype.Data4_6,
					m_pMediaType->majortype.Data4_7
					);
			}
			set
			{
				// The Guid goes through its braced text form into task-heap memory, where
				// CLSIDFromString parses it into the field; the string is freed right after.
				void*		pGuid = Marshal.StringToCoTaskMemUni(value.ToString("B")).ToPointer();
				Module.CLSIDFromString ( (ushort*)pGuid,
					&(m_pMediaType->majortype));
				Marshal.FreeCoTaskMem(new IntPtr(pGuid));
			}
		}

		/// <summary>
		/// Gets or sets subtype.
		/// </summary>
		unsafe public Guid		SubType
		{
			get
			{
				return new Guid ( (int)m_pMediaType->subtype.Data1,	
					(short)m_pMediaType->subtype.Data2,
					(short)m_pMediaType->subtype.Data3,
					m_pMediaType->subtype.Data4_0,
					m_pMediaType->subtype.Data4_1,
					m_pMediaType->subtype.Data4_2,
					m_pMediaType->subtype.Data4_3,
					m_pMediaType->subtype.Data4_4,
					m_pMediaType->subtype.Data4_5,
					m_pMediaType->subtype.Data4_6,
					m_pMediaType->subtype.Data4_7
					);
			}
			set
			{
				void*		pGuid = Marshal.StringToCoTaskMemUni(value.ToString("B")).ToPointer();
				Module.CLSIDFromString ( (ushort*)pGuid,
					&(m_pMediaType->subtype));					  
				Marshal.FreeCoTaskMem(new IntPtr(pGuid));
			}
		}

		/// <summary>
		/// Gets or sets formattype.
		/// </summary>
		unsafe public Guid		FormatType
		{
			get
			{
				return new Guid ( (int)m_pMediaType->formattype.Data1,	
					(short)m_pMediaType->formattype.Data2,
					(short)m_pMediaType->formattype.Data3,
					m_pMediaType->formattype.Data4_0,
					m_pMediaType->formattype.Data4_1,
					m_pMediaType->formattype.Data4_2,
					m_pMediaType->formattype.Data4_3,
					m_pMediaType->formattype.Data4_4,
					m_pMediaType->formattype.Data4_5,
					m_pMediaType->formattype.Data4_6,
					m_pMediaType->formattype.Data4_7
					);
			}
			set
			{
				void*		pGuid = Marshal.StringToCoTaskMemUni(value.ToString("B")).ToPointer();
				Module.CLSIDFromString ( (ushort*)pGuid,
					&(m_pMediaType->formattype));					  
				Marshal.FreeCoTaskMem(new IntPtr(pGuid));
			}
		}

		/// <summary>
		/// Gets or sets size of structure pointed by pbFormat.
		/// </summary>
		unsafe public	int		FormatSize
		{
			get		{	return m_pMediaType->cbFormat;	}
			// Changes only the recorded size, not the block. Copying this object through
			// MediaType(MediaType) reads that many bytes from pbFormat, so the size must not
			// exceed the block.
			set		{	m_pMediaType->cbFormat = value;	}
		}

		/// <summary>
		/// Gets or sets sample's size in bytes.
		/// </summary>
		unsafe public	int		SampleSize
		{
			get		{	return m_pMediaType->lSampleSize;	}
			set		{	m_pMediaType->lSampleSize = value;	}
		}

		/// <summary>
		/// Gets or sets samples are temporal compressed.
		/// </summary>
		unsafe public	bool	IsTemporalCompressed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get		{	return m_pMediaType->bTemporalCompression == 0 ? false:true ;	}
			[param: MarshalAs(UnmanagedType.U1)]
			set		{	m_pMediaType->bTemporalCompression = value == false ? 0:1 ;	}
		}

		/// <summary>
		/// Gets or sets samples are fixed size.
		/// </summary>
		unsafe public	bool	IsFixedSize
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get		{	return m_pMediaType->bFixedSizeSamples == 0 ? false:true ;	}
			[param: MarshalAs(UnmanagedType.U1)]
			set		{	m_pMediaType->bFixedSizeSamples = value == false ? 0:1 ;	}

		}

		#endregion
	}
}
