/*
 * Rounds a resolution's width and height each to the nearest multiple of 8 and returns it.
 * Math.Round rounds halves to even, so 1366x770 becomes 1368x768, and a width of 1364 becomes
 * 1360.
 */
using System;
using JalleTec.Media.Core.Base.Utils;

namespace StreamCatcher.Recorder.View
{
    static class ResolutionHelper
    {
        public static Resolution RoundResolution(Resolution res)
        {            
        int roundingFactor = 8;
        int multiple = Convert.ToInt32(Math.Round(Convert.ToDouble(res.Width) / Convert.ToDouble(roundingFactor)));
        res.Width = multiple * roundingFactor;
        multiple = Convert.ToInt32(Math.Round(Convert.ToDouble(res.Height) / Convert.ToDouble(roundingFactor)));
        res.Height = multiple * roundingFactor;

        return res;
        }
    }
}
