/*
 * Lists four language codes and declares lookup of a localized string by numeric id.
 */
namespace StreamCatcher.Localization
{
    public enum LanguageType {DE, EN, ES, FR}

    internal interface ILocalizer
    {
        string GetLocalizedString(int id);

    }
}
