/*
 * Lets the user pick a window on screen. An almost fully transparent, topmost, borderless form
 * covers the whole virtual screen and takes the mouse input. On mouse move it finds the window
 * under the cursor and, when that window changes, passes its bounds to _layer. A click raises
 * AreaSelected with that window's bounds, and closing this form also closes _layer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StreamCatcher.Utils;

namespace StreamCatcher.Recorder.View
{
	public class SelectControlForm : Form
	{
		public delegate void AreaSelectedHandler(Rectangle area);
		public event AreaSelectedHandler AreaSelected;

		private System.ComponentModel.IContainer components;
		private PictureBox pictureBox1;
		private Back _layer = new Back();
		private IntPtr currentWindowHandle = IntPtr.Zero;

		public SelectControlForm()
		{
			InitializeComponent();
		}

		public void ShowScreenshot( bool modal )
		{
			SetTargetWindow();
			_layer.Show();

			BackColor = Color.White;
			Bounds = SystemInformation.VirtualScreen;
			Cursor = Cursors.Cross;

			if (!modal)
				Show();
			else
				ShowDialog();
		}

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			IntPtr hWnd = GetWindowHandle();
			Cursor = Cursors.Default;

			WinAPI.Rect rect = new WinAPI.Rect();
			WinAPI.GetWindowRect(hWnd,ref rect);

			if (AreaSelected != null) AreaSelected(WinApiRectToNetRect(ref rect));
		}

		/// <summary>
		/// The transparent extended style is added only for the hit test so the lookup passes
		/// through this form; finally restores the previous style even if the call throws.
		/// </summary>
		private IntPtr GetWindowHandle()
		{
			int oldExStyle = WinAPI.GetWindowLong(Handle, WinAPI.GWL_EXSTYLE);
			try
			{
				WinAPI.SetWindowLong(Handle, WinAPI.GWL_EXSTYLE, oldExStyle | WinAPI.WS_EX_TRANSPARENT);
				return WinAPI.WindowFromPoint(Control.MousePosition);
			}
			finally
			{
				WinAPI.SetWindowLong(Handle, WinAPI.GWL_EXSTYLE, oldExStyle);
			}
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			SetTargetWindow();
		}

		private void SetTargetWindow()
		{
			IntPtr hWnd = GetWindowHandle();
			// Bounds are recomputed only when the window under the cursor changes, not on every
			// mouse move.
			if ( hWnd != currentWindowHandle )
			{
				WinAPI.Rect rect = new WinAPI.Rect();
				WinAPI.GetWindowRect(hWnd, ref rect);
				currentWindowHandle = hWnd;

				Rectangle r = WinApiRectToNetRect(ref rect);
				_layer.SetTransparentAreaBounds( r, r );
			}
		}

		private static Rectangle WinApiRectToNetRect( ref WinAPI.Rect rect )
		{
			// Win32 rectangles store right and bottom edges. For left 10, top 20, right 110 and
			// bottom 70 the result is x 10, y 20, width 100, height 50.
			return new Rectangle( rect.left, rect.top, (rect.right - rect.left), (rect.bottom - rect.top) );
		}

		private void ScreenShot_FormClosing(object sender, FormClosingEventArgs e)
		{
			_layer.Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(292, 266);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// ScreenShot
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ScreenShot";
			this.Opacity = 0.01;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ScreenShot";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScreenShot_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
