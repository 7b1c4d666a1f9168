/*
 * Runs an encoding graph under a dedicated control thread. Callers signal Start, Stop or
 * StopWhenReady through manual-reset events, and the first such call creates the thread. The
 * thread waits on those events plus the graph's own event handle, and turns each wake-up into an
 * event such as Starting, Stopping, Completed, Idle or GraphEvent. The class subscribes its own
 * OnStarting, OnStopping and OnCompleted to those events, so media-control calls on the graph
 * happen on the control thread. The loop breaks on a fatal error command, a disk error, a nonzero
 * GraphEvent result or a StopThreadProc request, and sets Environment.ExitCode on the way.
 */
using System;
using Microsoft.VisualC;
using Garleza.Utilities;
using Garleza.Helpers;
using Garleza.Helpers.Demultiplexers;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Threading;

namespace Garleza.Encoder
{
	/// <summary>
	/// Summary description for EncoderGraph.
	/// </summary>
	/// 
	public class EncoderGraph : Graph
	{
		#region Dispose pattern implementation
		/// <summary>
		/// Makes Dispose run its body once; later calls do nothing.
		/// </summary>
		bool bDisposed = false;
		///Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		public override void Dispose()
		{
			if (!bDisposed)
			{
				// Joins the control thread before the base class disposes, so the thread's last
				// calls on the graph's interfaces come first; does nothing if no thread is
				// running.
				StopThreadProc();

				base.Dispose ();

				bDisposed = true;
			}
		}
		#endregion
		

		#region Control thread

		/// <summary>
		/// Indexes into the WaitAny array built in ThreadProc; each must equal the slot its event
		/// is stored in, and WaitCount is the array length. WaitAny reports the lowest signaled
		/// index, so Start wins over Stop and graph events are seen last.
		/// </summary>
		private const int StartWait = 0;
		private const int StopWait = 1;
		private const int StopWhenReadyWait = 2;
		private const int FatalErrorWait = 3;
		private const int StopThreadProcWait = 4;
		private const int MonitorWait = 5;
		private const int WaitCount = 6;

		/// <summary>
		/// Graph event codes compared against the code returned by MediaEvent.GetEvent in the
		/// monitor branch.
		/// </summary>
		private const int EventComplete = 1;
		private const int EventOperationCompleted = 2;
		private const int EventDiskError = 3;
		private const int EventRecordingOverflow = 26;
		private const int EventRecordingError = 27;

		/// <summary>
		/// Null while no control thread exists; Start, Stop and StopWhenReady create one on demand,
		/// and ThreadProc clears it when it ends.
		/// </summary>
		Thread m_ControlThread;

		/// <summary>
		/// Commands for the control thread; being manual-reset, each stays signaled until the
		/// thread's handler resets it.
		/// </summary>
		protected ManualResetEvent cmd_Start;
		protected ManualResetEvent cmd_Stop;
		protected ManualResetEvent cmd_StopWhenReady;
		protected ManualResetEvent cmd_FatalError;
		protected ManualResetEvent cmd_StopThreadProc;

		public EncoderGraph()
		{
			cmd_Start = new ManualResetEvent(false);
			cmd_Stop = new ManualResetEvent(false);
			cmd_StopWhenReady = new ManualResetEvent(false);
			cmd_FatalError = new ManualResetEvent(false);
			cmd_StopThreadProc = new ManualResetEvent(false);

			// Wires the graph's own reactions into its events, so raising them on the control
			// thread drives the media control.
			Starting += OnStarting;
			Stopping += OnStopping;
			Completed += OnCompleted;
		}

		void StartThreadProc()
		{
			if (m_ControlThread == null)
			{
				m_ControlThread = new Thread(new ThreadStart(ThreadProc));
				// Clears any leftover stop request before the new thread starts waiting, so it
				// does not exit at once.
				cmd_StopThreadProc.Reset();			
				m_ControlThread.Start();
			}
		}

		void StopThreadProc()
		{
			// Join blocks until ThreadProc leaves its loop, so this must not be called from the
			// control thread itself.
			// The ending thread clears the field, so the thread is taken once.
			Thread thread = m_ControlThread;
			if (thread != null)
			{
				cmd_StopThreadProc.Set();
				thread.Join();
			}
		}

		private unsafe void ThreadProc()
		{
			MediaControl pMediaControl = null;
			MediaEvent pMediaEvent = null;
			ManualResetEvent graphEventsMonitor = null;

			ManualResetEvent[] wait = null;
			int iWaitResult;
			pMediaControl = m_pMediaControl;
			pMediaEvent =  m_pMediaEvent;
			graphEventsMonitor = new ManualResetEvent(false);
			// Closes the event's own handle and substitutes the graph's event handle, so WaitAny
			// can wait on graph notifications alongside the commands.
			graphEventsMonitor.SafeWaitHandle.Close();
			graphEventsMonitor.Handle = pMediaEvent.GetEventHandle();

			raise_WorkerStarted();

			wait = new ManualResetEvent[WaitCount];

			wait[StartWait] = cmd_Start;
			wait[StopWait] = cmd_Stop;
			wait[StopWhenReadyWait] = cmd_StopWhenReady;
			wait[FatalErrorWait] = cmd_FatalError;
			wait[StopThreadProcWait] = cmd_StopThreadProc;
			wait[MonitorWait] = graphEventsMonitor;
		
			try
			{
				// Paired with RestoreDefaultHandling in the finally block, so this change to the
				// overflow and error events lasts only while the loop runs.
				pMediaEvent.CancelDefaultHandling(EventRecordingOverflow);
				pMediaEvent.CancelDefaultHandling(EventRecordingError);
				
				while (true)
				{
					// Wakes on the lowest-indexed signaled event, or after 100 ms with
					// WaitHandle.WaitTimeout.
					iWaitResult = ManualResetEvent.WaitAny(wait, new TimeSpan(0,0,0,0,100), false);

					if (iWaitResult == StartWait)
					{
						raise_Starting();
						// Each command branch resets its event after handling it; a still-signaled
						// manual-reset event would make WaitAny return the same index again at
						// once.
						cmd_Start.Reset();
					}
					else if (iWaitResult == StopWait)
					{
						raise_Stopping(false);
						cmd_Stop.Reset();
					}
					else if (iWaitResult == StopWhenReadyWait)
					{
						raise_Stopping(true);
						cmd_StopWhenReady.Reset();
					}
					else if (iWaitResult == FatalErrorWait)
					{
						pMediaControl.StopWhenReady();
						// unchecked lets the out-of-range hex literal wrap to a negative int:
						// 0x80004005 is 2147500037, which becomes -2147467259.
						Environment.ExitCode = unchecked( (int)0x80004005);
						raise_FatalError();
						cmd_FatalError.Reset();
						break;
					}
					else if (iWaitResult == StopThreadProcWait)
					{
						// Lets any pending operation finish before stopping, as OnStopping(false)
						// does.
						WaitForOperationCompleted();
						pMediaControl.Stop();
						Environment.ExitCode = 0;
						cmd_StopThreadProc.Reset();
						break;
					}
					else if (iWaitResult == MonitorWait)
					{
						int eventCode = 0;
					
						IntPtr lParam1 = IntPtr.Zero;
						IntPtr lParam2 = IntPtr.Zero;

						try
						{
							// Reads one graph event with 100 as its timeout; the finally below
							// frees lParam1 and lParam2 on every path, including the break
							// branches.
							pMediaEvent.GetEvent(ref eventCode, ref lParam1, ref lParam2, 100);

							// Overflow is treated like normal completion: OnCompleted rewinds and
							// stops when ready.
							if (eventCode == EventRecordingOverflow || eventCode == EventComplete)
							{
								raise_Completed();
							}
							else if (eventCode == EventOperationCompleted)
							{
								// OperationCompleted is handled as a stop-when-ready request.
								raise_Stopping(true);
							}
							else if (eventCode == EventDiskError)
							{
								Environment.ExitCode = 1;
								pMediaControl.StopWhenReady();
								raise_FatalError();
								break;
							}
							else
							{
								// Codes not handled above go to GraphEvent subscribers; a nonzero
								// return becomes the exit code and ends the loop, while 0 keeps it
								// running.
								int result = raise_GraphEvent(eventCode, lParam1, lParam2);
								if (result != 0)
								{
									Environment.ExitCode = result;
									pMediaControl.StopWhenReady();
									break;
								}

							}
						}
						finally
						{
							pMediaEvent.FreeEventParams(eventCode, lParam1.ToPointer(), lParam2.ToPointer());
						}
					}
					else if (iWaitResult == WaitHandle.WaitTimeout)
					{
						// Each quiet 100 ms resets the exit code to 0 and raises Idle.
						Environment.ExitCode = 0;
						raise_Idle();
					}
				}

				// Reached only when the loop breaks; an exception skips it but still runs the
				// finally.
				raise_WorkerStopped();
			}
			finally
			{
				pMediaEvent.RestoreDefaultHandling(EventRecordingOverflow);
				pMediaEvent.RestoreDefaultHandling(EventRecordingError);
				// Replaces the borrowed graph handle with the invalid-handle value before the
				// wrapper is dropped.
				graphEventsMonitor.Handle = new IntPtr(-1);
				// Lets the next command start a new thread after the loop ends for any reason.
				m_ControlThread = null;
			}
		}
		#endregion
	
		#region Actions

		///Events
		public delegate void WorkerStartedEventHandler();
		public virtual event WorkerStartedEventHandler WorkerStarted;
		/// <summary>
		/// Synchronized locks the instance for the whole call, so the raise methods marked this way
		/// never run at the same time; the null check skips raising when nothing subscribes.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="WorkerStarted" /> event.
		/// </summary>
		protected virtual void raise_WorkerStarted()
		{
			if (WorkerStarted != null)
			{
				WorkerStarted();
			}
		}

	
		public delegate void FatalErrorEventHandler();
		public virtual event FatalErrorEventHandler FatalError;
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="FatalError" /> event.
		/// </summary>
		protected virtual void raise_FatalError()
		{
			if (FatalError != null)
			{
				FatalError();
			}
		}

		public delegate void StoppingEventHandler(bool whenReady);
		public virtual event StoppingEventHandler Stopping;
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="Stopping" /> event.
		/// </summary>
		/// <param name="whenReady"><c>false</c> - when stopping by "Stop" request;<br /> <c>true</c> - when stopping by "Stop When Ready" request. </param>
		protected virtual void raise_Stopping(bool whenReady)
		{
			if (Stopping != null)
			{
				Stopping(whenReady);
			}
		}

		public delegate void StartingEventHandler();
		public virtual event StartingEventHandler Starting;
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="Starting" /> event.
		/// </summary>
		protected virtual void raise_Starting()
		{
			if (Starting != null)
			{
				Starting();
			}
		}



		public delegate void CompletedEventHandler();
		public virtual event CompletedEventHandler Completed;
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="Completed" /> event.
		/// </summary>
		protected virtual void raise_Completed()
		{
			if (Completed != null)
			{
				Completed();
			}
		}

		public delegate void IdleEventHandler();
		public virtual event IdleEventHandler Idle;
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="Idle" /> event.
		/// </summary>
		protected virtual void raise_Idle()
		{
			if (Idle != null)
			{
				Idle();
			}
		}

		public delegate void WorkerStoppedEventHandler();
		public virtual event WorkerStoppedEventHandler WorkerStopped;
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="WorkerStopped" /> event.
		/// </summary>
		protected virtual void raise_WorkerStopped()
		{
			if (WorkerStopped != null)
			{
				WorkerStopped();
			}
		}

		/// <summary>
		/// Unlike the other events, handlers return a result; with several subscribers, the value
		/// of the last one invoked is used.
		/// </summary>
		public delegate int GraphEventHandler(int nEventCode,IntPtr lParam1,IntPtr lParam2);
		public virtual event GraphEventHandler GraphEvent;
		[MethodImpl(MethodImplOptions.Synchronized)]
		/// <summary>
		/// Raises the <see cref="GraphEvent" /> event.
		/// </summary>
		protected virtual int raise_GraphEvent(int nEventCode,IntPtr lParam1,IntPtr lParam2)
		{
			int iRet;
			if (GraphEvent!= null)
			{
				iRet = GraphEvent(nEventCode,lParam1,lParam2);
			}
			else
			{
				// No subscriber yields 0, which ThreadProc treats as keep running.
				iRet = 0;
			}
			return iRet;

		}


		protected virtual void OnStopping(bool whenReady)
		{
			Garleza.Utilities.MediaControl pMC = m_pMediaControl;
			Garleza.Utilities.MediaSeeking pMS = m_pMediaSeeking;

			// Pauses first in both cases; a plain stop then waits for pending work before Stop,
			// while whenReady defers to StopWhenReady.
			pMC.Pause();
			if (whenReady == false)
			{
				WaitForOperationCompleted();// Wait
				pMC.Stop();
			}
			else
			{
				pMC.StopWhenReady();
			}
		} 

		protected virtual void OnStarting()
		{
			Garleza.Utilities.MediaControl pMC = m_pMediaControl;
			pMC.Run();
		}

		protected virtual void OnCompleted()
		{
			Garleza.Utilities.MediaSeeking pMS = null;
			Garleza.Utilities.MediaControl pMC = m_pMediaControl;
			pMS = m_pMediaSeeking;
			// Rewinds to position 0 before waiting for pending work and stopping when ready.
			pMS.Position = 0;
			WaitForOperationCompleted();
			pMC.StopWhenReady();
		}

		public virtual void Start()
		{
			// Starts the control thread if needed and then signals the command; the action runs on
			// that thread, not in this call.
			if (m_ControlThread == null)
			{
				StartThreadProc();
			}
			
			cmd_Start.Set();
		}

		public virtual void Stop()
		{
			if (m_ControlThread == null)
			{
				StartThreadProc();
			}
			
			cmd_Stop.Set();
		}

		public virtual void StopWhenReady()
		{
			if (m_ControlThread == null)
			{
				StartThreadProc();
			}
			
			cmd_StopWhenReady.Set();
		}

		public virtual Connection CreateBranch(Filter sourceFilter, ArrayList intermediateFilters, Filter muxerFilter, MediaType mType)
		{
			// Delegates to Connection.CreateNewConnection, passing this graph along with the
			// filters and media type.
			return Connection.CreateNewConnection(this, sourceFilter, intermediateFilters, muxerFilter, mType);
		}

		public virtual void ResetGraph()
		{
			ArrayList filters;
			Filter f;

			// Stop only signals the control thread, so the method then waits and polls
			// GetGraphState, each call with 1000 as its timeout, until the graph reports stopped;
			// the loop has no other exit.
			Stop();
			this.WaitForOperationCompleted();
			do
			{	
			}
			while(GetGraphState(1000) != tGraphState.graphStopped);

			// Copies the graph's filters into a separate list first, so removing them does not
			// disturb the list being walked; each filter is removed and then disposed.
			filters = new ArrayList();
			GetFilterList(filters);
			for( int i=0; i<filters.Count; i++ )
			{
				f = filters[i] as Filter;
				RemoveFilter(f);
				f.Dispose();
			}
		}

		#endregion

	}
}
