using System;
using System.Windows.Forms;
using System.Drawing;
using StreamCatcher.Recorder.View;
using StreamCatcher.Main;

namespace StreamCatcher.Recorder.Controller
{
    /// <summary>
    /// One capture mode; it is disposable, so its owner releases it when switching modes.
    /// </summary>
    public interface ICaptureModeController : IMediaFileCreator, IDisposable
    {
        //type
        ControllerType ControllerType { get;}

        //controll actikon events from form
        void ProcessAction(CaptureControlAction action);
        /// <summary>
        /// Overload for actions that carry extra data.
        /// </summary>
        void ProcessAction(CaptureControlAction action, Object data);

        //request visible user controls
        Control GetControlForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType);
        bool GetDefaultVisibilityForCaptureSettingsType(CapToolBarForm.CaptureSettingsType pType);
                
        //access to current capture form 
        ICaptureForm CaptureForm { get; set; }

        //receive capture area rectangle
        Rectangle CaptureArea { get; }

        //controller initialization is split in early startup and shutdown
        void EarlyStartup();
        /// <summary>
        /// Counterpart of EarlyStartup; together they bound the controller's working life.
        /// </summary>
        void Shutdown();

        string CaptureFilePath { get; }

        //use to get preview images
        Image FormPicture { get; }
        Image ToolbarPicture { get; }

        //lock controller during operation
        event LockChangeDelegate LockControl;
        /// <summary>
        /// Paired with LockControl; raised once the operation has finished.
        /// </summary>
        event LockChangeDelegate UnlockControl;
    }
}
