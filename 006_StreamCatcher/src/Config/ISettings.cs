namespace StreamCatcher.Config
{
    /// <summary>
    /// Settings sections that load from and save to an ISettingsStore.
    /// </summary>
    public interface ISettings
    {
        //read configration data from store
        void ReadSettings(ISettingsStore settingsStore);

        //write configration data to store
        void WriteSettings(ISettingsStore settingsStore);

        //set default values
        void ReloadDefaultSettings();
    }
}
