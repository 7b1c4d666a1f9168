using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Drawing;
using System.ComponentModel;

namespace JalleTec.Media.Core.ImageExtractor
{
    public class ImageItem : INotifyPropertyChanged
    {
        private Image mImage;
        private String mName;
        private Uri mLinkUri;
        private long mContentLength;
        private bool mChecked;

        public String Resolution
        {
            get
            {
                if (mImage != null)
                {
                    return mImage.Size.Width + " * " + mImage.Size.Height + " px";
                }
                else
                {
                    return "";
                }

            }
        }


        public Image Image
        {

            get
            {
                return mImage;
            }
            set
            {
                mImage = value;
            }
        }
        public String Name
        {
            get
            {
                return mName;
            }

            set
            {
                mName = value;
            }
        }
        public Uri LinkUri
        {
            get
            {
                return mLinkUri;
            }
            set
            {
                mLinkUri = value;
            }
        }
        public String Size
        {
            get
            {
                // Below 1000 bytes the raw count shows; from 1000 up it is divided by 1024, so
                // 1000 B reads "0.98 KB" in an invariant-style format and 2048 B reads "2.00 KB".
                if (mContentLength < 1000)
                {
                    return mContentLength + " B";
                }
                else
                {
                    double size = mContentLength;
                    size /= 1024;
                    return String.Format("{0:n}", size) + " KB";
                }
            }
        }

        public long ContentLength
        {
            get
            {
                return mContentLength;
            }

            set
            {
                mContentLength = value;
            }
        }

        public int Height
        {
            get
            {
                if (mImage != null)
                {
                    return mImage.Size.Height;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int Width
        {



            get
            {
                if (mImage != null)
                {
                    return mImage.Size.Width;
                }
                else
                {
                    return 0;
                }
            }
        }
        public bool Checked
        {
            get
            {
                return mChecked;
            }
            set
            {
                mChecked = value;
                // Only Checked raises PropertyChanged, so a BindingList reflects check changes but
                // not other property edits.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Checked"));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
    public class ImageExtractor
    {
        private ProgressChangedEventHandler SavingHandler;
        public event ProgressChangedEventHandler SavingProgress
        {
            add
            {
                SavingHandler += value;
            }
            remove
            {
                SavingHandler -= value;
            }
        }
        private ProgressChangedEventHandler LoadingHandler;

        public event ProgressChangedEventHandler LoadingProgress
        {
            add
            {
                LoadingHandler += value;
            }
            remove
            {
                LoadingHandler -= value;
            }
        }

        BackgroundWorker worker;
        WebBrowser browser = new WebBrowser();
        List<ImageItem> mDownloadedImages;
        BindingList<ImageItem> items = new BindingList<ImageItem>();
        Timer mCheckTimer;
        Timer mCounterTimer;
        int mCounter;
        bool mCancelled;
        private Uri mSiteUri;
        private bool mIsBusy;

        public bool IsBusy
        {
            get
            {
                if (worker != null)
                    return mIsBusy || worker.IsBusy;
                else
                    return mIsBusy;
            }
        }

        public Uri SiteUrl
        {
            get
            {
                return mSiteUri;
            }
            set
            {
                // Clears a previous cancel and drops the old worker before navigating, so the next
                // quiet scan starts a new download.
                mCancelled = false;
                worker = null;
                mSiteUri = value;
                mIsBusy = true;
                browser.Navigate(value);
                mCounter = 0;
                mCheckTimer.Enabled = true;
                Console.WriteLine("Counter los: " + DateTime.Now.Ticks / 10000000);
                mCounterTimer.Enabled = true;
            }
        }

        private void mCounterTimer_Tick(object sender, EventArgs e)
        {

            // Adds the tick interval, so mCounter holds the milliseconds since the browser last
            // reported activity.
            mCounter += 500;
        }

        private void mCheckTimer_Tick(object sender, EventArgs e)
        {


            // Checks at most every 3000 ms and only once the counter has run at least 3000 ms with
            // no browser progress or DocumentCompleted in between, so the page must stay quiet for
            // about three seconds before images are collected.
            if (mCounter >= 3000)
            {
                CheckDocumentForImages();
                mCounter = 0;
            }
        }
        public ImageExtractor()
        {
            browser.Visible = false;
            browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
            browser.ProgressChanged += new WebBrowserProgressChangedEventHandler(browser_ProgressChanged);
            // New windows are refused so pop-ups never open outside the hidden browser.
            browser.NewWindow += new System.ComponentModel.CancelEventHandler(browser_NewWindow);
            // Script error dialogs would block a browser nobody can see.
            browser.ScriptErrorsSuppressed = true;
            mCheckTimer = new Timer();
            mCounterTimer = new Timer();
            mCheckTimer.Tick += new EventHandler(mCheckTimer_Tick);
            mCounterTimer.Tick += new EventHandler(mCounterTimer_Tick);
            mCheckTimer.Interval = 3000;
            mCounterTimer.Interval = 500;

        }

        void browser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        private void browser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // Any loading activity restarts the quiet period that mCheckTimer_Tick waits for.
            mCounter = 0;
        }
        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            mCounter = 0;

        }

        private void CheckDocumentForImages()
        {
            if (!mCancelled)
            {
                // Both timers stop before the scan, so one navigation yields at most one scan;
                // setting SiteUrl starts them again.
                mCounterTimer.Enabled = false;
                mCheckTimer.Enabled = false;
                // A fresh list replaces the one handed out earlier by GetImageItems, so callers
                // must fetch it again after each load.
                items = new BindingList<ImageItem>();
                HtmlDocument doc = browser.Document;
                // On a missing document the method returns before mIsBusy is reset, so IsBusy
                // stays true.
                if (doc == null)
                    return;

                List<Uri> resolvedUris = new List<Uri>();
                Dictionary<Uri, Uri> finalUris = new Dictionary<Uri, Uri>();

                foreach (HtmlElement image in doc.Images)
                {
                    try
                    {
                        String src = image.GetAttribute("src");
                        // Relative src values resolve against the page address; a src that cannot
                        // form a URI throws and that image is skipped by the catch below.
                        Uri source = new Uri(SiteUrl, src);
                        if (!source.ToString().ToLower().StartsWith("res://") && !resolvedUris.Contains(source))
                        {
                            resolvedUris.Add(source);
                        }

                        // Only a direct parent's href counts as the picture's link target; an
                        // empty href leaves LinkUri null.
                        String link = image.Parent.GetAttribute("href");
                        Uri linkUri = null;
                        if (!link.Equals(""))
                        {
                            // A relative href resolves against the page address, as src does.
                            linkUri = new Uri(SiteUrl, link);
                        }
                        // The first link seen for a repeated source wins; res:// sources are left out.
                        if (resolvedUris.Contains(source) && !finalUris.ContainsKey(source))
                        {
                            finalUris.Add(source, linkUri);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("CheckDocumentForImages: " + ex.Message);
                    }
                }

                // With no images the worker is still started on an empty dictionary, so listeners
                // receive 100 from here and again from worker_RunWorkerCompleted.
                if (finalUris.Count == 0 && LoadingHandler != null)
                {
                    LoadingHandler(this, new ProgressChangedEventArgs(100, null));
                }

                // SiteUrl sets worker to null, so each navigation starts exactly one worker; a
                // later scan on the same navigation starts none.
                if (worker == null)
                {
                    worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                    worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    worker.RunWorkerAsync(new DownloadWorkerArgument(finalUris));
                }
            }
            else
            {
                if (LoadingHandler != null)
                {
                    LoadingHandler(this, new ProgressChangedEventArgs(100, null));
                }
            }
            // Reached after either branch, so IsBusy then depends only on the worker.
            mIsBusy = false;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, so items is filled there rather than inside DoWork. A worker
            // that a new SiteUrl has replaced reports nothing.
            if (sender != worker)
                return;
            if (mDownloadedImages != null)
            {
                foreach (ImageItem image in mDownloadedImages)
                {
                    items.Add(image);
                }
            }
            if (LoadingHandler != null)
            {
                LoadingHandler(this, new ProgressChangedEventArgs(100, null));
            }

        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (sender == worker && LoadingHandler != null)
            {
                LoadingHandler(this, new ProgressChangedEventArgs(e.ProgressPercentage, null));
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            DownloadWorkerArgument arg = e.Argument as DownloadWorkerArgument;
            // Each run reports through its own worker and fills its own list, as SiteUrl may
            // replace the worker and the next run the field; RunWorkerCompleted reads the field,
            // not e.Result.
            BackgroundWorker worker = (BackgroundWorker)sender;
            List<ImageItem> downloadedImages = mDownloadedImages = new List<ImageItem>();
            int progress = 0;
            foreach (Uri uri in arg.ImageUris.Keys)
            {
                try
                {
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri);
                    // A non-success status throws WebException, which skips this address but still
                    // advances progress.
                    System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                    try
                    {
                        // The image reads its data as long as it lives, so it gets a copy that
                        // outlives the response.
                        MemoryStream data = new MemoryStream();
                        response.GetResponseStream().CopyTo(data);
                        Image image = Image.FromStream(data);
                        ImageItem newItem = new ImageItem();
                        newItem.LinkUri = arg.ImageUris[uri];
                        // ContentLength is -1 when the server sends no length, which Size then
                        // shows as "-1 B".
                        newItem.ContentLength = response.ContentLength;
                        newItem.Image = image;
                        newItem.Checked = false;
                        // The last path segment becomes the name, so "/a/b/pic.jpg" gives
                        // "pic.jpg"; a root path gives "/".
                        newItem.Name = uri.Segments[uri.Segments.Length - 1];
                        if (!downloadedImages.Contains(newItem))
                        {
                            downloadedImages.Add(newItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("worker_DoWork: " + ex.Message);
                    }
                    response.Close();
                }
                // Any failed address, also one of a scheme that web requests do not serve, is
                // skipped.
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString() + ": " + uri);
                }
                progress++;

                try
                {
                    // Percent of addresses tried, not bytes: 3 of 8 gives (int)37.5 = 37.
                    worker.ReportProgress((int)((double)progress / arg.ImageUris.Count * 100));
                }
                catch (InvalidOperationException)
                {
                    e.Result = downloadedImages;
                    return;
                }

                // Cancellation is checked only between downloads, so the current request always
                // finishes first.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    e.Result = downloadedImages;
                    return;
                }
            }
            e.Result = downloadedImages;
        }


        public BindingList<ImageItem> GetImageItems()
        {
            return items;
        }

        private void parser_LoadingProgress(object sender, ProgressChangedEventArgs e)
        {
            if (LoadingHandler != null)
            {
                LoadingHandler(this, e);
            }
        }
        public void CancelLoading()
        {
            mCancelled = true;
            // Stopping the browser still lets the pending check run; with mCancelled set it only
            // reports 100 and starts no worker.
            browser.Stop();
            if (worker != null)
            {
                worker.CancelAsync();
            }
        }
    }

    class DownloadWorkerArgument
    {
        Dictionary<Uri, Uri> mUris;
        public DownloadWorkerArgument(Dictionary<Uri, Uri> uris)
        {
            ImageUris = uris;
        }
        public Dictionary<Uri, Uri> ImageUris
        {
            get
            {
                return mUris;
            }

            set
            {
                mUris = value;
            }
        }
    }
    public class ImageExtractorNothingSelectedException : Exception
    {
        public ImageExtractorNothingSelectedException()
            : base()
        {

        }
    }
}
