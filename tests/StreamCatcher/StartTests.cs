using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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
            // Deleting the file first means the later check proves the close wrote it.
            File.Delete(settingsFile);

            ApplicationContext app = ProgramRunner.Start();
            // An empty list means no message box and no unanswered dialog came up.
            Assert.Empty(ProgramRunner.Messages);

            MainProgramForm main = (MainProgramForm)app.MainForm;
            CapToolBarForm toolbar = main.CaptureToolBarForm;
            Assert.True(toolbar.Visible, "toolbar shown");
            CaptureToolBarUserControl bar = ProgramRunner.Get<CaptureToolBarUserControl>(toolbar, "captureToolBar");
            // Four modes are offered when the sound card is present. Without it, only the two
            // silent ones remain.
            Assert.Equal(4, bar.ComboCaptureModes.ComboBoxControl.Properties.Items.Count);
            Assert.IsType<VideoCaptureModeController>(bar.ComboCaptureModes.ComboBoxControl.EditValue);

            // The value 7 differs from the 3 set below, so reading 7 back proves it came from the
            // file written on close.
            UserConfiguration.GetInstance().CountdowntimerLength = 7;
            bar.BtnClose.PerformClick();
            // The close runs through queued messages, so the pump gives it time to finish.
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
        public void TheBuyButtonHandsTheShopLinkToTheDesktopsOpenerAndTheStartGoesOn()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sc-open-" + Guid.NewGuid().ToString("N"));
            string opened = Path.Combine(dir, "opened");
            string path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(dir);
            // The script writes its first argument to a temporary file and then moves it into
            // place. The file therefore appears complete, and File.Exists never sees a partial
            // link.
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\nprintf %s \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" '" + opened + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            // Putting the folder first makes this script win over any real opener on PATH.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            ProgramRunner.Answers[typeof(StartupScreen)] = form =>
            {
                // A failing buy button is recorded in Messages and shown in the assertion text
                // below. OK is still pressed so the start goes on.
                try { ProgramRunner.Press("btnBuy")(form); }
                catch (Exception e) { ProgramRunner.Messages.Add(e.Message); }
                ProgramRunner.Press("btnOk")(form);
            };
            try
            {
                ApplicationContext app = ProgramRunner.Start();

                CapToolBarForm toolbar = ((MainProgramForm)app.MainForm).CaptureToolBarForm;
                Assert.True(toolbar.Visible, "toolbar shown");
                Assert.True(ProgramRunner.WaitUntil(() => File.Exists(opened), 5000), "xdg-open called " + string.Join(" ", ProgramRunner.Messages));
                string languageFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "lang", "de", "general.txt");
                // The opened link must match the dbShopLink line of the language file copied from
                // the test folder.
                Assert.Contains("dbShopLink=" + File.ReadAllText(opened), File.ReadAllLines(languageFile));
                ProgramRunner.Get<CaptureToolBarUserControl>(toolbar, "captureToolBar").BtnClose.PerformClick();
                ProgramRunner.Pump(300);
            }
            finally
            {
                // Answers is static and shared by all tests, so the default answer is restored
                // even when the test fails.
                ProgramRunner.Answers[typeof(StartupScreen)] = ProgramRunner.Press("btnOk");
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WithoutItsSoundCardTheStartSaysSoAndOffersOnlyTheSilentModes()
        {
            ProgramRunner.Messages.Clear(); // the runner's first use puts the program's data folder in place
            XMLSettingStore audio = new XMLSettingStore(SystemConfiguration.GetInstance().AudioSettingsFileName);
            // This device name isn't present, so the start reports a missing sound card.
            audio.WriteString("audiosource", "AudioDevice", "Missing Sound Card");
            audio.SaveSettings();
            try
            {
                ApplicationContext app = ProgramRunner.Start();

                Assert.Contains(ProgramRunner.Messages, m => m.Contains("keine Soundkarte"));
                CapToolBarForm toolbar = ((MainProgramForm)app.MainForm).CaptureToolBarForm;
                CaptureToolBarUserControl bar = ProgramRunner.Get<CaptureToolBarUserControl>(toolbar, "captureToolBar");
                // Only these two modes, in this order.
                Assert.Equal(new[] { typeof(ScreenshotModeController), typeof(ImageExtractorModeController) },
                    bar.ComboCaptureModes.ComboBoxControl.Properties.Items.Cast<object>().Select(c => c.GetType()));
                bar.BtnClose.PerformClick();
                ProgramRunner.Pump(300);
            }
            finally
            {
                // The file and the singleton's device name are both reset, so later starts in this
                // process see the sound card again.
                File.Delete(SystemConfiguration.GetInstance().AudioSettingsFileName);
                UserConfiguration.GetInstance().AudioConfiguration.AudioDeviceFriendlyName = null;
            }
        }

        [Fact]
        public void TheConsoleOptionShowsWhatTheProgramWritesOnAnyThreadInTheDebugWindow()
        {
            // The watcher closes any message box that loading the debug form brings up.
            ProgramRunner.Watch();
            Type program = ProgramRunner.Program.GetType("StreamCatcher.Program");
            // As Main does: the console's writer is kept, then the start options give the new one.
            program.GetField("defaultOut", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Console.Out);
            // With -console, the program loads DebugForm.dll beside the executable. It is already
            // there, because the use of ProgramRunner above ran its static constructor.
            TextWriter writer = (TextWriter)program.GetMethod("GetDebugConsoleTextWriter", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-console" } });
            // Single fails if no debug window or more than one is open.
            Form debug = Application.OpenForms.Cast<Form>().Single(f => f.GetType().FullName == "Logging.DebugForm");
            try
            {
                Console.SetOut(writer);
                Thread worker = new Thread(() => Console.WriteLine("from a worker thread"));
                worker.Start();
                // Join makes sure the worker's line was written before the pump, so the form must
                // handle a write from another thread.
                worker.Join();
                Console.WriteLine("from the main thread");
                ProgramRunner.Pump(300);

                Assert.Contains("from a worker thread", debug.Controls[0].Text);
                Assert.Contains("from the main thread", debug.Controls[0].Text);
            }
            finally
            {
                debug.Close();
            }
        }
    }
}
