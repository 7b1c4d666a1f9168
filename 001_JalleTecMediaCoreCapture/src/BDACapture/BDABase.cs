/*
 * Builds and controls a DirectShow BDA (digital TV) filter graph. InitGraph creates the filter
 * graph and capture graph builder, then CreateBackend adds the network provider, tuning space,
 * tune request, MPEG-2 demultiplexer, tuner, receiver and transport-information filters in a fixed
 * order, finishing by rendering demux outputs. The COM references are held in private fields and
 * exposed to subclasses through protected read-only properties. Run and Stop drive IMediaControl
 * and record the result in graphState. Dispose stops the graph, removes every filter and releases
 * each reference.
 */
namespace JalleTec.Media.Core.Capture.BDACapture
{
    using System;
    using DirectShowLib;
    using DirectShowLib.BDA;
    using DirectShowLib.Utils;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    using JalleTec.Media.Core.Base.Filter;
    using JalleTec.Media.Core.Base.Utils;


	/// <summary>
	/// Different states of graph, used to control graph's state
	/// </summary>
	public enum BDAGraphState
	{
		Started = 1,
		Running = 2,
		/// <summary>
		/// Stopped is 0, the default enum value, so a new instance reports Stopped until Run is
		/// called.
		/// </summary>
		Stopped = 0,
	};

    public class BDABase
    {
		private IFilterGraph2 graphBuilder = null;
		private ICaptureGraphBuilder2 capBuilder = null;
		private IMediaControl mediaControl = null;

        private DsROTEntry rot = null;

		private IBaseFilter networkProvider = null;
		private ITuner networkProviderTuner = null;
		private IBaseFilter mpeg2Demux = null;
		private IBaseFilter bdaTuner = null;
		private IBaseFilter bdaReceiver = null;
		private IBaseFilter bdaTIF = null;
		private IBaseFilter bdaSectionsTables = null;

		private ITuningSpace tuningSpace = null;
		private ITuneRequest tuneRequest = null;
		private BDANetworkType networkType;

		/// <summary>
		/// Run and Stop only call IMediaControl when this differs from the requested state. The
		/// public setter changes it without touching the graph, so setting Running makes the next
		/// Run do nothing.
		/// </summary>
		private BDAGraphState graphState;

        /// <summary>
        /// Holds the HRESULT of the latest COM call. Every method overwrites it, so it is only
        /// meaningful right after the call that set it.
        /// </summary>
        private int hr;

		public BDAGraphState GraphState
		{
			get { return graphState; }
            set { graphState = value; }
		}

		protected IBaseFilter BdaTIF
		{
			get { return bdaTIF; }
		}

        protected IBaseFilter BdaTuner
        {
            get { return bdaTuner; }
        }

		protected IBaseFilter NetworkProvider
		{
			get { return networkProvider; }
		}

		protected ITuner NetworkProviderTuner
		{
			get { return networkProviderTuner; }
		}

		protected IBaseFilter Mpeg2Demux
		{
			get { return mpeg2Demux; }
		}

		protected IFilterGraph2 Graph
		{
			get { return graphBuilder; }
		}

		protected IMediaControl MediaControl
		{
			get { return mediaControl; }
		}
		
		protected ICaptureGraphBuilder2 CapBuilder
		{
			get { return capBuilder; }
		}

		protected ITuneRequest TuneRequest
		{
			get { return tuneRequest; }
		}
		
        /// <summary>
        /// Only records the network type; no COM object exists until InitGraph runs.
        /// </summary>
        public BDABase( BDANetworkType networkType ) 
		{
			this.networkType = networkType;
		}

		/// <summary>
		/// Must run before Run or Stop, which dereference mediaControl without a null check.
		/// </summary>
		public virtual void InitGraph()
		{
			// Create the graph builder object.
			graphBuilder = (IFilterGraph2)new FilterGraph();

			// Create the capture graph builder object.
			capBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
			// Binds the capture graph builder to this graph, so later RenderStream calls connect
			// filters inside it.
			capBuilder.SetFiltergraph((IGraphBuilder)graphBuilder);

			// Obtain interfaces for media control.
			mediaControl = graphBuilder as IMediaControl;

			// BDA Setup methods need to be called in
			// a certain order.
			CreateBackend();
		}

		/// <summary>
		/// Each step runs only while its field is still null. Network provider comes first because
		/// the tuning space and tune request are set through its ITuner. The demux is added before
		/// the tuner and receiver because AddBDAReceiver connects to it. ConnectDemux comes last,
		/// once an upstream chain feeds the demux.
		/// </summary>
		private void CreateBackend()
		{
			if (networkProvider == null)
				AddNetworkProviderFilter();

			if (tuningSpace == null)
				GetTuningSpace();

			if (tuneRequest == null)
				GetTuneRequest();

			// Submit the tune request to the network provider.
			hr = networkProviderTuner.put_TuneRequest(tuneRequest);
            DsUtils.CheckHR(hr);

			if (mpeg2Demux == null)
			{
				mpeg2Demux = (IBaseFilter)new MPEG2Demultiplexer();
				hr = (graphBuilder as IGraphBuilder).AddFilter(mpeg2Demux, "MPEG2 Demultiplexer");
                DsUtils.CheckHR(hr);
			}

			if (bdaTuner == null)
				AddBDATuner();

			if (bdaReceiver == null)
				AddBDAReceiver();

			if (bdaTIF == null)
				AddTransportStreamFiltersToGraph();

			// Connect the mpeg2 transport stream output to the mpeg2 demux.
			ConnectDemux();
        }



		private void AddNetworkProviderFilter()
		{
			// Prefers the filter the code names "Generic Network Provider" when its CLSID is
			// registered. Otherwise it picks a provider specific to networkType.
			Guid network_clsid = new Guid("{B2F3A67C-29DA-4C78-8831-091ED509A475}");
			if (FilterGraphTools.IsThisComObjectInstalled(network_clsid))
				networkProvider = FilterGraphTools.AddFilterFromClsid((IGraphBuilder)graphBuilder, network_clsid, "Generic Network Provider");
			else
			{
				switch (networkType)
				{
					case BDANetworkType.ATSC:
						networkProvider = (IBaseFilter)new ATSCNetworkProvider();
						break;
					case BDANetworkType.DVBT:
						networkProvider = (IBaseFilter)new DVBTNetworkProvider();
						break;
					case BDANetworkType.DVBS:
						networkProvider = (IBaseFilter)new DVBSNetworkProvider();
						break;
					// Any network type other than ATSC, DVB-T and DVB-S leaves the provider null,
					// which triggers the exception below.
					default:
						{
							networkProvider = null;
							break;
						}
				}
			}

			if (networkProvider == null)
				throw new Exception("Could not add Network Provider Filter.");

			hr = graphBuilder.AddFilter(networkProvider, "Network Provider");
            DsUtils.CheckHR(hr);

			// Later steps (tuning space, tune request, put_TuneRequest) all go through this
			// interface, so failing here stops setup.
			networkProviderTuner = networkProvider as ITuner;

			if (networkProviderTuner == null)
				throw new Exception("Could not query interface ITuner from the BDA Network Provider Filter.");
		}


		private void AddBDATuner()
		{
			IBaseFilter tempTuner;
			DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.BDASourceFiltersCategory);

			// Releases the partly built graph through Dispose before throwing, so the caller gets
			// no half-built graph.
			if (devices.Length <= 0)
			{
				Dispose();
                throw new Exception("No BDA Source filters found.");
			}

			for (int d = 0; d < devices.Length; d++)
			{
				try
				{
					hr = graphBuilder.AddSourceFilterForMoniker(devices[d].Mon, null, devices[d].Name, out tempTuner);
                    DsUtils.CheckHR(hr);

					// A candidate is kept only when connecting the network provider to it returns
					// exactly 0. Any other code, including a positive success code, removes and
					// releases it and moves on to the next device.
					hr = capBuilder.RenderStream(null, null, networkProvider, null, tempTuner);

					if (hr == 0)
					{
						bdaTuner = tempTuner;
						break;
					}
					else
					{
						hr = graphBuilder.RemoveFilter(tempTuner);
						DsUtils.ReleaseComObject(tempTuner);
					}
				}
				finally
				{
					devices[d].Dispose();
				}
			}

			if (bdaTuner == null)
				throw new Exception("Could not add BDA Tuner.");
		}

		private void AddBDAReceiver()
		{
			// Requires AddBDATuner to have succeeded, since the receiver is connected downstream
			// of the tuner.
			if (bdaTuner == null)
				throw new Exception("The BDA Tuner must already exist in order to add the BDA Receiver");

			IBaseFilter tempReceiver;
			DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.BDAReceiverComponentsCategory);

			for (int d = 0; d < devices.Length; d++)
			{
				try
				{
					hr = graphBuilder.AddSourceFilterForMoniker(devices[d].Mon, null, devices[d].Name, out tempReceiver);
                    DsUtils.CheckHR(hr);

					// The first receiver that connects to the tuner ends the search whether or not
					// it then connects to the demux. If the demux link fails (hr < 0), the
					// receiver is removed and no other receiver is tried.
					hr = capBuilder.RenderStream(null, null, bdaTuner, null, tempReceiver);
					if (hr == 0)
					{
						bdaReceiver = tempReceiver;
						hr = capBuilder.RenderStream(null, null, bdaReceiver, null, mpeg2Demux);
						if (hr < 0)
						{
							hr = graphBuilder.RemoveFilter(tempReceiver);
							DsUtils.ReleaseComObject(tempReceiver);
							bdaReceiver = null;
						}
						break;
					}
                    else
                    {
                        hr = graphBuilder.RemoveFilter(tempReceiver);
                        DsUtils.ReleaseComObject(tempReceiver);
                        bdaReceiver = null;
                    }
				}
				finally
				{
					devices[d].Dispose();
				}
			}

			// Reached when no receiver was found or the chosen one could not reach the demux.
			if (bdaReceiver == null)
			{
				// Without a receiver, connect the tuner directly to the demultiplexer
				hr = capBuilder.RenderStream(null, null, bdaTuner, null, mpeg2Demux);
			}
		}

		private void AddTransportStreamFiltersToGraph()
		{
			DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.BDATransportInformationRenderersCategory);

			for (int d = 0; d < devices.Length; d++)
			{
				try
				{
					// Devices are matched by exact friendly name. The filters are only added to
					// the graph here and are not connected by this method.
					if (devices[d].Name.Equals("BDA MPEG2 Transport Information Filter"))
					{
						hr = graphBuilder.AddSourceFilterForMoniker(devices[d].Mon, null, devices[d].Name, out bdaTIF);
                        DsUtils.CheckHR(hr);
						continue;
					}

					if (devices[d].Name.Equals("MPEG-2 Sections and Tables"))
					{
						hr = graphBuilder.AddSourceFilterForMoniker(devices[d].Mon, null, devices[d].Name, out bdaSectionsTables);
						DsUtils.CheckHR(hr);
						continue;
					}
				}
				finally
				{
					devices[d].Dispose();
				}
			}
		}

		/// <summary>
		/// Renders demux output pins 0, 3 and 4 by index. Only pin 0's result goes through CheckHR,
		/// and only pins 3 and 4 get a null check before release. Virtual so subclasses can route
		/// demux outputs differently.
		/// </summary>
		protected virtual void ConnectDemux()
		{
			IPin pRawOut = DsFindPin.ByDirection(mpeg2Demux, PinDirection.Output, 0);
			hr = graphBuilder.Render(pRawOut);
            DsUtils.CheckHR(hr);
			DsUtils.ReleaseComObject(pRawOut);

			pRawOut = DsFindPin.ByDirection(mpeg2Demux, PinDirection.Output, 3);
			hr = graphBuilder.Render(pRawOut);
			if (pRawOut != null)
				DsUtils.ReleaseComObject(pRawOut);

			pRawOut = DsFindPin.ByDirection(mpeg2Demux, PinDirection.Output, 4);
			hr = graphBuilder.Render(pRawOut);
			if (pRawOut != null)
				DsUtils.ReleaseComObject(pRawOut);
		}

		private void GetTuneRequest()
		{
			// Built from the tuning space set earlier, so GetTuningSpace must run first.
			tuneRequest = BDAUtils.CreateTuneRequest(tuningSpace);

			if (tuneRequest == null)
				throw new Exception("Could not create BDA tune request.");

			// The network provider's tuner validates the request before CreateBackend submits it.
			hr = networkProviderTuner.Validate(tuneRequest);
            DsUtils.CheckHR(hr);
		}

		private void GetTuningSpace()
		{
			// Stored on the tuner so that a tune request can be created against it.
			tuningSpace = BDAUtils.GetTuningSpace(networkType);

			if (tuningSpace == null)
				throw new Exception("Could not create BDA tuning space.");

			hr = networkProviderTuner.put_TuningSpace(tuningSpace);
            DsUtils.CheckHR(hr);
		}

		/// <summary>
		/// Adds the first receiver whose name contains "BDA MPE" and the first renderer named
		/// exactly "BDA IP Sink". Either out value stays null when no device matches.
		/// </summary>
		private static void AddNetworkFiltersToGraph(IFilterGraph2 graphBuilder, out IBaseFilter bdaMPE, out IBaseFilter bdaIPSink)
		{
			int hr = 0;
			bdaMPE = null;
			bdaIPSink = null;

			DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.BDAReceiverComponentsCategory);

			foreach (DsDevice device in devices)
			{
				try
				{
					if (device.Name.IndexOf("BDA MPE") != -1)
					{
						hr = graphBuilder.AddSourceFilterForMoniker(device.Mon, null, "BDA MPE Filter", out bdaMPE);
						DsUtils.CheckHR(hr);
						break;
					}
				}
				finally
				{
					device.Dispose();
				}
			}

			devices = DsDevice.GetDevicesOfCat(FilterCategory.BDARenderingFiltersCategory);

			foreach (DsDevice device in devices)
			{
				try
				{
					if (device.Name.Equals("BDA IP Sink"))
					{
						hr = graphBuilder.AddSourceFilterForMoniker(device.Mon, null, "BDA IP Sink", out bdaIPSink);
						DsUtils.CheckHR(hr);
						break;
					}
				}
				finally
				{
					device.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Add an MC filter to the graph.
		/// 
		/// The 'aGuid' is the CLSID of filter.  And 'aName' is the name of filter
		/// to be added.
		/// </summary>
		/// <param name="aGuid"></param>
		/// <param name="aName"></param>
		/// <returns></returns>
		protected IBaseFilter AddMCFilter(Guid aGuid, String aName)
		{
			// Creates the filter through the FilterManager singleton with no parameters. CheckHR
			// throws when adding it to the graph fails.
			IBaseFilter mcFilter = FilterManager.GetInstance().CreateMCFilter(aGuid, null);
			hr = graphBuilder.AddFilter(mcFilter, aName);
			DsUtils.CheckHR(hr);
			return mcFilter;
		}

		/// <summary>
		/// Add an MC filter to the graph.
		/// 
		/// The filter item gives the CLSID, the parameters and the name of
		/// the filter to be added.
		/// </summary>
		/// <param name="filterItem"></param>
		/// <returns></returns>
		protected IBaseFilter AddMCFilter(FilterItem filterItem)
		{
			// Same as the other overload, but the CLSID, parameters and graph name all come from
			// the FilterItem.
			IBaseFilter mcFilter = FilterManager.GetInstance().CreateMCFilter(filterItem.Guid, filterItem.Params);
			hr = graphBuilder.AddFilter(mcFilter, filterItem.Name);
			DsUtils.CheckHR(hr);
			return mcFilter;
		}

		/// <summary>
		/// Run the graph
		/// </summary>
		public virtual void Run()
		{
			// Calling Run twice issues only one IMediaControl.Run while the state stays Running.
			if (graphState != BDAGraphState.Running)
			{
				mediaControl.Run();
				graphState = BDAGraphState.Running;
			}
		}

		/// <summary>
		/// Stop the graph
		/// </summary>
		public virtual void Stop()
		{
			if (graphState != BDAGraphState.Stopped)
			{
				mediaControl.Stop();
				graphState = BDAGraphState.Stopped;
			}
		}

		/// <summary>
		/// Release the unmanaged DS resource.
		/// </summary>
		public virtual void Dispose()
		{
			// A failing Stop is written to the console and swallowed so that teardown continues.
			try
			{
				hr = mediaControl.Stop();
			}
			catch (Exception exception)
			{
				System.Console.WriteLine("Dispose: " + exception.Message);
			}

			// Filters are removed from the graph before their references are released.
			FilterGraphTools.RemoveAllFilters((IGraphBuilder)graphBuilder);

			// Each field is released and set to null, so a second Dispose skips what is already
			// gone.
			if (networkProvider != null)
			{
				DsUtils.ReleaseComObject(networkProvider); networkProvider = null;
			}
			if (mpeg2Demux != null)
			{
				DsUtils.ReleaseComObject(mpeg2Demux); mpeg2Demux = null;
			}
			if (networkProviderTuner != null)
			{
				DsUtils.ReleaseComObject(networkProviderTuner); networkProviderTuner = null;
			}
			if (bdaTuner != null)
			{
				DsUtils.ReleaseComObject(bdaTuner); bdaTuner = null;
			}
			if (bdaReceiver != null)
			{
				DsUtils.ReleaseComObject(bdaReceiver); bdaReceiver = null;
			}
			if (bdaTIF != null)
			{
				DsUtils.ReleaseComObject(bdaTIF); bdaTIF = null;
			}
			if (bdaSectionsTables != null)
			{
				DsUtils.ReleaseComObject(bdaSectionsTables); bdaSectionsTables = null;
			}

			// Release DShow interfaces
			if (capBuilder != null)
			{
				while (DsUtils.ReleaseComObject(capBuilder) > 0) ;
				// The loop above keeps releasing until the reported count reaches zero, fully
				// freeing the builder before the field is cleared.
				capBuilder = null;
			}

			if (mediaControl != null)
			{
				// mediaControl was obtained by casting graphBuilder, so it is released separately
				// before the graph itself.
				DsUtils.ReleaseComObject(mediaControl); mediaControl = null;
			}

			if (graphBuilder != null)
			{
				while (DsUtils.ReleaseComObject(graphBuilder) > 0) ;
				graphBuilder = null;
			}
		}
    }
}
