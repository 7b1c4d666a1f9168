/*
 * Holds one process-wide progress sink in static fields, so code without a reference to it can
 * still report progress. RegisterProgress installs the sink, and Progress forwards values only
 * while one is registered. UnregisterProgress turns later Progress calls into no-ops, and
 * registering again replaces the previous sink.
 */
using System;

namespace StreamCatcher.UI.Progress
{
    class ProgressReflector
    {
        private static IProgress mProgress;
        private static long mLastProgress = 0;

        public static void RegisterProgress(IProgress progress)
        {
            mProgress = progress;
            mLastProgress = 0;
        }

        public static void UnregisterProgress()
        {

            mProgress = null;
        }

        public static bool IsInProgress()
        {
            return mProgress != null;
        }

        public static void Progress(int value)
        {
            if (mProgress != null)
            {
                mLastProgress++;
                mProgress.Progress(value);
            }
        }
    }
}
