// Stand-in for DirectShowLib's graph interfaces (Windows DirectShow), with only the members that
// the project calls. The stand-in classes in Graph.cs implement them.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public interface IFilterGraph
    {
        int AddFilter(IBaseFilter filter, string name);

        int RemoveFilter(IBaseFilter filter);

        /// <summary>
        /// This stub returns the filters as an array. DirectShowLib's IFilterGraph returns an
        /// IEnumFilters enumerator instead.
        /// </summary>
        int EnumFilters(out IBaseFilter[] filters);

        int SetDefaultSyncSource();
    }

    public interface IGraphBuilder : IFilterGraph
    {
        int Connect(IPin pinOut, IPin pinIn);

        int Render(IPin pinOut);

        int RenderFile(string file, string playList);
    }

    public interface IFilterGraph2 : IGraphBuilder
    {
        int AddSourceFilterForMoniker(DsMoniker moniker, object bindContext, string filterName, out IBaseFilter filter);
    }

    public interface IMediaFilter
    {
        int Stop();

        int Pause();

        int Run(long start);

        int GetState(int msTimeout, out FilterState state);

        int SetSyncSource(object clock);
    }

    /// <summary>The property pages of an object (no stand-in filter has any).</summary>
    public interface ISpecifyPropertyPages
    {
        int GetPages(out DsCAUUID pPages);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DsCAUUID
    {
        public int cElems;
        public IntPtr pElems;
    }

    public interface IBaseFilter : IMediaFilter
    {
        int GetClassID(out Guid classId);

        int QueryFilterInfo(out FilterInfo info);
    }

    public interface IPin
    {
        int ConnectedTo(out IPin pin);

        int ConnectionMediaType(AMMediaType mediaType);

        int QueryDirection(out PinDirection direction);

        int QueryPinInfo(out PinInfo info);

        int QueryAccept(AMMediaType mediaType);

        int Disconnect();
    }

    public interface IMediaControl
    {
        int Run();

        int Pause();

        int Stop();

        int GetState(int msTimeout, out FilterState state);
    }

    public interface IMediaSeeking
    {
        int GetDuration(out long duration);
    }

    public interface IMediaEventEx
    {
        int GetEvent(out EventCode eventCode, out IntPtr param1, out IntPtr param2, int msTimeout);

        int FreeEventParams(EventCode eventCode, IntPtr param1, IntPtr param2);
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder graph);

        int RenderStream(object pinCategory, object mediaType, object source, IBaseFilter compressor, IBaseFilter renderer);

        int SetOutputFileName(Guid type, string file, out IBaseFilter mux, out IFileSinkFilter sink);
    }

    public interface IFileSinkFilter
    {
        int SetFileName(string fileName, AMMediaType mediaType);

        int GetCurFile(out string fileName, AMMediaType mediaType);
    }

    public interface IMediaSample
    {
    }

    public interface ISampleGrabberCB
    {
        int SampleCB(double sampleTime, IMediaSample sample);

        int BufferCB(double sampleTime, IntPtr buffer, int bufferLength);
    }

    public interface ISampleGrabber
    {
        int SetMediaType(AMMediaType mediaType);

        int SetCallback(ISampleGrabberCB callback, int whichMethodToCallback);
    }

    public interface IAMAudioInputMixer
    {
        int put_Enable(bool enable);

        int get_Enable(out bool enable);

        int put_MixLevel(double level);

        int get_MixLevel(out double level);
    }

    public interface IVideoWindow
    {
        int put_Owner(IntPtr owner);

        int put_WindowStyle(WindowStyle style);

        int put_MessageDrain(IntPtr drain);

        int SetWindowPosition(int left, int top, int width, int height);
    }

    public interface IBasicVideo
    {
        int GetVideoSize(out int width, out int height);
    }

    public interface IVMRWindowlessControl
    {
        int RepaintVideo(IntPtr hwnd, IntPtr hdc);

        int SetVideoPosition(DsRect source, DsRect destination);

        int DisplayModeChanged();
    }

    public interface IVMRWindowlessControl9
    {
        int RepaintVideo(IntPtr hwnd, IntPtr hdc);

        int SetVideoPosition(DsRect source, DsRect destination);

        int DisplayModeChanged();
    }

    namespace BDA
    {
        public interface ITuningSpace
        {
            int CreateTuneRequest(out ITuneRequest tuneRequest);

            int put_DefaultLocator(ILocator locator);
        }

        public interface ILocator
        {
            int put_CarrierFrequency(int frequency);
        }

        public interface IDVBTLocator : ILocator
        {
            int put_Bandwidth(int bandwidth);
        }

        public interface ITuneRequest
        {
            int get_Locator(out ILocator locator);

            int put_Locator(ILocator locator);
        }

        public interface IDVBTuneRequest : ITuneRequest
        {
            int put_ONID(int onid);

            int put_TSID(int tsid);

            int put_SID(int sid);
        }

        public interface ITuner
        {
            int put_TuningSpace(ITuningSpace tuningSpace);

            int put_TuneRequest(ITuneRequest tuneRequest);

            int Validate(ITuneRequest tuneRequest);
        }
    }
}
