/*
 * Enumerates four choices: keep, override, rename automatically or rename.
 */
namespace StreamCatcher.Main.View
{
    public enum OverrideChoice
    {
        Keep,
        Override,
        RenameAutomatically,
        Rename
    }
}
