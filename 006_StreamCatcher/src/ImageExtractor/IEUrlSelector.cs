using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Main;

namespace StreamCatcher.ImageExtractor
{
    /// <summary>Lets the user pick one of the addresses open in the browser.</summary>
    public class IEUrlSelector : XtraForm
    {
        private readonly ListBox lstUrls = new ListBox();

        public IEUrlSelector()
        {
            lstUrls.SetBounds(12, 12, 456, 160);
            // A double-click that selects nothing (index -1) does not close the dialog.
            lstUrls.DoubleClick += delegate { if (lstUrls.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
            SimpleButton btnOk = new SimpleButton();
            btnOk.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.ok");
            btnOk.SetBounds(282, 180, 90, 26);
            // Setting DialogResult on the buttons closes the dialog when shown modally.
            btnOk.DialogResult = DialogResult.OK;
            SimpleButton btnCancel = new SimpleButton();
            btnCancel.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.cancel");
            btnCancel.SetBounds(378, 180, 90, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lstUrls, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(480, 215);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.urlAusInternetExplorer");
        }

        public List<string> UrlList
        {
            get
            {
                List<string> urls = new List<string>();
                // Items only come in as strings through the setter, so the cast holds.
                foreach (object url in lstUrls.Items) urls.Add((string)url);
                return urls;
            }
            set
            {
                lstUrls.Items.Clear();
                // A null list throws here.
                lstUrls.Items.AddRange(value.ToArray());
                // The first address is preselected, so OK without picking returns it; with an
                // empty list URL stays null.
                if (lstUrls.Items.Count > 0) lstUrls.SelectedIndex = 0;
            }
        }

        /// <summary>The chosen address, or null.</summary>
        public string URL
        {
            get { return lstUrls.SelectedItem as string; }
        }
    }
}
