/*
 * Enumerations for audio source choice, grid view layout and detection mode.
 */
namespace StreamCatcher.Config
{
    public enum AudioSource
    {
        AUTO,
        MANUAL
    }

    public enum GridViewType
    {
        GridView,
        CardView,
        BandedGridView
    }

    public enum DetectionModes
    {
        EdgeDetection,
        ControlDetection
    }

}
