using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DirectShowLib;
using JalleTec.Media.Core.Base.Utils;

namespace JalleTec.Media.Core.Capture.AudioCapture
{
    /// <summary>
    /// The peak meter and mixer of the default audio device: a PeakLevelProvider measures the
    /// peaks, a PeakLevelRegulator lowers the active mixer channel when they are too high. Events
    /// are raised on the thread of Control where it has a handle.
    /// </summary>
    public class PeakLevelController : IDisposable
    {
        /// <summary>
        /// Name of the mixer channel that records what the device plays; DefaultMixerName prefers
        /// it.
        /// </summary>
        private const string StereoMix = "Stereo Mix";

        private static PeakLevelController mInstance;

        private PeakLevelProvider mProvider;
        private PeakLevelRegulator mRegulator;
        private readonly Dictionary<string, IAMAudioInputMixer> mMixers = new Dictionary<string, IAMAudioInputMixer>();
        private string mActiveMixer;
        private bool mAutoRegulation = true;

        private PeakLevelController()
        {
        }

        public event EventHandler<BSEventArgs<int>> PeakLevelChanged;

        public event EventHandler<BSEventArgs<int>> MixLevelChanged;

        public event EventHandler<BSEventArgs<string>> MixChannelChanged;

        public static PeakLevelController GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new PeakLevelController();
            }
            return mInstance;
        }

        public Control Control { get; set; }

        public bool IsWorking { get; private set; }

        public int MaxPeak
        {
            // Without a provider, one built with no device supplies the value, so MaxPeak can be
            // read before Run.
            get { return mProvider != null ? mProvider.MaxPeak : new PeakLevelProvider(null).MaxPeak; }
        }

        public string[] AllMixerChannelNames
        {
            // A copy, so changing the returned array leaves the channel table as it is.
            get { return new List<string>(mMixers.Keys).ToArray(); }
        }

        /// <summary>Stereo Mix where the device has it, so what is played is recorded; else the first channel.</summary>
        public string DefaultMixerName
        {
            get
            {
                if (mMixers.ContainsKey(StereoMix))
                {
                    return StereoMix;
                }
                // With no Stereo Mix, the first key in dictionary order is used; no channels gives
                // null, which ActiveMixer ignores.
                foreach (string name in mMixers.Keys)
                {
                    return name;
                }
                return null;
            }
        }

        public string ActiveMixer
        {
            get { return mActiveMixer; }
            set
            {
                IAMAudioInputMixer mixer;
                // Null, unknown names and the current channel are ignored, and then no
                // MixChannelChanged is raised.
                if (value == null || !mMixers.TryGetValue(value, out mixer) || value == mActiveMixer)
                {
                    return;
                }
                mActiveMixer = value;
                // The regulator is created once and later switches only swap its mixer, so its
                // handlers are never attached twice.
                if (mRegulator == null)
                {
                    mRegulator = new PeakLevelRegulator(mixer, MaxPeak);
                    mRegulator.AutoRegulation = mAutoRegulation;
                    mRegulator.MixLevelChanged += (s, e) => Raise(MixLevelChanged, e);
                    // Reports the channel that is active when the event fires, not the one the
                    // regulator was created with.
                    mRegulator.MixChannelDeactivated += (s, e) => Raise(MixChannelChanged, new BSEventArgs<string>(mActiveMixer));
                }
                else
                {
                    mRegulator.Mixer = mixer;
                }
                Raise(MixChannelChanged, new BSEventArgs<string>(value));
            }
        }

        public bool AutoRegulation
        {
            get { return mAutoRegulation; }
            set
            {
                // Kept here as well, so a value set before a channel is active reaches the
                // regulator when it is created.
                mAutoRegulation = value;
                if (mRegulator != null)
                {
                    mRegulator.AutoRegulation = value;
                }
            }
        }

        public int MixLevel
        {
            // Reads 0 and ignores writes until a channel is active.
            get { return mRegulator != null ? mRegulator.MixLevel : 0; }
            set
            {
                if (mRegulator != null)
                {
                    mRegulator.MixLevel = value;
                }
            }
        }

        /// <summary>Opens the default audio device, its mixer channels and the peak measurement.</summary>
        public void Run()
        {
            // Runs once; only Dispose clears mProvider and allows another Run.
            if (mProvider != null)
            {
                return;
            }
            DsDevice device = GlobalSettings.GetInstance().DefaultAudioDevice;
            mProvider = new PeakLevelProvider(device);
            mProvider.Init();
            mProvider.PeakLevelChanged += Provider_PeakLevelChanged;
            if (device != null)
            {
                Guid iid = typeof(IBaseFilter).GUID;
                object filter;
                device.Mon.BindToObject(null, null, ref iid, out filter);
                // Only input pins that implement IAMAudioInputMixer become channels, keyed by pin
                // name; a repeated name keeps the last pin.
                foreach (IPin pin in DsUtils.GetDSPinList((IBaseFilter)filter, PinDirection.Input))
                {
                    PinInfo info;
                    pin.QueryPinInfo(out info);
                    if (pin is IAMAudioInputMixer)
                    {
                        mMixers[info.name] = (IAMAudioInputMixer)pin;
                    }
                }
            }
            // With no device or no mixer pin the name is null, so no regulator is created and
            // MixLevel stays 0.
            ActiveMixer = DefaultMixerName;
        }

        public void StartPeakLevelProvider()
        {
            if (mProvider != null)
            {
                mProvider.Enabled = true;
                mProvider.Run();
                IsWorking = true;
            }
        }

        public void StopPeakLevelProvider()
        {
            if (mProvider != null)
            {
                mProvider.Enabled = false;
            }
            IsWorking = false;
        }

        private void Provider_PeakLevelChanged(object sender, BSEventArgs<int> e)
        {
            if (mRegulator != null)
            {
                // The regulator sees each peak before the listeners do.
                mRegulator.Regulate(e.Data);
            }
            Raise(PeakLevelChanged, e);
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler == null)
            {
                return;
            }
            // BeginInvoke does not wait, so the measuring thread is not held up by the window;
            // without a handle, handlers run on the calling thread.
            if (Control != null && Control.IsHandleCreated && Control.InvokeRequired)
            {
                Control.BeginInvoke(handler, this, args);
            }
            else
            {
                handler(this, args);
            }
        }

        public void Dispose()
        {
            if (mProvider != null)
            {
                mProvider.Dispose();
                mProvider = null;
            }
            // mInstance is kept, so GetInstance keeps returning this object, and Run can start it
            // again.
            mRegulator = null;
            mMixers.Clear();
            mActiveMixer = null;
            IsWorking = false;
            // The windows that listened are gone with the controller.
            PeakLevelChanged = null;
            MixLevelChanged = null;
            MixChannelChanged = null;
        }
    }
}
