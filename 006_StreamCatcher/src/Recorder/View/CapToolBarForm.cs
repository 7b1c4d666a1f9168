/*
 * Runs a borderless, always-on-top toolbar window that switches between capture-mode controllers,
 * starts and stops recordings, and keeps itself docked to the active controller's capture window.
 * Initialize builds the controller list, wires the toolbar buttons through a ControlEventsManager
 * and a global keyboard hook, and is run once, either explicitly or from the Shown event.
 * Selecting a mode in the combo box calls ChangeMode, which shuts the old controller down, starts
 * the new one and rebuilds the settings panels stacked under the toolbar, adjusting the window
 * height for each visible panel. Move and size events of the capture windows and of the toolbar
 * itself drive the snapping logic in CapToolBarForm_Move and SetToolbarPosition, while
 * mChangingMode and mIsLocked suppress docking and closing during a mode switch or a locked
 * recording. Created media files are re-raised through MediaFileCreated with the toolbar as
 * sender.
 */
namespace StreamCatcher.Recorder.View
{
    using JalleTec.Media.Core.Base.Utils;
    using JalleTec.Media.Core.Capture;
    using JalleTec.Media.Core.Capture.AudioCapture;
    using JalleTec.Media.Core.ImageExtractor;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Mask;
    using StreamCatcher.Config;
    using StreamCatcher.Main;
    using StreamCatcher.Main.Controller;
    using StreamCatcher.Recorder.Controller;
    using StreamCatcher.Recorder.View.Settings;
    using StreamCatcher.Services.UI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.IO;

    /// <summary>
    /// Borderless toolbar form that owns every capture-mode controller, forwards toolbar actions to
    /// the current one and implements IMediaFileCreator by relaying the controllers'
    /// MediaFileCreated events.
    /// </summary>
    public class CapToolBarForm : XtraForm, IMediaFileCreator
    {
        /// <summary>
        /// Win32 SendMessage, used together with ReleaseCapture so that a mouse drag on the
        /// toolbar's border areas moves the window as if its title bar had been dragged.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Releases the mouse capture held by the clicked control so Windows can take over the drag
        /// started by the WM_NCLBUTTONDOWN message.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Kinds of settings panel a controller may supply; InitNewControllersControls asks the
        /// current controller for one panel per value, in this declaration order, and uses them as
        /// keys of ControllersControls.
        /// </summary>
        public enum CaptureSettingsType
        {
            APPLICATION_SPECIFIC_CONTROL,
            AUDIO,
            FORMAT_SETTINGS,
            FOLDER_CATEGORY
        }

        /// <summary>
        /// Non-client left-button-down message; sent with HT_CAPTION it makes the window treat the
        /// press as a press on its caption and start a native move.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Controller of the active mode; null until InitController sets it to the first
        /// controller, and replaced only inside ChangeMode.
        /// </summary>
        private ICaptureModeController mCurrentController;
        /// <summary>
        /// All controllers created by InitController; DockedForm_Close, Dispose and the lock
        /// handlers iterate or depend on this list.
        /// </summary>
        private BindingList<ICaptureModeController> mAllController = new BindingList<ICaptureModeController>();
        /// <summary>
        /// Horizontal and vertical docking state of the toolbar relative to the capture window;
        /// DockStyle.None on both axes means undocked, and DockedForm_Move then leaves the toolbar
        /// where it is.
        /// </summary>
        private DockStyle mHorizontalDockPosition = DockStyle.Right;
        private DockStyle mVerticalDockPosition = DockStyle.Bottom;
        /// <summary>
        /// Set while a HIDE_DOCKED_WINDOW action runs on a visible capture window; while true,
        /// moving the toolbar no longer recomputes its docking.
        /// </summary>
        private bool mDisableDocking = false;
        /// <summary>
        /// True only while ChangeMode runs, so Move and FormClosed events raised by shutting down
        /// or showing capture windows are not treated as user moves or as closing the application.
        /// </summary>
        private bool mChangingMode = false;
        /// <summary>
        /// Set by the controllers' LockControl and UnlockControl events; while true, the close
        /// button and closing a capture window do nothing.
        /// </summary>
        private bool mIsLocked = false;
        private ControlEventsManager mControlEventsManager;
        private HookManager mHookManager;
        private bool mInitialized = false;
        /// <summary>
        /// Re-entrancy guard between the resolution combo and the capture window's Resize event, so
        /// a value written by one handler is not pushed back by the other.
        /// </summary>
        private bool handleComboBoxResolutionEvents = true;
        /// <summary>
        /// Settings panels currently added to this form, keyed by their kind; rebuilt on every mode
        /// change.
        /// </summary>
        private Dictionary<CaptureSettingsType, Control> ControllersControls = new Dictionary<CaptureSettingsType, Control>();
        /// <summary>
        /// Maps the toolbar actions that toggle a settings panel to that panel's kind; filled once
        /// by InitEnums.
        /// </summary>
        private Dictionary<CaptureControlAction, CaptureSettingsType> action2Setting = new Dictionary<CaptureControlAction, CaptureSettingsType>();

        private bool mDocked = false;

        /// <summary>
        /// Capture window of the current controller, or null before a controller exists.
        /// </summary>
        private ICaptureForm CurrentCaptureForm
        {
            get
            {
                if (mCurrentController == null)
                {
                    return null;
                }
                else
                {
                    return mCurrentController.CaptureForm;
                }
            }
        }

        /// <summary>
        /// Sets the collapsed toolbar size and manual positioning; the controllers are created
        /// later by Initialize, not here.
        /// </summary>
        public CapToolBarForm()
        {
            InitializeComponent();
            this.Size = new Size(366, 107);
            this.StartPosition = FormStartPosition.Manual;

            this.Text = StreamCatcherApplication.ApplicationFormTitle;
            this.Shown += new EventHandler(CapToolBarForm_Shown);
            InitCaptureToolBar();
        }

        /// <summary>
        /// Wires the buttons and the resolution combo that exist before any controller does, and
        /// fills the combo from the user's saved resolutions.
        /// </summary>
        private void InitCaptureToolBar()
        {
            captureToolBar.BtnClose.MouseEnter += new EventHandler(btnClose_MouseEnter);
            captureToolBar.BtnClose.MouseLeave += new EventHandler(btnClose_MouseLeave);
            captureToolBar.BtnClose.Click += new EventHandler(BtnClose_Click);
            captureToolBar.BtnSaveResolution.Click += new EventHandler(BtnSaveResolution_Click);

            captureToolBar.CboResolutions.ComboBoxControl.EditValueChanged += new EventHandler(ComboBoxControl_EditValueChanged);
            InitResolutions();
            captureToolBar.BtnDetection.Click += new EventHandler(BtnDetection_Click);


        }

        /// <summary>
        /// Chooses the area-detection method from the user configuration: screenshot edge analysis
        /// or selection of an on-screen control.
        /// </summary>
        private void BtnDetection_Click(object sender, System.EventArgs e)
        {
            if (UserConfiguration.GetInstance().DetectionMode == DetectionModes.EdgeDetection)
            {
                StartEdgeDetection();
                return;
            }
            StartControlDetection();
        }

        /// <summary>
        /// Copies the capture window's new resolution into the combo; the flag is cleared first so
        /// ComboBoxControl_EditValueChanged skips calling SetResolution back on the capture window.
        /// </summary>
        void mCaptureForm_Resize(object sender, EventArgs e)
        {
            if(handleComboBoxResolutionEvents)
            {
                try
                {
                    handleComboBoxResolutionEvents = false;
                    captureToolBar.CboResolutions.ComboBoxControl.EditValue = this.CurrentCaptureForm.Resolution;
                }
                finally
                {
                    handleComboBoxResolutionEvents = true;
                }
            }
        }
        

        /// <summary>
        /// Applies the chosen resolution to the capture window; when the flag is already false the
        /// change came from mCaptureForm_Resize and is not applied again. A value that is not a
        /// Resolution reaches SetResolution as null because of the as cast.
        /// </summary>
        private void ComboBoxControl_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if(handleComboBoxResolutionEvents)
                {
                    handleComboBoxResolutionEvents = false;           
                    this.CurrentCaptureForm.SetResolution(captureToolBar.CboResolutions.ComboBoxControl.EditValue as Resolution);
                }
            }
            finally
            {
                handleComboBoxResolutionEvents = true;
            }
        }


        /// <summary>
        /// Ignored while a recording holds the lock. Before closing, the capture window's bounds
        /// are stored so ShowAll can restore them on the next start.
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            if (!mIsLocked)
            {
                if (this.CurrentCaptureForm != null)
                {
                    UserConfiguration.GetInstance().WindowConfiguration.CaptureFormLeft = this.CurrentCaptureForm.AsForm.Bounds.X;
                    UserConfiguration.GetInstance().WindowConfiguration.CaptureFormTop = this.CurrentCaptureForm.AsForm.Bounds.Y;
                    UserConfiguration.GetInstance().WindowConfiguration.CaptureFormWidth = this.CurrentCaptureForm.AsForm.Bounds.Width;
                    UserConfiguration.GetInstance().WindowConfiguration.CaptureFormHeight = this.CurrentCaptureForm.AsForm.Bounds.Height;
                    this.CurrentCaptureForm.AsForm.Close();
                }

                this.Close();
            }
        }

        /// <summary>
        /// Saves the capture window's current area as a named, active resolution in the user
        /// configuration, reloads the combo and selects its last entry, which is the new one
        /// because InitResolutions appends active entries in configuration order. The dialog is
        /// disposed whether or not it was confirmed.
        /// </summary>
        private void BtnSaveResolution_Click(object sender, EventArgs e)
        {
            ResolutionNameForm resolutionNameForm = new ResolutionNameForm();
            if (resolutionNameForm.ShowDialog(this) == DialogResult.OK)
            {
                Resolution resolution = new Resolution();
                resolution.Active = true;
                resolution.Description = resolutionNameForm.ResolutionName;
                resolution.Width = this.CurrentCaptureForm.CaptureArea.Width;
                resolution.Height = this.CurrentCaptureForm.CaptureArea.Height;
                resolution.Position = this.CurrentCaptureForm.CaptureArea.Location;
                UserConfiguration.GetInstance().Resolutions.Add(resolution);
                InitResolutions();
                captureToolBar.CboResolutions.ComboBoxControl.SelectedIndex = captureToolBar.CboResolutions.ComboBoxControl.Properties.Items.Count - 1;
            }
            resolutionNameForm.Dispose();
        }

        /// <summary>
        /// Rebuilds the combo from scratch with only the active resolutions, keeping their order in
        /// the configuration; inactive ones stay stored but are not offered.
        /// </summary>
        public void InitResolutions()
        {
            BindingList<Resolution> resolutions = UserConfiguration.GetInstance().Resolutions;
            captureToolBar.CboResolutions.ComboBoxControl.Properties.Items.Clear();
            for (int i = 0; i < resolutions.Count; i++)
            {
                if (resolutions[i].Active)
                {
                    captureToolBar.CboResolutions.ComboBoxControl.Properties.Items.Add(resolutions[i]);
                }
            }
        }

        /// <summary>
        /// Image index 0 is the close button's normal image and 1 its hover image.
        /// </summary>
        void btnClose_MouseLeave(object sender, EventArgs e)
        {
            captureToolBar.BtnClose.ImageIndex = 0;
        }

        void btnClose_MouseEnter(object sender, EventArgs e)
        {
            captureToolBar.BtnClose.ImageIndex = 1;
        }

        /// <summary>
        /// One-time setup guarded by mInitialized. InitEnums must run first, and the mode combo's
        /// EditValueChanged is subscribed only after InitController has set its initial value, so
        /// that first assignment does not trigger ChangeMode.
        /// </summary>
        public void Initialize()
        {
            if (!mInitialized)
            {
                InitEnums();
                InitController();

                FormClosing += new System.Windows.Forms.FormClosingEventHandler(CapToolBarForm_FormClosing);
                this.Move += new EventHandler(CapToolBarForm_Move);

                // The top-left border picture, the move picture and the top border panel all share
                // the same handlers, so a left-button drag on any of them moves the window.
                captureToolBar.PicBorderTopLeft.MouseDown += new MouseEventHandler(picBorderTopLeft_MouseDown);
                captureToolBar.PicBorderTopLeft.MouseUp += new MouseEventHandler(picBorderTopLeft_MouseUp);
                captureToolBar.PicBorderTopLeft.MouseMove += new MouseEventHandler(captureToolBar1_MouseMove);

                captureToolBar.MovePictureBox.MouseDown += new MouseEventHandler(picBorderTopLeft_MouseDown);
                captureToolBar.MovePictureBox.MouseUp += new MouseEventHandler(picBorderTopLeft_MouseUp);
                captureToolBar.MovePictureBox.MouseMove += new MouseEventHandler(captureToolBar1_MouseMove);

                captureToolBar.PanelBorderTop.MouseDown += new MouseEventHandler(picBorderTopLeft_MouseDown);
                captureToolBar.PanelBorderTop.MouseUp += new MouseEventHandler(picBorderTopLeft_MouseUp);
                captureToolBar.PanelBorderTop.MouseMove += new MouseEventHandler(captureToolBar1_MouseMove);

                // The Tag string is the record toggle state read by Record: "Start" means idle,
                // "Stop" means recording.
                captureToolBar.BtnRecord.Tag = "Start";
                captureToolBar.BtnRecord.ImageIndex = 0;

                captureToolBar.ComboCaptureModes.ComboBoxControl.EditValueChanged +=new EventHandler(comboCaptureModes_EditValueChanged);

                mControlEventsManager = new ControlEventsManager();
                OnClickDelegate action;
                action = new OnClickDelegate(delegate()
                    {
                        this.Record();
                    });
		        // The three indices after the 19 are the normal, mouse-over and click images, here
		        // consecutive entries starting at the button's current index; ShowOnlyValidButtons
		        // later overwrites the same three values.
		        mControlEventsManager.AddButtonControl(captureToolBar.BtnRecord, new ButtonConfig(captureToolBar.BtnRecord, 19, captureToolBar.BtnRecord.ImageIndex, captureToolBar.BtnRecord.ImageIndex+1, captureToolBar.BtnRecord.ImageIndex+2), action);

                action = new OnClickDelegate(delegate()
                    {
                        this.AudioSettings();
                    });           
		        // Audio and folder buttons use every second image: normal, normal + 2 for
		        // mouse-over and normal + 4 for click.
		        mControlEventsManager.AddButtonControl(captureToolBar.BtnAudioSettings, new ButtonConfig(captureToolBar.BtnAudioSettings, 19, captureToolBar.BtnAudioSettings.ImageIndex, captureToolBar.BtnAudioSettings.ImageIndex+2, captureToolBar.BtnAudioSettings.ImageIndex+4), action);

                action = new OnClickDelegate(delegate()
                    {
                        this.FolderSettings();
                    });
		        mControlEventsManager.AddButtonControl(captureToolBar.BtnFolderSettings, new ButtonConfig(captureToolBar.BtnFolderSettings, 19, captureToolBar.BtnFolderSettings.ImageIndex, captureToolBar.BtnFolderSettings.ImageIndex + 2, captureToolBar.BtnFolderSettings.ImageIndex + 4), action);


                
                action = new OnClickDelegate(delegate()
                    {
                        this.Settings();
                    });
                // The settings button only reacts inside a 38 by 38 square around a point 2 px
                // right and 6 px below its centre; for a 50 by 40 button the centre is (27, 26)
                // and the region spans (8, 7) to (46, 45).
                Point center = new Point(captureToolBar.BtnSettings.Width / 2 + 2, captureToolBar.BtnSettings.Height / 2+6);
                Rectangle clickRegion = new Rectangle(center.X - 19, center.Y - 19, 38, 38);
                mControlEventsManager.AddButtonControl(captureToolBar.BtnSettings, new ButtonConfig(clickRegion, captureToolBar.BtnSettings.ImageIndex, captureToolBar.BtnSettings.ImageIndex+1, captureToolBar.BtnSettings.ImageIndex+2), action);


                // A global keyboard hook delivers key presses even when this window has no focus;
                // h_GlobalKeyDown filters them for the record hotkey.
                mHookManager = new HookManager();
                mHookManager.GlobalKeyDown += new KeyEventHandler(h_GlobalKeyDown);

                mInitialized = true;
            }
        }

        /// <summary>
        /// Makes sure Initialize has run before the form is used, then hands this form to the
        /// peak-level controller and starts it.
        /// </summary>
        private void CapToolBarForm_Shown(object sender, EventArgs e)
        {
            if (this.mInitialized == false)
            {
                Initialize();
            }
            PeakLevelController.GetInstance().Control = this;
            PeakLevelController.GetInstance().Run();
        }

        /// <summary>
        /// Last press position on a drag area; -1 on both means no button is held.
        /// </summary>
        private int mLastMouseX = -1;
        private int mLastMouseY = -1;

        void picBorderTopLeft_MouseUp(object sender, MouseEventArgs e)
        {
            mLastMouseX = -1;
            mLastMouseY = -1;
        }

        void picBorderTopLeft_MouseDown(object sender, MouseEventArgs e)
        {
            
            mLastMouseX = e.X;
            mLastMouseY = e.Y;

        }
       

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this may only run once; Initialize's
        /// mInitialized guard ensures that.
        /// </summary>
        private void InitEnums()
        {
            action2Setting.Add(CaptureControlAction.APPLICATION_SPECIFIC, CapToolBarForm.CaptureSettingsType.APPLICATION_SPECIFIC_CONTROL);
            action2Setting.Add(CaptureControlAction.AUDIO_SETTINGS, CapToolBarForm.CaptureSettingsType.AUDIO);
            action2Setting.Add(CaptureControlAction.FOLDER_SETTINGS, CapToolBarForm.CaptureSettingsType.FOLDER_CATEGORY);
            action2Setting.Add(CaptureControlAction.FORMAT_SETTINGS, CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS);
        }

        /// <summary>
        /// Triggers Record only while both the toolbar and the current capture window still exist,
        /// so a late click after closing does nothing.
        /// </summary>
        private void TrayIcon_Click(object sender, EventArgs e)
        {
            if (this.CurrentCaptureForm != null && !this.IsDisposed && !CurrentCaptureForm.AsForm.IsDisposed)
            {
                this.Record();
            }
        }

        /// <summary>
        /// Dispatch order matters: CHANGE_MODE is handled here, then actions with a settings panel
        /// of the current controller toggle that panel, and everything else, including panel
        /// actions whose panel the controller doesn't supply, goes to the controller. Any exception
        /// is shown to the user instead of propagating to the event that raised the action.
        /// </summary>
        private void DoAction(CaptureControlAction actionRequest)
        {

            try
            {
                if (actionRequest.Equals(CaptureControlAction.CHANGE_MODE))
                {
                    this.ChangeMode();
                }
                else if (action2Setting.ContainsKey(actionRequest) && ControllersControls.ContainsKey(action2Setting[actionRequest]))
                {
                    this.SwitchControl(ControllersControls[action2Setting[actionRequest]]);
                }
                else if (actionRequest.Equals(CaptureControlAction.HIDE_DOCKED_WINDOW))
                {
                    // Docking is disabled only if the capture window is visible when the hide
                    // request arrives, so the toolbar stays put instead of snapping to a window
                    // that is about to disappear.
                    mDisableDocking = false;
                    if (mCurrentController.CaptureForm != null && mCurrentController.CaptureForm.AsForm.Visible)
                    {
                        mDisableDocking = true;
                    }
                    mCurrentController.ProcessAction(actionRequest);
                }
                else
                {
                    mCurrentController.ProcessAction(actionRequest);
                }
                this.BringToFront();

            }
            catch (Exception e)
            {
                ErrorHandling.ShowException(e);
            }

        }

        /// <summary>
        /// Switches to the controller chosen in the mode combo. mChangingMode stays true
        /// throughout, even on an exception, so that closing or moving capture windows during the
        /// switch does not close the toolbar or re-dock it; the new capture window is shown topmost
        /// and then placed directly above the toolbar.
        /// </summary>
        private void ChangeMode()
        {
            try
            {
                mChangingMode = true;

                mCurrentController.Shutdown();
                mCurrentController = this.SelectedController;
                this.UpdateVisibilityOfToolbarControls();
                mCurrentController.EarlyStartup();

                this.InitNewControllersControls();
                this.ShowOnlyValidButtons();

                if (mCurrentController.CaptureForm != null)
                {
                    mCurrentController.CaptureForm.AsForm.TopLevel = true;
                    mCurrentController.CaptureForm.AsForm.TopMost = true;
                    mCurrentController.CaptureForm.AsForm.Show();
                    mCurrentController.CaptureForm.AsForm.BringToFront();
                    this.LocateDockedForm();
                }

                captureToolBar.SetPicture(mCurrentController.ToolbarPicture);
                captureToolBar.SetText(mCurrentController.ToString());

            }
            finally
            {
                mChangingMode = false;
            }
        }

        /// <summary>
        /// The detection button only applies to screenshot and video modes; the resolution combo
        /// and its save button are hidden for audio and image extraction, which have no capture
        /// area to size.
        /// </summary>
        private void UpdateVisibilityOfToolbarControls()
        {
            // update visibility of detection button
            captureToolBar.BtnDetection.Visible = mCurrentController.ControllerType == ControllerType.SCREENSHOT_RECORDER || mCurrentController.ControllerType == ControllerType.VIDEO_RECORDER;
            
            // update visibility of resolution combobox
            captureToolBar.CboResolutions.Visible = mCurrentController.ControllerType != ControllerType.AUDIO && mCurrentController.ControllerType != ControllerType.IMAGE_EXTRACT;
            
            // update visibility of save resolution button
            captureToolBar.BtnSaveResolution.Visible = mCurrentController.ControllerType != ControllerType.AUDIO && mCurrentController.ControllerType != ControllerType.IMAGE_EXTRACT;
        }

        /// <summary>
        /// Keeps the form height equal to toolbar plus visible panels. Old panels subtract their
        /// height only if visible; each new panel first adds its height while hidden, and
        /// InitVisibility subtracts it again for those hidden by default. Example: height 107, new
        /// panels of 40 (visible) and 60 (hidden) give 107 + 40 + 60 − 60 = 147.
        /// </summary>
        private void InitNewControllersControls()
        {
            foreach (Control control in ControllersControls.Values)
            {
                if (control.Visible)
                {
                    this.Height -= control.Height;
                }
                this.Controls.Remove(control);
            }

            ControllersControls.Clear();

            Control c;
            foreach (CaptureSettingsType t in Enum.GetValues(typeof(CaptureSettingsType)))
            {
                c = mCurrentController.GetControlForCaptureSettingsType(t);
                if (c != null)
                {
                    this.AddControllersControl(c);
                    ControllersControls.Add(t, c);
                }
            }

            this.InitVisibility();
            this.Width = 366;
        }
        /// <summary>
        /// Docked controls are laid out in reverse z-order, so moving the panel to index 0 docks it
        /// last and stacks it below the toolbar and the panels added before it.
        /// </summary>
        private void AddControllersControl(Control c)
        {
            c.Dock = DockStyle.Top;
            c.Visible = false;
            this.Controls.Add(c);
            this.Controls.SetChildIndex(c, 0);
            this.Height += c.Height;
        }
        /// <summary>
        /// Applies the controller's default visibility per panel and removes the height that
        /// AddControllersControl added for each panel that starts hidden.
        /// </summary>
        private void InitVisibility()
        {
            foreach (CaptureSettingsType t in ControllersControls.Keys)
            {
                bool visible = mCurrentController.GetDefaultVisibilityForCaptureSettingsType(t);
                ControllersControls[t].Visible = visible;
                if (!visible)
                {
                    this.Height -= ControllersControls[t].Height;
                }
            }
        }
        /// <summary>
        /// Toggles a settings panel and resizes the form by its height. When growing pushes the
        /// bottom past the primary screen, the form is moved up: screen height 1080, Top 900,
        /// height 147 + 60 = 207 gives bottom 1107, so Top becomes 873.
        /// </summary>
        private void SwitchControl(Control c)
        {
            c.Visible = !c.Visible;
            if (c.Visible)
            {
                this.Height += c.Height;
                if (this.Bottom > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
                {
                    this.Top = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - this.Height;
                }
            }
            else
            {
                this.Height -= c.Height;
            }
        }

        #region dragging

        /// <summary>
        /// While the left button is held, mouse capture is released and a caption press is
        /// simulated, so Windows runs its own move loop and this form receives ordinary Move
        /// events.
        /// </summary>
        private void captureToolBar1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button.Equals(MouseButtons.Left))
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }


        /// <summary>
        /// Snaps the toolbar to the capture window while it is dragged. A toolbar whose top is at
        /// or below the window's vertical middle is compared by its top edge against the window's
        /// bottom, otherwise by its bottom edge against the window's top.
        /// </summary>
        private void CapToolBarForm_Move(object sender, EventArgs e)
        {
            if (!mDisableDocking && mCurrentController.CaptureForm != null)
            {
                int bottomToolbar;
                int bottomForm;
                Rectangle formBounds = mCurrentController.CaptureForm.AsForm.Bounds;
                DockStyle dockStyle;

                if (this.Location.Y >= (mCurrentController.CaptureForm.AsForm.Top + mCurrentController.CaptureForm.AsForm.Height / 2))
                {
                    bottomToolbar = this.Location.Y;
                    bottomForm = formBounds.Y + formBounds.Height;
                    dockStyle = DockStyle.Bottom;
                }
                else
                {
                    bottomToolbar = this.Location.Y + this.Height;
                    bottomForm = formBounds.Y;
                    dockStyle = DockStyle.Top;
                }

                // The toolbar band is 10 px tall around the reference edge and 5 px wider on each
                // side; the window band is the 5 px above the window's edge. With the window's
                // bottom at 500, a toolbar top from 491 to 504 snaps, provided the bands also
                // overlap horizontally.
                Rectangle toolbarRect = new Rectangle(Location.X - 5, bottomToolbar - 5, this.Width + 10, 10);
                Rectangle formRect = new Rectangle(formBounds.X, bottomForm - 5, formBounds.Width, 5);

                if (formRect.IntersectsWith(toolbarRect))
                {
                    // A snap always aligns the right edges; leaving the snap range sets both axes
                    // to None so later capture-window moves no longer drag the toolbar along.
                    mVerticalDockPosition = dockStyle;
                    mHorizontalDockPosition = DockStyle.Right;
                    this.SetToolbarPosition();
                }
                else
                {
                    mVerticalDockPosition = DockStyle.None;
                    mHorizontalDockPosition = DockStyle.None;
                }
            }
        }

        /// <summary>
        /// Computes the docked location from the current dock state and clamps it so the toolbar
        /// does not extend past the right or bottom of the primary working area. Only the upper
        /// bounds are clamped; negative coordinates are kept.
        /// </summary>
        private void SetToolbarPosition()
        {
            int maxPossibleX;
            int maxPossibleY;
            Point myNewLocation = new Point();
            Rectangle r = Screen.PrimaryScreen.WorkingArea;

            maxPossibleX = r.Width - this.Width;
            maxPossibleY = Screen.PrimaryScreen.WorkingArea.Height - this.Height;

            // Left and Right both align the toolbar's right edge with the capture window's right
            // edge: window at X 1700 with width 400 and toolbar width 366 give X 1734, which a
            // 1920 px working area clamps to 1554.
            switch (mHorizontalDockPosition)
            {
                case DockStyle.Left:
                    if (this.mCurrentController != null)
                    {
                        myNewLocation.X = this.mCurrentController.CaptureForm.AsForm.Location.X + this.mCurrentController.CaptureForm.AsForm.Width - (this.Width);
                    }
                    else
                    {
                        myNewLocation.X = this.CurrentCaptureForm.AsForm.Location.X + this.CurrentCaptureForm.AsForm.Width - (this.Width);
                    }
                    break;

                case DockStyle.Right:
                    if (mCurrentController != null)
                    {
                        myNewLocation.X = this.mCurrentController.CaptureForm.AsForm.Location.X + this.mCurrentController.CaptureForm.AsForm.Width - this.Width;
                    }
                    else
                    {
                        myNewLocation.X = this.CurrentCaptureForm.AsForm.Location.X + this.CurrentCaptureForm.AsForm.Width - this.Width;
                    }
                    break;

                default:
                    myNewLocation.X = this.Location.X;
                    break;
            }

            // Top places the toolbar directly above the capture window, Bottom directly below it;
            // None keeps the current coordinate on that axis.
            switch (mVerticalDockPosition)
            {
                case DockStyle.Top:
                    if (mCurrentController != null)
                    {
                        myNewLocation.Y = mCurrentController.CaptureForm.AsForm.Location.Y - this.Height;
                    }
                    else
                    {
                        myNewLocation.Y = CurrentCaptureForm.AsForm.Location.Y - this.Height;
                    }
                    break;

                case DockStyle.Bottom:
                    if (mCurrentController != null)
                    {
                        myNewLocation.Y = mCurrentController.CaptureForm.AsForm.Location.Y + mCurrentController.CaptureForm.AsForm.Height;
                    }
                    else
                    {
                        myNewLocation.Y = CurrentCaptureForm.AsForm.Location.Y + CurrentCaptureForm.AsForm.Height;
                    }
                    break;

                default:
                    myNewLocation.Y = this.Location.Y;
                    break;
            }

            if (myNewLocation.X > maxPossibleX)
            {
                myNewLocation.X = maxPossibleX;
            }
            if (myNewLocation.Y > maxPossibleY)
            {
                myNewLocation.Y = maxPossibleY;
            }
            this.Location = myNewLocation;
        }

        #endregion

        /// <summary>
        /// Video and audio modes are only offered when a default audio device exists, so the first
        /// controller, which becomes current, is video in that case and screenshot otherwise. Only
        /// the first controller gets EarlyStartup here; the others are started when selected in
        /// ChangeMode.
        /// </summary>
        private void InitController()
        {
            if (GlobalSettings.GetInstance().HasDefaultAudioDevice)
            {
                this.mAllController.Add(new VideoCaptureModeController(this.CreateViewPort()));
                this.mAllController.Add(new AudioCaptureModeController());
            }
            this.mAllController.Add(new ScreenshotModeController(this.CreateViewPort()));
            this.mAllController.Add(new ImageExtractorModeController(this));
            this.mCurrentController = mAllController[0];
            this.mCurrentController.EarlyStartup();
            this.mSelectedController = this.mCurrentController;
            // The property setter fills the mode combo and sets its value to the first controller.
            this.CaptureControllers = mAllController;


            foreach (ICaptureModeController controller in mAllController)
            {
                controller.MediaFileCreated += new MediaFileCreatedDelegate(controller_MediaFileCreated);
                controller.LockControl += new LockChangeDelegate(controller_LockControl);
                controller.UnlockControl += new LockChangeDelegate(controller_UnlockControl);
                
                // Capture windows of the non-current controllers get the docking and closing
                // handlers here.
                if (controller.CaptureForm != null && !controller.CaptureForm.Equals(this.CurrentCaptureForm))
                {
                    controller.CaptureForm.AsForm.Move += new EventHandler(DockedForm_Move);
                    controller.CaptureForm.AsForm.SizeChanged += new EventHandler(CaptureForm_SizeChanged);
                    controller.CaptureForm.AsForm.FormClosed += new FormClosedEventHandler(DockedForm_Close);
                    
                }

            }

            // During the first Initialize run mControlEventsManager is still null, so
            // ShowOnlyValidButtons does nothing at this point.
            this.InitNewControllersControls();
            this.ShowOnlyValidButtons();
        }
        /// <summary>
        /// Same as CreateViewPort except that the ViewPort is constructed with true.
        /// </summary>
        ICaptureForm CreateViewer()
        {
            ViewPort result = new ViewPort(true);
            RegisterHandlers(result);
            return result;

        }
        /// <summary>
        /// Creates a capture window and wires it into docking, closing and resolution syncing
        /// before any controller uses it.
        /// </summary>
        private ICaptureForm CreateViewPort()
        {

            ViewPort result = new ViewPort(false);
            RegisterHandlers(result);
            return result;

        }
        /// <summary>
        /// Move and SizeChanged re-dock the toolbar, FormClosed may close the whole application,
        /// and Resize keeps the resolution combo in sync.
        /// </summary>
        private void RegisterHandlers(Form result)
        {
            result.Move += new EventHandler(DockedForm_Move);
            result.SizeChanged += new EventHandler(CaptureForm_SizeChanged);
            result.FormClosed += new FormClosedEventHandler(DockedForm_Close);
            result.Resize += new EventHandler(mCaptureForm_Resize);
        }
        /// <summary>
        /// Only recording modes react; Record toggles on the button's Tag, so while recording this
        /// stops the recording.
        /// </summary>
        void mCaptureForm_TimeExpired(object sender, EventArgs e)
        {
            if (mCurrentController != null)
            {
                if (this.mCurrentController is AudioCaptureModeController || this.mCurrentController is VideoCaptureModeController)
                {
                    this.Record();
                }
            }
        }

        /// <summary>
        /// A size change moves the window's edges, so the toolbar is re-docked exactly as for a
        /// move.
        /// </summary>
        void CaptureForm_SizeChanged(object sender, EventArgs e)
        {
            this.DockedForm_Move(sender, e);
        }

        /// <summary>
        /// Same toggle as the time-limit handler: for audio or video, Record stops a running
        /// recording.
        /// </summary>
        void mCaptureForm_NoDiskSpaceAvailable(object sender, EventArgs e)
        {
            if (mCurrentController != null)
            {
                if (this.mCurrentController is AudioCaptureModeController || this.mCurrentController is VideoCaptureModeController)
                {
                    this.Record();
                }
            }
        }

        void controller_UnlockControl()
        {
            SetLock(false);
        }

        void controller_LockControl()
        {
            SetLock(true);
        }

        /// <summary>
        /// Locking also locks the current capture window and disables every toolbar control that
        /// could change the area, resolution or close the form during a recording; it expects a
        /// current capture window to exist.
        /// </summary>
        private void SetLock(bool value)
        {
            mIsLocked = value;
            this.CurrentCaptureForm.Locked = value;
            captureToolBar.CboResolutions.Enabled = !value;
            captureToolBar.BtnClose.Visible = !value;
            captureToolBar.BtnDetection.Enabled = !value;
            captureToolBar.BtnSaveResolution.Enabled = !value;
        }

        /// <summary>
        /// Re-raises the controller's event with this form as sender, only when someone is
        /// subscribed.
        /// </summary>
        void controller_MediaFileCreated(object sender, MediaFileCreatedEventArgs e)
        {
            if (MediaFileCreated != null)
            {
                MediaFileCreated(this, e);
            }
        }

        /// <summary>
        /// Keeps the toolbar attached to a moving or resized capture window, unless a mode change
        /// is running or the toolbar is undocked on both axes.
        /// </summary>
        void DockedForm_Move(object sender, EventArgs e)
        {
            if (!mChangingMode)
            {
                if (mHorizontalDockPosition != DockStyle.None || mVerticalDockPosition != DockStyle.None)
                {
                    this.SetToolbarPosition();
                }
            }
        }

        /// <summary>
        /// Closing a capture window outside a mode change and outside a locked recording shuts down
        /// and disposes every controller and then closes the toolbar.
        /// </summary>
        void DockedForm_Close(object sender, EventArgs e)
        {
            if (!mChangingMode && !mIsLocked)
            {
                foreach (ICaptureModeController controller in mAllController)
                {
                    controller.Shutdown();
                    controller.Dispose();
                }
                this.Close();
            }
        }

        /// <summary>
        /// Shows both windows docked right and bottom. A capture window still at (0, 0) is placed
        /// from the saved bounds, or centred when no bounds were saved (stored width below zero): a
        /// 1920 by 1080 screen and a 640 by 480 window give (640, 300).
        /// </summary>
        public void ShowAll()
        {
            this.CurrentCaptureForm.AsForm.Show();
            this.Show();
            mHorizontalDockPosition = DockStyle.Right;
            mVerticalDockPosition = DockStyle.Bottom;
            this.SetToolbarPosition();
            if (this.CurrentCaptureForm.AsForm.Location == Point.Empty)
            {
                if (UserConfiguration.GetInstance().WindowConfiguration.CaptureFormWidth < 0)
                {
                    this.CurrentCaptureForm.AsForm.Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - this.CurrentCaptureForm.AsForm.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - this.CurrentCaptureForm.AsForm.Height / 2);
                }
                else
                {
                    Rectangle windowBounds = new Rectangle();
                    windowBounds.X = UserConfiguration.GetInstance().WindowConfiguration.CaptureFormLeft;
                    windowBounds.Y = UserConfiguration.GetInstance().WindowConfiguration.CaptureFormTop;
                    windowBounds.Width = UserConfiguration.GetInstance().WindowConfiguration.CaptureFormWidth;
                    windowBounds.Height = UserConfiguration.GetInstance().WindowConfiguration.CaptureFormHeight;
                    this.CurrentCaptureForm.AsForm.Bounds = windowBounds;
                }
            }
        }

        /// <summary>
        /// base.OnShown raises Shown first, so CapToolBarForm_Shown has run Initialize and a
        /// current controller exists before its capture window is shown and the toolbar docked to
        /// it.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            mCurrentController.CaptureForm.AsForm.Show();
            mHorizontalDockPosition = DockStyle.Right;
            mVerticalDockPosition = DockStyle.Bottom;
            this.SetToolbarPosition();            
        }

        /// <summary>
        /// Places the capture window so its bottom touches the toolbar's top and the right edges
        /// line up, clamped at 0. Toolbar at (1000, 600), width 366, window 640 by 480 give (726,
        /// 120).
        /// </summary>
        private void LocateDockedForm()
        {
            Point newLocation = new Point();
            newLocation.Y = this.Location.Y - mCurrentController.CaptureForm.AsForm.Height;
            newLocation.X = this.Location.X + this.Width - mCurrentController.CaptureForm.AsForm.Width;
            if (newLocation.Y < 0)
            {
                newLocation.Y = 0;
            }

            if (newLocation.X < 0)
            {
                newLocation.X = 0;
            }
            mCurrentController.CaptureForm.AsForm.Location = newLocation;
        }

        /// <summary>
        /// This handler is subscribed both in InitializeComponent and in Initialize, so it can run
        /// twice; the null check limits disposal of the peak-level controller and the events
        /// manager to the first run. The toolbar position is stored for the next start.
        /// </summary>
        private void CapToolBarForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.mControlEventsManager != null)
            {
                PeakLevelController.GetInstance().Dispose();
                mControlEventsManager.Dispose();
                mControlEventsManager = null;
            }
            this.Dispose();

            UserConfiguration.GetInstance().WindowConfiguration.CaptureToolbarLeft = this.Left;
            UserConfiguration.GetInstance().WindowConfiguration.CaptureToolbarTop = this.Top;
        }

        /// <summary>
        /// The hotkey is the bitwise combination of the two configured keys, e.g. a modifier plus a
        /// letter. It only fires while the toolbar or a capture window is active, and returns while
        /// the user types into a masked text box of the folder settings panel, although the event
        /// is already marked handled at that point.
        /// </summary>
        void h_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            UserConfiguration userSettings = UserConfiguration.GetInstance();
            if (e.KeyData == (userSettings.RecordFirstKey.Key | userSettings.RecordSecondKey.Key))
            {
                if (this.CurrentCaptureForm != null)
                {
                    e.Handled = true;
                    Form activeForm = Form.ActiveForm;
                    if (activeForm != null && (activeForm is CapToolBarForm || activeForm is ICaptureForm))
                    {
                        SettingsFolderControl folderControl = this.ActiveControl as SettingsFolderControl;
                        if (folderControl != null && folderControl.ActiveControl is TextBoxMaskBox)
                        {
                            return;
                        }
                        if (!this.IsDisposed && !CurrentCaptureForm.AsForm.IsDisposed)
                        {
                            this.Record();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Hides the inherited parameterless Dispose: disposes every controller, then the form,
        /// then detaches the global key handler; the freshly created delegate still matches the
        /// subscribed one because delegate equality compares target and method.
        /// </summary>
        public void Dispose()
        {
            foreach (ICaptureModeController controller in mAllController)
            {
                controller.Dispose();
            }
            base.Dispose();

            if (mHookManager != null)
            {
                mHookManager.GlobalKeyDown -= new KeyEventHandler(h_GlobalKeyDown);
            }
        }

        #region Properties

        public bool Docked
        {
            get { return mDocked; }
            set
            {
                mDocked = value;
            }
        }
        #endregion

        /// <summary>
        /// The setter needs a non-empty list, since it selects index 0 before appending every item
        /// to the mode combo.
        /// </summary>
        public BindingList<ICaptureModeController> CaptureControllers
        {
            get
            {
                return mCaptureControllers;
            }
            set
            {
                mCaptureControllers = value;
                if (mCaptureControllers != null)
                {
                    captureToolBar.ComboCaptureModes.ComboBoxControl.EditValue = mCaptureControllers[0];
                    foreach (ICaptureModeController item in mCaptureControllers)
                    {
                        this.captureToolBar.ComboCaptureModes.ComboBoxControl.Properties.Items.Add(item);
                    }
                }
            }
        }

        private BindingList<ICaptureModeController> mCaptureControllers;
        private ICaptureModeController mSelectedController;
        /// <summary>
        /// Controller picked in the mode combo; ChangeMode reads it to decide which controller
        /// becomes current.
        /// </summary>
        public ICaptureModeController SelectedController { get { return mSelectedController; } }

        private void comboCaptureModes_EditValueChanged(object sender, EventArgs e)
        {
            this.mSelectedController = (ICaptureModeController)this.captureToolBar.ComboCaptureModes.ComboBoxControl.EditValue;
            this.DoAction(CaptureControlAction.CHANGE_MODE);
        }


        /// <summary>
        /// Buttons whose settings panel the current controller doesn't supply get the same greyed
        /// image for normal, hover and click, so they show no feedback; a click still reaches
        /// DoAction, which passes it on to the controller.
        /// </summary>
        private void ShowOnlyValidButtons()
        {
            if (mControlEventsManager != null)
            {
                // update AudioButton
                bool valid = this.mCurrentController.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.AUDIO) != null;
                ButtonConfig audioConfig = mControlEventsManager.GetButtonConfig(captureToolBar.BtnAudioSettings);
                if (valid)
                {
                    captureToolBar.BtnAudioSettings.ImageIndex = 0;
                    audioConfig.ImageIndexClick = 4;
                    audioConfig.ImageIndexMouseOver = 2;
                    audioConfig.ImageIndexNormal = 0;
                }
                else
                {
                    captureToolBar.BtnAudioSettings.ImageIndex = 6;
                    audioConfig.ImageIndexClick = 6; 
                    audioConfig.ImageIndexMouseOver = 6; 
                    audioConfig.ImageIndexNormal = 6; 
                }

                // update FormatSettingsButton
                valid = this.mCurrentController.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.FORMAT_SETTINGS) != null;
                ButtonConfig settingsConfig = mControlEventsManager.GetButtonConfig(captureToolBar.BtnSettings);
                if (valid)
                {
                    captureToolBar.BtnSettings.ImageIndex = 0;
                    settingsConfig.ImageIndexClick = 2;
                    settingsConfig.ImageIndexMouseOver = 1;
                    settingsConfig.ImageIndexNormal = 0;
                }
                else
                {
                    captureToolBar.BtnSettings.ImageIndex = 3;
                    settingsConfig.ImageIndexClick = 3;
                    settingsConfig.ImageIndexMouseOver = 3;
                    settingsConfig.ImageIndexNormal = 3;
                }
                
                // update FolderButton
                valid = this.mCurrentController.GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType.FOLDER_CATEGORY) != null;
                ButtonConfig folderConfig = mControlEventsManager.GetButtonConfig(captureToolBar.BtnFolderSettings);
                if (valid)
                {
                    captureToolBar.BtnFolderSettings.ImageIndex = 1;
                    folderConfig.ImageIndexClick = 5;
                    folderConfig.ImageIndexMouseOver = 3;
                    folderConfig.ImageIndexNormal = 1;
                }
                else
                {
                    captureToolBar.BtnFolderSettings.ImageIndex = 7;
                    folderConfig.ImageIndexClick = 7;
                    folderConfig.ImageIndexMouseOver = 7;
                    folderConfig.ImageIndexNormal = 7;
                }
            
            }
        }

        #region event mediaFileCreated
        /// <summary>
        /// Raised with this form as sender whenever any controller reports a created media file.
        /// </summary>
        public event MediaFileCreatedDelegate MediaFileCreated;
        #endregion

        /// <summary>
        /// Screenshot and image-extraction modes act once per press. Other modes toggle on the
        /// button Tag; before starting, the free space of the capture path's drive is checked in
        /// MiB, e.g. 524288000 bytes give 500. At or below the abort limit the start is refused, at
        /// or below the warning limit the user must confirm, and if the drive can't be determined
        /// the check is skipped.
        /// </summary>
        private void Record()
        {
            if (mCurrentController is ScreenshotModeController)
            {
                this.DoAction(CaptureControlAction.SHOT);
            }
            else if (mCurrentController is ImageExtractorModeController)
            {
                this.DoAction(CaptureControlAction.SAVE);
            }
            else if (captureToolBar.BtnRecord.Tag.ToString() == "Start")
            {
                DriveInfo drive = null;
                try
                {
                    drive = new DriveInfo(Directory.GetDirectoryRoot(mCurrentController.CaptureFilePath));
                }
                catch
                {
                    drive = null;
                }
                if (drive != null)
                {
                    float freeSpace = drive.AvailableFreeSpace / (1024f * 1024f);
                    if (freeSpace <= UserConfiguration.GetInstance().MinDiskSpaceAbort)
                    {
                        String text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufLaufwerkVollMsg");
                        XtraMessageBox.Show(String.Format(text, drive.Name), StreamCatcherApplication.ApplicationTitle, MessageBoxButtons.OK);
                        return;
                    }
                    else if (freeSpace <= UserConfiguration.GetInstance().MinDiskSpaceWarning)
                    {
                        String text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufLaufwerkStehenNurNochNMBFreiMsg");
                        DialogResult result = XtraMessageBox.Show(String.Format(text, drive.Name, Math.Round(freeSpace, 0)), StreamCatcherApplication.ApplicationTitle, MessageBoxButtons.YesNo);
                        if (result == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                this.SetRecordButtonActive(true);
                this.DoAction(CaptureControlAction.START);
            }
            else if (captureToolBar.BtnRecord.Tag.ToString() == "Stop")
            {
                this.SetRecordButtonActive(false);
                this.DoAction(CaptureControlAction.STOP);
            }

        }

        /// <summary>
        /// Switches the Tag, image and tooltip together, so the next Record call does the opposite
        /// action.
        /// </summary>
        public void SetRecordButtonActive(bool active)
        {
            if (active)
            {
                captureToolBar.BtnRecord.Tag = "Stop";
                captureToolBar.BtnRecord.ImageIndex = 2;
                captureToolBar.BtnRecord.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufnahmeBeenden");
            }
            else
            {
                captureToolBar.BtnRecord.Tag = "Start";
                captureToolBar.BtnRecord.ImageIndex = 0;
                captureToolBar.BtnRecord.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufnahmeStarten");
            }
        }


        /// <summary>
        /// The three button actions only forward to DoAction, which toggles the matching settings
        /// panel when the controller supplies one.
        /// </summary>
        private void AudioSettings()
        {
            DoAction(CaptureControlAction.AUDIO_SETTINGS);
        }

        private void FolderSettings()
        {
            DoAction(CaptureControlAction.FOLDER_SETTINGS);
        }

        private void Settings()
        {
            DoAction(CaptureControlAction.FORMAT_SETTINGS);
        }
       
        /// <summary>
        /// Finds an area by analysing a screenshot for edges with the three thresholds described
        /// below.
        /// </summary>
        private void StartEdgeDetection()
        {
            // SCHWARZWERTGRENZE

            // Schwarzwert (Durchschnitt R+G+B sind für eine Farbe schwarz)
            // R(0-240) + G(0-240) + B(0-240) < SCHWARZWERTGRENZE == Farbe ist schwarz
            int SCHWARZWERTGRENZE = 30;
            
            // NAHGRENZE
            
            // Einzelwerte zw. zwei Farben um diese Einzelwerte herum, 
            // die es für zwei Farben geben muss um sie als nah beieinander zu erkennen

            // z. Bsp. nahgrenze = 20   BLAU(48), (35), (195), GRÜN(65), (135), (100)
            // Grün < Blau  48 - 65, 35 - 135, 195 - 100
            // Grün - Blau == maximal (20)

            // z. Bsp. nahgrenze = 30   BLAU(48), (35), (195), GRÜN(65), (135), (100)
            // Grün < Blau  48 - 65, 35 - 135, 195 - 100
            // Grün - Blau == nicht (mehr) maximal (25, 100), (30, 30, 30)
            int NAHGRENZE = 40;

            // ZWISCHENRAUMGRENZE
            
            // Einzelwert für Pixel im Zwischenraum zu anderen Farben 
            // falls es für zwischen zwei Farben eine neue Farbe gibt 
            // muss diese z. Bsp. NEUGRÜN(48, 100, 50) sein 
            // mit nahgrenze = 20 und zwischenraumgrenze = 10 

            // Grün(48, 135, 100) < BLAU(48, 35, 195) prüfung
            // Zwischenraum Pruefung NEUGRÜN(Gruen(48, 135, 100), BLAU(48, 35, 195)) <= 10 -> 
            // Pruefung abschliessender NEUGRÜN(48, 100, 50)
            int ZWISCHENRAUMGRENZE = 0; // NICHT AKTIV

            Analyzer analyzer = new Analyzer(SCHWARZWERTGRENZE, NAHGRENZE, ZWISCHENRAUMGRENZE);
            
            // The toolbar is made transparent and the capture window shut down, then pending paint
            // messages are processed and the thread waits 300 ms, so neither window appears in the
            // screenshot.
            this.Opacity = 0;
            this.CurrentCaptureForm.Shutdown();
            Application.DoEvents();
            System.Threading.Thread.Sleep(300);

            Bitmap screenShot = Analyzer.TakeScreenShot();
            analyzer.DrawEdges = false;
            ViewForm viewFormScreenShot = analyzer.Analyze(screenShot);
            
            // Both values are restored when the view closes, with or without a chosen area.
            viewFormScreenShot.FormClosed += delegate
            {
                this.Opacity = 1;
                this.CurrentCaptureForm.Startup();
            };
            // Choosing an area restores the toolbar, applies the area to every capture window and
            // brings the toolbar back to the front.
            viewFormScreenShot.AreaSelected += delegate(Rectangle area)
            {
                this.Opacity = 1;
                // take the selected area and reposition viewPorts
                this.CurrentCaptureForm.Startup();
                RepositionViewportsTo(area);
                this.BringToFront();
            };
        }

        /// <summary>
        /// Lets the user pick an on-screen control as the capture area. Toolbar and capture window
        /// are hidden first and restored only when an area is selected, in the same way as for edge
        /// detection.
        /// </summary>
        private void StartControlDetection()
        {
            SelectControlForm screenshotForm = new SelectControlForm();
            this.Opacity = 0;
            this.CurrentCaptureForm.Shutdown();

            screenshotForm.AreaSelected += delegate(Rectangle area)
            {
                screenshotForm.Close();
                this.Opacity = 1;
                this.CurrentCaptureForm.Startup();
                RepositionViewportsTo(area);
                this.BringToFront();
            };
            screenshotForm.ShowScreenshot(false);
        }

        /// <summary>
        /// Applies the area to every controller's capture window that has a capture area,
        /// processing pending messages after each so the window updates before the next, then
        /// re-docks the toolbar to the current window.
        /// </summary>
        private void RepositionViewportsTo(Rectangle area)
        {
            ICaptureForm form;
            foreach (ICaptureModeController controller in this.CaptureControllers)
            {
                form = controller.CaptureForm;
                if (form.HasCaptureArea)
                {
                    form.CaptureArea = area;
                    Application.DoEvents();
                }
            }
            this.SetToolbarPosition();
        }
       
        /// <summary>
        /// Returns free bytes on the drive of the given path, or 0 on any failure, so 0 means
        /// either a full drive or an unreadable path.
        /// </summary>
        private long GetFreeDiskSpace(string path)
        {
            try
            {
                DriveInfo dInfo = new DriveInfo(path);
                return dInfo.AvailableFreeSpace;
            }
            catch (Exception ex)
            {
                Console.WriteLine("!!! " + ex.Message + "\n" + ex.StackTrace);
                return 0;
            }
        }
        /// <summary>
        /// Designer dispose pattern: releases the components container only when called from
        /// Dispose with disposing true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The transparency key equals the background grey, so every area painted
        /// in exactly that colour is see-through; the window is borderless, topmost and hidden from
        /// the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CapToolBarForm));
            this.captureToolBar = new StreamCatcher.Recorder.View.CaptureToolBarUserControl();
            this.SuspendLayout();
            // 
            // captureToolBar
            // 
            this.captureToolBar.Appearance.BackColor = Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(142)))), ((int)(((byte)(143)))));
            this.captureToolBar.Appearance.Options.UseBackColor = true;
            this.captureToolBar.Dock = DockStyle.Top;
            this.captureToolBar.Location = new Point(0, 0);
            this.captureToolBar.LookAndFeel.SkinName = "DBSkin";
            this.captureToolBar.LookAndFeel.UseDefaultLookAndFeel = false;
            this.captureToolBar.Name = "captureToolBar";
            this.captureToolBar.Size = new Size(366, 105);
            this.captureToolBar.TabIndex = 0;
            // 
            // CapToolBarForm
            // 
            this.Appearance.BackColor = Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(142)))), ((int)(((byte)(143)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(366, 108);
            this.Controls.Add(this.captureToolBar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "DBSkin";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "CapToolBarForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "CapToolBarForm";
            this.TopMost = true;
            this.TransparencyKey = Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(142)))), ((int)(((byte)(143)))));
            this.FormClosing += new FormClosingEventHandler(CapToolBarForm_FormClosing);
            this.ResumeLayout(false);

        }


        private CaptureToolBarUserControl captureToolBar;
        private System.Windows.Forms.Timer timer1;
        private IContainer components;
    }
}
