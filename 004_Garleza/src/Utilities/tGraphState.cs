using System.Windows.Forms;

namespace Garleza.Utilities
{
	#region Enums
	/// <summary>
	/// A GraphState enumeration value indicates whether a MediaControl interface pointer was obtained from calling 
	/// Filter, Graph or PushGraph methods.
	/// </summary>
	public enum tGraphState
	{
		/// <summary>
		/// Current state is stopped
		/// </summary>
		graphStopped = 0,
		/// <summary>
		/// Current state is paused. Please note, state "paused" may occur when operation is completed or when execution is paused. State "paused" may also occur when starting: if filter cannot begin streaming data immediately, due to a dependency, and it wants filter to get into the paused state first.
		/// </summary>		
		graphPaused = 1,
		/// <summary>
		/// Current state is running. Incoming samples are processed normally, except when the execution is paused.
		/// </summary>
		graphRunning = 2,
		/// <summary>
		/// The filter has not received any incoming samples. MediaControl executes a wait function, and yields when any of the following occur: operation is completed; a filter signals a graph error; or timeout elapses.
		/// </summary>
		graphPausedButCannotCueData = 16,
		/// <summary>
		/// The filter is changing state. MediaControl executes a wait function, and yields when any of the following occur: a filter signals a graph error; operation is completed; or timeout elapses.
		/// </summary>
		graphIntermediate = 32,

		/// <summary>
		/// Equals graphPausedButCannotCueData | graphIntermediate (16 | 32); ResetGraph waits for
		/// graphStopped only, so this and the paused or intermediate states keep it polling.
		/// </summary>
		graphNone = 48,

		/// <summary>Current state is error</summary>
		graphError = 64
	}
	#endregion
}
