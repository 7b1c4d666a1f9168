namespace StreamCatcher.Recorder.View
{
    partial class CaptureToolBarUserControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaptureToolBarUserControl));
            this.btnSettings = new DevExpress.XtraEditors.SimpleButton();
            this.imageListSettings = new System.Windows.Forms.ImageList(this.components);
            this.imageListRecord = new System.Windows.Forms.ImageList(this.components);
            this.imageList52x68 = new System.Windows.Forms.ImageList(this.components);
            this.btnFolderSettings = new DevExpress.XtraEditors.SimpleButton();
            this.btnAudioSettings = new DevExpress.XtraEditors.SimpleButton();
            this.btnRecord = new DevExpress.XtraEditors.SimpleButton();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.picBottomLeft = new System.Windows.Forms.PictureBox();
            this.picBorderTopLeft = new System.Windows.Forms.PictureBox();
            this.lblFont = new DevExpress.XtraEditors.LabelControl();
            this.picFormLeft = new System.Windows.Forms.PictureBox();
            this.picTopLeftCorner = new System.Windows.Forms.PictureBox();
            this.picMainTopLeft = new System.Windows.Forms.PictureBox();
            this.panelBorderTop = new System.Windows.Forms.Panel();
            this.cboResolutions = new StreamCatcher.UI.Utils.CustomComboBox();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnSaveResolution = new DevExpress.XtraEditors.SimpleButton();
            this.picBorderTopRightCorner = new System.Windows.Forms.PictureBox();
            this._detectionSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.comboCaptureModes = new StreamCatcher.UI.Utils.CustomComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFormLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopLeftCorner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainTopLeft)).BeginInit();
            this.panelBorderTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopRightCorner)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSettings
            // 
            this.btnSettings.AllowFocus = false;
            this.btnSettings.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnSettings.ImageIndex = 0;
            this.btnSettings.ImageList = this.imageListSettings;
            this.btnSettings.Location = new System.Drawing.Point(302, 39);
            this.btnSettings.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSettings.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(54, 58);
            this.btnSettings.TabIndex = 60;
            // 
            // imageListSettings
            // 
            this.imageListSettings.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSettings.ImageStream")));
            this.imageListSettings.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSettings.Images.SetKeyName(0, "recorder_button_settings_off.png");
            this.imageListSettings.Images.SetKeyName(1, "recorder_button_settings_over.png");
            this.imageListSettings.Images.SetKeyName(2, "recorder_button_settings_on.png");
            this.imageListSettings.Images.SetKeyName(3, "recorder_button_settings_disabled.png");
            // 
            // imageListRecord
            // 
            this.imageListRecord.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRecord.ImageStream")));
            this.imageListRecord.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListRecord.Images.SetKeyName(0, "recorder_button_record_off.png");
            this.imageListRecord.Images.SetKeyName(1, "recorder_button_record_over.png");
            this.imageListRecord.Images.SetKeyName(2, "recorder_button_record_on.png");
            // 
            // imageList52x68
            // 
            this.imageList52x68.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList52x68.ImageStream")));
            this.imageList52x68.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList52x68.Images.SetKeyName(0, "recorder_button_audio_settings_off.png");
            this.imageList52x68.Images.SetKeyName(1, "recorder_button_directory_settings_off.png");
            this.imageList52x68.Images.SetKeyName(2, "recorder_button_audio_settings_over.png");
            this.imageList52x68.Images.SetKeyName(3, "recorder_button_directory_settings_over.png");
            this.imageList52x68.Images.SetKeyName(4, "recorder_button_audio_settings_on.png");
            this.imageList52x68.Images.SetKeyName(5, "recorder_button_directory_settings_on.png");
            this.imageList52x68.Images.SetKeyName(6, "recorder_button_audio_settings_disabled.png");
            this.imageList52x68.Images.SetKeyName(7, "recorder_button_directory_settings_disabled.png");
            // 
            // btnFolderSettings
            // 
            this.btnFolderSettings.AllowFocus = false;
            this.btnFolderSettings.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnFolderSettings.ImageIndex = 1;
            this.btnFolderSettings.ImageList = this.imageList52x68;
            this.btnFolderSettings.Location = new System.Drawing.Point(250, 39);
            this.btnFolderSettings.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnFolderSettings.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnFolderSettings.Name = "btnFolderSettings";
            this.btnFolderSettings.Size = new System.Drawing.Size(52, 68);
            this.btnFolderSettings.TabIndex = 59;
            // 
            // btnAudioSettings
            // 
            this.btnAudioSettings.AllowFocus = false;
            this.btnAudioSettings.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnAudioSettings.ImageIndex = 0;
            this.btnAudioSettings.ImageList = this.imageList52x68;
            this.btnAudioSettings.Location = new System.Drawing.Point(198, 39);
            this.btnAudioSettings.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnAudioSettings.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnAudioSettings.Name = "btnAudioSettings";
            this.btnAudioSettings.Size = new System.Drawing.Size(52, 68);
            this.btnAudioSettings.TabIndex = 58;
            // 
            // btnRecord
            // 
            this.btnRecord.AllowFocus = false;
            this.btnRecord.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnRecord.ImageIndex = 0;
            this.btnRecord.ImageList = this.imageListRecord;
            this.btnRecord.Location = new System.Drawing.Point(140, 39);
            this.btnRecord.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnRecord.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Size = new System.Drawing.Size(58, 68);
            this.btnRecord.TabIndex = 57;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::StreamCatcher.Properties.Resources.recorder_button_right;
            this.pictureBox3.Location = new System.Drawing.Point(356, 39);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(10, 58);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 62;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::StreamCatcher.Properties.Resources.recorder_button_bottom_right;
            this.pictureBox2.Location = new System.Drawing.Point(302, 97);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(64, 10);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 61;
            this.pictureBox2.TabStop = false;
            // 
            // picBottomLeft
            // 
            this.picBottomLeft.Image = global::StreamCatcher.Properties.Resources.recorder_toolbar_bottom_left;
            this.picBottomLeft.Location = new System.Drawing.Point(0, 77);
            this.picBottomLeft.Name = "picBottomLeft";
            this.picBottomLeft.Size = new System.Drawing.Size(140, 30);
            this.picBottomLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBottomLeft.TabIndex = 56;
            this.picBottomLeft.TabStop = false;
            // 
            // picBorderTopLeft
            // 
            this.picBorderTopLeft.Image = global::StreamCatcher.Properties.Resources.recorder_toolbar_top_left;
            this.picBorderTopLeft.Location = new System.Drawing.Point(0, 39);
            this.picBorderTopLeft.Name = "picBorderTopLeft";
            this.picBorderTopLeft.Size = new System.Drawing.Size(140, 38);
            this.picBorderTopLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBorderTopLeft.TabIndex = 55;
            this.picBorderTopLeft.TabStop = false;
            // 
            // lblFont
            // 
            this.lblFont.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFont.Appearance.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFont.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblFont.Appearance.Options.UseBackColor = true;
            this.lblFont.Appearance.Options.UseFont = true;
            this.lblFont.Appearance.Options.UseForeColor = true;
            this.lblFont.Location = new System.Drawing.Point(224, 42);
            this.lblFont.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.lblFont.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(0, 14);
            this.lblFont.TabIndex = 64;
            // 
            // picFormLeft
            // 
            this.picFormLeft.Image = global::StreamCatcher.Properties.Resources.recorder_border_form_left;
            this.picFormLeft.Location = new System.Drawing.Point(-1, 10);
            this.picFormLeft.Name = "picFormLeft";
            this.picFormLeft.Size = new System.Drawing.Size(10, 30);
            this.picFormLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picFormLeft.TabIndex = 67;
            this.picFormLeft.TabStop = false;
            // 
            // picTopLeftCorner
            // 
            this.picTopLeftCorner.Image = global::StreamCatcher.Properties.Resources.recorder_border_top_left_corner;
            this.picTopLeftCorner.Location = new System.Drawing.Point(-1, 0);
            this.picTopLeftCorner.Name = "picTopLeftCorner";
            this.picTopLeftCorner.Size = new System.Drawing.Size(10, 10);
            this.picTopLeftCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picTopLeftCorner.TabIndex = 66;
            this.picTopLeftCorner.TabStop = false;
            // 
            // picMainTopLeft
            // 
            this.picMainTopLeft.Image = global::StreamCatcher.Properties.Resources.recorder_form_picture_nothing;
            this.picMainTopLeft.Location = new System.Drawing.Point(9, 0);
            this.picMainTopLeft.Name = "picMainTopLeft";
            this.picMainTopLeft.Size = new System.Drawing.Size(155, 40);
            this.picMainTopLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picMainTopLeft.TabIndex = 65;
            this.picMainTopLeft.TabStop = false;
            // 
            // panelBorderTop
            // 
            this.panelBorderTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBorderTop.BackgroundImage = global::StreamCatcher.Properties.Resources.recorder_border_top;
            this.panelBorderTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelBorderTop.Controls.Add(this.cboResolutions);
            this.panelBorderTop.Controls.Add(this.btnClose);
            this.panelBorderTop.Controls.Add(this.btnSaveResolution);
            this.panelBorderTop.Location = new System.Drawing.Point(162, 0);
            this.panelBorderTop.Name = "panelBorderTop";
            this.panelBorderTop.Size = new System.Drawing.Size(184, 40);
            this.panelBorderTop.TabIndex = 69;
            // 
            // cboResolutions
            // 
            this.cboResolutions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboResolutions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.cboResolutions.Location = new System.Drawing.Point(36, 9);
            this.cboResolutions.Name = "cboResolutions";
            this.cboResolutions.Rounded = true;
            this.cboResolutions.Size = new System.Drawing.Size(98, 23);
            this.cboResolutions.Sorted = false;
            this.cboResolutions.TabIndex = 61;
            this.cboResolutions.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.AllowFocus = false;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageIndex = 0;
            this.btnClose.ImageList = this.imageList;
            this.btnClose.Location = new System.Drawing.Point(165, 10);
            this.btnClose.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnClose.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(20, 20);
            this.btnClose.TabIndex = 60;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "window_button_close_off.png");
            this.imageList.Images.SetKeyName(1, "window_button_close_on.png");
            this.imageList.Images.SetKeyName(2, "Save 16.png");
            // 
            // btnSaveResolution
            // 
            this.btnSaveResolution.AllowFocus = false;
            this.btnSaveResolution.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveResolution.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveResolution.Appearance.Options.UseBackColor = true;
            this.btnSaveResolution.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnSaveResolution.Image = global::StreamCatcher.Properties.Resources.Save_24;
            this.btnSaveResolution.Location = new System.Drawing.Point(140, 9);
            this.btnSaveResolution.Name = "btnSaveResolution";
            this.btnSaveResolution.Size = new System.Drawing.Size(20, 20);
            this.btnSaveResolution.TabIndex = 9;
            this.btnSaveResolution.ToolTip = "Not Localized: es general.aufloesungSpeichern";
            // 
            // picBorderTopRightCorner
            // 
            this.picBorderTopRightCorner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBorderTopRightCorner.Image = global::StreamCatcher.Properties.Resources.recorder_border_top_right;
            this.picBorderTopRightCorner.Location = new System.Drawing.Point(346, 0);
            this.picBorderTopRightCorner.Name = "picBorderTopRightCorner";
            this.picBorderTopRightCorner.Size = new System.Drawing.Size(20, 40);
            this.picBorderTopRightCorner.TabIndex = 68;
            this.picBorderTopRightCorner.TabStop = false;
            // 
            // _detectionSimpleButton
            // 
            this._detectionSimpleButton.AllowFocus = false;
            this._detectionSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._detectionSimpleButton.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._detectionSimpleButton.Appearance.ForeColor = System.Drawing.Color.Black;
            this._detectionSimpleButton.Appearance.Options.UseBackColor = true;
            this._detectionSimpleButton.Appearance.Options.UseForeColor = true;
            this._detectionSimpleButton.Image = global::StreamCatcher.Properties.Resources.Selection_16;
            this._detectionSimpleButton.Location = new System.Drawing.Point(69, 9);
            this._detectionSimpleButton.LookAndFeel.SkinName = "Black";
            this._detectionSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this._detectionSimpleButton.Name = "_detectionSimpleButton";
            this._detectionSimpleButton.Size = new System.Drawing.Size(125, 24);
            this._detectionSimpleButton.TabIndex = 62;
            this._detectionSimpleButton.Text = "Kantenerkennung";
            this._detectionSimpleButton.ToolTip = "Not Localized: es general.aufloesungSpeichern";
            // 
            // comboCaptureModes
            // 
            this.comboCaptureModes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.comboCaptureModes.Location = new System.Drawing.Point(12, 79);
            this.comboCaptureModes.Name = "comboCaptureModes";
            this.comboCaptureModes.Rounded = false;
            this.comboCaptureModes.Size = new System.Drawing.Size(122, 22);
            this.comboCaptureModes.Sorted = false;
            this.comboCaptureModes.TabIndex = 163;
            this.comboCaptureModes.TabStop = false;
            // 
            // CaptureToolBarUserControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(142)))), ((int)(((byte)(143)))));
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this._detectionSimpleButton);
            this.Controls.Add(this.panelBorderTop);
            this.Controls.Add(this.picBorderTopRightCorner);
            this.Controls.Add(this.picFormLeft);
            this.Controls.Add(this.picTopLeftCorner);
            this.Controls.Add(this.picMainTopLeft);
            this.Controls.Add(this.comboCaptureModes);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.picBottomLeft);
            this.Controls.Add(this.picBorderTopLeft);
            this.Controls.Add(this.btnFolderSettings);
            this.Controls.Add(this.btnAudioSettings);
            this.Controls.Add(this.btnRecord);
            this.Controls.Add(this.lblFont);
            this.LookAndFeel.SkinName = "DBSkin";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "CaptureToolBarUserControl";
            this.Size = new System.Drawing.Size(366, 107);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFormLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopLeftCorner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMainTopLeft)).EndInit();
            this.panelBorderTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopRightCorner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private StreamCatcher.UI.Utils.CustomComboBox comboCaptureModes;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private DevExpress.XtraEditors.SimpleButton btnSettings;
        private System.Windows.Forms.ImageList imageListSettings;
        private System.Windows.Forms.PictureBox picBottomLeft;
        private System.Windows.Forms.PictureBox picBorderTopLeft;
        private System.Windows.Forms.ImageList imageListRecord;
        private System.Windows.Forms.ImageList imageList52x68;
        private DevExpress.XtraEditors.SimpleButton btnFolderSettings;
        private DevExpress.XtraEditors.SimpleButton btnAudioSettings;
        private DevExpress.XtraEditors.SimpleButton btnRecord;
        private DevExpress.XtraEditors.LabelControl lblFont;
        private System.Windows.Forms.PictureBox picFormLeft;
        private System.Windows.Forms.PictureBox picTopLeftCorner;
        private System.Windows.Forms.PictureBox picMainTopLeft;
        private System.Windows.Forms.Panel panelBorderTop;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnSaveResolution;
        private System.Windows.Forms.PictureBox picBorderTopRightCorner;
        private StreamCatcher.UI.Utils.CustomComboBox cboResolutions;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraEditors.SimpleButton _detectionSimpleButton;
    }
}
