using JalleTec.Media.Core.Capture;

namespace StreamCatcher.Recorder.View
{
    partial class AudioCaptureForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioCaptureForm));
            this.pbPeak = new DevExpress.XtraEditors.ProgressBarControl();
            this.picFormLeft = new System.Windows.Forms.PictureBox();
            this.picTopLeftCorner = new System.Windows.Forms.PictureBox();
            this.panelBorderTop = new System.Windows.Forms.Panel();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.picBorderTopRightCorner = new System.Windows.Forms.PictureBox();
            this.picBorderLeftBottom = new System.Windows.Forms.PictureBox();
            this.picBottomLeftCorner = new System.Windows.Forms.PictureBox();
            this.picBorderBottomRight = new System.Windows.Forms.PictureBox();
            this.picBorderRightBottom = new System.Windows.Forms.PictureBox();
            this.picBorderBottomRightCorner = new System.Windows.Forms.PictureBox();
            this.panelBorderBottom = new System.Windows.Forms.Panel();
            this.panelBorderLeft = new System.Windows.Forms.Panel();
            this.panelBorderRight = new System.Windows.Forms.Panel();
            this.picBorderTopLeft = new System.Windows.Forms.PictureBox();
            this.lblFont = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbPeak.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFormLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopLeftCorner)).BeginInit();
            this.panelBorderTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopRightCorner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderLeftBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomLeftCorner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderBottomRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderRightBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderBottomRightCorner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // pbPeak
            // 
            this.pbPeak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbPeak.EditValue = 100;
            this.pbPeak.Location = new System.Drawing.Point(14, 39);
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
            this.pbPeak.Size = new System.Drawing.Size(340, 31);
            this.pbPeak.TabIndex = 1;
            // 
            // picFormLeft
            // 
            this.picFormLeft.Image = global::StreamCatcher.Properties.Resources.recorder_border_form_left;
            this.picFormLeft.Location = new System.Drawing.Point(0, 10);
            this.picFormLeft.Name = "picFormLeft";
            this.picFormLeft.Size = new System.Drawing.Size(10, 30);
            this.picFormLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picFormLeft.TabIndex = 36;
            this.picFormLeft.TabStop = false;
            // 
            // picTopLeftCorner
            // 
            this.picTopLeftCorner.Image = global::StreamCatcher.Properties.Resources.recorder_border_top_left_corner;
            this.picTopLeftCorner.Location = new System.Drawing.Point(0, 0);
            this.picTopLeftCorner.Name = "picTopLeftCorner";
            this.picTopLeftCorner.Size = new System.Drawing.Size(10, 10);
            this.picTopLeftCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picTopLeftCorner.TabIndex = 35;
            this.picTopLeftCorner.TabStop = false;
            // 
            // panelBorderTop
            // 
            this.panelBorderTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBorderTop.BackgroundImage = global::StreamCatcher.Properties.Resources.recorder_border_top;
            this.panelBorderTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelBorderTop.Controls.Add(this.btnClose);
            this.panelBorderTop.Location = new System.Drawing.Point(161, 0);
            this.panelBorderTop.Name = "panelBorderTop";
            this.panelBorderTop.Size = new System.Drawing.Size(185, 40);
            this.panelBorderTop.TabIndex = 38;
            // 
            // btnClose
            // 
            this.btnClose.AllowFocus = false;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageIndex = 0;
            this.btnClose.ImageList = this.imageList;
            this.btnClose.Location = new System.Drawing.Point(163, 10);
            this.btnClose.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnClose.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(20, 20);
            this.btnClose.TabIndex = 61;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "window_button_close_off.png");
            this.imageList.Images.SetKeyName(1, "window_button_close_on.png");
            this.imageList.Images.SetKeyName(2, "Save 16.png");
            // 
            // picBorderTopRightCorner
            // 
            this.picBorderTopRightCorner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBorderTopRightCorner.Image = global::StreamCatcher.Properties.Resources.recorder_border_top_right;
            this.picBorderTopRightCorner.Location = new System.Drawing.Point(346, 0);
            this.picBorderTopRightCorner.Name = "picBorderTopRightCorner";
            this.picBorderTopRightCorner.Size = new System.Drawing.Size(20, 40);
            this.picBorderTopRightCorner.TabIndex = 37;
            this.picBorderTopRightCorner.TabStop = false;
            // 
            // picBorderLeftBottom
            // 
            this.picBorderLeftBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picBorderLeftBottom.Image = global::StreamCatcher.Properties.Resources.recorder_border_left_bottom;
            this.picBorderLeftBottom.Location = new System.Drawing.Point(0, 55);
            this.picBorderLeftBottom.Name = "picBorderLeftBottom";
            this.picBorderLeftBottom.Size = new System.Drawing.Size(14, 14);
            this.picBorderLeftBottom.TabIndex = 40;
            this.picBorderLeftBottom.TabStop = false;
            // 
            // picBottomLeftCorner
            // 
            this.picBottomLeftCorner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picBottomLeftCorner.Image = global::StreamCatcher.Properties.Resources.recorder_bottom_left_corner;
            this.picBottomLeftCorner.Location = new System.Drawing.Point(0, 69);
            this.picBottomLeftCorner.Name = "picBottomLeftCorner";
            this.picBottomLeftCorner.Size = new System.Drawing.Size(14, 14);
            this.picBottomLeftCorner.TabIndex = 39;
            this.picBottomLeftCorner.TabStop = false;
            // 
            // picBorderBottomRight
            // 
            this.picBorderBottomRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picBorderBottomRight.Image = global::StreamCatcher.Properties.Resources.recorder_border_bottom_right;
            this.picBorderBottomRight.Location = new System.Drawing.Point(338, 69);
            this.picBorderBottomRight.Name = "picBorderBottomRight";
            this.picBorderBottomRight.Size = new System.Drawing.Size(14, 14);
            this.picBorderBottomRight.TabIndex = 43;
            this.picBorderBottomRight.TabStop = false;
            // 
            // picBorderRightBottom
            // 
            this.picBorderRightBottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picBorderRightBottom.Image = global::StreamCatcher.Properties.Resources.recorder_border_right_bottom;
            this.picBorderRightBottom.Location = new System.Drawing.Point(352, 55);
            this.picBorderRightBottom.Name = "picBorderRightBottom";
            this.picBorderRightBottom.Size = new System.Drawing.Size(14, 14);
            this.picBorderRightBottom.TabIndex = 42;
            this.picBorderRightBottom.TabStop = false;
            // 
            // picBorderBottomRightCorner
            // 
            this.picBorderBottomRightCorner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picBorderBottomRightCorner.Image = global::StreamCatcher.Properties.Resources.window_border_bottom_right_corner_noresize;
            this.picBorderBottomRightCorner.Location = new System.Drawing.Point(352, 69);
            this.picBorderBottomRightCorner.Name = "picBorderBottomRightCorner";
            this.picBorderBottomRightCorner.Size = new System.Drawing.Size(14, 14);
            this.picBorderBottomRightCorner.TabIndex = 41;
            this.picBorderBottomRightCorner.TabStop = false;
            // 
            // panelBorderBottom
            // 
            this.panelBorderBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBorderBottom.BackgroundImage = global::StreamCatcher.Properties.Resources.recorder_border_bottom;
            this.panelBorderBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelBorderBottom.Location = new System.Drawing.Point(14, 69);
            this.panelBorderBottom.Name = "panelBorderBottom";
            this.panelBorderBottom.Size = new System.Drawing.Size(329, 14);
            this.panelBorderBottom.TabIndex = 44;
            // 
            // panelBorderLeft
            // 
            this.panelBorderLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelBorderLeft.BackgroundImage = global::StreamCatcher.Properties.Resources.recorder_border_left;
            this.panelBorderLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelBorderLeft.Location = new System.Drawing.Point(0, 40);
            this.panelBorderLeft.Name = "panelBorderLeft";
            this.panelBorderLeft.Size = new System.Drawing.Size(14, 16);
            this.panelBorderLeft.TabIndex = 45;
            // 
            // panelBorderRight
            // 
            this.panelBorderRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBorderRight.BackgroundImage = global::StreamCatcher.Properties.Resources.recorder_border_left;
            this.panelBorderRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelBorderRight.Location = new System.Drawing.Point(352, 40);
            this.panelBorderRight.Name = "panelBorderRight";
            this.panelBorderRight.Size = new System.Drawing.Size(14, 15);
            this.panelBorderRight.TabIndex = 46;
            // 
            // picBorderTopLeft
            // 
            this.picBorderTopLeft.Image = global::StreamCatcher.Properties.Resources.recorder_form_picture_audiocapture;
            this.picBorderTopLeft.Location = new System.Drawing.Point(10, 0);
            this.picBorderTopLeft.Name = "picBorderTopLeft";
            this.picBorderTopLeft.Size = new System.Drawing.Size(155, 40);
            this.picBorderTopLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBorderTopLeft.TabIndex = 47;
            this.picBorderTopLeft.TabStop = false;
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFont.Location = new System.Drawing.Point(183, 21);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(0, 14);
            this.lblFont.TabIndex = 48;
            this.lblFont.Visible = false;
            // 
            // AudioCaptureForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.Silver;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(366, 84);
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.picBorderTopLeft);
            this.Controls.Add(this.panelBorderRight);
            this.Controls.Add(this.panelBorderLeft);
            this.Controls.Add(this.panelBorderBottom);
            this.Controls.Add(this.picBorderBottomRight);
            this.Controls.Add(this.picBorderRightBottom);
            this.Controls.Add(this.picBorderBottomRightCorner);
            this.Controls.Add(this.picBorderLeftBottom);
            this.Controls.Add(this.picBottomLeftCorner);
            this.Controls.Add(this.panelBorderTop);
            this.Controls.Add(this.picBorderTopRightCorner);
            this.Controls.Add(this.picFormLeft);
            this.Controls.Add(this.picTopLeftCorner);
            this.Controls.Add(this.pbPeak);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(366, 84);
            this.MinimumSize = new System.Drawing.Size(366, 84);
            this.Name = "AudioCaptureForm";
            this.Text = "Not Localized: es general.audio_aufnahme";
            
            ((System.ComponentModel.ISupportInitialize)(this.pbPeak.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFormLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopLeftCorner)).EndInit();
            this.panelBorderTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopRightCorner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderLeftBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomLeftCorner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderBottomRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderRightBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderBottomRightCorner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBorderTopLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ProgressBarControl pbPeak;
        private System.Windows.Forms.PictureBox picFormLeft;
        private System.Windows.Forms.PictureBox picTopLeftCorner;
        private System.Windows.Forms.Panel panelBorderTop;
        private System.Windows.Forms.PictureBox picBorderTopRightCorner;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.PictureBox picBorderLeftBottom;
        private System.Windows.Forms.PictureBox picBottomLeftCorner;
        private System.Windows.Forms.PictureBox picBorderBottomRight;
        private System.Windows.Forms.PictureBox picBorderRightBottom;
        private System.Windows.Forms.PictureBox picBorderBottomRightCorner;
        private System.Windows.Forms.Panel panelBorderBottom;
        private System.Windows.Forms.Panel panelBorderLeft;
        private System.Windows.Forms.Panel panelBorderRight;
        private System.Windows.Forms.PictureBox picBorderTopLeft;
        private System.Windows.Forms.Label lblFont;

        private JalleTec.Media.Core.Capture.AudioCapture.PeakLevelController mPeakLevelController;
        private Main.Controller.ResizeAndMoveManager mResizeAndMoveManager;
    }
}
