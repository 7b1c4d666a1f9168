/*
 * Enumerates three media kinds: video, audio and image.
 */
namespace StreamCatcher.Services
{
    public enum MediaTypeConst { Video, Audio, Image };
}
