using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using JalleTec.Media.Core.Capture;
using StreamCatcher.Config;
using StreamCatcher.Main;
using StreamCatcher.Recorder.View;
using StreamCatcher.Recorder.View.Settings;
using StreamCatcher.Services;

namespace StreamCatcher.Recorder.Controller
{
    /// <summary>
    /// Screenshot mode: the record button takes the capture area of the frame as an image file in
    /// the format and JPEG quality of the format panel, into the folder of the folder panel. While
    /// the mode is chosen, the hotkeys of the picture settings take the active dialog, the active
    /// window or the whole screen the same way, whichever program has the focus.
    /// </summary>
    public class ScreenshotModeController : ICaptureModeController, IDisposable, IMediaFileCreator
    {
        private readonly ICaptureForm mCaptureForm;
        private SettingsFolderControl mFolderControl;
        private FormatSettingsScreenshot mFormatSettings;
        private ScreenshotInfoControl mInfoControl;
        private bool mInitialized = false;
        private readonly HookManager mHookManager = new HookManager();

        public ScreenshotModeController(ICaptureForm captureForm)
        {
            mCaptureForm = captureForm;
        }

        public ControllerType ControllerType
        {
            get { return ControllerType.SCREENSHOT_RECORDER; }
        }

        /// <summary>Builds the settings panels once.</summary>
        private void Init()
        {
            if (!mInitialized)
            {
                mFolderControl = new SettingsFolderControl();
                mFolderControl.InitControl(MediaTypeConst.Image, UserConfiguration.GetInstance().PictureConfiguration.DefaultWorkingPath);
                mFolderControl.Visible = false;

                mFormatSettings = new FormatSettingsScreenshot();
                mFormatSettings.Visible = false;

                mInfoControl = new ScreenshotInfoControl();
                mInfoControl.Visible = false;

                mInitialized = true;
            }
        }

        /// <summary>Only SHOT is handled.</summary>
        public void ProcessAction(CaptureControlAction action)
        {
            if (action == CaptureControlAction.SHOT)
            {
                TakeScreenshot();
            }
        }

        public void ProcessAction(CaptureControlAction action, object data)
        {
            ProcessAction(action);
        }

        /// <summary>A hotkey is the two keys of its setting together, as the record key is.</summary>
        private void mHookManager_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            PictureConfiguration keys = UserConfiguration.GetInstance().PictureConfiguration;
            if (e.KeyData == (keys.DialogScreenshotFirstKey.Key | keys.DialogScreenshotSecondKey.Key))
            {
                TakeScreenshot(EScreenShotArea.DIALOG);
            }
            else if (e.KeyData == (keys.WindowScreenshotFirstKey.Key | keys.WindowScreenshotSecondKey.Key))
            {
                TakeScreenshot(EScreenShotArea.WINDOW);
            }
            else if (e.KeyData == (keys.ScreenScreenshotFirstKey.Key | keys.ScreenScreenshotSecondKey.Key))
            {
                TakeScreenshot(EScreenShotArea.FULLSCREEN);
            }
        }

        /// <summary>
        /// Saves the capture area; a second shot gets a new number instead of overwriting the
        /// first. Returns the file written.
        /// </summary>
        public string TakeScreenshot()
        {
            return TakeScreenshot(null);
        }

        /// <summary>Saves the area, or without one the capture area of the frame.</summary>
        private string TakeScreenshot(EScreenShotArea? area)
        {
            Init();
            string folder = mFolderControl.Path;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            StringBuilder name = new StringBuilder();
            if (mFolderControl.MediaName != null && mFolderControl.MediaName.Length > 0)
            {
                name.Append(mFolderControl.MediaName);
            }
            else
            {
                name.Append(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.screenshot"));
                name.Append('_');
                name.Append(MediaService.CreateTimeBasedFileName());
            }

            ScreenShotCapturer capturer = new ScreenShotCapturer();
            capturer.CaptureFormat = mFormatSettings.ImageFormat ?? UserConfiguration.GetInstance().PictureConfiguration.DefaultImageFormat;
            capturer.JpegCompression = mFormatSettings.JpegCompression;
            capturer.Path = Path.Combine(folder, name.ToString());
            string savedFile = null;
            capturer.ScreenShotCompleted += delegate(object sender, ScreenShotCompletedEventArgs e) { savedFile = e.Path; };
            if (area.HasValue)
            {
                capturer.Capture(area.Value);
                return savedFile;
            }
            // The capture frame is taken out of the way while the screen is grabbed, as the
            // toolbar's edge detection does; the windows under it, this program's own too, get
            // 300 ms to paint the area again.
            mCaptureForm.Shutdown();
            Application.DoEvents();
            System.Threading.Thread.Sleep(300);
            Application.DoEvents();
            try
            {
                capturer.Capture(CaptureArea);
            }
            finally
            {
                mCaptureForm.Startup();
            }
            return savedFile;
        }

        public Control GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            switch (pType)
            {
                case CapToolBarForm.CaptureSettingsType.APPLICATION_SPECIFIC_CONTROL: return mInfoControl;
                case CapToolBarForm.CaptureSettingsType.FOLDER_CATEGORY: return mFolderControl;
                case CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS: return mFormatSettings;
                default: return null;
            }
        }

        /// <summary>The screenshot hotkeys are shown from the start.</summary>
        public bool GetDefaultVisibilityForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            return pType == CapToolBarForm.CaptureSettingsType.APPLICATION_SPECIFIC_CONTROL;
        }

        public ICaptureForm CaptureForm
        {
            get { return mCaptureForm; }
            // The value is ignored; the form is fixed at construction.
            set { }
        }

        public Rectangle CaptureArea
        {
            get { return mCaptureForm.CaptureArea; }
        }

        public void EarlyStartup()
        {
            Init();
            mCaptureForm.Startup();
            mHookManager.GlobalKeyDown += mHookManager_GlobalKeyDown;
        }

        public void Shutdown()
        {
            mHookManager.GlobalKeyDown -= mHookManager_GlobalKeyDown;
            mCaptureForm.AsForm.Visible = false;
            mCaptureForm.Shutdown();
        }

        public string CaptureFilePath
        {
            get { return mFolderControl != null ? mFolderControl.Path : UserConfiguration.GetInstance().PictureConfiguration.DefaultWorkingPath; }
        }

        public Image FormPicture
        {
            get
            {
                if (StreamCatcherApplication.ChangeFormTitle)
                {
                    return Properties.Resources.recorder_form_picture_screenshot_ot;
                }
                return Properties.Resources.recorder_form_picture_screenshot;
            }
        }

        public Image ToolbarPicture
        {
            get { return Properties.Resources.recorder_toolbar_picture_screenshot; }
        }

        public override string ToString()
        {
            return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.screenshot");
        }

        public void Dispose()
        {
            if (mFolderControl != null) mFolderControl.Dispose();
            if (mFormatSettings != null) mFormatSettings.Dispose();
            if (mInfoControl != null) mInfoControl.Dispose();
            mCaptureForm.AsForm.Dispose();
        }

        public event MediaFileCreatedDelegate MediaFileCreated;

        public event LockChangeDelegate LockControl;

        public event LockChangeDelegate UnlockControl;
    }
}
