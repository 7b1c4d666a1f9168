/*
 * Drives a capture device's filter graph from one worker thread. The public Preview and Capture
 * methods only signal manual-reset events; the worker waits on these together with the graph's own
 * event handle and runs the matching On handler. The flags bCapturing and bPreviewing are written
 * by handlers on the worker and read by callers to decide which extra commands to signal. The
 * constructor adds the device's filter and has the derived class build the preview and capture
 * branches before any command runs. The worker starts on the first command and clears its own
 * reference when its loop ends, so a later command starts a new one.
 */
using System; 
using System.Collections; 
using System.Runtime.InteropServices; 
using Garleza.Utilities; 
using Garleza.Devices; 
using Garleza.Capture.Native;

namespace Garleza.Capture
{
    public abstract class CaptureGraph : CustomGraph
    {

        #region Private Fields
        /// <summary>
        /// Lets Dispose stop the worker and dispose the base once, however often Dispose is called.
        /// </summary>
        bool bDisposed = false;

        unsafe ICaptureGraphBuilder2 * m_pCaptureGraph;


        //Параметры текущего графа


        bool bPreviewing;
        /// <summary>
        /// True when CaptureStart found preview off, so CaptureStop also stops the graph;
        /// PreviewRun clears it, so a later CaptureStop leaves a running preview alone.
        /// </summary>
        bool bPreviewDuringCapturing;
        /// <summary>
        /// Set by OnCaptureStarting and cleared by OnCaptureStopping or OnGraphStopping on the
        /// worker thread; the public methods read it to decide whether to start or stop the whole
        /// graph as well.
        /// </summary>
        bool bCapturing;
        long startTime;
        long stopTime;
        
        /// <summary>
        /// Device given to the constructor; it supplies the capture filter and, through
        /// ToExtTransport, the optional transport whose mode the preview handlers change.
        /// </summary>
        Device captureDevice = null;
        /// <summary>
        /// Bound from the device in CreateFilters and passed to every ControlStream call; if
        /// BindFilter returns null it stays null and nothing is added to the graph.
        /// </summary>
        Filter captureFilter = null;

        /// <summary>
        /// Category identifiers handed to ControlStream to pick whether the preview or the capture
        /// stream of the capture filter is started or stopped.
        /// </summary>
        static readonly Guid PinCategoryPreview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
        static readonly Guid PinCategoryCapture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        #endregion

        #region Methods

        /// <summary>
        /// When no capture runs, this also closes any capture file and starts the graph. The worker
        /// takes signalled events lowest index first, so with all three pending it runs StopCapture
        /// (1), then PreviewRun (2), then GraphStart (7), whatever order the Set calls came in.
        /// </summary>
        public virtual void PreviewRun()
        {
            // Marks that preview was asked for on its own, so a later CaptureStop will not stop
            // the graph while bPreviewing is true.
            bPreviewDuringCapturing = false;

            if (!this.bCapturing)
            {
                // Starts the worker on demand; a manual-reset event stays signalled until the
                // worker resets it, so a command set while the thread is still starting is not
                // lost.
                if (this.m_ControlThread == null)
                {
                    this.StartThreadProc();
                }

                // This will close the file (it may also shut down the device)
                this.cmd_CaptureStop.Set();

                // This will start the processing graph (live video) for both capture and preview
                this.cmd_GraphStart.Set();

            }
            // Also signalled during a capture, where it only sets bPreviewing and the transport
            // mode without changing the graph state.
            this.cmd_PreviewRun.Set();

        }

        /// <summary>
        /// Pauses the whole graph, not just the preview branch, and puts the device transport into
        /// freeze mode when there is one.
        /// </summary>
        public virtual void PreviewPause()
        {
            if (this.m_ControlThread == null)
            {
                this.StartThreadProc();
            }
            this.cmd_PreviewPause.Set();

        }

        /// <summary>
        /// Stops the preview stream; the graph is stopped only when no capture runs, so an ongoing
        /// capture keeps recording. The worker handles PreviewStop (index 4) before GraphStop
        /// (index 8).
        /// </summary>
        public virtual void PreviewStop()
        {
            if (this.m_ControlThread == null)
            {
                this.StartThreadProc();
            }
            this.cmd_PreviewStop.Set();
            if (!this.bCapturing)
            {
                this.cmd_GraphStop.Set();
            }

        }

        /// <summary>
        /// Changes only the device transport mode; on a device without a transport the command has
        /// no effect.
        /// </summary>
        public virtual void PreviewRewind()
        {
            if (this.m_ControlThread == null)
            {
                this.StartThreadProc();
            }
            this.cmd_PreviewRewind.Set();

        }

        /// <summary>
        /// Like PreviewRewind, this acts only through the device transport and does nothing on a
        /// device without one.
        /// </summary>
        public virtual void PreviewFastForward()
        {
            if (this.m_ControlThread == null)
            {
                this.StartThreadProc();
            }
            this.cmd_PreviewFastForward.Set();

        }

        /// <summary>
        /// Example with preview off: bPreviewDuringCapturing becomes true, and the worker then
        /// handles StartCapture (index 0), PreviewRun (2) and GraphStart (7) in that order, so the
        /// capture stream is enabled before the graph runs.
        /// </summary>
        public virtual void CaptureStart(long start, long stop)
        {
            if (this.m_ControlThread == null)
            {
                this.StartThreadProc();
            }
            this.startTime = start;
            this.stopTime = stop;

            // Records whether preview was off before the capture, so CaptureStop knows it may stop
            // the graph. It is set before the commands are signalled, while the worker has not yet
            // changed bPreviewing.
            bPreviewDuringCapturing = !bPreviewing;

            // This will create the file...
            this.cmd_CaptureStart.Set();

            // Should also start the preview
            this.cmd_PreviewRun.Set();

            // This will run the graph (live video)
            this.cmd_GraphStart.Set();

        }

        /// <summary>
        /// Stops the capture stream, and also the graph when preview is off or was off before this
        /// capture. Example: preview running, then CaptureStart sets bPreviewDuringCapturing false;
        /// here bPreviewing is true, so only StopCapture is signalled and preview keeps running.
        /// </summary>
        public virtual void CaptureStop()
        {
            if (this.m_ControlThread == null)
            {
                this.StartThreadProc();
            }

            this.cmd_CaptureStop.Set();
            if (!this.bPreviewing || this.bPreviewDuringCapturing)
            {
                this.cmd_GraphStop.Set();
            }

        }

        #endregion /* Methods */

        #region Nested Declarations

        /// <summary>
        /// Each value is a position in the array given to WaitAny, and WaitAny reports the lowest
        /// signalled index, so reordering members changes which pending command runs first. Count
        /// sizes the array at 13 handles; Idle equals the value WaitAny returns on timeout.
        /// </summary>
        private enum tEvents
        {
            StartCapture = 0,
            StopCapture,
            PreviewRun,
            PreviewPause,
            PreviewStop,
            PreviewRewind,
            PreviewFastForward,
            GraphStart,
            GraphStop,
            GraphStopWhenReady,
            FatalError,
            Quit,
            GraphEvent,
            Count,
            Idle = System.Threading.WaitHandle.WaitTimeout
        }

        /// <summary>
        /// Codes compared with what the graph's event interface returns; the two stream-control
        /// codes have their default handling cancelled while the worker runs.
        /// </summary>
        private enum EventCode
        {
            Complete = 1,
            UserAbort = 2,
            ErrorAbort = 3,
            StreamControlStopped = 26,
            StreamControlStarted = 27
        }

        #region Delegate Definitions

        public delegate void CaptureStartingEventHandler();

        public delegate void CaptureStoppingEventHandler(bool whenReady);

        public delegate void PreviewPausingEventHandler();

        public delegate void PreviewStoppingEventHandler(bool whenReady);

        public delegate void PreviewStartingEventHandler();

        public delegate void PreviewRewindingEventHandler();

        public delegate void PreviewFastForwardingEventHandler();

        private delegate void GraphStartingEventHandler();

        private delegate void GraphStoppingEventHandler(bool whenReady);

        public delegate void CompletedEventHandler();

        public delegate void IdleEventHandler();

        /// <summary>
        /// A nonzero return from a handler becomes the process exit code and ends the worker loop;
        /// zero lets the loop go on.
        /// </summary>
        public delegate int GraphEventHandler(int nEventCode, IntPtr lParam1, IntPtr lParam2);

        public delegate void FatalErrorEventHandler();

        public delegate void WorkerStartedEventHandler();

        public delegate void WorkerStoppedEventHandler();

        #endregion /* Delegate Definitions */

        #region Events

        /// <summary>
        /// Private graph events, wired in the constructor to OnGraphStarting and OnGraphStopping;
        /// code outside the class cannot subscribe to them.
        /// </summary>
        private event GraphStoppingEventHandler GraphStopping;

        private event GraphStartingEventHandler GraphStarting;
        /// <summary>
        /// Each raise_ method checks for null before invoking, and the constructor adds this
        /// class's own On handler to most of these events, so those handlers run even with no
        /// outside subscriber.
        /// </summary>
        public virtual event WorkerStartedEventHandler WorkerStarted;

        public virtual event FatalErrorEventHandler FatalError;

        public virtual event CaptureStartingEventHandler CaptureStarting;

        public virtual event CaptureStoppingEventHandler CaptureStopping;

        public virtual event PreviewPausingEventHandler PreviewPausing;

        public virtual event PreviewStoppingEventHandler PreviewStopping;

        public virtual event PreviewStartingEventHandler PreviewStarting;

        public virtual event PreviewRewindingEventHandler PreviewRewinding;

        public virtual event PreviewFastForwardingEventHandler PreviewFastForwarding;

        public virtual event CompletedEventHandler Completed;

        public virtual event IdleEventHandler Idle;

        public virtual event WorkerStoppedEventHandler WorkerStopped;

        public virtual event GraphEventHandler GraphEvent;

        #endregion /* Events */

        #endregion /* Nested Declarations */

        /// <summary>
        /// Null while no worker runs; set by StartThreadProc and cleared by the worker itself in
        /// its finally block.
        /// </summary>
        private System.Threading.Thread m_ControlThread = null;
        /// <summary>
        /// Command events, each set by a public method or StopThreadProc and reset by the worker
        /// after it has run the matching handler; they are protected so derived classes can signal
        /// them too.
        /// </summary>
        protected System.Threading.ManualResetEvent cmd_CaptureStart = null;
        protected System.Threading.ManualResetEvent cmd_CaptureStop = null;
        protected System.Threading.ManualResetEvent cmd_PreviewRun = null;
        protected System.Threading.ManualResetEvent cmd_PreviewPause = null;
        protected System.Threading.ManualResetEvent cmd_PreviewStop = null;
        protected System.Threading.ManualResetEvent cmd_PreviewRewind = null;
        protected System.Threading.ManualResetEvent cmd_PreviewFastForward = null;
        protected System.Threading.ManualResetEvent cmd_GraphStop = null;
        protected System.Threading.ManualResetEvent cmd_GraphStart = null;
        protected System.Threading.ManualResetEvent cmd_StopWhenReady = null;
        protected System.Threading.ManualResetEvent cmd_FatalError = null;
        protected System.Threading.ManualResetEvent cmd_StopThreadProc = null;

        /// <summary>
        /// Builds the graph around the device: its capture filter, then the preview and capture
        /// branches that the derived graph supplies.
        /// </summary>
        protected CaptureGraph(Device device)
        {
            captureDevice = device;

            // All events start unsignalled, so a new worker only raises Idle until a command sets
            // one.
            cmd_CaptureStart = new System.Threading.ManualResetEvent(false);
            cmd_CaptureStop = new System.Threading.ManualResetEvent(false);
            cmd_PreviewRun = new System.Threading.ManualResetEvent(false);
            cmd_PreviewPause = new System.Threading.ManualResetEvent(false);
            cmd_PreviewStop = new System.Threading.ManualResetEvent(false);
            cmd_PreviewRewind = new System.Threading.ManualResetEvent(false);
            cmd_PreviewFastForward = new System.Threading.ManualResetEvent(false);
            cmd_GraphStop = new System.Threading.ManualResetEvent(false);
            cmd_GraphStart = new System.Threading.ManualResetEvent(false);
            cmd_StopWhenReady = new System.Threading.ManualResetEvent(false);
            cmd_FatalError = new System.Threading.ManualResetEvent(false);
            cmd_StopThreadProc = new System.Threading.ManualResetEvent(false);

            // These subscriptions give each worker raise_ call this class's behaviour; dropping
            // one leaves that command without effect on the graph or device.
            GraphStarting += OnGraphStarting;
            GraphStopping += OnGraphStopping;
            CaptureStarting += OnCaptureStarting;
            CaptureStopping += OnCaptureStopping;
            PreviewStarting += OnPreviewStarting;
            PreviewPausing += OnPreviewPausing;
            PreviewStopping += OnPreviewStopping;
            PreviewRewinding += OnPreviewRewinding;
            PreviewFastForwarding += OnPreviewFastForwarding;
            Completed += OnCompleted;

            // CreateFilters runs first so the capture filter exists when the derived
            // BuildPreviewGraph and BuildCaptureGraph connect to it; these overrides run before
            // any derived constructor body, so they cannot rely on fields that body sets.
            CreateFilters();
            BuildGraph();
            QueryInterfaces();
        }
        private void StartThreadProc()
        {
            if (this.m_ControlThread == null)
            {
                this.m_ControlThread = new System.Threading.Thread(this.ThreadProc);
                // Clears a Quit signal left by an earlier worker before the new thread starts;
                // otherwise the new loop would end on its first wait.
                this.cmd_StopThreadProc.Reset();
                this.m_ControlThread.Start();
            }
        }

        /// <summary>
        /// Signals Quit and blocks until the worker exits; on Quit the worker asks the graph to
        /// stop when ready and clears m_ControlThread as it ends.
        /// </summary>
        private void StopThreadProc()
        {
            // The ending thread clears the field, so the thread is taken once.
            System.Threading.Thread thread = this.m_ControlThread;
            if (thread != null)
            {
                this.cmd_StopThreadProc.Set();
                thread.Join();
            }
        }

        /// <summary>
        /// Makes every graph state change on this thread: each pass waits up to 100 ms for the
        /// lowest signalled event, runs its handler and resets it. The loop ends on Quit,
        /// FatalError, an error-abort graph event or a nonzero GraphEvent result.
        /// </summary>
        private void ThreadProc()
        {
            System.Threading.ManualResetEvent[] events = null;
            int i = 0;
            int eventCode;
            IntPtr eventParam1, eventParam2;
            MediaControl pMediaControl = null;
            MediaEvent pMediaEvent = null;
            System.Threading.ManualResetEvent complete = null;
            int result;
            bool running = true;

            // The graph interfaces are read once, so the whole loop uses the same objects.
            pMediaControl = m_pMediaControl;
            pMediaEvent = m_pMediaEvent;

            unsafe
            {
                // The new event's own handle is closed and replaced by the graph's event handle,
                // so WaitAny also wakes when the graph posts an event.
                complete = new System.Threading.ManualResetEvent(false);
                complete.SafeWaitHandle.Close();
                complete.Handle = pMediaEvent.GetEventHandle();
                raise_WorkerStarted();

                events = new System.Threading.ManualResetEvent[(int)tEvents.Count];
                events[(int)tEvents.StartCapture] = this.cmd_CaptureStart;
                events[(int)tEvents.StopCapture] = this.cmd_CaptureStop;
                events[(int)tEvents.PreviewRun] = this.cmd_PreviewRun;
                events[(int)tEvents.PreviewPause] = this.cmd_PreviewPause;
                events[(int)tEvents.PreviewStop] = this.cmd_PreviewStop;
                events[(int)tEvents.PreviewRewind] = this.cmd_PreviewRewind;
                events[(int)tEvents.PreviewFastForward] = this.cmd_PreviewFastForward;
                events[(int)tEvents.GraphStart] = this.cmd_GraphStart;
                events[(int)tEvents.GraphStop] = this.cmd_GraphStop;
                events[(int)tEvents.GraphStopWhenReady] = this.cmd_StopWhenReady;
                events[(int)tEvents.FatalError] = this.cmd_FatalError;
                events[(int)tEvents.Quit] = this.cmd_StopThreadProc;
                events[(int)tEvents.GraphEvent] = complete;

                try
                {
                    // With default handling cancelled these notifications reach GetEvent, so a
                    // stopped capture stream arrives as StreamControlStopped and is handled like
                    // Complete.
                    pMediaEvent.CancelDefaultHandling((int)EventCode.StreamControlStopped);
                    pMediaEvent.CancelDefaultHandling((int)EventCode.StreamControlStarted);

                    while (running)
                    {
                        TimeSpan t = new TimeSpan(0, 0, 0, 0, 100);
                        // On timeout WaitAny returns WaitTimeout, which the switch reads as
                        // tEvents.Idle; otherwise it returns the lowest index whose event is
                        // signalled.
                        i = System.Threading.WaitHandle.WaitAny(events, t, false);
                        switch ((tEvents)i)
                        {
                            case tEvents.StartCapture:
                                raise_CaptureStarting();
                                // The event is reset only after its handler returns, so an
                                // exception in a handler leaves the loop through the outer finally
                                // with the event still set.
                                this.cmd_CaptureStart.Reset();
                                break;

                            case tEvents.StopCapture:
                                raise_CaptureStopping(false);
                                this.cmd_CaptureStop.Reset();
                                break;

                            case tEvents.PreviewRun:
                                raise_PreviewStarting();
                                this.cmd_PreviewRun.Reset();
                                break;

                            case tEvents.PreviewPause:
                                raise_PreviewPausing();
                                this.cmd_PreviewPause.Reset();
                                break;

                            case tEvents.PreviewStop:
                                raise_PreviewStopping(false);
                                this.cmd_PreviewStop.Reset();
                                break;

                            case tEvents.PreviewRewind:
                                raise_PreviewRewinding();
                                this.cmd_PreviewRewind.Reset();
                                break;

                            case tEvents.PreviewFastForward:
                                raise_PreviewFastForwarding();
                                this.cmd_PreviewFastForward.Reset();
                                break;

                            case tEvents.GraphStart:
                                raise_GraphStarting();
                                this.cmd_GraphStart.Reset();
                                break;

                            case tEvents.GraphStop:
                                raise_GraphStopping(false);
                                this.cmd_GraphStop.Reset();
                                break;

                            case tEvents.GraphStopWhenReady:
                                raise_GraphStopping(true);
                                this.cmd_StopWhenReady.Reset();
                                break;

                            case tEvents.FatalError:
                                // The graph is asked to stop when ready, the exit code is set to a
                                // fixed failure value, subscribers are told, and the loop ends
                                // after this pass.
                                pMediaControl.StopWhenReady();
                                System.Environment.ExitCode = unchecked((int)(0x80004005));
                                raise_FatalError();
                                this.cmd_FatalError.Reset();
                                running = false;
                                break;

                            case tEvents.Quit:
                                // Quit stops the graph the same way but leaves exit code 0 and
                                // raises no FatalError.
                                pMediaControl.StopWhenReady();
                                System.Environment.ExitCode = 0;
                                this.cmd_StopThreadProc.Reset();
                                running = false;
                                break;

                            case tEvents.GraphEvent:
                                // Code and parameters start at zero, so FreeEventParams receives
                                // defined values even when GetEvent throws.
                                eventCode = 0;
                                eventParam1 = new IntPtr();
                                eventParam2 = new IntPtr();

                                try
                                {
                                    // Reads one pending graph event, waiting at most 100 ms.
                                    pMediaEvent.GetEvent(ref eventCode, ref eventParam1, ref eventParam2, 100);
                                    // Completion and a stopped stream go to OnCompleted, a user
                                    // abort to a when-ready graph stop, an error abort ends the
                                    // worker with exit code 1, and any other code goes to
                                    // GraphEvent subscribers.
                                    if ((eventCode == (int)EventCode.StreamControlStopped) || (eventCode == (int)EventCode.Complete))
                                    {
                                        raise_Completed();
                                    } else if (eventCode == (int)EventCode.UserAbort) {
                                        raise_GraphStopping(true);
                                    } else if (eventCode == (int)EventCode.ErrorAbort) {
                                        System.Environment.ExitCode = 1;
                                        pMediaControl.StopWhenReady();
                                        raise_FatalError();
                                        running = false;
                                    } else {
                                        result = raise_GraphEvent(eventCode, eventParam1, eventParam2);
                                        if (result != 0) {
                                            System.Environment.ExitCode = result;
                                            pMediaControl.StopWhenReady();
                                            running = false;
                                        }
                                    }
                                }
                                finally
                                {
                                    // Runs for every fetched event, including the ones that end
                                    // the loop.
                                    pMediaEvent.FreeEventParams(eventCode, eventParam1.ToPointer(), eventParam2.ToPointer());
                                }

                                break;

                            case tEvents.Idle:
                                // Reached about every 100 ms with no command or graph event
                                // pending; it also sets the exit code back to 0.
                                System.Environment.ExitCode = 0;
                                raise_Idle();
                                break;
                        }
                    }

                    // Raised only after a normal loop exit; an exception skips it but still runs
                    // the finally below.
                    raise_WorkerStopped();

                }
                finally
                {
                    /*
                     * The wait handle wraps the graph's own event handle. Setting the
                     * handle to an invalid value (-1) prevents it from being closed
                     * when the wait handle is finalized.
                    */
                    pMediaEvent.RestoreDefaultHandling((int)EventCode.StreamControlStopped);
                    pMediaEvent.RestoreDefaultHandling((int)EventCode.StreamControlStarted);
                    complete.Handle = new IntPtr(-1);
                    // Lets the next command start a new thread after the loop ends for any reason.
                    this.m_ControlThread = null;
                }
            }
        }

        #region Event raising

        /// <summary>
        /// Runs the whole graph; which streams flow depends on earlier ControlStream calls from the
        /// capture and preview handlers.
        /// </summary>
        private void OnGraphStarting()
        {
            this.m_pMediaControl.Run();
        }

        /// <summary>
        /// Pausing first lets the immediate path wait for that change before Stop, while with
        /// whenReady the stop is left to StopWhenReady. Both flags are cleared either way, so the
        /// next PreviewRun or CaptureStart sees a stopped graph.
        /// </summary>
        private void OnGraphStopping(bool whenReady)
        {
            this.m_pMediaControl.Pause();
            if (!whenReady)
            {
                WaitForOperationCompleted();
                this.m_pMediaControl.Stop();
            }
            else
            {
                this.m_pMediaControl.StopWhenReady();
            }

            this.bCapturing = false;
            this.bPreviewing = false;
        }

        private void raise_GraphStopping(bool whenReady)
        {
            if (GraphStopping != null)
            {
                this.GraphStopping(whenReady);
            }
        }

        private void raise_GraphStarting()
        {
            if (GraphStarting != null)
            {
                this.GraphStarting();
            }
        }

        #endregion

        #region Implementations

        /// <summary>
        /// Adds the bound filter under the device's friendly name; when BindFilter returns null no
        /// filter is added.
        /// </summary>
        protected override void CreateFilters()
        {

            captureFilter = captureDevice.BindFilter();
            if (captureFilter != null)
            {
                AddFilter(captureFilter, captureDevice.FriendlyName);
            }
        }

        protected override void QueryInterfaces()
        {
        }

        /// <summary>
        /// Builds the preview branch before the capture branch; derived classes supply both.
        /// </summary>
        protected override void BuildGraph()
        {
            this.BuildPreviewGraph();
            this.BuildCaptureGraph();
        }
        #endregion

        #region Helpers

        #region Abstract Methods
        protected abstract void BuildPreviewGraph();

        protected abstract void BuildCaptureGraph();
        #endregion

        #region Virtual Event Handlers
        protected virtual void raise_WorkerStarted()
        {
            if (WorkerStarted != null)
            {
                this.WorkerStarted();
            }
        }

        protected virtual void raise_FatalError()
        {
            if (FatalError != null)
            {
                FatalError();
            }
        }

        protected virtual void raise_CaptureStarting()
        {
            if (CaptureStarting != null)
            {
                this.CaptureStarting();
            }
        }

        protected virtual void raise_CaptureStopping(bool whenReady)
        {
            if (CaptureStopping != null)
            {
                this.CaptureStopping(whenReady);
            }
        }

        protected virtual void OnPreviewPausing()
        {
            Garleza.Devices.ExtTransport ext = null;
            this.m_pMediaControl.Pause();
            // ToExtTransport returns null for a device without a transport, and then only the
            // graph is paused.
            ext = captureDevice.ToExtTransport();
            if (ext != null) {
                ext.Mode = Garleza.Devices.ExtTransport.tModes.FreezeMode;
            }
        }

        protected virtual void raise_PreviewPausing()
        {
            if (PreviewPausing != null)
            {
                this.PreviewPausing();
            }
        }

        /// <summary>
        /// Turns off only the preview stream through ControlStream and sets the transport to stop
        /// mode; the graph state is left to GraphStop, which PreviewStop signals separately.
        /// </summary>
        protected virtual void OnPreviewStopping(bool whenReady)
        {
            Garleza.Devices.ExtTransport ext = null;
            bPreviewing = false;

            Guid category = PinCategoryPreview;
            Guid transport = Guid.Empty;
            // Preview stops with the times swapped from a start: Int64.MaxValue then 0, as capture
            // stops.
            ControlStream(ref category, ref transport, captureFilter, Int64.MaxValue, 0);

            ext = captureDevice.ToExtTransport();
            if (ext != null)
            {
                ext.Mode = Garleza.Devices.ExtTransport.tModes.StopMode;
            }
        }

        protected virtual void raise_PreviewStopping(bool whenReady)
        {

            if (PreviewStopping != null)
            {
                this.PreviewStopping(whenReady);
            }
        }

        /// <summary>
        /// Sets bPreviewing and play mode but calls no ControlStream, so the preview stream runs
        /// with the graph.
        /// </summary>
        protected virtual void OnPreviewStarting()
        {
            Garleza.Devices.ExtTransport ext = null;
            bPreviewing = true;

            ext = captureDevice.ToExtTransport();
            if (ext != null)
            {
                ext.Mode = Garleza.Devices.ExtTransport.tModes.PlayMode;
            }
        }

        protected virtual void raise_PreviewStarting()
        {
            if (PreviewStarting != null)
            {
                this.PreviewStarting();
            }
        }

        /// <summary>
        /// Example: a transport in PlayMode switches to fastest reverse play; from any other mode,
        /// stop included, it goes to plain rewind.
        /// </summary>
        protected virtual void OnPreviewRewinding()
        {
            Garleza.Devices.ExtTransport ext = null;
            ext = captureDevice.ToExtTransport();
            if (ext != null)
            {
                if (ext.Mode == Garleza.Devices.ExtTransport.tModes.PlayMode)
                {
                    ext.Mode = Garleza.Devices.ExtTransport.tModes.PlayFastestRevMode;
                }
                else
                {
                    ext.Mode = Garleza.Devices.ExtTransport.tModes.RewMode;
                }
            }
        }

        protected virtual void raise_PreviewRewinding()
        {
            if (PreviewRewinding != null)
            {
                this.PreviewRewinding();
            }
        }

        /// <summary>
        /// Mirrors OnPreviewRewinding: PlayMode becomes fastest forward play, any other mode
        /// becomes fast forward.
        /// </summary>
        protected virtual void OnPreviewFastForwarding()
        {
            Garleza.Devices.ExtTransport ext = null;
            ext = captureDevice.ToExtTransport();
            if (ext != null)
            {
                if (ext.Mode == Garleza.Devices.ExtTransport.tModes.PlayMode)
                {
                    ext.Mode = Garleza.Devices.ExtTransport.tModes.PlayFastestFwdMode;
                }
                else
                {
                    ext.Mode = Garleza.Devices.ExtTransport.tModes.FFMode;
                }
            }
        }

        protected virtual void raise_PreviewFastForwarding()
        {
            if (PreviewFastForwarding != null)
            {
                this.PreviewFastForwarding();
            }
        }

        /// <summary>
        /// Start 0 and stop Int64.MaxValue ask for the capture stream to start at once with no set
        /// end; OnCaptureStopping swaps the two values.
        /// </summary>
        protected virtual void OnCaptureStarting()
        {
            bCapturing = true;

            Guid category = PinCategoryCapture;
            Guid transport = Guid.Empty;
            ControlStream(ref category, ref transport, captureFilter, 0, Int64.MaxValue);
        }

        protected virtual void OnCaptureStopping(bool whenReady)
        {
            bCapturing = false;

            Guid category = PinCategoryCapture;
            Guid transport = Guid.Empty;
            ControlStream(ref category, ref transport, captureFilter, Int64.MaxValue, 0);
        }

        /// <summary>
        /// Sets the seek position back to 0, waits for the pending operation, then stops when
        /// ready, so a finished source is back at its start for the next run.
        /// </summary>
        protected virtual void OnCompleted()
        {
            MediaControl pMediaControl = this.m_pMediaControl;
            this.m_pMediaSeeking.Position = 0;
            WaitForOperationCompleted();
            pMediaControl.StopWhenReady();
        }

        protected virtual void raise_Completed()
        {
            if (Completed != null)
            {
                this.Completed();
            }
        }

        protected virtual void raise_Idle()
        {
            if (Idle != null)
            {
                this.Idle();
            }
        }

        protected virtual void raise_WorkerStopped()
        {
            if (WorkerStopped != null)
            {
                this.WorkerStopped();
            }
        }

        /// <summary>
        /// Returns 0 with no subscriber, so unhandled codes never end the worker; with several
        /// subscribers only the last one's return value is seen.
        /// </summary>
        protected virtual int raise_GraphEvent(int nEventCode, IntPtr lParam1, IntPtr lParam2)
        {
            if (GraphEvent != null)
            {
                return this.GraphEvent(nEventCode, lParam1, lParam2);
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Stops the worker before base.Dispose so the loop no longer uses the graph interfaces
        /// when they are released.
        /// </summary>
        public override void Dispose()
        {
            if (!bDisposed)
            {
                StopThreadProc();
                base.Dispose();
                bDisposed = true;
            }
        }

        /// <summary>
        /// Runs the graph-stop handler directly on the calling thread, not through the worker, then
        /// removes and disposes every filter in the graph, the capture filter included.
        /// </summary>
        public override void ResetGraph()
        {
            int i;
            ArrayList listFilters = null;
            Filter filter = null;

            // Stops the graph at once (whenReady false), then polls until its state reads
            // graphStopped, up to 1000 ms per call, before filters are removed.
            raise_GraphStopping(false);
            WaitForOperationCompleted();

            tGraphState state;
            do
            {
                state = GetGraphState(1000);
            } while (state != tGraphState.graphStopped);

            listFilters = new ArrayList();
            // The list is filled first, so filters are removed from the graph without changing the
            // collection being iterated.
            GetFilterList(listFilters);

            for (i = 0; i < listFilters.Count; i++)
            {
                filter = listFilters[i] as Filter;
                RemoveFilter(filter);
                filter.Dispose();
            }
        }


        #endregion
    }


}
