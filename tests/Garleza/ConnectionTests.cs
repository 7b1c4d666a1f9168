using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garleza;
using Garleza.Helpers;
using Garleza.Helpers.Decoders;
using Garleza.Helpers.Demultiplexers;
using Garleza.Player;
using Garleza.Utilities;
using Xunit;

namespace GarlezaTests
{
    /// <summary>
    /// Unsafe because the tests build native media type structs on the stack and pass their
    /// addresses to MediaType.
    /// </summary>
    public unsafe class ConnectionTests
    {
        static readonly Guid FormatVideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
        static readonly Guid FormatVideoInfo2 = new Guid("f72a76a0-eb0a-11d0-ace4-0000c0cc16ba");
        static readonly Guid FormatMpeg2Video = new Guid("e06d80e3-db46-11cf-b4d1-00805f6cbbea");

        public ConnectionTests()
        {
            Filters.Install();
        }

        /// <summary>
        /// Copies the Guid bits straight into the native _GUID, relying on both having the same
        /// 16-byte layout.
        /// </summary>
        static _GUID Native(Guid guid)
        {
            _GUID native;
            *(Guid*)&native = guid;
            return native;
        }

        [Fact]
        public void AFailedLinkUndoesTheChainAndAMediaTypeChoosesThePins()
        {
            Graph graph = new Graph();
            Filter source = new Filter(ref Filters.Source);
            // The transform's video output cannot feed the audio renderer, so the whole chain
            // fails and returns null; the assert below checks the source pin was disconnected
            // again.
            Assert.Null(Connection.CreateNewConnection(graph, source, new ArrayList { new Filter(ref Filters.Transform) },
                new Filter(ref Filters.AudioRenderer), null));
            Assert.False(((Pin)source.GetOutputPinList()[0]).IsConnected);

            // MediaType is given a pointer to this stack struct, so the struct must stay in scope
            // while the MediaType is used.
            _AMMediaType blank = new _AMMediaType();
            using (MediaType audio = new MediaType(&blank))
            {
                audio.MajorType = Filters.Audio;
                Assert.Equal(Filters.Audio, audio.MajorType);
                // With an audio major type the video source and the video renderer have no pins
                // that match, so no connection is made.
                Assert.Null(Connection.CreateNewConnection(graph, source, new ArrayList(), new Filter(ref Filters.Renderer), audio));
            }

            Pin rendererPin = (Pin)new Filter(ref Filters.Renderer).GetInputPinList()[0];
            // Pin-to-pin overload: with an empty filter list the two pins are linked directly and
            // nothing is inserted.
            Connection direct = Connection.CreateNewConnection(graph, (Pin)source.GetOutputPinList()[0], new ArrayList(), rendererPin, null);
            Assert.Empty(direct.IntermediateFilterList);
            Assert.Equal("renderer", direct.SinkPin.GetOwnerFilter().Name);
            direct.DisconnectFiltersInChain();
            Assert.False(direct.SourcePin.IsConnected);
        }

        [Fact]
        public void VideoDecoderReadsItsInputAndOutputFormats()
        {
            Graph graph = new Graph();
            CustomVideoDecoder decoder = new CustomVideoDecoder(ref Filters.Transform);

            // AvgTimePerFrame is in 100 ns units: 10,000,000 / 333667 ≈ 29.97 frames per second.
            tagVIDEOINFOHEADER2 input = new tagVIDEOINFOHEADER2 { dwBitRate = 4000000, AvgTimePerFrame = 333667, dwInterlaceFlags = 3 };
            _AMMediaType inputType = new _AMMediaType { majortype = Native(Filters.Video), formattype = Native(FormatVideoInfo2),
                cbFormat = sizeof(tagVIDEOINFOHEADER2), pbFormat = (byte*)&input };
            tagMPEG2VIDEOINFO output = new tagMPEG2VIDEOINFO();
            // A 16:9 picture aspect gives 16 / 9 ≈ 1.78.
            output.hdr.dwPictAspectRatioX = 16;
            output.hdr.dwPictAspectRatioY = 9;
            output.hdr.bmiHeader.biWidth = 720;
            // A negative height marks a top-down bitmap; the decoder is expected to report its
            // magnitude, 576.
            output.hdr.bmiHeader.biHeight = -576;
            _AMMediaType outputType = new _AMMediaType { majortype = Native(Filters.Video), formattype = Native(FormatMpeg2Video),
                cbFormat = sizeof(tagMPEG2VIDEOINFO), pbFormat = (byte*)&output };

            // Nothing is known before the input pin connects.
            Assert.Equal(0, decoder.BitRate);
            using (MediaType mt = new MediaType(&inputType))
                Assert.NotNull(Connection.CreateNewConnection(graph, new Filter(ref Filters.Source), new ArrayList(), decoder, mt));
            using (MediaType mt = new MediaType(&outputType))
                Assert.NotNull(Connection.CreateNewConnection(graph, decoder, new ArrayList(), new Filter(ref Filters.Renderer), mt));
            // The assert below still expects 4000000, so the rate must be taken when the pins
            // connect, not read later through pbFormat.
            input.dwBitRate = 0;

            Assert.Equal(4000000, decoder.BitRate);
            Assert.Equal(29.97, decoder.FrameRate);
            Assert.True(decoder.IsInterlaced);
            Assert.Equal(1.78, decoder.AspectRatio);
            Assert.Equal(720, decoder.VideoWidth);
            Assert.Equal(576, decoder.VideoHeight);

            // A plain video info header leaves its pixels-per-meter at 0; the picture gives the aspect.
            CustomVideoDecoder plain = new CustomVideoDecoder(ref Filters.Transform);
            tagVIDEOINFOHEADER picture = new tagVIDEOINFOHEADER();
            picture.bmiHeader.biWidth = 640;
            picture.bmiHeader.biHeight = 480;
            _AMMediaType pictureType = new _AMMediaType { majortype = Native(Filters.Video), formattype = Native(FormatVideoInfo),
                cbFormat = sizeof(tagVIDEOINFOHEADER), pbFormat = (byte*)&picture };
            // No media type here: only the output side is given a format.
            Assert.NotNull(Connection.CreateNewConnection(graph, new Filter(ref Filters.Source), new ArrayList(), plain, null));
            using (MediaType mt = new MediaType(&pictureType))
                Assert.NotNull(Connection.CreateNewConnection(graph, plain, new ArrayList(), new Filter(ref Filters.Renderer), mt));
            // 640 / 480 ≈ 1.33.
            Assert.Equal(1.33, plain.AspectRatio);
        }

        [Fact]
        public void PullDemuxerGroupsItsOutputPinsByProgram()
        {
            PullDemuxer demuxer = new PullDemuxer(ref Filters.Demuxer);
            Garleza.Helpers.Demultiplexers.Program[] programs = demuxer.ProgramList.Cast<Garleza.Helpers.Demultiplexers.Program>().ToArray();
            // Programs come in id order; program 1 has two pins (video and audio), program 2 one.
            Assert.Equal(new long[] { 1, 2 }, programs.Select(p => p.Id));
            Assert.Equal(new[] { 2, 1 }, programs.Select(p => p.PinList.Count));
        }

        /// <summary>
        /// Sends mouse input to the protected handlers: a nonzero delta is a wheel turn, Left a
        /// press, anything else a move with the left button held, that is a drag.
        /// </summary>
        class View : PlayerView
        {
            public void Mouse(MouseButtons button, int x, int y, int delta)
            {
                MouseEventArgs e = new MouseEventArgs(button, 1, x, y, delta);
                if (delta != 0)
                    OnMouseWheel(e);
                else if (button == MouseButtons.Left)
                    OnMouseDown(e);
                else
                    OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
            }
        }

        [Fact]
        public void ZoomedViewIsDraggedWithinItsBorders()
        {
            using (View view = new View())
            {
                // Zooming out from 1 leaves the zoom at 1.
                view.Mouse(MouseButtons.None, 0, 0, -120);
                Assert.Equal(1, view.Zoom);
                view.Mouse(MouseButtons.None, 0, 0, 120);
                view.Size = new Size(400, 300);
                Assert.Equal(2.1, view.Zoom);

                view.Mouse(MouseButtons.Left, 100, 100, 0);
                // Dragging from (100,100) to (50,70) moves the video by (-50,-30).
                view.Mouse(MouseButtons.None, 50, 70, 0);
                Assert.Equal(new Point(-50, -30), view.LeftTopVideoPosition);
                // This drag would push x above 0, past the left border, so x is held at 0 while y
                // stays -30.
                view.Mouse(MouseButtons.None, 250, 70, 0);
                Assert.Equal(new Point(0, -30), view.LeftTopVideoPosition);
            }
        }
    }
}
