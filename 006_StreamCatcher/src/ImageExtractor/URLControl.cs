/*
 * Lets the user type or pick a web address and passes it to subscribers of SiteUriChanged.
 * Pressing Enter or the go button runs ChangeUri. ChangeUri completes the scheme, records new
 * addresses in the dropdown and in the user's shared history list, then raises the event. The
 * second button fills the box from the addresses UrlCrawler returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using StreamCatcher.UI.Utils;

namespace StreamCatcher.ImageExtractor
{
    /// <summary>
    /// Summary description for URLControl.
    /// </summary>
    public partial class URLControl : DevExpress.XtraEditors.XtraUserControl, ISiteUriChanged
    {            
        public event SiteUriChangedDelegate SiteUriChanged;

        public URLControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            panelURL.Text = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bilderExtrahieren");

            // The dropdown starts with the history kept in the shared user configuration, oldest
            // first.
            foreach(string lastUri in Config.UserConfiguration.GetInstance().LastUrlList)
            {
                comboBoxEdit1.Properties.Items.Add(lastUri);
            }
        }

        private void simpleButton1_Click(object sender, System.EventArgs e)
        {
            ChangeUri();  
        }

        private void ChangeUri()
        {
            if(!comboBoxEdit1.Text.StartsWith("http://") && !comboBoxEdit1.Text.StartsWith("https://"))
            {
                comboBoxEdit1.Text = "http://" + comboBoxEdit1.Text;
            }
            // Only addresses that form a URI and are not already in the dropdown are added to it
            // and to the persisted history, so repeats are not duplicated.
            Uri parsed;
            if(!comboBoxEdit1.Properties.Items.Contains(comboBoxEdit1.Text) && Uri.TryCreate(comboBoxEdit1.Text, UriKind.Absolute, out parsed))
            {
                comboBoxEdit1.Properties.Items.Add(comboBoxEdit1.Text);
                Config.UserConfiguration.GetInstance().LastUrlList.Add(comboBoxEdit1.Text);
                // The history is capped at 20 entries: adding a 21st drops the entry at index 0,
                // the oldest.
                if (Config.UserConfiguration.GetInstance().LastUrlList.Count > 20)
                {
                    Config.UserConfiguration.GetInstance().LastUrlList.Remove(Config.UserConfiguration.GetInstance().LastUrlList[0]);
                }
            }

            try
            {
                // Text that still cannot be turned into a Uri throws here; the error is only
                // written to the console, and no event is raised.
                SiteUriChanged(this,
                    new SiteUriChangedArgs(new Uri(comboBoxEdit1.Text)));
            }
            catch (Exception e)
            {
                Console.WriteLine("ChangeUri: " + e.Message);
            }
               
        }

        private void comboBoxEdit1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Enter))
                ChangeUri();
        }

        private void simpleButton2_Click(object sender, System.EventArgs e)
        {
            // If no address comes back, the box is left unchanged; one address is used directly,
            // and several open a chooser dialog.
            List<string> UrlList = JalleTec.Media.Core.Base.Utils.UrlCrawler.GetUrls();
            if(UrlList.Count > 0)
            {
                if(UrlList.Count == 1)
                {
                    comboBoxEdit1.Text = UrlList[0];
                    ChangeUri();
                }
                else 
                {
                    // Multiple URLs, display selection.
                    IEUrlSelector iesel = new IEUrlSelector();
                    iesel.UrlList = UrlList;
                    if(iesel.ShowDialog(this) == DialogResult.OK)
                    {
                        comboBoxEdit1.Text = iesel.URL;
                        ChangeUri();
                    }
                    // The chooser is disposed whether it was confirmed or cancelled.
                    iesel.Dispose();
                }
            }
        }
	}
}
