using System.Drawing;
using System.Windows.Forms;

namespace StreamCatcher.UI.Utils
{
	/// <summary>
	/// User control that draws its text in white over a transparent background.
	/// </summary>
	public class TransparentText : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private string mText = string.Empty;

		public TransparentText()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Set after InitializeComponent so the designer settings cannot override it.
			this.BackColor = Color.Transparent;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TransparentText
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "TransparentText";
			this.Size = new System.Drawing.Size(150, 22);
			this.ResumeLayout(false);

		}
		#endregion

		#region Overrides

    protected override void OnPaint(PaintEventArgs e)
    {
      // Draws the stored text clipped to the control bounds; a changed Font or white text on a
      // light parent affects readability.
      e.Graphics.DrawString(mText,
        Font, Brushes.White, 
        new RectangleF(0, 0, Width, Height));
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground (e);
    }

    /// <summary>
    /// Setting the text repaints the control and raises TextChanged.
    /// </summary>
    public override string Text
    {
      get { return mText; }
      set { mText = value; Invalidate(); OnTextChanged(System.EventArgs.Empty); }
    }
		#endregion
	}
}
