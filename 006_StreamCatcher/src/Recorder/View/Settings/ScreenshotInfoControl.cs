/*
 * Shows a label that lists the three screenshot key combinations, one per line, each paired with
 * its localized description. The keys are read from the user's PictureConfiguration only when the
 * control is built. Later changes to the keys show up only in a new instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Main;
using StreamCatcher.Config;

namespace StreamCatcher.Recorder.View.Settings
{
	public class ScreenshotInfoControl : XtraUserControl
	{
		#region Members

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblTxt;
		private StreamCatcher.UI.Utils.CustomPanelControl panelShortcuts;

		#endregion

		#region Constructors

		public ScreenshotInfoControl()
		{
			InitializeComponent();
			this.panelShortcuts.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.screenshotShortcuts");
			try
			{
				string[] resultStringArray = new string[5];
				resultStringArray[0] = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.screenshotDesAktuellenDialoges");
				resultStringArray[1] = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.screenshotDesAktuellenFensters");
				resultStringArray[2] = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.screenshotDesGesamtenScreens");

				PictureConfiguration picConfiguration = UserConfiguration.GetInstance().PictureConfiguration;
				// Each line reads FirstKey-SecondKey: description, and the lines are joined with
				// CRLF. For example, if the dialog keys print as A and B, the first line is A-B:
				// followed by the localized dialog text.
				this.lblTxt.Text =
                    picConfiguration.DialogScreenshotFirstKey.ToString() + "-" +
                    picConfiguration.DialogScreenshotSecondKey.ToString() + ": " +
                    resultStringArray[0] + "\r\n" +
                    picConfiguration.WindowScreenshotFirstKey.ToString() + "-" +
                    picConfiguration.WindowScreenshotSecondKey.ToString() + ": " +
                    resultStringArray[1] + "\r\n" +
                    picConfiguration.ScreenScreenshotFirstKey.ToString() + "-" +
                    picConfiguration.ScreenScreenshotSecondKey.ToString() + ": " +
                    resultStringArray[2];
			}
			catch (Exception ex)
			{
				// On failure the label is left empty because the designer gives it no text, while
				// the panel title set above still shows.
				Console.WriteLine("ScreenshotInfoControl: " + ex.Message);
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
			this.lblTxt = new System.Windows.Forms.Label();
			this.panelShortcuts = new StreamCatcher.UI.Utils.CustomPanelControl();
			this.SuspendLayout();
			// 
			// lblTxt
			// 
			this.lblTxt.AutoSize = true;
			this.lblTxt.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
			this.lblTxt.ForeColor = System.Drawing.Color.White;
			this.lblTxt.Location = new System.Drawing.Point(21, 25);
			this.lblTxt.Name = "lblTxt";
			this.lblTxt.Size = new System.Drawing.Size(0, 13);
			this.lblTxt.TabIndex = 0;
			// 
			// panelShortcuts
			// 
			this.panelShortcuts.BackColor = System.Drawing.Color.FromArgb(141, 142, 143);
			this.panelShortcuts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelShortcuts.Location = new System.Drawing.Point(0, 0);
			this.panelShortcuts.Name = "panelShortcuts";
			this.panelShortcuts.Size = new System.Drawing.Size(407, 79);
			this.panelShortcuts.TabIndex = 37;
			// 
			// ScreenshotInfoControl
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(210, 211, 212);
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lblTxt);
			this.Controls.Add(this.panelShortcuts);
			this.Name = "ScreenshotInfoControl";
			this.Size = new System.Drawing.Size(407, 79);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
