/*
 * Shows a borderless, topmost frame around the screen region to be recorded and lets the user move
 * and resize it. The form's back color forms the border, a picture box inset by BorderWidth fills
 * the interior, and eight small panels at the corners and edge midpoints serve as resize handles;
 * sizes are stored in those controls rather than in fields. On Load a resize/move manager is
 * created for the handles and interior. Each size change rounds the capture area, enforces a
 * minimum and shifts it so the edges opposite the last grabbed handle stay put. Two transparency
 * modes exist: a color key that makes the fuchsia interior see-through, and a window region cut
 * down to frame, handles and centre image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StreamCatcher.Main;
using StreamCatcher.Main.Controller;
using JalleTec.Media.Core.Base.Utils;
using Resolution = JalleTec.Media.Core.Base.Utils.Resolution;
using StreamCatcher.Properties;



namespace StreamCatcher.Recorder.View
{
    /// <summary>
    /// Zeigt einen viewport auf den Bildschirm (auch per Interaktion mit der Maus veränderbar), der die aufzunehmende Region markiert.
    /// </summary>
    public class ViewPort : Form, ICaptureForm
    {
        /// <summary>
        /// Minimale Auflösung
        /// </summary>
        private const int minXSize = 24;
        /// <summary>
        /// CaptureArea applies both minima to the outer window size, while ViewPort_SizeChanged
        /// applies them to the rounded inner size.
        /// </summary>
        private const int minYSize = 24;

        private ResizeAndMoveManager _resizeAndMoveManager;
        private Back _layer;
        /// <summary>
        /// Starts as Region, the enum's first member, so the first request for Key mode counts as a
        /// change and is applied.
        /// </summary>
        private TransparencyMode currentMode;
        /// <summary>
        /// The control grabbed last; GetFixPoint derives from it which corner stays fixed while
        /// resizing.
        /// </summary>
        private Control lastResizeControl;

        /// <summary>
        /// Re-entrancy guard, because assigning CaptureArea inside the size handler raises
        /// SizeChanged again.
        /// </summary>
        private bool _isSizeChanging;

        private bool _centerpictureVisible = true;

        

        #region Steuerelemente

        private System.ComponentModel.IContainer components;
        private Panel _mb;
        private Panel _ml;
        private Panel _mt;
        private Panel _mr;
        private Panel _bl;
        private Panel _tl;
        private Panel _tr;
        private Panel _br;

        private PictureBox pictureBox1;

        #endregion

        private Panel _drawingPanelControl;

        /// <summary>
        /// The border and handle values set here replace the panel sizes from InitializeComponent
        /// with squares of 5.
        /// </summary>
        public ViewPort(bool drawingPanelVisible)
        {
            InitializeComponent();
            _tl.BorderStyle = BorderStyle.FixedSingle;
            _mt.BorderStyle = BorderStyle.FixedSingle;
            _tr.BorderStyle = BorderStyle.FixedSingle;
            _mr.BorderStyle = BorderStyle.FixedSingle;
            _bl.BorderStyle = BorderStyle.FixedSingle;
            _mb.BorderStyle = BorderStyle.FixedSingle;
            _br.BorderStyle = BorderStyle.FixedSingle;
            _ml.BorderStyle = BorderStyle.FixedSingle;

            BorderWidth = 5;
            BorderColor = Color.Green;
            ResizerColor = Color.White;
            ResizerEdgeLength = 5;
            DrawingPanelVisible = drawingPanelVisible;

            _drawingPanelControl.Location = new Point(BorderWidth, BorderWidth);
            _drawingPanelControl.Width = ClientRectangle.Width - 2 * BorderWidth;
            _drawingPanelControl.Height = ClientRectangle.Height - 2 * BorderWidth;

            Localize();
            // Until something is grabbed, size changes behave as for the top-left handle and keep
            // the bottom-right corner fixed.
            lastResizeControl = _tl;
        }

        private void Localize()
        {
            Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufnahmeModul");
        }

        public int BorderWidth
        {
            // Read back from the picture box offset; the setter insets the picture box on all four
            // sides from the current window size.
            get { return pictureBox1.Location.X; }
            set 
            { 
                pictureBox1.Location = new Point(value, value);
                pictureBox1.Size = new Size(Width-2*value, Height-2*value);
            }
        }

        public int ResizerEdgeLength
        {
            // Read back from the top-left handle; the setter makes all eight handles square and,
            // once Init has run, updates the manager too.
            get { return _tl.Width; }
            set 
            {
                _tl.Width = value;
                _tl.Height = value;
                _mt.Width = value;
                _mt.Height = value;
                _tr.Width = value;
                _tr.Height = value;
                _mr.Width = value;
                _mr.Height = value;
                _bl.Width = value;
                _bl.Height = value;
                _mb.Width = value;
                _mb.Height = value;
                _br.Width = value;
                _br.Height = value;
                _ml.Width = value;
                _ml.Height = value;
                if (_resizeAndMoveManager != null)
                    _resizeAndMoveManager.ResizeBorderWidth = value;
                RepositionResize();
            }
        }

        public Color BorderColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public Color ResizerColor
        {
            get { return _tl.BackColor; }
            set 
            {
                _tl.BackColor = value;
                _mt.BackColor = value;
                _tr.BackColor = value;
                _mr.BackColor = value;
                _bl.BackColor = value;
                _mb.BackColor = value;
                _br.BackColor = value;
                _ml.BackColor = value;
            }
        }

        private void ViewPort_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void Init()
        {
            // Handles are placed again here because the window size may differ from the one seen
            // in the constructor.
            RepositionResize();
            if (_layer != null)
                _layer.Bounds = SystemInformation.VirtualScreen;
            // The eight single-handle lists run clockwise from top middle; the last list holds the
            // picture box and drawing panel covering the interior.
            _resizeAndMoveManager = new ResizeAndMoveManager(
                Handle,
                new List<Control> {_mt},
                new List<Control> {_tr},
                new List<Control> {_mr},
                new List<Control> {_br},
                new List<Control> {_mb},
                new List<Control> {_bl},
                new List<Control> {_ml},
                new List<Control> {_tl},
                new List<Control>{pictureBox1, _drawingPanelControl}, true, false);

            _resizeAndMoveManager.ResizeBorderWidth = ResizerEdgeLength;
            SetTransparencyMode(TransparencyMode.Key);
        }

        /// <summary>
        /// Places each handle flush with its edge, centring the midpoints with integer division.
        /// For example, Width 328 and edge 5 put _mt at X = 164 - 2 = 162. _tl stays at 0,0.
        /// </summary>
        private void RepositionResize()
        {
            // Verschiebt die Resize-Bereiche

            // x und y Besonderheiten wegen des Rahmens...           
            _mt.Location = new Point(Width / 2 - ResizerEdgeLength / 2, 0);
            _mb.Location = new Point(Width / 2 - ResizerEdgeLength / 2, Height - ResizerEdgeLength);
            _ml.Location = new Point(0, Height / 2 - ResizerEdgeLength / 2);
            _mr.Location = new Point(Width - ResizerEdgeLength, Height / 2 - ResizerEdgeLength / 2);
            _tr.Location = new Point(Width - ResizerEdgeLength, 0);
            _br.Location = new Point(Width - ResizerEdgeLength, Height - ResizerEdgeLength);
            _bl.Location = new Point(0, Height - ResizerEdgeLength);
        }

        private void ViewPort_Move(object sender, EventArgs e)
        {
            if (_layer != null)
                _layer.SetTransparentAreaBounds(Bounds, Bounds);

        }

        private void ViewPort_SizeChanged(object sender, EventArgs e)
        {
            if (_isSizeChanging)
                return;

            try
            {
                _isSizeChanging = true;
                // Sizes are rounded by ResolutionHelper and clamped to the minimum, keeping the corner
                // opposite the dragged handle in place; assigning CaptureArea resizes the window
                // again, which the guard above absorbs.
                Resolution newResolution = ResolutionHelper.RoundResolution(new Resolution(CaptureArea.Width, CaptureArea.Height));
                {
                    CaptureArea = AdjustArea(new Rectangle(CaptureArea.X, CaptureArea.Y, Math.Max(newResolution.Width, minXSize), Math.Max(newResolution.Height, minYSize)));
                    if (_layer != null)
                    {
                        _layer.SetTransparentAreaBounds(Bounds, Bounds);
                    }

                    // In region mode the shape depends on the size and must be rebuilt; in key
                    // mode the anchored fuchsia interior follows by itself.
                    if (currentMode == TransparencyMode.Region)
                        SetRegion();
                }
            }
            finally
            {
                _isSizeChanging = false;
            }
        }

        /// <summary>
        /// Shifts the rectangle so the edges opposite the grabbed handle keep their position. For
        /// the top-left handle (bottomRight fixed), with CaptureArea right 300 and bottom 200, a
        /// new 192x96 rectangle at 100,100 ends at 292 and 196, so X becomes 108 and Y becomes 104.
        /// topLeft needs no shift because X and Y already hold the old corner.
        /// </summary>
        private Rectangle AdjustArea(Rectangle resultRect)
        {
            int xDiff = 0;
            int yDiff = 0;
            switch (GetFixPoint(lastResizeControl))
            {
                case Fixpoint.topRight:
                    {
                        xDiff = CaptureArea.Right - resultRect.Right;
                        break;
                    }
                case Fixpoint.bottomLeft:
                    {
                        yDiff = CaptureArea.Bottom - resultRect.Bottom;
                        break;
                    }
                case Fixpoint.bottomRight:
                    {
                        xDiff = CaptureArea.Right - resultRect.Right;
                        yDiff = CaptureArea.Bottom - resultRect.Bottom;
                        break;
                    }
            }

            resultRect.X += xDiff;
            resultRect.Y += yDiff;
            return resultRect;
        }

        /// <summary>
        /// Top and top-right keep the bottom edge, left and bottom-left keep the right edge, and
        /// top-left keeps both. Anything else, including the picture box or null, keeps the
        /// top-left corner.
        /// </summary>
        private Fixpoint GetFixPoint(Control lastResizeControl)
        {
            if (lastResizeControl == _tl)
                return Fixpoint.bottomRight;
            if (lastResizeControl == _mt || lastResizeControl == _tr)
                return Fixpoint.bottomLeft;
            if (lastResizeControl == _mr || lastResizeControl == _br || lastResizeControl == _mb)
                return Fixpoint.topLeft;
            if (lastResizeControl == _bl || lastResizeControl == _ml)
                return Fixpoint.topRight;
            return Fixpoint.topLeft;
        }

        /// <summary>
        /// Grabbing a handle switches to region mode, so the window shape follows the frame while
        /// dragging.
        /// </summary>
        private void regionModeBox_MouseDown(object sender, MouseEventArgs e)
        {
            SetTransparencyMode(TransparencyMode.Region);
            lastResizeControl = sender as Control;
        }

        /// <summary>
        /// Grabbing the interior switches back to key mode; the picture box matches no handle, so
        /// the fixpoint falls back to top-left.
        /// </summary>
        private void keyModeBox_MouseDown(object sender, MouseEventArgs e)
        {
            SetTransparencyMode(TransparencyMode.Key);
            lastResizeControl = sender as Control;
        }

        private void SetTransparencyMode(TransparencyMode transparencyMode)
        {
            // While the drawing panel is shown, the window stays opaque and rectangular, and
            // currentMode is left unchanged.
            if (DrawingPanelVisible)
            {
                TransparencyKey = Color.Empty;
                Region = null;
            }
            else
            {
                // Key mode is applied only on a change, while region mode is recomputed on every
                // call because it depends on the current size.
                if (transparencyMode != currentMode && transparencyMode == TransparencyMode.Key)
                {
                    // key transparency
                    TransparencyKey = Color.Fuchsia;
                    Region = null;
                }                  
                else if (transparencyMode == TransparencyMode.Region)
                {
                    // region transparency
                    SetRegion();
                    TransparencyKey = Color.Empty;
                }
                currentMode = transparencyMode;
            }
        }

        enum Fixpoint { topLeft, topRight, bottomLeft, bottomRight}

        enum TransparencyMode { Region, Key }


        /// <summary>
        /// The region is the client rectangle minus the interior inset by BorderWidth, which gives
        /// a frame ring. The bounds of every handle and, while enabled, the centre image square are
        /// added to it.
        /// </summary>
        private void SetRegion()
        {
            if (DrawingPanelVisible)
            {
                return;
            }
            // Baue Kreuz aus Rect + Border
            Region newRegion = new Region(ClientRectangle);
            // Nur Rahmen zeichnen
            Rectangle innerRect = ClientRectangle;
            innerRect.Inflate(-BorderWidth, -BorderWidth);
            newRegion.Exclude(innerRect);

            // regionen hinzufügen
            newRegion.Union(_tl.Bounds);
            newRegion.Union(_mt.Bounds);
            newRegion.Union(_tr.Bounds);
            newRegion.Union(_mr.Bounds);
            newRegion.Union(_bl.Bounds);
            newRegion.Union(_mb.Bounds);
            newRegion.Union(_br.Bounds);
            newRegion.Union(_tl.Bounds);
            newRegion.Union(_ml.Bounds);

            if (_centerpictureVisible)
            {
                newRegion.Union(GetMiddleRectangle());
            }
            
            Region = newRegion;
        }

        /// <summary>
        /// A square centred in the window whose side is the image width. For a 328x248 window and
        /// an image 32 wide, it spans X 148 to 180 and Y 108 to 140.
        /// </summary>
        private Rectangle GetMiddleRectangle()
        {
            int width = pictureBox1.Image.Width;
            return new Rectangle
                       {
                           X = Width/2 - width/2, 
                           Y = Height/2 - width/2, 
                           Width = width, 
                           Height = width, 
                       };
        }

        private void ViewPort_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_layer != null)
                _layer.Close();
        }

        public void CancelRecording()
        {
            StopRecording();
            StreamCatcherApplication.MainController.MainProgramForm.CaptureToolBarForm.SetRecordButtonActive(false);
        }

        public void StartRecording()
        {
            BorderColor = Color.Red;
            ResizerColor = Color.Blue;
            SetMovementControlsVisible(false);       
        }

        public void StopRecording()
        {
            BorderColor = Color.Green;
            ResizerColor = Color.White;
            SetMovementControlsVisible(true);
        }

        /// <summary>
        /// This is Bounds shrunk by BorderWidth on every side. The setter grows the value back and
        /// clamps the outer size to 24, so an inner width of 10 with BorderWidth 5 becomes 20 and
        /// is raised to 24. Setting Bounds raises SizeChanged, which rounds again.
        /// </summary>
        public Rectangle CaptureArea { // exakt die innere fläche 
            get
            {
                Rectangle bounds = Bounds;
                bounds.Inflate(-BorderWidth, -BorderWidth);
                return bounds;
            }
            set
            {
                Rectangle rect = value;
                rect.Inflate(BorderWidth, BorderWidth);

                if (rect.Width < minXSize)
                {

                    rect.Width = minXSize;
                }
                if (rect.Height < minYSize)
                {
                    rect.Height = minYSize;
                }
                Bounds = rect;
            }
        }

        /// <summary>
        /// A null argument is ignored. The size is rounded before use, and the position is taken
        /// from res only when both coordinates are non-negative. Afterwards region mode is forced.
        /// </summary>
        public void SetResolution(Resolution res)
        {
            if (res != null)
            {
                Resolution adjustedRes = ResolutionHelper.RoundResolution(res); 
                Rectangle newBounds = CaptureArea;
                newBounds.Width = adjustedRes.Width;
                newBounds.Height = adjustedRes.Height;

                // Prüfung auf gültige Position.

                if (res.Position.X >= 0 && res.Position.Y >= 0)
                    newBounds.Location = res.Position;
                
                CaptureArea = newBounds;
                SetTransparencyMode(TransparencyMode.Region);
            }
        }

        public Resolution Resolution
        {
            get
            {
                Rectangle bounds = CaptureArea;
                return new Resolution(bounds.Width, CaptureArea.Height);
            }
        }

        public Form AsForm
        {
            get { return this; }
        }

        /// <summary>
        /// Hides the form and the optional layer without closing them, so Startup can show both
        /// again.
        /// </summary>
        public void Shutdown()
        {
            if (_layer != null)
            {
                _layer.Hide();
            }
            Visible = false;
        }

        public void Startup()
        {
            if (_layer != null)
            {
                _layer.Show();
            }
            Visible = true;
           
        }

        /// <summary>
        /// Hidden handles still have their bounds added in SetRegion; only the centre square
        /// depends on this flag.
        /// </summary>
        private void SetMovementControlsVisible(bool visible)
        {
            _tl.Visible = visible;
            _mt.Visible = visible;
            _tr.Visible = visible;
            _mr.Visible = visible;
            _bl.Visible = visible;
            _bl.Visible = visible;
            _mb.Visible = visible;
            _br.Visible = visible;
            _ml.Visible = visible;
            _centerpictureVisible = visible;

            SetRegion();
        }


        /// <summary>
        /// Schaltet Resize und Movement ein / aus
        /// </summary>
        public bool Locked
        {
            // Usable only after Load, because Init creates the manager.
            set
            {
                _resizeAndMoveManager.ResizeEnabled = !value;
                _resizeAndMoveManager.MovingEnabled = !value;
            }
        }

        public bool HasCaptureArea
        {
            get { return true; }
        }

        public Control DrawingPanel
        {
            get { return _drawingPanelControl; }
        }


        public bool DrawingPanelVisible { get { return _drawingPanelControl.Visible; } set { _drawingPanelControl.Visible = value; } }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generiert

        /// <summary>
        /// Every resize handle raises regionModeBox_MouseDown, and the picture box raises
        /// keyModeBox_MouseDown. The picture box background is Fuchsia, the same colour
        /// SetTransparencyMode uses as the key.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPort));
            this._mb = new System.Windows.Forms.Panel();
            this._ml = new System.Windows.Forms.Panel();
            this._mt = new System.Windows.Forms.Panel();
            this._mr = new System.Windows.Forms.Panel();
            this._bl = new System.Windows.Forms.Panel();
            this._tl = new System.Windows.Forms.Panel();
            this._tr = new System.Windows.Forms.Panel();
            this._br = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._drawingPanelControl = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _mb
            // 
            this._mb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this._mb.BackColor = System.Drawing.SystemColors.Control;
            this._mb.Location = new System.Drawing.Point(205, 442);
            this._mb.Name = "_mb";
            this._mb.Size = new System.Drawing.Size(15, 5);
            this._mb.TabIndex = 16;
            this._mb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // _ml
            // 
            this._ml.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this._ml.BackColor = System.Drawing.SystemColors.Control;
            this._ml.Location = new System.Drawing.Point(0, 210);
            this._ml.Name = "_ml";
            this._ml.Size = new System.Drawing.Size(5, 15);
            this._ml.TabIndex = 15;
            this._ml.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // _mt
            // 
            this._mt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._mt.BackColor = System.Drawing.SystemColors.Control;
            this._mt.Location = new System.Drawing.Point(205, 0);
            this._mt.Name = "_mt";
            this._mt.Size = new System.Drawing.Size(15, 5);
            this._mt.TabIndex = 14;
            this._mt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // _mr
            // 
            this._mr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this._mr.BackColor = System.Drawing.SystemColors.Control;
            this._mr.Location = new System.Drawing.Point(432, 210);
            this._mr.Name = "_mr";
            this._mr.Size = new System.Drawing.Size(5, 15);
            this._mr.TabIndex = 13;
            this._mr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // _bl
            // 
            this._bl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this._bl.BackColor = System.Drawing.SystemColors.Control;
            this._bl.Location = new System.Drawing.Point(0, 442);
            this._bl.Name = "_bl";
            this._bl.Size = new System.Drawing.Size(14, 5);
            this._bl.TabIndex = 10;
            this._bl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // _tl
            // 
            this._tl.BackColor = System.Drawing.SystemColors.Control;
            this._tl.Location = new System.Drawing.Point(0, 0);
            this._tl.Name = "_tl";
            this._tl.Size = new System.Drawing.Size(14, 5);
            this._tl.TabIndex = 12;
            this._tl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // _tr
            // 
            this._tr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._tr.BackColor = System.Drawing.Color.Maroon;
            this._tr.Location = new System.Drawing.Point(423, 0);
            this._tr.Name = "_tr";
            this._tr.Size = new System.Drawing.Size(14, 5);
            this._tr.TabIndex = 11;
            this._tr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // _br
            // 
            this._br.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this._br.BackColor = System.Drawing.SystemColors.Control;
            this._br.Location = new System.Drawing.Point(423, 442);
            this._br.Name = "_br";
            this._br.Size = new System.Drawing.Size(14, 5);
            this._br.TabIndex = 9;
            this._br.MouseDown += new System.Windows.Forms.MouseEventHandler(this.regionModeBox_MouseDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Fuchsia;
            this.pictureBox1.Image = global::StreamCatcher.Properties.Resources.moveViewPort;
            this.pictureBox1.Location = new System.Drawing.Point(1, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(326, 246);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.keyModeBox_MouseDown);
            // 
            // _drawingPanelControl
            // 
            this._drawingPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._drawingPanelControl.BackColor = System.Drawing.Color.Black;
            this._drawingPanelControl.Location = new System.Drawing.Point(12, 12);
            this._drawingPanelControl.Name = "_drawingPanelControl";
            this._drawingPanelControl.Size = new System.Drawing.Size(304, 224);
            this._drawingPanelControl.TabIndex = 17;
            // 
            // ViewPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.ClientSize = new System.Drawing.Size(328, 248);
            this.Controls.Add(this._drawingPanelControl);
            this.Controls.Add(this._mb);
            this.Controls.Add(this._ml);
            this.Controls.Add(this._mt);
            this.Controls.Add(this._mr);
            this.Controls.Add(this._bl);
            this.Controls.Add(this._tl);
            this.Controls.Add(this._tr);
            this.Controls.Add(this._br);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ViewPort";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ViewPort";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ViewPort_Load);
            this.SizeChanged += new System.EventHandler(this.ViewPort_SizeChanged);
            this.Move += new System.EventHandler(this.ViewPort_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ViewPort_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
