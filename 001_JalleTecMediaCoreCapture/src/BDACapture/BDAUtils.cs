using DirectShowLib.BDA;

namespace JalleTec.Media.Core.Capture.BDACapture
{
    /// <summary>The indexes of the MPEG-2 demultiplexer's video and audio outputs.</summary>
    public enum DVBPid
    {
        Video = 1,
        Audio = 2
    }

    public static class BDAUtils
    {
        /// <summary>A tuning space for the network type, or null where none is offered.</summary>
        public static ITuningSpace GetTuningSpace(BDANetworkType networkType)
        {
            if (networkType != BDANetworkType.DVBT)
            {
                return null;
            }
            ITuningSpace tuningSpace = new DVBTuningSpace();
            tuningSpace.put_DefaultLocator(new DVBTLocator());
            return tuningSpace;
        }

        public static ITuneRequest CreateTuneRequest(ITuningSpace tuningSpace)
        {
            ITuneRequest tuneRequest;
            return tuningSpace.CreateTuneRequest(out tuneRequest) < 0 ? null : tuneRequest;
        }
    }
}
