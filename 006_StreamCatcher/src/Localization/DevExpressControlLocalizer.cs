using DevExpress.XtraEditors.Controls;

namespace StreamCatcher.Localization
{
    /// <summary>The editors' texts (the text box menu) from the application's language file.</summary>
    class DevExpressControlLocalizer : Localizer
    {
        public override string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.TextEditMenuUndo: return Text("general.rueckgaengig");
                case StringId.TextEditMenuCut: return Text("general.ausschneiden");
                case StringId.TextEditMenuCopy: return Text("general.kopieren");
                case StringId.TextEditMenuPaste: return Text("general.einfuegen");
                case StringId.TextEditMenuDelete: return Text("general.loeschen");
                case StringId.TextEditMenuSelectAll: return Text("general.allesMarkieren");
            }
            return base.GetLocalizedString(id);
        }

        private static string Text(string key)
        {
            return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString(key);
        }
    }
}
