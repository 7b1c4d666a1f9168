/*
 * Declares the three callbacks of a BackgroundWorker run, for the work itself, progress reports
 * and completion. Also declares the interface of a tick-based progress display that can be shown,
 * hidden, advanced, relabeled, checked for cancellation and completed.
 */
using System.ComponentModel;

namespace StreamCatcher.UI.Progress
{
    public delegate void WorkingDelegate(BackgroundWorker backgroundWorker, DoWorkEventArgs e);
    public delegate void ProgressedDelegate(ProgressChangedEventArgs e);
    public delegate void CompletedDelegate(RunWorkerCompletedEventArgs e);

    public interface IProgress
    {
        //viaual stuff
        void InitTickStyle(string title, string infoText, int totalTicks, bool allowCancel, bool topMost);
        bool IsCancelled { get; }

        void Complete();
        void ProgressTo(int tick);
        void ProgressTo(string message, int ticks);
        void Progress(int ticksToProgress);
        void SetText(string message);            

        void Hide();        
        void Show();
    }
}
