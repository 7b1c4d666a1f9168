using System.Collections.Generic;

namespace StreamCatcher.Config
{
    /// <summary>
    /// Values are strings addressed by group and name; callers parse them themselves.
    /// </summary>
    public interface ISettingsStore
    {
        //save item to settings store
        void WriteString(string group, string name, string val);

        //retrieve item from store
        string ReadString(string group, string name);

        //return list of all settings of a given group as dictionary
        Dictionary<string, string> GetGroupedSettings(string group);

        //load settings from storage
        void LoadSettings();

        //store sttings in storage
        void SaveSettings();
    }
}
