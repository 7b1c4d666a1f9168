/*
 * Declares a parameterless click callback, a lock-change callback and the five controller kinds
 * used by the recorder.
 */
namespace StreamCatcher.Main.Controller
{
    public delegate void OnClickDelegate();
}

namespace StreamCatcher.Recorder.Controller
{
    public delegate void LockChangeDelegate();

    public enum ControllerType
    {
        AUDIO,
        VIDEO_RECORDER,
        SCREENSHOT_RECORDER,
        VIDEO_VIEWER,
        IMAGE_EXTRACT
    }       

}
