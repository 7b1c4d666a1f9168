using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DirectShowLib;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Converter;
using JalleTec.Media.Core.Converter.Exceptions;
using JalleTec.Media.Core.FFMpegAdapter;
using Xunit;

namespace StreamCatcher.Tests.MediaCore
{
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder, and
        /// Dispose removes it with its contents.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sc-conv-" + Guid.NewGuid().ToString("N"));

        public ConverterTests()
        {
            Directory.CreateDirectory(mDir);
        }

        public void Dispose()
        {
            Directory.Delete(mDir, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(mDir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Connections name their downstream filter by Id and link pin 0 to pin 0. The second test
        /// swaps "writer" for an Id that no filter has.
        /// </summary>
        private const string MuxProfile =
            "<GraphProfile>" +
            "<Filter Id=\"mux\" Name=\"AVI Mux\" Guid=\"e2510970-f137-11ce-8b67-00aa00a3f1a6\"><Connection DownStream=\"writer\" SourcePin=\"0\" SinkPin=\"0\"/></Filter>" +
            "<Filter Id=\"writer\" Name=\"File writer\" Guid=\"8596e5f0-0da5-11d0-bd21-00a0c911ce86\"/>" +
            "</GraphProfile>";

        [Fact]
        public void ConversionGraphFromFileAndOutputProfileRunsToCompletion()
        {
            string input = Write("in.avi", "data");
            string output = Path.Combine(mDir, "out.avi");
            var converter = new DSConverterGraph(new Control(), input, output);
            converter.OutputProfile = Write("Mux.xml", MuxProfile);
            var completed = new ManualResetEventSlim();
            converter.Completed += s => completed.Set();

            converter.Run();

            // The test waits at most five seconds. Progress and the output file are checked only
            // after Completed has fired.
            Assert.True(completed.Wait(5000));
            Assert.Equal(100, converter.Progress);
            Assert.True(File.Exists(output));
            converter.Dispose();
        }

        [Fact]
        public void AnOutputProfileLinkingToAMissingFilterFailsTheBuild()
        {
            var converter = new DSConverterGraph(new Control(), Write("in.avi", "data"), Path.Combine(mDir, "out.avi"));
            converter.OutputProfile = Write("Broken.xml", MuxProfile.Replace("DownStream=\"writer\"", "DownStream=\"missing\""));

            Assert.ThrowsAny<Exception>(() => converter.Run());
            converter.Dispose();
        }

        [Fact]
        public void RecordingGraphFromInputProfileWritesTheOutputAndStops()
        {
            string output = Path.Combine(mDir, "rec.avi");
            // With no input file, the input profile's filters act as the source, so the graph
            // records instead of converting.
            var converter = new DSConverterGraph(new Control(), null, output);
            converter.InputProfile = Write("ScreenCap.xml",
                "<GraphProfile><Filter Id=\"screen\" Name=\"Screen Capture\" Guid=\"e821bf02-16cb-40c1-904c-d11a2f4d3034\"/>" +
                "<Filter Id=\"audio\" Name=\"Audio Capture\" Guid=\"e30629d2-27e5-11ce-875d-00608cf99e70\"/></GraphProfile>");
            converter.OutputProfile = Write("Mux.xml", MuxProfile);
            converter.UseSampleGrabber = false;
            bool completed = false;
            converter.Completed += s => completed = true;

            converter.Run();
            // Stopping a running recording must leave the file behind but must not raise
            // Completed.
            Thread.Sleep(200);
            converter.Stop();
            converter.Dispose();

            Assert.True(File.Exists(output));
            Assert.False(completed);
        }

        [Fact]
        public void AnAudioOnlyRecordingWithAnAudioCompressorWritesAnAvi()
        {
            string output = Path.Combine(mDir, "audio.avi");
            var converter = new DSConverterGraph(new Control(), null, output);
            converter.InputProfile = Write("AudioCap.xml",
                "<GraphProfile><Filter Id=\"audio\" Name=\"Audio Capture\" Guid=\"e30629d2-27e5-11ce-875d-00608cf99e70\"/></GraphProfile>");
            // The test needs at least one audio compressor installed, and it takes the first one
            // in the category.
            converter.AudioCompressor = DsUtils.GetCompressorsOfCat(FilterCategory.AudioCompressorCategory)[0].GetDSFilterFromDevice();
            converter.UseSampleGrabber = false;

            converter.Run();
            Thread.Sleep(200);
            converter.Stop();
            converter.Dispose();

            Assert.True(File.Exists(output));
        }

        [Fact]
        public void FlashConverterConvertsWithFfmpeg()
        {
            string input = Path.Combine(mDir, "in.mp4");
            // This writes a one-second, 64x48 test clip at 5 frames per second with ffmpeg from
            // PATH. WaitForExit makes sure the file exists before conversion starts.
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=64x48:rate=5 -t 1 \"" + input + "\"")
            { UseShellExecute = false }).WaitForExit();
            // The constructor is given the path of the ffmpeg executable. A path that does not
            // exist throws FFMPEGNotFoundException, as the last test shows.
            var converter = new FlashConverter("/usr/bin/ffmpeg") { InputFile = input, OutputFile = Path.Combine(mDir, "out.flv") };
            // The output is half the input's width and height.
            converter.OutputSize = new System.Drawing.Size(32, 24);
            var completed = new ManualResetEventSlim();
            converter.Completed += s => completed.Set();

            converter.Run();

            Assert.True(completed.Wait(30000));
            Assert.True(new FileInfo(converter.OutputFile).Length > 0);
        }

        [Fact]
        public void FlashConverterRefusesAMissingFfmpeg()
        {
            Assert.Throws<FFMPEGNotFoundException>(() => new FlashConverter(Path.Combine(mDir, "no-ffmpeg")));
        }
    }
}
