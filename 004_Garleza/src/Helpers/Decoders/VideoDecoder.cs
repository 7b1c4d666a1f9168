/*
 * Reads bit rate, frame rate, interlacing, aspect ratio and picture size from the DirectShow media
 * type negotiated on the filter's first input or output pin. Each property fetches the pin list,
 * returns zero or false when there is no pin or it is not connected, then compares the
 * connection's format type GUID with four known format block layouts. It reinterprets the format
 * block pointer as the matching native struct to read one field. Bit rate, frame rate and
 * interlacing come from the input side, while aspect ratio, width and height come from the output
 * side. No state is kept between calls, so every read queries the pin again.
 */
namespace Garleza.Helpers.Decoders
{
	using System;
	using System.Collections;
	using Garleza.Utilities;

	/// <summary>
	/// Base video decoder filter class
	/// </summary>
	public class VideoDecoder : Filter
	{
		/// <summary>
		/// VIDEOINFOHEADER format type
		/// </summary>
		private static readonly Guid FormatVideoInfo = new Guid( "05589f80-c356-11ce-bf01-00aa0055595a" );

		/// <summary>
		/// VIDEOINFOHEADER2 format type
		/// </summary>
		private static readonly Guid FormatVideoInfo2 = new Guid( "f72a76a0-eb0a-11d0-ace4-0000c0cc16ba" );

		/// <summary>
		/// MPEG1VIDEOINFO format type
		/// </summary>
		private static readonly Guid FormatMpeg1Video = new Guid( "05589f82-c356-11ce-bf01-00aa0055595a" );

		/// <summary>
		/// MPEG2VIDEOINFO format type
		/// </summary>
		private static readonly Guid FormatMpeg2Video = new Guid( "e06d80e3-db46-11cf-b4d1-00805f6cbbea" );

		/// <summary>
		/// Passes the filter class id by reference straight to the Filter base constructor, with no
		/// setup of its own.
		/// </summary>
		protected VideoDecoder(ref Guid filterClsid) : base(ref filterClsid)
		{
		}

		protected VideoDecoder()
		{
		}

		/// <summary>
		/// Reports the dwBitRate field of whichever header the input connection carries, which is
		/// in bits per second, and stays 0 when the format type matches none of the four GUIDs.
		/// </summary>
		public virtual double BitRate
		{
			get
			{
				double cbrRet = 0.0;
				MediaType oType = null;
				ArrayList pinList = null;
				Pin oPin = null;

				pinList = this.GetInputPinList(  );
				// An empty pin list and an unconnected pin both end the read with 0 before any
				// media type is requested.
				if ( pinList.Count == 0 )
					return 0;
				oPin = pinList[ 0 ] as Pin;

				if ( !oPin.IsConnected )
					return 0;

				oType = oPin.GetConnectionMediaType(  );

				// The four format GUIDs differ, so at most one flag is true and at most one branch
				// below assigns the result.
				bool bMpeg1 = ( oType.FormatType  == FormatMpeg1Video  );
				bool bMpeg2 = ( oType.FormatType == FormatMpeg2Video );
				bool bVideoInfo  = ( oType.FormatType ==  FormatVideoInfo );
				bool bVideoInfo2 = ( oType.FormatType == FormatVideoInfo2 );

				unsafe
				{
					// Relies on MediaType's conversion to a native _AMMediaType pointer, whose
					// pbFormat then points at a struct whose layout is chosen only by the format
					// GUID.
					_AMMediaType *mediaType = (_AMMediaType*)oType;

					if ( bMpeg1 )
					{
						tagMPEG1VIDEOINFO *kMpeg1VideoInfo  = (tagMPEG1VIDEOINFO *)mediaType->pbFormat;
						// dwBitRate is an integer, so rounding to two places returns the same
						// value as a double.
						cbrRet = Math.Round (
							(double)kMpeg1VideoInfo->hdr.dwBitRate, 2);
					}

					if ( bMpeg2 )
					{
						tagMPEG2VIDEOINFO *kMpeg2VideoInfo = (tagMPEG2VIDEOINFO *)mediaType->pbFormat;

						cbrRet = Math.Round (
							(double)kMpeg2VideoInfo->hdr.dwBitRate, 2);
					}

					if ( bVideoInfo )
					{
						tagVIDEOINFOHEADER *kVideoInfo = (tagVIDEOINFOHEADER *)mediaType->pbFormat;

						cbrRet = Math.Round(
							(double)kVideoInfo->dwBitRate, 2);
					}

					if ( bVideoInfo2 )
					{
						tagVIDEOINFOHEADER2 *kVideoInfo2 = (tagVIDEOINFOHEADER2 *)mediaType->pbFormat;

						cbrRet = Math.Round(
							(double)kVideoInfo2->dwBitRate, 2);
					}
				}

				return cbrRet;
			}
		}

		/// <summary>
		/// Converts AvgTimePerFrame, which is in 100-nanosecond units, to frames per second by
		/// dividing it into 10,000,000 units per second; for example 400000 gives 25.00 and 333667
		/// gives 29.97.
		/// </summary>
		public virtual double FrameRate
		{
			get
			{
				double dRet = 0.0;
				MediaType oType = null;
				ArrayList pinList = null;
				Pin oPin = null;

				pinList = this.GetInputPinList();
				if (pinList.Count == 0)
					return 0;
				oPin = pinList[0] as Pin;

				if (!oPin.IsConnected)
					return 0;

				oType = oPin.GetConnectionMediaType();

				bool bMpeg1 = (oType.FormatType == FormatMpeg1Video);
				bool bMpeg2 = (oType.FormatType == FormatMpeg2Video);
				bool bVideoInfo = (oType.FormatType == FormatVideoInfo);
				bool bVideoInfo2 = (oType.FormatType == FormatVideoInfo2);

				unsafe
				{
					_AMMediaType *mediaType = (_AMMediaType*)oType;

					if (bMpeg1)
					{
						tagMPEG1VIDEOINFO* kMpeg1VideoInfo = (tagMPEG1VIDEOINFO*)mediaType->pbFormat;

						// A zero AvgTimePerFrame divides as a double and yields positive infinity
						// rather than throwing.
						dRet = Math.Round(
							10000000.0 / (double)kMpeg1VideoInfo->hdr.AvgTimePerFrame, 2);
					}

					if (bMpeg2)
					{
						tagMPEG2VIDEOINFO* kMpeg2VideoInfo = (tagMPEG2VIDEOINFO*)mediaType->pbFormat;

						dRet = Math.Round(
							10000000.0 / (double)kMpeg2VideoInfo->hdr.AvgTimePerFrame, 2);
					}

					if (bVideoInfo)
					{
						tagVIDEOINFOHEADER* kVideoInfo = (tagVIDEOINFOHEADER*)mediaType->pbFormat;

						dRet = Math.Round(
							10000000.0 / (double)kVideoInfo->AvgTimePerFrame, 2);
					}

					if (bVideoInfo2)
					{
						tagVIDEOINFOHEADER2* kVideoInfo2 = (tagVIDEOINFOHEADER2*)mediaType->pbFormat;

						dRet = Math.Round(
							10000000.0 / (double)kVideoInfo2->AvgTimePerFrame, 2);
					}
				}

				return dRet;
			}
		}

		/// <summary>
		/// Only the MPEG2 and VIDEOINFOHEADER2 layouts carry dwInterlaceFlags, so MPEG1 and plain
		/// VIDEOINFOHEADER connections always report false.
		/// </summary>
		public virtual bool IsInterlaced
		{
			get
			{
				int iRet = 0;
				MediaType oType = null;
				ArrayList pinList = null;
				Pin oPin = null;

				pinList = this.GetInputPinList();
				if (pinList.Count == 0)
					return false;
				oPin = pinList[0] as Pin;

				if (!oPin.IsConnected)
					return false;

				oType = oPin.GetConnectionMediaType();

				bool bMpeg2 = (oType.FormatType == FormatMpeg2Video);
				bool bVideoInfo2 = (oType.FormatType == FormatVideoInfo2);

				unsafe
				{
					_AMMediaType *mediaType = (_AMMediaType*)oType;

					if (bMpeg2)
					{
						tagMPEG2VIDEOINFO *kMpeg2VideoInfo = (tagMPEG2VIDEOINFO *)mediaType->pbFormat;

						// The low bit of dwInterlaceFlags marks the stream as interlaced, and
						// masking leaves 0 or 1 so the final comparison with zero gives the flag.
						iRet = (int)(kMpeg2VideoInfo->hdr.dwInterlaceFlags & 1);
					}

					if (bVideoInfo2)
					{
						tagVIDEOINFOHEADER2 *kVideoInfo2 = (tagVIDEOINFOHEADER2 *)mediaType->pbFormat;

						iRet = (int)(kVideoInfo2->dwInterlaceFlags & 1);
					}
				}

				return iRet != 0;
			}
		}

		/// <summary>
		/// Reads the output connection, so the ratio describes the decoded picture rather than the
		/// compressed input.
		/// </summary>
		public virtual double AspectRatio
		{
			get
			{
				double dRet = 0.0;
				MediaType oType = null;
				ArrayList pinList = null;
				Pin oPin = null;

				pinList = this.GetOutputPinList(  );
				if ( pinList.Count == 0 )
					return 0;
				oPin = pinList[ 0 ] as Pin;

				if ( !oPin.IsConnected )
					return 0;

				oType = oPin.GetConnectionMediaType(  );

				bool bMpeg1 = ( oType.FormatType  == FormatMpeg1Video  );
				bool bMpeg2 = ( oType.FormatType == FormatMpeg2Video );
				bool bVideoInfo  = ( oType.FormatType ==  FormatVideoInfo );
				bool bVideoInfo2 = ( oType.FormatType == FormatVideoInfo2 );

				unsafe
				{
					_AMMediaType *mediaType = (_AMMediaType*)oType;

					if ( bMpeg1 )
					{
						tagMPEG1VIDEOINFO* kMpeg1VideoInfo = (tagMPEG1VIDEOINFO *)mediaType->pbFormat;

						// The plain and MPEG1 headers have no picture aspect fields, so the ratio
						// of the bitmap header's width to its height is used.
						dRet = Math.Round (
							(double)(kMpeg1VideoInfo->hdr.bmiHeader.biWidth) / (double)(
							Math.Abs(kMpeg1VideoInfo->hdr.bmiHeader.biHeight)), 2);
					}

					if ( bMpeg2 )
					{
						tagMPEG2VIDEOINFO* kMpeg2VideoInfo = (tagMPEG2VIDEOINFO *)mediaType->pbFormat;

						// MPEG2 and VIDEOINFOHEADER2 give the picture aspect directly, so 16 and 9
						// give 1.78 and 4 and 3 give 1.33.
						dRet = Math.Round (
							(double)(kMpeg2VideoInfo->hdr.dwPictAspectRatioX) / (double)(
							kMpeg2VideoInfo->hdr.dwPictAspectRatioY), 2);
					}

					if ( bVideoInfo )
					{
						tagVIDEOINFOHEADER* kVideoInfo = (tagVIDEOINFOHEADER *)mediaType->pbFormat;

						// Height is taken as an absolute value because a negative biHeight marks a
						// top-down bitmap; for example, a width of 720 and a height of -576 give
						// 1.25.
						dRet = Math.Round(
							(double)(kVideoInfo->bmiHeader.biWidth) / (double)(
							Math.Abs(kVideoInfo->bmiHeader.biHeight)), 2);
					}

					if ( bVideoInfo2 )
					{
						tagVIDEOINFOHEADER2* kVideoInfo2 = (tagVIDEOINFOHEADER2 *)mediaType->pbFormat;

						dRet = Math.Round (
							(double)(kVideoInfo2->dwPictAspectRatioX) / ( double )(
							kVideoInfo2->dwPictAspectRatioY), 2);
					}
				}

				return dRet;
			}
		}

		/// <summary>
		/// Reads the bitmap header's biWidth from the output connection for every one of the four
		/// layouts, since all of them embed a bitmap header.
		/// </summary>
		public virtual int VideoWidth
		{
			get
			{
				int ciRet = 0;
				MediaType oType = null;
				ArrayList pinList = null;
				Pin oPin = null;

				pinList = this.GetOutputPinList(  );
				if ( pinList.Count == 0 )
					return 0;
				oPin = pinList[ 0 ] as Pin;

				if ( !oPin.IsConnected )
					return 0;

				oType = oPin.GetConnectionMediaType(  );

				bool bMpeg1 = ( oType.FormatType  == FormatMpeg1Video  );
				bool bMpeg2 = ( oType.FormatType == FormatMpeg2Video );
				bool bVideoInfo  = ( oType.FormatType ==  FormatVideoInfo );
				bool bVideoInfo2 = ( oType.FormatType == FormatVideoInfo2 );

				unsafe
				{
					_AMMediaType *mediaType = (_AMMediaType*)oType;

					if ( bMpeg1 )
					{
						tagMPEG1VIDEOINFO* kMpeg1VideoInfo = (tagMPEG1VIDEOINFO *)mediaType->pbFormat;
						// The absolute value means a negative width in the header is still
						// reported as a positive pixel count.
						ciRet = Math.Abs(
							kMpeg1VideoInfo->hdr.bmiHeader.biWidth);
					}

					if ( bMpeg2 )
					{
						tagMPEG2VIDEOINFO* kMpeg2VideoInfo = (tagMPEG2VIDEOINFO *)mediaType->pbFormat;

						ciRet = Math.Abs(
							kMpeg2VideoInfo->hdr.bmiHeader.biWidth);
					}

					if ( bVideoInfo )
					{
						tagVIDEOINFOHEADER* kVideoInfo = (tagVIDEOINFOHEADER *)mediaType->pbFormat;

						ciRet = Math.Abs(
							kVideoInfo->bmiHeader.biWidth);
					}

					if ( bVideoInfo2 )
					{
						tagVIDEOINFOHEADER2* kVideoInfo2 = (tagVIDEOINFOHEADER2 *)mediaType->pbFormat;

						ciRet = Math.Abs(
							kVideoInfo2->bmiHeader.biWidth);
					}
				}

				return ciRet;
			}
		}

		/// <summary>
		/// Mirrors VideoWidth on biHeight, so a top-down frame stored with a height of -480 is
		/// reported as 480 rows.
		/// </summary>
		public virtual int VideoHeight
		{
			get
			{
				int ciRet = 0;
				MediaType oType = null;
				ArrayList pinList = null;
				Pin oPin = null;

				pinList = this.GetOutputPinList(  );
				if ( pinList.Count == 0 )
					return 0;
				oPin = pinList[ 0 ] as Pin;

				if ( !oPin.IsConnected )
					return 0;

				oType = oPin.GetConnectionMediaType(  );

				bool bMpeg1 = ( oType.FormatType  == FormatMpeg1Video  );
				bool bMpeg2 = ( oType.FormatType == FormatMpeg2Video );
				bool bVideoInfo  = ( oType.FormatType ==  FormatVideoInfo );
				bool bVideoInfo2 = ( oType.FormatType == FormatVideoInfo2 );

				unsafe
				{
					_AMMediaType *mediaType = (_AMMediaType*)oType;

					if ( bMpeg1 )
					{
						tagMPEG1VIDEOINFO* kMpeg1VideoInfo = (tagMPEG1VIDEOINFO *)mediaType->pbFormat;
						ciRet = Math.Abs(
							kMpeg1VideoInfo->hdr.bmiHeader.biHeight);
					}

					if ( bMpeg2 )
					{
						tagMPEG2VIDEOINFO* kMpeg2VideoInfo = (tagMPEG2VIDEOINFO *)mediaType->pbFormat;

						ciRet = Math.Abs(
							kMpeg2VideoInfo->hdr.bmiHeader.biHeight);
					}

					if ( bVideoInfo )
					{
						tagVIDEOINFOHEADER* kVideoInfo = (tagVIDEOINFOHEADER *)mediaType->pbFormat;

						ciRet = Math.Abs(
							kVideoInfo->bmiHeader.biHeight);
					}

					if ( bVideoInfo2 )
					{
						tagVIDEOINFOHEADER2* kVideoInfo2 = (tagVIDEOINFOHEADER2 *)mediaType->pbFormat;

						ciRet = Math.Abs(
							kVideoInfo2->bmiHeader.biHeight);
					}
				}

				// Stays 0 when the output pin is absent, not connected or carries a format type
				// outside the four known ones.
				return ciRet;
			}
		}
	}
}
