using System.Windows.Forms;
using DevExpress.XtraBars;

namespace StreamCatcher.UI
{
    /// <summary>
    /// enum which contains the buttn type
    /// </summary>
    public enum MenuItemType
    {
        /// <summary>
        /// Plain button, as opposed to a checkable item.
        /// </summary>
        Button,
        CheckBox
    }   
}
