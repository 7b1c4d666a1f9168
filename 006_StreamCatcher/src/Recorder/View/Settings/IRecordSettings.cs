/*
 * Declares read-only access to the name given to recorded media.
 */
using System;
using JalleTec.Media.Core.Base.Utils;

namespace StreamCatcher.Recorder.View.Settings
{
    public interface IRecordSettings
    {
        String MediaName { get; }
    }

}
