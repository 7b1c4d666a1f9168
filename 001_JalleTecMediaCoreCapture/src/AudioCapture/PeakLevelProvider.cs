/*
 * Measures the live input level of a DirectShow audio device by opening the matching DirectSound
 * capture device and recording into a one-second ring buffer. Init builds a fixed format, the
 * buffer and sixteen evenly spaced notification points, and Run must follow it to start recording
 * and the background thread. Each time a notification fires, that thread reads the chunk just
 * filled, finds its largest sample and raises PeakLevelChanged. Dispose stops the buffer under the
 * same lock the reader takes, then wakes the thread so it can exit.
 */
using System;
using System.Threading;
using Microsoft.DirectX.DirectSound;
using JalleTec.Media.Core.Base.Utils;
using DirectShowLib;

namespace JalleTec.Media.Core.Capture.AudioCapture
{
    public class PeakLevelProvider : IDisposable
    {
        /// <summary>
        /// Number of notification points per buffer; the buffer is split into this many equal
        /// chunks, and each chunk yields one peak measurement.
        /// </summary>
        public const int mNumberNotifications = 16;
        public Microsoft.DirectX.DirectSound.Capture mCaptureDevice = null;
        private WaveFormat mFormat;
        private bool mFormatInitialized = false;
        public int mCaptureBufferSize = 0;
        public int mNotifySize = 0;
        public CaptureBuffer mCaptureBuffer = null;
        public BufferPositionNotify[] mPositionNotify = new BufferPositionNotify[mNumberNotifications];
        public AutoResetEvent mNotificationEvent = null;
        public Notify mApplicationNotify = null;
        private volatile bool mRunning = false;
        private Thread mNotifyThread = null;
        private int mCurrentPeak = 0;
        private bool enabled = true;
        public event EventHandler<BSEventArgs<int>> PeakLevelChanged;

        public PeakLevelProvider(DsDevice device)
        {
            if (device != null)
            {
                //Get the associating device for Directsound
                CaptureDevicesCollection col = new CaptureDevicesCollection();
                // Picks the DirectSound device whose description contains the DirectShow device
                // name; the loop does not stop at a match, so the last matching entry wins. With a
                // null device nothing is opened, no buffer is ever created and Run does nothing.
                foreach (DeviceInformation info in col)
                {
                    if (info.Description.Contains(device.Name))
                    {
                        mCaptureDevice = new Microsoft.DirectX.DirectSound.Capture(info.DriverGuid);
                    }
                }
                // A non-null device with no matching entry is an error rather than a silent no-op.
                if (mCaptureDevice == null)
                {
                    throw new Exception(device.Name + " was not found in CaptureDeviceCollection");
                }
            }
        }

        /// <summary>
        /// Must precede Run, which does nothing until a capture buffer exists; the format is built
        /// only once, but the buffer and notifications are rebuilt on every call.
        /// </summary>
        public void Init()
        {
            if (!mFormatInitialized)
            {
                InitWaveFormat();
            }
            InitCaptureBuffer();
            InitNotifications();
        }

        public void Run()
        {
            // Guarded so a second call while running does not start another thread.
            if (!mRunning && (mCaptureBuffer != null))
            {
                mCaptureBuffer.Start(true);
                mNotifyThread = new Thread(WaitThread);
                mNotifyThread.Name = "Notify Thread";
                // Set before the thread starts so its loop condition is already true on entry.
                mRunning = true;
                mNotifyThread.Start();
            }
        }

        /// <summary>
        /// Largest positive sample value for the format: 255 for 8 bits, otherwise 2^15 - 1 =
        /// 32767; since InitWaveFormat always chooses 16 bits, this returns 32767.
        /// </summary>
        public int MaxPeak
        {
            get
            {
                if (!mFormatInitialized)
                {
                    InitWaveFormat();
                }
                if (mFormat.BitsPerSample == 8)
                {
                    return Convert.ToInt32(Math.Pow(2, 8) - 1);
                }
                else
                {
                    return Convert.ToInt32(Math.Pow(2, 15) - 1);
                }
            }
        }

        /// <summary>
        /// When false, the thread still wakes on each notification but skips the peak read and the
        /// event.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }
        #region Private Methods

        private void InitWaveFormat()
        {
            mFormat = new WaveFormat();
            mFormat.SamplesPerSecond = 44100;
            mFormat.BitsPerSample = 16;
            mFormat.Channels = 2;
            mFormat.FormatTag = WaveFormatTag.Pcm;
            //Calculate blockalign, aka the number of bytes pr sample, 
            //and the average bytes pr second, aka, the average size of 1msec.
            mFormat.BlockAlign = Convert.ToInt16(mFormat.Channels * (mFormat.BitsPerSample / 8));
            // With the fixed format, BlockAlign is 2 channels × 2 bytes = 4, so this gives 4 ×
            // 44100 = 176400 bytes per second.
            mFormat.AverageBytesPerSecond = mFormat.BlockAlign * mFormat.SamplesPerSecond;
            mFormatInitialized = true;
        }

        private void InitCaptureBuffer()
        {
            CaptureBufferDescription desc = new CaptureBufferDescription();
            //Have the Capturebuffer store 1second of audio data
            mCaptureBufferSize = mFormat.AverageBytesPerSecond;
            //Calculate the size of the notification
            mNotifySize = mCaptureBufferSize / mNumberNotifications;
            // With the fixed format this is 176400 bytes in total, split into 16 chunks of 11025
            // bytes.
            desc.BufferBytes = mCaptureBufferSize;
            desc.Format = mFormat;
            //Create the capturebuffer
            if (mCaptureDevice != null)
                mCaptureBuffer = new CaptureBuffer(desc, mCaptureDevice);
        }

        private void InitNotifications()
        {
            if (mCaptureBuffer != null)
            {
                mNotificationEvent = new AutoResetEvent(false);
                mApplicationNotify = new Notify(mCaptureBuffer);
                for (int i = 0; i < mNumberNotifications; i++)
                {
                    // Each point sits on the last byte of its chunk (11024, 22049, ... 176399), so
                    // an event fires as each chunk is completely written; all points share one
                    // auto-reset event, so the thread cannot tell which chunk fired.
                    mPositionNotify[i].Offset = mNotifySize * (i + 1) - 1;
                    mPositionNotify[i].EventNotifyHandle = mNotificationEvent.Handle;
                }
                mApplicationNotify.SetNotificationPositions(mPositionNotify);
            }
        }

        private void WaitThread()
        {
            try
            {
                while (mRunning)
                {
                    //The notifications are positioned within the capturebuffer
                    //Waits for a specific notifcation to be raised
                    mNotificationEvent.WaitOne(-1, true);
                    // Checked again after waking because Dispose clears the flag and sets the
                    // event only to unblock this wait.
                    if (!mRunning)
                    {
                        break;
                    }
                    if (enabled)
                    {
                        CalculatePeakLevel();
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception ends the thread after it is written to the console.
                Console.WriteLine("!!! " + e.Message + "\n" + e.StackTrace);
            }
        }

        private void CalculatePeakLevel()
        {
            if (mCaptureBuffer != null)
            {
                lock (mCaptureBuffer)
                {
                    // Repeated inside the lock because Dispose may null the field between the
                    // outer check and acquiring the lock.
                    if (mCaptureBuffer != null)
                    {
                        //Find the position of the last notification
                        int capturePos, cursor;
                        // The second value is the read position: the data before it is captured, so
                        // the chunk just notified ends there. Its size is given in bytes.
                        mCaptureBuffer.GetCurrentPosition(out capturePos, out cursor);
                        // Steps back one chunk from the read position, wrapping around the ring:
                        // read position 11025 gives 0, and read position 0 gives 0 - 11025 +
                        // 176400 = 165375.
                        cursor = (cursor - mNotifySize + mCaptureBufferSize) % mCaptureBufferSize;
                        mCurrentPeak = 0;
                        //Only 16 bit is allowed so no point in calculating 8bit.
                        foreach (Int16 i in mCaptureBuffer.Read(cursor, typeof(Int16), LockFlag.None, mNotifySize / sizeof(Int16)))
                        {
                            if (i > mCurrentPeak)
                            {
                                mCurrentPeak = i;
                            }
                        }
                    }
                }
                // Raised on the notify thread after the lock is released, once per notification
                // while enabled, even when the peak is unchanged.
                if (PeakLevelChanged != null)
                {
                    PeakLevelChanged(this, new BSEventArgs<int>(mCurrentPeak));
                }
            }
        }

        public void Dispose()
        {
            if (mCaptureBuffer != null)
            {
                // Takes the same lock as CalculatePeakLevel so the buffer is not stopped and
                // disposed during a read.
                lock (mCaptureBuffer)
                {
                    mCaptureBuffer.Stop();
                    mCaptureBuffer.Dispose();
                    mCaptureBuffer = null;
                }
            }
            // The thread is signalled only if Run started it; clearing the flag before setting the
            // event makes the woken loop exit instead of reading.
            if (mNotifyThread != null)
            {
                mRunning = false;
                mNotificationEvent.Set();
            }
            if (mApplicationNotify != null)
            {
                mApplicationNotify.Dispose();
                mApplicationNotify = null;
            }
        }
        #endregion
    }
}
