/*
 * Shows the live audio peak level in a fixed-size, borderless window with rounded corners. The
 * form subscribes to the shared PeakLevelController, starts its provider whenever the window
 * becomes visible, and stops it when the window is hidden. Peak events may arrive off the UI
 * thread and are routed to the UI thread before the bar is moved. The ICaptureForm members are
 * mostly empty stubs, because this form has no capture area, resolution or drawing panel.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Capture.AudioCapture;
using StreamCatcher.Main;
using StreamCatcher.UI.Utils;

namespace StreamCatcher.Recorder.View
{
    public partial class AudioCaptureForm : DevExpress.XtraEditors.XtraForm, ICaptureForm
    {

        public AudioCaptureForm()
        {
            InitializeComponent();
            mPeakLevelController = PeakLevelController.GetInstance();
            // The bar spans 0 to MaxPeak, so each reported peak value can be used directly as the
            // bar position.
            pbPeak.Properties.Maximum = mPeakLevelController.MaxPeak;
            pbPeak.Properties.Minimum = 0;
            mPeakLevelController.PeakLevelChanged += new EventHandler<BSEventArgs<int>>(mPeakLevelController_PeakLevelChanged);
            // The region is computed from ClientRectangle, so this call must come after
            // InitializeComponent has set the 366x84 client size. Since the minimum and maximum
            // sizes are equal, the region computed here stays valid for the whole life of the
            // form.
            SetRegion();

            // The form has no system border, so these two controls act as the handles for dragging
            // the window.
            List<Control> dragForm = new List<Control>();
            dragForm.Add(panelBorderTop);
            dragForm.Add(picBorderTopLeft);

            mResizeAndMoveManager = new Main.Controller.ResizeAndMoveManager(this.Handle, dragForm);
            
            this.btnClose.MouseEnter += new EventHandler(btnClose_MouseEnter);
            this.btnClose.MouseLeave += new EventHandler(btnClose_MouseLeave);

            // Switches to an alternate header image and draws the application title on top of it
            // while the image is painted.
            if (StreamCatcherApplication.ChangeFormTitle)
            {
                picBorderTopLeft.Image = StreamCatcher.Properties.Resources.recorder_form_picture_audiocapture_ot;
                picBorderTopLeft.Paint += new PaintEventHandler(picBorderTopLeft_Paint);
            }
            this.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.audio_aufnahme");

            // The peak provider only needs to run while the window can be seen.
            this.VisibleChanged += new EventHandler(AudioCaptureForm_VisibleChanged);
            
        }

        private void AudioCaptureForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                PeakLevelController.GetInstance().StartPeakLevelProvider();
            }
            else
            {
                PeakLevelController.GetInstance().StopPeakLevelProvider();
            }
        }

        private void picBorderTopLeft_Paint(object sender, PaintEventArgs e)
        {
            // lblFont is hidden and serves only as the source of the font; the title is drawn in
            // white inside a box 120 pixels wide, starting at (30, 5).
            e.Graphics.DrawString(StreamCatcherApplication.ApplicationFormTitle, lblFont.Font, Brushes.White, new RectangleF(30, 5, 120, 200));
        }

        private void SetRegion()
        {
            Region region = GDIUtils.GetRoundedRect(this.ClientRectangle, 18, 18, 1, 20);
            this.Region = region;
        }

        #region ICaptureForm Members

        public void StopRecording()
        {
            
        }

        public void StartRecording()
        {
            
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            // Index 0 is the "close_off" image and index 1 is the "close_on" image in imageList.
            btnClose.ImageIndex = 0;
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            btnClose.ImageIndex = 1;
        }

        private delegate void Change();

        private void UpdatePeakProgressBar(int pPosition)
        {
            // When this is called from a non-UI thread, the method calls itself again on the UI
            // thread through Invoke, and that second call then takes the else branch. An
            // ObjectDisposedException can occur if the form closes between the check and the
            // Invoke call; it is only written to the console.
            if (pbPeak.InvokeRequired && !pbPeak.IsDisposed)
            {
                try
                {
                    Change change = delegate()
                    {
                        UpdatePeakProgressBar(pPosition);
                    };
                    this.pbPeak.Invoke(change);
                }
                catch (ObjectDisposedException e)
                {
                    Console.WriteLine("nicht schlimm: " + e.Message);
                }
            }
            else if (this.Visible == true)
            {
                // Updates made while the form is hidden are dropped.
                pbPeak.Position = pPosition;
            }
        }

        void mPeakLevelController_PeakLevelChanged(object sender, BSEventArgs<int> e)
        {
            UpdatePeakProgressBar(e.Data);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void SetResolution(Resolution res)
        {
            
        }

        public Resolution Resolution
        {
            get { return null; }
        }

        public Form AsForm
        {
            get { return this; }
        }

        #endregion

        #region ICaptureForm Members

        public void CancelRecording()
        {
            StopRecording();
            
            // Cancelling also switches the record button on the main capture toolbar back to
            // inactive.
            StreamCatcherApplication.MainController.MainProgramForm.CaptureToolBarForm.SetRecordButtonActive(false);
            
        }

        public int RecordingMaxSeconds
        {
            set { }
        }

        public System.Drawing.Rectangle CaptureArea
        {
            get
            {
                // Returns an empty rectangle, which matches HasCaptureArea returning false.
                return new Rectangle();

            }
            set
            {
                
            }
        }

        public new void Shutdown()
        {
            
        }

        public new void Startup()
        {
            
        }

        public bool Locked
        {
            set
            {
                
            }
        }

        public bool HasCaptureArea
        {
            get 
            {
                return false;   
            }
        }


        public Control DrawingPanel
        {
            get { return null; }
        }

        public bool DrawingPanelVisible
        {
            get
            {
                return false;
            }
            set
            {
                // Throws for any value, including false, so callers must never set this property
                // on this form.
                throw new Exception("The AudioCaptureForm can't be used to draw on");
            }
        }

        #endregion

    }
}
