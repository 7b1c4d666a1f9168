/*
 * Shows a fixed-size dialog saying updates are available; Installieren closes it with OK and
 * Abbrechen or Escape with Cancel, so the caller reads the choice from ShowDialog.
 */
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace StreamCatcher.Main.View
{
	public class UpdateForm : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl lblText;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnUpdate;
		public UpdateForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the shared application icon replaces the one
			// InitializeComponent loads from the form's own resources.
			this.Icon = Properties.Resources.StreamCatcherIcon;
		}
		public void DownloadFiles()
		{
			
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateForm));
			this.lblText = new LabelControl();
			this.btnCancel = new SimpleButton();
			this.btnUpdate = new SimpleButton();
			this.SuspendLayout();
			//
			//lblText
			//
			this.lblText.Location = new System.Drawing.Point(12, 12);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(131, 13);
			this.lblText.TabIndex = 0;
			this.lblText.Text = "Es sind Updates verfügbar.";
			//
			//btnCancel
			//
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(247, 147);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 25);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Abbrechen";
			//
			//btnUpdate
			//
			this.btnUpdate.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnUpdate.Location = new System.Drawing.Point(151, 147);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(90, 25);
			this.btnUpdate.TabIndex = 2;
			this.btnUpdate.Text = "Installieren";
			//
			//UpdateForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(349, 184);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "UpdateForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
