// Stand-in for DirectShowLib, the .NET binding of Windows' DirectShow media-graph host, which
// these machines do not have. Only the types and members that the project calls are here: a
// graph keeps its filters and pin connections in memory, runs, pauses and stops them, and reports
// completion for file sources; devices are one stand-in device per category. No media is decoded.
using System;
using System.Drawing;

namespace DirectShowLib
{
    public enum PinDirection { Input, Output }

    public enum FilterState { Stopped, Paused, Running }

    public enum EventCode { Complete = 0x01, UserAbort = 0x02, ErrorAbort = 0x03 }

    [Flags]
    public enum WindowStyle { Child = 0x40000000, ClipSiblings = 0x04000000, ClipChildren = 0x02000000 }

    public static class MediaType
    {
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00aa00389b71");
        public static readonly Guid Audio = new Guid("73647561-0000-0010-8000-00aa00389b71");
        public static readonly Guid Stream = new Guid("e436eb83-524f-11ce-9f53-0020af0ba770");
    }

    public static class MediaSubType
    {
        public static readonly Guid Avi = new Guid("e436eb88-524f-11ce-9f53-0020af0ba770");
    }

    public static class FilterCategory
    {
        public static readonly Guid AudioInputDevice = new Guid("33d9a762-90c8-11d0-bd43-00a0c911ce86");
        public static readonly Guid VideoInputDevice = new Guid("860bb310-5d01-11d0-bd3b-00a0c911ce86");
        public static readonly Guid AudioCompressorCategory = new Guid("33d9a761-90c8-11d0-bd43-00a0c911ce86");
        public static readonly Guid VideoCompressorCategory = new Guid("33d9a760-90c8-11d0-bd43-00a0c911ce86");
        public static readonly Guid BDASourceFiltersCategory = new Guid("71985f48-1ca1-11d3-9cc8-00c04f7971e0");
        public static readonly Guid BDAReceiverComponentsCategory = new Guid("fd0a5af4-b41d-11d2-9c95-00c04f7971e0");
        public static readonly Guid BDATransportInformationRenderersCategory = new Guid("a2e3074f-6c3d-11d3-b653-00c04f79498e");
        public static readonly Guid BDARenderingFiltersCategory = new Guid("71985f4a-1ca1-11d3-9cc8-00c04f7971e0");
    }

    public class AMMediaType
    {
        public Guid majorType;
        public Guid subType;
        public Guid formatType;
    }

    public struct FilterInfo
    {
        public string achName;
        public IFilterGraph pGraph;
    }

    public struct PinInfo
    {
        public IBaseFilter filter;
        public PinDirection dir;
        public string name;
    }

    public class DsRect
    {
        public int left, top, right, bottom;

        public static DsRect FromRectangle(Rectangle r)
        {
            return new DsRect { left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom };
        }
    }

    /// <summary>Registration of a graph in the running object table; nothing looks at it here.</summary>
    public class DsROTEntry : IDisposable
    {
        public DsROTEntry(IFilterGraph graph) { }

        public void Dispose() { }
    }

    /// <summary>The moniker of a device: binding it creates the device's filter.</summary>
    public class DsMoniker
    {
        private readonly Guid mCategory;
        private readonly string mName;

        internal DsMoniker(Guid category, string name)
        {
            mCategory = category;
            mName = name;
        }

        /// <summary>
        /// The bind context and iid are ignored, so the result is the device's filter whatever
        /// interface is asked for.
        /// </summary>
        public void BindToObject(object bindCtx, object toLeft, ref Guid iid, out object result)
        {
            result = Filter.ForDevice(mCategory, mName);
        }
    }

    /// <summary>Each category that the program asks for has one stand-in device.</summary>
    public class DsDevice : IDisposable
    {
        private DsDevice(Guid category, string name)
        {
            Name = name;
            Mon = new DsMoniker(category, name);
        }

        public string Name { get; private set; }

        public DsMoniker Mon { get; private set; }

        public static DsDevice[] GetDevicesOfCat(Guid category)
        {
            // This always gives one device, even where none is installed; DirectShowLib then
            // returns an empty array.
            return new[] { new DsDevice(category, Filter.DeviceName(category)) };
        }

        public void Dispose() { }
    }

    public static class DsFindPin
    {
        public static IPin ByDirection(IBaseFilter filter, PinDirection direction, int index)
        {
            var f = filter as Filter;
            // A filter of another class gives null here, where DirectShowLib enumerates the pins
            // of any IBaseFilter.
            if (f == null)
            {
                return null;
            }
            int n = 0;
            foreach (Pin p in f.Pins)
            {
                if (p.Direction == direction && n++ == index)
                {
                    return p;
                }
            }
            return null;
        }
    }

    namespace Utils
    {
        public static class FilterGraphTools
        {
            public static bool IsThisComObjectInstalled(Guid clsid)
            {
                return Filter.IsKnown(clsid);
            }

            public static IBaseFilter AddFilterFromClsid(IGraphBuilder graphBuilder, Guid clsid, string name)
            {
                IBaseFilter filter = new Filter(clsid, name);
                graphBuilder.AddFilter(filter, name);
                return filter;
            }

            public static void RemoveAllFilters(IGraphBuilder graphBuilder)
            {
                ((FilterGraph)graphBuilder).RemoveAll();
            }

            public static void DisconnectPins(IBaseFilter filter)
            {
                foreach (Pin p in ((Filter)filter).Pins)
                {
                    p.Disconnect();
                }
            }
        }
    }

    namespace SBE
    {
        public interface IStreamBufferSink
        {
        }
    }
}
