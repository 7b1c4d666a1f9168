namespace Garleza.Player 
{
  using System;
  using System.Runtime.InteropServices;
  using System.Threading;
  using System.Collections;
  using Garleza.Utilities;

/// <summary>
/// Player that drives the filter graph from one background thread; public calls only set command
/// events, and the thread raises the matching events in the order they are signalled.
/// </summary>
public class GenericPlayer : CustomGraph 
{
  private bool bDisposed = false;
  
  // thread control    
  private Thread m_ControlThread = null;
  private bool m_bLoopPlayback = false;
  private bool m_bRewindOnStop = false;
  /// <summary>
  /// Command events are manual-reset, so the thread must Reset each one after handling it or
  /// WaitAny would return it again on every pass.
  /// </summary>
  protected ManualResetEvent cmd_Run = null;
  protected ManualResetEvent cmd_Pause = null;
  protected ManualResetEvent cmd_Stop = null;
  protected ManualResetEvent cmd_StopWhenReady = null;
  protected ManualResetEvent cmd_FatalError = null;
  protected ManualResetEvent cmd_StopThreadProc = null;

  public GenericPlayer()
  {
    cmd_Run = new ManualResetEvent(false);
    cmd_Pause = new ManualResetEvent(false);
    cmd_Stop = new ManualResetEvent(false);
    cmd_StopWhenReady = new ManualResetEvent(false);
    cmd_FatalError = new ManualResetEvent(false);
    cmd_StopThreadProc = new ManualResetEvent(false);

    Starting += OnStarting;
    Pausing += OnPausing;
    Stopping += OnStopping;
    Completed += OnCompleted;
  }

  /// <summary>thread control method</summary>
  private void StartThreadProc()
  {
    // A disposed player starts no thread: its disposal resets the graph, and that Stop must not
    // leave a new thread running.
    if (m_ControlThread == null && !bDisposed)
    {
      //run thread proc
      m_ControlThread = new Thread(new ThreadStart(ThreadProc));
      // Cleared before Start so a stop request left over from an earlier thread does not end the
      // new one at once.
      cmd_StopThreadProc.Reset();

      m_ControlThread.Start();
    }
  }
  private void StopThreadProc()
  {
    // The ending thread clears the field, so the thread is taken once.
    Thread thread = m_ControlThread;
    if (thread != null)
    {
      // send notification to end thread
      cmd_StopThreadProc.Set();
      // Blocks until the thread leaves its loop; calling this from the control thread itself, for
      // example inside an event handler, would never return.
      thread.Join();
    }
  }

  // generic player thread procedure
  private unsafe void ThreadProc()
  {
    // Timeout passed to GetEvent once the graph event handle is signalled, so the call should not
    // wait long.
    const int TIMEOUT_MILLISECONDS = 100;
    // These indexes must match the positions in the handles array; WaitAny returns the lowest
    // signalled index, so Run wins over Pause, Stop and the rest when several are set together.
    const int WAIT_PLAY = 0;
    const int WAIT_PAUSE = 1;
    const int WAIT_STOP = 2;
    const int WAIT_STOP_WHEN_READY = 3;
    const int WAIT_FATAL_ERROR = 4;
    const int WAIT_STOP_THREAD = 5;
    const int WAIT_EVENT = 6;
    const int EC_COMPLETE = 1;
    const int EC_USERABORT = 2;
    const int EC_ERRORABORT = 3;
    const int EC_STREAM_CONTROL_STOPPED = 26;
    const int EC_STREAM_CONTROL_STARTED = 27;

    // create array wait handles
    ManualResetEvent[] handles = null;

    // handle to graph event
    ManualResetEvent wh = null;
    int hr;

    MediaControl pMediaControl = null;
    MediaEvent pMediaEvent = null;

    handles = null;
    try
    {
      // get thread control objects
      pMediaControl = this.m_pMediaControl;
      pMediaEvent = this.m_pMediaEvent;

      IntPtr wid = IntPtr.Zero;

      //
      // get graph event
      //
      wid = pMediaEvent.GetEventHandle();

      // A ManualResetEvent used only as a wrapper so the graph's event handle can go into the same
      // WaitAny array as the command events.
      wh = new ManualResetEvent(false);
      wh.SafeWaitHandle.Close();
      wh.Handle = wid;
      //
      // raise thread start
      //
      this.raise_WorkerStarted();

      // build event array
      handles = new ManualResetEvent[7];
      // The order here fixes priority: commands are served before graph events, and graph events
      // only when no command is pending.
      handles[WAIT_PLAY] = cmd_Run;
      handles[WAIT_PAUSE] = cmd_Pause;
      handles[WAIT_STOP] = cmd_Stop;
      handles[WAIT_STOP_WHEN_READY] = cmd_StopWhenReady;
      handles[WAIT_FATAL_ERROR] = cmd_FatalError;
      handles[WAIT_STOP_THREAD] = cmd_StopThreadProc;
      handles[WAIT_EVENT] = wh;

      // cancel individual handling for these events
      try
      {
        // With default handling cancelled, these stream-control notifications arrive through
        // GetEvent so the loop can treat a stream stop as completion.
        pMediaEvent.CancelDefaultHandling(EC_STREAM_CONTROL_STOPPED);
        pMediaEvent.CancelDefaultHandling(EC_STREAM_CONTROL_STARTED);

        //
        // infinite event loop
        //
        int nWaitResult;
        IntPtr pParam1;
        IntPtr pParam2;
        while (true)
        {
          TimeSpan t = new System.TimeSpan(0, 0, 0, 0, 100);

          // A 100 ms timeout makes the loop raise Idle about ten times a second while nothing is
          // signalled.
          nWaitResult = WaitHandle.WaitAny(handles, t, false);
          if (nWaitResult == WAIT_PLAY)
          {
            this.raise_Starting();
            cmd_Run.Reset();
          }
          else if (nWaitResult == WAIT_PAUSE)
          {
            this.raise_Pausing();
            cmd_Pause.Reset();
          }
          else if (nWaitResult == WAIT_STOP)
          {
            this.raise_Stopping(false);
            cmd_Stop.Reset();
          }
          else if (nWaitResult == WAIT_STOP_WHEN_READY)
          {
            this.raise_Stopping(true);
            cmd_StopWhenReady.Reset();
          }
          else if (nWaitResult == WAIT_FATAL_ERROR)
          {
            pMediaControl.StopWhenReady();
            // The FatalError command ends the loop and leaves E_FAIL as the process exit code.
            Environment.ExitCode = unchecked((int)0x80004005);
            this.raise_FatalError();
            cmd_FatalError.Reset();

            break;
          }
          else if (nWaitResult == WAIT_STOP_THREAD)
          {
            pMediaControl.StopWhenReady();
            Environment.ExitCode = 0;
            cmd_StopThreadProc.Reset();

            break;
          }
          else if (nWaitResult == WAIT_EVENT)
          {
            int evCode = 0;
            
            pParam1 = new IntPtr();
            pParam2 = new IntPtr();
            //
            // evaluate all graph events
            //
            try
            {
              // Each event taken here must be released with FreeEventParams, which the finally
              // below does even when a handler throws.
              pMediaEvent.GetEvent(ref evCode, ref pParam1, ref pParam2, TIMEOUT_MILLISECONDS);

              if (evCode == EC_STREAM_CONTROL_STOPPED ||
                  evCode == EC_COMPLETE)
              {
                // Both end of stream and a stream-control stop count as completion.
                this.raise_Completed();
              }
              else if (evCode == EC_USERABORT)
              { 
                this.raise_Stopping(true);
              }
              else if (evCode == EC_ERRORABORT)
              {
                // An error abort ends the loop with exit code 1; no further commands are served
                // after this.
                Environment.ExitCode = 1;
                pMediaControl.StopWhenReady();
                this.raise_FatalError();
                break;
              }
              else if ((hr = this.raise_GraphEvent(evCode, pParam1, pParam2)) != 0)
              {
                Environment.ExitCode = hr;
                pMediaControl.StopWhenReady();
                break;
              }
            }
            finally
            {
              pMediaEvent.FreeEventParams(evCode, (void *)pParam1, (void *)pParam2);
            }
          }
          else if (nWaitResult == WaitHandle.WaitTimeout)
          {
            //
            // raise idle event
            //
            Environment.ExitCode = 0;
            raise_Idle();
          }
        }

        //
        // raise thread stopped event
        //
        raise_WorkerStopped();

      }
      finally
      {
        // restore individual handling for these events
        pMediaEvent.RestoreDefaultHandling(EC_STREAM_CONTROL_STOPPED);
        pMediaEvent.RestoreDefaultHandling(EC_STREAM_CONTROL_STARTED);
        // Before the wrapper is dropped its handle is changed to -1, so the wrapper does not own
        // the graph's event handle.
        wh.Handle = new IntPtr(-1);
      }
    }
    finally 
    {
      // Clearing this lets the next Run, Pause or Stop start a new thread after the loop ends for
      // any reason.
      this.m_ControlThread = null;
    }
  }

  /// <summary>generic player delegates</summary>
  public delegate void WorkerStartedEventHandler();
  public delegate void FatalErrorEventHandler();
  public delegate void PausingEventHandler();
  public delegate void StoppingEventHandler(
    [MarshalAs(UnmanagedType.U1)] bool whenReady);
  public delegate void StartingEventHandler();
  public delegate void CompletedEventHandler();
  public delegate void IdleEventHandler();
  public delegate void WorkerStoppedEventHandler();
  /// <summary>
  /// A handler returns 0 to let playback go on; any other value stops the loop and becomes the exit
  /// code.
  /// </summary>
  public delegate int GraphEventHandler(int nEventCode, IntPtr lParam1, IntPtr lParam2);

  //
  // event raising virtual functions
  //

  public virtual event WorkerStartedEventHandler WorkerStarted;
  protected virtual void raise_WorkerStarted()
  {
    if (WorkerStarted != null)
    {
      WorkerStarted();
    }
  }

  public virtual event FatalErrorEventHandler FatalError;
  protected virtual void raise_FatalError()
  {
    if (FatalError != null)
    {
      FatalError();
    }
  }
  public virtual event PausingEventHandler Pausing;
  protected virtual void raise_Pausing()
  {
    if (Pausing != null)
    {
      Pausing();
    }
  }
  public virtual event StoppingEventHandler Stopping;
  protected virtual void raise_Stopping(bool whenReady)
  {
    if (Stopping != null)
    {
      Stopping(whenReady);
    }
  }
  public virtual event StartingEventHandler Starting;
  protected virtual void raise_Starting()
  {
    if (Starting != null)
    {
      Starting();
    }
  }
  public virtual event CompletedEventHandler Completed;
  protected virtual void raise_Completed()
  {
    if (Completed != null)
    {
      Completed();
    }
  }
  public virtual event IdleEventHandler Idle;
  protected virtual void raise_Idle()
  {
    if (Idle != null)
    {
      Idle();
    }
  }
  public virtual event WorkerStoppedEventHandler WorkerStopped;
  protected virtual void raise_WorkerStopped()
  {
    if (WorkerStopped != null)
    {
      WorkerStopped();
    }
  }
  public virtual event GraphEventHandler GraphEvent;
  /// <summary>
  /// With no subscriber the event is ignored by returning 0, which keeps the loop running.
  /// </summary>
  protected virtual int raise_GraphEvent(int nEventCode, IntPtr lParam1, IntPtr lParam2)
  {
    if (GraphEvent != null)
    {
      return GraphEvent(nEventCode, lParam1, lParam2);
    }
    else
    {
      // ignore event
      return 0;
    }
  }

  // perform pause operations when thread gets Pause notification
  protected virtual void OnPausing()
  {
    MediaControl pMediaControl = this.m_pMediaControl;
    pMediaControl.Pause();
  }

  // perform stop operations, rewind position to start if RewindOnStop == true
  // called when thread gets "Stop" or "StopWhenReady" notification.
  protected virtual void OnStopping(
    [MarshalAs(UnmanagedType.U1)] bool whenReady)
  {
    MediaControl pMediaControl = this.m_pMediaControl;
    MediaSeeking pMediaSeeking = this.m_pMediaSeeking;

    // stop playing when ready
    pMediaControl.Pause();

    // rewind position pointer to start
    if (this.m_bRewindOnStop)
    {
      pMediaSeeking.Position = 0;
    }

    if (!whenReady)
    {
      // stop playing immediately
      WaitForOperationCompleted();
      pMediaControl.Stop();
    }
    else
    {
      pMediaControl.StopWhenReady();
    }
  }
    
  // perform start operations when thread gets Play notification
  protected virtual void OnStarting()
  {
    MediaControl pMediaControl = this.m_pMediaControl;

    // start playing
    pMediaControl.Run();

  }

  // perform end-of-stream operations when Completed notification is raised.
  protected virtual void OnCompleted() 
  {
    MediaControl pMediaControl = this.m_pMediaControl;
    MediaSeeking pMediaSeeking = this.m_pMediaSeeking;

    // set play position to 0
    pMediaSeeking.Position = 0;
    WaitForOperationCompleted();

    // restart playing if looping is ON
    if (this.m_bLoopPlayback)
    {
      pMediaControl.Run();
    }
    else
    {
      pMediaControl.StopWhenReady();
    }
  }

  #region Public API

  /// <summary>
  /// Stops the thread before the base releases the interfaces it uses; later calls do nothing.
  /// </summary>
  public override void Dispose()
  {
    if (!(this.bDisposed))
    {
      //
      // terminate threadproc
      //
      StopThreadProc();
      this.bDisposed = true;

      //
      // release interface pointers
      //
      base.Dispose();
    }
  }

  ///<summary>
  /// stops the graph, waits until it is stopped,
  /// then removes and disposes all its filters
  ///</summary>
  public override void ResetGraph()
  {
    Stop();
    WaitForOperationCompleted();

    // Make sure the filter graph is stopped
    while (GetGraphState(1000) != tGraphState.graphStopped)
    {
      System.Threading.Thread.Sleep(0);
    }

    //remove and dispose all filters
    ArrayList filtersList = new ArrayList();

    GetFilterList(filtersList);
    // A filter is removed from the graph before it is disposed.
    for (int i = 0; i < filtersList.Count; ++i)
    {
      Filter filt = filtersList[i] as Filter;

      RemoveFilter(filt);
      filt.Dispose();
    }
  }

  /// <summary>
  /// Starts the control thread on first use; the command is served later on that thread, not during
  /// this call.
  /// </summary>
  public virtual void Run()
  {
    // check thread has not been started yet, if so, start the thread.
    if (this.m_ControlThread == null) this.StartThreadProc();

    // send thread run notification
    this.cmd_Run.Set();
  }
  public virtual void Pause()
  {
    // check thread has not been started yet, if so, start the thread.
    if (this.m_ControlThread == null) this.StartThreadProc();

    // send thread pause notification
    this.cmd_Pause.Set();
  }
  public virtual void Stop()
  {
    // check thread has not been started yet, if so, start the thread.
    if (this.m_ControlThread == null) this.StartThreadProc();

    // send thread stop notification
    this.cmd_Stop.Set();
  }
    
  public virtual void StopWhenReady()
  {
    // check thread has not been started yet, if so, start the thread.
    if (this.m_ControlThread == null) this.StartThreadProc();

    // send thread stop_when_ready notification
    this.cmd_StopWhenReady.Set();
  }

  public bool LoopPlayback
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get 
    {
      return this.m_bLoopPlayback;
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set 
    {
      this.m_bLoopPlayback = value;
    }
  }

  public bool RewindOnStop
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get 
    {
      return this.m_bRewindOnStop;
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set 
    {
      this.m_bRewindOnStop = value;
    }
  }
  #endregion

  #region Stubs
  // do nothing...
  protected override void CreateFilters()
  {
  }
  protected override void BuildGraph()
  {
  }
  protected override void QueryInterfaces()
  {
  }
  #endregion
}
}
