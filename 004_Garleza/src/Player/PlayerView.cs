/*
 * Lays out a video picture inside a user control that holds one docked panel.
 * CalculateVideoWindowSize fits the picture to the client area, keeping the view's aspect ratio
 * when that is maintained, and multiplies the size by the zoom. CheckBorder then clamps or centres
 * the picture's top-left offset. Resizing refits the picture, the mouse wheel changes the zoom,
 * and dragging with a pressed button pans the picture while it is zoomed in. The brightness,
 * contrast and saturation properties pass one control flag to helpers that throw
 * NotSupportedException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Garleza.Utilities;
using Garleza.Utilities.Exceptions;

namespace Garleza.Player 
{
	/// <summary>
	/// Класс для работы с окном вывода видео.
	/// </summary>
	[Description("PlayerView")]
	public partial class PlayerView : UserControl 
	{
        /// <summary>
        /// Each control is a single bit, and Mask (0x000F) covers all four, so values can be
        /// combined.
        /// </summary>
        [FlagsAttribute]
        protected enum VMR9ProcAmpControlFlags
        {
            ProcAmpControl9_Mask = 0x000F,
            ProcAmpControl9_Saturation = 0x0008,
            ProcAmpControl9_Hue = 0x0004,
            ProcAmpControl9_Contrast = 0x0002,
            ProcAmpControl9_Brightness = 0x0001
        }

        /// <summary>
        /// Параметры масштабирования видео.
        /// </summary>
        public readonly double WithoutAny = 0;
        /// <summary>
        /// These are readonly instance fields, not constants. OneToOne is the floor the wheel
        /// handler keeps the zoom at. AspectRatio4x3 is the ratio InitializeComponent starts with.
        /// </summary>
        public readonly double OneToOne = 1;
        public readonly double AspectRatio4x3 = 1.333;
        public readonly double AspectRatio16x9 = 1.777;

        /// <summary>
        /// Параметры изменения яркости, контрастности, насыщенности.
        /// </summary>
        [FlagsAttribute]
        public enum tPlayerViewCaps
        {
            /// <summary>
            /// Flags can be combined, for example ContrastSupport | BrightnessSupport = 5.
            /// </summary>
            NothingSupport = 0,
            ContrastSupport = 1,
            SaturationSupport = 2,
            BrightnessSupport = 4
        }

        /// <summary>
        /// Соотношение сторон окна вывода видео.
        /// </summary>
		public double AspectRatio
		{
			// This has no setter, so the value stays at the 4:3 ratio that InitializeComponent
			// assigns.
			get { return aspectRatio; }
		}

        /// <summary>
        /// Признак того, будет ли при растягивании окна вывода сохранено соотношение сторон.
        /// </summary>
        public bool MaintainAspectRatio
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return aspectRatioMaintained; }
        }

        private double zoomValueH;
        private double zoomValueW;
        /// <summary>
        /// The zoom is a multiplier on the fitted size, where 1 means 100 %.
        /// </summary>
        private double zoomValue;
        /// <summary>
        /// Масштаб выводимого видео.
        /// </summary>
        public double Zoom
        {
            get { return zoomValue; }
        }

        private double aspectRatio;
        private double realAspectRatio;

        /// <summary>
        /// This is the picture size after fitting and zoom. The two offsets are from the client
        /// area's top-left corner and are zero or negative while the picture is larger than the
        /// view and is panned.
        /// </summary>
        private double currentVideoWidth;
        private double currentVideoHeight;
        private double topVideoPosition;
        private double leftVideoPosition;

        /// <summary>
        /// These hold the client size recorded after each resize or settings reset.
        /// </summary>
        private int controlViewOldWidth;
        private int controlViewOldHeight;

        private unsafe IVideoWindow * videoWindow;
        private Filter videoRenderer;
        
        /// <summary>
        /// These hold the last mouse point of a drag, so each move adds only the distance since the
        /// previous event.
        /// </summary>
        private int currentX;
        private int currentY;
        private bool mousePressed;

        private bool aspectRatioMaintained;
        private System.Windows.Forms.Panel panelView;

		public PlayerView() : base()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Положение верхнего левого угла выводимого видео в окне вывода (относительно
        /// левого верхнего угла окна вывода).
        /// </summary>
        public Point LeftTopVideoPosition
        {
            get
            {
                Point pos = new Point();
                // The casts to int truncate toward zero, so an offset of -12.7 is reported as -12.
                pos.X = (int) this.leftVideoPosition;
                pos.Y = (int) this.topVideoPosition;
                return pos;
            }
        }

        /// <summary>
        /// Яркость.
        /// </summary>
        public double Brightness
        {
            get
            {
                // GetVideoSetting and SetVideoSettings throw NotSupportedException, so these
                // properties never return or store a value.
                return GetVideoSetting(VMR9ProcAmpControlFlags.ProcAmpControl9_Brightness);
            }
            set
            {
                SetVideoSettings(VMR9ProcAmpControlFlags.ProcAmpControl9_Brightness, value);
            }
        }
        /// <summary>
        /// Контрастность.
        /// </summary>
        public double Contrast
        {
            get
            {
                return GetVideoSetting(VMR9ProcAmpControlFlags.ProcAmpControl9_Contrast);
            }
            set
            {
                SetVideoSettings(VMR9ProcAmpControlFlags.ProcAmpControl9_Contrast, value);
            }
        }
        /// <summary>
        /// Насыщенность.
        /// </summary>
        public double Saturation
        {
            get
            {
                return GetVideoSetting(VMR9ProcAmpControlFlags.ProcAmpControl9_Saturation);
            }
            set
            {
                SetVideoSettings(VMR9ProcAmpControlFlags.ProcAmpControl9_Saturation, value);
            }
        }

        /// <summary>
        /// This sets the defaults before any layout runs: 4:3 ratio, zoom 1 and aspect ratio kept.
        /// It docks the panel to fill the control and hooks the resize and mouse handlers of the
        /// control itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.mousePressed = false;
            this.aspectRatio = this.AspectRatio4x3;
            this.zoomValue = 1;
            this.aspectRatioMaintained = true;

            this.panelView = new System.Windows.Forms.Panel();
            this.panelView.Name = "panelView";
            this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelView.BackColor = System.Drawing.SystemColors.WindowText;
            this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            this.Name = "PlayerView";
            this.BackColor = System.Drawing.SystemColors.WindowText;
            this.Controls.Add(panelView);

            this.Resize += new System.EventHandler(this.ResizeEventHandler);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownEventHandler);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpEventHandler);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMoveEventHandler);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MouseWheelEventHandler);
        }

        private void InitializeSettings()
        {
            // Zoom and pan are reset first so that the refit starts from an unpanned 100 %
            // picture.
            this.zoomValue = 1; //100%
            leftVideoPosition = topVideoPosition = 0;
            CalculateVideoWindowSize();
            controlViewOldWidth = base.ClientSize.Width;
            controlViewOldHeight = base.ClientSize.Height;
        }

        /// <summary>
        /// The order matters. First, no edge may sit inside the view. Then the far edge may not
        /// fall short of the view. Last, an axis that fits gets centred. For example, with a width
        /// of 400, a picture of 800 and an offset of -500, the offset becomes -400. A picture of
        /// 300 gets (400-300)/2 = 50.
        /// </summary>
        private void CheckBorder()
        {
            if (leftVideoPosition > 0)
            {
                leftVideoPosition = 0;
            }
            if (topVideoPosition > 0)
            {
                topVideoPosition = 0;
            }
            if (base.ClientSize.Width > currentVideoWidth + leftVideoPosition)
            {
                leftVideoPosition = base.ClientSize.Width - currentVideoWidth;
            }
            if (base.ClientSize.Height > currentVideoHeight + topVideoPosition)
            {
                topVideoPosition = base.ClientSize.Height - currentVideoHeight;
            }
            if (currentVideoWidth <= base.ClientSize.Width)
            {
                leftVideoPosition = (base.ClientSize.Width - currentVideoWidth) / 2; //centre
            }
            if (currentVideoHeight <= base.ClientSize.Height)
            {
                topVideoPosition = (base.ClientSize.Height - currentVideoHeight) / 2; //centre
            }
        }

        private void ResizeEventHandler(object sender, System.EventArgs e)
        {
            CalculateVideoWindowSize();
            controlViewOldWidth = base.ClientSize.Width;
            controlViewOldHeight = base.ClientSize.Height;
        }

        private void MouseDownEventHandler(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A drag starts only when the picture is zoomed in. At 100 % or less there is nothing
            // to pan.
            if (zoomValue > 1)
            {
                this.mousePressed = true;
                currentX = e.X;
                currentY = e.Y;
            }
        }

        private void MouseUpEventHandler(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mousePressed = false;
        }

        private void MouseWheelEventHandler(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                // Each wheel notch adds or subtracts a fixed 1.1 rather than scaling the value; it
                // goes no lower than 100 %, and the video is fitted to the new zoom at once.
                zoomValue += 1.1;
            }
            else
            {
                // For example, a zoom of 1.5 minus 1.1 gives 0.4, which is raised to 1.
                zoomValue = Math.Max(zoomValue - 1.1, OneToOne);
            }
            CalculateVideoWindowSize();
        }

        /// <summary>
        /// Drags the zoomed video with the pressed mouse, within the borders.
        /// </summary>
        private void MouseMoveEventHandler(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.mousePressed)
            {
                // The offset moves by the pointer's travel since the last event. CheckBorder then
                // pulls the picture back if it would leave the view.
                leftVideoPosition += e.X - currentX;
                topVideoPosition += e.Y - currentY;
                currentX = e.X;
                currentY = e.Y;
                CheckBorder();
            }
        }

        /// <summary>
        /// Fits the video into the client area, in the view's aspect ratio when that is maintained,
        /// scales it by the zoom and keeps it within the borders.
        /// </summary>
        private void CalculateVideoWindowSize()
        {
            double width = base.ClientSize.Width;
            double height = base.ClientSize.Height;

            // The height > 0 test avoids dividing by zero when the control has no height. For
            // example, 800x450 with ratio 1.333 gives 800/450 ≈ 1.78 > 1.333, so the width becomes
            // 450 * 1.333 ≈ 600 and the height stays 450.
            if (aspectRatioMaintained && height > 0)
            {
                if (width / height > aspectRatio)
                    width = height * aspectRatio;
                else
                    height = width / aspectRatio;
            }
            // Zoom is applied after fitting, so the aspect ratio is kept at every zoom level.
            currentVideoWidth = width * zoomValue;
            currentVideoHeight = height * zoomValue;
            CheckBorder();
        }

        /// <summary>
        /// The picture controls belong to the view's video renderer, and no renderer is attached
        /// to the view.
        /// </summary>
        private double GetVideoSetting(VMR9ProcAmpControlFlags control)
        {
            throw new NotSupportedException("No video renderer is attached to the view.");
        }

        /// <summary>
        /// This throws just as GetVideoSetting does, so a value set on Brightness, Contrast or
        /// Saturation is never kept.
        /// </summary>
        private void SetVideoSettings(VMR9ProcAmpControlFlags control, double value)
        {
            throw new NotSupportedException("No video renderer is attached to the view.");
        }
	}
}
