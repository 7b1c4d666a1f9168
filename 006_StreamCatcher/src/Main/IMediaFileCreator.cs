using System;

namespace StreamCatcher.Main
{
    /// <summary>
    /// Signature for notifications that carry details of a new media file.
    /// </summary>
    public delegate void MediaFileCreatedDelegate(Object sender, MediaFileCreatedEventArgs e);

    public interface IMediaFileCreator
    {
        //raised when a new media file was written
        event MediaFileCreatedDelegate MediaFileCreated;
    }
}
