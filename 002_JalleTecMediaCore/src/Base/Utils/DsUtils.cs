using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using DirectShowLib;

namespace JalleTec.Media.Core.Base.Utils
{
    /// <summary>A device of a DirectShow category, as shown in a selection list.</summary>
    public class DsDeviceItem
    {
        public DsDeviceItem(DsDevice device)
        {
            Device = device;
        }

        public DsDevice Device { get; private set; }

        public IBaseFilter GetDSFilterFromDevice()
        {
            Guid iid = typeof(IBaseFilter).GUID;
            object filter;
            // Each call binds the moniker again.
            Device.Mon.BindToObject(null, null, ref iid, out filter);
            return (IBaseFilter)filter;
        }

        public override string ToString()
        {
            // The device name is what a selection list shows.
            return Device.Name;
        }
    }

    /// <summary>Helpers over DirectShow graphs, filters and pins.</summary>
    public static class DsUtils
    {
        public static void CheckHR(int hr)
        {
            if (hr < 0)
            {
                // Only negative HRESULTs throw; S_FALSE and other success codes pass.
                Marshal.ThrowExceptionForHR(hr);
            }
        }

        public static void FreeAMMediaType(AMMediaType mediaType)
        {
            if (mediaType != null)
            {
                mediaType.formatType = Guid.Empty;
            }
        }

        /// <summary>Releases a COM reference; objects that are not COM objects hold none.</summary>
        public static int ReleaseComObject(object o)
        {
            // Returns the remaining reference count, or 0 for an object that is not a COM object.
            return Marshal.IsComObject(o) ? Marshal.ReleaseComObject(o) : 0;
        }

        public static List<IPin> GetDSPinList(IBaseFilter filter, PinDirection direction)
        {
            var pins = new List<IPin>();
            IPin pin;
            // i counts pins of the given direction only; the list ends at the first index that
            // gives no pin.
            for (int i = 0; (pin = DsFindPin.ByDirection(filter, direction, i)) != null; i++)
            {
                pins.Add(pin);
            }
            return pins;
        }

        public static List<IPin> GetDSPinList(IBaseFilter filter, PinDirection direction, PinConnectedStatus status)
        {
            return GetDSPinList(filter, direction).FindAll(p =>
            {
                IPin peer;
                // A pin counts as connected only when ConnectedTo succeeds and returns a peer.
                return (p.ConnectedTo(out peer) >= 0 && peer != null) == (status == PinConnectedStatus.Connected);
            });
        }

        public static void ReleaseDSPinList(List<IPin> pins)
        {
            foreach (IPin pin in pins)
            {
                ReleaseComObject(pin);
            }
            // Every pin is released and the list is left empty, so it must not be used for those
            // pins again.
            pins.Clear();
        }

        public static PinType GetPinType(IPin pin)
        {
            var mediaType = new AMMediaType();
            // A connected pin reports its actual type. An unconnected pin is asked for Video
            // first, so a pin taking both types counts as Video.
            if (pin.ConnectionMediaType(mediaType) >= 0)
            {
                return mediaType.majorType == MediaType.Video ? PinType.Video
                    : mediaType.majorType == MediaType.Audio ? PinType.Audio : PinType.Unknown;
            }
            return Accepts(pin, MediaType.Video) ? PinType.Video : Accepts(pin, MediaType.Audio) ? PinType.Audio : PinType.Unknown;
        }

        private static bool Accepts(IPin pin, Guid majorType)
        {
            var mediaType = new AMMediaType { majorType = majorType };
            // Only S_OK counts; S_FALSE is a success code but means the type is refused.
            return pin.QueryAccept(mediaType) == 0;
        }

        private static string GetFilterName(IBaseFilter filter)
        {
            FilterInfo info;
            filter.QueryFilterInfo(out info);
            // A filter without a name gives an empty string, so name comparisons never meet null.
            return info.achName ?? "";
        }

        /// <summary>The first unconnected output pin that takes the given major type.</summary>
        public static IPin GetOutputPin(IBaseFilter filter, Guid majorType)
        {
            // Null when no free output pin takes the type.
            return GetDSPinList(filter, PinDirection.Output, PinConnectedStatus.Unconnected).Find(p => Accepts(p, majorType));
        }

        private static List<IBaseFilter> GetFilters(IFilterGraph graph)
        {
            IBaseFilter[] filters;
            // A failure to enumerate throws rather than giving an empty list.
            CheckHR(graph.EnumFilters(out filters));
            return new List<IBaseFilter>(filters);
        }

        public static string GetGraphFilters(IFilterGraph graph)
        {
            var text = new StringBuilder();
            foreach (IBaseFilter filter in GetFilters(graph))
            {
                Guid clsid;
                filter.GetClassID(out clsid);
                text.AppendLine(GetFilterName(filter) + " {" + clsid + "}");
            }
            return text.ToString();
        }

        public static IBaseFilter FindFilterByClsid(IFilterGraph graph, Guid clsid)
        {
            return GetFilters(graph).Find(f =>
            {
                Guid id;
                f.GetClassID(out id);
                return id == clsid;
            });
        }

        public static IBaseFilter FindFilterByName(IFilterGraph graph, string name)
        {
            // The name must match exactly, case included; the first match is returned.
            return GetFilters(graph).Find(f => GetFilterName(f) == name);
        }

        public static bool GraphContainsFilter(IFilterGraph graph, IBaseFilter filter)
        {
            return GetFilters(graph).Contains(filter);
        }

        public static IBaseFilter FindVideoRenderer(IFilterGraph graph)
        {
            return FindRenderer(graph, PinType.Video);
        }

        public static IBaseFilter FindAudioRenderer(IFilterGraph graph)
        {
            return FindRenderer(graph, PinType.Audio);
        }

        /// <summary>A renderer has inputs and no outputs; its connected input tells the stream.</summary>
        private static IBaseFilter FindRenderer(IFilterGraph graph, PinType type)
        {
            return GetFilters(graph).Find(f =>
            {
                // Any output pin rules a filter out. The stream type comes from its first
                // connected input, so a filter with no connected input is never found.
                if (GetDSPinList(f, PinDirection.Output).Count > 0)
                {
                    return false;
                }
                List<IPin> inputs = GetDSPinList(f, PinDirection.Input, PinConnectedStatus.Connected);
                return inputs.Count > 0 && GetPinType(inputs[0]) == type;
            });
        }

        /// <summary>The output pin that feeds the filter's first connected input.</summary>
        public static IPin GetDSUpstreamPin(IBaseFilter filter)
        {
            // Only the first connected input is looked at; null when none is connected.
            foreach (IPin input in GetDSPinList(filter, PinDirection.Input, PinConnectedStatus.Connected))
            {
                IPin upstream;
                input.ConnectedTo(out upstream);
                return upstream;
            }
            return null;
        }

        public static void DisconnectPinConnection(IPin pin, IFilterGraph graph)
        {
            IPin peer;
            // The peer is disconnected first and then the pin; a failing HRESULT on either throws.
            if (pin.ConnectedTo(out peer) >= 0 && peer != null)
            {
                CheckHR(peer.Disconnect());
            }
            CheckHR(pin.Disconnect());
        }

        /// <summary>Connects a pin to a filter that the graph already holds.</summary>
        public static void ConnectFilters(ICaptureGraphBuilder2 builder, IPin source, IBaseFilter sink, FilterItem sinkItem)
        {
            // With no category or media type given, the builder may insert intermediate filters on
            // the way to the sink.
            int hr = builder.RenderStream(null, null, source, null, sink);
            if (hr < 0)
            {
                throw new Exception("Could not connect to " + sinkItem.Name + " (0x" + hr.ToString("x8") + ")");
            }
        }

        public static void ConnectFilters(IGraphBuilder graph, IBaseFilter source, IPin sourcePin, IPin sinkPin, IBaseFilter sink,
            FilterItem sourceItem, FilterItem sinkItem)
        {
            // Connect may add intermediate filters when the two pins do not connect directly.
            int hr = graph.Connect(sourcePin, sinkPin);
            if (hr < 0)
            {
                throw new Exception("Could not connect " + sourceItem.Name + " to " + sinkItem.Name + " (0x" + hr.ToString("x8") + ")");
            }
        }

        public static bool HasPropertyPage(IBaseFilter filter)
        {
            return filter is ISpecifyPropertyPages;
        }

        /// <summary>Opens the filter's property pages in the system's property frame, owned by the window.</summary>
        public static void ShowPropertyPage(IBaseFilter filter, IntPtr owner)
        {
            DsCAUUID pages;
            CheckHR(((ISpecifyPropertyPages)filter).GetPages(out pages));
            FilterInfo info;
            filter.QueryFilterInfo(out info);
            // The frame takes an array of objects; a single object passed by ref with a count of 1
            // is that array.
            object unknown = filter;
            try
            {
                // The frame is modal, so this returns only after the user closes it.
                CheckHR(OleCreatePropertyFrame(owner, 0, 0, info.achName, 1, ref unknown, pages.cElems, pages.pElems, 0, 0, IntPtr.Zero));
            }
            finally
            {
                // GetPages allocates the page list for the caller to free, and QueryFilterInfo
                // adds a reference to the graph that is released here.
                Marshal.FreeCoTaskMem(pages.pElems);
                ReleaseComObject(info.pGraph);
            }
        }

        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        private static extern int OleCreatePropertyFrame(IntPtr owner, int x, int y, string caption, int objects,
            [MarshalAs(UnmanagedType.Interface)] ref object unknown, int pages, IntPtr pageClsids, int lcid, int reserved, IntPtr reserved2);

        public static List<DsDeviceItem> GetCompressorsOfCat(Guid category)
        {
            return new List<DsDeviceItem>(Array.ConvertAll(DsDevice.GetDevicesOfCat(category), d => new DsDeviceItem(d)));
        }

        /// <summary>The largest size of the source's aspect ratio that fits into the target.</summary>
        public static Size ScaleToFit(Size source, Size target)
        {
            // A source with no positive size returns the target unchanged.
            if (source.Width <= 0 || source.Height <= 0)
            {
                return target;
            }
            // 1920x1080 into 800x600: min(0.4167, 0.5556) gives 800x450; casting to int rounds
            // down.
            double scale = Math.Min((double)target.Width / source.Width, (double)target.Height / source.Height);
            return new Size((int)(source.Width * scale), (int)(source.Height * scale));
        }
    }
}
