/*
 * Builds and switches a DirectShow DVB-T graph that tunes a program and can show it on a WinForms
 * control, record it to a file, or both. InitGraph must run first: it sets up the base graph, then
 * creates infinite-tee filters fed by the demux video and audio pins, the decoders and renderers
 * for preview, and the muxer and sink for capture. Each start or stop of preview or capture stops
 * the graph, connects or disconnects its branch off the shared tees, and then runs again where
 * needed, so both branches can be active together. Tuning writes frequency, bandwidth and the
 * ONID/TSID/SID triple into the base tune request. Static helpers save and load program lists as
 * DVB/Country/Region/Program XML.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using JalleTec.Media.Core.Base;
using JalleTec.Media.Core.Base.Filter;
using JalleTec.Media.Core.Base.Utils;
using DirectShowLib;
using DirectShowLib.BDA;
using DirectShowLib.SBE;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using DirectShowLib.Utils;



namespace JalleTec.Media.Core.Capture.BDACapture
{
	public class DVBTCapturer : BDABase
	{
		/// <summary>
		/// HRESULT of the last DirectShow call; it is shared by most methods and checked right
		/// after each call.
		/// </summary>
		int hr;

		private DVBTProgram mProgram;
		private IVideoWindow mVideoWindow;

		IBaseFilter mMuxerFilter;
		IBaseFilter mVideoInfTeeFilter;
		IBaseFilter mAudioInfTeeFilter;
		IBaseFilter mSinkFilter;
		IBaseFilter mVideoDecoder;
		IBaseFilter mAudioDecoder;
		IBaseFilter mAudioRenderer;
		IBaseFilter mVideoRenderer;

		bool mPreviewing;
		bool mCapturing;

		/// <summary>
		/// Control that hosts the video, either through a windowless VMR or as the owner of the
		/// default renderer's window.
		/// </summary>
		private Control mViewControl;

		private String mFileName;

		/// <summary>
		/// mVMR7Available selects the VMR7 or VMR9 windowless interface in the event handlers. When
		/// mVMRAvailable is false, the default renderer with its own window is used.
		/// </summary>
		private bool mVMR7Available;
		private bool mVMRAvailable;
		/// <summary>
		/// Native video size from GetSize. It stays empty if the query fails, and ResizeVideoWindow
		/// then fills the whole client area.
		/// </summary>
		private Size mSize;


		public DVBTProgram Program
		{
			get
			{
				return mProgram;
			}
			set
			{
				// Program is only stored at the end of Tune, so a failing CheckHR leaves the
				// previous program in place.
				Tune(value);
			}
		}

		public bool Previewing
		{
			get
			{
				return mPreviewing;
			}
		}

		public bool Capturing
		{
			get
			{
				return mCapturing;
			}
		}

		public String FileName
		{
			get
			{
				return mFileName;
			}
			set
			{
				this.mFileName = value;
				// If the sink already exists, the new name is pushed to it at once; otherwise
				// CreateCaptureFrontend passes the name when it creates the sink.
				if (this.mSinkFilter != null)
				{
					List<FilterParam> tParams = new List<FilterParam>();
					tParams.Add(new FilterParam(new Guid("4ca841f6-9677-4d23-b0bc-d033bb96d8a4"), this.mFileName, "", ""));

					FilterManager.GetInstance().ConfigureMCFilter(mSinkFilter, tParams);
				}
			}
		}

		private void Tune(DVBTProgram aProgram)
		{
			int hr = 0;

			ILocator tLocator;
			// The locator is read from the tune request, changed, and written back. Nothing is
			// tuned until the network provider receives the request.
			hr = TuneRequest.get_Locator(out tLocator);
			DsUtils.CheckHR(hr);

			hr = tLocator.put_CarrierFrequency(aProgram.Frequency);
			DsUtils.CheckHR(hr);
			// The cast relies on the DVB-T network type passed to the base constructor.
			hr = ((IDVBTLocator)tLocator).put_Bandwidth(aProgram.BandWidth);
			DsUtils.CheckHR(hr);

			hr = TuneRequest.put_Locator(tLocator);
			DsUtils.CheckHR(hr);
			DsUtils.ReleaseComObject(tLocator);

			hr = ((IDVBTuneRequest)TuneRequest).put_ONID(aProgram.ONID);
			DsUtils.CheckHR(hr);

			hr = ((IDVBTuneRequest)TuneRequest).put_TSID(aProgram.TSID);
			DsUtils.CheckHR(hr);

			hr = ((IDVBTuneRequest)TuneRequest).put_SID(aProgram.SID);
			DsUtils.CheckHR(hr);

			hr = NetworkProviderTuner.put_TuneRequest(TuneRequest);
			DsUtils.CheckHR(hr);

			mProgram = aProgram;
		}

		public DVBTCapturer(Control aViewControl)
			: base(BDANetworkType.DVBT)
		{
			this.mViewControl = aViewControl;

			// Previewing starts true, so until PreviewStop or Stop runs, CaptureStop restarts the
			// graph and the window handlers act.
			this.mPreviewing = true;
			this.mCapturing = false;
		}

		public override void InitGraph()
		{
			// The base graph must exist first, because the tees are rendered from its demux. Both
			// branches are then built from those tees.
			base.InitGraph();

			this.CreateBaseFrontend();
			this.CreatePreviewFrontend();
			this.CreateCaptureFrontend();
		}

		public void PreviewStart()
		{
			// The graph is stopped before pins are connected and run again afterwards; the capture
			// methods follow the same pattern.
			base.Stop();
			this.ConnectPreviewFrontend();
			base.Run();

			this.mPreviewing = true;
		}

		public void PreviewStop()
		{
			base.Stop();
			this.DisconnectPreviewFrontend();

			this.mPreviewing = false;
		}

		public void CaptureStart()
		{
			base.Stop();
			this.ConnectCaptureFrontend();
			base.Run();

			this.mCapturing = true;
		}

		public void CaptureStop()
		{
			base.Stop();
			this.DisconnectCaptureFrontend();

			this.mCapturing = false;

			// After a capture ends, the graph runs again only if preview is flagged on.
			if (this.mPreviewing)
			{
				base.Run();
			}
		}

		public override void Stop()
		{
			// Both branches are torn down, but the filter objects are kept, so the start methods
			// can reconnect them without InitGraph.
			base.Stop();
			this.DisconnectCaptureFrontend();
			this.mCapturing = false;

			this.DisconnectPreviewFrontend();
			this.mPreviewing = false;
		}

		private void CreateBaseFrontend()
		{
			// The null checks make a repeated InitGraph reuse existing filters. Both tees are
			// created from the same class id.
			if (this.mVideoInfTeeFilter == null)
			{
				this.mVideoInfTeeFilter = AddMCFilter(new Guid("08c0de0e-d048-4d36-840e-2b2135f79a21"), "Garleza InfTee Filter - Video");
			}
			if (this.mAudioInfTeeFilter == null)
			{
				this.mAudioInfTeeFilter = AddMCFilter(new Guid("08c0de0e-d048-4d36-840e-2b2135f79a21"), "Garleza InfTee Filter - Audio");
			}

			// The DVBPid values are used as output pin indexes on the demux.
			IPin pin = DsFindPin.ByDirection(this.Mpeg2Demux, PinDirection.Output, (int)DVBPid.Video);
			this.hr = CapBuilder.RenderStream(null, null, pin, null, this.mVideoInfTeeFilter);
			DsUtils.CheckHR(this.hr);
			DsUtils.ReleaseComObject(pin);
			pin = DsFindPin.ByDirection(this.Mpeg2Demux, PinDirection.Output, (int)DVBPid.Audio);
			this.hr = CapBuilder.RenderStream(null, null, pin, null, this.mAudioInfTeeFilter);
			DsUtils.CheckHR(this.hr);
			DsUtils.ReleaseComObject(pin);
		}

		private void ConnectPreviewFrontend()
		{
			// The branch is rendered only when the decoder has no connections, so a second
			// PreviewStart does not connect it twice.
			if (!this.FilterIsConnected(this.mVideoDecoder))
			{
				this.hr = CapBuilder.RenderStream(null, null, this.mVideoInfTeeFilter, this.mVideoDecoder, this.mVideoRenderer);
				DsUtils.CheckHR(this.hr);

				// Without a VMR, the default renderer's window is taken through the graph's
				// IVideoWindow and configured only once.
				if (!mVMRAvailable && this.mVideoWindow == null)
				{
					this.ConfigureVideoWindow();
				}
			}

			if (!this.FilterIsConnected(this.mAudioDecoder))
			{
				this.hr = CapBuilder.RenderStream(null, null, this.mAudioInfTeeFilter, this.mAudioDecoder, this.mAudioRenderer);
				DsUtils.CheckHR(this.hr);
			}
		}

		private void CreatePreviewFrontend()
		{
			if (this.mVideoDecoder == null)
			{
				this.mVideoDecoder = AddMCFilter(new Guid("bc4eb321-771f-4e9f-af67-37c631eca106"), "Garleza MPEG2 Video Decoder");
			}
			if (this.mAudioDecoder == null)
			{
				this.mAudioDecoder = AddMCFilter(new Guid("2f75e451-a88c-4939-bfe5-d92d48c102f2"), "Garleza Layer II Audio Decoder");
			}

			this.AddRenderers();
		}

		private void CreateCaptureFrontend()
		{
			if (this.mMuxerFilter == null)
			{
				FilterItem aMuxerItem = new FilterItem("Garleza Multiplexer", new Guid("cfd28198-115c-4606-bd64-27a7e0051d2a"));
				aMuxerItem.Params.Add(new FilterParam(new Guid("6e7564e3-05fa-417a-aa8e-50e474537ec3"), "1", "ElMux_OutputStreamType", ""));
				aMuxerItem.Params.Add(new FilterParam(new Guid("6165514a-bf3d-40b3-bb2c-d97ba344850a"), "0", "ElMux_Compatibility_PS", ""));

				this.mMuxerFilter = AddMCFilter(aMuxerItem);
			}
			if (this.mSinkFilter == null)
			{
				List<FilterParam> tParams = null;
				// The sink gets a file name only if FileName was set before this runs; otherwise
				// the FileName setter supplies it later.
				if (this.mFileName != null && this.mFileName != String.Empty)
				{
					tParams = new List<FilterParam>();
					tParams.Add(new FilterParam(new Guid("4ca841f6-9677-4d23-b0bc-d033bb96d8a4"), this.mFileName, "", ""));
				}
				this.mSinkFilter = FilterManager.GetInstance().CreateMCFilter(new Guid("cf2521a7-4029-4cc1-8c6e-f82bd82bb343"), tParams);
				this.hr = this.Graph.AddFilter(this.mSinkFilter, "Garleza Sink Filter");
				DsUtils.CheckHR(this.hr);
			}
		}

		private void ConnectCaptureFrontend()
		{
			// If the sink is missing, DisconnectCaptureFrontend removed it together with the
			// muxer, so both are added back.
			if (!DsUtils.GraphContainsFilter(this.Graph, this.mSinkFilter))
			{
				this.hr = this.Graph.AddFilter(this.mMuxerFilter, "Muxer");
				DsUtils.CheckHR(this.hr);
				this.hr = this.Graph.AddFilter(this.mSinkFilter, "Sink");
				DsUtils.CheckHR(this.hr);
			}

			// Video goes from tee to muxer to sink, and audio from tee into the muxer that the
			// first call already connected to the sink.
			this.hr	= this.CapBuilder.RenderStream(null, null, this.mVideoInfTeeFilter, this.mMuxerFilter, this.mSinkFilter);
			DsUtils.CheckHR(this.hr);
			this.hr = this.CapBuilder.RenderStream(null, null, this.mAudioInfTeeFilter, null, this.mMuxerFilter);
			DsUtils.CheckHR(this.hr);
		}

		private void DisconnectPreviewFrontend()
		{
			// Decoder inputs are disconnected first, then the remaining pins of the renderers and
			// decoders. The filters stay in the graph for the next ConnectPreviewFrontend.
			List<IPin> tPinList = DsUtils.GetDSPinList(this.mVideoDecoder, PinDirection.Input);
			foreach (IPin tPin in tPinList)
			{
				DsUtils.DisconnectPinConnection(tPin, this.Graph);
			}
			DsUtils.ReleaseDSPinList(tPinList);

			tPinList = DsUtils.GetDSPinList(this.mAudioDecoder, PinDirection.Input);
			foreach (IPin tPin in tPinList)
			{
				DsUtils.DisconnectPinConnection(tPin, this.Graph);
			}
			DsUtils.ReleaseDSPinList(tPinList);

			FilterGraphTools.DisconnectPins(this.mVideoRenderer);
			FilterGraphTools.DisconnectPins(this.mAudioRenderer);
			FilterGraphTools.DisconnectPins(this.mAudioDecoder);
			FilterGraphTools.DisconnectPins(this.mVideoDecoder);
		}

		private void DisconnectCaptureFrontend()
		{
			// Removing these filters drops all their connections. Both must be added back before
			// the next capture; once removed, they are not removed again.
			if (DsUtils.GraphContainsFilter(this.Graph, this.mSinkFilter))
			{
				hr = Graph.RemoveFilter(this.mSinkFilter);
				DsUtils.CheckHR(this.hr);
				hr = Graph.RemoveFilter(this.mMuxerFilter);
				DsUtils.CheckHR(this.hr);
			}
		}

		private void AddRenderers()
		{
			// The video renderer is chosen in order: windowless VMR7, then VMR9, then the default
			// renderer. Control event handlers are attached only for the VMR renderers.
			if (this.mAudioRenderer == null)
			{
				this.mAudioRenderer = (IBaseFilter)new DSoundRender();
				this.hr = this.Graph.AddFilter(this.mAudioRenderer, "DirectSound Renderer");
				DsUtils.CheckHR(this.hr);
			}

			if (this.mVideoRenderer == null)
			{
				this.mVideoRenderer = FilterManager.GetInstance().CreateVMR7(this.mViewControl, true);
				if (this.mVideoRenderer != null)
				{
					this.hr = this.Graph.AddFilter(this.mVideoRenderer, "Video Mixing Renderer Filter 7");
					DsUtils.CheckHR(this.hr);
					this.AddHandlers();
					this.mVMR7Available = this.mVMRAvailable = true;
					return;
				}

				this.mVMR7Available = false;
				this.mVideoRenderer = FilterManager.GetInstance().CreateVMR9(this.mViewControl, true);
				if (this.mVideoRenderer != null)
				{
					this.hr = this.Graph.AddFilter(this.mVideoRenderer, "Video Mixing Renderer Filter 9");
					DsUtils.CheckHR(this.hr);
					this.AddHandlers();
					this.mVMRAvailable = true;
					return;
				}

				this.mVMRAvailable = false;
				this.mVideoRenderer = (IBaseFilter)new VideoRendererDefault();
				if (this.mVideoRenderer != null)
				{
					this.hr = this.Graph.AddFilter(this.mVideoRenderer, "Default Video Renderer");
					DsUtils.CheckHR(this.hr);
					return;
				}
				else
				{
					throw new Exception("Could not create Video Renderer.");
				}
			}
		}

		private void ConfigureVideoWindow()
		{
			// The native size is queried before the window is positioned, so ResizeVideoWindow can
			// keep the aspect ratio.
			this.GetSize();

			this.mVideoWindow = this.Graph as IVideoWindow;
			if (this.mVideoWindow == null)
			{
				throw new Exception("Could not get IVideoWindow.");
			}

			// The video window becomes a clipped child of the control, and its mouse and keyboard
			// messages are forwarded to the control.
			hr = this.mVideoWindow.put_Owner(this.mViewControl.Handle);
			DsUtils.CheckHR(this.hr);

			hr = mVideoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipChildren | WindowStyle.ClipSiblings);
			DsUtils.CheckHR(this.hr);

			this.ResizeVideoWindow();

			this.hr = this.mVideoWindow.put_MessageDrain(this.mViewControl.Handle);
			DsUtils.CheckHR(this.hr);

			mViewControl.Resize += new EventHandler(mViewControl_Resize);
		}

		private void GetSize()
		{
			IBasicVideo tBasVideo = null;

			try
			{
				tBasVideo = (IBasicVideo)Graph;
				int tWidth, tHeight;

				hr = tBasVideo.GetVideoSize(out tWidth, out tHeight);
				DsUtils.CheckHR(this.hr);
				
				this.mSize = new Size(tWidth, tHeight);
			}
			catch (Exception ex)
			{
				// On failure the error is only logged, and mSize keeps its earlier value.
				System.Console.WriteLine("GetSize: " + ex.Message);
			}
			finally
			{
				tBasVideo = null;
			}
		}

		private void mViewControl_Resize(object sender, EventArgs e)
		{
			this.ResizeVideoWindow();
		}

		private void ResizeVideoWindow()
		{
			if (mVideoWindow == null)
			{
				return;
			}

			Rectangle tRectangle = this.mViewControl.ClientRectangle;

			if (!this.mSize.IsEmpty)
			{
				Size tTargetSize = DsUtils.ScaleToFit(tRectangle.Size, this.mSize);

				// This centers the scaled video; for example, a 640x480 target in an 800x600
				// client area gives left 80 and top 60.
				int tLeft = (tRectangle.Width - tTargetSize.Width) / 2;
				int tTop = (tRectangle.Height - tTargetSize.Height) / 2;

				this.hr = mVideoWindow.SetWindowPosition(tLeft, tTop, tTargetSize.Width, tTargetSize.Height);
			}
			else
			{
				this.hr = mVideoWindow.SetWindowPosition(0, 0, tRectangle.Width, tRectangle.Height);
			}
		}

		/// <summary>
		/// Returns true if any input or output pin is connected. The pin list is released in
		/// finally on both return paths.
		/// </summary>
		private bool FilterIsConnected(IBaseFilter aFilter)
		{
			List<IPin> pins = null;

			try
			{
				pins = DsUtils.GetDSPinList(aFilter, PinDirection.Input, PinConnectedStatus.Connected);

				if (pins != null && pins.Count > 0)
				{
                    return true;
				}
			}
			finally
            {
                DsUtils.ReleaseDSPinList(pins);
            }

			try
			{
				pins = DsUtils.GetDSPinList(aFilter, PinDirection.Output, PinConnectedStatus.Connected);

				if (pins != null && pins.Count > 0)
				{
                    return true;
				}
			}
			finally
            {
                DsUtils.ReleaseDSPinList(pins);
            }

			return false;
		}

		/// <summary>
		/// Writes a single DVB-T node holding one country and one region. Each program records its
		/// name, frequency and three ids, but not its bandwidth. Any existing file is overwritten.
		/// </summary>
		public static void SavePrograms(List<DVBTProgram> programs, String aProgramFile, String aCountry, String aRegion)
		{
			XmlDocument tDom = new XmlDocument();
			XmlElement tDvbNode = tDom.CreateElement("DVB");
			tDvbNode.SetAttribute("Name", "DVB-T");
			XmlElement tCountryNode = tDom.CreateElement("Country");
			tCountryNode.SetAttribute("Name", aCountry);
			XmlElement tRegionNode = tDom.CreateElement("Region");
			tRegionNode.SetAttribute("Name", aRegion);

			foreach (DVBTProgram tProgram in programs)
			{
				XmlElement tProgrammNode = tDom.CreateElement("Program");
				tProgrammNode.SetAttribute("Name", tProgram.Name);
				tProgrammNode.SetAttribute("Frequency", tProgram.Frequency.ToString());
				tProgrammNode.SetAttribute("ONID", tProgram.ONID.ToString());
				tProgrammNode.SetAttribute("TSID", tProgram.TSID.ToString());
				tProgrammNode.SetAttribute("SID", tProgram.SID.ToString());
				tRegionNode.AppendChild(tProgrammNode);
			}

			tCountryNode.AppendChild(tRegionNode);
			tDvbNode.AppendChild(tCountryNode);
			tDom.AppendChild(tDom.CreateXmlDeclaration("1.0", "utf-8", ""));
			tDom.AppendChild(tDvbNode);
			tDom.Save(aProgramFile);
		}

		public static List<DVBTProgram> ReadPrograms(String aProgramFile, String aCountry, String aRegion)
		{
			XmlDocument tXmlDoc = new XmlDocument();
			// With no resolver, the document cannot pull in external resources such as DTDs while
			// loading.
			tXmlDoc.XmlResolver = null;

			try
			{
				tXmlDoc.Load(aProgramFile);
			}
			catch (Exception ex)
			{
				throw new Exception("Could not load program file. \n" + ex.Message);
			}

			// Search order is the first DVB node named DVB-T, then the first matching country
			// among its direct children, then the first matching region under that country.
			XmlNodeList tList = tXmlDoc.GetElementsByTagName("DVB");
			XmlNode tDvb = null;
			foreach (XmlNode tNode in tList)
			{
				if (tNode.Attributes["Name"].Value == "DVB-T")
				{
					tDvb = tNode;
					break;
				}
			}
			if (tDvb == null)
			{
				throw new Exception("DVB-T Node not found in " + aProgramFile + ".");
			}

			XmlNode tCountry = null;
			foreach (XmlNode tNode in tDvb)
			{
				if (tNode.Attributes["Name"].Value == aCountry)
				{
					tCountry = tNode;
					break;
				}
			}
			if (tCountry == null)
			{
				throw new Exception("Country Node not found in " + aProgramFile + ".");
			}

			XmlNode tRegion = null;
			foreach (XmlNode tNode in tCountry)
			{
				if (tNode.Attributes["Name"].Value == aRegion)
				{
					tRegion = tNode;
					break;
				}
			}
			if (tRegion == null)
			{
				throw new Exception("Region Node not found in " + aProgramFile + ".");
			}

			List<DVBTProgram> tPrograms = new List<DVBTProgram>();
			try
			{
				// A missing attribute or a non-integer value while reading any program is reported
				// as one exception that names the file.
				foreach (XmlNode tNode in tRegion)
				{
					tPrograms.Add(new DVBTProgram(Convert.ToInt32(tNode.Attributes["Frequency"].Value),
						Convert.ToInt32(tNode.Attributes["ONID"].Value),
						Convert.ToInt32(tNode.Attributes["TSID"].Value),
						Convert.ToInt32(tNode.Attributes["SID"].Value),
						tNode.Attributes["Name"].Value));
				}
			}
			catch
			{
				throw new Exception("Could not read programs in " + aProgramFile + ".");
			}

			return tPrograms;
		}

		public override void Dispose()
		{
			// Handlers are removed first, so control events stop reaching the renderer while
			// filters are being released.
			RemoveHandlers();

			if (this.mVideoInfTeeFilter != null)
			{
				DsUtils.ReleaseComObject(this.mVideoInfTeeFilter);
				this.mVideoInfTeeFilter = null;
			}
			if (this.mAudioInfTeeFilter != null)
			{
				DsUtils.ReleaseComObject(this.mAudioInfTeeFilter);
				this.mAudioInfTeeFilter = null;
			}
			if (this.mSinkFilter != null)
			{
				DsUtils.ReleaseComObject(this.mSinkFilter);
				this.mSinkFilter = null;
			}
			if (this.mVideoDecoder != null)
			{
				DsUtils.ReleaseComObject(this.mVideoDecoder);
				this.mVideoDecoder = null;
			}
			if (this.mAudioDecoder != null)
			{
				DsUtils.ReleaseComObject(this.mAudioDecoder);
				this.mAudioDecoder = null;
			}

			base.Dispose();
		}

		private void AddHandlers()
		{
			// Windowless VMR rendering relies on the application to repaint and reposition the
			// video, which these handlers do.
			this.mViewControl.Paint += new PaintEventHandler(this.PaintHandler);
			this.mViewControl.Resize += new EventHandler(this.ResizeMoveHandler);
			this.mViewControl.Move += new EventHandler(this.ResizeMoveHandler);
			SystemEvents.DisplaySettingsChanged += new EventHandler(DisplayChangedHandler);
		}

		private void RemoveHandlers()
		{
			this.mViewControl.Paint -= new PaintEventHandler(PaintHandler);
			this.mViewControl.Resize -= new EventHandler(ResizeMoveHandler);
			this.mViewControl.Move -= new EventHandler(ResizeMoveHandler);
			SystemEvents.DisplaySettingsChanged -= new EventHandler(DisplayChangedHandler);
		}

		private void PaintHandler(Object sender, PaintEventArgs e)
		{
			// Deal with the effects of a Paint event
			//	If the Previewing flag is false, don't bother, we're not running.
			if ((this.mVideoRenderer != null) && (this.mPreviewing))
			{
				Console.WriteLine("Paint");

				IntPtr hdc = e.Graphics.GetHdc();
				if (this.mVMR7Available)
				{
					// The VMR7 flag chooses which windowless interface the renderer is cast to.
					this.hr = ((IVMRWindowlessControl)this.mVideoRenderer).RepaintVideo(mViewControl.Handle, hdc);
				}
				else
				{
					this.hr = ((IVMRWindowlessControl9)this.mVideoRenderer).RepaintVideo(mViewControl.Handle, hdc);
				}
				e.Graphics.ReleaseHdc(hdc);
			}
		}

		private void ResizeMoveHandler(Object sender, EventArgs e)
		{
			// Handle a resize/move event.
			//	If the Previewing flag is false, don't bother, we're not running.
			if ((this.mVideoRenderer != null) && (this.mPreviewing))
			{
				Console.WriteLine("ResizeMove");

				if (this.mVMR7Available)
				{
					// The video is stretched to the full client rectangle, with no source
					// rectangle or aspect correction.
					this.hr = ((IVMRWindowlessControl)this.mVideoRenderer).SetVideoPosition(null, DsRect.FromRectangle(this.mViewControl.ClientRectangle));
				}
				else
				{
					this.hr = ((IVMRWindowlessControl9)this.mVideoRenderer).SetVideoPosition(null, DsRect.FromRectangle(this.mViewControl.ClientRectangle));
				}
			}
		}

		private void DisplayChangedHandler(Object sender, EventArgs e)
		{
			// Handle a display settings change.
			//	If the previewing flag is false, don't bother, we're not running.
			if ((this.mVideoRenderer != null) && (this.mPreviewing))
			{
				Console.WriteLine("Display Changed");

				if (this.mVMR7Available)
				{
					// The renderer is told that the display mode changed.
					this.hr = ((IVMRWindowlessControl)this.mVideoRenderer).DisplayModeChanged();
				}
				else
				{
					this.hr = ((IVMRWindowlessControl9)this.mVideoRenderer).DisplayModeChanged();
				}
			}
		}
	}
}
