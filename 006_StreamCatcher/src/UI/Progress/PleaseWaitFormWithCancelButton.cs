/*
 * Shows a small always-on-top wait window with a message label and a cancel button, used through
 * the IProgress interface. Callers set the title and message with InitTickStyle or SetText, show
 * the window, poll IsCancelled while working, and close it with Complete. Clicking the button only
 * raises a flag; the form itself never stops any work.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace StreamCatcher.UI.Progress {
	public class PleaseWaitFormWithCancelButton : DevExpress.XtraEditors.XtraForm, IProgress
	{
		private System.Windows.Forms.Label lblText;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		/// <summary>
		/// Set only by the cancel button and never cleared, so an instance keeps reporting
		/// cancellation until it is discarded.
		/// </summary>
		private bool mCancelled = false;
		private System.ComponentModel.IContainer components = null;

		public PleaseWaitFormWithCancelButton() {
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void SetText(string text) {
			lblText.Text = text;
			// Refresh repaints immediately, so the new message appears even while the caller keeps
			// the UI thread busy.
			this.Refresh();
		}

		public bool IsCancelled {
			get {
				return mCancelled;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e) {
			mCancelled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lblText = new System.Windows.Forms.Label();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lblText.Location = new System.Drawing.Point(10, 9);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(260, 52);
			this.lblText.TabIndex = 5;
			this.lblText.Text = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bitteWarten");			
			this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(90, 68);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 26);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.cancel");			
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// PleaseWaitFormWithCancelButton
			// 
			this.ClientSize = new System.Drawing.Size(274, 99);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PleaseWaitFormWithCancelButton";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bitteWarten");
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		public void InitTickStyle(string title, string infoText, int totalTicks, bool allowCancel, bool topMost) 
		{
			Text = title;
			SetText(infoText);
			TopMost = topMost;			
		}

		public void Complete() 
		{
			// Close disposes a form that was shown modelessly, so the instance cannot be shown
			// again afterwards.
			this.Close();
		}


		#region IProgress Members

		void IProgress.Hide() 
		{
			Hide();
		}

		void IProgress.Show() 
		{
			Show();
		}

		public void ProgressTo(int ticks){
			throw new Exception("The method or operation is not implemented.");
		}

		public void Progress(int ticks){
			throw new Exception("The method or operation is not implemented.");
		}

		public void ProgressTo(string message, int ticks){
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
