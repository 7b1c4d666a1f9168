using System.IO;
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
    }
}
