namespace StreamCatcher.Recorder.View
{
    partial class KeepRecordingForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeepRecordingForm));
            this._yesSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this._noSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this._keepRecordingLabelControl = new DevExpress.XtraEditors.LabelControl();
            this._nameText = new DevExpress.XtraEditors.TextEdit();
            this._nameLabel = new DevExpress.XtraEditors.LabelControl();
            this._settingsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.pathSelectorControlWithStyle1 = new StreamCatcher.UI.Utils.PathSelectorControlWithStyle();
            this.lblDir = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this._nameText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._settingsGroupControl)).BeginInit();
            this._settingsGroupControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _yesSimpleButton
            // 
            this._yesSimpleButton.Location = new System.Drawing.Point(12, 31);
            this._yesSimpleButton.Name = "_yesSimpleButton";
            this._yesSimpleButton.Size = new System.Drawing.Size(75, 23);
            this._yesSimpleButton.TabIndex = 0;
            this._yesSimpleButton.Text = "ja";
            this._yesSimpleButton.Click += new System.EventHandler(this._yesSimpleButton_Click);
            // 
            // _noSimpleButton
            // 
            this._noSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._noSimpleButton.Location = new System.Drawing.Point(93, 31);
            this._noSimpleButton.Name = "_noSimpleButton";
            this._noSimpleButton.Size = new System.Drawing.Size(75, 23);
            this._noSimpleButton.TabIndex = 1;
            this._noSimpleButton.Text = "nein";
            this._noSimpleButton.Click += new System.EventHandler(this._noSimpleButton_Click);
            // 
            // _keepRecordingLabelControl
            // 
            this._keepRecordingLabelControl.Location = new System.Drawing.Point(12, 12);
            this._keepRecordingLabelControl.Name = "_keepRecordingLabelControl";
            this._keepRecordingLabelControl.Size = new System.Drawing.Size(99, 13);
            this._keepRecordingLabelControl.TabIndex = 2;
            this._keepRecordingLabelControl.Text = "AufnameBeibehalten";
            // 
            // _nameText
            // 
            this._nameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._nameText.Location = new System.Drawing.Point(81, 23);
            this._nameText.Name = "_nameText";
            this._nameText.Size = new System.Drawing.Size(306, 20);
            this._nameText.TabIndex = 66;
            // 
            // _nameLabel
            // 
            this._nameLabel.Location = new System.Drawing.Point(5, 26);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new System.Drawing.Size(31, 13);
            this._nameLabel.TabIndex = 65;
            this._nameLabel.Text = "Name:";
            // 
            // _settingsGroupControl
            // 
            this._settingsGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._settingsGroupControl.Controls.Add(this.lblDir);
            this._settingsGroupControl.Controls.Add(this.pathSelectorControlWithStyle1);
            this._settingsGroupControl.Controls.Add(this._nameLabel);
            this._settingsGroupControl.Controls.Add(this._nameText);
            this._settingsGroupControl.Location = new System.Drawing.Point(12, 60);
            this._settingsGroupControl.Name = "_settingsGroupControl";
            this._settingsGroupControl.Size = new System.Drawing.Size(392, 96);
            this._settingsGroupControl.TabIndex = 67;
            this._settingsGroupControl.Text = "groupControl1";
            // 
            // pathSelectorControlWithStyle1
            // 
            this.pathSelectorControlWithStyle1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pathSelectorControlWithStyle1.Appearance.Options.UseBackColor = true;
            this.pathSelectorControlWithStyle1.Location = new System.Drawing.Point(81, 49);
            this.pathSelectorControlWithStyle1.MediaType = StreamCatcher.Services.MediaTypeConst.Video;
            this.pathSelectorControlWithStyle1.Name = "pathSelectorControlWithStyle1";
            this.pathSelectorControlWithStyle1.Path = "";
            this.pathSelectorControlWithStyle1.SavePath = true;
            this.pathSelectorControlWithStyle1.Size = new System.Drawing.Size(306, 22);
            this.pathSelectorControlWithStyle1.TabIndex = 67;
            // 
            // lblDir
            // 
            this.lblDir.Location = new System.Drawing.Point(5, 52);
            this.lblDir.Name = "lblDir";
            this.lblDir.Size = new System.Drawing.Size(31, 13);
            this.lblDir.TabIndex = 68;
            this.lblDir.Text = "Name:";
            // 
            // KeepRecordingForm
            // 
            this.AcceptButton = this._yesSimpleButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._noSimpleButton;
            this.ClientSize = new System.Drawing.Size(416, 168);
            this.Controls.Add(this._settingsGroupControl);
            this.Controls.Add(this._keepRecordingLabelControl);
            this.Controls.Add(this._noSimpleButton);
            this.Controls.Add(this._yesSimpleButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "KeepRecordingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stream Catcher 2";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.KeepRecordingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._nameText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._settingsGroupControl)).EndInit();
            this._settingsGroupControl.ResumeLayout(false);
            this._settingsGroupControl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton _yesSimpleButton;
        private DevExpress.XtraEditors.SimpleButton _noSimpleButton;
        private DevExpress.XtraEditors.LabelControl _keepRecordingLabelControl;
        private DevExpress.XtraEditors.TextEdit _nameText;
        private DevExpress.XtraEditors.LabelControl _nameLabel;
        private DevExpress.XtraEditors.GroupControl _settingsGroupControl;
        private DevExpress.XtraEditors.LabelControl lblDir;
        private StreamCatcher.UI.Utils.PathSelectorControlWithStyle pathSelectorControlWithStyle1;
    }
}
