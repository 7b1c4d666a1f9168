/*
 * Builds a recorder toolbar control whose constructor puts localized text on its buttons and hooks
 * a Paint handler that draws a caption over the top-left border image. Hosting code reaches the
 * buttons, combo boxes, panel and picture boxes through read-only properties, so click handling
 * and state live outside this class. SetText and SetPicture change that caption and the image
 * under it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StreamCatcher.Main;
using DevExpress.XtraEditors;

namespace StreamCatcher.Recorder.View
{
    public partial class CaptureToolBarUserControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Caption painted by picBorderTopLeft_Paint; the constructor replaces the empty start
        /// value with a localized string.
        /// </summary>
        private string mText = String.Empty;

        public CaptureToolBarUserControl()
        {
            // Must run first, since every line below sets properties on controls that
            // InitializeComponent creates.
            InitializeComponent();

            mText = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.video_aufnahme");
            // From here on the caption is drawn each time the picture box repaints, on top of its
            // image.
            this.picBorderTopLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.picBorderTopLeft_Paint);

            // Replaces the designer's fixed German text and tooltip with localized strings, as the
            // lines below do for the toolbar buttons.
            this._detectionSimpleButton.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.kantenerkennung");
            this._detectionSimpleButton.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.kantenerkennung");
            
            this.btnAudioSettings.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.audioEinstellungen");
            this.btnFolderSettings.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.ordnerEinstellungen");
            this.btnSettings.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufnahmeEinstellungen");
            this.btnRecord.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufnahmeStarten");
            this.btnSaveResolution.ToolTip = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufloesungSpeichern");
        }

        private void picBorderTopLeft_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws at offset (40, 5) in a 100x100 box, in the font of lblFont, a zero-width label
            // that only supplies the font.
            e.Graphics.DrawString(
                mText,
                lblFont.Font,
                System.Drawing.Brushes.White,
                new System.Drawing.RectangleF(40, 5, 100, 100));
        }

        /// <summary>
        /// The properties below hand out inner controls without setters, so callers can wire events
        /// but not swap the controls.
        /// </summary>
        public PictureBox PicBorderTopLeft
        {
            get { return picBorderTopLeft; }
        }

        public Control PanelBorderTop
        {
            get { return panelBorderTop; }
        }

        public SimpleButton BtnRecord
        {
            get { return btnRecord; }
        }

        public SimpleButton BtnFolderSettings
        {
            get { return btnFolderSettings; }
        }

        public SimpleButton BtnAudioSettings
        {
            get { return btnAudioSettings; }
        }

        public SimpleButton BtnSettings
        {
            get { return btnSettings; }
        }

        public StreamCatcher.UI.Utils.CustomComboBox ComboCaptureModes
        {
            get { return comboCaptureModes; }
        }

        public void SetPicture(Image image)
        {
            this.picBorderTopLeft.Image = image;
        }

        /// <summary>
        /// Only stores the text; it shows at the picture box's next repaint, as nothing here
        /// invalidates it.
        /// </summary>
        public void SetText(string text)
        {
            this.mText = text;
        }

        
        public SimpleButton BtnClose
        {
            get { return btnClose; }
        }

        public SimpleButton BtnSaveResolution
        {
            get { return btnSaveResolution; }
        }

        public StreamCatcher.UI.Utils.CustomComboBox CboResolutions
        {
            get { return cboResolutions; }
        }

        public PictureBox MovePictureBox
        {
            get { return picMainTopLeft; }
        }

        public SimpleButton BtnDetection
        {
            get { return _detectionSimpleButton; }
        }
    }
}
