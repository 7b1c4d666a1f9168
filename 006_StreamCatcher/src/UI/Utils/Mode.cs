/*
 * Enumerates two modes, COMBO and BUTTON_EDIT.
 */
namespace StreamCatcher.UI.Utils
{
    public enum Mode { COMBO, BUTTON_EDIT };
}
