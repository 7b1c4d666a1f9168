/*
 * Shows a settings panel where the user picks the audio source channel and recording level, with a
 * live peak meter beside them. The panel is backed by a shared peak level controller and audio
 * configuration, both obtained through GetInstance. The constructor attaches handlers to the
 * controller and the editors, then InitControls fills the channel list and sets the editors from
 * the stored configuration. User edits flow to the controller through ActiveMixer, MixLevel and
 * AutoRegulation. Controller events may arrive off the UI thread and are marshalled with Invoke
 * before they touch any control.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Capture.AudioCapture;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using StreamCatcher.Config;
using StreamCatcher.Main;
using StreamCatcher.UI.Utils;
using JalleTec.Media.Core.Capture;

#endregion

namespace StreamCatcher.Recorder.View.Settings
{
    public class AudioSettings : UserControl
    {
        private PeakLevelController mPeakLevelController = null;
        private AudioConfiguration mAudioConfig = null;

        #region Private members

        private bool mAutoReg = true;

        /// <summary>
        /// Parameterless delegate used to re-run an update method on the UI thread through Invoke.
        /// </summary>
        private delegate void Change();

        #endregion

        #region Constructor

        public AudioSettings()
        {
            // Must run first so the editors exist before handlers are attached to them and
            // InitControls assigns their values.
            InitializeComponent();

            mAudioConfig = AudioConfiguration.GetInstance();
            mPeakLevelController = PeakLevelController.GetInstance();
            // The controller is obtained from GetInstance, and these handlers are attached to it
            // here and detached in Dispose.
            mPeakLevelController.PeakLevelChanged += new EventHandler<BSEventArgs<int>>(mPeakLevelController_PeakLevelChanged);
            mPeakLevelController.MixLevelChanged += new EventHandler<BSEventArgs<int>>(mPeakLevelController_MixLevelChanged);
            mPeakLevelController.MixChannelChanged += new EventHandler<BSEventArgs<string>>(mPeakLevelController_MixChannelChanged);
            radioGroupLevelAuto.SelectedIndexChanged += new EventHandler(radioGroupLevelAuto_SelectedIndexChanged);
            cbChannels.SelectedValueChanged += new EventHandler(cbChannels_SelectedValueChanged);
            rgChannel.SelectedIndexChanged += new EventHandler(rgChannel_SelectedIndexChanged);
            tbLevel.ValueChanged += new EventHandler(Bar_ValueChanged);
            this.VisibleChanged += new EventHandler(AudioSettings_VisibleChanged);

            // Runs after the handlers are attached, so the values it assigns to the radio groups
            // and channel box can also reach the controller through those handlers.
            InitControls();
        }

        #endregion

        #region Properties

        /// <summary>
        /// When true, hiding the control stops the controller's peak provider and showing it starts
        /// it again. When false, visibility changes leave the provider alone.
        /// </summary>
        private bool stopPeaklevelProviderOnInvisibility = true;
        public bool StopPeaklevelProviderOnInvisibility
        {
            get { return stopPeaklevelProviderOnInvisibility; }
            set { stopPeaklevelProviderOnInvisibility = value; }
        }

        /// <summary>
        /// Reads and writes go straight to the shared controller, so nothing is stored in this
        /// control and the value is seen by every user of that controller.
        /// </summary>
        public bool AutoRegulation
        {
            set { mPeakLevelController.AutoRegulation = value; }
            get { return mPeakLevelController.AutoRegulation; }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the form components.
        /// </summary>
        private void InitControls()
        {           
            // The bar runs from 0 to MaxPeak, the controller's peak scale, so values from
            // PeakLevelChanged are written to Position without scaling.
            pbPeak.Properties.Maximum = mPeakLevelController.MaxPeak;
            pbPeak.Properties.Minimum = 0;
            // Bar_ValueChanged passes the track bar value unchanged to MixLevel, so this maximum
            // caps the level the user can send.
            tbLevel.Properties.Maximum = 100;
            
            // Insert all available mixer channels
            cbChannels.Properties.Items.Clear();
            // The list is cleared first so that repeated calls through RefreshControls do not
            // duplicate channel names.
            cbChannels.Properties.Items.AddRange(mPeakLevelController.AllMixerChannelNames);

            // The stored source picks the radio entry. MANUAL selects index 0, restores the saved
            // channel and keeps the box editable. AUTO selects index 1, locks the box and shows
            // the controller's default mixer name.
            switch (mAudioConfig.AudioSource)
            {
                case AudioSource.MANUAL:
                    {
                        rgChannel.SelectedIndex = 0;
                        cbChannels.EditValue = mAudioConfig.ManualRecordChannel;
                        cbChannels.Enabled = true;
                    }
                    break;
                case AudioSource.AUTO:
                    {
                        rgChannel.SelectedIndex = 1;
                        cbChannels.Enabled = false;
                        cbChannels.EditValue = mPeakLevelController.DefaultMixerName;                       
                    }
                    break;
                default:
                    radioGroupLevelAuto.SelectedIndex = 1;
                    break;
            }
            // Whatever name the box now shows becomes the active mixer; the as cast yields null
            // when EditValue is not a string.
            mPeakLevelController.ActiveMixer = cbChannels.EditValue as string;

            panelAudioSettings.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.audioEinstellungen");

            // Index 1 is the automatic entry, the same mapping
            // radioGroupLevelAuto_SelectedIndexChanged uses.
            if (mAudioConfig.AutoPeakLevel)
                radioGroupLevelAuto.SelectedIndex = 1;
            else
                radioGroupLevelAuto.SelectedIndex = 0;

            // Set directly so the controller matches the configuration even when the index
            // assignment above left the index unchanged and raised no event.
            mPeakLevelController.AutoRegulation = mAudioConfig.AutoPeakLevel;

            // When the controller reports it is not working, every input is disabled so no channel
            // or level can be sent to it; once it works, a RefreshControls enables them again (the
            // channel box as the source above decides).
            if (!mPeakLevelController.IsWorking)
            {
                cbChannels.Enabled = false;
                tbLevel.Enabled = false;
                rgChannel.Enabled = false;
                radioGroupLevelAuto.Enabled = false;
            }
            else
            {
                tbLevel.Enabled = true;
                rgChannel.Enabled = true;
                radioGroupLevelAuto.Enabled = true;
            }
        }

        private void AudioSettings_VisibleChanged(object sender, EventArgs e)
        {
            // The null check covers a VisibleChanged that arrives after Dispose has cleared the
            // controller reference.
            if (this.Visible)
            {
                if (stopPeaklevelProviderOnInvisibility && mPeakLevelController != null)
                    mPeakLevelController.StartPeakLevelProvider();
            }
            else
            {
                if (stopPeaklevelProviderOnInvisibility && mPeakLevelController != null)
                    mPeakLevelController.StopPeakLevelProvider();
            }
        }
        #endregion

        #region Events

        private void mPeakLevelController_MixLevelChanged(object sender, BSEventArgs<int> e)
        {
            UpdateLevelBar(e.Data);
        }

        private void mPeakLevelController_PeakLevelChanged(object sender, BSEventArgs<int> e)
        {
            UpdatePeakProgressBar(e.Data);
         }

 
        private void radioGroupLevelAuto_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is the automatic entry: selecting the second button sets AutoRegulation to
            // true, and the first sets it to false.
            bool autoReg = (radioGroupLevelAuto.SelectedIndex == 1);
             mPeakLevelController.AutoRegulation = autoReg;
        }

        private void rgChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Manual (index 0) makes the box editable. Automatic (index 1) locks it and resets it
            // to the default mixer, which then reaches the controller through the box's value
            // handler.
            cbChannels.Enabled = (rgChannel.SelectedIndex == 0);

            if (rgChannel.SelectedIndex == 1)
            {
                cbChannels.EditValue = mPeakLevelController.DefaultMixerName;
            }
        }

        /// <summary>
        /// cbChannels_SelectedValueChanged
        /// </summary>
        private void cbChannels_SelectedValueChanged(object sender, EventArgs e)
        {
            mPeakLevelController.ActiveMixer = cbChannels.EditValue as string;           
        }

        private void Bar_ValueChanged(object sender, EventArgs e)
        {
            // UpdateLevelBar also writes tbLevel.Value, so a level reported by the controller
            // raises this handler again and sends the same value back.
            mPeakLevelController.MixLevel = tbLevel.Value;
        }

        private void mPeakLevelController_MixChannelChanged(object sender, BSEventArgs<string> e)
        {
            SelectOtherMixChannel(e.Data);
        }


        private void UpdatePeakProgressBar(int pPosition)
        {
            // Controller events can come from a worker thread. Invoke blocks until the delegate
            // runs on the UI thread, where the recursive call takes the direct path. The
            // IsDisposed check keeps it from invoking on a disposed bar.
            if (pbPeak.InvokeRequired && !pbPeak.IsDisposed)
            {
                Change call = delegate { this.UpdatePeakProgressBar(pPosition); };
                pbPeak.Invoke(call);
                return;
            }
            // The position is written only while the control is visible.
            if (this.Visible)
                pbPeak.Position = pPosition;
        }

        private void UpdateLevelBar(int pLevel)
        {
            // Same marshalling as UpdatePeakProgressBar, but without the disposed or visibility
            // checks.
            if (tbLevel.InvokeRequired)
            {
                Change call = delegate { this.UpdateLevelBar(pLevel); };
                tbLevel.Invoke(call);
                return;
            }
            tbLevel.Value = pLevel;
        }

        private void SelectOtherMixChannel(string pValue)
        {
            if (cbChannels.InvokeRequired)
            {
                Change call = delegate { this.SelectOtherMixChannel(pValue); };
                cbChannels.Invoke(call);
                return;
            }
            // Changing EditValue can raise cbChannels_SelectedValueChanged, which sets ActiveMixer
            // to the name the controller just reported.
            cbChannels.EditValue = pValue;
        }

        public void RefreshControls()
        {
            // Re-reads the configuration and controller state into the editors; InitControls
            // clears the channel list first, so repeated calls do not pile up entries.
            InitControls();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The shared controller outlives this control, so its handlers are detached before the
            // reference is cleared.
            if (mPeakLevelController != null)
            {
                mPeakLevelController.PeakLevelChanged -= new EventHandler<BSEventArgs<int>>(mPeakLevelController_PeakLevelChanged);
                mPeakLevelController.MixLevelChanged -= new EventHandler<BSEventArgs<int>>(mPeakLevelController_MixLevelChanged);
                mPeakLevelController.MixChannelChanged -= new EventHandler<BSEventArgs<string>>(mPeakLevelController_MixChannelChanged);
                // Once this is null, AudioSettings_VisibleChanged no longer starts or stops the
                // peak provider.
                mPeakLevelController = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private DevExpress.XtraEditors.RadioGroup rgChannel;
        private DevExpress.XtraEditors.ComboBoxEdit cbChannels;
        private DevExpress.XtraEditors.ProgressBarControl pbPeak;
        private DevExpress.XtraEditors.RadioGroup radioGroupLevelAuto;
        private IContainer components = null;
        private CustomPanelControl panelAudioSettings;
        private System.Windows.Forms.Label lblPeak;
        private System.Windows.Forms.Label lblAudioSource;
        private TrackBarControl tbLevel;
        
        

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung - 
        /// der Inhalt dieser Methode mit dem Code-Editor nicht ändern.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbPeak = new DevExpress.XtraEditors.ProgressBarControl();
            this.radioGroupLevelAuto = new DevExpress.XtraEditors.RadioGroup();
            this.cbChannels = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rgChannel = new DevExpress.XtraEditors.RadioGroup();
            this.lblPeak = new System.Windows.Forms.Label();
            this.lblAudioSource = new System.Windows.Forms.Label();
            this.panelAudioSettings = new StreamCatcher.UI.Utils.CustomPanelControl();
            this.tbLevel = new DevExpress.XtraEditors.TrackBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.pbPeak.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupLevelAuto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChannels.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgChannel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLevel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pbPeak
            // 
            this.pbPeak.EditValue = 100;
            this.pbPeak.Location = new System.Drawing.Point(197, 66);
            this.pbPeak.Name = "pbPeak";
            this.pbPeak.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.pbPeak.Properties.Appearance.Options.UseBackColor = true;
            this.pbPeak.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbPeak.Properties.EndColor = System.Drawing.Color.Red;
            this.pbPeak.Properties.LookAndFeel.SkinName = "The Asphalt World";
            this.pbPeak.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pbPeak.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pbPeak.Properties.StartColor = System.Drawing.Color.Chartreuse;
            this.pbPeak.Properties.Step = 5;
            this.pbPeak.Size = new System.Drawing.Size(162, 14);
            this.pbPeak.TabIndex = 0;
            // 
            // radioGroupLevelAuto
            // 
            this.radioGroupLevelAuto.EditValue = false;
            this.radioGroupLevelAuto.Location = new System.Drawing.Point(191, 33);
            this.radioGroupLevelAuto.Name = "radioGroupLevelAuto";
            this.radioGroupLevelAuto.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.radioGroupLevelAuto.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupLevelAuto.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupLevelAuto.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.radioGroupLevelAuto.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.manuell")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.automatisch"))});
            this.radioGroupLevelAuto.Properties.LookAndFeel.SkinName = "DBSkin";
            this.radioGroupLevelAuto.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.radioGroupLevelAuto.Size = new System.Drawing.Size(175, 41);
            this.radioGroupLevelAuto.TabIndex = 8;
            // 
            // cbChannels
            // 
            this.cbChannels.Location = new System.Drawing.Point(21, 68);
            this.cbChannels.Name = "cbChannels";
            this.cbChannels.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbChannels.Properties.LookAndFeel.SkinName = "DBSkin";
            this.cbChannels.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cbChannels.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbChannels.Size = new System.Drawing.Size(165, 20);
            this.cbChannels.TabIndex = 5;
            // 
            // rgChannel
            // 
            this.rgChannel.Location = new System.Drawing.Point(18, 33);
            this.rgChannel.Name = "rgChannel";
            this.rgChannel.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.rgChannel.Properties.Appearance.Options.UseBackColor = true;
            this.rgChannel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgChannel.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.rgChannel.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.manuell")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.automatisch"))});
            this.rgChannel.Properties.LookAndFeel.SkinName = "DBSkin";
            this.rgChannel.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rgChannel.Size = new System.Drawing.Size(175, 41);
            this.rgChannel.TabIndex = 4;
            // 
            // lblPeak
            // 
            this.lblPeak.AutoSize = true;
            this.lblPeak.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.lblPeak.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeak.ForeColor = System.Drawing.Color.White;
            this.lblPeak.Location = new System.Drawing.Point(194, 24);
            this.lblPeak.Name = "lblPeak";
            this.lblPeak.Size = new System.Drawing.Size(82, 13);
            this.lblPeak.TabIndex = 37;
            this.lblPeak.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufnahmepegel");
            // 
            // lblAudioSource
            // 
            this.lblAudioSource.AutoSize = true;
            this.lblAudioSource.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.lblAudioSource.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAudioSource.ForeColor = System.Drawing.Color.White;
            this.lblAudioSource.Location = new System.Drawing.Point(19, 24);
            this.lblAudioSource.Name = "lblAudioSource";
            this.lblAudioSource.Size = new System.Drawing.Size(62, 13);
            this.lblAudioSource.TabIndex = 38;
            this.lblAudioSource.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.audioquelle");
            // 
            // panelAudioSettings
            // 
            this.panelAudioSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAudioSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelAudioSettings.Location = new System.Drawing.Point(0, 0);
            this.panelAudioSettings.Name = "panelAudioSettings";
            this.panelAudioSettings.Size = new System.Drawing.Size(382, 102);
            this.panelAudioSettings.TabIndex = 36;
            // 
            // tbLevel
            // 
            this.tbLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbLevel.EditValue = null;
            this.tbLevel.Location = new System.Drawing.Point(192, 81);
            this.tbLevel.Name = "tbLevel";
            this.tbLevel.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.tbLevel.Properties.Appearance.Options.UseBackColor = true;
            this.tbLevel.Properties.AutoSize = false;
            this.tbLevel.Properties.LookAndFeel.SkinName = "Office 2007 Black";
            this.tbLevel.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tbLevel.Size = new System.Drawing.Size(174, 18);
            this.tbLevel.TabIndex = 39;
            // 
            // AudioSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(142)))), ((int)(((byte)(143)))));
            this.Controls.Add(this.tbLevel);
            this.Controls.Add(this.lblAudioSource);
            this.Controls.Add(this.lblPeak);
            this.Controls.Add(this.cbChannels);
            this.Controls.Add(this.pbPeak);
            this.Controls.Add(this.rgChannel);
            this.Controls.Add(this.radioGroupLevelAuto);
            this.Controls.Add(this.panelAudioSettings);
            this.DoubleBuffered = true;
            this.Name = "AudioSettings";
            this.Size = new System.Drawing.Size(382, 102);
            ((System.ComponentModel.ISupportInitialize)(this.pbPeak.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupLevelAuto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChannels.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgChannel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLevel.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
