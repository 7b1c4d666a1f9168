/*
 * Holds one shared set of main-window and docking-panel layout values, starting from built-in
 * defaults, and moves them to and from an ISettingsStore as integer strings. GetInstance creates
 * the single instance on first use. Its constructor fills five PanelSettings objects, which
 * callers then change in place through the getters. WriteSettings stores the main window under the
 * "mainsettings" section and each panel under its own Name. ReadSettings reads the same keys back
 * and overwrites a value only when the store has one. ReloadDefaultSettings drops the instance, so
 * the next GetInstance call starts again from the defaults.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;

namespace StreamCatcher.Config
{
    /// <summary>
    /// Window and panel layout settings
    /// </summary>
    public class WindowConfiguration : ISettings
    {
        /// <summary>
        /// Created on the first GetInstance call and cleared by ReloadDefaultSettings; every caller
        /// of GetInstance shares this one object in between.
        /// </summary>
        private static WindowConfiguration mInstance;

        /// <summary>
        /// Defaults used until ReadSettings finds stored values: a maximized state with a 1024 by
        /// 768 size at position 100,100.
        /// </summary>
        private FormWindowState mMainWindowState = FormWindowState.Maximized;
        private int mMainWindowWidth = 1024;
        private int mMainWindowHeight = 768;
        private int mMainWindowLeft = 100;
        private int mMainWindowTop = 100;

        /// <summary>
        /// Each panel object is created once in the constructor and never replaced, so references
        /// handed out by the getters stay valid for the life of the instance.
        /// </summary>
        PanelSettings mPanelPreviewSettings;
        PanelSettings mPanelExportSettings;
        PanelSettings mPanelMediaLibrarySettings;
        PanelSettings mPanelDirectDownloadSettings;
        PanelSettings mPanelDownloadAndCaptureSettings;

        /// <summary>
        /// These start at -1 and change only through their setters; ReadSettings and WriteSettings
        /// neither read nor store them.
        /// </summary>
        int mCaptureFormLeft = -1;
        int mCaptureFormTop = -1;
        int mCaptureFormWidth = -1;
        int mCaptureFormHeight = -1;

        int mCaptureToolbarLeft = -1;
        int mCaptureToolbarTop = -1;


        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private WindowConfiguration()
        {
            // Initializing all Window Configuration Settings here
			
			mPanelPreviewSettings = new PanelSettings();
            // The Name doubles as this panel's section in the settings store for ReadPanelSettings
            // and WritePanelSettings, so each panel needs a distinct name or their stored values
            // would overwrite each other.
            mPanelPreviewSettings.Name = "previewpanel";
            mPanelPreviewSettings.Visibility = DockVisibility.Visible;
            mPanelPreviewSettings.Dock = DockingStyle.Left;
            mPanelPreviewSettings.Width = 250;
            mPanelPreviewSettings.Height = 250;
            mPanelPreviewSettings.Left = 0;
            // No Floating values are set for this panel, so it keeps the PanelSettings defaults of
            // 400 for FloatingWidth, FloatingHeight, FloatingLeft and FloatingTop; the other four
            // panels set theirs explicitly.
            mPanelPreviewSettings.Top = 50;

            mPanelDirectDownloadSettings = new PanelSettings();
            mPanelDirectDownloadSettings.Name = "directdownloadpanel";
            mPanelDirectDownloadSettings.Visibility = DockVisibility.Visible;
            mPanelDirectDownloadSettings.Dock = DockingStyle.Left;
            mPanelDirectDownloadSettings.Width = 250;
            mPanelDirectDownloadSettings.Height = 250;
            mPanelDirectDownloadSettings.Left = 0;
            // The three left-docked panels share Left 0 and are stacked by Top: preview at 50,
            // direct download at 300, download and capture at 550.
            mPanelDirectDownloadSettings.Top = 300;
            mPanelDirectDownloadSettings.FloatingWidth = 250;
            mPanelDirectDownloadSettings.FloatingHeight = 250;
            mPanelDirectDownloadSettings.FloatingLeft = 0;
            mPanelDirectDownloadSettings.FloatingTop = 0;

            mPanelDownloadAndCaptureSettings = new PanelSettings();
            mPanelDownloadAndCaptureSettings.Name = "downloadandcapturepanel";
            mPanelDownloadAndCaptureSettings.Visibility = DockVisibility.Visible;
            mPanelDownloadAndCaptureSettings.Dock = DockingStyle.Left;
            mPanelDownloadAndCaptureSettings.Width = 250;
            mPanelDownloadAndCaptureSettings.Height = 100;
            mPanelDownloadAndCaptureSettings.Left = 0;
            mPanelDownloadAndCaptureSettings.Top = 550;
            mPanelDownloadAndCaptureSettings.FloatingWidth = 250;
            mPanelDownloadAndCaptureSettings.FloatingHeight = 250;
            mPanelDownloadAndCaptureSettings.FloatingLeft = 0;
            mPanelDownloadAndCaptureSettings.FloatingTop = 0;

            mPanelExportSettings = new PanelSettings();
            mPanelExportSettings.Name = "exportpanel";
            mPanelExportSettings.Visibility = DockVisibility.Visible;
            // The two right-docked panels share Left 900: export at Top 50 with Height 600, media
            // library at Top 350 with Height 300.
            mPanelExportSettings.Dock = DockingStyle.Right;
            mPanelExportSettings.Width = 250;
            mPanelExportSettings.Height = 600;
            mPanelExportSettings.Left = 900;
            mPanelExportSettings.Top = 50;
            mPanelExportSettings.FloatingWidth = 250;
            mPanelExportSettings.FloatingHeight = 400;
            mPanelExportSettings.FloatingLeft = 0;
            mPanelExportSettings.FloatingTop = 0;

            mPanelMediaLibrarySettings = new PanelSettings();
            mPanelMediaLibrarySettings.Name = "medialibrarypanel";
            mPanelMediaLibrarySettings.Visibility = DockVisibility.Visible;
            mPanelMediaLibrarySettings.Dock = DockingStyle.Right;
            mPanelMediaLibrarySettings.Width = 250;
            mPanelMediaLibrarySettings.Height = 300;
            mPanelMediaLibrarySettings.Left = 900;
            mPanelMediaLibrarySettings.Top = 350;
            mPanelMediaLibrarySettings.FloatingWidth = 250;
            mPanelMediaLibrarySettings.FloatingHeight = 400;
            mPanelMediaLibrarySettings.FloatingLeft = 0;
            mPanelMediaLibrarySettings.FloatingTop = 0;
			

        }

        /// <summary>
        /// Gets the instance of the window configuration
        /// </summary>
        public static WindowConfiguration GetInstance()
        {
            // After ReloadDefaultSettings sets mInstance to null, this branch runs again and
            // builds a fresh instance with the constructor defaults.
            if (mInstance == null)
            {
                mInstance = new WindowConfiguration();
            }

            return mInstance;
        }

		/// <summary>
		/// Gets the panel settings of panel preview
		/// </summary>
        #region Getters

        public PanelSettings PanelPreviewSettings
        {
            // Returns the live object, not a copy, so field changes a caller makes here are what
            // WriteSettings later stores.
            get { return mPanelPreviewSettings; }
        }

		/// <summary>
		/// Gets the panel settings of exported panel.
		/// </summary>
        public PanelSettings PanelExportSettings
        {
            get { return mPanelExportSettings; }
        }

		/// <summary>
		/// Gets the panel settings of Media Library Panel.
		/// </summary>
        public PanelSettings PanelMediaLibrarySettings
        {
            get { return mPanelMediaLibrarySettings; }
        }

		/// <summary>
		/// Gets the panel settings of direct download panel.
		/// </summary>
        public PanelSettings PanelDirectDownloadSettings
        {
            get { return mPanelDirectDownloadSettings; }
        }

		/// <summary>
		/// Gets the panel settings of Download and Capture Panel.
		/// </summary>
        public PanelSettings PanelDownloadAndCaptureSettings
        {
            get { return mPanelDownloadAndCaptureSettings; }
        }

		/// <summary>
		/// Gets or sets window state.
		/// </summary>
        public FormWindowState MainWindowState
        {
            get { return mMainWindowState; }
            // WriteSettings stores this as its integer value and ReadSettings casts it back; for
            // example, Maximized is written as "2".
            set { mMainWindowState = value; }
        }

		/// <summary>
		/// Gets or sets window width.
		/// </summary>
        public int MainWindowWidth
        {
            get { return mMainWindowWidth; }
            set { mMainWindowWidth = value; }
        }

		/// <summary>
		/// Gets or sets window height.
		/// </summary>
        public int MainWindowHeight
        {
            get { return mMainWindowHeight; }
            set { mMainWindowHeight = value; }
        }

		/// <summary>
		/// Gets or sets window left.
		/// </summary>
        public int MainWindowLeft
        {
            get { return mMainWindowLeft; }
            set { mMainWindowLeft = value; }
        }

		/// <summary>
		/// Gets or sets window top.
		/// </summary>
        public int MainWindowTop
        {
            get { return mMainWindowTop; }
            set { mMainWindowTop = value; }
        }

		/// <summary>
		/// Gets or sets capture form left.
		/// </summary>
        public int CaptureFormLeft
        {
            get { return mCaptureFormLeft; }
            set { mCaptureFormLeft = value; }
        }

		/// <summary>
		/// Gets or sets capture form top.
		/// </summary>
        public int CaptureFormTop
        {
            get { return mCaptureFormTop; }
            set { mCaptureFormTop = value; }
        }

		/// <summary>
		/// Gets or sets capture form width.
		/// </summary>
        public int CaptureFormWidth
        {
            get { return mCaptureFormWidth; }
            set { mCaptureFormWidth = value; }
        }

		/// <summary>
		/// Gets or sets capture form height.
		/// </summary>
        public int CaptureFormHeight
        {
            get { return mCaptureFormHeight; }
            set { mCaptureFormHeight = value; }
        }

		/// <summary>
		/// Gets or sets capture toolbar left.
		/// </summary>
        public int CaptureToolbarLeft
        {
            get { return mCaptureToolbarLeft; }
            set { mCaptureToolbarLeft = value; }
        }

		/// <summary>
		/// Gets or sets capture toolbar top.
		/// </summary>
        public int CaptureToolbarTop
        {
            get { return mCaptureToolbarTop; }
            set { mCaptureToolbarTop = value; }
        }
        #endregion 
		
		
        /// <summary>
        /// Reads the settings
        /// </summary>
        public void ReadSettings(ISettingsStore settingsStore)
        {
			// Reads the program settings from the store and applies them to the application window

            try
            { 
            	
                //Read panel settings
                ReadPanelSettings(mPanelExportSettings, settingsStore);
                // Panels are read before the main window values, so a parse failure in the window
                // section below cannot stop the panels from loading.
                ReadPanelSettings(mPanelMediaLibrarySettings, settingsStore);    
                ReadPanelSettings(mPanelPreviewSettings, settingsStore);
                ReadPanelSettings(mPanelDirectDownloadSettings, settingsStore);
                ReadPanelSettings(mPanelDownloadAndCaptureSettings, settingsStore);


                //Read window settings
                string value;
                value = settingsStore.ReadString("mainsettings", "MainWindowState");
                // A null result means the key is absent and the current value is kept. A present
                // but non-numeric value makes int.Parse throw, which jumps to the catch and skips
                // every key after it.
                if (value != null)
                {
                    // The cast does no range check, so any stored integer becomes the window
                    // state, even one that matches no named FormWindowState member.
                    mMainWindowState = (FormWindowState)int.Parse(value);
                }
                value = settingsStore.ReadString("mainsettings", "MainWindowWidth");
                if (value != null)
                {
                    // Example: if MainWindowWidth holds "abc", MainWindowState keeps its freshly
                    // read value, but width, height, left and top all stay at their previous
                    // values.
                    mMainWindowWidth = int.Parse(value);
                }
                value = settingsStore.ReadString("mainsettings", "MainWindowHeight");
                if (value != null)
                {
                    mMainWindowHeight = int.Parse(value);
                }
                value = settingsStore.ReadString("mainsettings", "MainWindowLeft");
                if (value != null)
                {
                    mMainWindowLeft = int.Parse(value);
                }
                value = settingsStore.ReadString("mainsettings", "MainWindowTop");
                if (value != null )
                {
                    mMainWindowTop = int.Parse(value);
                }
            }
            catch (Exception e)
            {
                // Failures are only written to the console. The instance keeps whatever values
                // were set before the exception, and the caller gets no signal that reading
                // stopped early.
                Console.WriteLine("ReadSettings: " + e.Message);
            }

        }

		/// <summary> 
		/// Read panel settings. 
		/// </summary>
        private void ReadPanelSettings(PanelSettings settings, ISettingsStore settingsStore)
        {
			// This function will Read the settings for panel such as size, width, height, position etc.

            string value = settingsStore.ReadString(settings.Name, "Visibility");
            // Int32.TryParse returns false for null, so a missing key and an unparsable one are
            // both skipped and the field keeps its current value. On failure number is reset to 0,
            // but it is not assigned to the field.
            int number = 0;
            if (Int32.TryParse(value, out number))
            {
                // As with the window state, the integer is cast to the DevExpress enum without
                // checking that it names a defined member.
                settings.Visibility = (DevExpress.XtraBars.Docking.DockVisibility)number;
            }

            value = settingsStore.ReadString(settings.Name, "Dock");
            if (Int32.TryParse(value, out number))
            {
                settings.Dock = (DevExpress.XtraBars.Docking.DockingStyle)number;
            }

            value = settingsStore.ReadString(settings.Name, "Width");
            if (Int32.TryParse(value, out number))
            {
                // Each key is handled on its own, so one bad value such as a Width of "wide"
                // leaves only Width unchanged while Height and the rest still load.
                settings.Width = number;
            }

            value = settingsStore.ReadString(settings.Name, "Height");
            if (Int32.TryParse(value, out number))
            {
                settings.Height = number;
            }

            value = settingsStore.ReadString(settings.Name, "Left");
            if (Int32.TryParse(value, out number))
            {
                settings.Left = number;
            }

            value = settingsStore.ReadString(settings.Name, "Top");
            if (Int32.TryParse(value, out number))
            {
                settings.Top = number;
            }

            value = settingsStore.ReadString(settings.Name, "FloatingWidth");
            if (Int32.TryParse(value, out number))
            {
                settings.FloatingWidth = number;
            }

            value = settingsStore.ReadString(settings.Name, "FloatingHeight");
            if (Int32.TryParse(value, out number))
            {
                settings.FloatingHeight = number;
            }

            value = settingsStore.ReadString(settings.Name, "FloatingLeft");
            if (Int32.TryParse(value, out number))
            {
                settings.FloatingLeft = number;
            }
            
            value = settingsStore.ReadString(settings.Name, "FloatingTop");
            if (Int32.TryParse(value, out number))
            {
                settings.FloatingTop = number;
            }
        }

		/// <summary>
		/// Write Settings.
		/// </summary>
        public void WriteSettings(ISettingsStore settingsStore)
        {
            //write window settings
            try
            {
                // Main window values are written first. An exception from the store here skips all
                // panel writes, and a failure inside one panel skips the panels after it in this
                // list.
                settingsStore.WriteString("mainsettings", "MainWindowState", ((int)mMainWindowState).ToString());
                settingsStore.WriteString("mainsettings", "MainWindowWidth", mMainWindowWidth.ToString());
                settingsStore.WriteString("mainsettings", "MainWindowHeight", mMainWindowHeight.ToString());
                settingsStore.WriteString("mainsettings", "MainWindowLeft", mMainWindowLeft.ToString());
                settingsStore.WriteString("mainsettings", "MainWindowTop", mMainWindowTop.ToString());

				// Write panel settings

                WritePanelSettings(mPanelExportSettings, settingsStore);
                WritePanelSettings(mPanelMediaLibrarySettings, settingsStore);
                WritePanelSettings(mPanelPreviewSettings, settingsStore);
                WritePanelSettings(mPanelDirectDownloadSettings, settingsStore);
                WritePanelSettings(mPanelDownloadAndCaptureSettings, settingsStore);
            }
            catch (Exception e)
            {
                // As in ReadSettings, errors are only logged to the console and are not passed to
                // the caller.
                Console.WriteLine("WriteSettings: " + e.Message);
            }
        }

		/// <summary> 
		/// Write Panel Settings.
		/// </summary>
        private void WritePanelSettings(PanelSettings settings, ISettingsStore settingsStore)
        {
			// This function will save the panel settings.
            settingsStore.WriteString(settings.Name, "Visibility", ((int)settings.Visibility).ToString());
            // Enums go out as integer strings, matching the Int32.TryParse and cast in
            // ReadPanelSettings, so a written panel reads back to the same values.
            settingsStore.WriteString(settings.Name, "Dock", ((int)settings.Dock).ToString());
            settingsStore.WriteString(settings.Name, "Width", settings.Width.ToString());
            settingsStore.WriteString(settings.Name, "Height", settings.Height.ToString());
            settingsStore.WriteString(settings.Name, "Left", settings.Left.ToString());
            settingsStore.WriteString(settings.Name, "Top", settings.Top.ToString());
            settingsStore.WriteString(settings.Name, "FloatingWidth", settings.FloatingWidth.ToString());
            settingsStore.WriteString(settings.Name, "FloatingHeight", settings.FloatingHeight.ToString());
            settingsStore.WriteString(settings.Name, "FloatingLeft", settings.FloatingLeft.ToString());
            settingsStore.WriteString(settings.Name, "FloatingTop", settings.FloatingTop.ToString());         
        }


        /// <summary>
        /// Use default settings
        /// </summary>
        public void ReloadDefaultSettings()
        {
            // Only the static reference is cleared. Objects already obtained from GetInstance keep
            // their current values, and the stored values stay in the store, so calling
            // ReadSettings on the new instance brings them back.
            mInstance = null;
        }
    }


    /// <summary>
    /// Panel Settings
    /// </summary>
	public class PanelSettings
    {
        /// <summary>
        /// Used as the settings-store section name. It is null until set, so it must be assigned
        /// before ReadPanelSettings or WritePanelSettings is called.
        /// </summary>
        public string Name;
        /// <summary>
        /// Visibility and Dock start at the enums' zero value unless assigned.
        /// </summary>
        public DevExpress.XtraBars.Docking.DockVisibility Visibility;
        public DevExpress.XtraBars.Docking.DockingStyle Dock;
        public int Width;
        public int Height;
        public int Left;
        public int Top;
        /// <summary>
        /// These defaults of 400 apply to any panel whose constructor setup does not override them,
        /// which here is the preview panel.
        /// </summary>
        public int FloatingWidth = 400;
        public int FloatingHeight = 400;
        public int FloatingLeft = 400;
        public int FloatingTop = 400;
    }
}
