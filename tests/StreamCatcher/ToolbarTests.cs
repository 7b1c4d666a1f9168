using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using JalleTec.Media.Core.Base.Utils;
using StreamCatcher.Config;
using StreamCatcher.Main.View;
using StreamCatcher.Recorder.View;
using Xunit;

namespace StreamCatcher.Tests.StreamCatcher
{
    /// <summary>The toolbar and its capture frame in video mode.</summary>
    public class ToolbarTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder and a fresh
        /// start.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sc-bar-" + Guid.NewGuid().ToString("N"));
        private readonly CapToolBarForm mToolbar;
        private readonly CaptureToolBarUserControl mBar;

        public ToolbarTests()
        {
            mToolbar = ((MainProgramForm)ProgramRunner.FreshStart(mDir).MainForm).CaptureToolBarForm;
            mBar = ProgramRunner.Get<CaptureToolBarUserControl>(mToolbar, "captureToolBar");
        }

        public void Dispose()
        {
            // The program is closed and pumped before the folder is deleted.
            mBar.BtnClose.PerformClick();
            ProgramRunner.Pump(300);
            Directory.Delete(mDir, true);
        }

        /// <summary>The capture frame of the current mode.</summary>
        private ICaptureForm Frame
        {
            // The frame belongs to the current mode, so it is read anew on each access.
            get { return (ICaptureForm)mToolbar.GetType().GetProperty("CurrentCaptureForm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mToolbar); }
        }

        [Fact]
        public void APresetSizesTheFrameAndTheCurrentSizeIsSavedUnderAName()
        {
            ICaptureForm frame = Frame;
            ComboBoxEdit sizes = mBar.CboResolutions.ComboBoxControl;
            // First throws if no 640 pixel wide preset is offered.
            Resolution preset = sizes.Properties.Items.OfType<Resolution>().First(r => r.Width == 640);

            sizes.EditValue = preset;
            ProgramRunner.Pump(200);
            Assert.Equal(new Size(640, 480), frame.CaptureArea.Size);

            string name = "Preset " + Guid.NewGuid().ToString("N");
            // The watcher runs this answer when the name dialog comes up.
            ProgramRunner.Answers[typeof(ResolutionNameForm)] = form => { ((ResolutionNameForm)form).ResolutionName = name; form.AcceptButton.PerformClick(); };
            mBar.BtnSaveResolution.PerformClick();
            ProgramRunner.Pump(500);

            // A saved resolution is appended at the end.
            Resolution saved = UserConfiguration.GetInstance().Resolutions.Last();
            Assert.Equal(name, saved.Description);
            Assert.Equal(new Size(640, 480), new Size(saved.Width, saved.Height));
            // Same: the combo box must select the saved object itself, not an equal copy.
            Assert.Same(saved, sizes.EditValue);
        }

        [Fact]
        public void EdgeDetectionOffersTheAreaAroundTheClickAndMovesTheFrameThere()
        {
            // A white borderless window whose edges lie at 300 and 500 across and 200 and 350
            // down.
            var window = new Form { BackColor = Color.White, FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(300, 200, 200, 150) };
            window.Show();
            ProgramRunner.Pump(300);

            // Closed without a choice, the view gives the toolbar and the frame back.
            mBar.BtnDetection.PerformClick();
            ProgramRunner.Pump(500);
            Application.OpenForms.OfType<ViewForm>().Single().Close();
            ProgramRunner.Pump(300);
            Assert.Equal(1.0, mToolbar.Opacity);
            Assert.True(Frame.AsForm.Visible, "frame shown");

            mBar.BtnDetection.PerformClick();
            ProgramRunner.Pump(500);
            ViewForm picker = Application.OpenForms.OfType<ViewForm>().Single();
            // 400,275 is the window's centre (300 + 100, 200 + 75).
            Rectangle area = picker.FindArea(new Point(400, 275));
            picker.GetType().GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(picker, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 400, 275, 0) });
            ProgramRunner.Pump(300);
            window.Dispose();

            // The area must match the window's edges within 2 px.
            Assert.InRange(area.Left, 298, 302);
            Assert.InRange(area.Top, 198, 202);
            Assert.InRange(area.Right, 498, 502);
            Assert.InRange(area.Bottom, 348, 352);
            Assert.True(picker.IsDisposed);
            Assert.Equal(1.0, mToolbar.Opacity);
            Rectangle frame = Frame.CaptureArea;
            // The frame may sit up to 10 px off the area's corner.
            Assert.InRange(frame.Left, 290, 310);
            Assert.InRange(frame.Top, 190, 210);
        }
    
        [Fact]
        public void AClickOnTheTrackOfABarFromFiftyTakesTheValueThere()
        {
            // The bar is 220 px wide with a range from 50 to 100.
            var bar = new global::StreamCatcher.UI.Utils.TrackBar { Width = 220 };
            bar.Bar.Maximum = 100;
            bar.Bar.Minimum = 50;

            // x = 110 is half the width, so the value should be about 50 + 50 / 2 = 75. The range
            // 70 to 80 allows for the track's margins.
            ProgramRunner.Call<object>(bar, "trackBar1_MouseDown", bar.Bar, new MouseEventArgs(MouseButtons.Left, 1, 110, 5, 0));

            Assert.InRange(bar.Bar.Value, 70, 80);
        }

        [Fact]
        public void WindowDetectionTakesTheWindowUnderTheMouse()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            XMLSettingStore store = new XMLSettingStore(file);
            // ControlDetection makes the detection button open the window picker instead of the
            // edge view.
            store.WriteString("usersettings", "DetectionMode", DetectionModes.ControlDetection.ToString());
            UserConfiguration.GetInstance().ReadSettings(store);
            var window = new Form { Text = "Target", StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(300, 200, 200, 150) };
            window.Show();
            ProgramRunner.Pump(300);
            try
            {
                mBar.BtnDetection.PerformClick();
                ProgramRunner.Pump(500);
                SelectControlForm picker = Application.OpenForms.OfType<SelectControlForm>().Single();
                // The picker takes the window under the pointer, so the pointer is put on the
                // target's centre.
                Cursor.Position = new Point(400, 275);
                ProgramRunner.Pump(200);
                ProgramRunner.Call<object>(picker, "pictureBox1_Click", picker, EventArgs.Empty);
                ProgramRunner.Pump(300);

                Assert.True(picker.IsDisposed);
                Rectangle frame = Frame.CaptureArea;
                Assert.InRange(frame.Left, 290, 310);
                Assert.InRange(frame.Top, 190, 210);
            }
            finally
            {
                window.Dispose();
                // EdgeDetection is set back, since other tests here expect the edge view.
                store.WriteString("usersettings", "DetectionMode", DetectionModes.EdgeDetection.ToString());
                UserConfiguration.GetInstance().ReadSettings(store);
            }
        }
    
        [Fact]
        public void TheDockedToolbarFollowsTheFrameAndThePointerSizesTheFrameAndMovesTheToolbar()
        {
            Form frame = Frame.AsForm;
            frame.Bounds = new Rectangle(150, 100, 400, 300);
            ProgramRunner.Pump(500);
            // The toolbar dropped just under the frame snaps to it ...
            mToolbar.Location = new Point(frame.Right - mToolbar.Width + 3, frame.Bottom + 2);
            Assert.True(ProgramRunner.WaitUntil(() => mToolbar.Top == frame.Bottom && mToolbar.Right == frame.Right, 2000));
            // ... and follows it when the frame moves.
            frame.Location = new Point(200, 150);
            // This result isn't checked here; the Assert.Equal lines below give the clearer
            // failure.
            ProgramRunner.WaitUntil(() => mToolbar.Top == frame.Bottom && mToolbar.Right == frame.Right, 2000);

            Assert.Equal(frame.Right, mToolbar.Right);
            Assert.Equal(frame.Bottom, mToolbar.Top);

            // The frame's corner handle dragged by the pointer sizes the frame; the toolbar stays under it.
            Size size = frame.Size;
            Control corner = ProgramRunner.Get<Control>(frame, "_br");
            Drag(corner.PointToScreen(new Point(corner.Width / 2, corner.Height / 2)), new Size(48, 32));
            // Only the size grows, by exactly the drag's 48 by 32 px.
            Assert.Equal(size + new Size(48, 32), frame.Size);
            Assert.Equal(new Point(200, 150), frame.Location);
            Assert.True(ProgramRunner.WaitUntil(() => mToolbar.Top == frame.Bottom && mToolbar.Right == frame.Right, 2000), "toolbar under the frame");

            // A drag on the toolbar's free area moves the toolbar.
            Point toolbar = mToolbar.Location;
            Drag(mBar.PanelBorderTop.PointToScreen(new Point(20, 3)), new Size(60, 80));
            // These ranges allow up to 10 px of the move to be used up before the drag starts.
            Assert.InRange(mToolbar.Left - toolbar.X, 50, 60);
            Assert.InRange(mToolbar.Top - toolbar.Y, 70, 80);
        }

        /// <summary>
        /// Presses the left button at the point, moves the pointer by the offset (in two steps) and
        /// lets go, through the X server, while the program handles its messages.
        /// </summary>
        private static void Drag(Point from, Size by)
        {
            // The first 3 px move starts the drag before the full move. The sleeps give the
            // program time to handle each step.
            ProgramRunner.Xdotool(string.Format("mousemove {0} {1} sleep 0.3 mousedown 1 sleep 0.3 mousemove {2} {3} sleep 0.3 mousemove {4} {5} sleep 0.3 mouseup 1",
                from.X, from.Y, from.X + 3, from.Y + 3, from.X + by.Width, from.Y + by.Height));
        }
    
        [Fact]
        public void TheRecordHotkeyActsAsTheRecordButton()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            XMLSettingStore store = new XMLSettingStore(file);
            // Keys.None as the first key makes F9 alone the record hotkey.
            store.WriteString("hotkeys", "RecordFirstKey", ((int)Keys.None).ToString());
            store.WriteString("hotkeys", "RecordSecondKey", ((int)Keys.F9).ToString());
            UserConfiguration.GetInstance().ReadSettings(store);
            // Stopping asks whether to keep the recording, and the watcher answers yes.
            ProgramRunner.Answers[typeof(KeepRecordingForm)] = ProgramRunner.Press("_yesSimpleButton");
            // Keys sent through the X server go to the active window, so the toolbar must be
            // active.
            ProgramRunner.Activate(mToolbar);
            Assert.Same(mToolbar, Form.ActiveForm);

            ProgramRunner.Xdotool("key F9");
            ProgramRunner.Pump(1000);
            Assert.Empty(ProgramRunner.Messages);
            // The record button's Tag reads "Stop" while recording.
            Assert.Equal("Stop", mBar.BtnRecord.Tag);

            ProgramRunner.Xdotool("key F9");
            // Xdotool already pumps 500 ms after the key, so no extra wait is needed here.
            Assert.Equal("Start", mBar.BtnRecord.Tag);
        }
    }
}
