// Stand-in for the Windows SDK's COM and DirectShow native types that 004 (Garleza) holds by
// pointer. Layout structs keep the SDK's fields; an interface struct holds one handle to the
// object of the DirectShow stand-in (Runtime.cs) that implements it, and its methods call that
// object as a vtable call would. They sit in the namespace Garleza so that only Garleza's files
// see them.
using System;
using System.Runtime.InteropServices;
using DirectShowNative;

namespace Garleza
{
	[StructLayout(LayoutKind.Sequential)]
	public struct _GUID
	{
		public uint Data1;
		public ushort Data2, Data3;
		public byte Data4_0, Data4_1, Data4_2, Data4_3, Data4_4, Data4_5, Data4_6, Data4_7;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct _RTL_CRITICAL_SECTION
	{
		public IntPtr DebugInfo;
		public int LockCount, RecursionCount;
		public IntPtr OwningThread, LockSemaphore;
		public UIntPtr SpinCount;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _AMMediaType
	{
		public _GUID majortype, subtype;
		public int bFixedSizeSamples, bTemporalCompression, lSampleSize;
		public _GUID formattype;
		public IUnknown* pUnk;
		public int cbFormat;
		public byte* pbFormat;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagRECT { public int left, top, right, bottom; }

	[StructLayout(LayoutKind.Sequential)]
	public struct tagBITMAPINFOHEADER
	{
		public uint biSize;
		public int biWidth, biHeight;
		public ushort biPlanes, biBitCount;
		public uint biCompression, biSizeImage;
		public int biXPelsPerMeter, biYPelsPerMeter;
		public uint biClrUsed, biClrImportant;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagVIDEOINFOHEADER
	{
		public tagRECT rcSource, rcTarget;
		public uint dwBitRate, dwBitErrorRate;
		public long AvgTimePerFrame;
		public tagBITMAPINFOHEADER bmiHeader;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagVIDEOINFOHEADER2
	{
		public tagRECT rcSource, rcTarget;
		public uint dwBitRate, dwBitErrorRate;
		public long AvgTimePerFrame;
		public uint dwInterlaceFlags, dwCopyProtectFlags, dwPictAspectRatioX, dwPictAspectRatioY, dwControlFlags, dwReserved2;
		public tagBITMAPINFOHEADER bmiHeader;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagMPEG1VIDEOINFO
	{
		public tagVIDEOINFOHEADER hdr;
		public uint dwStartTimeCode, cbSequenceHeader;
		public byte bSequenceHeader;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagMPEG2VIDEOINFO
	{
		public tagVIDEOINFOHEADER2 hdr;
		public uint dwStartTimeCode, cbSequenceHeader, dwProfile, dwLevel, dwFlags, dwSequenceHeader;
	}

	public struct IUnknown { internal IntPtr target; }
	/// <summary>A filter's parameters: values are staged, then committed or declined.</summary>
	public unsafe struct IModuleConfig
	{
		internal IntPtr target;
		ModuleParameters Module { get { return (ModuleParameters)ComObject.Target(target); } }
		public int SetValue(Guid id, object value) { ModuleParameters.Parameter p = Module.Find(id); return p == null ? E_INVALIDARG : p.SetValue(value, false); }
		public int GetValue(Guid id, out object value) { ModuleParameters.Parameter p = Module.Find(id); value = p == null ? null : p.Value(false); return value == null ? E_INVALIDARG : 0; }
		public int GetParamConfig(Guid id, out IParamConfig* config) { ModuleParameters.Parameter p = Module.Find(id); config = p == null ? null : p.Pointer<IParamConfig>(); return p == null ? E_INVALIDARG : 0; }
		public int IsSupported(Guid id) { return Module.Find(id) == null ? 1 : 0; }
		public int SetDefState() { Module.SetDefaults(); return 0; }
		public Guid[] EnumParams() { return Module.Ids; }
		/// <summary>Commits the staged values; changed gets the ids of those that changed.</summary>
		public int CommitChanges(out Guid[] changed) { changed = Module.Commit(); return 0; }
		public int DeclineChanges() { Module.Decline(); return 0; }
		const int E_INVALIDARG = unchecked((int)0x80070057);
	}

	public unsafe struct IParamConfig
	{
		internal IntPtr target;
		ModuleParameters.Parameter Param { get { return (ModuleParameters.Parameter)ComObject.Target(target); } }
		public int SetValue(object value, bool commit) { return Param.SetValue(value, commit); }
		public object GetValue(bool committed) { return Param.Value(committed); }
		public bool Visible { get { return Param.Visible; } set { Param.Visible = value; } }
		public Guid GetParamID() { return Param.Id; }
		public string GetName() { return Param.Name; }
		public bool IsReadOnly() { return Param.ReadOnly; }
		public object GetDefValue() { return Param.Default; }
		public object[] EnumValidValues(out string[] names) { names = (string[])Param.ValueNames.Clone(); return (object[])Param.ValidValues.Clone(); }
	}
	public struct ICreateDevEnum { internal IntPtr target; }
	public struct IAMExtDevice { internal IntPtr target; }
	public struct IAMTimecodeReader { internal IntPtr target; }
	public struct IAMTimecodeGenerator { internal IntPtr target; }
	public struct IAMTimecodeDisplay { internal IntPtr target; }
	public struct IBasicAudio { internal IntPtr target; }
	public struct IVideoWindow { internal IntPtr target; }
	public struct IElGView { internal IntPtr target; }

	public unsafe struct IGraphBuilder
	{
		internal IntPtr target;
		FilterGraph Graph { get { return (FilterGraph)ComObject.Target(target); } }
		public int AddFilter(IBaseFilter* filter, string name) { return Graph.AddFilter((BaseFilter)ComObject.Target(filter->target), name); }
		public int RemoveFilter(IBaseFilter* filter) { return Graph.RemoveFilter((BaseFilter)ComObject.Target(filter->target)); }
		public IBaseFilter*[] EnumFilters()
		{
			BaseFilter[] filters = Graph.Filters;
			IBaseFilter*[] result = new IBaseFilter*[filters.Length];
			for (int i = 0; i < filters.Length; i++)
				result[i] = filters[i].Pointer<IBaseFilter>();
			return result;
		}
		public int ConnectDirect(IPin* output, IPin* input, _AMMediaType* mt) { return Graph.Connect(output->Pin, input->Pin, mt); }
		/// <summary>Intelligent connect; with no other filters installed to put between, a direct connection.</summary>
		public int Connect(IPin* output, IPin* input) { return Graph.Connect(output->Pin, input->Pin, null); }
		public int Disconnect(IPin* pin) { return Graph.Disconnect(pin->Pin); }
	}

	public unsafe struct IMediaControl
	{
		internal IntPtr target;
		FilterGraph Graph { get { return (FilterGraph)ComObject.Target(target); } }
		public int Run() { return Graph.Run(); }
		public int Pause() { return Graph.Pause(); }
		public int Stop() { return Graph.Stop(); }
		public int StopWhenReady() { return Graph.StopWhenReady(); }
		/// <summary>
		/// The timeout is ignored and the state is always final, so this never returns
		/// VFW_S_STATE_INTERMEDIATE as the graph manager can during a transition.
		/// </summary>
		public int GetState(int timeout, out int state) { state = Graph.State; return 0; }
	}

	public unsafe struct IMediaEventEx
	{
		internal IntPtr target;
		FilterGraph Graph { get { return (FilterGraph)ComObject.Target(target); } }
		public int GetEventHandle(out IntPtr handle) { handle = Graph.EventHandle; return 0; }
		public int GetEvent(out int code, out IntPtr param1, out IntPtr param2, int timeout) { return Graph.GetEvent(out code, out param1, out param2, timeout); }
		/// <summary>
		/// Unlike the graph manager's, this frees nothing; GetEvent here always gives zero
		/// parameters.
		/// </summary>
		public int FreeEventParams(int code, IntPtr param1, IntPtr param2) { return 0; }
		/// <summary>The stand-in's graph handles no event itself, so every event reaches the application.</summary>
		public int CancelDefaultHandling(int code) { return 0; }
		public int RestoreDefaultHandling(int code) { return 0; }
	}

	public unsafe struct IMediaSeeking
	{
		internal IntPtr target;
		FilterGraph Graph { get { return (FilterGraph)ComObject.Target(target); } }
		public int GetCurrentPosition(out long position) { position = Graph.Position; return 0; }
		/// <summary>
		/// The stop pointer is ignored and there are no positioning flags, so current is always
		/// taken as an absolute time.
		/// </summary>
		public int SetPositions(long* current, long* stop) { if (current != null) Graph.Position = *current; return 0; }
	}

	public unsafe struct IBaseFilter
	{
		internal IntPtr target;
		internal BaseFilter Filter { get { return (BaseFilter)ComObject.Target(target); } }
		public string QueryFilterName() { return Filter.Name; }
		public IGraphBuilder* QueryFilterGraph() { FilterGraph graph = Filter.Graph; return graph == null ? null : graph.Pointer<IGraphBuilder>(); }
		public IPin*[] EnumPins()
		{
			PinObject[] pins = Filter.Pins;
			IPin*[] result = new IPin*[pins.Length];
			for (int i = 0; i < pins.Length; i++)
				result[i] = pins[i].Pointer<IPin>();
			return result;
		}
	}

	/// <summary>Compares by the object behind the pointer, as COM identity does.</summary>
	public unsafe struct IPin
	{
		internal IntPtr target;
		internal PinObject Pin { get { return (PinObject)ComObject.Target(target); } }
		public int ConnectedTo(out IPin* pin)
		{
			PinObject other = Pin.Connected;
			pin = other == null ? null : other.Pointer<IPin>();
			return other == null ? unchecked((int)0x80040209) : 0;
		}
		public int ConnectionMediaType(_AMMediaType* mt) { return Pin.GetConnectionType(mt); }
		public int QueryDirection(out int direction) { direction = Pin.Output ? 1 : 0; return 0; }
		public IBaseFilter* QueryOwner() { return Pin.Owner.Pointer<IBaseFilter>(); }
		public long QueryProgramId() { return Pin.ProgramId; }
		public _AMMediaType[] EnumMediaTypes() { return Pin.PreferredTypes; }
		public static bool operator ==(IPin a, IPin b) { return a.target == b.target; }
		public static bool operator !=(IPin a, IPin b) { return a.target != b.target; }
		public override bool Equals(object obj) { return obj is IPin && (IPin)obj == this; }
		public override int GetHashCode() { return target.GetHashCode(); }
	}

	public unsafe struct IMoniker
	{
		internal IntPtr target;
		DeviceMoniker Device { get { return (DeviceMoniker)ComObject.Target(target); } }
		public string ReadProperty(string name) { return Device.ReadProperty(name); }
		public int BindToObject(out IBaseFilter* filter)
		{
			BaseFilter bound = Device.Bind();
			filter = bound == null ? null : bound.Pointer<IBaseFilter>();
			return bound == null ? unchecked((int)0x80040154) : 0;
		}
	}

	public unsafe struct IAMExtTransport
	{
		internal IntPtr target;
		BaseFilter Filter { get { return (BaseFilter)ComObject.Target(target); } }
		public int get_Mode(out int mode) { mode = Filter.TransportMode; return 0; }
		public int put_Mode(int mode) { Filter.TransportMode = mode; return 0; }
	}
}

namespace Garleza.Capture.Native
{
	public unsafe struct ICaptureGraphBuilder2
	{
		internal IntPtr target;
		CaptureGraphBuilder Builder { get { return (CaptureGraphBuilder)ComObject.Target(target); } }
		public int SetFiltergraph(IGraphBuilder* graph) { Builder.Graph = (FilterGraph)ComObject.Target(graph->target); return 0; }
		public int ControlStream(Guid category, Guid type, IBaseFilter* filter, long* start, long* stop, ushort startCookie, ushort stopCookie)
		{
			// A null stop means never stop here, whereas the capture graph builder stops the
			// stream at once for a null stop; the cookies are ignored.
			return Builder.ControlStream(category, type, (BaseFilter)ComObject.Target(filter->target), start == null ? 0 : *start, stop == null ? long.MaxValue : *stop);
		}
	}
}
