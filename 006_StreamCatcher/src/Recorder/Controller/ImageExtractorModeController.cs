/*
 * Drives the image-extraction capture mode. It supplies the URL and folder settings controls. When
 * a new site URI arrives, it clears the thumbnails and opens a progress form. It also saves chosen
 * images into the configured picture folder. EarlyStartup must run first, because it creates the
 * settings controls and wires the URL control, the thumbnail panel and the shared extractor to the
 * handlers here. The extractor's LoadingProgress drives the current progress form until it reports
 * 100, when the results are shown. Saves go through a BackgroundWorkerForm, whose work handler
 * loops over the items on a worker thread and hands each file write to the extractor form's
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.ImageExtractor;

using StreamCatcher.ImageExtractor;
using StreamCatcher.Main;
using StreamCatcher.Services;
using StreamCatcher.Config;
using StreamCatcher.Recorder.View;
using StreamCatcher.UI.Progress;
using System.Drawing;
using System.Net;

namespace StreamCatcher.Recorder.Controller {

	class ImageExtractorModeController : ICaptureModeController, IDisposable, IMediaFileCreator {
		private ImageExtractor.ImageExtractorForm		mExtractorForm;
		private URLControl							mUrlControl;
        private StreamCatcher.Recorder.View.Settings.SettingsFolderControl mFolderControl;
		private CapToolBarForm						mToolBarForm;
		private bool									mInitialized = false;
		/// <summary>
		/// Created with the controller and passed to the extractor form in the constructor, so the
		/// form and this controller share one extractor and its events.
		/// </summary>
		private JalleTec.Media.Core.ImageExtractor.ImageExtractor	mImageExtractor = new JalleTec.Media.Core.ImageExtractor.ImageExtractor();
		/// <summary>
		/// Replaced for each accepted site URI; both progress handlers write to whichever progress
		/// form was created last.
		/// </summary>
		private UI.Progress.ProgressForm				mProgress;

		public ImageExtractorModeController ( CapToolBarForm toolBar ) {
			this.mToolBarForm = toolBar;
			this.mExtractorForm = new ImageExtractorForm(this.mImageExtractor);
		}

		#region ICaptureModeController Members

        /// <summary>
        /// Creates the two settings controls once; mInitialized makes later calls do nothing. Until
        /// it runs, GetControlForCaptureSettingsType returns null for both setting types and
        /// Dispose skips them.
        /// </summary>
        private void Init()
        {
            if (!mInitialized)
            {
                mUrlControl = new URLControl();
                this.mFolderControl = new StreamCatcher.Recorder.View.Settings.SettingsFolderControl();

                this.mInitialized = true;
            }
        }
     
        public ControllerType ControllerType
        {
            get { return ControllerType.IMAGE_EXTRACT; }
        }

		/// <summary>
		/// Shared by the URL control and the thumbnail panel. A URI that arrives while the
		/// extractor is busy is dropped entirely: no progress form opens and SiteURI keeps its old
		/// value.
		/// </summary>
		private void mUrlControl_SiteUriChanged ( object sender, SiteUriChangedArgs e ) {
			if ( !this.mImageExtractor.IsBusy ) {

				// The thumbnail list may be null, in which case there is nothing to clear.
				if ( this.mExtractorForm.ThumbnailPanel.Items != null ) {
					this.mExtractorForm.ThumbnailPanel.Items.Clear();
				}

				this.mProgress = new StreamCatcher.UI.Progress.ProgressForm();
				this.mProgress.CancelEvent += new EventHandler(this.mProgress_CancelLoading);

			    string titleLocCode = "general.bilderExtrahieren";
                string title = StreamCatcherApplication.GetLocalizer().GetLocalizedString(titleLocCode);
                string descriptionLocCode = "general.bilderWerdenVonHeruntergeladenBitteWarten";
                string description = StreamCatcherApplication.GetLocalizer().GetLocalizedString(descriptionLocCode); 
                // The localized description is a format string, and the site URI fills its first
                // placeholder.
                description = string.Format(description, e.SiteUri);

                this.mProgress.InitTickStyle ( title, description, 100, true,true );

				this.mProgress.Show ( );
				this.mProgress.Refresh ( );
                // SiteURI is assigned only after the progress form is shown and repainted;
                // CreateFilename later reads its Host for every saved file name.
                this.mExtractorForm.SiteURI = e.SiteUri;
			}
		}

		/// <summary>
		/// Wired to the progress form's cancel event; it stops the extractor's loading.
		/// </summary>
		private void mProgress_CancelLoading ( object sender, EventArgs e ) {
			this.mImageExtractor.CancelLoading ( );
		}

		void mImageExtractor_LoadingProgress ( object sender, System.ComponentModel.ProgressChangedEventArgs e ) {
			this.mProgress.ProgressTo ( e.ProgressPercentage );

			// Only an exact 100 finishes loading: the filter is cleared, the progress form closed
			// and the results shown. Values such as 40 or 99 only move the bar.
			if ( e.ProgressPercentage == 100 ) {
				this.mExtractorForm.ClearFilter ( );
				this.mProgress.Close ( );
				this.mExtractorForm.ShowResults ( );
			}
		}

		/// <summary>
		/// Saving progress goes to the same progress form field as loading, so it reaches the form
		/// opened for the last site URI.
		/// </summary>
		void mImageExtractor_SavingProgress ( object sender, System.ComponentModel.ProgressChangedEventArgs e ) {
			this.mProgress.ProgressTo ( e.ProgressPercentage );
		}

		public void ProcessAction (StreamCatcher.Recorder.View.CaptureControlAction action ) {
			// Only SAVE is acted on; every other action is ignored.
			switch ( action ) {
				case StreamCatcher.Recorder.View.CaptureControlAction.SAVE:
					this.SaveSelected ( );
					break;
			}
		}

		/// <summary>
		/// The extra data is not used, so the call behaves like the one-argument overload.
		/// </summary>
		public void ProcessAction ( StreamCatcher.Recorder.View.CaptureControlAction action, object data ) {
			this.ProcessAction ( action );
		}

        public System.Windows.Forms.Control GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            // Maps the toolbar's settings slots to this mode's controls. Format settings get the
            // URL control, folder category gets the folder control, and any other type gets null.
            switch (pType)
            {
                case CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS:
                    return mUrlControl;
                case CapToolBarForm.CaptureSettingsType.FOLDER_CATEGORY:
                    return mFolderControl;
                default:
                    return null;
            }
        }

        public bool GetDefaultVisibilityForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            // Only the format-settings slot, which holds the URL control, is visible by default.
            switch (pType)
            {
                case CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS:
                    return true;
             }

            return false;
        }
     
        public ICaptureForm CaptureForm
		{
			get { return this.mExtractorForm; }
			set {  }
		}
     
        public void EarlyStartup()
        {
            // Init has to run before InitControl, since Init creates mFolderControl. Init is
            // guarded but the subscriptions below are not, so a second EarlyStartup call would
            // attach every handler again.
            Init();
            this.mFolderControl.InitControl(MediaTypeConst.Image, UserConfiguration.GetInstance().PictureConfiguration.DefaultWorkingPath);

            mUrlControl.SiteUriChanged += new SiteUriChangedDelegate(mUrlControl_SiteUriChanged);
		    // A URI chosen inside the thumbnail panel goes through the same handler as one entered
		    // in the URL control.
		    this.mExtractorForm.ThumbnailPanel.SiteUriChanged += new SiteUriChangedDelegate(mUrlControl_SiteUriChanged);
            this.mExtractorForm.ThumbnailPanel.SaveLinkImage += new ImageItemEventDelegate(ThumbnailPanel_SaveLinkImage);
            this.mExtractorForm.ThumbnailPanel.SaveSingularImage += new ImageItemEventDelegate ( ThumbnailPanel_SaveSingularImage);
            

            this.mImageExtractor.LoadingProgress += new System.ComponentModel.ProgressChangedEventHandler(this.mImageExtractor_LoadingProgress);
        	this.mImageExtractor.SavingProgress += new System.ComponentModel.ProgressChangedEventHandler(this.mImageExtractor_SavingProgress);

            mExtractorForm.Startup();
        }

        public void Shutdown()
        {
            // Hides and shuts down the form before cancelling any loading still running in the
            // extractor.
            this.mExtractorForm.Visible = false;
            this.mExtractorForm.Shutdown();

            this.mImageExtractor.CancelLoading();
        }
       
        public void Dispose()
        {
            // The null checks cover a controller disposed before EarlyStartup, when Init never
            // created the settings controls.
            if (this.mExtractorForm != null)
            {
                this.mExtractorForm.Dispose();
            }

            if (this.mFolderControl != null)
            {
                this.mFolderControl.Dispose();
            }

            if (this.mUrlControl != null)
            {
                this.mUrlControl.Dispose();
            }
        }

        public event MediaFileCreatedDelegate MediaFileCreated;

        public event LockChangeDelegate LockControl;

        public event LockChangeDelegate UnlockControl;

        public override string ToString()
        {
            return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bilderExtrahieren");
        }

        public Rectangle CaptureArea
        {
            // This mode captures no screen region, so it reports an empty rectangle.
            get { return Rectangle.Empty; }
        }

        public Image FormPicture
        {
            get
            {
                // The application-wide ChangeFormTitle flag picks between two versions of the form
                // picture.
                if (StreamCatcherApplication.ChangeFormTitle)
                {
                    return Properties.Resources.recorder_form_picture_imageextract_ot;
                }
                return Properties.Resources.recorder_form_picture_imageextract;
            }
        }

        public Image ToolbarPicture
        {
            get { return Properties.Resources.recorder_toolbar_picture_imageextract; }
        }

        public string CaptureFilePath
        {
            // The same folder that the save methods write to.
            get { return UserConfiguration.GetInstance().PictureConfiguration.DefaultWorkingPath; }
        }

		#endregion

		#region Save-Logic

		public void SaveSelected ( ) {
            List<ImageItem> items = this.mExtractorForm.ThumbnailPanel.GetCheckedImageGridItems ( );
            string dir = UserConfiguration.GetInstance().PictureConfiguration.DefaultWorkingPath;

            // With nothing checked, the method returns before creating the folder or showing any
            // worker form.
            if (items.Count < 1)
            {
                return;
            }

            // The folder is created on demand, including any missing parent folders.
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            // The item count goes to the worker form, and the work handler reports progress values
            // from 1 up to that count.
            BackgroundWorkerForm lWorker = new BackgroundWorkerForm(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bilderSpeichern"), "", items.Count, true);
			lWorker.DoWorkAsync += new UI.Progress.WorkingDelegate ( this.lWorker_DoWorkAsync );
			lWorker.Show ( );
			lWorker.Run ( new SaveImagesWorkerArgument ( dir, items ) );

		}

        /// <summary>
        /// Follows the same path as SaveSelected but with a one-item list and no empty check, so
        /// the file always gets number 1.
        /// </summary>
        public void SaveSingleImageItem ( ImageItem item ) {
	        List<ImageItem> items = new List<ImageItem> ( );
            items.Add ( item );
            string dir = UserConfiguration.GetInstance().PictureConfiguration.DefaultWorkingPath;

            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            BackgroundWorkerForm lWorker = new BackgroundWorkerForm(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bilderSpeichern"), "", items.Count, true);
			lWorker.DoWorkAsync += new UI.Progress.WorkingDelegate ( this.lWorker_DoWorkAsync );
			lWorker.Show ( );
			lWorker.Run ( new SaveImagesWorkerArgument ( dir, items ) );
		}
        

		/// <summary>
		/// Runs on the BackgroundWorker's thread. Progress for an item is reported before the
		/// cancellation check, and a save already under way is not interrupted. For three items the
		/// descriptions are formatted with (1, 3), (2, 3) and (3, 3), and the files get numbers 1,
		/// 2 and 3.
		/// </summary>
		private void lWorker_DoWorkAsync ( System.ComponentModel.BackgroundWorker backgroundWorker, System.ComponentModel.DoWorkEventArgs e ) {
			// The argument is the SaveImagesWorkerArgument that both save methods pass to Run.
			SaveImagesWorkerArgument args = e.Argument as SaveImagesWorkerArgument;
			string path = args.TargetPath;
			int count = 1;
			foreach ( ImageItem item in args.ImageItems ) {
                string locCode = "general.speichereBildVon";
                string description = StreamCatcherApplication.GetLocalizer().GetLocalizedString(locCode);
                description = string.Format(description, count, args.ImageItems.Count);
				backgroundWorker.ReportProgress ( count, description);

				if ( backgroundWorker.CancellationPending ) {
					return;
				}
				// Invoke blocks until the save on the extractor form's thread returns, so files
				// are written one at a time in list order.
				CaptureForm.AsForm.Invoke ( new SaveImageDelagate ( this.SaveImageItem ), item, path, count );
				count++;
			}
		}

		private delegate void SaveImageDelagate ( ImageItem imageItem, string path, int number );

        private void SaveImageItem ( ImageItem imageItem, string path, int number ) {
			SaveImage ( imageItem.Image, path, imageItem.Name, number );
		}

		/// <summary>
		/// Tries the extension of basename first; any exception while building the name or saving
		/// falls back to a JPEG at the configured quality. For number 2 and basename logo.png the
		/// file is CreateFilename(2) followed by .png. An exception from the JPEG fallback itself
		/// is not caught here.
		/// </summary>
		private void SaveImage ( Image img, string path, string basename, int number ) {
			string fileName;
			try {
                fileName = System.IO.Path.Combine(path, this.CreateFilename ( number ) + System.IO.Path.GetExtension(basename));
				img.Save ( fileName );
			} catch ( Exception exception ) {
				fileName = System.IO.Path.Combine(path, this.CreateFilename ( number ) + ".jpg");
				JpegImageSaveUtil.SaveJPGWithCompressionSetting ( img, fileName, UserConfiguration.GetInstance( ).PictureConfiguration.JpegQuality );	
			}
		}

		/// <summary>
		/// Joins the localized word, an underscore, the site host, the time-based name, an
		/// underscore and the number, with nothing between host and time part. For host example.com
		/// and number 3 the result is the word, then _example.com, the time part and _3. SiteURI
		/// must already be set.
		/// </summary>
		private string CreateFilename ( int number ) {
            StringBuilder buf = new System.Text.StringBuilder();
            buf.Append(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bild"));
            buf.Append('_');
            buf.Append(this.mExtractorForm.SiteURI.Host);
            buf.Append(MediaService.CreateTimeBasedFileName());
            buf.Append("_");
            buf.Append(number);

            return buf.ToString();
		}

        /// <summary>
        /// A single save from the thumbnail panel goes through the worker form just like a bulk
        /// save.
        /// </summary>
        private void ThumbnailPanel_SaveSingularImage(object sender, ImageItem item)
        {
            SaveSingleImageItem ( item );
        }

        /// <summary>
        /// Downloads the linked image synchronously on the calling thread and saves it with number
        /// 0. The folder is created first, as for the other saves. Web and decoding errors only go
        /// to the console.
        /// </summary>
        private void ThumbnailPanel_SaveLinkImage(object sender, ImageItem item)
        {


            string dir = UserConfiguration.GetInstance().PictureConfiguration.DefaultWorkingPath;
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
        	try {

        		HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create ( item.LinkUri );
        		HttpWebResponse response = (HttpWebResponse) request.GetResponse ( );
        		try {
        			Image img = System.Drawing.Image.FromStream( response.GetResponseStream());
                    // The Link_ prefix has no effect on the file name, because SaveImage uses
                    // basename only for its extension.
                    this.SaveImage(img, dir, "Link_" + item.Name, 0);            
        		} catch ( Exception exception ) {
        			Console.WriteLine ( "ThumbnailPanel_SaveLinkImage: " + exception.Message );
        		}
        		// Also reached after a decoding failure, since the inner catch does not rethrow; a
        		// WebException from GetResponse skips it.
        		response.Close ( );			

        	} catch ( WebException exception ) {
        		Console.WriteLine (  exception.ToString ( ) + ": " + item.LinkUri );
        	}
        }

		#endregion
	}


	/// <summary>
	/// Carries the target folder and the item list from the save methods into lWorker_DoWorkAsync
	/// as the BackgroundWorker argument.
	/// </summary>
	class SaveImagesWorkerArgument {
		
		#region fields----------------------------------------------

		private System.Collections.Generic.List<ImageItem>	mItems;
		private string									mTargetPath;

		#endregion
		#region functions-------------------------------------------

		public SaveImagesWorkerArgument ( string target, System.Collections.Generic.List<ImageItem> items  ) {
			this.TargetPath = target;
			this.ImageItems = items;
		}
		
		#endregion
		#region properties------------------------------------------

		public	System.Collections.Generic.List<ImageItem>		ImageItems	{
			get {
				return this.mItems;
			}

			set {
				this.mItems = value;
			}
		}

		public	string									TargetPath	{
			get {
				return this.mTargetPath;
			}

			set {
				this.mTargetPath = value;
			}
		}

		#endregion
	}
}
