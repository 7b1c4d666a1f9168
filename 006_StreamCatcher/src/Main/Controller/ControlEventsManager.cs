/*
 * Gives SimpleButton controls image-based hover and press feedback and a click action, each
 * reacting only while the cursor is inside a configured rectangle of the control. AddButtonControl
 * hooks five mouse events and records, per control, the config, an optional click action and
 * "inside" and "pressed" flags in four dictionaries. The handlers look up those entries, so only
 * registered controls may raise them. Moving across the rectangle edge switches between the normal
 * and mouse-over images, a press inside shows the click image, and the release restores mouse-over
 * unless the image was already normal. Dispose unhooks every control and nulls the dictionaries,
 * which ends all use of the manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using StreamCatcher.Main;

namespace StreamCatcher.Main.Controller
{
    public class ControlEventsManager
    {
        /// <summary>
        /// All four dictionaries always hold the same control keys, added together in
        /// AddButtonControl.
        /// </summary>
        private Dictionary<Control, ButtonConfig> mControls = new Dictionary<Control, ButtonConfig>();
        private Dictionary<Control, OnClickDelegate> mOnClickAction = new Dictionary<Control, OnClickDelegate>();
        private Dictionary<Control, Boolean> mIsIn = new Dictionary<Control, Boolean>();
        private Dictionary<Control, Boolean> mIsDown = new Dictionary<Control, Boolean>();

        /// <summary>
        /// After this call, the dictionaries are null, so any further AddButtonControl or
        /// GetButtonConfig call throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            foreach (Control lControl in mControls.Keys)
            {
                lControl.Click -= new EventHandler(pControl_Click);
                lControl.MouseDown -= new MouseEventHandler(pControl_MouseDown);
                lControl.MouseUp -= new MouseEventHandler(pControl_MouseUp);
                lControl.MouseMove -= new MouseEventHandler(pControl_MouseMove);
                lControl.MouseLeave -= new EventHandler(pControl_MouseLeave);

            }
            mControls = null;
            mOnClickAction = null;
            mIsIn = null;
            mIsDown = null;
        }

        public void AddButtonControl(Control pControl, ButtonConfig config)
        {
            AddButtonControl(pControl, config, null);          
        }

        /// <summary>
        /// The handlers are attached before the dictionary inserts. Registering the same control
        /// twice attaches them again, and the first Add then throws ArgumentException.
        /// </summary>
        public void AddButtonControl(Control pControl, ButtonConfig config, OnClickDelegate pOnClick)
        {
            pControl.Click += new EventHandler(pControl_Click);
            pControl.MouseDown += new MouseEventHandler(pControl_MouseDown);
            pControl.MouseUp += new MouseEventHandler(pControl_MouseUp);
            pControl.MouseMove += new MouseEventHandler(pControl_MouseMove);
            pControl.MouseLeave += new EventHandler(pControl_MouseLeave);
            mOnClickAction.Add(pControl, pOnClick);

            mControls.Add(pControl, config);
            mIsIn.Add(pControl, false);
            mIsDown.Add(pControl, false);
        }

        /// <summary>
        /// WinForms raises this when the cursor leaves the whole control, which covers an exit that
        /// skipped the rectangle edge between two MouseMove events.
        /// </summary>
        private void pControl_MouseLeave(object sender, EventArgs e)
        {
            if (mIsIn[sender as Control])
            {
                mIsIn[sender as Control] = false;
                MouseLeave(sender as Control);
            }
        }

        /// <summary>
        /// Hover is tracked by the rectangle, not the control bounds. For example, in a 64x48
        /// control with region (12,4,40,40), a move from x 5 to x 20 crosses into the region and
        /// shows the mouse-over image once.
        /// </summary>
        private void pControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseInButtonArea(sender as Control))
            {
                if (!mIsIn[sender as Control])
                {
                    mIsIn[sender as Control] = true;
                    MouseEnter(sender as Control);
                }
            }
            else
            {
                if (mIsIn[sender as Control])
                {
                    mIsIn[sender as Control] = false;
                    MouseLeave(sender as Control);
                }
            }
        }

        /// <summary>
        /// Only a press that began inside the rectangle is completed, wherever the release happens.
        /// </summary>
        private void pControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (mIsDown[sender as Control])
            {
                mIsDown[sender as Control] = false;
                MouseUp(sender as Control);
            }
        }

        private void pControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (MouseInButtonArea(sender as Control))
            {
                mIsDown[sender as Control] = true;
                MouseDown(sender as Control);
            }
        }

        /// <summary>
        /// Both conditions are checked when the Click fires, so a click released outside the
        /// rectangle runs nothing, as does a control registered without an action.
        /// </summary>
        private void pControl_Click(object sender, EventArgs e)
        {
            if (MouseInButtonArea(sender as Control) && mOnClickAction[sender as Control] != null)
            {
                mOnClickAction[sender as Control]();
            }
        }

        private void MouseLeave(Control control)
        {
            ButtonConfig lButtonConfig = mControls[control];
            // The as-cast yields null for a control that is not a SimpleButton, so setting
            // ImageIndex on it throws NullReferenceException.
            SimpleButton lSimpleButton = control as SimpleButton;
            lSimpleButton.ImageIndex = lButtonConfig.ImageIndexNormal;
        }

        private void MouseEnter(Control control)
        {
            ButtonConfig config = mControls[control];
            SimpleButton lSimpleButton = control as SimpleButton;
            lSimpleButton.ImageIndex = config.ImageIndexMouseOver;
        }

        private void MouseDown(Control control)
        {
            ButtonConfig lButtonConfig = mControls[control];
            SimpleButton lSimpleButton = control as SimpleButton;
            lSimpleButton.ImageIndex = lButtonConfig.ImageIndexClick;
        }

        /// <summary>
        /// Trace: a press inside shows the click image, moving out shows the normal image, and the
        /// release then leaves it normal; a release inside switches the image to mouse-over.
        /// </summary>
        private void MouseUp(Control control)
        {
            ButtonConfig lButtonConfig = mControls[control];
            SimpleButton lSimpleButton = control as SimpleButton;
            if (lSimpleButton.ImageIndex != lButtonConfig.ImageIndexNormal)
            {
                lSimpleButton.ImageIndex = lButtonConfig.ImageIndexMouseOver;
            }
        }

        public ButtonConfig GetButtonConfig(Control control)
        {
            return mControls[control];
        }

        /// <summary>
        /// Converts the screen cursor position into client coordinates before testing.
        /// Rectangle.Contains excludes the right and bottom edges, and a disposed control always
        /// counts as outside.
        /// </summary>
        private bool MouseInButtonArea(Control control)
        {
            if (!control.IsDisposed)
            {
                Point pMousePosition = control.PointToClient(Control.MousePosition);

                return mControls[control].Region.Contains(pMousePosition);
            }
            return false;
        }
    }

    public class ButtonConfig
    {
        private Rectangle mRegion;
        private int mImageIndexNormal;
        private int mImageIndexMouseOver;
        private int mImageIndexClick;

        /// <summary>
        /// Builds a square of side 2 * radius centred on the control's current size. For example, a
        /// 64x48 control with radius 20 has centre (32,24) and region (12,4,40,40). The hit area is
        /// this whole square, corners included.
        /// </summary>
        public ButtonConfig(Control control, int radius, int imageIndex, int imageIndexMouseOver, int imageIndexClick)
        {
            Point pCenter = new Point(control.Width / 2, control.Height / 2);
            mRegion = new Rectangle(pCenter.X - radius, pCenter.Y - radius, radius * 2, radius * 2);
            mImageIndexNormal = imageIndex;
            mImageIndexMouseOver = imageIndexMouseOver;
            mImageIndexClick = imageIndexClick;
        }

        /// <summary>
        /// The region is in client coordinates of the control, because that is how
        /// MouseInButtonArea tests it.
        /// </summary>
        public ButtonConfig(Rectangle region, int imageIndex, int imageIndexMouseOver, int imageIndexClick)
        {
            mRegion = region;
            mImageIndexNormal = imageIndex;
            mImageIndexMouseOver = imageIndexMouseOver;
            mImageIndexClick = imageIndexClick;
        }

        public Rectangle Region
        {
            get { return mRegion; }
            set { mRegion = value; }
        }

        public int ImageIndexNormal
        {
            get { return mImageIndexNormal; }
            set { mImageIndexNormal = value; }
        }

        public int ImageIndexMouseOver
        {
            get { return mImageIndexMouseOver; }
            set { mImageIndexMouseOver = value; }
        }

        public int ImageIndexClick
        {
            get { return mImageIndexClick; }
            set { mImageIndexClick = value; }
        }
    }
}
