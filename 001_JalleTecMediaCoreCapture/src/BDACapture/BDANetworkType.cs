/*
 * Lists the three broadcast network kinds a BDA capture can target.
 */
using System.Windows.Forms;

namespace JalleTec.Media.Core.Capture.BDACapture
{
    public enum BDANetworkType
    {
        ATSC,
        DVBT,
        DVBS
    }
}
