/*
 * Lets the user pick WAV or MP3 for audio capture and, for MP3, one of the quality presets on a
 * slider. MP3 is offered only when the file l3codecp.acm exists in the Windows system directory,
 * and both the constructor and the radio handler test for it. The constructor runs
 * InitializeComponent before Init because Init fills the quality list and wires up the slider
 * handler that reads from it. Callers read the chosen format and quality through the two
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Main;
using StreamCatcher.Config;
using JalleTec.Media.Core.Base.Utils;

namespace StreamCatcher.Recorder.View.Settings
{
	public class FormatSettingsAudioCapture : XtraUserControl
	{
		#region Members

		private BindingList<AudioQuality> mQuality;
		private AudioQuality mChosenQuality;
		private AudioFormat mChosenFormat;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.RadioGroup radioGroup1;
		private DevExpress.XtraEditors.TrackBarControl trackBar1;
		private DevExpress.XtraEditors.TextEdit textEdit1;
		private System.Windows.Forms.Label lbMinus;
		private System.Windows.Forms.Label label1;
		private StreamCatcher.UI.Utils.CustomPanelControl panelAudio;

		#endregion

		#region Constructors

		public FormatSettingsAudioCapture()
		{
			this.InitializeComponent();
			this.mChosenFormat = AudioFormat.MP3;
			// Without the codec file the control starts on WAV, radio index 0, instead of MP3.
			if (!File.Exists(Path.Combine(Environment.SystemDirectory, "l3codecp.acm")))
			{
				this.radioGroup1.SelectedIndex = 0;
				this.mChosenFormat = AudioFormat.WAV;
			}
			this.Init();
			this.panelAudio.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.audioFormat");
			this.trackBar1.BackColor = Color.FromArgb(54, 58, 62);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The radio handler keeps this in step, and it is MP3 only while the second radio item is
		/// selected.
		/// </summary>
		public AudioFormat AudioCaptureFormat
		{
			get { return this.mChosenFormat; }
		}

		public AudioQuality MP3Quality
		{
			get { return this.mChosenQuality; }
		}

		#endregion

		#region Private Methods

		private void Init()
		{
			mQuality = new BindingList<AudioQuality>();
			// Adds one MP3 preset for each EAudioQuality value, in the enum's order, so a position
			// in the list matches a position on the slider.
			foreach (object value in Enum.GetValues(typeof(EAudioQuality)))
			{
				mQuality.Add(AudioQuality.CreateMp3AudioQuality((EAudioQuality)value));
			}
			// Slider values run from 0 to 5 and index mQuality directly, so the enum needs at
			// least six values.
			trackBar1.Properties.Maximum = 5;
			trackBar1.Properties.TickFrequency = 1;
			trackBar1.Properties.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
			// The slider points to the quality list's entry; WAV, chosen above without the codec,
			// shows no quality.
			mChosenQuality = mQuality[3];
			trackBar1.Value = 3;
			textEdit1.Text = mChosenFormat == AudioFormat.MP3 ? mChosenQuality.ToString() : String.Empty;
			// The handler is attached after the starting value is set, so setting the value to 3
			// above does not run it.
			trackBar1.ValueChanged += new EventHandler(Bar_ValueChanged);
		}

        private void Bar_ValueChanged(object sender, EventArgs e)
        {
			mChosenQuality = mQuality[trackBar1.Value];
			this.textEdit1.Text = mChosenQuality.ToString();
        }
 
		#endregion

		#region Event Handler

		private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// If MP3 is picked without the codec, the selection goes back to WAV, index 0, and a
			// localized notice is shown, so the code below sees WAV.
			if (!File.Exists(Path.Combine(Environment.SystemDirectory, "l3codecp.acm")))
			{
				if (this.radioGroup1.SelectedIndex == 1)
				{
					this.radioGroup1.SelectedIndex = 0;
					XtraMessageBox.Show(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.umMp3EncodierenZuKoennenMuessenSieDenWindowsMediaPlayerAbV10Installieren"));
				}
			}
			bool isMp3 = (this.radioGroup1.SelectedIndex == 1);
			this.mChosenFormat = isMp3 ? AudioFormat.MP3 : AudioFormat.WAV;
			// The text box, the slider and both end labels are enabled only for MP3. For WAV the
			// quality text is cleared, but mChosenQuality keeps its last value.
			this.textEdit1.Enabled = trackBar1.Enabled = this.label1.Enabled = this.lbMinus.Enabled = isMp3;
			this.textEdit1.Text = isMp3 ? this.mChosenQuality.ToString() : String.Empty;
		}

		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lbMinus = new System.Windows.Forms.Label();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
			this.trackBar1 = new DevExpress.XtraEditors.TrackBarControl();
			this.panelAudio = new StreamCatcher.UI.Utils.CustomPanelControl();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(334, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(14, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "+";
			// 
			// lbMinus
			// 
			this.lbMinus.AutoSize = true;
			this.lbMinus.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.lbMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbMinus.ForeColor = System.Drawing.Color.White;
			this.lbMinus.Location = new System.Drawing.Point(128, 53);
			this.lbMinus.Name = "lbMinus";
			this.lbMinus.Size = new System.Drawing.Size(12, 15);
			this.lbMinus.TabIndex = 4;
			this.lbMinus.Text = "-";
			// 
			// textEdit1
			// 
			this.textEdit1.Location = new System.Drawing.Point(131, 29);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.LookAndFeel.SkinName = "DBSkin";
			this.textEdit1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.textEdit1.Size = new System.Drawing.Size(217, 20);
			this.textEdit1.TabIndex = 2;
			// 
			// radioGroup1
			// 
			this.radioGroup1.Location = new System.Drawing.Point(18, 25);
			this.radioGroup1.Name = "radioGroup1";
			this.radioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.radioGroup1.Properties.Appearance.Options.UseBackColor = true;
			this.radioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radioGroup1.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "WAV "),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "MP3")});
			this.radioGroup1.Properties.LookAndFeel.SkinName = "DBSkin";
			this.radioGroup1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.radioGroup1.Size = new System.Drawing.Size(111, 26);
			this.radioGroup1.TabIndex = 0;
			this.radioGroup1.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
			// 
			// trackBar1
			// 
			this.trackBar1.EditValue = null;
			this.trackBar1.Location = new System.Drawing.Point(142, 55);
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.trackBar1.Properties.Appearance.Options.UseBackColor = true;
			this.trackBar1.Properties.AutoSize = false;
			this.trackBar1.Properties.LookAndFeel.SkinName = "Office 2007 Black";
			this.trackBar1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.trackBar1.Size = new System.Drawing.Size(186, 18);
			this.trackBar1.TabIndex = 3;
			// 
			// panelAudio
			// 
			this.panelAudio.BackColor = System.Drawing.Color.FromArgb(141, 142, 143);
			this.panelAudio.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAudio.Location = new System.Drawing.Point(0, 0);
			this.panelAudio.Name = "panelAudio";
			this.panelAudio.Size = new System.Drawing.Size(365, 84);
			this.panelAudio.TabIndex = 39;
			// 
			// FormatSettingsAudioCapture
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(210, 211, 212);
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbMinus);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this.radioGroup1);
			this.Controls.Add(this.panelAudio);
			this.Name = "FormatSettingsAudioCapture";
			this.Size = new System.Drawing.Size(365, 84);
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
