using DevExpress.XtraEditors;

namespace StreamCatcher.UI.Utils
{
    /// <summary>The panel the settings pages are built on.</summary>
    public class CustomPanelControl : PanelControl
    {
    }
}
