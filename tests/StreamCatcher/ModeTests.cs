using System;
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
using Xunit;

namespace StreamCatcher.Tests.StreamCatcher
{
    /// <summary>The recorder's modes, each chosen in the toolbar's mode combo and run with its record button.</summary>
    public class ModeTests : IDisposable
    {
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

        private T SwitchTo<T>() where T : ICaptureModeController
        {
            ComboBoxEdit modes = mBar.ComboCaptureModes.ComboBoxControl;
            T controller = modes.Properties.Items.OfType<T>().First();
            modes.EditValue = controller;
            ProgramRunner.Pump(300);
            return controller;
        }

        private void Record()
        {
            ProgramRunner.Call<object>(mToolbar, "Record");
            ProgramRunner.Pump(300);
        }

        [Fact]
        public void AudioModeRecordsAWavFileIntoTheChosenFolder()
        {
            SwitchTo<AudioCaptureModeController>();

            Record();
            Assert.Equal("Stop", mBar.BtnRecord.Tag);
            Record();

            Assert.Equal("Start", mBar.BtnRecord.Tag);
            Assert.Single(Directory.GetFiles(mDir, "Audio_*.wav"));
            Assert.Empty(ProgramRunner.Messages);
        }

        [Fact]
        public void VideoModeRecordsTheCaptureAreaAsWmvAndKeepsTheFile()
        {
            UserConfiguration.GetInstance().CountdowntimerLength = 1;
            ProgramRunner.Answers[typeof(KeepRecordingForm)] = ProgramRunner.Press("_yesSimpleButton");
            SwitchTo<VideoCaptureModeController>();

            Record();
            ProgramRunner.Pump(1500);
            Assert.Equal("Stop", mBar.BtnRecord.Tag);
            Record();

            Assert.Equal("Start", mBar.BtnRecord.Tag);
            Assert.Single(Directory.GetFiles(mDir, "Video_*.wmv"));
            Assert.Empty(ProgramRunner.Messages);
        }

        [Fact]
        public void ScreenshotModeSavesTheCaptureAreaWithoutOverwriting()
        {
            ScreenshotModeController controller = SwitchTo<ScreenshotModeController>();
            Rectangle area = controller.CaptureArea;

            Record();
            Record();

            string[] shots = Directory.GetFiles(mDir);
            Assert.Equal(2, shots.Length);
            using (Image image = Image.FromFile(shots[0]))
            {
                Assert.Equal(area.Size, image.Size);
            }
            Assert.Empty(ProgramRunner.Messages);
        }
    }
}
