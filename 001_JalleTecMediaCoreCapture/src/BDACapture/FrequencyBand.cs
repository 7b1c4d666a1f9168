using System;

namespace JalleTec.Media.Core.Capture.BDACapture {
    /// <summary> Represents a range of frequencies used for RF transmissions. </summary>
    public class FrequencyBand {
        /// <summary> Name of frequency band. </summary>
        private String mName;
        /// <summary> Lower limit of frequency band in KHz. </summary>
        private int mLowerLimit;
        /// <summary> Upper limit of frequency band in KHz. </summary>
        private int mUpperLimit;
        /// <summary> Width of a channel within the frequency band in KHz. </summary>
        private int mChannelWidth;

        /// <summary> Gets or sets the name of the frequency band. </summary>
        public String Name { get { return mName; } set { mName = value; } }
        /// <summary> Gets or sets the lower limit of the frequency band. </summary>
        public int LowerLimit { get { return mLowerLimit; } set { mLowerLimit = value; } }
        /// <summary> Gets or sets the upper limit of the frequency band. </summary>
        public int UpperLimit { get { return mUpperLimit; } set { mUpperLimit = value; } }
        /// <summary> Gets or sets the width of a channel within the frequency band. </summary>
        public int ChannelWidth { get { return mChannelWidth; } set { mChannelWidth = value; } }

        /// <summary>
        /// All values are stored as given, with no check that the lower limit is below the upper
        /// one or that the channel width is positive.
        /// </summary>
        public FrequencyBand(String aName, int aLowerLimit, int aUpperLimit, int aChannelWidth) {
            mName = aName;
            // Limits and width are in KHz, so an int reaches about 2.1 billion KHz, far above any
            // RF band.
            mLowerLimit = aLowerLimit;
            mUpperLimit = aUpperLimit;
            mChannelWidth = aChannelWidth;
        }
    }
}
