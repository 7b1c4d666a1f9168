using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using DirectShowLib;
using JalleTec.Media.Core.Capture;
using JalleTec.Media.Core.Capture.AudioCapture;
using JalleTec.Media.Core.Capture.BDACapture;
using Xunit;

namespace StreamCatcher.Tests.Capture
{
    public class CaptureTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder, and
        /// Dispose deletes it with all the files saved there.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sc-cap-" + Guid.NewGuid().ToString("N"));

        public CaptureTests()
        {
            Directory.CreateDirectory(mDir);
        }

        public void Dispose()
        {
            Directory.Delete(mDir, true);
        }

        [Fact]
        public void ScreenshotOfARectangleIsSavedInEachFormatWithoutOverwriting()
        {
            var capturer = new ScreenShotCapturer { Path = Path.Combine(mDir, "shot") };
            var saved = new List<string>();
            capturer.ScreenShotCompleted += (s, e) => saved.Add(e.Path);
            foreach (ImageFormat format in new[] { ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Png })
            {
                capturer.CaptureFormat = format;
                capturer.Capture(new Rectangle(10, 20, 64, 48));
            }
            // CaptureFormat is still Png from the last pass of the loop, so this shot lands on the
            // name shot.png again and must come out as "shot 2.png" rather than overwrite it.
            capturer.Capture(new Rectangle(0, 0, 32, 16));

            Assert.Equal(new[] { "shot.bmp", "shot.jpg", "shot.gif", "shot.png", "shot 2.png" }, saved.ConvertAll(Path.GetFileName));
            // saved[3] is the Png shot of the 64 by 48 rectangle, so the saved image keeps the
            // rectangle's size.
            using (var image = Image.FromFile(saved[3]))
            {
                Assert.Equal(new Size(64, 48), image.Size);
            }
        }

        [Fact]
        public void JpegQualityDecidesTheFileSizeAndFullScreenCoversTheScreen()
        {
            // A random image with a fixed seed gives the screen detail that JPEG cannot squeeze,
            // so quality 100 and quality 1 produce clearly different sizes, and every run draws
            // the same pixels.
            var noise = new Bitmap(200, 200);
            var random = new Random(1);
            for (int i = 0; i < 200 * 200; i++)
            {
                noise.SetPixel(i % 200, i / 200, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            }
            var form = new System.Windows.Forms.Form { BackgroundImage = noise, StartPosition = System.Windows.Forms.FormStartPosition.Manual, Location = Point.Empty };
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            var capturer = new ScreenShotCapturer { Path = Path.Combine(mDir, "full"), JpegCompression = 100 };
            string best = null, worst = null;
            // The first shot is taken at quality 100 and the second at quality 1, so the first
            // path is the best one and the second the worst.
            capturer.ScreenShotCompleted += (s, e) => { if (best == null) best = e.Path; else worst = e.Path; };
            capturer.Capture(EScreenShotArea.FULLSCREEN);
            capturer.JpegCompression = 1;
            capturer.Capture(EScreenShotArea.FULLSCREEN);
            form.Dispose();

            using (var image = Image.FromFile(best))
            {
                // A full-screen shot must cover the virtual screen, which spans every monitor.
                Assert.Equal(System.Windows.Forms.SystemInformation.VirtualScreen.Size, image.Size);
            }
            Assert.True(new FileInfo(worst).Length < new FileInfo(best).Length);
            // Assert.Throws checks the exact type, so a value above 100 must give
            // ArgumentException itself, not a subclass of it.
            Assert.Throws<ArgumentException>(() => capturer.JpegCompression = 101);
        }

        [Fact]
        public void DialogAndWindowScreenshotsTakeTheActiveWindow()
        {
            var form = new System.Windows.Forms.Form { Text = "Dialog", StartPosition = System.Windows.Forms.FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 240, 160) };
            form.Show();
            form.Activate();
            // Events are pumped for a second so the window is shown and active before the shot is
            // taken.
            var end = DateTime.Now.AddSeconds(1);
            while (DateTime.Now < end) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(10); }
            var capturer = new ScreenShotCapturer { Path = Path.Combine(mDir, "window"), CaptureFormat = ImageFormat.Png };
            var saved = new List<string>();
            capturer.ScreenShotCompleted += (s, e) => saved.Add(e.Path);
            capturer.Capture(EScreenShotArea.DIALOG);
            capturer.Capture(EScreenShotArea.WINDOW);
            // Without a window manager Mono draws the frame itself, so the window is its whole area
            // or its client area.
            var sizes = new[] { form.Size, form.ClientSize };
            form.Dispose();

            Assert.Equal(2, saved.Count);
            foreach (string file in saved)
            {
                using (var image = Image.FromFile(file))
                {
                    Assert.Contains(image.Size, sizes);
                }
            }
        }

        [Fact]
        public void WindowScreenshotLooksPastAnUntitledWindowOnTheWay()
        {
            var untitled = new System.Windows.Forms.Form { Text = "", FormBorderStyle = System.Windows.Forms.FormBorderStyle.None, StartPosition = System.Windows.Forms.FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 60, 60) };
            var titled = new System.Windows.Forms.Form { Text = "Window", FormBorderStyle = System.Windows.Forms.FormBorderStyle.None, StartPosition = System.Windows.Forms.FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 120, 80) };
            titled.Show();
            untitled.Show();
            var end = DateTime.Now.AddSeconds(1);
            while (DateTime.Now < end) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(10); }
            var capturer = new ScreenShotCapturer { Path = Path.Combine(mDir, "window"), CaptureFormat = ImageFormat.Png };
            string saved = null;
            capturer.ScreenShotCompleted += (s, e) => saved = e.Path;
            // The walk from the untitled window finds no titled one below it, so the probe goes on
            // down the diagonal to the titled window.
            var capture = new Thread(() => capturer.Capture(EScreenShotArea.WINDOW)) { IsBackground = true };
            capture.Start();
            bool returned = capture.Join(10000);
            untitled.Dispose();
            titled.Dispose();

            Assert.True(returned);
            using (var image = Image.FromFile(saved))
            {
                Assert.Equal(new Size(120, 80), image.Size);
            }
        }

        [Fact]
        public void PeakLevelControllerMeasuresTheSoundCardAndDrivesItsMixer()
        {
            PeakLevelController controller = PeakLevelController.GetInstance();
            var peaks = new List<int>();
            var channels = new List<string>();
            var peaked = new ManualResetEventSlim();
            controller.PeakLevelChanged += (s, e) => { peaks.Add(e.Data); peaked.Set(); };
            controller.MixChannelChanged += (s, e) => channels.Add(e.Data);
            try
            {
                controller.Run();
                controller.StartPeakLevelProvider();

                Assert.True(peaked.Wait(3000));
                Assert.Equal(0, peaks[0]);
                // 32767 is the largest value a 16-bit sample can take.
                Assert.Equal(32767, controller.MaxPeak);
                Assert.Equal(new[] { "Microphone", "Line In", "Stereo Mix" }, controller.AllMixerChannelNames);
                Assert.Equal("Stereo Mix", controller.ActiveMixer);
                controller.MixLevel = 40;
                Assert.Equal(40, controller.MixLevel);
                controller.ActiveMixer = "Microphone";
                Assert.Equal("Microphone", channels[channels.Count - 1]);
            }
            finally
            {
                controller.StopPeakLevelProvider();
                controller.Dispose();
            }
        }

        [Fact]
        public void RegulatorLowersTheMixLevelOnlyAtTheMaximumPeakWithAutoRegulation()
        {
            Guid iid = typeof(IBaseFilter).GUID;
            object filter;
            DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice)[0].Mon.BindToObject(null, null, ref iid, out filter);
            var mixer = (IAMAudioInputMixer)DsFindPin.ByDirection((IBaseFilter)filter, PinDirection.Input, 0);
            // The maximum peak is 1000 and MixLevel 50 shows on the mixer as 0.5. A peak of 999
            // leaves it there, while a peak of 1000 lowers it by 0.003 to 0.497. With auto
            // regulation off, even 5000 leaves it unchanged.
            var regulator = new PeakLevelRegulator(mixer, 1000) { MixLevel = 50 };
            double level;

            regulator.Regulate(999);
            mixer.get_MixLevel(out level);
            Assert.Equal(0.5, level, 6);

            regulator.Regulate(1000);
            mixer.get_MixLevel(out level);
            Assert.Equal(0.497, level, 6);

            regulator.AutoRegulation = false;
            regulator.Regulate(5000);
            mixer.get_MixLevel(out level);
            Assert.Equal(0.497, level, 6);
        }

        /// <summary>
        /// Binds the first device of the category as a filter.
        /// </summary>
        private static IBaseFilter Device(Guid category)
        {
            Guid iid = typeof(IBaseFilter).GUID;
            object filter;
            DsDevice.GetDevicesOfCat(category)[0].Mon.BindToObject(null, null, ref iid, out filter);
            return (IBaseFilter)filter;
        }

        [Fact]
        public void DeviceCaptureWithPreviewWritesTheOutputFile()
        {
            string output = Path.Combine(mDir, "capture.avi");
            string profile = Path.Combine(mDir, "Mux.xml");
            // The profile connects output pin 0 of the AVI Mux to input pin 0 of the file writer,
            // which writes the output file.
            File.WriteAllText(profile, "<GraphProfile><Filter Id=\"mux\" Name=\"AVI Mux\" Guid=\"e2510970-f137-11ce-8b67-00aa00a3f1a6\">" +
                "<Connection DownStream=\"writer\" SourcePin=\"0\" SinkPin=\"0\"/></Filter>" +
                "<Filter Id=\"writer\" Name=\"File writer\" Guid=\"8596e5f0-0da5-11d0-bd21-00a0c911ce86\"/></GraphProfile>");
            var capturer = new DSCapturer2(new System.Windows.Forms.Control(), output)
            {
                VideoCaptureSource = Device(FilterCategory.VideoInputDevice),
                AudioCaptureSource = Device(FilterCategory.AudioInputDevice),
                ViewControl = new System.Windows.Forms.Control(),
                InsertPreviewBranch = true,
                OutputProfile = profile,
                UseSampleGrabber = false
            };

            capturer.Run();
            capturer.Stop();
            capturer.Dispose();

            Assert.True(File.Exists(output));
        }

        [Fact]
        public void DvbtCapturerTunesAProgramAndCapturesToAFile()
        {
            var capturer = new DVBTCapturer(new System.Windows.Forms.Control());
            capturer.InitGraph();
            capturer.FileName = Path.Combine(mDir, "tv.mpg");
            capturer.Program = new DVBTProgram(506000, 8468, 1, 16, "Das Erste");

            capturer.PreviewStart();
            capturer.CaptureStart();
            capturer.Stop();
            // A second stop finds the muxer and sink already out of the graph.
            capturer.Stop();
            capturer.Dispose();

            Assert.True(File.Exists(Path.Combine(mDir, "tv.mpg")));
        }

        [Fact]
        public void ChannelListIsSavedAndReadBackForItsRegion()
        {
            string file = Path.Combine(mDir, "channels.xml");
            var programs = new List<DVBTProgram> { new DVBTProgram(506000, 8468, 1, 16, "Das Erste"), new DVBTProgram(522000, 8468, 2, 32, "ZDF") };
            DVBTCapturer.SavePrograms(programs, file, "Deutschland", "Berlin");

            List<DVBTProgram> read = DVBTCapturer.ReadPrograms(file, "Deutschland", "Berlin");

            Assert.Equal(new[] { "Das Erste", "ZDF" }, read.ConvertAll(p => p.Name));
            Assert.Equal(522000, read[1].Frequency);
            Assert.Equal(32, read[1].SID);
            // A region and city pair that was never saved must give a plain Exception, because
            // Assert.Throws rejects derived types.
            Assert.Throws<Exception>(() => DVBTCapturer.ReadPrograms(file, "Deutschland", "Hamburg"));
        }
    }
}
