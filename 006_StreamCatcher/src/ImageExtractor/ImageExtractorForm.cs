using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using JalleTec.Media.Core.Base.Utils;
using StreamCatcher.Main;
using StreamCatcher.Recorder.View;

namespace StreamCatcher.ImageExtractor
{
    /// <summary>
    /// The window of the image-extract mode: the images the extractor found as thumbnails, a size
    /// filter and a box that checks or unchecks all shown images.
    /// </summary>
    public class ImageExtractorForm : XtraForm, ICaptureForm
    {
        private readonly JalleTec.Media.Core.ImageExtractor.ImageExtractor mImageExtractor;
        private readonly ThumbnailPanel mThumbnailPanel = new ThumbnailPanel();
        private readonly ComboBoxEdit comboFilter = new ComboBoxEdit();
        private readonly CheckEdit chkAll = new CheckEdit();
        private readonly Panel mDrawingPanel = new Panel();

        public ImageExtractorForm(JalleTec.Media.Core.ImageExtractor.ImageExtractor imageExtractor)
        {
            mImageExtractor = imageExtractor;
            PanelControl panelTop = new PanelControl();
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 32;
            comboFilter.SetBounds(6, 5, 180, 22);
            comboFilter.Properties.Items.AddRange(new object[]
            {
                new FilterComboItem(Localized("general.alleBilder"), FilterComboItem.Filters.CLEAR),
                new FilterComboItem(Localized("general.kleineBilder"), FilterComboItem.Filters.SMALL),
                new FilterComboItem(Localized("general.mittlereBilder"), FilterComboItem.Filters.MEDIUM),
                new FilterComboItem(Localized("general.grosseBilder"), FilterComboItem.Filters.BIG)
            });
            comboFilter.SelectedIndex = 0;
            // Attached after the initial selection, so setting index 0 above runs no filter.
            comboFilter.SelectedIndexChanged += new EventHandler(this.comboFilter_SelectedIndexChanged);
            chkAll.SetBounds(200, 5, 200, 22);
            chkAll.Properties.Caption = Localized("general.alleAuswaehlen");
            // Runs on every change of the box, including the uncheck in ShowResults, and applies
            // to all shown thumbnails.
            chkAll.CheckedChanged += delegate { mThumbnailPanel.SetAllChecked(chkAll.Checked); };
            panelTop.Controls.AddRange(new Control[] { comboFilter, chkAll });
            mThumbnailPanel.Dock = DockStyle.Fill;
            mDrawingPanel.Visible = false;
            // Docking is laid out from the last added control back, so the top panel must be added
            // after the fill panel or the thumbnails would lie beneath it.
            Controls.Add(mThumbnailPanel);
            Controls.Add(panelTop);
            // The drawing panel is not docked and stays hidden until DrawingPanelVisible is set.
            Controls.Add(mDrawingPanel);
            Size = new Size(660, 480);
            StartPosition = FormStartPosition.CenterScreen;
            Text = StreamCatcherApplication.ApplicationFormTitle;
        }

        private static string Localized(string key)
        {
            return StreamCatcherApplication.GetLocalizer().GetLocalizedString(key);
        }

        public ThumbnailPanel ThumbnailPanel
        {
            get { return mThumbnailPanel; }
        }

        /// <summary>The address of the page; setting it starts loading the page's images.</summary>
        public Uri SiteURI
        {
            get { return mImageExtractor.SiteUrl; }
            // Setting the address starts loading the page's images.
            set { mImageExtractor.SiteUrl = value; }
        }

        /// <summary>Shows all images again.</summary>
        public void ClearFilter()
        {
            // When index 0 is already selected, no SelectedIndexChanged is raised, so the panel's
            // filter is cleared directly as well.
            comboFilter.SelectedIndex = 0;
            mThumbnailPanel.ClearFilter();
        }

        /// <summary>Shows the images the extractor found.</summary>
        public void ShowResults()
        {
            mThumbnailPanel.Items = mImageExtractor.GetImageItems();
            // CheckedChanged fires only on a change, so when the box is already unchecked the new
            // thumbnails are not touched.
            chkAll.Checked = false;
        }

        private void comboFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterComboItem item = comboFilter.EditValue as FilterComboItem;
            // Before ShowResults there are no items, so choosing a filter then does nothing.
            if (item == null || mThumbnailPanel.Items == null)
            {
                return;
            }
            switch (item.Filter)
            {
                case FilterComboItem.Filters.SMALL: mThumbnailPanel.SmallFilter(); break;
                case FilterComboItem.Filters.MEDIUM: mThumbnailPanel.MediumFilter(); break;
                case FilterComboItem.Filters.BIG: mThumbnailPanel.BigFilter(); break;
                // CLEAR, and any other value, shows all images.
                default: mThumbnailPanel.ClearFilter(); break;
            }
        }

        #region ICaptureForm Members

        public Form AsForm
        {
            get { return this; }
        }

        public bool Locked
        {
            // Locking disables the whole window.
            set { Enabled = !value; }
        }

        /// <summary>The window has no capture size.</summary>
        public void SetResolution(Resolution res)
        {
        }

        public Resolution Resolution
        {
            // Null, as HasCaptureArea is false.
            get { return null; }
        }

        public void CancelRecording()
        {
        }

        public void StartRecording()
        {
        }

        public void StopRecording()
        {
        }

        public bool HasCaptureArea
        {
            get { return false; }
        }

        public Rectangle CaptureArea
        {
            // The capture area is the window's bounds; setting it moves and resizes the window.
            get { return Bounds; }
            set { Bounds = value; }
        }

        public void Startup()
        {
            Show();
        }

        public void Shutdown()
        {
            // Hidden, not closed, so the form and its results remain for the next Startup.
            Hide();
        }

        public Control DrawingPanel
        {
            get { return mDrawingPanel; }
        }

        public bool DrawingPanelVisible
        {
            get { return mDrawingPanel.Visible; }
            set { mDrawingPanel.Visible = value; }
        }

        #endregion
    }
}
