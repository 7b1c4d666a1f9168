using System;

namespace JalleTec.Media.Core.Base.Utils.MediaAnalyzer
{
    /// <summary>The kinds of media (containers and sources) that profiles are registered for.</summary>
    public static class MediaDescriptorIDs
    {
        public static Guid Mpeg1 { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000001"); } }
        public static Guid VCD { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000002"); } }
        public static Guid Mpeg2 { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000003"); } }
        public static Guid SVCD { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000004"); } }
        public static Guid DVD { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000005"); } }
        public static Guid Mp3 { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000006"); } }
        public static Guid Wav { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000007"); } }
        public static Guid Capture { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000008"); } }
        public static Guid WebCamCapture { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-000000000009"); } }
        public static Guid Flash { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-00000000000a"); } }
        public static Guid Uncompressed { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-00000000000b"); } }
        public static Guid VideoRender { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-00000000000c"); } }
        public static Guid Asf { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-00000000000d"); } }
        public static Guid Avi { get { return new Guid("8e1b6f10-2b51-4c5e-9a41-00000000000e"); } }
    }

    /// <summary>The stream types, as DirectShow media subtypes; NoAudio and NoVideo stand for a missing stream.</summary>
    public static class StreamDescriptorIDs
    {
        public static Guid Mpeg1Audio { get { return new Guid("00000050-0000-0010-8000-00aa00389b71"); } }
        public static Guid Mpeg1Video { get { return new Guid("e436eb81-524f-11ce-9f53-0020af0ba770"); } }
        public static Guid Mpeg2Audio { get { return new Guid("e06d802b-db46-11cf-b4d1-00805f6cbbea"); } }
        public static Guid Mpeg2Video { get { return new Guid("e06d8026-db46-11cf-b4d1-00805f6cbbea"); } }
        public static Guid Mp3 { get { return new Guid("00000055-0000-0010-8000-00aa00389b71"); } }
        public static Guid UncompressedAudio { get { return new Guid("00000001-0000-0010-8000-00aa00389b71"); } }
        public static Guid UncompressedVideo { get { return new Guid("e436eb7d-524f-11ce-9f53-0020af0ba770"); } }
        public static Guid H263 { get { return new Guid("33363248-0000-0010-8000-00aa00389b71"); } }
        public static Guid WMV { get { return new Guid("33564d57-0000-0010-8000-00aa00389b71"); } }
        public static Guid WMA { get { return new Guid("00000161-0000-0010-8000-00aa00389b71"); } }
        public static Guid AudioCapture { get { return new Guid("8e1b6f10-2b51-4c5e-9a42-000000000001"); } }
        public static Guid BsScreenCapture { get { return new Guid("8e1b6f10-2b51-4c5e-9a42-000000000002"); } }
        public static Guid NoAudio { get { return Guid.Empty; } }
        public static Guid NoVideo { get { return Guid.Empty; } }
    }
}
