/*
 * Enumerates four stretch modes, with KeepRatio as the zero default.
 */
using JalleTec.Media.Core.Base;

namespace StreamCatcher.Export.Model
{
    public enum StretchMode
    {
        KeepRatio,
        Linear,
        Adaptiv,
        Zoom
    }
}
