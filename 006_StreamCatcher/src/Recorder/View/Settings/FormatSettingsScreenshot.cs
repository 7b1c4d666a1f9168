/*
 * Lets the user choose the screenshot image format (JPEG, BMP, GIF or PNG) and a JPEG quality from
 * 1 to 100. The constructor loads the defaults from the user's PictureConfiguration and maps the
 * stored format onto a radio index. The radio handler then turns that index back into an
 * ImageFormat and enables the slider only for JPEG. Callers read the result through ImageFormat
 * and JpegCompression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using DevExpress.XtraEditors;
using StreamCatcher.Main;
using StreamCatcher.Config;

namespace StreamCatcher.Recorder.View.Settings
{
	public class FormatSettingsScreenshot : XtraUserControl
	{
		#region Members

		private ImageFormat mImageFormat;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.RadioGroup radioGroupFormat;
		private System.Windows.Forms.Label lbMinus;
		private StreamCatcher.UI.Utils.TrackBar tbQuality;
		private System.Windows.Forms.Label label1;
		private StreamCatcher.UI.Utils.CustomPanelControl panelFormat;

		#endregion

		#region Constructors

		public FormatSettingsScreenshot()
		{
			InitializeComponent();
			// The range of 1 to 100 matches the 1% and 100% labels, and 95 stays in effect unless
			// the configuration supplies a quality.
			this.tbQuality.Bar.Maximum = 100;
			this.tbQuality.Bar.Minimum = 1;
			this.tbQuality.Bar.TickFrequency = 1;
			this.tbQuality.Bar.Value = 95;
			this.tbQuality.Bar.TickStyle = TickStyle.None;
			this.tbQuality.Bar.BackColor = Color.FromArgb(54, 58, 62);
			this.panelFormat.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.format");
			// Any failure here is only written to the console, and whatever was already set stays,
			// such as the default of 95.
			try
			{
				PictureConfiguration config = UserConfiguration.GetInstance().PictureConfiguration;
				// A stored format other than these four selects no item, and mImageFormat stays
				// null until the user picks one.
				if (config.DefaultImageFormat.Equals(ImageFormat.Jpeg))
				{
					this.radioGroupFormat.SelectedIndex = 0;
					// The first option may be shown already, so no change event sets the format.
					this.mImageFormat = ImageFormat.Jpeg;
				}
				else if (config.DefaultImageFormat.Equals(ImageFormat.Bmp))
				{
					// For indexes 1 to 3 the code relies on the change event to set mImageFormat
					// and disable the slider.
					this.radioGroupFormat.SelectedIndex = 1;
				}
				else if (config.DefaultImageFormat.Equals(ImageFormat.Gif))
				{
					this.radioGroupFormat.SelectedIndex = 2;
				}
				else if (config.DefaultImageFormat.Equals(ImageFormat.Png))
				{
					this.radioGroupFormat.SelectedIndex = 3;
				}
				// A stored quality outside 1 to 100 makes the TrackBar setter throw, and the catch
				// below handles it.
				this.tbQuality.Bar.Value = config.JpegQuality;
			}
			catch (Exception ex)
			{
				Console.WriteLine("FormatSettingsScreenshot: " + ex.Message);
			}
		}

		#endregion

		#region Properties

		public ImageFormat ImageFormat
		{
			get
			{
				return this.mImageFormat;
			}
			set
			{
				this.mImageFormat = value;
			}
		}

		/// <summary>
		/// Reads and writes the slider value directly, within 1 to 100.
		/// </summary>
		public int JpegCompression
		{
			get 
			{
				return this.tbQuality.Bar.Value;
			}
			set 
			{
				this.tbQuality.Bar.Value = value;
			}
		}

		#endregion

		#region Event Handler

		
		private void radioGroupFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			string value = this.radioGroupFormat.Properties.Items[this.radioGroupFormat.SelectedIndex].Description;
			// The indexes follow the designer's item order of JPEG, BMP, GIF and PNG, and only
			// JPEG uses the quality slider.
			switch (this.radioGroupFormat.SelectedIndex)
			{
				case 0:
					this.tbQuality.Enabled = true;
					this.mImageFormat = ImageFormat.Jpeg;
					break;
				case 1:
					this.tbQuality.Enabled = false;
					this.mImageFormat = ImageFormat.Bmp;
					break;
				case 2:
					this.tbQuality.Enabled = false;
					this.mImageFormat = ImageFormat.Gif;
					break;
				case 3:
					this.tbQuality.Enabled = false;
					this.mImageFormat = ImageFormat.Png;
					break;
			}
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
			this.radioGroupFormat = new DevExpress.XtraEditors.RadioGroup();
			this.tbQuality = new StreamCatcher.UI.Utils.TrackBar();
			this.panelFormat = new StreamCatcher.UI.Utils.CustomPanelControl();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupFormat.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(326, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "100%";
			// 
			// lbMinus
			// 
			this.lbMinus.AutoSize = true;
			this.lbMinus.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.lbMinus.ForeColor = System.Drawing.Color.White;
			this.lbMinus.Location = new System.Drawing.Point(120, 33);
			this.lbMinus.Name = "lbMinus";
			this.lbMinus.Size = new System.Drawing.Size(24, 13);
			this.lbMinus.TabIndex = 7;
			this.lbMinus.Text = "1%";
			// 
			// radioGroupFormat
			// 
			this.radioGroupFormat.Location = new System.Drawing.Point(19, 25);
			this.radioGroupFormat.Name = "radioGroupFormat";
			this.radioGroupFormat.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.radioGroupFormat.Properties.Appearance.Options.UseBackColor = true;
			this.radioGroupFormat.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radioGroupFormat.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "JPEG"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "BMP"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "GIF"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "PNG")});
			this.radioGroupFormat.Properties.LookAndFeel.SkinName = "DBSkin";
			this.radioGroupFormat.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.radioGroupFormat.Size = new System.Drawing.Size(106, 52);
			this.radioGroupFormat.TabIndex = 3;
			this.radioGroupFormat.SelectedIndexChanged += new System.EventHandler(this.radioGroupFormat_SelectedIndexChanged);
			// 
			// tbQuality
			// 
			this.tbQuality.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.tbQuality.Location = new System.Drawing.Point(147, 31);
			this.tbQuality.Name = "tbQuality";
			this.tbQuality.Size = new System.Drawing.Size(175, 21);
			this.tbQuality.TabIndex = 6;
			// 
			// panelFormat
			// 
			this.panelFormat.BackColor = System.Drawing.Color.FromArgb(141, 142, 143);
			this.panelFormat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFormat.Location = new System.Drawing.Point(0, 0);
			this.panelFormat.Name = "panelFormat";
			this.panelFormat.Size = new System.Drawing.Size(388, 82);
			this.panelFormat.TabIndex = 44;
			// 
			// FormatSettingsScreenshot
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(210, 211, 212);
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbMinus);
			this.Controls.Add(this.tbQuality);
			this.Controls.Add(this.radioGroupFormat);
			this.Controls.Add(this.panelFormat);
			this.Name = "FormatSettingsScreenshot";
			this.Size = new System.Drawing.Size(388, 82);
			((System.ComponentModel.ISupportInitialize)(this.radioGroupFormat.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
