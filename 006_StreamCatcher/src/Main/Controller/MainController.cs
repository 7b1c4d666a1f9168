/*
 * Connects the main program form with actions that the rest of the application triggers. It opens
 * a file with its associated program after checking that the file exists, and it forwards capture
 * requests to the form.
 */
using System;
using StreamCatcher.Main.View;
using StreamCatcher.Services.UI;
using System.IO;
using System.Windows.Forms;

namespace StreamCatcher.Main.Controller
{
    public class MainController
    {
        private MainProgramForm mMainProgramForm;
        public MainProgramForm MainProgramForm
        {
            get { return mMainProgramForm; }
        }

        #region Konstruktor
        public MainController(MainProgramForm mainForm)
        {
            mMainProgramForm = mainForm;
        }
        #endregion

        #region OpenBrowser
        /// <summary>
        /// A missing file gives a localized "not found" message that names the path, and nothing is
        /// started. Failures from Process.Start are shown through ErrorHandling instead of being
        /// thrown.
        /// </summary>
        public void OpenBrowser(string target)
        {

            if (!File.Exists(target))
            {
                ErrorHandling.ShowErrorMessage(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.dateiNichtGefunden") + "\n" + target);
                return;
            }

            try
            {
                System.Diagnostics.Process.Start(target);
            }
            catch (Exception exp)
            {
                ErrorHandling.ShowException(exp);
            }
        }
        #endregion


        #region Captures aufrufen
        internal void OpenCapturer()
        {
            this.MainProgramForm.OpenCapturer();
        }
        #endregion
    }
}
