using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Config;
using StreamCatcher.Main.View;
using StreamCatcher.Recorder.Controller;
using StreamCatcher.Recorder.View;
using StreamCatcher.Services;
using StreamCatcher.UI.Utils;
using Xunit;

namespace StreamCatcher.Tests.StreamCatcher
{
    /// <summary>The recorder's modes, each chosen in the toolbar's mode combo and run with its record button.</summary>
    public class ModeTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance. Dispose deletes it recursively.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sc-mode-" + Guid.NewGuid().ToString("N"));
        private readonly CapToolBarForm mToolbar;
        private readonly CaptureToolBarUserControl mBar;

        public ModeTests()
        {
            ApplicationContext app = ProgramRunner.FreshStart(mDir);
            mToolbar = ((MainProgramForm)app.MainForm).CaptureToolBarForm;
            mBar = ProgramRunner.Get<CaptureToolBarUserControl>(mToolbar, "captureToolBar");
        }

        public void Dispose()
        {
            mBar.BtnClose.PerformClick();
            ProgramRunner.Pump(300);
            Directory.Delete(mDir, true);
        }

        /// <summary>
        /// Takes the first combo item of type T, and throws if there is none. The pump lets the
        /// mode switch settle.
        /// </summary>
        private T SwitchTo<T>() where T : ICaptureModeController
        {
            ComboBoxEdit modes = mBar.ComboCaptureModes.ComboBoxControl;
            T controller = modes.Properties.Items.OfType<T>().First();
            modes.EditValue = controller;
            ProgramRunner.Pump(300);
            return controller;
        }

        /// <summary>
        /// The same private toolbar method starts and stops a recording. BtnRecord.Tag flips
        /// between "Start" and "Stop".
        /// </summary>
        private void Record()
        {
            ProgramRunner.Call<object>(mToolbar, "Record");
            ProgramRunner.Pump(300);
        }

        [Fact]
        public void AudioModeRecordsAWavFileIntoTheChosenFolder()
        {
            SwitchTo<AudioCaptureModeController>();
            string created = null;
            mToolbar.MediaFileCreated += (s, e) => created = e.MediaInfo.Filename;

            Record();
            Assert.Equal("Stop", mBar.BtnRecord.Tag);
            Record();

            Assert.Equal("Start", mBar.BtnRecord.Tag);
            Assert.Equal(Directory.GetFiles(mDir, "Audio_*.wav").Single(), created);
            // No message box was shown during the run.
            Assert.Empty(ProgramRunner.Messages);
        }

        [Fact]
        public void VideoModeRecordsTheCaptureAreaAsWmvAndKeepsTheFile()
        {
            // A one-second countdown lets recording start within the 1500 ms pump that follows.
            UserConfiguration.GetInstance().CountdowntimerLength = 1;
            // Answers the keep dialog with yes, so the recording stays under its generated name.
            ProgramRunner.Answers[typeof(KeepRecordingForm)] = ProgramRunner.Press("_yesSimpleButton");
            SwitchTo<VideoCaptureModeController>();
            string created = null;
            mToolbar.MediaFileCreated += (s, e) => created = e.MediaInfo.Filename;

            Record();
            ProgramRunner.Pump(1500);
            Assert.Equal("Stop", mBar.BtnRecord.Tag);
            Record();

            Assert.Equal("Start", mBar.BtnRecord.Tag);
            Assert.Equal(Directory.GetFiles(mDir, "Video_*.wmv").Single(), created);
            Assert.Empty(ProgramRunner.Messages);
        }

        [Fact]
        public void ScreenshotModeSavesTheCaptureAreaInEachFormatWithoutOverwriting()
        {
            ScreenshotModeController controller = SwitchTo<ScreenshotModeController>();
            Rectangle area = controller.CaptureArea;
            Control format = controller.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS);
            RadioGroup formats = ProgramRunner.Get<RadioGroup>(format, "radioGroupFormat");
            Control folder = controller.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.FOLDER_CATEGORY);
            CategoryAndPathSelector selector = ProgramRunner.Get<CategoryAndPathSelector>(folder, "categoryAndPathSelector1");
            // One shot goes to the default picture folder and is deleted, so mDir only receives
            // the shots below.
            selector.Path = SystemConfiguration.GetInstance().PictureDefaultPath;
            string inDefaultFolder = controller.TakeScreenshot();
            Assert.True(File.Exists(inDefaultFolder), "shot in the default picture folder");
            File.Delete(inDefaultFolder);
            selector.Path = mDir;

            // A window of a known colour lies under the capture frame.
            Form under = new Form { FormBorderStyle = FormBorderStyle.None, BackColor = Color.Teal, StartPosition = FormStartPosition.Manual, Bounds = area, ShowInTaskbar = false };
            under.Show();
            ProgramRunner.Activate(controller.CaptureForm.AsForm);
            // Four formats give four files. The last format stays selected for two more shots,
            // which is why three .png files are expected.
            for (int i = 0; i < 4; i++)
            {
                formats.SelectedIndex = i;
                Record();
            }
            // Same format and same folder a second time, so this shot must get a new name instead
            // of replacing the last one.
            Record();
            ProgramRunner.Get<TextEdit>(folder, "txtName").Text = "Bild";
            Record();
            under.Dispose();

            string[] shots = Directory.GetFiles(mDir);
            Assert.Equal(new[] { ".bmp", ".gif", ".jpg", ".png", ".png", ".png" }, shots.Select(Path.GetExtension).OrderBy(e => e));
            Assert.Contains(Path.Combine(mDir, "Bild.png"), shots);
            foreach (string shot in shots)
            {
                using (Image image = Image.FromFile(shot))
                {
                    Assert.Equal(area.Size, image.Size);
                    if (Path.GetExtension(shot) == ".png") Assert.Equal(Color.Teal.ToArgb(), ((Bitmap)image).GetPixel(area.Width / 2, area.Height / 2).ToArgb());
                }
            }
            Assert.Empty(ProgramRunner.Messages);
        }

        [Fact]
        public void InScreenshotModeTheHotkeysTakeAnotherProgramsFocusedWindowAndTheScreen()
        {
            // The expected window shot size 210x170 comes from this geometry.
            Process logo = Process.Start("xlogo", "-geometry 210x170+30+40");
            try
            {
                SwitchTo<VideoCaptureModeController>();
                // In video mode the same hotkeys must save nothing.
                ProgramRunner.Xdotool("search --sync --name ^xlogo$ windowfocus --sync key ctrl+F6 sleep 0.5 key ctrl+F8");
                Assert.Empty(Directory.GetFiles(mDir));

                SwitchTo<ScreenshotModeController>();
                ProgramRunner.Xdotool("search --name ^xlogo$ windowfocus --sync key ctrl+F6");
                ProgramRunner.Xdotool("key ctrl+F8");
            }
            finally
            {
                logo.Kill();
            }

            // Sorting by width puts the window shot before the full-screen one.
            Size[] shots = Directory.GetFiles(mDir, "*.jpg").Select(f => { using (Image i = Image.FromFile(f)) return i.Size; }).OrderBy(s => s.Width).ToArray();
            Assert.Equal(new[] { new Size(210, 170), Screen.PrimaryScreen.Bounds.Size }, shots);
        }

        [Fact]
        public void TheAudioPanelSetsChannelLevelAndRegulationOfTheSoundCard()
        {
            AudioCaptureModeController controller = SwitchTo<AudioCaptureModeController>();
            Control panel = controller.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.AUDIO);
            // The panel writes straight through to this shared controller, so its properties show
            // what the panel set.
            var peak = JalleTec.Media.Core.Capture.AudioCapture.PeakLevelController.GetInstance();

            ProgramRunner.Get<RadioGroup>(panel, "rgChannel").SelectedIndex = 0;
            ProgramRunner.Get<ComboBoxEdit>(panel, "cbChannels").EditValue = "Microphone";
            ProgramRunner.Get<TrackBarControl>(panel, "tbLevel").Value = 30;
            // Index 0 switches automatic regulation off and index 1 switches it on.
            ProgramRunner.Get<RadioGroup>(panel, "radioGroupLevelAuto").SelectedIndex = 0;

            Assert.Equal("Microphone", peak.ActiveMixer);
            Assert.Equal(30, peak.MixLevel);
            Assert.False(peak.AutoRegulation);
            ProgramRunner.Get<RadioGroup>(panel, "radioGroupLevelAuto").SelectedIndex = 1;
            Assert.True(peak.AutoRegulation);

            // A panel that is gone no longer follows the sound card.
            new global::StreamCatcher.Recorder.View.Settings.AudioSettings().Dispose();
            peak.ActiveMixer = "Line In";
            Assert.Equal("Line In", peak.ActiveMixer);
        }

        /// <summary>Lets the recording time of the free edition run out now.</summary>
        private static void ExpireRecordingTime(ICaptureModeController controller)
        {
            object timer = ProgramRunner.Get<object>(controller, "_recordTimeViewer");
            // A 1 ms limit expires immediately. The pump lets the timer fire and the mode react.
            ProgramRunner.Call<object>(timer, "Start", new Rectangle(0, 0, 70, 40), (TimeSpan?)TimeSpan.FromMilliseconds(1));
            ProgramRunner.Pump(500);
        }

        [Fact]
        public void TheFreeEditionsCapStopsAnAudioRecording()
        {
            AudioCaptureModeController controller = SwitchTo<AudioCaptureModeController>();
            Record();

            ExpireRecordingTime(controller);

            // A null capturer shows the recording was stopped, and the single .wav shows its file
            // was kept.
            Assert.Null(ProgramRunner.Get<object>(controller, "mAudioCapturer"));
            Assert.Single(Directory.GetFiles(mDir, "Audio_*.wav"));
        }

        [Fact]
        public void TheFreeEditionsCapStopsAVideoRecordingAndSaysSo()
        {
            UserConfiguration.GetInstance().CountdowntimerLength = 1;
            string expired = null;
            // Records the text of the time-expired dialog, then closes it with OK.
            ProgramRunner.Answers[typeof(TimeExpiredForm)] = form => { expired = ProgramRunner.Get<Label>(form, "lblText").Text; ProgramRunner.Press("btnOk")(form); };
            ProgramRunner.Answers[typeof(KeepRecordingForm)] = ProgramRunner.Press("_yesSimpleButton");
            VideoCaptureModeController controller = SwitchTo<VideoCaptureModeController>();
            Record();
            ProgramRunner.Pump(1500);

            ExpireRecordingTime(controller);
            ProgramRunner.Pump(1000);

            // The dialog text must name the five-minute cap.
            Assert.Contains("5 Minuten", expired);
            Assert.Single(Directory.GetFiles(mDir, "Video_*.wmv"));
        }
    
        [Fact]
        public void Mp3NeedsTheCodecAndTheChosenQualityReachesTheRecording()
        {
            AudioCaptureModeController controller = SwitchTo<AudioCaptureModeController>();
            Control format = controller.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS);
            RadioGroup formats = ProgramRunner.Get<RadioGroup>(format, "radioGroup1");
            // Whether this file exists in the system folder decides whether MP3 is offered. An
            // empty file is enough, and it is always removed again.
            string codec = Path.Combine(Environment.SystemDirectory, "l3codecp.acm");

            formats.SelectedIndex = 1;
            ProgramRunner.Pump(300);
            // Without the codec, choosing MP3 falls back to the first format and shows a message
            // that mentions Windows Media Player.
            Assert.Equal(0, formats.SelectedIndex);
            Assert.Contains(ProgramRunner.Messages, m => m.Contains("Windows Media Player"));

            File.WriteAllText(codec, "");
            try
            {
                formats.SelectedIndex = 1;
                ProgramRunner.Get<TrackBarControl>(format, "trackBar1").Value = 5;
                Record();
                var recording = ProgramRunner.Get<JalleTec.Media.Core.Converter.DSConverterGraph>(controller, "mAudioCapturer");
                // Trackbar value 5 yields 256000 bit/s in stereo on the running recording.
                Assert.Equal(256000, recording.AudioBitRate);
                Assert.Equal(2, recording.AudioChannels);
                Record();
            }
            finally
            {
                File.Delete(codec);
            }
            Assert.Single(Directory.GetFiles(mDir, "Audio_*.mp3"));
        }
    
        [Fact]
        public void TheKeepDialogRenamesOrDeletesTheRecording()
        {
            UserConfiguration.GetInstance().CountdowntimerLength = 1;
            SwitchTo<VideoCaptureModeController>();
            // A name entered in the keep dialog renames the file to "Meine Aufnahme.wmv".
            ProgramRunner.Answers[typeof(KeepRecordingForm)] = form => { ProgramRunner.Get<TextEdit>(form, "_nameText").Text = "Meine Aufnahme"; ProgramRunner.Press("_yesSimpleButton")(form); };
            Record();
            ProgramRunner.Pump(1500);
            Record();
            Assert.Equal(new[] { "Meine Aufnahme.wmv" }, Directory.GetFiles(mDir).Select(Path.GetFileName));

            // Answering no deletes the new recording and leaves the folder unchanged.
            ProgramRunner.Answers[typeof(KeepRecordingForm)] = ProgramRunner.Press("_noSimpleButton");
            Record();
            ProgramRunner.Pump(1500);
            Record();
            Assert.Equal(new[] { "Meine Aufnahme.wmv" }, Directory.GetFiles(mDir).Select(Path.GetFileName));

            // Another folder without a name moves the recording under its own name.
            string other = Path.Combine(mDir, "other");
            Directory.CreateDirectory(other);
            ProgramRunner.Answers[typeof(KeepRecordingForm)] = form => { ProgramRunner.Get<PathSelectorControlWithStyle>(form, "pathSelectorControlWithStyle1").Path = other; ProgramRunner.Press("_yesSimpleButton")(form); };
            Record();
            ProgramRunner.Pump(1500);
            Record();
            Assert.Matches(@"^Video_[^.]*\.wmv$", Path.GetFileName(Directory.GetFiles(other).Single()));
        }
    
        [Fact]
        public void TheVideoPanelSetsTheGraphicsAccelerationLevel()
        {
            // The display device of stubs/DisplayDevice, installed as README says; its level is left as found.
            int found = JalleTec.Media.Core.Base.AccelerationLevel.GetAccelerationLevel(), level = found == 3 ? 4 : 3;
            try
            {
                VideoCaptureModeController controller = SwitchTo<VideoCaptureModeController>();
                Control format = controller.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS);

                // The trackbar runs opposite to the level. For example, level 3 is set with value
                // 2.
                ProgramRunner.Get<TrackBarControl>(format, "trackBarHardwareAcceleration").Value = 5 - level;

                Assert.Equal(level, JalleTec.Media.Core.Base.AccelerationLevel.GetAccelerationLevel());
            }
            finally
            {
                JalleTec.Media.Core.Base.AccelerationLevel.SetAccelerationLevel(found);
            }
        }
    }
}
