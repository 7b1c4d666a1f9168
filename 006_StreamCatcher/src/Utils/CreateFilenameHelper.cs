/*
 * Builds a unique output file name from a user-entered name, or from a title when the name is
 * empty or equals the localized auto-assign text. The nine characters Windows forbids in file
 * names are replaced by underscores, the extension is appended, and MediaService makes the result
 * unique.
 */
using System;
using System.Text;
using StreamCatcher.Main;
using StreamCatcher.Services;

namespace StreamCatcher.Utils
{
    internal static class CreateFilenameHelper
    {
        public static string CreateFileName(string filename, string title, string ext)
        {
            StringBuilder nameBuilder = new StringBuilder();

            if (String.IsNullOrEmpty(filename) || filename == StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.autoAssign"))
            {
                filename = filterTitleCharacters(title);

            }

            // When both name and title are empty, the name becomes the localized video label, an
            // underscore and a time-based name.
            if (String.IsNullOrEmpty(filename))
            {
                // use time based filename or default filename
                nameBuilder.Append(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.video"));
                nameBuilder.Append('_');
                nameBuilder.Append(MediaService.CreateTimeBasedFileName());
            }
            else
            {
                // Example: title "News: A/B" with ext "mp4" becomes "News_ A_B.mp4" before the
                // uniqueness step.
                nameBuilder.Append(filterTitleCharacters(filename));
            }

            nameBuilder.Append(".");
            nameBuilder.Append(ext);

            return MediaService.CreateUniqueFileName(nameBuilder.ToString());
        }

        /// <summary>
        /// Replaces each of \ / : ? * &lt; &gt; | and the double quote with '_'; length is
        /// unchanged and all other characters pass through.
        /// </summary>
        private static string filterTitleCharacters(string title)
        {
            return title.Replace('\\', '_').Replace('/', '_').Replace(':', '_').Replace('?', '_').Replace('*', '_').Replace(
                '<', '_').Replace('>', '_').Replace('|', '_').Replace('"', '_');
        }
    }
}
