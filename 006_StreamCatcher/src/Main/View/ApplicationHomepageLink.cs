/*
 * Sets up the clickable link control with a localized target address and a localized caption; the
 * click handler in the designer part opens the address built here.
 */
using DevExpress.XtraEditors;
using StreamCatcher.Main;

namespace StreamCatcher.Main.View
{
    public partial class ApplicationHomepageLink : DevExpress.XtraEditors.XtraUserControl
    {
        public ApplicationHomepageLink()
        {
            InitializeComponent();

            this.mURL = "http://" + StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.communityLink") + "/";
            this.Text = mURL;
            this._weiterePluginsLabelControl.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.weiterePluginsFindenSieAuf");
        }
    }
}
