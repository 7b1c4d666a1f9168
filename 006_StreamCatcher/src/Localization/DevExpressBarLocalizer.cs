using DevExpress.XtraBars.Localization;

namespace StreamCatcher.Localization
{
    /// <summary>The bars' texts from the application's language file.</summary>
    class DevExpressBarLocalizer : BarLocalizer
    {
        public override string GetLocalizedString(BarString id)
        {
            return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.menue");
        }
    }
}
