// Stand-in for the DirectShow runtime of Windows (the filter graph manager, the capture graph
// builder, filters created by class id and device monikers). Filter classes and devices exist
// once they are registered, as an installed filter or a plugged-in device is on Windows; no
// media flows. A running graph's clock advances its position, and a graph whose sources have a
// length sends EC_COMPLETE when the position reaches it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Garleza;

namespace DirectShowNative
{
	/// <summary>A COM object: one native block, shared by all its interfaces, holds its handle.</summary>
	public abstract class ComObject
	{
		IntPtr block;

		public unsafe T* Pointer<T>() where T : unmanaged
		{
			lock (this)
			{
				if (block == IntPtr.Zero)
				{
					block = Marshal.AllocHGlobal(IntPtr.Size);
					*(IntPtr*)block = GCHandle.ToIntPtr(GCHandle.Alloc(this));
				}
			}
			return (T*)block;
		}

		public static object Target(IntPtr handle)
		{
			return GCHandle.FromIntPtr(handle).Target;
		}

		/// <summary>Whether the object implements the interface (QueryInterface).</summary>
		protected internal abstract bool Supports(Type iface);
	}

	public static unsafe class Com
	{
		public static readonly Guid CLSID_FilterGraph = new Guid("e436ebb3-524f-11ce-9f53-0020af0ba770");
		public static readonly Guid CLSID_CaptureGraphBuilder2 = new Guid("bf87b6e1-8c27-11d0-b3f0-00aa003761c5");
		const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
		const int E_NOINTERFACE = unchecked((int)0x80004002);

		public static int CoCreateInstance<T>(Guid clsid, out T* result) where T : unmanaged
		{
			ComObject created = null;
			if (clsid == CLSID_FilterGraph)
				created = new FilterGraph();
			else if (clsid == CLSID_CaptureGraphBuilder2)
				created = new CaptureGraphBuilder();
			else
			{
				ComRegistry.FilterClass filterClass;
				lock (ComRegistry.Filters)
					ComRegistry.Filters.TryGetValue(clsid, out filterClass);
				if (filterClass != null)
					created = new BaseFilter(clsid, filterClass);
			}
			result = null;
			if (created == null)
				return REGDB_E_CLASSNOTREG;
			return QueryInterface(created.Pointer<IUnknown>(), out result);
		}

		public static int QueryInterface<T>(void* from, out T* result) where T : unmanaged
		{
			result = null;
			if (from == null || !((ComObject)ComObject.Target(*(IntPtr*)from)).Supports(typeof(T)))
				return E_NOINTERFACE;
			result = (T*)from;
			return 0;
		}

		/// <summary>The moniker of a registered device, by its display name.</summary>
		public static int MkParseDisplayName(string displayName, out IMoniker* moniker)
		{
			DeviceMoniker device;
			lock (ComRegistry.Devices)
				ComRegistry.Devices.TryGetValue(displayName, out device);
			moniker = device == null ? null : device.Pointer<IMoniker>();
			return device == null ? unchecked((int)0x800401E4) : 0;
		}

		/// <summary>Deep copy of a media type, format block included (CopyMediaType).</summary>
		public static void CopyMediaType(_AMMediaType* target, _AMMediaType* source)
		{
			*target = *source;
			if (source->cbFormat > 0 && source->pbFormat != null)
			{
				target->pbFormat = (byte*)Marshal.AllocCoTaskMem(source->cbFormat);
				Buffer.MemoryCopy(source->pbFormat, target->pbFormat, source->cbFormat, source->cbFormat);
			}
			else
			{
				target->cbFormat = 0;
				target->pbFormat = null;
			}
		}

		/// <summary>_GUID has System.Guid's layout, so each is the other's bytes read anew.</summary>
		internal static Guid ToGuid(_GUID g)
		{
			return *(Guid*)&g;
		}

		internal static _GUID ToNative(Guid guid)
		{
			return *(_GUID*)&guid;
		}
	}

	/// <summary>A pin of a registered filter class.</summary>
	public class PinInfo
	{
		public readonly string Name;
		public readonly bool Output;
		/// <summary>Media major type the pin offers or accepts; Guid.Empty accepts any.</summary>
		public readonly Guid MajorType;
		/// <summary>Pin category (capture, preview), as a capture filter's pins have.</summary>
		public Guid Category;
		public long ProgramId;

		public PinInfo(string name, bool output, Guid majorType)
		{
			Name = name;
			Output = output;
			MajorType = majorType;
		}
	}

	/// <summary>The filters and devices installed on this machine.</summary>
	public static class ComRegistry
	{
		internal class FilterClass
		{
			public string Name;
			public long Duration;
			public PinInfo[] Pins;
		}

		internal static readonly Dictionary<Guid, FilterClass> Filters = new Dictionary<Guid, FilterClass>();
		internal static readonly Dictionary<string, DeviceMoniker> Devices = new Dictionary<string, DeviceMoniker>();

		/// <param name="duration">Length of the media a source filter delivers (100 ns units); 0 for none or live.</param>
		public static void RegisterFilter(Guid clsid, string name, long duration, params PinInfo[] pins)
		{
			lock (Filters)
				Filters[clsid] = new FilterClass { Name = name, Duration = duration, Pins = pins };
		}

		/// <param name="transport">Whether the device has a transport (IAMExtTransport), as a tape deck has.</param>
		public static void RegisterDevice(string displayName, string friendlyName, Guid filterClsid, bool transport)
		{
			lock (Devices)
				Devices[displayName] = new DeviceMoniker { FriendlyName = friendlyName, Clsid = filterClsid, HasTransport = transport };
		}
	}

	public sealed class FilterGraph : ComObject
	{
		public const int EC_COMPLETE = 1;
		const int Stopped = 0, Paused = 1, Running = 2;
		const int VFW_E_NOT_IN_GRAPH = unchecked((int)0x8004025F);
		const int VFW_E_ALREADY_CONNECTED = unchecked((int)0x80040204);
		const int VFW_E_TYPE_NOT_ACCEPTED = unchecked((int)0x8004022A);
		const int VFW_E_NOT_STOPPED = unchecked((int)0x80040224);
		const int E_ABORT = unchecked((int)0x80004004);

		readonly List<BaseFilter> filters = new List<BaseFilter>();
		readonly Queue<int> events = new Queue<int>();
		readonly ManualResetEvent eventHandle = new ManualResetEvent(false);
		int state;
		long position;
		DateTime runSince;
		Timer completion;

		protected internal override bool Supports(Type iface)
		{
			return iface == typeof(IUnknown) || iface == typeof(IGraphBuilder) || iface == typeof(IMediaControl)
				|| iface == typeof(IMediaEventEx) || iface == typeof(IMediaSeeking);
		}

		public BaseFilter[] Filters { get { lock (this) return filters.ToArray(); } }

		public int AddFilter(BaseFilter filter, string name)
		{
			lock (this)
			{
				if (filter.Graph != null)
					return unchecked((int)0x80040207); // VFW_E_DUPLICATE_NAME: already in a graph
				filter.Graph = this;
				if (name != null)
					filter.Name = name;
				filters.Add(filter);
			}
			return 0;
		}

		public int RemoveFilter(BaseFilter filter)
		{
			lock (this)
			{
				if (!filters.Remove(filter))
					return VFW_E_NOT_IN_GRAPH;
				foreach (PinObject pin in filter.Pins)
				{
					if (pin.Connected != null)
						Disconnect(pin.Connected);
					Disconnect(pin);
				}
				filter.Graph = null;
			}
			return 0;
		}

		public unsafe int Connect(PinObject output, PinObject input, _AMMediaType* mt)
		{
			lock (this)
			{
				if (output.Owner.Graph != this || input.Owner.Graph != this)
					return VFW_E_NOT_IN_GRAPH;
				if (state != Stopped)
					return VFW_E_NOT_STOPPED;
				if (output.Connected != null || input.Connected != null)
					return VFW_E_ALREADY_CONNECTED;
				if (!output.Output || input.Output)
					return unchecked((int)0x80040208); // VFW_E_INVALID_DIRECTION
				Guid major = mt != null ? Com.ToGuid(mt->majortype) : output.Info.MajorType != Guid.Empty ? output.Info.MajorType : input.Info.MajorType;
				if (!output.Accepts(major) || !input.Accepts(major))
					return VFW_E_TYPE_NOT_ACCEPTED;
				_AMMediaType type = new _AMMediaType();
				if (mt != null)
					type = *mt;
				else
				{
					type.majortype = Com.ToNative(major);
					type.bFixedSizeSamples = 1;
					type.lSampleSize = 1;
				}
				output.SetConnection(input, &type);
				input.SetConnection(output, &type);
			}
			return 0;
		}

		/// <summary>Disconnects the one pin (its peer keeps its side), as IFilterGraph::Disconnect does.</summary>
		public unsafe int Disconnect(PinObject pin)
		{
			lock (this)
			{
				if (state != Stopped)
					return VFW_E_NOT_STOPPED;
				if (pin.Connected == null)
					return 1;
				pin.SetConnection(null, null);
			}
			return 0;
		}

		public int State { get { lock (this) return state; } }

		long Duration
		{
			get
			{
				long duration = 0;
				foreach (BaseFilter filter in filters)
					duration = Math.Max(duration, filter.Duration);
				return duration;
			}
		}

		public long Position
		{
			get
			{
				lock (this)
				{
					if (state != Running)
						return position;
					long now = position + (DateTime.UtcNow - runSince).Ticks;
					return Duration > 0 ? Math.Min(now, Duration) : now;
				}
			}
			set
			{
				lock (this)
				{
					position = value;
					runSince = DateTime.UtcNow;
					if (state == Running)
						ScheduleCompletion();
				}
			}
		}

		void ScheduleCompletion()
		{
			if (completion != null)
				completion.Dispose();
			completion = null;
			long duration = Duration;
			if (duration > 0)
				completion = new Timer(delegate { Notify(EC_COMPLETE); }, null, Math.Max(0, (duration - position) / TimeSpan.TicksPerMillisecond), Timeout.Infinite);
		}

		void SetState(int next)
		{
			lock (this)
			{
				position = Position;
				runSince = DateTime.UtcNow;
				state = next;
				if (state == Running)
					ScheduleCompletion();
				else if (completion != null)
				{
					completion.Dispose();
					completion = null;
				}
			}
		}

		public int Run() { SetState(Running); return 0; }
		public int Pause() { SetState(Paused); return 0; }
		public int Stop() { SetState(Stopped); return 0; }
		/// <summary>Pauses so that filters can cue data, then stops.</summary>
		public int StopWhenReady() { SetState(Paused); SetState(Stopped); return 0; }

		public IntPtr EventHandle { get { return eventHandle.Handle; } }

		public void Notify(int code)
		{
			lock (events)
			{
				events.Enqueue(code);
				eventHandle.Set();
			}
		}

		public int GetEvent(out int code, out IntPtr param1, out IntPtr param2, int timeout)
		{
			param1 = param2 = IntPtr.Zero;
			code = 0;
			if (!eventHandle.WaitOne(timeout))
				return E_ABORT;
			lock (events)
			{
				if (events.Count == 0)
					return E_ABORT;
				code = events.Dequeue();
				if (events.Count == 0)
					eventHandle.Reset();
			}
			return 0;
		}

	}

	public sealed class BaseFilter : ComObject
	{
		public readonly Guid Clsid;
		public string Name;
		public FilterGraph Graph;
		public readonly long Duration;
		public readonly PinObject[] Pins;
		internal bool HasTransport;
		public int TransportMode;

		internal BaseFilter(Guid clsid, ComRegistry.FilterClass filterClass)
		{
			Clsid = clsid;
			Name = filterClass.Name;
			Duration = filterClass.Duration;
			Pins = new PinObject[filterClass.Pins.Length];
			for (int i = 0; i < Pins.Length; i++)
				Pins[i] = new PinObject(this, filterClass.Pins[i]);
		}

		protected internal override bool Supports(Type iface)
		{
			return iface == typeof(IUnknown) || iface == typeof(IBaseFilter) || (HasTransport && iface == typeof(IAMExtTransport));
		}
	}

	public sealed unsafe class PinObject : ComObject
	{
		public readonly BaseFilter Owner;
		internal readonly PinInfo Info;
		public PinObject Connected;
		_AMMediaType connectionType;
		/// <summary>Stream control: the pin delivers from StreamStart until StreamStop.</summary>
		public long StreamStart, StreamStop = long.MaxValue;

		internal PinObject(BaseFilter owner, PinInfo info)
		{
			Owner = owner;
			Info = info;
		}

		protected internal override bool Supports(Type iface)
		{
			return iface == typeof(IUnknown) || iface == typeof(IPin);
		}

		public bool Output { get { return Info.Output; } }
		public long ProgramId { get { return Info.ProgramId; } }

		internal bool Accepts(Guid major)
		{
			return Info.MajorType == Guid.Empty || major == Info.MajorType;
		}

		internal void SetConnection(PinObject peer, _AMMediaType* type)
		{
			lock (this)
			{
				if (connectionType.pbFormat != null)
					Marshal.FreeCoTaskMem((IntPtr)connectionType.pbFormat);
				connectionType = new _AMMediaType();
				Connected = peer;
				if (type != null)
					fixed (_AMMediaType* target = &connectionType)
						Com.CopyMediaType(target, type);
			}
		}

		internal int GetConnectionType(_AMMediaType* mt)
		{
			lock (this)
			{
				if (Connected == null)
					return unchecked((int)0x80040209); // VFW_E_NOT_CONNECTED
				fixed (_AMMediaType* source = &connectionType)
					Com.CopyMediaType(mt, source);
			}
			return 0;
		}

		/// <summary>The pin's preferred types: one of its major type, none when it takes any.</summary>
		internal _AMMediaType[] PreferredTypes
		{
			get
			{
				if (Info.MajorType == Guid.Empty)
					return new _AMMediaType[0];
				return new[] { new _AMMediaType { majortype = Com.ToNative(Info.MajorType), bFixedSizeSamples = 1, lSampleSize = 1 } };
			}
		}
	}

	public sealed class DeviceMoniker : ComObject
	{
		internal string FriendlyName;
		internal Guid Clsid;
		internal bool HasTransport;
		BaseFilter filter;

		protected internal override bool Supports(Type iface)
		{
			return iface == typeof(IUnknown) || iface == typeof(IMoniker);
		}

		/// <summary>Reads the device's property bag: FriendlyName and CLSID.</summary>
		internal string ReadProperty(string name)
		{
			return name == "FriendlyName" ? FriendlyName : name == "CLSID" ? Clsid.ToString("B") : null;
		}

		/// <summary>The device's filter; a device has one.</summary>
		internal BaseFilter Bind()
		{
			lock (this)
			{
				if (filter == null)
				{
					unsafe
					{
						IBaseFilter* created;
						if (Com.CoCreateInstance(Clsid, out created) < 0)
							return null;
						filter = created->Filter;
					}
					filter.HasTransport = HasTransport;
				}
				return filter;
			}
		}
	}

	public sealed class CaptureGraphBuilder : ComObject
	{
		internal FilterGraph Graph;

		protected internal override bool Supports(Type iface)
		{
			return iface == typeof(IUnknown) || iface == typeof(Garleza.Capture.Native.ICaptureGraphBuilder2);
		}

		/// <summary>Sets when the filter's pins of the category (and major type, unless empty) deliver.</summary>
		internal int ControlStream(Guid category, Guid type, BaseFilter filter, long start, long stop)
		{
			int found = 0;
			foreach (PinObject pin in filter.Pins)
			{
				if (pin.Output && pin.Info.Category == category && (type == Guid.Empty || pin.Info.MajorType == type))
				{
					pin.StreamStart = start;
					pin.StreamStop = stop;
					found++;
				}
			}
			return found > 0 ? 0 : unchecked((int)0x80070490); // E_NOTFOUND
		}
	}
}

namespace DirectShowNative
{
	/// <summary>The parameters a filter exposes through IModuleConfig.</summary>
	public sealed class ModuleParameters : ComObject
	{
		const int E_ACCESSDENIED = unchecked((int)0x80070005);
		const int E_INVALIDARG = unchecked((int)0x80070057);
		readonly List<Parameter> parameters = new List<Parameter>();

		public sealed class Parameter : ComObject
		{
			internal Guid Id;
			internal string Name;
			internal object Default, committed, staged;
			internal bool ReadOnly, Visible = true;
			/// <summary>The values the parameter takes and their names; empty when any value goes.</summary>
			internal object[] ValidValues;
			internal string[] ValueNames;

			protected internal override bool Supports(Type iface) { return iface == typeof(IUnknown) || iface == typeof(IParamConfig); }

			internal object Value(bool committedOnly) { lock (this) return committedOnly || staged == null ? committed : staged; }

			internal int SetValue(object value, bool commit)
			{
				if (ReadOnly)
					return E_ACCESSDENIED;
				if (ValidValues.Length > 0 && Array.IndexOf(ValidValues, value) < 0)
					return E_INVALIDARG;
				lock (this)
				{
					staged = value;
					if (commit)
						Commit();
				}
				return 0;
			}

			/// <summary>Makes the staged value the value; true when that changed it.</summary>
			internal bool Commit()
			{
				lock (this)
				{
					bool changed = staged != null && !staged.Equals(committed);
					if (staged != null)
						committed = staged;
					staged = null;
					return changed;
				}
			}
		}

		protected internal override bool Supports(Type iface) { return iface == typeof(IUnknown) || iface == typeof(IModuleConfig); }

		/// <param name="validValues">The values the parameter takes, with their names after them in names; none for any value.</param>
		public void Add(Guid id, string name, object defaultValue, bool readOnly, object[] validValues, string[] names)
		{
			lock (parameters)
				parameters.Add(new Parameter { Id = id, Name = name, Default = defaultValue, committed = defaultValue, ReadOnly = readOnly,
					ValidValues = validValues ?? new object[0], ValueNames = names ?? new string[0] });
		}

		internal Parameter Find(Guid id)
		{
			lock (parameters)
				return parameters.Find(p => p.Id == id);
		}

		internal Guid[] Ids { get { lock (parameters) return parameters.ConvertAll(p => p.Id).ToArray(); } }

		internal void SetDefaults()
		{
			lock (parameters)
				foreach (Parameter p in parameters)
					if (!p.ReadOnly)
						p.staged = p.Default;
		}

		internal Guid[] Commit()
		{
			lock (parameters)
				return parameters.FindAll(p => p.Commit()).ConvertAll(p => p.Id).ToArray();
		}

		internal void Decline()
		{
			lock (parameters)
				foreach (Parameter p in parameters)
					p.staged = null;
		}
	}
}
