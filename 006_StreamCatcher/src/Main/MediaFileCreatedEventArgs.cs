/*
 * Carries the MediaFileInfo of a newly created media file to handlers of a file-created event.
 */
namespace StreamCatcher.Main
{
    public class MediaFileCreatedEventArgs
    {
        private MediaFileInfo mMediaInfo;

        public MediaFileInfo MediaInfo
        {
            get { return mMediaInfo; }
            set { mMediaInfo = value; }
        }

        public MediaFileCreatedEventArgs(MediaFileInfo mediaInfo)
        {
            MediaInfo = mediaInfo;
        }
    }
}
