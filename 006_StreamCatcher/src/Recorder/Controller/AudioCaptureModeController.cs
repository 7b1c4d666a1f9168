/*
 * Runs the audio recording mode. Each recording builds a new DSConverterGraph from XML input and
 * output profiles, writes to an MP3 or WAV file in the chosen folder, and runs under a timer that
 * calls Stop when the maximum recording time expires. The folder and format controls exist only
 * after EarlyStartup has called Init, so Start, CreateFileName and CaptureFilePath depend on that
 * call. While a recording runs, the audio settings are disabled and LockControl is raised. Stop
 * reverses this, raises UnlockControl and then announces the new file through MediaFileCreated.
 */
using System;
using System.IO;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Converter;
using StreamCatcher.Main;
using System.Windows.Forms;
using StreamCatcher.Services;
using StreamCatcher.Recorder.View;
using StreamCatcher.Recorder.View.Settings;
using StreamCatcher.Recorder.Controller;
using System.Drawing;

namespace StreamCatcher.Recorder.Controller
{
    public class AudioCaptureModeController : ICaptureModeController, IDisposable, IMediaFileCreator
    {
        private RecordTimeControler _recordTimeViewer = new RecordTimeControler();
        /// <summary>
        /// The settings panel and capture form are created here, while the folder and format
        /// controls wait for Init. When the timer expires it routes to Stop, so a recording ends by
        /// hand or at the time limit through the same path.
        /// </summary>
        public AudioCaptureModeController()
        {
            mAudioSettings = new AudioSettings();
            mAudioSettings.Visible = false;
            mAudioCaptureForm = new AudioCaptureForm();
            _recordTimeViewer.RecordTimeExpired += new RecordTimeControler.RecordTimeExpiredEventHandler(_recordTimeViewer_RecordTimeExpired);
        }

        private void _recordTimeViewer_RecordTimeExpired(object sender)
        {
            Stop();
        }
        
        #region ICaptureModeController Members

        public ControllerType ControllerType
        {
            get { return ControllerType.AUDIO; }
        }

        #region Private Variables
        private DSConverterGraph mAudioCapturer;
        private string mXMLAudioCapInputProfile;
        private string mXMLOutProfileWAV;
        private string mXMLOutProfileMP3;
        private string mCurrentOutputFile;

        private SettingsFolderControl mFolderControl;
        private FormatSettingsAudioCapture mFormatSettings;
        private AudioSettings mAudioSettings;

        private bool mInitialized = false;
        #endregion

        #region Init

        /// <summary>
        /// Creates the profile paths and the folder and format controls once. The peak-level flag
        /// is reset on every call because Shutdown sets it back to true.
        /// </summary>
        private void Init()
        {
            if (!mInitialized)
            {
                mXMLAudioCapInputProfile = Application.StartupPath + "\\Resources\\Profiles\\Input\\AudioCap.xml";
                mXMLOutProfileMP3 = Application.StartupPath + "\\Resources\\Profiles\\Output\\Mp3Enc.xml";
                mXMLOutProfileWAV = Application.StartupPath + "\\Resources\\Profiles\\Output\\WavEnc.xml";

                mFolderControl = new SettingsFolderControl();
                // The folder control starts at the default working path configured for audio.
                mFolderControl.InitControl(MediaTypeConst.Audio, StreamCatcher.Config.UserConfiguration.GetInstance().AudioConfiguration.DefaultWorkingPath);
                mFolderControl.Visible = false;

                mFormatSettings = new StreamCatcher.Recorder.View.Settings.FormatSettingsAudioCapture();
                mFormatSettings.Visible = false;


                mInitialized = true;
            }
            mAudioSettings.StopPeaklevelProviderOnInvisibility = false;
        }
        #endregion

        #region ProcessAction

        /// <summary>
        /// Only START and STOP change state; CHANGE_SETTINGS and any other action do nothing.
        /// </summary>
        public void ProcessAction(CaptureControlAction action)
        {

            switch (action)
            {
                case CaptureControlAction.START:
                    Start();
                    break;
                case CaptureControlAction.STOP:
                    Stop();
                    break;
                case CaptureControlAction.CHANGE_SETTINGS:
                    break;
            }

        }
        #endregion

        #region Stop
        /// <summary>
        /// Does nothing unless a graph exists, so a second call after a manual stop or a timer
        /// expiry has no effect. The graph is stopped before it is disposed, and it is set to null
        /// so that Start can create a new one.
        /// </summary>
        private void Stop()
        {
            if (mAudioCapturer != null)
            {
                mAudioCapturer.Stop();
                _recordTimeViewer.Stop();

                if (mAudioCaptureForm != null)
                {
                    mAudioCaptureForm.StopRecording();
                }
                mAudioCapturer.Dispose();
                mAudioCapturer = null;
                if (mAudioSettings != null)
                {
                    mAudioSettings.AutoRegulation = true;
                    mAudioSettings.Enabled = true;
                }

                if (UnlockControl != null)
                {
                    UnlockControl();
                }

                // The recording is finished, by hand or by the time limit, and its file written.
                if (MediaFileCreated != null)
                {
                    MediaFileInfo info = new MediaFileInfo();
                    info.Filename = mCurrentOutputFile;
                    info.MediaType = MediaTypeConst.Audio;
                    MediaFileCreated(this, new MediaFileCreatedEventArgs(info));
                }
            }

        }
        #endregion

        #region Start
        /// <summary>
        /// Ignored while a graph already exists, which prevents two recordings at once. The output
        /// profile and the file extension both follow the same format choice.
        /// </summary>
        private void Start()
        {
            if (mAudioCapturer == null)
            {
                string xmlOutProfile = (mFormatSettings.AudioCaptureFormat== AudioFormat.MP3) ? mXMLOutProfileMP3 : mXMLOutProfileWAV;


                mCurrentOutputFile = Path.Combine(mFolderControl.Path, CreateFileName());

                mAudioCapturer = new DSConverterGraph(
                                        StreamCatcherApplication.MainController.MainProgramForm,
                                        null,
                                        mCurrentOutputFile);

                mAudioCapturer.InputProfile = mXMLAudioCapInputProfile;
                mAudioCapturer.OutputProfile = xmlOutProfile;

                mAudioCapturer.UseSampleGrabber = false;
                mAudioCapturer.UseClock = true;

                // Bitrate and channels are taken from the format settings only for MP3.
                if (mFormatSettings.AudioCaptureFormat == AudioFormat.MP3)
                {
                    mAudioCapturer.AudioBitRate = mFormatSettings.MP3Quality.BitRate;
                    mAudioCapturer.AudioChannels = mFormatSettings.MP3Quality.Channels;
                }

                // The timer is placed above the capture form and limited to MaxRecordingTime
                // minutes. DoEvents lets pending UI messages be processed before the graph starts
                // running.
                _recordTimeViewer.Start(CalculateRecordTimerPosition(), TimeSpan.FromMinutes(StreamCatcher.Config.UserConfiguration.MaxRecordingTime));
                Application.DoEvents();
                mAudioCapturer.Completed += new DSCompletedDelegate(mAudioCapturer_Completed);
                mAudioCapturer.Run();

                if (mAudioSettings != null)
                {
                    mAudioSettings.AutoRegulation = false;
                    mAudioSettings.Enabled = false;
                }

                if (mAudioCaptureForm != null)
                {
                    mAudioCaptureForm.StartRecording();
                }

                if (LockControl != null)
                {
                    LockControl();
                }
            }
        }

        /// <summary>
        /// Releases the graph when it reports completion.
        /// </summary>
        void mAudioCapturer_Completed(object sender)
        {
            mAudioCapturer.Dispose();
        }

        /// <summary>
        /// Uses the user's media name when one is given. Otherwise it uses the localized "audio"
        /// word, an underscore and a time-based name. For example, the name "Interview" with MP3
        /// gives "Interview.mp3", which MediaService.CreateUniqueFileName then turns into the final
        /// name.
        /// </summary>
        private string CreateFileName()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (mFolderControl.MediaName != null && mFolderControl.MediaName.Length > 0)
            {
                sb.Append(mFolderControl.MediaName);
            }
            else
            {
                sb.Append(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.audio"));
                sb.Append('_');
                sb.Append(MediaService.CreateTimeBasedFileName());
            }

            sb.Append((mFormatSettings.AudioCaptureFormat == AudioFormat.MP3) ? ".mp3" : ".wav");

            return MediaService.CreateUniqueFileName(sb.ToString());
        }

        #endregion

        #endregion

        #region ProcessActionWithDataObject
        /// <summary>
        /// Audio mode takes no actions that carry data, so this overload has no effect.
        /// </summary>
        public void ProcessAction(CaptureControlAction action, object data)
        {
        }
        #endregion

        #region GetDefaultVisibilityForCaptureSettingsType
        /// <summary>
        /// Only the audio settings panel is shown by default.
        /// </summary>
        public bool GetDefaultVisibilityForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            //Wir zeigen die ToolBox Standardmig an
            return (pType == CapToolBarForm.CaptureSettingsType.AUDIO);
        }
        #endregion

        #region GetControlForCaptureSettingsType
        /// <summary>
        /// Returns the folder and format controls as null until Init has run.
        /// </summary>
        public System.Windows.Forms.Control GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            switch (pType)
            {
                case CapToolBarForm.CaptureSettingsType.AUDIO: return mAudioSettings;
                case CapToolBarForm.CaptureSettingsType.FOLDER_CATEGORY: return mFolderControl;
                case CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS: return mFormatSettings;
                default: return null;

            }
        }
        #endregion

        #region CaptureForm

        /// <summary>
        /// Return current CaptureForm
        /// </summary>
        private AudioCaptureForm mAudioCaptureForm;
        /// <summary>
        /// The setter discards its value, so this property always returns the form created in the
        /// constructor.
        /// </summary>
        public ICaptureForm CaptureForm
        {
            get { return mAudioCaptureForm; }
            set { }
        }
        #endregion

        #region EarlyStartup - late Shutdown
        /// <summary>
        /// Init must run first, because it prepares the controls and peak-level setting that the
        /// form startup relies on.
        /// </summary>
        public void EarlyStartup()
        {
            this.Init();
            mAudioSettings.RefreshControls();
            mAudioCaptureForm.Startup();
        }

        /// <summary>
        /// Setting the flag to true lets the settings panel stop its peak-level provider when it is
        /// hidden.
        /// </summary>
        public void Shutdown()
        {
            if (mAudioCaptureForm != null)
            {
                mAudioCaptureForm.Visible = false;
                mAudioCaptureForm.Shutdown();
            }
            mAudioSettings.StopPeaklevelProviderOnInvisibility = true;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (mAudioCapturer != null)
            {
                mAudioCapturer.Dispose();
            }
            if (mAudioSettings != null)
            {
                mAudioSettings.Dispose();
            }
            if (mAudioCaptureForm != null)
            {
                mAudioCaptureForm.Dispose();
            }
        }

        #endregion

        #region Events

        public event MediaFileCreatedDelegate MediaFileCreated;

        #endregion

        #region GUI

        public override string ToString()
        {
            return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.audioaufnahme");
        }

        public event LockChangeDelegate LockControl;

        public event LockChangeDelegate UnlockControl;

        /// <summary>
        /// Audio capture has no screen region, so the area is empty.
        /// </summary>
        public System.Drawing.Rectangle CaptureArea
        {
            get { return Rectangle.Empty; }
        }

        /// <summary>
        /// Chooses between two picture resources depending on
        /// StreamCatcherApplication.ChangeFormTitle.
        /// </summary>
        public System.Drawing.Image FormPicture
        {
            get
            {
                if (StreamCatcherApplication.ChangeFormTitle)
                    return Properties.Resources.recorder_form_picture_audiocapture_ot;
                else
                    return Properties.Resources.recorder_form_picture_audiocapture;
            }
        }

        public System.Drawing.Image ToolbarPicture
        {
            get { return Properties.Resources.recorder_toolbar_picture_audiocapture; }
        }
        #endregion

        /// <summary>
        /// Reads the folder control, so it requires Init to have run.
        /// </summary>
        public string CaptureFilePath
        {
            get { return mFolderControl.Path; }
        }
        
        #region RecordJobTime

        #region Calculate Record Time Position 
        /// <summary>
        /// Places a 70×40 box centered horizontally on the capture form and directly above its top
        /// edge. For a form at X=100 with Width=300 and Top=200, xCenter is 250 and the box is
        /// (215, 160, 70, 40).
        /// </summary>
        private Rectangle CalculateRecordTimerPosition()
        {
            int width = 70;
            int height = 40;
            int xCenter = mAudioCaptureForm.Location.X + ((mAudioCaptureForm.Width) / 2);

            Rectangle r = new Rectangle(xCenter - (width / 2),
                                            mAudioCaptureForm.Top - height,
                                            width,
                                            height);
            return r;
        }
        #endregion
        #endregion
    }
}
