// Stand-in for DirectShow's filter graph manager, its filters and pins (Windows DirectShow through
// DirectShowLib). Filters are kept in memory with their pins and connections; a running graph
// creates the file of each file sink and reports completion when its source is a file. No media
// is decoded or encoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DirectShowLib.BDA;

namespace DirectShowLib
{
    public class Pin : IPin, IAMAudioInputMixer
    {
        private double mMixLevel = 1.0;
        private bool mMixEnabled;

        internal Pin(Filter filter, PinDirection direction, string name, Guid majorType)
        {
            Filter = filter;
            Direction = direction;
            Name = name;
            MajorType = majorType;
        }

        internal Filter Filter { get; private set; }

        internal PinDirection Direction { get; private set; }

        internal string Name { get; private set; }

        /// <summary>Guid.Empty takes any type; an output of a transform follows its input.</summary>
        internal Guid MajorType { get; set; }

        internal Pin Peer { get; set; }

        internal Guid EffectiveType
        {
            get
            {
                if (MajorType != Guid.Empty)
                {
                    return MajorType;
                }
                Pin upstream = Direction == PinDirection.Input ? Peer
                    : Filter.Pins.Where(p => p.Direction == PinDirection.Input && p.Peer != null).Select(p => p.Peer).FirstOrDefault();
                return upstream != null ? upstream.EffectiveType : Guid.Empty;
            }
        }

        public int ConnectedTo(out IPin pin)
        {
            pin = Peer;
            return Peer != null ? 0 : unchecked((int)0x80040209);
        }

        public int ConnectionMediaType(AMMediaType mediaType)
        {
            if (Peer == null)
            {
                return unchecked((int)0x80040209);
            }
            mediaType.majorType = EffectiveType;
            return 0;
        }

        public int QueryDirection(out PinDirection direction)
        {
            direction = Direction;
            return 0;
        }

        public int QueryPinInfo(out PinInfo info)
        {
            info = new PinInfo { filter = Filter, dir = Direction, name = Name };
            return 0;
        }

        public int QueryAccept(AMMediaType mediaType)
        {
            Guid type = EffectiveType;
            return type == Guid.Empty || type == mediaType.majorType ? 0 : 1;
        }

        public int put_Enable(bool enable)
        {
            mMixEnabled = enable;
            return 0;
        }

        public int get_Enable(out bool enable)
        {
            enable = mMixEnabled;
            return 0;
        }

        public int put_MixLevel(double level)
        {
            mMixLevel = level;
            return 0;
        }

        public int get_MixLevel(out double level)
        {
            level = mMixLevel;
            return 0;
        }

        public int Disconnect()
        {
            if (Peer != null)
            {
                Peer.Peer = null;
                Peer = null;
            }
            return 0;
        }
    }

    /// <summary>A filter of the graph. What it offers follows from its class id.</summary>
    public class Filter : IBaseFilter, IFileSinkFilter, ISampleGrabber, IVideoWindow, IBasicVideo,
        IVMRWindowlessControl, IVMRWindowlessControl9, ITuner
    {
        internal static readonly Guid FileSourceAsync = new Guid("e436ebb5-524f-11ce-9f53-0020af0ba770");
        internal static readonly Guid AviMux = new Guid("e2510970-f137-11ce-8b67-00aa00a3f1a6");
        internal static readonly Guid FileWriter = new Guid("8596e5f0-0da5-11d0-bd21-00a0c911ce86");
        internal static readonly Guid AsfWriter = new Guid("7c23220e-55bb-11d3-8b16-00c04fb6bd3d");
        internal static readonly Guid VideoRenderer = new Guid("6bc1cffa-8fc1-4261-ac22-cfb4cc38db50");
        internal static readonly Guid AudioRenderer = new Guid("79376820-07d0-11cf-a24d-0020afd79767");
        internal static readonly Guid SampleGrabberId = new Guid("c1f400a0-3f08-11d3-9f0b-006008039e37");
        internal static readonly Guid Mpeg2Demux = new Guid("afb6c280-2c41-11d3-8a60-0000f81e0e4a");
        internal static readonly Guid Splitter = new Guid("1b544c20-fd0b-11ce-8c63-00aa0044b51e");
        private static readonly Guid[] Tees =
        {
            new Guid("f8388a40-d5bb-11d0-be5a-0080c706568e"), new Guid("08c0de0e-d048-4d36-840e-2b2135f79a21")
        };
        private static readonly Guid ScreenCaptureSource = new Guid("e821bf02-16cb-40c1-904c-d11a2f4d3034");
        private static readonly Guid[] VideoRenderers =
        {
            VideoRenderer, new Guid("b87beb7b-8d29-423f-ae4d-6582c10175ac"), new Guid("51b4abf3-748f-4e3b-a276-c828330e926a")
        };
        private static readonly Guid[] FileSinks =
        {
            FileWriter, AsfWriter, new Guid("36a5f770-fe4c-11ce-a8ed-00aa002feab5"), new Guid("03112886-43e1-4c80-9f46-6ad10aaaaa83"),
            new Guid("cf2521a7-4029-4cc1-8c6e-f82bd82bb343"), new Guid("2be4d180-6f2e-4b3a-b0bd-e880917238dc")
        };

        private static readonly Guid AudioCapture = new Guid("e30629d2-27e5-11ce-875d-00608cf99e70");

        private readonly Guid mClsid;

        internal Filter(Guid clsid, string name)
        {
            mClsid = clsid;
            Name = name;
            Pins = new List<Pin>();
            if (clsid == AudioCapture)
            {
                AddAudioInputs();
                AddPin(PinDirection.Output, "Capture", MediaType.Audio);
            }
            else if (clsid == ScreenCaptureSource)
            {
                AddPin(PinDirection.Output, "Capture", MediaType.Video);
            }
            else if (clsid == FileSourceAsync)
            {
                IsFileSource = true;
                AddPin(PinDirection.Output, "Output", MediaType.Stream);
            }
            else if (clsid == AudioRenderer)
            {
                AddPin(PinDirection.Input, "Audio Input pin", MediaType.Audio);
            }
            else if (VideoRenderers.Contains(clsid))
            {
                AddPin(PinDirection.Input, "Input", MediaType.Video);
            }
            else if (FileSinks.Contains(clsid))
            {
                IsFileSink = true;
                AddPin(PinDirection.Input, "Input 01", Guid.Empty);
            }
            else if (clsid == Mpeg2Demux)
            {
                AddPin(PinDirection.Input, "MPEG-2 Stream", Guid.Empty);
                AddPin(PinDirection.Output, "PSI", MediaType.Stream);
                AddPin(PinDirection.Output, "Video", MediaType.Video);
                AddPin(PinDirection.Output, "Audio", MediaType.Audio);
                AddPin(PinDirection.Output, "Sections", MediaType.Stream);
                AddPin(PinDirection.Output, "Transport Information", MediaType.Stream);
            }
            else if (clsid == Splitter)
            {
                AddPin(PinDirection.Input, "Input", Guid.Empty);
                AddPin(PinDirection.Output, "Video", MediaType.Video);
                AddPin(PinDirection.Output, "Audio", MediaType.Audio);
            }
            else
            {
                AddPin(PinDirection.Input, "Input 01", Guid.Empty);
                AddPin(PinDirection.Output, "Output", clsid == AviMux ? MediaType.Stream : Guid.Empty);
            }
        }

        /// <summary>The class ids whose filters this stand-in models; others get a plain transform.</summary>
        internal static bool IsKnown(Guid clsid)
        {
            return clsid == AudioCapture || clsid == ScreenCaptureSource || clsid == FileSourceAsync || clsid == AudioRenderer
                || clsid == AviMux || clsid == Mpeg2Demux || clsid == Splitter || clsid == SampleGrabberId
                || VideoRenderers.Contains(clsid) || FileSinks.Contains(clsid) || Tees.Contains(clsid);
        }

        internal static Filter ForDevice(Guid category, string name)
        {
            var filter = new Filter(category, name);
            filter.Pins.Clear();
            if (category == FilterCategory.AudioInputDevice)
            {
                filter.AddAudioInputs();
                filter.AddPin(PinDirection.Output, "Capture", MediaType.Audio);
            }
            else if (category == FilterCategory.VideoInputDevice)
            {
                filter.AddPin(PinDirection.Output, "Capture", MediaType.Video);
            }
            else
            {
                filter.AddPin(PinDirection.Input, "Input", Guid.Empty);
                filter.AddPin(PinDirection.Output, "Output", Guid.Empty);
            }
            return filter;
        }

        internal static string DeviceName(Guid category)
        {
            if (category == FilterCategory.AudioInputDevice)
            {
                return "Stand-in Sound Card";
            }
            if (category == FilterCategory.VideoInputDevice)
            {
                return "Stand-in Camera";
            }
            if (category == FilterCategory.AudioCompressorCategory)
            {
                return "Stand-in Audio Codec";
            }
            if (category == FilterCategory.VideoCompressorCategory)
            {
                return "Stand-in Video Codec";
            }
            return "Stand-in BDA Device";
        }

        internal string Name { get; set; }

        /// <summary>A tee offers a new output for each one that gets connected.</summary>
        internal bool IsTee
        {
            get { return Tees.Contains(mClsid); }
        }

        internal List<Pin> Pins { get; private set; }

        internal FilterGraph Graph { get; set; }

        internal FilterState State { get; private set; }

        internal bool IsFileSource { get; set; }

        internal bool IsFileSink { get; private set; }

        internal string FileName { get; private set; }

        internal bool IsRenderer
        {
            get { return !Pins.Any(p => p.Direction == PinDirection.Output) && !IsFileSink; }
        }

        /// <summary>The mixer lines of a sound card, each an input pin with its own level.</summary>
        private void AddAudioInputs()
        {
            foreach (string line in new[] { "Microphone", "Line In", "Stereo Mix" })
            {
                AddPin(PinDirection.Input, line, MediaType.Audio);
            }
        }

        internal Pin AddPin(PinDirection direction, string name, Guid majorType)
        {
            var pin = new Pin(this, direction, name, majorType);
            Pins.Add(pin);
            return pin;
        }

        /// <summary>A free input pin; muxes and file sinks add one when all are taken.</summary>
        internal Pin FreeInput(Guid type)
        {
            Pin pin = Pins.FirstOrDefault(p => p.Direction == PinDirection.Input && p.Peer == null
                && (p.MajorType == Guid.Empty || type == Guid.Empty || p.MajorType == type));
            if (pin == null && (mClsid == AviMux || IsFileSink || IsMuxLike))
            {
                pin = AddPin(PinDirection.Input, "Input " + (Pins.Count + 1).ToString("00"), Guid.Empty);
            }
            return pin;
        }

        private bool IsMuxLike
        {
            get { return Name != null && (Name.IndexOf("mux", StringComparison.OrdinalIgnoreCase) >= 0 || Name.IndexOf("multiplexer", StringComparison.OrdinalIgnoreCase) >= 0); }
        }

        public int Stop()
        {
            State = FilterState.Stopped;
            return 0;
        }

        public int Pause()
        {
            State = FilterState.Paused;
            return 0;
        }

        public int Run(long start)
        {
            if (IsFileSink && FileName != null && State == FilterState.Stopped)
            {
                File.Create(FileName).Dispose();
            }
            State = FilterState.Running;
            return 0;
        }

        public int GetState(int msTimeout, out FilterState state)
        {
            // This stub changes state at once, so there is never an intermediate state to wait
            // for. The real GetState can report that a transition is still pending.
            state = State;
            return 0;
        }

        public int SetSyncSource(object clock)
        {
            return 0;
        }

        public int GetClassID(out Guid classId)
        {
            classId = mClsid;
            return 0;
        }

        public int QueryFilterInfo(out FilterInfo info)
        {
            info = new FilterInfo { achName = Name, pGraph = Graph };
            return 0;
        }

        public int SetFileName(string fileName, AMMediaType mediaType)
        {
            FileName = fileName;
            if (IsFileSource && Name == null)
            {
                Name = fileName;
            }
            return 0;
        }

        public int GetCurFile(out string fileName, AMMediaType mediaType)
        {
            fileName = FileName;
            return 0;
        }

        public int SetMediaType(AMMediaType mediaType)
        {
            Pins.First(p => p.Direction == PinDirection.Input).MajorType = mediaType.majorType;
            return 0;
        }

        public int SetCallback(ISampleGrabberCB callback, int whichMethodToCallback)
        {
            // This stub drops the callback, so no sample ever reaches it. The real sample grabber
            // calls it for each sample that passes.
            return 0;
        }

        public int put_Owner(IntPtr owner)
        {
            return 0;
        }

        public int put_WindowStyle(WindowStyle style)
        {
            return 0;
        }

        public int put_MessageDrain(IntPtr drain)
        {
            return 0;
        }

        public int SetWindowPosition(int left, int top, int width, int height)
        {
            return 0;
        }

        public int GetVideoSize(out int width, out int height)
        {
            // This stub always gives 720 by 576, whatever is connected. The real IBasicVideo
            // reports the native size of the connected video.
            width = 720;
            height = 576;
            return 0;
        }

        public int RepaintVideo(IntPtr hwnd, IntPtr hdc)
        {
            return 0;
        }

        public int SetVideoPosition(DsRect source, DsRect destination)
        {
            return 0;
        }

        public int DisplayModeChanged()
        {
            return 0;
        }

        public int put_TuningSpace(ITuningSpace tuningSpace)
        {
            return 0;
        }

        public int put_TuneRequest(ITuneRequest tuneRequest)
        {
            return 0;
        }

        public int Validate(ITuneRequest tuneRequest)
        {
            // This stub accepts every tune request. A real tuner checks the request against what
            // it supports.
            return 0;
        }
    }

    /// <summary>The filter graph manager.</summary>
    public class FilterGraph : IFilterGraph2, IMediaControl, IMediaSeeking, IMediaEventEx, IMediaFilter, IVideoWindow, IBasicVideo
    {
        private readonly List<Filter> mFilters = new List<Filter>();
        private readonly Queue<EventCode> mEvents = new Queue<EventCode>();
        private FilterState mState;

        internal IEnumerable<Filter> Filters
        {
            get { return mFilters; }
        }

        public int AddFilter(IBaseFilter filter, string name)
        {
            var f = (Filter)filter;
            if (mFilters.Contains(f))
            {
                return unchecked((int)0x80040224);
            }
            if (name != null)
            {
                f.Name = name;
            }
            f.Graph = this;
            mFilters.Add(f);
            return 0;
        }

        public int RemoveFilter(IBaseFilter filter)
        {
            var f = (Filter)filter;
            foreach (Pin p in f.Pins)
            {
                p.Disconnect();
            }
            f.Graph = null;
            return mFilters.Remove(f) ? 0 : unchecked((int)0x80004005);
        }

        internal void RemoveAll()
        {
            foreach (Filter f in mFilters.ToList())
            {
                RemoveFilter(f);
            }
        }

        public int EnumFilters(out IBaseFilter[] filters)
        {
            filters = mFilters.Cast<IBaseFilter>().ToArray();
            return 0;
        }

        public int SetDefaultSyncSource()
        {
            return 0;
        }

        public int Connect(IPin pinOut, IPin pinIn)
        {
            var output = (Pin)pinOut;
            var input = (Pin)pinIn;
            if (output.Peer != null || input.Peer != null || output.Direction != PinDirection.Output || input.Direction != PinDirection.Input)
            {
                return unchecked((int)0x80040204);
            }
            Guid type = output.EffectiveType;
            if (input.MajorType != Guid.Empty && type != Guid.Empty && input.MajorType != type)
            {
                return unchecked((int)0x80040207);
            }
            output.Peer = input;
            input.Peer = output;
            if (output.Filter.IsTee)
            {
                output.Filter.AddPin(PinDirection.Output, "Output " + output.Filter.Pins.Count, Guid.Empty);
            }
            return 0;
        }

        /// <summary>Renders an output pin the way intelligent connect does: a stream goes through a
        /// splitter, video to a video renderer and audio to the DirectSound renderer.</summary>
        public int Render(IPin pinOut)
        {
            var output = (Pin)pinOut;
            Guid type = output.EffectiveType;
            Filter next;
            if (type == MediaType.Video)
            {
                next = new Filter(Filter.VideoRenderer, "Video Renderer");
            }
            else if (type == MediaType.Audio)
            {
                next = new Filter(Filter.AudioRenderer, "Default DirectSound Device");
            }
            else
            {
                next = new Filter(Filter.Splitter, "Splitter");
            }
            AddFilter(next, next.Name);
            int hr = Connect(output, next.FreeInput(type));
            if (hr == 0 && !next.IsRenderer)
            {
                foreach (Pin p in next.Pins.Where(p => p.Direction == PinDirection.Output).ToList())
                {
                    Render(p);
                }
            }
            return hr;
        }

        public int RenderFile(string file, string playList)
        {
            if (!File.Exists(file))
            {
                return unchecked((int)0x80070002);
            }
            var source = new Filter(Filter.FileSourceAsync, file);
            source.SetFileName(file, null);
            AddFilter(source, file);
            return Render(source.Pins[0]);
        }

        public int AddSourceFilterForMoniker(DsMoniker moniker, object bindContext, string filterName, out IBaseFilter filter)
        {
            Guid iid = typeof(IBaseFilter).GUID;
            object o;
            moniker.BindToObject(null, null, ref iid, out o);
            filter = (IBaseFilter)o;
            return AddFilter(filter, filterName);
        }

        public int Run()
        {
            foreach (Filter f in mFilters)
            {
                f.Run(0);
            }
            mState = FilterState.Running;
            if (mFilters.Any(f => f.IsFileSource))
            {
                // Complete is posted the moment Run is called with a file source in the graph. In
                // DirectShow, EC_COMPLETE comes only after every renderer has reached the end of
                // its stream.
                Post(EventCode.Complete);
            }
            return 0;
        }

        public int Pause()
        {
            foreach (Filter f in mFilters)
            {
                f.Pause();
            }
            mState = FilterState.Paused;
            return 0;
        }

        public int Stop()
        {
            foreach (Filter f in mFilters)
            {
                f.Stop();
            }
            mState = FilterState.Stopped;
            return 0;
        }

        int IMediaFilter.Run(long start)
        {
            return Run();
        }

        public int GetState(int msTimeout, out FilterState state)
        {
            state = mState;
            return 0;
        }

        public int SetSyncSource(object clock)
        {
            return 0;
        }

        public int GetDuration(out long duration)
        {
            // This stub always gives zero. The real IMediaSeeking.GetDuration reports the length
            // of the stream.
            duration = 0;
            return 0;
        }

        private void Post(EventCode code)
        {
            lock (mEvents)
            {
                mEvents.Enqueue(code);
                Monitor.PulseAll(mEvents);
            }
        }

        public int GetEvent(out EventCode eventCode, out IntPtr param1, out IntPtr param2, int msTimeout)
        {
            param1 = param2 = IntPtr.Zero;
            lock (mEvents)
            {
                if (mEvents.Count == 0)
                {
                    Monitor.Wait(mEvents, msTimeout < 0 ? Timeout.Infinite : msTimeout);
                }
                if (mEvents.Count == 0)
                {
                    eventCode = 0;
                    return unchecked((int)0x80004004);
                }
                eventCode = mEvents.Dequeue();
                return 0;
            }
        }

        public int FreeEventParams(EventCode eventCode, IntPtr param1, IntPtr param2)
        {
            return 0;
        }

        private IVideoWindow Window
        {
            get { return mFilters.FirstOrDefault(f => f.IsRenderer && f.Pins[0].MajorType == MediaType.Video); }
        }

        public int put_Owner(IntPtr owner)
        {
            return Window != null ? Window.put_Owner(owner) : unchecked((int)0x80004002);
        }

        public int put_WindowStyle(WindowStyle style)
        {
            return Window != null ? Window.put_WindowStyle(style) : unchecked((int)0x80004002);
        }

        public int put_MessageDrain(IntPtr drain)
        {
            return Window != null ? Window.put_MessageDrain(drain) : unchecked((int)0x80004002);
        }

        public int SetWindowPosition(int left, int top, int width, int height)
        {
            return Window != null ? Window.SetWindowPosition(left, top, width, height) : unchecked((int)0x80004002);
        }

        public int GetVideoSize(out int width, out int height)
        {
            width = height = 0;
            return Window != null ? ((IBasicVideo)Window).GetVideoSize(out width, out height) : unchecked((int)0x80004002);
        }
    }

    /// <summary>The capture graph builder: connects a source through an optional compressor to a
    /// renderer or mux, and makes a mux with a file writer.</summary>
    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        private FilterGraph mGraph;

        public int SetFiltergraph(IGraphBuilder graph)
        {
            mGraph = (FilterGraph)graph;
            return 0;
        }

        public int RenderStream(object pinCategory, object mediaType, object source, IBaseFilter compressor, IBaseFilter renderer)
        {
            // This stub ignores pinCategory and mediaType and takes the first unconnected output.
            // The real RenderStream uses them to choose the source pin.
            var pin = source as Pin ?? ((Filter)source).Pins.FirstOrDefault(p => p.Direction == PinDirection.Output && p.Peer == null);
            if (pin == null)
            {
                return unchecked((int)0x80040217);
            }
            if (compressor != null)
            {
                var c = (Filter)compressor;
                int hr = mGraph.Connect(pin, c.FreeInput(pin.EffectiveType));
                if (hr != 0)
                {
                    return hr;
                }
                pin = c.Pins.First(p => p.Direction == PinDirection.Output);
            }
            if (renderer == null)
            {
                return mGraph.Render(pin);
            }
            var target = ((Filter)renderer).FreeInput(pin.EffectiveType);
            return target == null ? unchecked((int)0x80040217) : mGraph.Connect(pin, target);
        }

        public int SetOutputFileName(Guid type, string file, out IBaseFilter mux, out IFileSinkFilter sink)
        {
            // This stub ignores the type argument and always builds an AVI mux. The real
            // SetOutputFileName chooses the mux from the type, such as AVI or ASF.
            var m = new Filter(Filter.AviMux, "AVI Mux");
            var writer = new Filter(Filter.FileWriter, "File writer");
            writer.SetFileName(file, null);
            mGraph.AddFilter(m, "AVI Mux");
            mGraph.AddFilter(writer, "File writer");
            mGraph.Connect(m.Pins.First(p => p.Direction == PinDirection.Output), writer.FreeInput(MediaType.Stream));
            mux = m;
            sink = writer;
            return 0;
        }
    }

    public class SampleGrabber : Filter
    {
        public SampleGrabber() : base(SampleGrabberId, "SampleGrabber") { }
    }

    public class DSoundRender : Filter
    {
        public DSoundRender() : base(AudioRenderer, "Default DirectSound Device") { }
    }

    public class VideoRendererDefault : Filter
    {
        public VideoRendererDefault() : base(VideoRenderer, "Video Renderer") { }
    }

    public class MPEG2Demultiplexer : Filter
    {
        public MPEG2Demultiplexer() : base(Mpeg2Demux, "MPEG2 Demultiplexer") { }
    }

    namespace BDA
    {
        public class DVBTNetworkProvider : Filter
        {
            public DVBTNetworkProvider() : base(new Guid("216c62df-6d7f-4e9a-8571-05f14edb766a"), "DVB-T Network Provider") { }
        }

        public class DVBSNetworkProvider : Filter
        {
            public DVBSNetworkProvider() : base(new Guid("fa4b375a-45b4-4d45-8440-263957b11623"), "DVB-S Network Provider") { }
        }

        public class ATSCNetworkProvider : Filter
        {
            public ATSCNetworkProvider() : base(new Guid("0dad2fdd-5fd7-11d3-8f50-00c04f7971e2"), "ATSC Network Provider") { }
        }

        /// <summary>A DVB tuning space; its tune requests carry a DVB-T locator.</summary>
        public class DVBTuningSpace : ITuningSpace
        {
            private ILocator mDefaultLocator;

            public int CreateTuneRequest(out ITuneRequest tuneRequest)
            {
                tuneRequest = new DVBTuneRequest { Locator = mDefaultLocator };
                return 0;
            }

            public int put_DefaultLocator(ILocator locator)
            {
                mDefaultLocator = locator;
                return 0;
            }
        }

        public class DVBTLocator : IDVBTLocator
        {
            public int CarrierFrequency { get; private set; }

            public int Bandwidth { get; private set; }

            public int put_CarrierFrequency(int frequency)
            {
                CarrierFrequency = frequency;
                return 0;
            }

            public int put_Bandwidth(int bandwidth)
            {
                Bandwidth = bandwidth;
                return 0;
            }
        }

        public class DVBTuneRequest : IDVBTuneRequest
        {
            internal ILocator Locator { get; set; }

            public int ONID { get; private set; }

            public int TSID { get; private set; }

            public int SID { get; private set; }

            public int get_Locator(out ILocator locator)
            {
                locator = Locator;
                return 0;
            }

            public int put_Locator(ILocator locator)
            {
                Locator = locator;
                return 0;
            }

            public int put_ONID(int onid)
            {
                ONID = onid;
                return 0;
            }

            public int put_TSID(int tsid)
            {
                TSID = tsid;
                return 0;
            }

            public int put_SID(int sid)
            {
                SID = sid;
                return 0;
            }
        }
    }
}
