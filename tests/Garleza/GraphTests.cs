using System;
using System.Collections;
using System.Threading;
using DirectShowNative;
using Garleza.Capture;
using Garleza.Devices;
using Garleza.Encoder;
using Garleza.Helpers;
using Garleza.Player;
using Garleza.Utilities;
using Xunit;

namespace GarlezaTests
{
    public class GraphTests
    {
        public GraphTests()
        {
            Filters.Install();
        }

        [Fact]
        public void PlayerRunsPausesStopsAndEndsItsWorkerWhenDisposed()
        {
            GenericPlayer player = new GenericPlayer();
            int started = 0, stopped = 0;
            player.WorkerStarted += () => Interlocked.Increment(ref started);
            player.WorkerStopped += () => Interlocked.Increment(ref stopped);
            try
            {
                player.Run();
                Filters.WaitFor(() => player.GetGraphState(0) == tGraphState.graphRunning, "running");
                player.Pause();
                Filters.WaitFor(() => player.GetGraphState(0) == tGraphState.graphPaused, "paused");
                player.Stop();
                Filters.WaitFor(() => player.GetGraphState(0) == tGraphState.graphStopped, "stopped");
            }
            finally
            {
                player.Dispose();
            }
            // Gives the worker time to end after Dispose, so a second start or stop would be
            // counted.
            Thread.Sleep(300);
            Assert.Equal(1, started);
            Assert.Equal(1, stopped);
        }

        [Fact]
        public void PlayerAtTheEndOfItsSourceRewindsAndStopsOrPlaysAgainWhenLooping()
        {
            GenericPlayer player = new GenericPlayer();
            int completed = 0;
            player.Completed += () => Interlocked.Increment(ref completed);
            try
            {
                player.AddFilter(new Filter(ref Filters.ShortSource), "source");
                player.Run();
                // At the end the player rewinds: stopped, with the position back within 50 ms of
                // 0.
                Filters.WaitFor(() => completed == 1 && player.GetGraphState(0) == tGraphState.graphStopped, "stopped at the end");
                Assert.InRange(player.ToMediaSeeking().Position, 0, 50 * TimeSpan.TicksPerMillisecond);

                player.LoopPlayback = true;
                player.Run();
                // With looping each end raises Completed again; reaching 3 means it ended and
                // restarted at least twice more.
                Filters.WaitFor(() => completed >= 3, "played again");
                Assert.Equal(tGraphState.graphRunning, player.GetGraphState(0));
            }
            finally
            {
                player.Dispose();
            }
        }

        [Fact]
        public void EncoderBranchRunsStopsAndIsResetWithItsFilters()
        {
            EncoderGraph encoder = new EncoderGraph();
            int stopped = 0;
            encoder.WorkerStopped += () => Interlocked.Increment(ref stopped);
            try
            {
                Connection branch = encoder.CreateBranch(new Filter(ref Filters.Source), new ArrayList { new Filter(ref Filters.Transform) },
                    new Filter(ref Filters.Renderer), null);
                Assert.NotNull(branch);
                Assert.True(branch.IsConnected);
                Assert.Equal("transform", ((Filter)Assert.Single(branch.IntermediateFilterList)).Name);

                encoder.Start();
                Filters.WaitFor(() => encoder.GetGraphState(0) == tGraphState.graphRunning, "running");
                encoder.Stop();
                Filters.WaitFor(() => encoder.GetGraphState(0) == tGraphState.graphStopped, "stopped");

                // ResetGraph must remove every filter, including those of the branch.
                encoder.ResetGraph();
                ArrayList filters = new ArrayList();
                encoder.GetFilterList(filters);
                Assert.Empty(filters);
            }
            finally
            {
                encoder.Dispose();
            }
            // Stop and Dispose both ran, yet the worker must report stopping only once.
            Assert.Equal(1, stopped);
        }

        class CameraGraph : CaptureGraph
        {
            public CameraGraph(Device device) : base(device)
            {
            }

            Pin CameraPin(int index)
            {
                return (Pin)new Device(Filters.CameraName).BindFilter().GetOutputPinList()[index];
            }

            protected override void BuildPreviewGraph()
            {
                Assert.NotNull(Connection.CreateNewConnection(this, CameraPin(1), new ArrayList(), new Filter(ref Filters.Renderer), null));
            }

            protected override void BuildCaptureGraph()
            {
                Assert.NotNull(Connection.CreateNewConnection(this, CameraPin(0), new ArrayList { new Filter(ref Filters.Transform) },
                    new Filter(ref Filters.Renderer), null));
            }
        }

        [Fact]
        public void CaptureGraphPreviewsCapturesAndDrivesTheDeviceTransport()
        {
            Device camera = new Device(Filters.CameraName);
            Assert.Equal("Camera", camera.FriendlyName);
            CameraGraph graph = new CameraGraph(camera);
            int captures = 0, stopped = 0;
            graph.CaptureStarting += () => Interlocked.Increment(ref captures);
            graph.WorkerStopped += () => Interlocked.Increment(ref stopped);
            try
            {
                ArrayList filters = new ArrayList();
                graph.GetFilterList(filters);
                // Construction already builds both branches: the camera, the preview renderer, the
                // capture transform and its renderer make 4.
                Assert.Equal(4, filters.Count);

                graph.PreviewRun();
                Filters.WaitFor(() => graph.GetGraphState(0) == tGraphState.graphRunning, "previewing");
                // Running the preview also drives the device transport to play; pausing freezes it
                // and stopping stops it.
                Assert.Equal(ExtTransport.tModes.PlayMode, camera.ToExtTransport().Mode);
                graph.PreviewPause();
                Filters.WaitFor(() => graph.GetGraphState(0) == tGraphState.graphPaused, "paused");
                Assert.Equal(ExtTransport.tModes.FreezeMode, camera.ToExtTransport().Mode);

                // Capture from 0 with long.MaxValue as the end, so it runs until stopped.
                graph.CaptureStart(0, long.MaxValue);
                Filters.WaitFor(() => captures == 1 && graph.GetGraphState(0) == tGraphState.graphRunning, "capturing");
                graph.CaptureStop();
                // Stopping the capture must leave the preview running; the wait lets a wrong stop
                // show up before the assert.
                Thread.Sleep(300);
                Assert.Equal(tGraphState.graphRunning, graph.GetGraphState(0));

                graph.PreviewStop();
                Filters.WaitFor(() => graph.GetGraphState(0) == tGraphState.graphStopped, "stopped");
                Assert.Equal(ExtTransport.tModes.StopMode, camera.ToExtTransport().Mode);
                unsafe
                {
                    // The preview pin is stopped now: it delivers from never until time 0.
                    Garleza.IPin* preview = (Pin)camera.BindFilter().GetOutputPinList()[1];
                    // Reaches the object behind the COM pointer to read the stream times set on
                    // the pin.
                    PinObject pin = (PinObject)ComObject.Target(*(IntPtr*)preview);
                    Assert.Equal(long.MaxValue, pin.StreamStart);
                    Assert.Equal(0, pin.StreamStop);
                }
            }
            finally
            {
                graph.Dispose();
            }
            Assert.Equal(1, stopped);
        }
    }
}
