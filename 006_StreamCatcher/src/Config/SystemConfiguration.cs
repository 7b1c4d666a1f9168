/*
 * Provides one shared object that works out where the application keeps its folders and settings
 * files. Video, audio and picture folders sit under the user's Personal folder, in a subfolder
 * named after the application. Resource folders and the XML settings files sit under Resources
 * beside the executable. Folder getters pass through CreateDirectory, so reading one also makes
 * sure it exists on disk, while file name getters only build the path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using StreamCatcher.Main;

namespace StreamCatcher.Config
{
    /// <summary>
    /// this class manage all system config
    /// </summary>
     public class SystemConfiguration
     {
        /// <summary>
        /// Created on the first GetInstance call and kept for the life of the process; nothing
        /// resets it.
        /// </summary>
        private static SystemConfiguration mInstance = null;
   
        /// <summary>
        /// Creates the single instance lazily; the private constructor makes this the only way to
        /// obtain one.
        /// </summary>
        public static SystemConfiguration GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new SystemConfiguration();
            }
            return mInstance;
        }

        private SystemConfiguration()
        {
        }

        public String VideoDefaultPath
        {
            get
            {
                // Recomputed on each read, so a deleted folder is recreated on the next access.
                return CreateDirectory(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                 StreamCatcherApplication.ApplicationName, "Video"));
            }
        }

        public String AudioDefaultPath
        {
            get
            {
                return CreateDirectory(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                 StreamCatcherApplication.ApplicationName, "Audio"));
            }
        }

        public String PictureDefaultPath
        {
            get
            {
                return CreateDirectory(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                 StreamCatcherApplication.ApplicationName, "Picture"));
            }
        }

        public String ProfilesFolder
        {
            get
            {
                // Built by string concatenation with a backslash separator, while IndexFolder uses
                // Path.Combine; both yield a path below the startup folder.
                return CreateDirectory(Application.StartupPath + "\\Resources\\Profiles");
            }
        }

        public String FiltersFolder
        {
            get
            {
                return CreateDirectory(Application.StartupPath + "\\Resources\\Filters");
            }
        }

        public string ThumbnailFolder
        {
            get
            {
                return CreateDirectory(Application.StartupPath + "\\Resources\\Thumbnails");
            }
        }

        public String IndexFolder
        {
            get
            {
                return CreateDirectory(Path.Combine(Application.StartupPath, "Resources\\Index"));
            }
        }

        public string SettingsFileName
        {
            // Only the path is returned; the file may not exist, and nothing here creates it or
            // its folder.
            get { return Application.StartupPath + "\\Resources\\settings.xml"; }
        }

        public string CacheSettingsFileName
        {
            get { return Path.Combine(Application.StartupPath, "Resources\\cache_settings.xml"); }
        }

        public string VideoSettingsFileName
        {
            get { return Path.Combine(Application.StartupPath, "Resources\\video_settings.xml"); }
        }

        public string AudioSettingsFileName
        {
            get { return Path.Combine(Application.StartupPath, "Resources\\audio_settings.xml"); }
        }

        public string WindowSettingsFileName
        {
            get { return Path.Combine(Application.StartupPath, "Resources\\window_settings.xml"); }
        }

        public string PictureSettingsFileName
        {
            get { return Path.Combine(Application.StartupPath, "Resources\\picture_settings.xml"); }
        }

        public string DecisionManagerFileName
        {
            get { return Path.Combine(Application.StartupPath, "Resources\\decisions.xml"); }
        }

        public string PluginDefaultPath
        {
            get
            {
                // Unlike the other folder properties, this one does not pass through
                // CreateDirectory, so the folder may be absent.
                return Path.Combine(Application.StartupPath, "Resources\\plugins");
            }
        }

        private string CreateDirectory(string path)
        {
            // Directory.CreateDirectory also creates any missing parent folders, so on first use
            // one call makes both the application folder and its media subfolder; the path is
            // returned unchanged either way.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public string NetworkDeviceFileName
        {
            get
            {
                return Path.Combine(Application.StartupPath, "Resources\\network.xml");
            }
        }
    }
}
