/*
 * Turns ordinary child controls of a window into resize edges, resize corners and drag areas. Each
 * constructor maps every control to a Win32 hit-test code and hooks four mouse events on it.
 * MouseEnter computes the sensitive strip of the entered control, and MouseMove picks the cursor
 * and records the current hit-test code. MouseDown then hands that code to the owner window as a
 * non-client button press, so Windows itself performs the move or resize. MouseLeave resets the
 * state, all controls share one current code and one strip, and a static helper pulls a form back
 * inside the screen's working area.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using StreamCatcher.Main.View;

namespace StreamCatcher.Main.Controller
{
    public class ResizeAndMoveManager
    {
        /// <summary>
        /// Values equal the Win32 hit-test codes (HTCAPTION 2, HTLEFT 10 through HTBOTTOMRIGHT 17),
        /// because they are sent unchanged as the wParam of WM_NCLBUTTONDOWN. SOMEWHERE is a local
        /// marker that MouseDown never sends.
        /// </summary>
        public enum MousePos
        {
            SOMEWHERE = -1,
            CAPTION = 2,
            LEFT = 10,
            RIGHT = 11,
            TOP = 12,
            TOPLEFT = 13,
            TOPRIGHT = 14,
            BOTTOM = 15,
            BOTTOMLEFT = 16,
            BOTTOMRIGHT = 17 
        }
        
        /// <summary>
        /// Non-client left-button-down message: the window treats it as a click on the frame part
        /// named by wParam.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int BM_SETSTATE = 0xF0F3;

        /// <summary>
        /// Called by MouseDown to hand the recorded hit-test code to the owner window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public extern static int SendMessage(
          IntPtr hWnd, // handle to destination window 
          int Msg, // message 
          int wParam, // first message parameter 
          int lParam // second message parameter 
        );

        /// <summary>
        /// Ends the mouse capture the control took on mouse down, so the owner window can handle
        /// the press itself.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
		   
        /// <summary>
        /// Checked by MouseEnter and MouseMove. While false, no resize strip is computed, and only
        /// top or move controls react, and then only as drag areas.
        /// </summary>
        public bool ResizeEnabled
        {
            get { return mResizeEnabled; }
            set { mResizeEnabled = value; }
        }

        /// <summary>
        /// While false, mCurrentPos never becomes CAPTION, so no control acts as a drag area.
        /// </summary>
        public bool MovingEnabled
        {
            get { return mMovingEnabled; }
            set { mMovingEnabled = value; }
        }

        /// <summary>
        /// Thickness in pixels of the strip along a side control that counts as a resize edge. It
        /// is read on MouseEnter, so a change takes effect at the next entry.
        /// </summary>
        public int ResizeBorderWidth
        {
            get { return mResizeBorderWidth; }
            set { mResizeBorderWidth = value; }
        }

        /// <summary>
        /// Maps only top controls, with resizing off. Because moving and moveOnTopControls stay on
        /// by default, hovering a top control makes it a drag area.
        /// </summary>
        public ResizeAndMoveManager(IntPtr pOwnerWindowHandle,
                                     List<Control> pTopControls) :
            this(pOwnerWindowHandle,pTopControls,null,null,null,null,null,
            null,null,false)
        {
        }

        /// <summary>
        /// Whether the inner area of a top control, outside its resize strip, drags the window.
        /// Only the list-based constructor sets it; otherwise it is true.
        /// </summary>
        private bool _moveOnTopControls = true;

        /// <summary>
        /// Each control may appear in only one argument, since Dictionary.Add throws
        /// ArgumentException on a duplicate key. The cursor table gets no CAPTION entry, which
        /// holds because this overload maps no control to CAPTION.
        /// </summary>
        public ResizeAndMoveManager(IntPtr pOwnerWindowHandle,
                                     List<Control> pTopControls,
                                     Control pTopRightControl,
                                     List<Control> pRightControls,
                                     Control pBottomRightControl,
                                     List<Control> pBottomControls,
                                     Control pBottomLeftControl,
                                     List<Control> pLeftControls,
                                     Control pTopLeftControl,
                                     bool pResizeEnable)
        {
                        
            if (pTopControls != null)
            {
                foreach (Control con in pTopControls)
                {
                    mControl2Pos.Add(con, MousePos.TOP);
                }
            }

            if (pRightControls != null)
            {
                foreach (Control con in pRightControls)
                {
                    mControl2Pos.Add(con, MousePos.RIGHT);
                }
            }

            if (pBottomControls != null)
            {
                foreach (Control con in pBottomControls)
                {
                    mControl2Pos.Add(con, MousePos.BOTTOM);
                }
            }

            if (pLeftControls != null)
            {
                foreach (Control con in pLeftControls)
                {
                    mControl2Pos.Add(con, MousePos.LEFT);
                }
            }

            if (pTopRightControl != null)
            {
                mControl2Pos.Add(pTopRightControl, MousePos.TOPRIGHT);
            }

            if (pBottomRightControl != null)            
            {
                mControl2Pos.Add(pBottomRightControl, MousePos.BOTTOMRIGHT);
            }

            if (pBottomLeftControl != null)
            {
                mControl2Pos.Add(pBottomLeftControl, MousePos.BOTTOMLEFT);
            }

            if (pTopLeftControl != null)
            {
                mControl2Pos.Add(pTopLeftControl, MousePos.TOPLEFT);
            }

            mPos2Cursor.Add(MousePos.TOP,Cursors.SizeNS);
            mPos2Cursor.Add(MousePos.BOTTOM,Cursors.SizeNS);

            mPos2Cursor.Add(MousePos.RIGHT,Cursors.SizeWE);
            mPos2Cursor.Add(MousePos.LEFT,Cursors.SizeWE);

            mPos2Cursor.Add(MousePos.TOPRIGHT,Cursors.SizeNESW);
            mPos2Cursor.Add(MousePos.BOTTOMLEFT,Cursors.SizeNESW);

            mPos2Cursor.Add(MousePos.BOTTOMRIGHT,Cursors.SizeNWSE);
            mPos2Cursor.Add(MousePos.TOPLEFT,Cursors.SizeNWSE);

            // The handlers look up the sender in mControl2Pos to learn which edge or corner it
            // stands for.
            foreach (Control con in mControl2Pos.Keys)
            {
                con.MouseEnter += new System.EventHandler(this.control_MouseEnter);
                con.MouseLeave += new System.EventHandler(this.control_MouseLeave);
                con.MouseDown += new MouseEventHandler(this.control_MouseDown);
                con.MouseMove += new MouseEventHandler(this.control_MouseMove);
            }

            mResizeEnabled = pResizeEnable;
            // The handle is used on mouse down, so it must be the window that is to move or
            // resize.
            mOwnerWindowHandle = pOwnerWindowHandle;
        }

        /// <summary>
        /// Like the other overload, but every corner also takes a list, and an extra list marks
        /// move controls mapped to CAPTION. moveOnTopControls decides whether the inside of top
        /// controls also drags the window.
        /// </summary>
        public ResizeAndMoveManager(IntPtr pOwnerWindowHandle, List<Control> pTopControls,
                                     List<Control> pTopRightControls, List<Control> pRightControls,
                                     List<Control> pBottomRightControls, 
                                     List<Control> pBottomControls, 
                                     List<Control> pBottomLeftControls, List<Control> pLeftControls,
                                     List<Control> pTopLeftControls, 
                                     List<Control> pMoveControls, 
                                     bool pResizeEnable, bool moveOnTopControls)
        {
            _moveOnTopControls = moveOnTopControls;

            if (pTopControls != null)
            {
                foreach (Control con in pTopControls)
                {
                    mControl2Pos.Add(con, MousePos.TOP);
                }
            }

            if (pRightControls != null)
            {
                foreach (Control con in pRightControls)
                {
                    mControl2Pos.Add(con, MousePos.RIGHT);
                }
            }

            if (pBottomControls != null)
            {
                foreach (Control con in pBottomControls)
                {
                    mControl2Pos.Add(con, MousePos.BOTTOM);
                }
            }

            if (pLeftControls != null)
            {
                foreach (Control con in pLeftControls)
                {
                    mControl2Pos.Add(con, MousePos.LEFT);
                }
            }
            if (pMoveControls != null)
            {
                foreach (Control con in pMoveControls)
                {
                    mControl2Pos.Add(con, MousePos.CAPTION);
                }
            }
           
            if (pTopRightControls != null)
            {
                foreach (Control con in pTopRightControls)
                {
                    mControl2Pos.Add(con, MousePos.TOPRIGHT);
                }
            }

            if (pBottomRightControls != null)
            {
                foreach (Control con in pBottomRightControls)
                {
                    mControl2Pos.Add(con, MousePos.BOTTOMRIGHT);
                }
            }

            if (pBottomLeftControls != null)
            {
                foreach (Control con in pBottomLeftControls)
                {
                    mControl2Pos.Add(con, MousePos.BOTTOMLEFT);
                }
            }

            if (pTopLeftControls != null)
            {
                foreach (Control con in pTopLeftControls)
                {
                    mControl2Pos.Add(con, MousePos.TOPLEFT);
                }
            }

          

            mPos2Cursor.Add(MousePos.TOP, Cursors.SizeNS);
            mPos2Cursor.Add(MousePos.BOTTOM, Cursors.SizeNS);

            mPos2Cursor.Add(MousePos.RIGHT, Cursors.SizeWE);
            mPos2Cursor.Add(MousePos.LEFT, Cursors.SizeWE);

            mPos2Cursor.Add(MousePos.TOPRIGHT, Cursors.SizeNESW);
            mPos2Cursor.Add(MousePos.BOTTOMLEFT, Cursors.SizeNESW);

            mPos2Cursor.Add(MousePos.BOTTOMRIGHT, Cursors.SizeNWSE);
            mPos2Cursor.Add(MousePos.TOPLEFT, Cursors.SizeNWSE);

            // Needed in this overload, because move controls look up their cursor here when
            // hovered.
            mPos2Cursor.Add(MousePos.CAPTION, Cursors.SizeAll);    
           

            foreach (Control con in mControl2Pos.Keys)
            {
                con.MouseEnter += new System.EventHandler(this.control_MouseEnter);
                con.MouseLeave += new System.EventHandler(this.control_MouseLeave);
                con.MouseDown += new MouseEventHandler(this.control_MouseDown);
                con.MouseMove += new MouseEventHandler(this.control_MouseMove);
            }

            mResizeEnabled = pResizeEnable;
            mOwnerWindowHandle = pOwnerWindowHandle;
        }

        /// <summary>
        /// Fixes the sensitive strip in the entered control's own coordinates, which MouseMove
        /// tests against e.Location. With border width 4 and a 200 by 30 control, BOTTOM gives (0,
        /// 26, 200, 4). Corners and move controls use the whole control.
        /// </summary>
        private void control_MouseEnter(object sender,EventArgs e)
        {
            if (mResizeEnabled)
            {
                Control c = (Control)sender;

                switch (mControl2Pos[sender])
                {
                    case MousePos.TOP:
                        mControlsResizeArea = new Rectangle(0, 0,
                                                             c.Width, mResizeBorderWidth);
                        break;

                    case MousePos.LEFT:
                        mControlsResizeArea = new Rectangle(0, 0,
                                                             mResizeBorderWidth, c.Height);
                        break;
                    case MousePos.BOTTOM:
                        mControlsResizeArea = new Rectangle(0, c.Height - mResizeBorderWidth,
                                                             c.Width, mResizeBorderWidth);
                        break;
                    case MousePos.RIGHT:
                        mControlsResizeArea = new Rectangle(c.Width - mResizeBorderWidth, 0,
                                                             mResizeBorderWidth, c.Height);
                        break;
                    default:
                        mControlsResizeArea = new Rectangle(0, 0,
                                                             c.Width, c.Height);
                        break;
                }
            }
        }

        /// <summary>
        /// Decides which hit-test code a press would send and shows the matching cursor. The result
        /// stays in mCurrentPos until the next move or leave.
        /// </summary>
        private void control_MouseMove(object sender, MouseEventArgs e)
        {
            if (mResizeEnabled)
            {
                //wir sind über den rand, der akzetiert werden soll (resize); a move control counts
                // only while moving is enabled
                if (mControlsResizeArea.Contains(e.Location) && (mControl2Pos[sender] != MousePos.CAPTION || mMovingEnabled))
                {
                    // A move control's strip is the whole control, so with moving on it always
                    // shows SizeAll here.
                    Cursor.Current = mPos2Cursor[mControl2Pos[sender]];
                    mCurrentPos = (MousePos)mControl2Pos[sender];
                }
                else
                {
                    //wir sind im titel bereich
                    if ((mControl2Pos[sender] == MousePos.TOP && _moveOnTopControls) || mControl2Pos[sender] == MousePos.CAPTION)
                    {
                        // Without moving, the inside of a top or move control does nothing.
                        Cursor.Current = Cursors.Default;
                        mCurrentPos = mMovingEnabled ? MousePos.CAPTION : MousePos.SOMEWHERE;
                    }
                    else
                    {
                        // Side controls outside their strip, and top controls when
                        // moveOnTopControls is false, send nothing, so a press there is an
                        // ordinary click.
                        Cursor.Current = Cursors.Default;
                        mCurrentPos = MousePos.SOMEWHERE;
                    }
                }
            }
            else
            {
                // With resizing off, no strip is tested: only top or move controls react, and only
                // when moving is on. Other controls leave mCurrentPos as it was, normally
                // SOMEWHERE after the last leave.
                if ((mControl2Pos[sender] == MousePos.TOP && _moveOnTopControls) || mControl2Pos[sender] == MousePos.CAPTION)
                {
                    if (mMovingEnabled)
                    {
                        Cursor.Current = Cursors.Default;
                        mCurrentPos = MousePos.CAPTION;
                    }
                }
            }
        }

        /// <summary>
        /// Hands the last recorded code to the owner window. For example, CAPTION (2) starts a
        /// window drag and BOTTOMRIGHT (17) a resize from that corner. Capture is released first,
        /// so the control no longer holds the mouse while the window handles the press.
        /// </summary>
        private void control_MouseDown(object sender,MouseEventArgs e)
        {
            if (mCurrentPos != MousePos.SOMEWHERE)
            {
                ReleaseCapture();
                SendMessage(mOwnerWindowHandle, WM_NCLBUTTONDOWN,(int)mCurrentPos,0);
            }
        }

        /// <summary>
        /// Clears the state so that a press after leaving a control cannot reuse its code.
        /// </summary>
        private void control_MouseLeave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
            mCurrentPos = MousePos.SOMEWHERE;
        }

        private IntPtr mOwnerWindowHandle = IntPtr.Zero;
        /// <summary>
        /// Keyed by object so the event sender can be used directly. Looking up a sender that was
        /// never mapped throws KeyNotFoundException.
        /// </summary>
        private Dictionary<object, MousePos> mControl2Pos = new Dictionary<object,MousePos>();
        private Dictionary<MousePos, Cursor> mPos2Cursor = new Dictionary<MousePos, Cursor>();

        /// <summary>
        /// Shared by all controls: the code the next mouse down will send, or SOMEWHERE for none.
        /// </summary>
        private MousePos mCurrentPos = MousePos.SOMEWHERE;

        /// <summary>
        /// Strip of the last entered control, in that control's coordinates. It is refreshed only
        /// while resizing is enabled.
        /// </summary>
        private Rectangle mControlsResizeArea = Rectangle.Empty;

        private bool mResizeEnabled = true;
        private bool mMovingEnabled = true;

        /// <summary>
        /// Starts at the system frame border width, the thickness of a standard window border.
        /// </summary>
        private int mResizeBorderWidth = SystemInformation.FrameBorderSize.Width;

        /// <summary>
        /// Shifts a form into the primary screen's working area without resizing it. Example: with
        /// a working-area right edge of 1920, a form at X 1800 with width 300 has Right 2100, an
        /// excess of 180, and gets new X 1620. A negative X or Y is set to 0 rather than to the
        /// area's left or top, and a form larger than the area still overflows.
        /// </summary>
        public static void MoveToWorkingArea(Form pForm)
        {
            Rectangle ownerBounds = pForm.Bounds;
           
            if (!SystemInformation.WorkingArea.Contains(ownerBounds))
            {
                Point newOwnerLocation = new Point();
                
                if (ownerBounds.X < 0)
                {
                    newOwnerLocation.X = 0;
                }
                else if (ownerBounds.Right > SystemInformation.WorkingArea.Right)
                {
                    newOwnerLocation.X =
                        ownerBounds.X - (ownerBounds.Right - SystemInformation.WorkingArea.Right);
                }
                else
                {
                    newOwnerLocation.X = pForm.Location.X;
                }

                if (ownerBounds.Y < 0)
                {
                    newOwnerLocation.Y = 0;
                }
                else if (ownerBounds.Bottom > SystemInformation.WorkingArea.Bottom)
                {
                    newOwnerLocation.Y =
                        ownerBounds.Y - (ownerBounds.Bottom - SystemInformation.WorkingArea.Bottom);
                }
                else
                {
                    newOwnerLocation.Y = pForm.Location.Y;
                }

                pForm.Location = newOwnerLocation;
            }

        }

        
    }
}
