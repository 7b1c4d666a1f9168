using System.Drawing;
using JalleTec.Media.Core.Base.Utils;
using System.Windows.Forms;

namespace StreamCatcher.Recorder.View
{
    /// <summary>
    /// Window that marks the capture area and runs the recording.
    /// </summary>
    public interface ICaptureForm
    {
        //behave as a form
        Form AsForm { get; }

        /// <summary>
        /// Write-only; the form does not report its lock state back.
        /// </summary>
        bool Locked { set; }

        //resize video area
        void SetResolution(Resolution res);
        Resolution Resolution { get; }

        //control capturing
        void CancelRecording();
        
        void StartRecording();
        void StopRecording();
       
        //get user defined capture area                
        bool HasCaptureArea { get; }
        /// <summary>
        /// Read it only when HasCaptureArea is true.
        /// </summary>
        Rectangle CaptureArea{ get; set; }

        //initialize capture form
        void Startup();
        void Shutdown();

        //used to insert controls before capture start
        Control DrawingPanel { get; }
        bool DrawingPanelVisible { get; set; }        
    }
}
