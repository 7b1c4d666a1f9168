/*
 * Records the screen into a video file. Output path and converter settings come from the folder
 * and format settings controls, and a countdown runs before a converter starts capturing either
 * the capture form's area or the whole primary screen. ProcessAction is the entry point: START
 * calls Start and, if that fails, cancels the form's recording and runs Stop. STOP and the record
 * timer's expiry both go through StopAction, which stops and disposes the converter, asks whether
 * to keep the file and raises MediaFileCreated. A non-null mConverter marks a recording in
 * progress, and EarlyStartup must run before Start because Start uses the AudioSettings control
 * that Init creates.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;

using DevExpress.XtraEditors;

using JalleTec.Media.Core.Converter;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Base.Exceptions;

using JalleTec.Media.Core.Base.Utils.MediaAnalyzer;

using StreamCatcher.Main;
using StreamCatcher.Export.Model;
using StreamCatcher.Export.Controller;
using StreamCatcher.Recorder.View;
using StreamCatcher.Services;
using StreamCatcher.Services.UI;
using StreamCatcher.Recorder.View.Settings;
using StreamCatcher.UI.Progress;



namespace StreamCatcher.Recorder.Controller
{
    using StreamCatcher.Config;
    using StreamCatcher.Properties;
    using System.Runtime.CompilerServices;

    internal class VideoCaptureModeController : ICaptureModeController, IDisposable, IMediaFileCreator
    {
        private ICaptureForm mCaptureForm;
        private AudioSettings mAudioSettings;
        private SettingsFolderControl mFolderControl;
        private FormatSettingsVideoCapture mFormatSettings;
        /// <summary>
        /// Non-null only from a Start that created it until the next Stop. Start builds a converter
        /// only while this is null.
        /// </summary>
        private DSConverterGraph mConverter;
        private string mInputProfile;
        private bool mCapMouse;
        /// <summary>
        /// Full path chosen by UpdateSettings. StopAction may switch it to a split-part name before
        /// offering the file.
        /// </summary>
        private string mCurrentOutputFile;
        private bool mInitialized;
        /// <summary>
        /// Rebuilt on every UpdateSettings call. convForm_ConversionDone deletes the file named by
        /// its OutputFileName.
        /// </summary>
        private ConverterConfiguration mConfig;
        private RecordTimeControler _recordTimeViewer = new RecordTimeControler();
        /// <summary>
        /// True while the countdown loop runs, so Stop knows to raise mCountdownStopped instead of
        /// leaving the loop going.
        /// </summary>
        private bool mCountdownStarted;
        /// <summary>
        /// Set by Stop during a countdown. The loop then ends early, and StopAction skips the
        /// keep-file dialog and the MediaFileCreated event.
        /// </summary>
        private bool mCountdownStopped;

        public event MediaFileCreatedDelegate MediaFileCreated;

        public VideoCaptureModeController(ICaptureForm captureForm)
        {
            this.mCaptureForm = captureForm;
            // Looked up once here and assigned to every converter that Start creates.
            this.mInputProfile = ProfileConfiguration.GetInstance().Advisor.GetProfileFromMediaDescriptorGuid(ProfileType.Input, MediaDescriptorIDs.Capture);
            this.mCapMouse = false;
            this.mFolderControl = new SettingsFolderControl();
            this.mFolderControl.Visible = false;
            this.mFolderControl.InitControl(MediaTypeConst.Video, UserConfiguration.GetInstance().VideoConfiguration.DefaultWorkingPath);
            this.mFormatSettings = new FormatSettingsVideoCapture();
            this.mFormatSettings.SplitSizeChanged += new EventHandler<BSEventArgs<int>>(this.mFormatSettings_SplitSizeChanged);
            this.mFormatSettings.Visible = false;
            // When the recording duration runs out, the timer stops through StopAction(true),
            // which also shows the time-expired dialog.
            this._recordTimeViewer.RecordTimeExpired += new RecordTimeControler.RecordTimeExpiredEventHandler(this._recordTimeViewer_RecordTimeExpired);
        }

        private void _recordTimeViewer_RecordTimeExpired(object sender)
        {
            this.StopAction(true);
        }

        private void mFormatSettings_SplitSizeChanged(object sender, BSEventArgs<int> e)
        {
            if (e.Data > 4000)
            {
                DriveInfo info = null;
                string driveFormat = null;
                try
                {
                    // The drive of the folder the recording goes to.
                    info = new DriveInfo(Path.GetPathRoot(this.mFolderControl.Path));
                    driveFormat = info.DriveFormat;
                }
                catch
                {
                    // An invalid, unreadable or not ready drive skips the check silently instead of
                    // raising an error.
                    return;
                }
                // Only split sizes above 4000 reach this check. For example, 4001 on a drive whose
                // format name contains "fat" in any case, such as FAT32, shows an error, and the
                // chosen value itself is left unchanged.
                if ((info != null) && (driveFormat.ToLower().IndexOf("fat") >= 0))
                {
                    ErrorHandling.ShowErrorMessage(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.dieDateigroesseAufEinerFAT32PartitionDarf4000MByteNichtUeberschreiten"));
                }
            }
        }

        private void Init()
        {
            // Guarded so that repeated EarlyStartup calls keep the same AudioSettings instance.
            if (!this.mInitialized)
            {
                this.mAudioSettings = new AudioSettings();
                this.mAudioSettings.Visible = false;
                this.mInitialized = true;
            }
        }

        public ControllerType ControllerType
        {
            get
            {
                return Controller.ControllerType.VIDEO_RECORDER;
            }
        }

        private string CreateFileName(string ext)
        {
            StringBuilder result = new StringBuilder();
            // A user-given media name is used as is. Otherwise the name is a localized prefix, an
            // underscore and a time-based stamp, followed by "." and the extension.
            if ((this.mFolderControl.MediaName != null) && (this.mFolderControl.MediaName.Length > 0))
            {
                result.Append(this.mFolderControl.MediaName);
            }
            else
            {
                result.Append(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.video"));
                result.Append('_');
                result.Append(MediaService.CreateTimeBasedFileName());
            }
            result.Append(".");
            result.Append(ext);
            // Only the bare file name is passed for uniqueness, without the folder.
            return MediaService.CreateUniqueFileName(result.ToString());
        }

        private void UpdateSettings()
        {
            // Reads the controls' current values on every call, so settings changed between
            // recordings apply to the next Start.
            this.mConfig = this.mFormatSettings.CreateConverterConfiguration();
            this.mConfig.OutputDirectory = this.mFolderControl.Path;
            if (!string.IsNullOrEmpty(this.mFolderControl.MediaName))
            {
                this.mConfig.MediaName = this.mFolderControl.MediaName;
            }
            // The output path is the folder control's path joined with the generated name, using
            // the extension from the configuration just built.
            this.mCurrentOutputFile = Path.Combine(this.mFolderControl.Path, this.CreateFileName(this.mConfig.FileExtension));
            this.mCapMouse = this.mFormatSettings.CaptureMouse;
        }

        public bool Start()
        {
            bool success = false;
            try
            {
                this.UpdateSettings();
                // Recording runs only from the primary screen, and full-screen mode captures only
                // the primary screen's bounds. This is checked before an existing file is deleted.
                if ((Screen.AllScreens.Length > 1) && !Screen.FromControl((Control) this.mCaptureForm.AsForm).Primary)
                {
                    ErrorHandling.ShowWarningMessage(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.dieAufnahmeIstLeiderNurVomPrimaerenBildschirmAusMoeglich"), StreamCatcherApplication.ApplicationTitle);
                    return false;
                }
                // If the file already exists, only Yes deletes it and continues. No or Cancel
                // makes Start return false, and ProcessAction then cancels the recording and runs
                // Stop.
                if (File.Exists(this.mCurrentOutputFile))
                {
                    string msg = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.dieDateiExistiertBereitsSollSieUeberschriebenWerdenMsg");
                    if (XtraMessageBox.Show(string.Format(msg, this.mCurrentOutputFile), StreamCatcherApplication.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        File.Delete(this.mCurrentOutputFile);
                    }
                    else
                    {
                        return success;
                    }
                }
                this.mConfig.OutputFileName = this.mCurrentOutputFile;
                // When a converter already exists, none of the setup runs and Start returns false.
                if (this.mConverter == null)
                {
                    if (this.mFormatSettings.FullScreenMode)
                    {
                        // Full-screen mode minimizes the capture form before the area is taken.
                        // The catch block restores it to Normal if setup throws.
                        this.mCaptureForm.AsForm.WindowState = FormWindowState.Minimized;
                    }
                    Rectangle captureArea = this.mFormatSettings.FullScreenMode ? Screen.PrimaryScreen.Bounds : this.mCaptureForm.CaptureArea;
                    ScreenCaptureConfig screenCaptureConfig = new ScreenCaptureConfig {
                        Left = captureArea.Left,
                        Top = captureArea.Top,
                        Width = captureArea.Width,
                        Height = captureArea.Height,
                        FPS = this.mConfig.VideoSettings.FrameRate,
                        ShowMouse = this.mCapMouse
                    };
                    // The converter gets the output configuration, the capture rectangle and the
                    // frame rate. Init runs here, but Run waits until the countdown has finished.
                    this.mConverter = ExportUtils.GetConverter(this.mConfig, screenCaptureConfig);
                    this.mConverter.UseClock = true;
                    this.mConverter.UseSampleGrabber = false;
                    this.mConverter.InputProfile = this.mInputProfile;
                    this.mConverter.Init();
                    this.mCaptureForm.StartRecording();
                    if (this.LockControl != null)
                    {
                        this.LockControl();
                    }
                    // If the countdown is aborted, the converter is initialized but never run, and
                    // Start still reports success.
                    if (this.CountdownBeforeRecording())
                    {
                        this._recordTimeViewer.Start(this.CalculateRecordTimerPosition(), this.mFormatSettings.GetRecordingDurationMinutes());
                        // Pending window messages, such as painting the timer window, are
                        // processed and a 100 ms pause passes before the converter starts.
                        Application.DoEvents();
                        Thread.Sleep(100);
                        this.mConverter.Run();
                        // Audio auto-regulation and its controls stay off while recording. Stop
                        // turns both back on.
                        this.mAudioSettings.AutoRegulation = false;
                        this.mAudioSettings.Enabled = false;
                    }
                    success = true;
                }
            }
            catch (Exception exc)
            {
                // Any failure during setup restores the capture form's window state and shows the
                // exception, and Start returns false.
                this.mCaptureForm.AsForm.WindowState = FormWindowState.Normal;
                ErrorHandling.ShowException(exc);
            }
            return success;
        }

        private Rectangle CalculateRecordTimerPosition()
        {
            // A 70 by 40 box centered horizontally on the capture form, just above its top edge.
            // For example, a form at X=100 with width 600 and Top=200 gives (365, 160, 70, 40).
            int timerWidth = 70;
            int timerHeight = 40;
            int formCenter = this.mCaptureForm.AsForm.Location.X + (this.mCaptureForm.AsForm.Width / 2);
            return new Rectangle(formCenter - (timerWidth / 2), this.mCaptureForm.AsForm.Top - timerHeight, timerWidth, timerHeight);
        }

        private bool CountdownBeforeRecording()
        {
            CountdownForm form = new CountdownForm();
            // The countdown overlay covers exactly the capture area.
            form.Bounds = this.mCaptureForm.CaptureArea;
            form.Show();
            bool success = true;
            this.mCountdownStopped = false;
            try
            {
                int maxCounter = this.mFormatSettings.CoutdownTimer;
                // Each step lasts about one second, as two 500 ms sleeps with message pumping
                // between them, so a STOP click or closing the capture form ends the loop at the
                // end of that step. A counter of 3 shows 3, 2, 1 and then 0, and a counter of 0 or
                // less goes straight to 0.
                for (int i = 0; (i < maxCounter) && (success != false); i++)
                {
                    this.mCountdownStarted = true;
                    form.ShowCountdown(maxCounter - i);
                    Thread.Sleep(500);
                    Application.DoEvents();
                    Thread.Sleep(500);
                    Application.DoEvents();
                    if (this.mCountdownStopped || this.mCaptureForm.AsForm.IsDisposed)
                    {
                        success = false;
                    }
                }
                form.ShowCountdown(0);
            }
            finally
            {
                // Reset and the overlay closed even if the loop throws, so a later Stop does not
                // flag a countdown that is no longer running.
                this.mCountdownStarted = false;
                form.Close();
            }
            return success;
        }

        private void AddaptResolution(ConverterConfiguration mConfig, ScreenCaptureConfig screenCaptureConfig)
        {
            // Only the listed formats change the capture size; any other format leaves the
            // configuration as it was.
            switch (mConfig.VideoSettings.VideoFormat)
            {
                case VideoFormat.VIDEO_SVCD_NTSC_FILM:
                case VideoFormat.VIDEO_SVCD_NTSC_VIDEO:
                case VideoFormat.VIDEO_SVCD_PAL_FILM:
                case VideoFormat.VIDEO_SVCD_PAL_VIDEO:
                case VideoFormat.VIDEO_VCD_NTSC:
                case VideoFormat.VIDEO_VCD_PAL:
                case VideoFormat.VIDEO_DVD_NTSC:
                case VideoFormat.VIDEO_DVD_PAL:
                case VideoFormat.VIDEO_DVD_9:
                case VideoFormat.VIDEO_BLUERAY_1080p:
                case VideoFormat.VIDEO_BLUERAY_1080i:
                case VideoFormat.VIDEO_BLUERAY_720p:
                case VideoFormat.VIDEO_720x480:
                case VideoFormat.VIDEO_640x352:
                {
                    int roundingFactor = 8;
                    // Rounds each side to the nearest multiple of 8, with halves rounded to even
                    // by Math.Round's default. A width of 1366 becomes 1368, and 1364 becomes
                    // 1360.
                    int multiple = Convert.ToInt32(Math.Round(Convert.ToDouble(screenCaptureConfig.Width) / Convert.ToDouble(roundingFactor)));
                    screenCaptureConfig.Width = multiple * roundingFactor;
                    multiple = Convert.ToInt32(Math.Round(Convert.ToDouble(screenCaptureConfig.Height) / Convert.ToDouble(roundingFactor)));
                    screenCaptureConfig.Height = multiple * roundingFactor;
                    return;
                }
            }
        }

        private void Stop()
        {
            // Shared by failed starts, STOP and timer expiry, so each step tolerates a missing
            // converter or AudioSettings control.
            StreamCatcherApplication.MainController.MainProgramForm.CaptureToolBarForm.SetRecordButtonActive(false);
            if (this.mCountdownStarted)
            {
                // Raises the abort flag only while a countdown runs. CountdownBeforeRecording sees
                // it at its next check.
                this.mCountdownStopped = true;
            }
            this._recordTimeViewer.Stop();
            if (this.mConverter != null)
            {
                // Stopped, disposed and set to null in that order, so the next Start builds a
                // fresh converter.
                this.mConverter.Stop();
                this.mConverter.Dispose();
                this.mConverter = null;
            }
            this.mCaptureForm.AsForm.WindowState = FormWindowState.Normal;
            this.mCaptureForm.StopRecording();
            if (this.mAudioSettings != null)
            {
                this.mAudioSettings.AutoRegulation = true;
                this.mAudioSettings.Enabled = true;
            }
            if (this.UnlockControl != null)
            {
                this.UnlockControl();
            }
        }

        private void convForm_ConversionCancelled()
        {
            this.convForm_ConversionDone();
        }

        private void convForm_ConversionDone()
        {
            // Acts only on the capture form's UI thread. From any other thread it just logs a
            // message.
            if (this.mCaptureForm.AsForm.InvokeRequired)
            {
                Console.WriteLine("ERROR: Invoke Requiered");
            }
            else
            {
                this.mCaptureForm.AsForm.TopMost = true;
                if (StreamCatcherApplication.MainController.MainProgramForm.CaptureToolBarForm != null)
                {
                    StreamCatcherApplication.MainController.MainProgramForm.CaptureToolBarForm.TopMost = true;
                }
                try
                {
                    if (this.UnlockControl != null)
                    {
                        this.UnlockControl();
                    }
                    int count = 0;
                    // Tries at most three times to delete the configured output file, pausing
                    // between attempts while the file still exists. An exception from one attempt
                    // is logged and the next attempt follows.
                    while (File.Exists(this.mConfig.OutputFileName) && (count < 3))
                    {
                        try
                        {
                            File.Delete(this.mConfig.OutputFileName);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Exception: " + ex.Message);
                        }
                        count++;
                        if (File.Exists(this.mConfig.OutputFileName))
                        {
                            Thread.Sleep(0x3e8);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: " + ex.Message);
                }
            }
        }

        public void ProcessAction(CaptureControlAction action)
        {
            CaptureControlAction action1 = action;
            switch (action1)
            {
                case CaptureControlAction.START:
                    // Start returns false after a declined overwrite, a non-primary screen, an
                    // existing converter or an exception. Each of these cancels the form's
                    // recording state and runs Stop.
                    if (!this.Start())
                    {
                        this.mCaptureForm.CancelRecording();
                        this.Stop();
                    }
                    return;

                case CaptureControlAction.STOP:
                    this.StopAction(false);
                    return;
            }
        }

        private void StopAction(bool showExpiredForm)
        {
            StreamCatcher.UI.Progress.PleaseWaitForm pF = null;
            // Remembers the capture form's TopMost value so the finally block can restore it on
            // both the capture form and the toolbar after the dialogs below have cleared it.
            bool isTopMost = CaptureForm.AsForm.TopMost;
            try
            {
                this.Stop();
                // A countdown aborted by this stop produced no recording, so no dialog and no
                // event follow.
                if (!this.mCountdownStopped)
                {
                    CaptureForm.AsForm.TopMost = false;
                    StreamCatcherApplication.MainController.MainProgramForm.CaptureToolBarForm.TopMost = false;
                    if (showExpiredForm)
                    {
                        TimeExpiredForm expiredForm = new TimeExpiredForm();
                        expiredForm.ShowDialog();
                    }

                    // If the expected file is missing but a split part with "0000" before ".mpg"
                    // exists, that first part is offered instead. For example, rec.mpg becomes
                    // rec0000.mpg.
                    if (!File.Exists(this.mCurrentOutputFile) &&
                        File.Exists(this.mCurrentOutputFile.Replace(".mpg", "0000.mpg")))
                    {
                        this.mCurrentOutputFile =
                            this.mCurrentOutputFile.Replace(".mpg", "0000.mpg");
                    }

                    KeepRecordingForm keepRecordingForm =
                        new KeepRecordingForm(this.mFolderControl,
                                              Path.GetFileName(this.mCurrentOutputFile));

                    // When the ask-after-recording setting is off, the file is kept as if Yes had
                    // been chosen.
                    DialogResult result = DialogResult.Yes;
                    if (UserConfiguration.GetInstance().AskAfterRecordingWhetherToSave)
                    {
                        result = keepRecordingForm.ShowDialog();
                    }

                    // Only No deletes the file. Any other result keeps it and, if there are
                    // subscribers, raises MediaFileCreated with the name read from the keep
                    // dialog.
                    if (result == DialogResult.No)
                    {
                        File.Delete(this.mCurrentOutputFile);
                    }
                    else if (MediaFileCreated != null)
                    {
                        MediaFileCreated(this, new MediaFileCreatedEventArgs(MediaFileInfoFromSettings(keepRecordingForm)));
                    }
                }
            }
            finally
            {
                if (pF != null)
                {
                    pF.Close();
                    pF = null;
                }

                CaptureForm.AsForm.TopMost = isTopMost;
                StreamCatcherApplication.MainController.MainProgramForm.CaptureToolBarForm.TopMost = isTopMost;
            }
        }

        private MediaFileInfo MediaFileInfoFromSettings(IRecordSettings settings)
        {
            MediaFileInfo info = new MediaFileInfo();
            // A media name counts only if it is non-empty and differs from the localized
            // auto-assign text. The reported file is then that name plus the recorded file's
            // extension in the folder control's path, for example Talk plus .mpg. Otherwise the
            // recorded path is reported unchanged.
            if (!string.IsNullOrEmpty(settings.MediaName) && (settings.MediaName != StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.autoAssign")))
            {
                info.Name = settings.MediaName;
                string ext = Path.GetExtension(this.mCurrentOutputFile);
                info.Filename = Path.Combine(this.mFolderControl.Path, settings.MediaName + ext);
            }
            else
            {
                info.Filename = this.mCurrentOutputFile;
            }
            info.MediaType = MediaTypeConst.Video;
            return info;
        }

        public void ProcessAction(CaptureControlAction action, object data)
        {
            this.ProcessAction(action);
        }

        /// <summary>
        /// Returns null for any type not listed. The audio control is also null until Init has run.
        /// </summary>
        public Control GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            switch (pType)
            {
                case CapToolBarForm.CaptureSettingsType.AUDIO:
                    return this.mAudioSettings;

                case CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS:
                    return this.mFormatSettings;

                case CapToolBarForm.CaptureSettingsType.FOLDER_CATEGORY:
                    return this.mFolderControl;
            }
            return null;
        }

        public ICaptureForm CaptureForm
        {
            get
            {
                return this.mCaptureForm;
            }
            set
            {
                this.mCaptureForm = value;
            }
        }

        public bool GetDefaultVisibilityForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType)
        {
            // Every settings panel starts hidden for this controller.
            return false;
        }

        public void EarlyStartup()
        {
            // Must come before Start, which uses the AudioSettings control created here.
            this.Init();
            this.mAudioSettings.RefreshControls();
            this.mCaptureForm.Startup();
        }

        public void Shutdown()
        {
            this.mCaptureForm.Shutdown();
        }

        public void Dispose()
        {
            // Also disposes the capture form this controller was given, along with the converter
            // and the audio control when they exist.
            this.mCaptureForm.AsForm.Dispose();
            if (this.mConverter != null)
            {
                this.mConverter.Dispose();
            }
            if (this.mAudioSettings != null)
            {
                this.mAudioSettings.Dispose();
            }
        }

        public override string ToString()
        {
            return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.videoaufnahme");
        }

        public void RepositionVideoCaptureModeControler(Rectangle rect)
        {
            // Ignores empty rectangles and any with a negative origin.
            if (((rect.Width > 0) && (rect.Height > 0)) && ((rect.X >= 0) && (rect.Y >= 0)))
            {
                Rectangle capArea = this.mCaptureForm.CaptureArea;
                // The form size is the requested area plus the frame the form adds around its
                // capture area. For example, an 800x600 rectangle with a form 20 wider and 60
                // taller than its capture area gives 820x660.
                this.mCaptureForm.AsForm.Size = new Size(rect.Width + (this.mCaptureForm.AsForm.Width - this.mCaptureForm.CaptureArea.Width), rect.Height + (this.mCaptureForm.AsForm.Height - this.mCaptureForm.CaptureArea.Height));
                // Moves the form by the capture area's offset inside it, so the capture area lands
                // on rect's origin. For example, an offset of (10,50) and rect at (300,200) put
                // the form at (290,150).
                this.mCaptureForm.AsForm.Location = new Point(rect.Location.X - (this.mCaptureForm.CaptureArea.Location.X - this.mCaptureForm.AsForm.Location.X), rect.Location.Y - (this.mCaptureForm.CaptureArea.Location.Y - this.mCaptureForm.AsForm.Location.Y));
            }
        }

        private void mFormatSettings_FullScreenChanged(object sender, EventArgs e)
        {
        }

        public event LockChangeDelegate LockControl;

        public event LockChangeDelegate UnlockControl;

        public Rectangle CaptureArea
        {
            get
            {
                if (this.mCaptureForm != null)
                {
                    return this.mCaptureForm.CaptureArea;
                }
                // Empty when no capture form is set.
                return Rectangle.Empty;
            }
        }

        public Image FormPicture
        {
            get
            {
                // ChangeFormTitle chooses the alternate form picture.
                if (StreamCatcherApplication.ChangeFormTitle)
                {
                    return Resources.recorder_form_picture_screencapture_ot;
                }
                return Resources.recorder_form_picture_screencapture;
            }
        }

        public Image ToolbarPicture
        {
            get
            {
                return Resources.recorder_toolbar_top_left;
            }
        }

        public string CaptureFilePath
        {
            get
            {
                return UserConfiguration.GetInstance().VideoConfiguration.DefaultWorkingPath;
            }
        }
    }
}
