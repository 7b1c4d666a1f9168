/*
 * Enumerations of timecode read sources and SMPTE frame-rate formats, each member carrying a fixed
 * integer code.
 */
using System;
using System.Windows.Forms;

namespace Garleza.Devices
{
    [FlagsAttribute()]
    public enum tTimecodeFlags
    {
        TimecodeRead = 4121,
        AtnRead = 5047,
        RtcRead = 5050,
    }

    [FlagsAttribute()]
    public enum tFrameRates
    {
        FormatSMPTE_30Drop = 4503,
        FormatSMPTE_30 = 4502,
        FormatSMPTE_25 = 4504,
        FormatSMPTE_24 = 4505,
    }
}
