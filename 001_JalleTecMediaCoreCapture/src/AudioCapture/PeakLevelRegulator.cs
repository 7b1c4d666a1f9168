/*
 * Lowers an audio input mixer's level step by step while reported peaks reach a limit, and tells
 * listeners about level changes and about the channel being disabled. The caller feeds peaks into
 * Regulate. Each call reads the mixer's live level, subtracts RegulationStep when the peak is at
 * or above MaxPeak and auto regulation is on, and raises MixLevelChanged when the level differs
 * from the one remembered last time. MixLevel works in percent (0–100) and maps it onto the
 * mixer's 0.0–1.0 scale. Swapping Mixer disables the old mixer and enables the new one.
 */
using System;
using JalleTec.Media.Core.Base.Utils;
using DirectShowLib;

namespace JalleTec.Media.Core.Capture.AudioCapture
{
	public class PeakLevelRegulator
	{
		private IAMAudioInputMixer mMixer;
		/// <summary>
		/// Amount removed from the 0.0–1.0 level per regulating call; 0.003 is three tenths of a
		/// percent on the MixLevel scale.
		/// </summary>
		private double mRegulationStep = 0.003;
		private int mMaxPeak;
		private bool mAutoRegulation = true;
		/// <summary>
		/// Level on the 0.0–1.0 scale as last seen by Regulate or set through MixLevel; Regulate
		/// compares against it to decide whether to raise MixLevelChanged.
		/// </summary>
		private double mMixLevelAtLastRegulation;

		public event EventHandler<BSEventArgs<int>> MixLevelChanged;

		/// <summary>
		/// Raised when the MixChannel (pMixer in the .ctor) gets deactivated.
		/// </summary>
		public event EventHandler<EventArgs> MixChannelDeactivated;

		public PeakLevelRegulator(IAMAudioInputMixer pMixer, int pMaxPeak)
		{
			this.mMixer = pMixer;
			// The mixer is enabled on construction, so pMixer must not be null here even though
			// the Mixer setter accepts null later.
			this.mMixer.put_Enable(true);

			this.mMaxPeak = pMaxPeak;
		}

		public int MaxPeak
		{
			get
			{
				return this.mMaxPeak;
			}
			set
			{
				this.mMaxPeak = value;
			}
		}

		public double RegulationStep
		{
			get
			{
				return this.mRegulationStep;
			}
			set
			{
				mRegulationStep = value;
			}
		}

		public bool AutoRegulation
		{
			get
			{
				return this.mAutoRegulation;
			}
			set
			{
				this.mAutoRegulation = value;
				// Turning regulation on reports the mixer's current level to listeners; turning it
				// off reports nothing.
				if (this.mAutoRegulation)
				{
					FireMixLevelChanged();
				}
			}
		}

		public IAMAudioInputMixer Mixer
		{
			get
			{
				return this.mMixer;
			}
			set
			{
				// With a null mixer, Regulate and FireMixLevelChanged do nothing.
				if (this.mMixer != null)
				{
					this.mMixer.put_Enable(false);
				}

				this.mMixer = value;

				if (this.mMixer != null)
				{
					this.mMixer.put_Enable(true);
				}

				FireMixLevelChanged();
			}
		}

		public int MixLevel
		{
			get
			{
				// Reads the cached value, not the mixer; for example 0.5 becomes 50.
				return Convert.ToInt32(mMixLevelAtLastRegulation * 100);
			}
			set
			{
				// For example 40 writes 0.4 to the mixer; the cache is updated even when no mixer
				// is set.
				if (value >= 0 && value <= 100)
				{
					if (mMixer != null)
					{
						mMixer.put_MixLevel(Convert.ToDouble(value) / 100);
					}
					mMixLevelAtLastRegulation = Convert.ToDouble(value) / 100;
				}
				else
				{
					throw new ArgumentOutOfRangeException("Level must be between 0 and 100");
				}
			}
		}

		private void FireMixLevelChanged()
		{
			if ((MixLevelChanged != null) && (mMixer != null))
			{
				double tCurrentMixLevel;
				// The event carries the mixer's live level in percent, not the cached field.
				mMixer.get_MixLevel(out tCurrentMixLevel);

				MixLevelChanged.Invoke(this, new BSEventArgs<int>(Convert.ToInt32(tCurrentMixLevel * 100)));
			}
		}

		private void CheckMixChannelActivated()
		{
			if (mMixer != null)
			{
				bool tEnabled;
				mMixer.get_Enable(out tEnabled);
				if (!tEnabled)
				{
					if (MixChannelDeactivated != null)
					{
						MixChannelDeactivated.Invoke(this, new EventArgs());
					}
				}
			}
		}

		public void Regulate(int pCurrentPeak)
		{
			if (mMixer != null)
			{
				CheckMixChannelActivated();

				double tOldMixLevel;
				mMixer.get_MixLevel(out tOldMixLevel);

				if (pCurrentPeak >= mMaxPeak && mAutoRegulation)
				{
					// For example a level of 0.5 with the default step becomes 0.497.
					tOldMixLevel -= mRegulationStep;

					mMixer.put_MixLevel(tOldMixLevel);
				}
				// The mixer is read on every call, so level changes made outside this class are
				// also reported here. The event fires before the cache is updated.
				if (tOldMixLevel != mMixLevelAtLastRegulation)
				{
					FireMixLevelChanged();

					mMixLevelAtLastRegulation = tOldMixLevel;
				}
			}
		}
	}
}
