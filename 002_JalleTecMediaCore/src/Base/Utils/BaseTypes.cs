using System;
using System.Drawing;
using System.IO;

namespace JalleTec.Media.Core.Base.Utils
{
    public delegate void DSCompletedDelegate(object sender);

    public enum BitrateType
    {
        CBR = 0,
        /// <summary>
        /// Each long name is an alias with the same value, so both names compare equal.
        /// </summary>
        ConstantBitRate = CBR,
        VBR = 1,
        VariableBitRate = VBR
    }

    public enum EVPFResizeMode
    {
        Stretch = 0,
        /// <summary>
        /// Each E-prefixed name is an alias with the same value as the name above it.
        /// </summary>
        ELinearResizing = Stretch,
        KeepAspectRatio = 1,
        ESizeKeepingAspectRatio = KeepAspectRatio,
        EAdaptiveResizing = 2
    }

    public enum PinType
    {
        Unknown,
        Audio,
        Video
    }

    public enum PinConnectedStatus
    {
        Unconnected,
        Connected
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(double progress)
        {
            Progress = progress;
        }

        public double Progress { get; private set; }
    }

    public class BSEventArgs<T> : EventArgs
    {
        public BSEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }

    /// <summary>The area, frame rate and mouse settings of the screen-capture source.</summary>
    public class ScreenCaptureConfig
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int FPS { get; set; }

        public bool ShowMouse { get; set; }

        public bool Optimize { get; set; }
    }

    public static class BaseUtils
    {
        /// <summary>Creates the file and deletes it again, so an unwritable path throws here.</summary>
        public static void TouchAndDelete(string file)
        {
            // The stream is disposed before the delete, which would otherwise fail on the open
            // file. An existing file at the path is truncated and then deleted.
            File.Create(file).Dispose();
            File.Delete(file);
        }
    }

    public interface IGraphBase : IDisposable
    {
        void Run();

        void Pause();

        void Stop();

        event DSCompletedDelegate Completed;
    }

    public interface IDSGraphBase2 : IGraphBase
    {
    }
}
