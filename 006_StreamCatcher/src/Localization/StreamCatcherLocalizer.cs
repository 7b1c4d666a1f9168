/*
 * Resolves UI text by key through a LanguageFileReader created for a given language, and adds
 * fixed shortcuts that map file-type labels and media types to their keys. Setting CurrentLanguage
 * changes the reader's language, so later lookups use the new one.
 */
using StreamCatcher.Services;

namespace StreamCatcher.Localization
{
    public class StreamCatcherLocalizer : ILocalizer
    {
        /// <summary>
        /// All lookups, category checks and the current language go through this one reader.
        /// </summary>
        LanguageFileReader reader;

        public StreamCatcherLocalizer(LanguageType languageType)
        {
            reader = new LanguageFileReader(languageType);
        }

        public string GetLocalizedString(string key)
        {
            return reader.GetLocalizedString(key);
        }

        public LanguageType CurrentLanguage
        {
            get { return reader.Language; }
            set { reader.Language = value; }
        }

        public bool CategoryAvailable(string catId)
        {
            return reader.CategoryAvailable(catId);
        }

        /// <summary>
        /// Member order matters for the int overload, which casts an integer straight to this enum:
        /// 0 is VideoFileNames and 5 is PictureFileName.
        /// </summary>
        public enum TextID
        {
            VideoFileNames,
            VideoFileName,
            AudioFileNames,
            AudioFileName,
            PictureFileNames,
            PictureFileName
        }

        public string GetLocalizedString(TextID id)
        {
            switch (id)
            {
                case TextID.VideoFileNames:
                    return GetLocalizedString("general.videodateien");
                case TextID.VideoFileName:
                    return GetLocalizedString("general.videodatei");
                case TextID.AudioFileNames:
                    return GetLocalizedString("general.audiodateien");
                case TextID.AudioFileName:
                    return GetLocalizedString("general.audiodatei");
                case TextID.PictureFileNames:
                    return GetLocalizedString("general.bilddateien");
                case TextID.PictureFileName:
                    return GetLocalizedString("general.bilddatei");
            }
            // Reached only for values cast from outside the enum's range; these return empty text.
            return "";
        }

        /// <summary>
        /// Plural labels per media type; any other MediaTypeConst value gives an empty string. The
        /// singular variant below uses the same mapping.
        /// </summary>
        public string GetLocalizedStringForMediaTypeFileNames(MediaTypeConst type)
        {
            switch (type)
            {
                case MediaTypeConst.Video:
                    return GetLocalizedString(TextID.VideoFileNames);
                case MediaTypeConst.Audio:
                    return GetLocalizedString(TextID.AudioFileNames);
                case MediaTypeConst.Image:
                    return GetLocalizedString(TextID.PictureFileNames);
            }
            return "";
        }

        public string GetLocalizedStringForMediaTypeFileName(MediaTypeConst type)
        {
            switch (type)
            {
                case MediaTypeConst.Video:
                    return GetLocalizedString(TextID.VideoFileName);
                case MediaTypeConst.Audio:
                    return GetLocalizedString(TextID.AudioFileName);
                case MediaTypeConst.Image:
                    return GetLocalizedString(TextID.PictureFileName);
            }
            return "";
        }

        /// <summary>
        /// An id of 2 maps to AudioFileNames and its key; values outside 0 to 5 yield an empty
        /// string.
        /// </summary>
        public string GetLocalizedString(int id)
        {
            return GetLocalizedString((TextID) id);
        }
    }
}
