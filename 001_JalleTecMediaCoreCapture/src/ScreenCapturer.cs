/*
 * Declares screenshot area choices, the completion callback signature, and the region, frame-rate
 * and cursor settings a capturer exposes.
 */
using System.Windows.Forms;
using JalleTec.Media.Core.Base;
using JalleTec.Media.Core.Base.Utils;
using DirectShowLib;

namespace JalleTec.Media.Core.Capture
{
    public enum EScreenShotArea
    {
        FULLSCREEN = 0,
        WINDOW = 1,
        DIALOG = 2
    }

    public delegate void ScreenShotCompletedDelegate(object sender, ScreenShotCompletedEventArgs e);

    /// <summary>
    /// Internal, so only code in this assembly can implement or use it; it adds capture settings on
    /// top of IGraphBase.
    /// </summary>
    internal interface ICapturer : IGraphBase
    {
        int Top { get; set; }

        int Left { get; set; }

        int Width { get; set; }

        int Height { get; set; }

        int FPS { get; set; }

        bool ShowClick { get; set; }

        bool ShowMouse { get; set; }

        bool Optimize { get; set; }
    }
}
