using System;
using System.Threading;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Utils;
using JalleTec.Media.Core.Base.Exceptions;
using JalleTec.Media.Core.Base.Filter;

namespace JalleTec.Media.Core.Base.Utils
{
    /// <summary>
    /// Base of the DirectShow graphs: holds the filter graph and the capture graph builder, builds
    /// a graph from a profile, runs, pauses and stops it and raises Completed when the graph
    /// reports that it completed.
    /// </summary>
    public abstract class DSGraphBase2 : IDSGraphBase2
    {
        private IFilterGraph2 mGraph;
        private ICaptureGraphBuilder2 mCaptureGraphBuilder;
        private Thread mEventThread;
        /// <summary>
        /// Stop and Dispose clear the flag from other threads while the event thread reads it;
        /// volatile makes that thread see the change.
        /// </summary>
        private volatile bool mWatching;

        protected DSGraphBase2(Control synchronisationControl)
        {
            SynchronisationControl = synchronisationControl;
            // The graph exists from construction, so subclasses can add filters straight away.
            CreateGraph();
        }

        public event DSCompletedDelegate Completed;

        public Control SynchronisationControl { get; set; }

        public GraphProfile Profile { get; set; }

        protected IFilterGraph2 EncoderGraph
        {
            get { return mGraph; }
        }

        protected ICaptureGraphBuilder2 CaptureGraphBuilder
        {
            get { return mCaptureGraphBuilder; }
        }

        private void CreateGraph()
        {
            mGraph = (IFilterGraph2)new FilterGraph();
            mCaptureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            DsUtils.CheckHR(mCaptureGraphBuilder.SetFiltergraph(mGraph));
        }

        public virtual void Run()
        {
            LogThreadID("DSGraphBase2.Run()");
            // Run after Pause keeps the watcher that is already running, because WatchEvents
            // returns early while it watches.
            DsUtils.CheckHR(((IMediaControl)mGraph).Run());
            WatchEvents();
        }

        public virtual void Pause()
        {
            DsUtils.CheckHR(((IMediaControl)mGraph).Pause());
        }

        public virtual void Stop()
        {
            // The flag is cleared first; the event thread then ends within about one 100 ms wait.
            mWatching = false;
            DsUtils.CheckHR(((IMediaControl)mGraph).Stop());
        }

        public virtual void Dispose()
        {
            mWatching = false;
            if (mGraph != null)
            {
                ((IMediaControl)mGraph).Stop();
                FilterGraphTools.RemoveAllFilters(mGraph);
                // With the graph null, a second Dispose does nothing.
                mGraph = null;
                mCaptureGraphBuilder = null;
            }
        }

        /// <summary>Throws the graph away and starts an empty one.</summary>
        protected void Reset()
        {
            // Completed subscribers are kept across the reset; only the graph, builder and profile
            // are replaced.
            Dispose();
            Profile = null;
            CreateGraph();
        }

        protected virtual IBaseFilter CreateFilter(FilterItem filterItem)
        {
            return FilterManager.GetInstance().CreateFilter(filterItem);
        }

        protected int SetSyncSource(object clock)
        {
            return ((IMediaFilter)mGraph).SetSyncSource(clock);
        }

        /// <summary>Creates the profile's filters, adds them to the graph and connects them.</summary>
        protected void BuildGraph(string profile)
        {
            Profile = new GraphProfile(profile);
            // Filters keep the index of their FilterItems, which is how connections find them, and
            // all are in the graph before any connection is made.
            var filters = new IBaseFilter[Profile.FilterItems.Count];
            for (int i = 0; i < filters.Length; i++)
            {
                FilterItem item = Profile.FilterItems[i];
                filters[i] = CreateFilter(item);
                DsUtils.CheckHR(mGraph.AddFilter(filters[i], item.Name));
            }
            for (int i = 0; i < filters.Length; i++)
            {
                FilterItem item = Profile.FilterItems[i];
                foreach (DownStreamConnection c in item.DownStreamConnectionList)
                {
                    int sink = FilterItem.FindFilterItemIndexByID(Profile.FilterItems, c.DownStreamFilterId);
                    if (sink < 0)
                    {
                        // Filters added so far stay in the graph when this throws.
                        throw new Exception("Profile " + profile + ": no filter " + c.DownStreamFilterId);
                    }
                    // SourcePin and SinkPin are indexes into the pins of one direction only; an
                    // index out of range throws.
                    DsUtils.ConnectFilters(mGraph, filters[i],
                        DsUtils.GetDSPinList(filters[i], PinDirection.Output)[c.SourcePin],
                        DsUtils.GetDSPinList(filters[sink], PinDirection.Input)[c.SinkPin],
                        filters[sink], item, Profile.FilterItems[sink]);
                }
            }
        }

        protected void RenderFile(string file)
        {
            // Only a negative HRESULT throws; success codes such as a partial render pass.
            int hr = mGraph.RenderFile(file, null);
            if (hr < 0)
            {
                throw new CouldNotRenderFileException(file, "Could not render " + file + " (0x" + hr.ToString("x8") + ")");
            }
        }

        protected void LogThreadID(string where)
        {
            Console.WriteLine(where + " on thread " + Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>Waits on the graph's events and raises Completed on the synchronisation control.</summary>
        private void WatchEvents()
        {
            if (mWatching)
            {
                return;
            }
            mWatching = true;
            var events = (IMediaEventEx)mGraph;
            mEventThread = new Thread(() =>
            {
                while (mWatching)
                {
                    EventCode code;
                    IntPtr p1, p2;
                    // The 100 ms timeout makes the loop check mWatching again; a timeout also
                    // returns a failure and is skipped.
                    if (events.GetEvent(out code, out p1, out p2, 100) < 0)
                    {
                        continue;
                    }
                    // Every event's parameters are freed, including the events that are ignored.
                    events.FreeEventParams(code, p1, p2);
                    if (code == EventCode.Complete || code == EventCode.ErrorAbort || code == EventCode.UserAbort)
                    {
                        // Complete, ErrorAbort and UserAbort all end watching, so Completed is
                        // raised once per Run.
                        mWatching = false;
                        OnCompleted();
                    }
                }
            });
            mEventThread.IsBackground = true;
            mEventThread.Start();
        }

        private void OnCompleted()
        {
            if (Completed == null)
            {
                return;
            }
            // Called on the event thread; without a handle, Completed runs there instead of on the
            // control's thread.
            if (SynchronisationControl != null && SynchronisationControl.IsHandleCreated)
            {
                SynchronisationControl.BeginInvoke(new SyncCallDelegate(() => Completed(this)));
            }
            else
            {
                Completed(this);
            }
        }
    }
}
