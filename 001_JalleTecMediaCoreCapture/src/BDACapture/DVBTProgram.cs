/*
 * Holds the tuning and stream identifiers of one digital TV program as settable properties, with
 * -1 marking numeric IDs that are not yet known.
 */
using System;

namespace JalleTec.Media.Core.Capture.BDACapture
{
    public class DVBTProgram : ICloneable
    {
        private string mProviderNetworkName;

        public string ProviderNetworkName
        {
            get { return mProviderNetworkName; }
            set { mProviderNetworkName = value; }
        }

        private string mProviderName;

        public string ProviderName
        {
            get { return mProviderName; }
            set { mProviderName = value; }
        }

        private string mDescriptionName;

        public string DescriptionName
        {
            get { return mDescriptionName; }
            // Setting the description also overwrites Name, so whichever of the two is set last is
            // what ToString shows.
            set { mDescriptionName = value; Name = mDescriptionName; }
        }

        private string mDescriptionID;

        public string DescriptionID
        {
            get { return mDescriptionID; }
            set
            {
                mDescriptionID = value;
                // Expects "ONID:TSID", and any part that is missing or not an integer becomes -1:
                // "8916:4097" gives ONID 8916 and TSID 4097, while "8916" gives TSID -1 because
                // IDs[1] is out of range. A null value throws from Split before either parse.
                string[] IDs = mDescriptionID.Split(':');
                try
                {
                    ONID = int.Parse(IDs[0]);
                }
                catch (Exception)
                {
                    ONID = -1;
                }
                try
                {
                    TSID = int.Parse(IDs[1]);
                }
                catch (Exception)
                {
                    TSID = -1;
                }
            }
        }

        private int mBandwidth;

        public int BandWidth
        {
            get { return mBandwidth; }
            set { mBandwidth = value; }
        }

        private int mPcrPID;

        public int PcrPID
        {
            get { return mPcrPID; }
            set { mPcrPID = value; }
        }

        private int mVideoPID;

        public int VideoPID
        {
            get { return mVideoPID; }
            set { mVideoPID = value; }
        }

        private int mAudioPID;

        public int AudioPID
        {
            get { return mAudioPID; }
            set { mAudioPID = value; }
        }

        private string mName;

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        private int mFrequency;

        public int Frequency
        {
            get { return mFrequency; }
            set { mFrequency = value; }
        }

        private int mONID;

        public int ONID
        {
            get { return mONID; }
            set { mONID = value; }
        }

        private int mSID;

        public int SID
        {
            get { return mSID; }
            set { mSID = value; }
        }

        private int mTSID;

        public int TSID
        {
            get { return mTSID; }
            set { mTSID = value; }
        }

        /// <summary>
        /// Frequency, ONID, SID and TSID start at -1, while bandwidth, the PIDs and the strings
        /// keep their defaults of 0 and null.
        /// </summary>
        public DVBTProgram()
        {
            Frequency = ONID = SID = TSID = -1;
        }

        /// <summary>
        /// TSID comes before SID in the parameter list; ONID and TSID are taken as given, not
        /// parsed from DescriptionID.
        /// </summary>
        public DVBTProgram(int aFrequency, int aONID, int aTSID, int aSID, string aName)
        {
            Frequency = aFrequency;
            ONID = aONID;
            SID = aSID;
            TSID = aTSID;
            Name = aName;
        }

        public override string ToString()
        {
            // Returns null when Name was never set.
            return Name;
        }

        public object Clone()
        {
            // Shallow copy; every field is an int or an immutable string, so the clone shares
            // nothing that either copy can change.
            return this.MemberwiseClone();
        }
    }
}
