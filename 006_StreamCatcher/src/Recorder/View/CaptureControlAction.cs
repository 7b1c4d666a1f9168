/*
 * Enumerates the twelve actions passed to a capture mode controller's ProcessAction.
 */
namespace StreamCatcher.Recorder.View
{
    public enum CaptureControlAction
    {
        SHOT,
        START,
        STOP,
        CHANGE_SETTINGS,
        CHANGE_MODE,
        AUDIO_SETTINGS,
        FORMAT_SETTINGS,
        FOLDER_SETTINGS,
        APPLICATION_SPECIFIC,
        SAVE,
        SAVE_AS,
        HIDE_DOCKED_WINDOW
    }
}
