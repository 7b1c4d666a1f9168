using System;
using System.Threading;
using DirectShowNative;
using Xunit;

namespace GarlezaTests
{
    /// <summary>The filters and the device the tests install in the DirectShow stand-in.</summary>
    static class Filters
    {
        /// <summary>
        /// Major types that pin media types are matched against when connecting.
        /// </summary>
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00aa00389b71");
        public static readonly Guid Audio = new Guid("73647561-0000-0010-8000-00aa00389b71");
        public static readonly Guid PinCategoryCapture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        public static readonly Guid PinCategoryPreview = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");

        /// <summary>
        /// Not readonly because the tests pass them by ref to the filter constructors.
        /// </summary>
        public static Guid Source = new Guid("6c7e1a40-0001-4c57-9a5e-0c4b2f0a1001");
        public static Guid ShortSource = new Guid("6c7e1a40-0002-4c57-9a5e-0c4b2f0a1001");
        public static Guid Transform = new Guid("6c7e1a40-0003-4c57-9a5e-0c4b2f0a1001");
        public static Guid Renderer = new Guid("6c7e1a40-0004-4c57-9a5e-0c4b2f0a1001");
        public static Guid AudioRenderer = new Guid("6c7e1a40-0005-4c57-9a5e-0c4b2f0a1001");
        public static Guid Demuxer = new Guid("6c7e1a40-0006-4c57-9a5e-0c4b2f0a1001");
        public static Guid Camera = new Guid("6c7e1a40-0007-4c57-9a5e-0c4b2f0a1001");
        public const string CameraName = "@device:pnp:camera";

        /// <summary>
        /// Registration happens once here; Install is empty and only makes sure this runs before a
        /// test uses the filters.
        /// </summary>
        static Filters()
        {
            ComRegistry.RegisterFilter(Source, "source", 0, new PinInfo("out", true, Video));
            // 200 ms is 2,000,000 ticks; the end-of-source tests use this short source.
            ComRegistry.RegisterFilter(ShortSource, "short source", 200 * TimeSpan.TicksPerMillisecond, new PinInfo("out", true, Video));
            ComRegistry.RegisterFilter(Transform, "transform", 0, new PinInfo("in", false, Video), new PinInfo("out", true, Video));
            ComRegistry.RegisterFilter(Renderer, "renderer", 0, new PinInfo("in", false, Video));
            ComRegistry.RegisterFilter(AudioRenderer, "audio renderer", 0, new PinInfo("in", false, Audio));
            // ProgramId groups the demuxer's output pins: program 1 gets two, program 2 one.
            ComRegistry.RegisterFilter(Demuxer, "demuxer", 0, new PinInfo("in", false, Guid.Empty),
                new PinInfo("video 1", true, Video) { ProgramId = 1 }, new PinInfo("audio 1", true, Audio) { ProgramId = 1 },
                new PinInfo("video 2", true, Video) { ProgramId = 2 });
            ComRegistry.RegisterFilter(Camera, "camera", 0,
                new PinInfo("capture", true, Video) { Category = PinCategoryCapture },
                new PinInfo("preview", true, Video) { Category = PinCategoryPreview });
            ComRegistry.RegisterDevice(CameraName, "Camera", Camera, true);
        }

        public static void Install()
        {
        }

        /// <summary>
        /// Polls every 20 ms up to 150 times, about 3 s, then asserts once more so a success after
        /// the last poll still passes.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            for (int i = 0; i < 150 && !condition(); i++)
                Thread.Sleep(20);
            Assert.True(condition(), what);
        }
    }
}
