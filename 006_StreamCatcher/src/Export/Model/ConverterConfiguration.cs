/*
 * Holds the settings for one conversion run: video and audio settings objects, profile names,
 * output directory, file name, extension, media type, split size, a copy-only flag, a WMProfile
 * and switches for the video and audio tracks. Each value is a plain get/set property with no
 * checks. Clone gives a copy whose VideoSettings and AudioSettings come from their own Clone
 * methods, while every other field is copied as it stands by MemberwiseClone.
 */
using System;
using JalleTec.Media.Core.Base.Utils;
using StreamCatcher.Services;

namespace StreamCatcher.Export.Model
{
    /// <summary>
    /// Konfigurationsobjekt für den Converter
    /// </summary>
    public class ConverterConfiguration : ICloneable
    {
        //Video-Einstellungen
        private VideoSettings mVideoSettings;
        private AudioSettings mAudioSettings;

        private string mInputProfile;
        private string mOutputProfile;
        private string mOutputDirectory;
        private string mFileExtension;
        private MediaTypeConst mMediaType;
        private string mOutputFileName;
        private string mMediaName;
        private int mSplitFileSize;
        private bool mCopyOnly;
        private WMProfile mProfile;

        /// <summary>
        /// Both tracks start enabled; a caller has to set these to false to drop one.
        /// </summary>
        private bool mEnableVideo = true;
        private bool mEnableAudio = true;

        public bool CopyOnly {
            get {
                return mCopyOnly;
            }
            set {
                mCopyOnly = value;
            }
        }

        public int SplitFileSize
        {
            get { return mSplitFileSize; }
            set { mSplitFileSize = value; }
        }

        public JalleTec.Media.Core.Base.Utils.WMProfile Profile
        {
            get { return mProfile; }
            set { mProfile = value; }
        }


        public string MediaName
        {
            get { return mMediaName; }
            set { mMediaName = value; }
        }

        public string OutputFileName
        {
            get { return mOutputFileName; }
            set { mOutputFileName = value; }
        }
        

        public MediaTypeConst MediaType
        {
            get { return mMediaType; }
            set { mMediaType = value; }
        }
        /// <summary>
        /// Creates both settings objects so VideoSettings and AudioSettings are not null on a new
        /// instance, which Clone relies on.
        /// </summary>
        public ConverterConfiguration(){
            mVideoSettings = new VideoSettings();
            mAudioSettings = new AudioSettings();
        }

        public VideoSettings VideoSettings
        {
            get { return mVideoSettings; }
            set { mVideoSettings = value; }
        }

        public AudioSettings AudioSettings
        {
            get { return mAudioSettings; }
            set { mAudioSettings = value; }
        }

        public string InputProfile
        {
            get { return mInputProfile; }
            set { mInputProfile = value; }
        }

        public string OutputProfile
        {
            get { return mOutputProfile; }
            set { mOutputProfile = value; }
        }

        public string OutputDirectory
        {
            get { return mOutputDirectory; }
            set { mOutputDirectory = value; }
        }

        public string FileExtension
        {
            get { return mFileExtension; }
            set { mFileExtension = value; }
        }

        public bool EnableVideo
        {
            get { return mEnableVideo; }
            set { mEnableVideo = value; }
        }

        public bool EnableAudio
        {
            get { return mEnableAudio; }
            set { mEnableAudio = value; }
        }

        #region ICloneable Member

        /// <summary>
        /// The explicit ICloneable implementation forwards to the typed Clone, so both routes give
        /// the same copy.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return this.Clone();
        }

        public virtual ConverterConfiguration Clone()
        {
            // MemberwiseClone returns an object of the same runtime type, so the as cast yields a
            // non-null result here, also for subclasses.
            ConverterConfiguration config = this.MemberwiseClone() as ConverterConfiguration;
            
            // Without these two lines the copy and the original would share the same settings
            // objects, since MemberwiseClone copies only the references; a null VideoSettings or
            // AudioSettings throws a NullReferenceException here.
            config.VideoSettings = this.VideoSettings.Clone();
            config.AudioSettings = this.AudioSettings.Clone();

            return config;
        }
        #endregion
    }
}
