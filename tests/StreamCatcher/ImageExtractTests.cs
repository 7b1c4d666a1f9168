using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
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
using Xunit;

namespace StreamCatcher.Tests.StreamCatcher
{
    /// <summary>Image-extract mode with images that a test server on 127.0.0.1 serves.</summary>
    public class ImageExtractTests : IDisposable
    {
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sc-img-" + Guid.NewGuid().ToString("N"));
        private readonly HttpListener mServer = new HttpListener();
        private readonly string mSite;
        private readonly CapToolBarForm mToolbar;
        private readonly CaptureToolBarUserControl mBar;
        private readonly ImageExtractorModeController mController;
        private readonly ImageExtractorForm mForm;

        public ImageExtractTests()
        {
            int port = new Random().Next(20000, 40000);
            mSite = "http://127.0.0.1:" + port + "/";
            mServer.Prefixes.Add(mSite);
            mServer.Start();
            ThreadPool.QueueUserWorkItem(delegate { Serve(); });

            mToolbar = ((MainProgramForm)ProgramRunner.FreshStart(mDir).MainForm).CaptureToolBarForm;
            mBar = ProgramRunner.Get<CaptureToolBarUserControl>(mToolbar, "captureToolBar");
            ComboBoxEdit modes = mBar.ComboCaptureModes.ComboBoxControl;
            mController = modes.Properties.Items.OfType<ImageExtractorModeController>().First();
            modes.EditValue = mController;
            ProgramRunner.Pump(300);
            mForm = ProgramRunner.Get<ImageExtractorForm>(mController, "mExtractorForm");
        }

        public void Dispose()
        {
            mBar.BtnClose.PerformClick();
            ProgramRunner.Pump(300);
            mServer.Stop();
            Directory.Delete(mDir, true);
        }

        /// <summary>Answers "/N.png" with a PNG of N x N pixels.</summary>
        private void Serve()
        {
            while (mServer.IsListening)
            {
                HttpListenerContext context;
                try { context = mServer.GetContext(); } catch (Exception) { return; }
                int size = int.Parse(Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath));
                using (var bitmap = new Bitmap(size, size))
                using (var png = new MemoryStream())
                {
                    bitmap.Save(png, ImageFormat.Png);
                    context.Response.ContentType = "image/png";
                    context.Response.ContentLength64 = png.Length;
                    png.WriteTo(context.Response.OutputStream);
                }
                context.Response.Close();
            }
        }

        /// <summary>An image downloaded as 003 downloads it, with the size the size filters read.</summary>
        private ImageItem Download(int pixels, long contentLength, string link)
        {
            using (var client = new WebClient())
            {
                byte[] data = client.DownloadData(mSite + pixels + ".png");
                return new ImageItem
                {
                    Image = Image.FromStream(new MemoryStream(data)),
                    Name = pixels + ".png",
                    ContentLength = contentLength,
                    LinkUri = link == null ? null : new Uri(mSite + link)
                };
            }
        }

        /// <summary>Types the address into the URL panel and presses its button.</summary>
        private URLControl EnterAddress(string address)
        {
            URLControl url = ProgramRunner.Get<URLControl>(mController, "mUrlControl");
            ProgramRunner.Get<ComboBoxEdit>(url, "comboBoxEdit1").Text = address;
            ProgramRunner.Get<SimpleButton>(url, "simpleButton1").PerformClick();
            ProgramRunner.Pump(200);
            return url;
        }

        [Fact]
        public void AnAddressWithoutSchemeGetsHttpAndEntersTheHistory()
        {
            string page = "127.0.0.1/gallery/" + Guid.NewGuid().ToString("N");
            URLControl url = EnterAddress(page);

            Assert.Equal("http://" + page, ProgramRunner.Get<ComboBoxEdit>(url, "comboBoxEdit1").Text);
            Assert.Equal("http://" + page, UserConfiguration.GetInstance().LastUrlList.Last());
            Assert.Equal(new Uri("http://" + page), mForm.SiteURI);
        }

        [Fact]
        public void TheLinkedImageOfAThumbnailIsDownloadedAndSaved()
        {
            EnterAddress(mSite.Substring("http://".Length));
            ImageItem item = Download(10, 1024, "40.png");
            mForm.ThumbnailPanel.Items = new BindingList<ImageItem> { item };

            ProgramRunner.Call<object>(mController, "ThumbnailPanel_SaveLinkImage", mForm.ThumbnailPanel, item);

            string saved = Directory.GetFiles(mDir).Single();
            Assert.EndsWith("_0.png", saved);
            using (Image image = Image.FromFile(saved))
            {
                Assert.Equal(new Size(40, 40), image.Size);
            }
        }

        [Fact]
        public void ImagesShowAsThumbnailsTheSizeFilterSelectsAndTheCheckedOnesAreSaved()
        {
            EnterAddress(mSite.Substring("http://".Length));
            var items = new BindingList<ImageItem> { Download(10, 10 * 1024, null), Download(20, 100 * 1024, null), Download(30, 500 * 1024, null) };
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
            ProgramRunner.Pump(1500);

            string[] saved = Directory.GetFiles(mDir);
            Assert.Equal(2, saved.Length);
            Assert.All(saved, f => Assert.Contains("127.0.0.1", Path.GetFileName(f)));
        }
    }
}
