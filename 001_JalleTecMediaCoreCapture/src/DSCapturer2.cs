namespace JalleTec.Media.Core.Capture
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using DirectShowLib;

	using JalleTec.Media.Core.Base.Filter;
	using JalleTec.Media.Core.Base.Utils;
	using JalleTec.Media.Core.Converter;

	/// <summary>
	/// Capture graph built on DSConverterGraph. BuildInput adds the video source, an optional tee
	/// and renderer for preview, and an optional audio source. It publishes their output pins as
	/// InputVideoHook and InputAudioHook.
	/// </summary>
	public class DSCapturer2 : DSConverterGraph
	{
		IBaseFilter mVMR;
		bool mVMR7Available = false;
		IBaseFilter mVideoCaptureSource;
		IBaseFilter mAudioCaptureSource;
		Control mViewControl;
		bool mInsertPreviewBranch = true;

		public IBaseFilter VideoCaptureSource
		{
			get { return mVideoCaptureSource; }
			set { mVideoCaptureSource = value; }
		}

		public IBaseFilter AudioCaptureSource
		{
			get { return mAudioCaptureSource; }
			set { mAudioCaptureSource = value; }
		}

		/// <summary>
		/// The control where the preview video is shown
		/// </summary>
		public Control ViewControl
		{
			get { return mViewControl; }
			set { mViewControl = value; }
		}

		/// <summary>
		/// Whether a preview branch is inserted into the graph
		/// </summary>
		public bool InsertPreviewBranch
		{
			get { return mInsertPreviewBranch; }
			set { mInsertPreviewBranch = value; }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="synchronisationControl"></param>
		public DSCapturer2(Control synchronisationControl ):base(synchronisationControl, null, null)
		{}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="synchronisationControl"></param>
		/// <param name="outputFile"></param>
		public DSCapturer2(Control synchronisationControl, String outputFile)
			: base(synchronisationControl, null, outputFile)
		{}

		/// <summary>
		/// Run the capture and/or preview graph.
		/// </summary>
		public override void Run()
		{
			base.Run();			
		}

		/// <summary>
		/// Add all filters to the builder diagram.
		/// </summary>
		protected override void BuildInput()
		{
			//
			// Add the video capture source first.
			//
			hr = EncoderGraph.AddFilter(mVideoCaptureSource, "Video capture source");
			DsUtils.CheckHR(hr);
			// Get the video ouput pin for the muxing
			InputVideoHook = DsUtils.GetOutputPin(mVideoCaptureSource, MediaType.Video);			

			// With the tee in place, InputVideoHook is moved from the capture pin to a tee output,
			// so one capture pin feeds both the preview and the encoding. If the tee cannot be
			// created, the capture pin stays the hook and there is no preview.
			if (mInsertPreviewBranch)
			{
				//
				// Add the tee filter
				//
				IBaseFilter teeFilter = FilterManager.GetInstance().CreateFilter(
					new FilterItem("MC InfTee", new Guid("f8388a40-d5bb-11d0-be5a-0080c706568e")));
				if (teeFilter != null)
				{
					hr = EncoderGraph.AddFilter(teeFilter, "MC TeeFilter");
					DsUtils.CheckHR(hr);

					//
					// Add the video preview filter last.
					//
					mVMR = CreateVMR();
					if (mVMR != null)
					{
						hr = EncoderGraph.AddFilter(mVMR, "VMR");
						DsUtils.CheckHR(hr);
					}

					// The capture pin is rendered through the tee into the renderer before the
					// tee's video output is taken as the hook below.
					hr = CaptureGraphBuilder.RenderStream(null, null, InputVideoHook, teeFilter, mVMR);
					DsUtils.CheckHR(hr);

					// Get the video ouput pin for the muxing
					InputVideoHook = DsUtils.GetOutputPin(teeFilter, MediaType.Video);					
				}
			}			

			// If there is an audio device
			if (mAudioCaptureSource != null)
			{
				//
				// Add the audio capture source to the graph
				//
				hr = EncoderGraph.AddFilter(mAudioCaptureSource, "Audio capture source");
				DsUtils.CheckHR(hr);
				
				// Get the audio ouput pin for the muxing
				InputAudioHook = DsUtils.GetOutputPin(mAudioCaptureSource, MediaType.Audio);					
			}
		}

		protected override IBaseFilter CreateFilter(FilterItem aFilterItem)
		{
			// Case labels must be lower-case and without braces, matching the default
			// Guid.ToString() format. These items map onto the externally set sources and the
			// renderer. Everything else goes to the base class.
			switch (aFilterItem.Guid.ToString().ToLower())
			{
				case "508890ab-9ebc-4d5e-8691-f097946bab85":
					// Both capture sources must be assigned before the graph is built, or building
					// fails here.
					if (mVideoCaptureSource == null)
					{
						throw new Exception("No video capture source specified");
					}
					return mVideoCaptureSource;
				case "6062eb00-7c78-4b69-a131-f5e9ad883317":
					if (mAudioCaptureSource == null)
					{
						throw new Exception("No audio capture source specified");
					}
					return mAudioCaptureSource;
				case "854408c1-7216-4ae7-b75f-1b1bfa25a8e8":
					return CreateVMR();
				 default:
					return base.CreateFilter(aFilterItem);
			}
		}

		/// <summary>
		/// Create the video mixing renderer.
		/// 
		/// VMR7 is preferred to VMR9; VMR9 is used when VMR7 cannot be created.
		/// </summary>
		/// <returns></returns>
		private IBaseFilter CreateVMR()
		{
			// mVMR7Available selects which windowless interface the event handlers cast to, so it
			// must always be set together with mVMR.
			try
			{
				//
				// Try to use VMR 7
				//
				mVMR = FilterManager.GetInstance().CreateVMR7(mViewControl, true);
				if (mVMR != null)
				{
					mVMR7Available = true;
					return mVMR;
				}

				//
				// If the VMR7 creation failed, then use VMR9
				// 
				mVMR7Available = false;
				mVMR = FilterManager.GetInstance().CreateVMR9(mViewControl, true);
				if (mVMR != null)
				{
					return mVMR;
				}
			}
			finally
			{
				// The finally block runs on both returns. It hooks the control's events only when
				// a renderer exists. AddHandlers uses mViewControl, so ViewControl must be set
				// first.
				if (mVMR != null)
				{
					AddHandlers();
				}
			}
			return null;
		}

		/// <summary>
		/// Releases all unmanaged DS resources.
		/// </summary>
		public override void Dispose()
		{
			// Handlers are detached before the renderer is released, so no paint or resize event
			// reaches a released object.
			if (mVMR != null)
			{
				RemoveHandlers();

				DsUtils.ReleaseComObject(mVMR);
				this.mVMR = null;
			}

			// The capture sources are released here even though they were supplied from outside.
			// Assigning them hands ownership to this object.
			if (this.mVideoCaptureSource != null)
			{
				hr = DsUtils.ReleaseComObject(mVideoCaptureSource);
				this.mVideoCaptureSource = null;
			}

			if (this.mAudioCaptureSource != null)
			{
				hr = DsUtils.ReleaseComObject(mAudioCaptureSource);
				this.mAudioCaptureSource = null;
			}
			base.Dispose();
		}

		/// <summary>
		/// The renderer is windowless and draws into mViewControl, so it must be told about
		/// repaints, size and position changes, and display mode changes.
		/// </summary>
		private void AddHandlers()
		{
			// Register for the OnPaint and OnResize events
			mViewControl.Paint += new PaintEventHandler(this.PaintHandler);
			mViewControl.Resize += new EventHandler(this.ResizeMoveHandler);
			mViewControl.Move += new EventHandler(this.ResizeMoveHandler);

			// Listen for DisplayChanged events
			SystemEvents.DisplaySettingsChanged += new EventHandler(this.DisplayChangedHandler);
		}

		/// <summary>
		/// Removing new delegate instances works because delegates compare by target and method.
		/// SystemEvents is static and would otherwise keep this object alive.
		/// </summary>
		private void RemoveHandlers()
		{
			mViewControl.Paint -= new PaintEventHandler(this.PaintHandler);
			mViewControl.Resize -= new EventHandler(this.ResizeMoveHandler);
			mViewControl.Move -= new EventHandler(this.ResizeMoveHandler);

			// Stop listening for DisplayChanged events
			SystemEvents.DisplaySettingsChanged -= new EventHandler(this.DisplayChangedHandler);
		}

		private void PaintHandler(object sender, PaintEventArgs e)
		{
			if (mVMR != null)
			{
				// The HDC must be released before the Graphics object is used again.
				IntPtr hdc = e.Graphics.GetHdc();
				if (mVMR7Available)
				{
					hr = (mVMR as IVMRWindowlessControl).RepaintVideo(mViewControl.Handle, hdc);
				}
				else
				{
					hr = (mVMR as IVMRWindowlessControl9).RepaintVideo(mViewControl.Handle, hdc);
				}
				e.Graphics.ReleaseHdc(hdc);
			}
		}

		private void ResizeMoveHandler(object sender, EventArgs e)
		{
			if (mVMR != null)
			{
				if (mVMR7Available)
				{
					// The destination always follows the current client rectangle of the view
					// control.
					hr = (mVMR as IVMRWindowlessControl).SetVideoPosition(null, DsRect.FromRectangle(mViewControl.ClientRectangle));
				}
				else
				{
					hr = (mVMR as IVMRWindowlessControl9).SetVideoPosition(null, DsRect.FromRectangle(mViewControl.ClientRectangle));
				}
			}
		}

		private void DisplayChangedHandler(object sender, EventArgs e)
		{
			if (mVMR != null)
			{
				if (mVMR7Available)
				{
					hr = (mVMR as IVMRWindowlessControl).DisplayModeChanged();
				}
				else
				{
					hr = (mVMR as IVMRWindowlessControl9).DisplayModeChanged();
				}
			}
		}

	}
}
