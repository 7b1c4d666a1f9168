/*
 * Paints a diagonal white-to-gray gradient into one shared 800×800 bitmap and returns it; every
 * call repaints that same object. The gray is fixed unless a non-Default skin is selected.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using StreamCatcher.Config;

namespace StreamCatcher.UI
{
	class StyleController
	{
		#region Private Member
		static System.Drawing.Bitmap mBitmap = null;
		#endregion
		public static System.Drawing.Bitmap GetBackgroundBitmap()
		{
			if (mBitmap == null)
			{
				mBitmap = new Bitmap(800, 800);
			}

		
			System.Drawing.Color LtColor = System.Drawing.Color.White;
			System.Drawing.Color DkColor = System.Drawing.Color.FromArgb(255,224,224,224);
			
			if(UserConfiguration.GetInstance().Skin != SkinType.Default)
			{
				DkColor = UserConfiguration.GetInstance().GetCurrentSkin().GetSystemColor( SystemColors.ButtonFace );
				// Each channel of the skin's ButtonFace color is divided by 1.1 and truncated, so
				// 240 becomes 218.
				int r = (int)( DkColor.R/1.1);
				int g = (int)( DkColor.G/1.1);
				int b = (int)( DkColor.B/1.1);
				DkColor = Color.FromArgb(r,g,b);
			}
			
			
			System.Drawing.Rectangle LinearGradientRect = new Rectangle(0, 0, 799, 799);

			System.Drawing.Graphics gr = Graphics.FromImage( mBitmap );

			System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(LinearGradientRect, LtColor, DkColor ,System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
			
			gr.FillRectangle(brush, LinearGradientRect);
			brush.Dispose();
			gr.Dispose();

			return mBitmap;
		}
	}
}
