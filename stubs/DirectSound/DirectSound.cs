// Stand-in for Managed DirectX 1.1 DirectSound capture (Microsoft.DirectX.DirectSound), a Windows
// sound device API that these machines do not have. It offers one capture device, the same
// stand-in sound card that the DirectShow stand-in lists; its capture buffer fills with silence
// in real time and signals the notification positions as the capture position passes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Microsoft.DirectX.DirectSound
{
    public enum WaveFormatTag { Pcm = 1 }

    [Flags]
    public enum LockFlag { None = 0 }

    public struct WaveFormat
    {
        public int SamplesPerSecond { get; set; }

        public short BitsPerSample { get; set; }

        public short Channels { get; set; }

        public WaveFormatTag FormatTag { get; set; }

        public short BlockAlign { get; set; }

        public int AverageBytesPerSecond { get; set; }
    }

    public struct BufferPositionNotify
    {
        public int Offset { get; set; }

        public IntPtr EventNotifyHandle { get; set; }
    }

    public struct DeviceInformation
    {
        public string Description { get; set; }

        public Guid DriverGuid { get; set; }
    }

    public class CaptureDevicesCollection : IEnumerable
    {
        internal static readonly DeviceInformation SoundCard =
            new DeviceInformation { Description = "Stand-in Sound Card", DriverGuid = new Guid("bdf35a00-b9ac-11d0-a619-00aa00a7c000") };

        public IEnumerator GetEnumerator()
        {
            return new[] { SoundCard }.GetEnumerator();
        }
    }

    public class Capture : IDisposable
    {
        public Capture(Guid driverGuid)
        {
            if (driverGuid != CaptureDevicesCollection.SoundCard.DriverGuid)
            {
                throw new ArgumentException("No capture device with driver " + driverGuid);
            }
        }

        public void Dispose() { }
    }

    public class CaptureBufferDescription
    {
        public int BufferBytes { get; set; }

        public WaveFormat Format { get; set; }
    }

    public class CaptureBuffer : IDisposable
    {
        private readonly byte[] mData;
        private readonly int mBytesPerSecond;
        private DateTime mStarted;
        private Timer mTimer;
        private long mLastPosition;

        public CaptureBuffer(CaptureBufferDescription description, Capture device)
        {
            mData = new byte[description.BufferBytes];
            mBytesPerSecond = description.Format.AverageBytesPerSecond;
            Positions = new BufferPositionNotify[0];
        }

        internal BufferPositionNotify[] Positions { get; set; }

        private long Captured
        {
            get { return mTimer == null ? mLastPosition : (long)((DateTime.UtcNow - mStarted).TotalSeconds * mBytesPerSecond); }
        }

        /// <summary>
        /// The looping argument is ignored and the capture position always wraps round the buffer,
        /// whereas DirectSound stops a buffer started without looping at its end.
        /// </summary>
        public void Start(bool looping)
        {
            mStarted = DateTime.UtcNow;
            mLastPosition = 0;
            mTimer = new Timer(Tick, null, 0, 10);
        }

        /// <summary>Signals each notification position that the capture position passed.</summary>
        private void Tick(object state)
        {
            long now = Captured;
            foreach (BufferPositionNotify n in Positions)
            {
                for (long lap = mLastPosition / mData.Length; lap <= now / mData.Length; lap++)
                {
                    long at = lap * mData.Length + n.Offset;
                    if (at >= mLastPosition && at < now)
                    {
                        using (var e = new EventWaitHandle(false, EventResetMode.AutoReset))
                        {
                            e.SafeWaitHandle = new SafeWaitHandle(n.EventNotifyHandle, false);
                            e.Set();
                        }
                    }
                }
            }
            mLastPosition = now;
        }

        public void GetCurrentPosition(out int capturePosition, out int readPosition)
        {
            capturePosition = (int)(Captured % mData.Length);
            // The read position here equals the capture position, whereas DirectSound reports a
            // read position that trails the capture position by the data not yet safe to read.
            readPosition = capturePosition;
        }

        public Array Read(int offset, Type returnedDataType, LockFlag flag, params int[] ranks)
        {
            Array result = Array.CreateInstance(returnedDataType, ranks[0]);
            int size = System.Runtime.InteropServices.Marshal.SizeOf(returnedDataType);
            int count = Math.Min(ranks[0] * size, mData.Length);
            var bytes = new byte[ranks[0] * size];
            for (int i = 0; i < count; i++)
            {
                bytes[i] = mData[(offset + i) % mData.Length];
            }
            Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
            return result;
        }

        public void Stop()
        {
            if (mTimer != null)
            {
                mLastPosition = Captured;
                mTimer.Dispose();
                mTimer = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }

    public class Notify : IDisposable
    {
        private readonly CaptureBuffer mBuffer;

        public Notify(CaptureBuffer buffer)
        {
            mBuffer = buffer;
        }

        public void SetNotificationPositions(BufferPositionNotify[] positions)
        {
            mBuffer.Positions = (BufferPositionNotify[])positions.Clone();
        }

        public void Dispose()
        {
            mBuffer.Positions = new BufferPositionNotify[0];
        }
    }
}
