using System.IO;
using System.Linq;
using System.Windows.Forms;
using StreamCatcher.Config;
using StreamCatcher.Main.View;
using StreamCatcher.Recorder.Controller;
using StreamCatcher.Recorder.View;
using Xunit;

namespace StreamCatcher.Tests.StreamCatcher
{
    public class StartTests
    {
        [Fact]
        public void FreeStartOpensTheToolbarWithItsModesAndClosingWritesTheSettings()
        {
            string settingsFile = SystemConfiguration.GetInstance().SettingsFileName;
            File.Delete(settingsFile);

            ApplicationContext app = ProgramRunner.Start();
            Assert.Empty(ProgramRunner.Messages);

            MainProgramForm main = (MainProgramForm)app.MainForm;
            CapToolBarForm toolbar = main.CaptureToolBarForm;
            Assert.True(toolbar.Visible, "toolbar shown");
            CaptureToolBarUserControl bar = ProgramRunner.Get<CaptureToolBarUserControl>(toolbar, "captureToolBar");
            Assert.Equal(4, bar.ComboCaptureModes.ComboBoxControl.Properties.Items.Count);
            Assert.IsType<VideoCaptureModeController>(bar.ComboCaptureModes.ComboBoxControl.EditValue);

            UserConfiguration.GetInstance().CountdowntimerLength = 7;
            bar.BtnClose.PerformClick();
            ProgramRunner.Pump(500);

            Assert.True(toolbar.IsDisposed, "toolbar closed");
            Assert.True(File.Exists(settingsFile), "settings written");
            UserConfiguration.GetInstance().CountdowntimerLength = 3;
            XMLSettingStore store = new XMLSettingStore(settingsFile);
            store.LoadSettings();
            UserConfiguration.GetInstance().ReadSettings(store);
            Assert.Equal(7, UserConfiguration.GetInstance().CountdowntimerLength);
        }
    
        [Fact]
        public void WithoutItsSoundCardTheStartSaysSoAndOffersOnlyTheSilentModes()
        {
            ProgramRunner.Messages.Clear(); // the runner's first use puts the program's data folder in place
            XMLSettingStore audio = new XMLSettingStore(SystemConfiguration.GetInstance().AudioSettingsFileName);
            audio.WriteString("audiosource", "AudioDevice", "Missing Sound Card");
            audio.SaveSettings();
            try
            {
                ApplicationContext app = ProgramRunner.Start();

                Assert.Contains(ProgramRunner.Messages, m => m.Contains("keine Soundkarte"));
                CapToolBarForm toolbar = ((MainProgramForm)app.MainForm).CaptureToolBarForm;
                CaptureToolBarUserControl bar = ProgramRunner.Get<CaptureToolBarUserControl>(toolbar, "captureToolBar");
                Assert.Equal(new[] { typeof(ScreenshotModeController), typeof(ImageExtractorModeController) },
                    bar.ComboCaptureModes.ComboBoxControl.Properties.Items.Cast<object>().Select(c => c.GetType()));
                bar.BtnClose.PerformClick();
                ProgramRunner.Pump(300);
            }
            finally
            {
                File.Delete(SystemConfiguration.GetInstance().AudioSettingsFileName);
                UserConfiguration.GetInstance().AudioConfiguration.AudioDeviceFriendlyName = null;
            }
        }
    }
}
