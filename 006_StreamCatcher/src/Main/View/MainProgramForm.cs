using System.Windows.Forms;
using StreamCatcher.Recorder.View;
using LineAnalyzerLib;
using StreamCatcher.Config;

namespace StreamCatcher.Main.View
{
    /// <summary>
    /// Main-form of the streamcatcher, is displayed hidden. The visible component displayed on the desktop
    /// is the recorders toolbar - form.
    /// </summary>
    public partial class MainProgramForm : Form
    {
        /// <summary>
        /// What type of subform will be started on startup.
        /// </summary>
        private StreamCatcher.Main.View.StartupScreen.StartupModeType mStartupType;

        /// <summary>
        /// This is the recorders toolbar.
        /// </summary>
        private CapToolBarForm mCaptureToolBarForm;

        /// <summary>
        /// Specifies wheater or not a subform is open or no
        /// </summary>
        private bool mCaptureFormOpen;

        /// <summary>
        /// Lastsize of the form before the last minimize or maximize.
        /// </summary>
        private FormWindowState mLastMainWindowState;

        /// <summary>
        /// True if the form is currently beeing closed, false otherwise.
        /// </summary>
        private bool mClosing = false;

        /// <summary>
        /// Constructor of the form.
        /// </summary>
        public MainProgramForm()
        {
            InitializeComponent();
            
            // Places the form far off screen so it never flashes before VisibleChanged hides it.
            this.Top = -1000;
            this.Left = -1000;
        }

        #region Properties

        /// <summary>
        /// Sets/Gets the value of mLastMainWindowState
        /// </summary>
        public FormWindowState LastMainWindowState
        {
            get { return mLastMainWindowState; }
            set { mLastMainWindowState = value; }
        }

        /// <summary>
        /// Sets/Gets the value of mStartupType
        /// </summary>
        public StreamCatcher.Main.View.StartupScreen.StartupModeType StartupType
        {
            get { return mStartupType; }
            set { mStartupType = value; }
        }

        /// <summary>
        /// This method is called from the streamcatcher main program and calls one of the methods listed in the
        /// method due to the value of mStartupType
        /// </summary>
        public void StartSubComponent()
        {
            // Processes pending window messages before a subform is created.
            Application.DoEvents();
            switch (this.StartupType)
            {
                case StreamCatcher.Main.View.StartupScreen.StartupModeType.None:
                    break;
                case StreamCatcher.Main.View.StartupScreen.StartupModeType.RecorderModule:
                    this.OpenCapturer();
                    break;
            }
        }

        /// <summary>
        /// This method opens the recorders toolbar.
        /// </summary>
        public void OpenCapturer()
        {
            // Guards against a second toolbar while one is open; the flag is reset only in
            // CaptureForm_FormClosed.
            if (!mCaptureFormOpen)
            {
                // A leftover toolbar that was closed but not yet disposed is disposed before it is
                // replaced.
                if (mCaptureToolBarForm != null && !mCaptureToolBarForm.IsDisposed)
                {
                    mCaptureToolBarForm.Dispose();
                }

                mCaptureToolBarForm = new StreamCatcher.Recorder.View.CapToolBarForm();
                // Subscribes before Initialize and ShowAll, so a close during startup still
                // reaches the handler.
                mCaptureToolBarForm.FormClosed += new FormClosedEventHandler(CaptureForm_FormClosed);
                mCaptureToolBarForm.Initialize();
                mCaptureToolBarForm.ShowAll();
                mCaptureFormOpen = true;
            }//if
        }//OpenCapturer

       
        public event FormClosedEventHandler CaptureFormClosed;

        private void CaptureForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the toolbar ends the program: this closes the main form, which runs Shutdown
            // through FormClosing before subscribers are told. The toolbar no longer counts as
            // open, so Shutdown does not close it again.
            mCaptureFormOpen = false;
            this.Close();
            if (CaptureFormClosed != null)
            {
                CaptureFormClosed(sender, e);
            }
        }

        /// <summary>
        /// Saves the user settings and closes the form of the recorder (toolbar) as well as this form.
        /// </summary>
        private void Shutdown()
        {
            // Settings are written before any form is closed, so they are saved on every shutdown
            // path.
            XMLSettingStore store = new XMLSettingStore(SystemConfiguration.GetInstance().SettingsFileName);
            UserConfiguration.GetInstance().WriteSettings(store);
            store.SaveSettings();

            if (mCaptureToolBarForm != null && !mCaptureToolBarForm.IsDisposed)
            {
                // An open toolbar is closed so that its FormClosed handler runs; one that is not
                // open is only disposed.
                if (this.mCaptureFormOpen)
                {
                    mCaptureToolBarForm.Close();
                }
                else
                {
                    mCaptureToolBarForm.Dispose();
                }
            }
            
            // mClosing stops Close from being called again while FormClosing is already running,
            // which would re-enter Shutdown.
            if(!mClosing)
            {
                mClosing = true;
                this.Close();
            }
        }

        public CapToolBarForm CaptureToolBarForm
        {
            get
            {
                return mCaptureToolBarForm;
            }
        }

        #endregion

        #region Event-Handlers

        /// <summary>
        /// VisibleChanged-event handler. This method sets the visible-property to false if the forms gets visible.
        /// (This form is the main-form of the app and should always be invisible)
        /// </summary>
        private void MainProgramForm_VisibleChanged(object sender, System.EventArgs e)
        {
            // Any attempt to show this form hides it again; the toolbar is the only visible
            // window.
            this.Hide();
        }

        /// <summary>
        /// FormClosing-event handler for the main-form. Calls the shutdown method of main-form when this form gets closed.
        /// </summary>
        private void MainProgramForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set before Shutdown so its own Close call is skipped during this close.
            this.mClosing = true;
            Shutdown();
        }

        #endregion

    }//MainProgramForm
}
