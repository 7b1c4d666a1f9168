using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Card;
using JalleTec.Media.Core.ImageExtractor;
using StreamCatcher.Config;
using StreamCatcher.ImageExtractor;
using StreamCatcher.Main.View;
using StreamCatcher.Recorder.Controller;
using StreamCatcher.Recorder.View;
using StreamCatcher.Services;
using StreamCatcher.Tests.ImageExtractor;
using Xunit;

namespace StreamCatcher.Tests.StreamCatcher
{
    /// <summary>Image-extract mode with images that a test server on 127.0.0.1 serves.</summary>
    public class ImageExtractTests : IDisposable
    {
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sc-img-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The site serves page.html, empty.html and images named by their pixel size, such as
        /// 40.png.
        /// </summary>
        private readonly ImageSite mSite = new ImageSite();
        private readonly CapToolBarForm mToolbar;
        private readonly CaptureToolBarUserControl mBar;
        private readonly ImageExtractorModeController mController;
        private readonly ImageExtractorForm mForm;

        public ImageExtractTests()
        {
            // Saved images are expected in mDir. Every file count below relies on that folder
            // starting empty.
            mToolbar = ((MainProgramForm)ProgramRunner.FreshStart(mDir).MainForm).CaptureToolBarForm;
            mBar = ProgramRunner.Get<CaptureToolBarUserControl>(mToolbar, "captureToolBar");
            ComboBoxEdit modes = mBar.ComboCaptureModes.ComboBoxControl;
            mController = modes.Properties.Items.OfType<ImageExtractorModeController>().First();
            // Setting EditValue switches the mode. The pump lets the UI finish the switch before
            // the controller's fields are read.
            modes.EditValue = mController;
            ProgramRunner.Pump(300);
            mForm = ProgramRunner.Get<ImageExtractorForm>(mController, "mExtractorForm");
        }

        public void Dispose()
        {
            mBar.BtnClose.PerformClick();
            ProgramRunner.Pump(300);
            mSite.Dispose();
            Directory.Delete(mDir, true);
        }

        /// <summary>An image downloaded as 003 downloads it, with the size the size filters read.</summary>
        private ImageItem Download(int pixels, long contentLength)
        {
            using (var client = new WebClient())
            {
                // The file name picks the image. ContentLength comes from the caller, not the
                // response, so the size filters see the size the test chooses.
                byte[] data = client.DownloadData(mSite.Address + pixels + ".png");
                return new ImageItem
                {
                    Image = Image.FromStream(new MemoryStream(data)),
                    Name = pixels + ".png",
                    ContentLength = contentLength
                };
            }
        }

        /// <summary>Types the address into the URL panel, presses its button and waits until the page's images are loaded.</summary>
        private URLControl EnterAddress(string address)
        {
            URLControl url = ProgramRunner.Get<URLControl>(mController, "mUrlControl");
            ProgramRunner.Get<ComboBoxEdit>(url, "comboBoxEdit1").Text = address;
            Press(url, "simpleButton1");
            return url;
        }

        /// <summary>Presses a button of the URL panel and waits until the page's images are loaded.</summary>
        private void Press(URLControl url, string button)
        {
            ProgramRunner.Get<SimpleButton>(url, button).PerformClick();
            // Waits up to 20 seconds for the progress window to hide.
            Assert.True(ProgramRunner.WaitUntil(() => !ProgramRunner.Get<Form>(mController, "mProgress").Visible, 20000));
        }

        /// <summary>Opens a window (xlogo) that shows the address as the surf browser does, in the property _SURF_URI.</summary>
        private static Process BrowserWindow(string name, string address)
        {
            Process window = Process.Start("xlogo", "-name " + name);
            // Waits until the window exists, so xprop finds it. The ^...$ anchors keep "sc-page"
            // and "sc-empty" from matching other windows.
            ProgramRunner.Xdotool("search --sync --name ^" + name + "$");
            Process.Start("xprop", "-name " + name + " -f _SURF_URI 8u -set _SURF_URI " + address).WaitForExit();
            return window;
        }

        [Fact]
        public void TheBrowserButtonOffersTheOpenPagesAndLoadsTheChosenOneOrTheOnlyOne()
        {
            URLControl url = ProgramRunner.Get<URLControl>(mController, "mUrlControl");
            string empty = mSite.Address + "empty.html", page = mSite.Address + "page.html";
            string[] offered = null;
            // Whenever an IEUrlSelector opens, this handler records the offered addresses, picks
            // page.html and accepts.
            ProgramRunner.Answers[typeof(IEUrlSelector)] = form =>
            {
                // The list is sorted because the order of the open windows is not fixed.
                offered = ((IEUrlSelector)form).UrlList.OrderBy(u => u).ToArray();
                ProgramRunner.Get<ListBox>(form, "lstUrls").SelectedItem = page;
                form.AcceptButton.PerformClick();
            };
            Process first = BrowserWindow("sc-empty", empty), second = BrowserWindow("sc-page", page);
            try
            {
                Press(url, "simpleButton2");
                Assert.Equal(new[] { empty, page }, offered);
                Assert.Equal(page, UserConfiguration.GetInstance().LastUrlList.Last());
                CardView cards = ProgramRunner.Get<CardView>(mForm.ThumbnailPanel, "cardViewThumbnails");
                // page.html holds three images.
                Assert.True(ProgramRunner.WaitUntil(() => cards.RowCount == 3, 5000));

                second.Kill();
                second.WaitForExit();
                offered = null;
                // With only one window left, no selector is shown (offered stays null) and that
                // window's page loads directly.
                Press(url, "simpleButton2");
                Assert.Null(offered);
                Assert.Equal(new Uri(empty), mForm.SiteURI);
            }
            finally
            {
                first.Kill();
                // The second window may already be gone, and Kill on an exited process throws.
                if (!second.HasExited) second.Kill();
            }
        }

        [Fact]
        public void AnAddressWithoutSchemeGetsHttpAndEntersTheHistory()
        {
            // A fresh path, so the last history entry can only come from this test.
            string page = "127.0.0.1/gallery/" + Guid.NewGuid().ToString("N");
            URLControl url = EnterAddress(page);

            Assert.Equal("http://" + page, ProgramRunner.Get<ComboBoxEdit>(url, "comboBoxEdit1").Text);
            Assert.Equal("http://" + page, UserConfiguration.GetInstance().LastUrlList.Last());
            Assert.Equal(new Uri("http://" + page), mForm.SiteURI);
        }

        [Fact]
        public void APageEnteredInTheUrlPanelShowsItsImagesAndALinkedOnesLinkIsSaved()
        {
            EnterAddress(mSite.Address.Substring("http://".Length) + "page.html");
            CardView cards = ProgramRunner.Get<CardView>(mForm.ThumbnailPanel, "cardViewThumbnails");
            Assert.True(ProgramRunner.WaitUntil(() => cards.RowCount == 3, 5000));
            ImageItem[] shown = Enumerable.Range(0, 3).Select(i => (ImageItem)cards.GetRow(i)).OrderBy(i => i.Name).ToArray();
            Assert.Equal(new[] { "10.png", "20.png", "30.png" }, shown.Select(i => i.Name));
            // Sorted by name, shown[1] is 20.png, whose link points to 40.png.
            Assert.Equal(new Uri(mSite.Address + "40.png"), shown[1].LinkUri);

            // The private save-link handler is called by reflection with the panel as sender.
            ProgramRunner.Call<object>(mController, "ThumbnailPanel_SaveLinkImage", mForm.ThumbnailPanel, shown[1]);

            string saved = Directory.GetFiles(mDir).Single();
            Assert.EndsWith("_0.png", saved);
            using (Image image = Image.FromFile(saved))
            {
                // A 40x40 file shows that the linked image was saved, not the 20-pixel one shown.
                Assert.Equal(new Size(40, 40), image.Size);
            }
        }

        [Fact]
        public void ImagesShowAsThumbnailsTheSizeFilterSelectsAndTheCheckedOnesAreSaved()
        {
            EnterAddress(mSite.Address.Substring("http://".Length));
            // Reported sizes are 10, 100 and 500 KB. Filter 1 leaves one item, and filter 3 leaves
            // only the 500 KB one.
            var items = new BindingList<ImageItem> { Download(10, 10 * 1024), Download(20, 100 * 1024), Download(30, 500 * 1024) };
            mForm.ThumbnailPanel.Items = items;
            CardView cards = ProgramRunner.Get<CardView>(mForm.ThumbnailPanel, "cardViewThumbnails");
            ComboBoxEdit filter = ProgramRunner.Get<ComboBoxEdit>(mForm, "comboFilter");
            Assert.Equal(3, cards.RowCount);

            filter.SelectedIndex = 1;
            Assert.Equal(1, cards.RowCount);
            filter.SelectedIndex = 3;
            Assert.Equal(1, cards.RowCount);
            Assert.Same(items[2], cards.GetRow(0));
            mForm.ClearFilter();
            Assert.Equal(3, cards.RowCount);

            items[0].Checked = true;
            items[2].Checked = true;
            ProgramRunner.Call<object>(mToolbar, "Record");
            // Gives the save time to finish before the folder is read.
            ProgramRunner.Pump(1500);

            string[] saved = Directory.GetFiles(mDir);
            Assert.Equal(2, saved.Length);
            // Saved file names carry the site's host.
            Assert.All(saved, f => Assert.Contains("127.0.0.1", Path.GetFileName(f)));

            // Closing the progress window while it saves stops the saving without a wait.
            mForm.ThumbnailPanel.Items = items;
            items[1].Checked = true;
            ProgramRunner.Call<object>(mToolbar, "Record");
            // Exactly one progress window is open while saving.
            Form saving = Application.OpenForms.OfType<global::StreamCatcher.UI.Progress.BackgroundWorkerForm>().Single();
            Stopwatch watch = Stopwatch.StartNew();
            saving.Close();
            Assert.InRange(watch.ElapsedMilliseconds, 0, 5000);
            // Close returns at once, but the window is disposed only after the worker stops.
            Assert.True(ProgramRunner.WaitUntil(() => saving.IsDisposed, 5000), "closed once the saving stopped");
        }
    }
}
