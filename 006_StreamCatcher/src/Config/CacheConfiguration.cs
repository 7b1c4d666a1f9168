/*
 * Holds the single shared set of browser cache locations and extra scan folders that the catcher
 * scans. The values move between memory and an ISettingsStore under the "cachesettings" section.
 * Booleans are stored as their ToString text, and the additional-path list is stored as one
 * delimited string. ReloadDefaultSettings fills the same properties by probing the local profile
 * folders of Internet Explorer, Firefox and Opera. A probe that finds nothing leaves its path null
 * and its include flag false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using StreamCatcher.Config.Model;
using System.Windows.Forms;

namespace StreamCatcher.Config
{
    /// <summary>
    /// configuration container for the webframe recorder
    /// </summary>
    public class CacheConfiguration : ISettings
    {
        /// <summary>
        /// Lazily created by GetInstance; every caller shares this one object.
        /// </summary>
        private static CacheConfiguration _instance = null;

        /// <summary>
        /// cache path for Microsoft Internet Explorer content
        /// </summary>
        public string IECachePath { get; set; }

        /// <summary>
        /// cache path for Firefox content
        /// </summary>
        public string FFCachePath { get; set; }
        /// <summary>
        /// cache path for Opera content
        /// </summary>
        public string OperaCachePath { get; set; }

        /// <summary>
        /// indicates if IECache is included in the catcher scan
        /// </summary>
        public bool IncludeIECache { get; set; }
        /// <summary>
        /// indicates if FirefoxCache is included in the catcher scan
        /// </summary>
        public bool IncludeFFCache { get; set; }
        /// <summary>
        /// indicates if OperaCache is included in the catcher scan
        /// </summary>
        public bool IncludeOperaCache { get; set; }

        /// <summary>
        /// List of additional paths with a checkbox to indicate if this path is included in the catcher scan
        /// </summary>
        public List<AdditionalPath> AdditionalPaths { get; set; }

        /// <summary>
        /// Private so that instances come only from GetInstance.
        /// </summary>
        private CacheConfiguration()
        {
        }

        public static CacheConfiguration GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CacheConfiguration();
            }

            return _instance;
        }

        /// <summary>
        /// Reads each key in order as a string; the flags go through Boolean.Parse, which accepts
        /// "True" or "False" as written by WriteSettings. If a read or parse throws, the message
        /// goes to the console, and the properties after the failing step keep their earlier
        /// values.
        /// </summary>
        public void ReadSettings(ISettingsStore settingsStore)
        {
            try
            {
                IECachePath = settingsStore.ReadString("cachesettings", "IECachePath");
                FFCachePath = settingsStore.ReadString("cachesettings", "FFCachePath");
                OperaCachePath = settingsStore.ReadString("cachesettings", "OperaCachePath");
                IncludeIECache = Boolean.Parse(settingsStore.ReadString("cachesettings", "IncludeIECache"));
                IncludeFFCache = Boolean.Parse(settingsStore.ReadString("cachesettings", "IncludeFFCache"));
                IncludeOperaCache = Boolean.Parse(settingsStore.ReadString("cachesettings", "IncludeOperaCache"));

				// ParsePaths returns an empty list for a null or empty value, so AdditionalPaths
				// is set to a list whenever this step is reached.
				AdditionalPaths = ParsePaths(settingsStore.ReadString("cachesettings", "AdditionalPaths"));
            }
            catch (Exception ex)
            {
                Console.WriteLine("WriteSettings: " + ex.Message);
            }
        }

        /// <summary>
        /// Mirror of ReadSettings: the same section, the same key names, and text forms that
        /// ReadSettings can parse back. A failure is written to the console and the remaining keys
        /// are skipped.
        /// </summary>
        public void WriteSettings(ISettingsStore settingsStore)
        {
            try
            {
                settingsStore.WriteString("cachesettings", "IECachePath", IECachePath);
                settingsStore.WriteString("cachesettings", "FFCachePath", FFCachePath);
                settingsStore.WriteString("cachesettings", "OperaCachePath", OperaCachePath);
                settingsStore.WriteString("cachesettings", "IncludeIECache", IncludeIECache.ToString());
                settingsStore.WriteString("cachesettings", "IncludeFFCache", IncludeFFCache.ToString());
                settingsStore.WriteString("cachesettings", "IncludeOperaCache", IncludeOperaCache.ToString());
				settingsStore.WriteString("cachesettings", "AdditionalPaths", CreateString(AdditionalPaths)); 
            }
            catch (Exception ex)
            {
                Console.WriteLine("WriteSettings: " + ex.Message);
            }
        }
        /// <summary>
        /// Serialises each entry as "|" plus '+' for active or '-' for inactive, plus the path. For
        /// example, [Active C:\a, inactive D:\b] gives "|+C:\a|-D:\b", and an empty list gives "".
        /// </summary>
        private string CreateString(List<AdditionalPath> AdditionalPaths)
        {
            StringBuilder returnValue = new StringBuilder();
            foreach (AdditionalPath ap in AdditionalPaths)
            {
                returnValue.Append("|");
                if (ap.Active == true)
                    returnValue.Append('+');
                else
                    returnValue.Append('-');

                returnValue.Append(ap.Path);
            }
            return returnValue.ToString();
        }
        /// <summary>
        /// Inverse of CreateString. Substring(1) drops the leading "|" so that Split produces no
        /// empty first element. "|+C:\a|-D:\b" becomes ["+C:\a", "-D:\b"], which gives an active
        /// C:\a and an inactive D:\b.
        /// </summary>
        private List<AdditionalPath> ParsePaths(string text)
        {
            List<AdditionalPath> addPaths = new List<AdditionalPath>();

            if (!String.IsNullOrEmpty(text))
            {
                string[] paths = text.Substring(1).Split('|');
                
                AdditionalPath path;
                foreach (string entry in paths)
                {
                    // Every element must have at least the flag character; an empty element (for
                    // example from "||") throws on entry[0]. A path containing "|" would be split
                    // apart.
                    path = new AdditionalPath() 
                    { 
                        Active = entry[0]=='+',
                        Path = entry.Substring(1)
                    };
                    addPaths.Add(path);
                }
            }

            return addPaths;
        }
        #region ReloadSettings
        /// <summary>
        /// Replaces all stored values with freshly detected ones. Each cache is included only when
        /// its probe returned a non-null path, and the additional paths are cleared.
        /// </summary>
        public void ReloadDefaultSettings()
        {
            FFCachePath = GetFFCachePath();
            IECachePath = GetIECachePath();
            OperaCachePath = GetOperaCachePath();
            IncludeFFCache = (FFCachePath != null);
            IncludeIECache = (IECachePath != null);
            IncludeOperaCache = (OperaCachePath != null);
            AdditionalPaths = new List<AdditionalPath>();
        }
        #endregion

        #region Browser Path functions
        /// <summary>
        /// Tries the local application-data folder first, then the roaming one, and returns the
        /// first cache4 folder that exists. It returns null when neither exists or when a lookup
        /// throws.
        /// </summary>
        public static string GetOperaCachePath()
        {
            try
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string path = Path.Combine(folder, "Opera\\Opera\\profile\\cache4");
                if (Directory.Exists(path))
                    return path;

                //XP: C:\Dokumente und Einstellungen\User Name\Anwendungsdaten\Opera\Opera\profile\cache4
                folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                path = Path.Combine(folder, "Opera\\Opera\\profile\\cache4");
                if (Directory.Exists(path))
                    return path; 
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return null;
        }
        /// <summary>
        /// Returns null when the Profiles folder is missing. Otherwise it takes the first subfolder
        /// matching "*.default" and returns its Cache folder if that folder exists.
        /// </summary>
        public static string GetFFCachePath()
        {
            try
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                folder = Path.Combine(folder, "Mozilla\\Firefox\\Profiles");
                if (!Directory.Exists(folder))
                    return null;

                // GetDirectories returns full paths, so Path.Combine yields that full profile
                // path. When no "*.default" folder exists, [0] throws and the catch returns null.
                folder = Path.Combine(folder, Directory.GetDirectories(folder, "*.default")[0]);
                folder = Path.Combine(folder, "Cache");
                if (Directory.Exists(folder))
                    return folder;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return null;
        }
        /// <summary>
        /// Returns the system Internet cache folder; null is returned only if the lookup throws.
        /// </summary>
        public static string GetIECachePath()
        {
            try
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }
        #endregion
    }
}
