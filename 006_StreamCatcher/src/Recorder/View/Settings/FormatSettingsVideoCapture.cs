/*
 * Provides the video capture settings panel and acts as the view for an ExportVideoPresenter. The
 * constructor localizes the labels, creates the presenter, binds itself as the presenter's View
 * and lets the presenter fill the combos through the list properties below. Combo changes are
 * passed on to the presenter's handlers. The bitrate, duration, countdown and quality spin edits
 * are clamped or refused in their own event handlers. The hardware acceleration slider shows the
 * system level inverted and writes it back through AccelerationLevel, and
 * CreateConverterConfiguration asks the presenter to rebuild its configuration from the current
 * control values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using StreamCatcher.Export.Presenter;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using JalleTec.Media.Core.Base.Utils;
using DevExpress.XtraEditors;
using StreamCatcher.Export.Model;
using System.Threading;
using StreamCatcher.Services.UI;
using StreamCatcher.Localization;
using StreamCatcher.Config;
using StreamCatcher.Main;
using JalleTec.Media.Core.Capture;
using System.Timers;
using JalleTec.Media.Core.Base;
using Timer = System.Timers.Timer;

namespace StreamCatcher.Recorder.View.Settings
{
    public partial class FormatSettingsVideoCapture : XtraUserControl, IExportVideoView
    {

        #region private members

        /// <summary>
        /// Created in the constructor before Init runs, because InitPresenter and every combo
        /// handler call into it.
        /// </summary>
        private ExportVideoPresenter _presenter;

        /// <summary>
        /// Set when the slider value changes during a mouse drag, so that the level is applied once
        /// on MouseUp rather than at every step of the drag.
        /// </summary>
        private bool mAccelerationLevelChanged = false;
        private bool mMouseDown = false;

        private bool mFullScreenMode = false;

        /// <summary>
        /// Re-entry guard for SetHardwareAccelerationLevel. Resetting the slider in its catch
        /// blocks raises ValueChanged again, and this flag stops that second call.
        /// </summary>
        private bool isSettingHardwareAccelerationLevel = false;

        private CapturerUtils mCapUtils = new CapturerUtils();


        #endregion


        #region publicfields

        public event EventHandler<BSEventArgs<int>> SplitSizeChanged;

        #endregion


        #region publicproperties

        
        /// <summary>
        /// Only hiding is supported: setting false shrinks the control by the panel's height and
        /// hides the slider, its two labels and the info icon, while setting true throws.
        /// </summary>
        public bool ShowHardwareAccelerationSettings
        {
            get { return panelHardwareAcceleration.Visible; }
            set
            {
                if (!value)
                {
                    this.Height -= panelHardwareAcceleration.Height;
                    panelHardwareAcceleration.Visible = trackBarHardwareAcceleration.Visible = lblMaxHardwareAcceleration.Visible=infoControl.Visible=lblNoHardwareAcceleration.Visible = value;
                    
                }
                else
                    throw new Exception("Not implemented");
            }
        }

        /// <summary>
        /// Setting false removes the countdown strip: the control shrinks by that panel's height
        /// and the quality label and spin move up to 73 and 70 px below the resolution combo's top.
        /// Setting true throws.
        /// </summary>
        public bool ShowCaptureAreaSettings
        {
            get { return panelCaptureArea.Visible; }
            set
            {
                if (!value)
                {
                    this.Height -= panelCaptureArea.Height;
                    lblQuality.Top = comboResolution.Top + 73;
                    spinQuality.Top = comboResolution.Top + 70;
                    panelCaptureArea.Visible = this._countdownTimerLabelControl.Visible = _countdownTimerSpinEdit.Visible = this._countdownTimerSecLabelControl.Visible = value;

                }
                else
                    throw new Exception("Not implemented");
            }
        }

        /// <summary>
        /// Plain flag: nothing else in this class reads or writes it.
        /// </summary>
        public bool FullScreenMode
        {
            get { return mFullScreenMode; }
            set { mFullScreenMode = value; }
        }

        public bool CaptureMouse
        {
            get { return chkCaptureMousePointer.Checked; }
            set { chkCaptureMousePointer.Checked = value; }
        }
        /// <summary>
        /// Truncates the spin's decimal value to whole seconds, so 7.9 reads as 7. There is no
        /// setter; the stored length is loaded in the constructor.
        /// </summary>
        public int CoutdownTimer
        {
            get { return (int) _countdownTimerSpinEdit.Value; }
           
        }
        
        #endregion

        #region constructor

        /// <summary>
        /// The order is fixed. Controls must exist before LocalizeStrings, and the presenter must
        /// exist with View set before Init, because Init reaches InitPresenter and calls
        /// _presenter.Init().
        /// </summary>
        public FormatSettingsVideoCapture()
        {
            InitializeComponent();
            LocalizeStrings();
            
            _presenter = new ExportVideoPresenter();
            _presenter.View = this;

            Init();

            // Setting this value passes through _countdownTimerSpinEdit_EditValueChanging, which
            // writes the same value back to UserConfiguration.
            _countdownTimerSpinEdit.Value = UserConfiguration.GetInstance().CountdowntimerLength;
            // The value is assigned while the designer maximum of 99999 still applies, then the
            // range is narrowed to 1 to MaxRecordingTime, so the field starts at the allowed
            // maximum.
            spinRecordingDuration.Value = UserConfiguration.MaxRecordingTime;
            spinRecordingDuration.Properties.MaxValue = UserConfiguration.MaxRecordingTime;
            spinRecordingDuration.Properties.MinValue = 1;
        }

        #endregion

        #region onCreateControl

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Subscribes here rather than in the constructor because ParentForm is only known once
            // the control has been created inside a form. On close, the presenter is told the view
            // is going away.
            this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
        }

        
        #endregion

        

        #region private helper

        /// <summary>
        /// Replaces the designer's placeholder texts with strings from the application localizer.
        /// The resolution label gets a colon appended, and the duration-limit label has
        /// MaxRecordingTime formatted into its {0} slot.
        /// </summary>
        private void LocalizeStrings()
        {
            

            StreamCatcherLocalizer localizer = StreamCatcherApplication.GetLocalizer();
            lblMaxHardwareAcceleration.Text = localizer.GetLocalizedString("general.maximal");
            lblNoHardwareAcceleration.Text = localizer.GetLocalizedString("general.keine");
            
            chkCaptureMousePointer.Properties.Caption = localizer.GetLocalizedString("general.mauszeigerAufnehmen");

            lblMaxBitrate.Text = localizer.GetLocalizedString("general.maxKbs");
            label1.Text = localizer.GetLocalizedString("general.mittlKbs");
            this.lblMinBitrate.Text = localizer.GetLocalizedString("general.minKbs");
            lblVideoCompressor.Text = localizer.GetLocalizedString("general.OutputFormVideo");
            this.lblAudioCompressor.Text = localizer.GetLocalizedString("general.OutputFormAudio");
            this.lblFormat.Text = localizer.GetLocalizedString("general.OutputFormFormat");
            lblFps.Text = localizer.GetLocalizedString("general.framesProS");
            lblResolution.Text = localizer.GetLocalizedString("general.aufloesung") + ":";
            this._countdownTimerLabelControl.Text = localizer.GetLocalizedString("general.countdown");
            this._countdownTimerSecLabelControl.Text = localizer.GetLocalizedString("general.sekunden");
            lblProfile.Text = localizer.GetLocalizedString("general.profil");
            lblRecordingDuration.Text =localizer.GetLocalizedString("general.Aufnahmedauer");
            spinRecordingDuration.ToolTip = localizer.GetLocalizedString("general.AufnahmedauerInMinuten");

            lblQuality.Text = localizer.GetLocalizedString("general.qualitaet");

            lblDurLimited.Text = string.Format(localizer.GetLocalizedString("general.aufnahmeBegrenztLabel"), UserConfiguration.MaxRecordingTime);
        }

        /// <summary>
        /// Narrows the control from the designer width of 1042 to 366. It then sets the slider to
        /// six positions (0 to 5) with one tick per step, loads the capture defaults, titles the
        /// three section panels and fills the info icon's text.
        /// </summary>
        private void Init()
        {
            this.Width = 366;
            this.panelControlFormat.Width = 366;

            trackBarHardwareAcceleration.Properties.Maximum = 5;
            trackBarHardwareAcceleration.Properties.TickFrequency = 1;
            trackBarHardwareAcceleration.Properties.LargeChange = 1;
            trackBarHardwareAcceleration.Properties.Minimum = 0;
            trackBarHardwareAcceleration.Properties.TickStyle = TickStyle.BottomRight;
            trackBarHardwareAcceleration.BackColor = Color.FromArgb(54,58,62);

            InitCaptureDefaults();

            
            panelHardwareAcceleration.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.hardwarebeschleunigung");
            panelCaptureArea.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.countdown");
            panelControlFormat.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.videoeinstellungen");
            InitControls();
            string info =  StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.wichtigerHinweis") + ":";
            string info1 = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.info1");

            this.infoControl.InitControl(info, info1);

        }
        

        #region UI

        /// <summary>
        /// The three combo handlers are attached before InitPresenter, so any value the presenter
        /// puts into these combos during its Init already reaches the presenter handlers. The
        /// duration spin is shown and the stretch combo hidden afterwards.
        /// </summary>
        private void InitControls()
        {
            //wireup
            comboExportMedium.EditValueChanged += new EventHandler(comboExportMedium_EditValueChanged);
            comboProfiles.EditValueChanged += new EventHandler(comboProfiles_EditValueChanged);
            comboBitrateMode.EditValueChanged += new EventHandler(comboBitrateMode_EditValueChanged);
            
            InitPresenter();

            InitConfigPanels();

            lblRecordingDuration.Visible = true;
            spinRecordingDuration.Visible = true;
            comboStretchMode.Visible = false;
        }
        

        /// <summary>
        /// Offers WMV, MP4 and Custom, seeds a fresh ConverterConfiguration with the configured
        /// default format, then lets the presenter populate the view.
        /// </summary>
        private void InitPresenter()
        {
            _presenter.SupportedVideoFormats = new VideoFormat[] { VideoFormat.WMV, VideoFormat.MP4, VideoFormat.Custom };
            _presenter.Config = new ConverterConfiguration();
            _presenter.Config.VideoSettings.VideoFormat = VideoConfiguration.GetInstance().DefaultFormat;
            _presenter.Init();
        }

        /// <summary>
        /// Places the compressor panel just left of and above the quality label, and lays the
        /// profile panel exactly over the resolution panel. The Show* properties decide which of
        /// each overlapping pair is visible.
        /// </summary>
        private void InitConfigPanels()
        {

            pnlCompressors.Left = this.lblQuality.Left - 10;
            pnlCompressors.Top = this.lblQuality.Top - 4;

            pnlProfiles.Left = this.pnlResolution.Left;
            pnlProfiles.Top = this.pnlResolution.Top;
        }

        /// <summary>
        /// Reads the saved mouse-capture choice and the current system acceleration level. A level
        /// outside 0 to 5 leaves the slider at its default.
        /// </summary>
        private void InitCaptureDefaults()
        {
           
            VideoConfiguration config = UserConfiguration.GetInstance().VideoConfiguration;
            
           
            this.CaptureMouse = config.MouseCapture;

            try
            {
                int hwAccelerationLevel = AccelerationLevel.GetAccelerationLevel();
                if (hwAccelerationLevel >= 0 && hwAccelerationLevel <= 5)
                {
                    //Level and value are inverted
                    hwAccelerationLevel = Math.Abs(hwAccelerationLevel - 5);
                    // The slider shows 5 minus the level: level 0 puts the slider at 5, and level
                    // 5 puts it at 0.
                    this.trackBarHardwareAcceleration.Value = hwAccelerationLevel;
                }
                // The handlers are attached only after the initial Value is set, so loading the
                // current level does not write it straight back. If GetAccelerationLevel throws,
                // the error is shown and the slider gets no handlers at all.
                trackBarHardwareAcceleration.ValueChanged += new EventHandler(Bar_ValueChanged);
                trackBarHardwareAcceleration.MouseUp += new MouseEventHandler(trackBarHardwareAcceleration_MouseUp);
                trackBarHardwareAcceleration.MouseDown += new MouseEventHandler(trackBarHardwareAcceleration_MouseDown);
            }
            catch (Exception e)
            {
                ErrorHandling.ShowException(e);
            }
        }

       

        #endregion

        #endregion

        /// <summary>
        /// Clearing Config before SaveConfiguration makes the presenter build a new configuration
        /// from the view's current values. The frame rate is then fixed at 25, whatever spinFPS
        /// shows.
        /// </summary>
        public ConverterConfiguration CreateConverterConfiguration()
        {
            
            _presenter.Config = null;
            _presenter.SaveConfiguration();

            
            _presenter.Config.VideoSettings.FrameRate = 25;

            return _presenter.Config;
        }

        /// <summary>
        /// Returns null when the duration is 0 or less, or when reading or converting it throws. A
        /// value above MaxRecordingTime is capped, and the cap is also written back to the spin:
        /// with a maximum of 5, a value of 7 gives a five-minute TimeSpan and the spin shows 5.
        /// </summary>
        public TimeSpan? GetRecordingDurationMinutes()
        {
            try
            {
                int duration = Convert.ToInt32(spinRecordingDuration.Value);
                
                if (duration > 0)
                {
                    if (duration > UserConfiguration.MaxRecordingTime)
                    {
                        duration = UserConfiguration.MaxRecordingTime;
                        spinRecordingDuration.Value = UserConfiguration.MaxRecordingTime;
                    }
                    return TimeSpan.FromMinutes(duration);
                }
                return null;
            }
            catch { return null;}

        }

        #region wireups

        private void comboProfiles_EditValueChanged(object sender, EventArgs e)
        {
            // A selection that is not an IProfile arrives at the presenter as null.
            this._presenter.OnProfileChanged(this.comboProfiles.EditValue as IProfile);
        }

        private void comboBitrateMode_EditValueChanged(object sender, EventArgs e)
        {
            this._presenter.OnBitrateModeChanged(this.comboBitrateMode.EditValue as BitrateTypeItem);
        }

        private void comboExportMedium_EditValueChanged(object sender, EventArgs e)
        {
            // Stops at a null or non-ExportFormat value, so the presenter is only told about real
            // formats. The bitrate range is updated first, so the new bounds are already in place
            // when the presenter reacts.
            ExportFormat item = this.comboExportMedium.EditValue as ExportFormat;
            if (item == null)
            {
                return;
            }

            this.UpdateBitrateBorders(item);
            this._presenter.OnExportMediumChanged(this.comboExportMedium.EditValue as ExportFormat);
        }

        private void trackBarHardwareAcceleration_MouseDown(object sender, MouseEventArgs e)
        {
            mMouseDown = true;
        }

        /// <summary>
        /// Ends a drag. If the value moved while the button was held, the final position is applied
        /// once and the flag is cleared for the next drag.
        /// </summary>
        private void trackBarHardwareAcceleration_MouseUp(object sender, MouseEventArgs e)
        {
            mMouseDown = false;

            if (mAccelerationLevelChanged)
            {
                SetHardwareAccelerationLevel();
                mAccelerationLevelChanged = false;
            }
        }

        /// <summary>
        /// During a mouse drag this only records the change. Keyboard and programmatic changes
        /// apply the level at once.
        /// </summary>
        private void Bar_ValueChanged(object sender, EventArgs e)
        {
            if (mMouseDown)
            {
                mAccelerationLevelChanged = true;
            }
            else
            {
                SetHardwareAccelerationLevel();
            }
        }

        private void comboAudioCompressor_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            // Each compressor combo has a dropdown button and a second plain button. Only the
            // plain one opens the compressor configuration, and if the empty first entry is
            // selected, the presenter receives null.
            if (e.Button.Kind != ButtonPredefines.Combo)
            {
                this._presenter.OnConfigureCompressorClick(this.comboAudioCompressor.EditValue as DsDeviceItem);
            }
        }

        private void comboVideoCompressor_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != ButtonPredefines.Combo)
            {
                this._presenter.OnConfigureCompressorClick(this.comboVideoCompressor.EditValue as DsDeviceItem);
            }
        }

        /// <summary>
        /// Keeps min ≤ avg ≤ max by pushing the other two up to the new minimum. With min 300, avg
        /// 200 and max 250, avg and max both become 300.
        /// </summary>
        private void spinMinBitrate_Validated(object sender, EventArgs e)
        {
            if (spinAvgBitrate.Value < spinMinBitrate.Value)
            {
                spinAvgBitrate.Value = spinMinBitrate.Value;
            }
            if (spinMaxBitrate.Value < spinMinBitrate.Value)
            {
                spinMaxBitrate.Value = spinMinBitrate.Value;
            }
        }

        /// <summary>
        /// Keeps the ordering around the new average: a higher minimum is pulled down to it, and a
        /// lower maximum is pushed up to it.
        /// </summary>
        private void spinAvgBitrate_Validated(object sender, EventArgs e)
        {
            if (spinMinBitrate.Value > spinAvgBitrate.Value)
            {
                spinMinBitrate.Value = spinAvgBitrate.Value;
            }
            if (spinMaxBitrate.Value < spinAvgBitrate.Value)
            {
                spinMaxBitrate.Value = spinAvgBitrate.Value;
            }
        }

        /// <summary>
        /// Pulls the average and then the minimum down to the new maximum. With max 150, avg 200
        /// and min 180, both become 150.
        /// </summary>
        private void spinMaxBitrate_Validated(object sender, EventArgs e)
        {
            if (spinAvgBitrate.Value > spinMaxBitrate.Value)
            {
                spinAvgBitrate.Value = spinMaxBitrate.Value;
            }
            if (spinMinBitrate.Value > spinMaxBitrate.Value)
            {
                spinMinBitrate.Value = spinMaxBitrate.Value;
            }
        }

        /// <summary>
        /// Keeps the duration between 1 and MaxRecordingTime. Each correction raises this event
        /// again, but the second pass finds the value in range and stops.
        /// </summary>
        private void spinRecordingDuration_EditValueChanged(object sender, EventArgs e)
        {
            if (spinRecordingDuration.Value < 1)
                spinRecordingDuration.Value = 1;

            if (spinRecordingDuration.Value > UserConfiguration.MaxRecordingTime)
                spinRecordingDuration.Value = UserConfiguration.MaxRecordingTime;
        }

        #endregion

        /// <summary>
        /// Converts the slider position back to a system level, where position 5 is level 0, and
        /// writes it. If writing throws, the slider is reset to the level actually in effect. The
        /// guard flag stops those resets from re-entering this method through Bar_ValueChanged.
        /// </summary>
        private void SetHardwareAccelerationLevel()
        {
            if (isSettingHardwareAccelerationLevel)
            {
                return;
            }

            isSettingHardwareAccelerationLevel = true;
            try
            {
                int level = trackBarHardwareAcceleration.Value;
                
                level = Math.Abs(level-5);

                AccelerationLevel.SetAccelerationLevel(level);
            }
            catch (System.Security.SecurityException) 
            {
                // Writing the level was refused, so the slider goes back to the current system
                // level, provided that level is within 0 to 5.
                int hwAccelerationLevel = AccelerationLevel.GetAccelerationLevel();
                if (hwAccelerationLevel >= 0 && hwAccelerationLevel <= 5)
                {
                    //Level and value are inverted
                    hwAccelerationLevel = Math.Abs(hwAccelerationLevel - 5);
                    this.trackBarHardwareAcceleration.Value = hwAccelerationLevel;
                }
            }
            catch (Exception e)
            {
                // Any other failure is printed to the console, and the slider is reset to the
                // current system level in the same way.
                Console.WriteLine(e.Message);
                int hwAccelerationLevel = AccelerationLevel.GetAccelerationLevel();
                if (hwAccelerationLevel >= 0 && hwAccelerationLevel <= 5)
                {
                    //Level and value are inverted
                    hwAccelerationLevel = Math.Abs(hwAccelerationLevel - 5);
                    this.trackBarHardwareAcceleration.Value = hwAccelerationLevel;
                }
                
            }
            
            isSettingHardwareAccelerationLevel = false;
        }
        #region capute window

        public event EventHandler CaptureWindowMove;

        private void cbWindows_SelectedIndexChanged(object sender, EventArgs e)
        {
            CaptureWindowMove(this, e);
        }
        /// <summary>
        /// Pairs a window handle with its title. ToString returns the title, so a combo of these
        /// items displays window names while WindowHandle keeps the handle.
        /// </summary>
        private class WindowsComboItem
        {
            private KeyValuePair<IntPtr, string> mEntry;
            public WindowsComboItem(KeyValuePair<IntPtr, string> pEntry)
            {
                mEntry = pEntry;
            }
            public override string ToString()
            {
                return mEntry.Value.ToString();
            }

            public IntPtr WindowHandle
            {
                get
                {
                    return mEntry.Key;
                }
            }

        }

        #endregion

        
        #region IExportVideoView Members

        /// <summary>
        /// WMV limits all three bitrate spins to 192–15000. Other formats return without touching
        /// the bounds, so a range set for an earlier WMV selection stays in force.
        /// </summary>
        void UpdateBitrateBorders(ExportFormat format)
        {
            VideoFormat vF = format.Format;
            if (vF == VideoFormat.WMV)
            {
                this.spinMinBitrate.Properties.MinValue = spinAvgBitrate.Properties.MinValue = spinMaxBitrate.Properties.MinValue = 192;
                this.spinMinBitrate.Properties.MaxValue = spinAvgBitrate.Properties.MaxValue = spinMaxBitrate.Properties.MaxValue = 15000;
            }
            else
            {
                return;
            }
        }

        public IntPtr ControlHandle
        {
            // Reading Handle creates the native window if it does not exist yet.
            get { return this.Handle; }
        }

        /// <summary>
        /// The getter copies the combo items into a new list. The setter clears the combo and loads
        /// the given formats. The other list properties below follow the same pattern.
        /// </summary>
        public List<ExportFormat> ExportFormats
        {
            get
            {
                List<ExportFormat> eF = new List<ExportFormat>();
                foreach (ExportFormat item in comboExportMedium.Properties.Items)
                {
                    eF.Add(item);
                }
                return eF;
            }

            set
            {
                ((CollectionBase)comboExportMedium.Properties.Items).Clear();
                comboExportMedium.Properties.Items.AddRange(value);
            }
        }

        public List<BitrateTypeItem> BitrateTypes
        {
            get
            {
                List<BitrateTypeItem> bI = new List<BitrateTypeItem>();
                foreach (BitrateTypeItem item in comboBitrateMode.Properties.Items)
                {
                    bI.Add(item);
                }
                return bI;
            }

            set
            {
                ((CollectionBase)comboBitrateMode.Properties.Items).Clear();
                comboBitrateMode.Properties.Items.AddRange(value);
            }
        }

        /// <summary>
        /// The setter puts an empty string in front of the devices so that "none" can be selected.
        /// The getter removes the entry at index 0 from the combo itself before copying, so the
        /// result holds only DsDeviceItem entries.
        /// </summary>
        public List<DsDeviceItem> VideoCompressors
        {
            get
            {
                ((CollectionBase)comboVideoCompressor.Properties.Items).RemoveAt(0);
                List<DsDeviceItem> vC = new List<DsDeviceItem>();
                foreach (DsDeviceItem item in comboVideoCompressor.Properties.Items)
                {
                    vC.Add(item);
                }
                return vC;
            }

            set
            {
                ((CollectionBase)comboVideoCompressor.Properties.Items).Clear();
                comboVideoCompressor.Properties.Items.Add(String.Empty);
                comboVideoCompressor.Properties.Items.AddRange(value);
            }
        }

        /// <summary>
        /// Same layout as VideoCompressors: an empty first entry is added on set, and index 0 is
        /// removed from the combo on get.
        /// </summary>
        public List<DsDeviceItem> AudioCompressors
        {
            get
            {
                ((CollectionBase)comboAudioCompressor.Properties.Items).RemoveAt(0);
                List<DsDeviceItem> aC = new List<DsDeviceItem>();
                foreach (DsDeviceItem item in comboAudioCompressor.Properties.Items)
                {
                    aC.Add(item);
                }
                return aC;
            }

            set
            {
                ((CollectionBase)comboAudioCompressor.Properties.Items).Clear();
                comboAudioCompressor.Properties.Items.Add(String.Empty);
                comboAudioCompressor.Properties.Items.AddRange(value);
            }
        }

        public List<Resolution> Resolutions
        {
            get
            {
                List<Resolution> rF = new List<Resolution>();
                foreach (Resolution item in comboResolution.Properties.Items)
                {
                    rF.Add(item);
                }
                return rF;
            }

            set
            {
                ((CollectionBase)comboResolution.Properties.Items).Clear();
                comboResolution.Properties.Items.AddRange(value);
            }
        }

        public List<IProfile> Profiles
        {
            get
            {
                List<IProfile> pF = new List<IProfile>();
                foreach (IProfile item in comboProfiles.Properties.Items)
                {
                    pF.Add(item);
                }
                return pF;
            }

            set
            {
                ((CollectionBase)comboProfiles.Properties.Items).Clear();
                comboProfiles.Properties.Items.AddRange(value);
            }
        }



        /// <summary>
        /// The getter returns int.MinValue if converting the spin value throws. The setter ignores
        /// zero and negative values and keeps the current one. BitrateAvg, BitrateMax and Quality
        /// work the same way.
        /// </summary>
        public int BitrateMin
        {
            get
            {
                try
                {
                    return (int)spinMinBitrate.Value;
                }
                catch
                {
                    return int.MinValue;
                }
            }

            set
            {
                if (value > 0)
                {
                    spinMinBitrate.Value = value;
                   
                }
            }
        }

        public int BitrateAvg
        {
            get
            {
                try
                {
                    return (int)spinAvgBitrate.Value;
                }
                catch
                {
                    return int.MinValue;
                }
            }

            set
            {
                if (value > 0)
                {
                    spinAvgBitrate.Value = value;
                    
                }
            }
        }

        public int BitrateMax
        {
            get
            {
                try
                {
                    return (int)spinMaxBitrate.Value;
                }
                catch
                {
                    return int.MinValue;
                }
            }

            set
            {
                if (value > 0)
                {
                    spinMaxBitrate.Value = value;
                    
                }
            }
        }

        public int Quality
        {
            get
            {
                try
                {
                    return (int)spinQuality.Value;
                }
                catch
                {
                    return int.MinValue;
                }
            }
            set
            {
                if (value > 0)
                { 
                    spinQuality.Value = value;
                }
            }
        }

        /// <summary>
        /// Assigning here raises comboExportMedium_EditValueChanged, which updates the bitrate
        /// bounds and notifies the presenter.
        /// </summary>
        public ExportFormat ExportFormat
        {
            get
            {
                return this.comboExportMedium.EditValue as ExportFormat;
            }

            set
            {
                this.comboExportMedium.EditValue = value;
            }
        }

        public BitrateTypeItem BitrateType
        {
            get
            {
                return this.comboBitrateMode.EditValue as BitrateTypeItem;
                
            }

            set
            {
                this.comboBitrateMode.EditValue = value;
                
            }
        }

        
        public DsDeviceItem VideoCompressor
        {
            get
            {
                return this.comboVideoCompressor.EditValue as DsDeviceItem;
            }

            set
            {
                this.comboVideoCompressor.EditValue = value;
            }
        }

        public DsDeviceItem AudioCompressor
        {
            get
            {
                return this.comboAudioCompressor.EditValue as DsDeviceItem;
            }

            set
            {
                this.comboAudioCompressor.EditValue = value;
            }
        }

        public Resolution Resolution
        {
            get
            {
                return this.comboResolution.EditValue as Resolution;
                
            }

            set
            {
                this.comboResolution.EditValue = value;
                
            }
        }

        public IProfile Profile
        {
            get
            {
                return this.comboProfiles.EditValue as IProfile;
                
            }

            set
            {
                this.comboProfiles.EditValue = value;
            }
        }

        /// <summary>
        /// Reads true only when both the min and max spins are enabled. The average spin is never
        /// affected.
        /// </summary>
        public bool EnableBitrateMinMax
        {
            get
            {
                return spinMinBitrate.Enabled && spinMaxBitrate.Enabled;
            }

            set
            {
                spinMinBitrate.Enabled = spinMaxBitrate.Enabled = value;
            }
        }

        /// <summary>
        /// Always false, so the presenter is never asked for the full profile list by this view.
        /// </summary>
        public bool ShowAllProfiles
        {
            get
            {
                return false;
            }
        }

        public bool ShowResolutions
        {
            get
            {
                return pnlResolution.Visible;
            }
            set
            {
                pnlResolution.Visible = value;
            }
        }

        public bool ShowCompressors
        {
            get
            {
                return pnlCompressors.Visible;
            }
            set
            {
                pnlCompressors.Visible = value;
            }
        }

        public bool ShowProfiles
        {
            get
            {
                return pnlProfiles.Visible;
            }
            set
            {
                pnlProfiles.Visible = value;
            }
        }

        public bool ShowBitrates
        {
            get
            {
                return pnlBitrate.Visible;
            }
            set
            {
                pnlBitrate.Visible = value;
            }
        }

        /// <summary>
        /// Maps to Enabled, not Visible. InitControls hides the stretch combo, so this only changes
        /// whether it would accept input.
        /// </summary>
        public bool ShowStretchMode
        {
            get
            {
                return comboStretchMode.Enabled;
            }
            set
            {
                comboStretchMode.Enabled = value;
            }
        }

        /// <summary>
        /// Zero or negative values leave that spin unchanged. The min and max spins are enabled
        /// according to minMaxEnabled, and the average spin stays enabled.
        /// </summary>
        public void SetBitrate(int min, int avg, int max, bool minMaxVisible, bool minMaxEnabled)
        {
            if (min > 0)
            {
                spinMinBitrate.Value = min;
            }

            if (avg > 0)
            {
                spinAvgBitrate.Value = avg;
            }

            if (max > 0)
            {
                spinMaxBitrate.Value = max;
            }

            spinMinBitrate.Enabled = spinMaxBitrate.Enabled = minMaxEnabled;
            
        }

        public List<StretchModeItem> StretchModes
        {
            get
            {
                List<StretchModeItem> sM = new List<StretchModeItem>();
                foreach (StretchModeItem item in comboStretchMode.Properties.Items)
                {
                    sM.Add(item);
                }
                return sM;
            }
            set
            {
                ((CollectionBase)comboStretchMode.Properties.Items).Clear();
                comboStretchMode.Properties.Items.AddRange(value);
            }
        }

        public StretchModeItem StretchMode
        {
            get
            {
                return comboStretchMode.EditValue as StretchModeItem;
            }
            set
            {
                comboStretchMode.EditValue = value;
            }
        }

        private void comboResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the new selection on, or null if the selected item is not a Resolution.
            _presenter.OnResolutionChanged(comboResolution.EditValue as Resolution);
        }
        
        #endregion


        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _presenter.ViewClosing();
        }

        /// <summary>
        /// Shared by the bitrate and duration spins. Text that does not parse as an integer becomes
        /// 0, so "12.5" or an empty field gives 0. A parsed value is clamped to the sender's
        /// MinValue and MaxValue, then to at least 0. For WMV, 100 becomes 192 and 20000 becomes
        /// 15000.
        /// </summary>
        private void spin_EditValueChanging(object sender, ChangingEventArgs e)
        {
            int result = 0;

            if (Int32.TryParse(e.NewValue.ToString(), out result))
            {
                SpinEdit spinEdit = sender as SpinEdit;
                if (spinEdit != null)
                {
                    if (result < spinEdit.Properties.MinValue)
                    {
                        result = (int)spinEdit.Properties.MinValue;
                    }
                    if (result > spinEdit.Properties.MaxValue)
                    {
                        result = (int)spinEdit.Properties.MaxValue;
                    }
                }

                if (result < 0)
                {
                    result = 0;
                }


            }
            e.NewValue = result;
        }

        /// <summary>
        /// Refuses negative or unparsable input by cancelling the change, so the previous value
        /// stays. Every accepted value is stored in UserConfiguration at once, without waiting for
        /// the form to close.
        /// </summary>
        private void _countdownTimerSpinEdit_EditValueChanging(object sender, ChangingEventArgs e)
        { 
             int result = 0;

             if (Int32.TryParse(e.NewValue.ToString(), out result))
             {
                 if (result < 0)
                 {
                     e.Cancel = true;
                     return;
                 }
                 
                
                 e.NewValue = result;
                 UserConfiguration.GetInstance().CountdowntimerLength = result;
             }
             else
             {
                 e.Cancel = true;
             }
        }

        /// <summary>
        /// Accepts only whole numbers from 1 to 100. Anything else cancels the change rather than
        /// clamping it, unlike spin_EditValueChanging.
        /// </summary>
        private void spinQuality_EditValueChanging(object sender, ChangingEventArgs e)
        {
            int result = 0;

            if (Int32.TryParse(e.NewValue.ToString(), out result))
            {
                if (result < 1 || result > 100)
                {
                    e.Cancel = true;
                    return;
                }
                e.NewValue = result;
                
            }
            else
            {
                e.Cancel = true;
            }
        }

        public void SetQuality(int value)
        {
            // Clamps to 0–100 before assigning: 150 becomes 100 and -5 becomes 0.
            this.spinQuality.Value = Math.Max(0,Math.Min(100,value));
        }

        public bool ShowQuality
        {
            get
            {
                return this.lblQuality.Visible;
            }
            // Shows or hides the quality label and the quality spin together.
            set
            {
                this.lblQuality.Visible = value;
                this.spinQuality.Visible = value;
            }
        }
    }
}
