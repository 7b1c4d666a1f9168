/*
 * Wraps a Windows Forms TrackBar so that a mouse press moves the thumb straight to the clicked
 * spot, and recolors the bar to follow the application skin.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StreamCatcher.Config;

namespace StreamCatcher.UI.Utils
{
    public class TrackBar : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TrackBar trackBar1;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
				components.Dispose();
            }
			// Removes the SkinChanged subscription made in the constructor, because the
			// configuration singleton would otherwise keep calling into a disposed control.
			UserConfiguration.GetInstance().SkinChanged -= new UserConfiguration.SkinChangedDelegate(SetBackColor);
			base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBar1
			// 
			this.trackBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackBar1.Location = new System.Drawing.Point(0, 0);
			this.trackBar1.Maximum = 50;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(324, 27);
			this.trackBar1.TabIndex = 0;
			this.trackBar1.TickFrequency = 5;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseDown);
			// 
			// TrackBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.trackBar1);
			this.Name = "TrackBar";
			this.Size = new System.Drawing.Size(324, 27);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public TrackBar()
		{
			InitializeComponent();
			this.SetBackColor();
			StreamCatcher.Config.UserConfiguration.GetInstance().SkinChanged +=
				new UserConfiguration.SkinChangedDelegate(SetBackColor);
		}

		private void SetBackColor()
		{
			// Under the default skin the bar keeps its current color.
			if (StreamCatcher.Config.UserConfiguration.GetInstance().Skin != SkinType.Default)
			{
				trackBar1.BackColor = StreamCatcher.Config.UserConfiguration.GetInstance().
					GetCurrentSkin().GetSystemColor(SystemColors.Control);
			}
		}

		public System.Windows.Forms.TrackBar Bar
		{
			get
			{
				return trackBar1;
			}
		}

		private void trackBar1_MouseDown(object sender, MouseEventArgs e)
		{
	
			// Treats 10 pixels at each end as margin, so the usable track is the width minus 20.
			int x = e.X - 10;
			if (x < 0)
			{
				x = 0;
			}

			
			// Example: Minimum 1, Maximum 100, Width 175 gives maxPos 100; a click at e.X 87 gives
			// x 77 and dValue 1 + 100 * 77 / 155, about 50.7, stored as 50 after truncation.
			double maxPos = trackBar1.Maximum - trackBar1.Minimum + 1;
			double dValue = trackBar1.Minimum + (maxPos * x) / ((double)trackBar1.Width - 20);     

			if (dValue > trackBar1.Maximum)
			{
				dValue = trackBar1.Maximum;
			}

			if (dValue < trackBar1.Minimum)
			{
				dValue = trackBar1.Minimum;
			}
			
			// The value was clamped above, so the cast cannot push Value out of range.
			trackBar1.Value = (int)dValue;
		} 
    }
}
