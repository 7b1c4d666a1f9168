/*
 * Runs application startup as a WinForms ApplicationContext. The constructor loads user settings
 * from the XML settings file, applies the skin, checks for an audio device, installs the
 * DevExpress localizers and shows the startup screen, then builds the hidden main form and its
 * controller. Any exception during these steps is shown to the user, and the context's message
 * loop is ended. The static localizer and main controller are shared with the rest of the program;
 * the controller stays null until the main form exists.
 */
using System;
using System.Windows.Forms;

using JalleTec.Media.Core.Base.Utils;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Localization;

using StreamCatcher.Localization;
using StreamCatcher.Config;
using StreamCatcher.Main.View; 
using StreamCatcher.Main.Controller;
using StreamCatcher.Services.UI;

namespace StreamCatcher.Main
{
  /// <summary>
  /// Class responsible for application lifetime. Shows the main menu and handles shutdown of the application.
  /// </summary>
  internal class StreamCatcherApplication : ApplicationContext
  {
    /// <summary>
    /// These are public mutable statics, so other code can read or change the names and titles at
    /// run time.
    /// </summary>
    public static string ApplicationName = "Stream Catcher";
    public static string ApplicationTitle = "Stream Catcher 2 gratis";
    public static string ApplicationFormTitle = "Stream Catcher 2 gratis";
    public static bool ChangeFormTitle = true;

    private static StreamCatcherLocalizer mLocalizer = null;

    private static MainController mMainController;

    /// <summary>
    /// Settings must be read before InitSkin, because the skin name comes from UserConfiguration.
    /// </summary>
    public StreamCatcherApplication()
    {
      try
      {
        bool start = true;
        XMLSettingStore xs = new XMLSettingStore(SystemConfiguration.GetInstance().SettingsFileName);
        xs.LoadSettings();
        UserConfiguration.GetInstance().ReadSettings(xs);

        this.InitSkin();

        // check for soundcard
        start = CheckSoundcard(start);

        // CheckSoundcard returns the flag as it was passed in, so startup continues even without a
        // sound card; the check only warns.
        if (start) 
        {

          // init localization
          InitLocalization();

          // startup..
          StartupScreen.StartupModeType startupMode = HandleStartupScreen();
          // If no startup mode is chosen, the constructor ends without creating a main form or
          // controller.
          if (startupMode == StartupScreen.StartupModeType.None)
          {
            return;
          }
          this.InitMainProgramForm(startupMode);
        }
      }
      catch (Exception ex)
      {
        // The exception is shown first, then any main form created so far is closed and the
        // message loop is ended.
        ErrorHandling.ShowException(ex);
        if (this.MainForm != null)
        {
          MainForm.Close();
          MainForm = null;
        }

        ExitThread();
      }
    }

    /// <summary>
    /// ShowDialog blocks until the startup screen closes, and only then is its StartupMode read.
    /// </summary>
    private static StreamCatcher.Main.View.StartupScreen.StartupModeType HandleStartupScreen()
    {
      StreamCatcher.Main.View.StartupScreen ss = new StreamCatcher.Main.View.StartupScreen();
      ss.ShowDialog();
      return ss.StartupMode;
    }

    /// <summary>
    /// MainForm is set before the controller is built, and the form stays invisible throughout
    /// setup.
    /// </summary>
    private void InitMainProgramForm(StreamCatcher.Main.View.StartupScreen.StartupModeType startupMode) 
    {
      StreamCatcher.Main.View.MainProgramForm form = new StreamCatcher.Main.View.MainProgramForm();
      this.MainForm = form;
      form.StartupType = startupMode;
      form.Visible = false;
      // Assigns the static controller that other code, such as ExportUtils, reads through the
      // MainController property.
      mMainController = new StreamCatcher.Main.Controller.MainController(form);
      // complete start up
      form.StartSubComponent();
      // hide form as soon as we have completed the setup
      if (!form.IsDisposed)
        form.Hide();
    }

    /// <summary>
    /// Replaces the global Active localizers for DevExpress grids, editor controls and bars.
    /// </summary>
    private static void InitLocalization()
    {
      // Localization for DevExpress grids
      GridLocalizer.Active = new DevExpressGridLocalizer();

      Localizer.Active = new DevExpressControlLocalizer();
      BarLocalizer.Active = new DevExpressBarLocalizer();
    }


    /// <summary>
    /// Any failure in the stereo mix or device check is caught and shows the same no-soundcard
    /// message as a missing device.
    /// </summary>
    private bool CheckSoundcard(bool start)
    {
      try
      {
        // check for vista stereomix
        this.ActivateStereomixOnVista();
        if (!GlobalSettings.GetInstance().HasDefaultAudioDevice)
        {
          XtraMessageBox.Show(GetLocalizer().GetLocalizedString("general.esWurdeKeineSoundkarteGefundenBittePruefenSieObIhreSoundkarteInstalliertIst"),
            GetLocalizer().GetLocalizedString("general.error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
      }
      catch (Exception)
      {
        XtraMessageBox.Show(GetLocalizer().GetLocalizedString("general.esWurdeKeineSoundkarteGefundenBittePruefenSieObIhreSoundkarteInstalliertIst"),
          GetLocalizer().GetLocalizedString("general.error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      return start;
    }

    private void ActivateStereomixOnVista()
    {
      // Matches any Windows version that reports major version 6, not only Vista.
      if (Environment.OSVersion.Version.Major == 6)
      {
        // in vista.. we have to activate the stereomix, otherwise we wont see it

        if (AudioDeviceUtils.HasStereoMixVista && !AudioDeviceUtils.StereoMixStateActivatedVista)
        {
          // Offers activation only when a stereo mix exists but is inactive. When none exists, the
          // user gets only an info message.
          this.ActivateStereoMixImpl();
        }
        else if (!AudioDeviceUtils.HasStereoMixVista)
        {
          ErrorHandling.ShowInfoMessage(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.ihrSystemhatKeinStereomixKanal"));
        }
      }
    }

    /// <summary>
    /// Asks the user in a dialog and activates only on Yes. An activation error is shown but not
    /// rethrown.
    /// </summary>
    private void ActivateStereoMixImpl()
    {
      // Not reached from ActivateStereomixOnVista, which calls here only when a stereo mix exists.
      if (!AudioDeviceUtils.HasStereoMixVista)
      {
        string msg = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.keinStereoMixGefunden");
        ErrorHandling.ShowWarningMessage(msg);
        return;
      }
      if (!AudioDeviceUtils.StereoMixStateActivatedVista)
      {
        // ask for activation
        DialogResult result = new DoyouWantToActivateAudioDeviceFrom().ShowDialog();
        if (result == DialogResult.Yes)
        {
          try
          {
            System.Console.WriteLine("Aktiviere Stereomix");
            AudioDeviceUtils.ActivateStereoMixStateVista();
          }
          catch (Exception ex)
          {
            ErrorHandling.ShowException(ex);
          }
        }
      }
    }

    /// <summary>
    /// Ends the message loop when the window is closed.
    /// </summary>
    private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // When the main form has been closed,
      // end the message loop and exit the thread
      // associated with it.
      ExitThread();
    }

    /// <summary>
    /// Creates the localizer for UserConfiguration.SelectedLanguage on the first call and returns
    /// that same instance afterwards. A later language change in the settings is therefore not
    /// picked up.
    /// </summary>
    public static StreamCatcherLocalizer GetLocalizer()
    {
      if (mLocalizer == null)
        mLocalizer = new StreamCatcherLocalizer(UserConfiguration.GetInstance().SelectedLanguage);

      return mLocalizer;
    }

    /// <summary>
    /// Opens a web address with the desktop's opener: the shell on Windows, xdg-open elsewhere.
    /// </summary>
    public static void OpenLink(string link)
    {
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        System.Diagnostics.Process.Start(link);
      else
        System.Diagnostics.Process.Start("xdg-open", "\"" + link + "\"");
    }

    /// <summary>
    /// Null until InitMainProgramForm has run, and it stays null when startup is cancelled or
    /// fails.
    /// </summary>
    public static MainController MainController
    {
      get { return mMainController; }
    }

    /// <summary>
    /// Registers the bonus skins, the Office skins and the DBSkin assembly before applying the
    /// saved skin, so a name from those sets can be found. The SkinChanged subscription applies
    /// later changes at once.
    /// </summary>
    private void InitSkin()
    {
      DevExpress.Skins.SkinManager.EnableFormSkins();
      DevExpress.UserSkins.BonusSkins.Register();
      DevExpress.UserSkins.OfficeSkins.Register();
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.DBSkin).Assembly);

      this.ChangeSkin();
      UserConfiguration.GetInstance().SkinChanged += new UserConfiguration.SkinChangedDelegate(this.ChangeSkin);
    }

    private void ChangeSkin()
    {
      string name = UserConfiguration.GetInstance().GetSkinName();
      // The name "WindowsXP" selects the XP look instead of a named skin.
      if ("WindowsXP".Equals(name))
        DevExpress.LookAndFeel.UserLookAndFeel.Default.SetWindowsXPStyle();
      else
        DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(name);
    }
  }
}
