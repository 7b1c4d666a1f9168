/*
 * Builds and runs a DirectShow transcoding graph from one input file to one output file, on top of
 * InputOutputGraph. Run and BuildInput marshal themselves onto the synchronisation control's
 * thread, initialise on first use, and reset progress and split state before the base run starts.
 * The input side is built one of three ways: from encoding profiles the ProfileAdvisor picks for
 * known subtypes, from an explicit input profile, or by letting DirectShow render the file. Each
 * way ends by removing the default renderers and keeping their upstream pins as hooks.
 * CreateFilter adds the input path or screen-capture settings to certain filters' parameters
 * before the base class creates them.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using DirectShowLib;
using System.Windows.Forms;
using System.Collections.Generic;
using JalleTec.Media.Core.Base.Exceptions;
using JalleTec.Media.Core.Base.Utils.MediaAnalyzer;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Base.Filter;

namespace JalleTec.Media.Core.Converter
{
    /// <summary>
    /// Adds input file, profile selection and screen-capture state; the other settings it assigns
    /// are fields inherited from InputOutputGraph.
    /// </summary>
    public class DSConverterGraph : InputOutputGraph, IConverter, IDSConverter2
    {
        #region Members

        /// <summary>
        /// Set only by the constructor; passed to RenderFile in the automatic build and to source
        /// filters in CreateFilter.
        /// </summary>
        private string mInputFile;
        /// <summary>
        /// Optional; while null, BuildInput never tries the subtype-based profile search.
        /// </summary>
        private ProfileAdvisor mProfileAdvisor;
        /// <summary>
        /// BuildInputFromProfileAdvisor overwrites this with each candidate, and a failed advisor
        /// build sets it back to null before falling back.
        /// </summary>
        private string mInputProfile;

        /// <summary>
        /// While null, CreateFilter leaves the capture filter's existing parameters as they are.
        /// </summary>
        private ScreenCaptureConfig mScreenCaptureConfig;

        #endregion


        #region Properties

        public ProfileAdvisor ProfileAdvisor
        {
            get { return mProfileAdvisor; }
            set { mProfileAdvisor = value; }
        }

        public string InputFile
        {
            get { return mInputFile; }
        }

        public string InputProfile
        {
            get { return mInputProfile; }
            set { mInputProfile = value; }
        }

        public ScreenCaptureConfig ScreenCaptureConfig
        {
            get { return mScreenCaptureConfig; }
            set { mScreenCaptureConfig = value; }
        }

        #endregion

        #region c'tor / initialization


        /// <summary>
        /// Constructor for the DSConverter class.
        /// </summary>
        /// <param name="synchronisationControl">The Control instance for synchronisaion.
        /// Synchonisation is used to build the transcoding graph on the event loop thread
        /// and update the progress bar.</param>
        /// <param name="inputFile">The source file name</param>
        /// <param name="outputFile">The output file name</param>
        public DSConverterGraph(Control synchronisationControl, string inputFile, string outputFile) : base(synchronisationControl)
        {
            this.mSplitFileSize = 0;
            this.mInputFile = inputFile;
            this.mOutputFile = outputFile;
            this.mInputProfile = null;
            this.mOutputProfile = null;
            this.mOutputFilterItems = null;
            this.mProfileAdvisor = null;

            // Empty subtypes keep BuildInput off the ProfileAdvisor path until at least one
            // subtype is set.
            this.mAudioSubTypeGuid = Guid.Empty;
            this.mVideoSubTypeGuid = Guid.Empty;

            this.mVideoCompressor = null;
            this.mAudioCompressor = null;
            this.mOutputSize = Size.Empty;
            this.mVariableBitRate = true;
            // Video bitrates and quality start at int.MinValue, a value distinct from zero and
            // from any positive setting.
            this.mVideoBitRateAvg = int.MinValue;
            this.mVideoBitRateMax = int.MinValue;
            this.mVideoBitRateMin = int.MinValue;
            this.mQuality = int.MinValue;
            // Audio starts at bitrate 192, two channels and 44100 Hz.
            this.mAudioBitRate = 192;
            this.mAudioChannels = 2;
            this.mAudioSampleRate = 44100;

            this.mUseClock = false;
            this.mUseSampleGrabber = true;

            // Lists start empty rather than null, so callers can add transformers straight away.
            mVideoTransformers = new List<FilterItem>();
            mAudioTransformers = new List<FilterItem>();

            mCollectOnDispose = false;
            // False here, so the first Run calls Init.
            mInitialized = false;
        }

        #endregion


        #region DSGraphBase 2 implementation

        public override void Run()
        {
            // From another thread, Invoke re-enters Run synchronously on the control's thread, so
            // the graph is built there and the caller blocks until it returns.
            if (this.SynchronisationControl.InvokeRequired)
            {
                // try to build graph on the event thread
                this.SynchronisationControl.Invoke(new SyncCallDelegate(Run));
            }
            else
            {
                // Init is called only while mInitialized is false.
                if (!mInitialized)
                {
                    Init();
                }

                // Progress state is cleared on every run so a rerun does not report the previous
                // run's position.
                mLastProgress = 0;
                mLastSampleTimeInSecs = 0;
                mProgress = 0.0;

                // Split numbering restarts at 1, with the configured output name as the current
                // file.
                mSplitFileCount = 1;
                mLastFileName = mOutputFile;

                // Base run happens only after all per-run state has been reset.
                base.Run();
            }
        }

        #endregion

        #region input handling
        protected override void BuildInput()
        {
            // Same marshalling as Run: the input side is always built on the control's thread.
            if (this.SynchronisationControl.InvokeRequired)
            {
                // try to build graph on the event thread
                this.SynchronisationControl.Invoke(new SyncCallDelegate(BuildInput));
            }
            else
            {
                {
                    // The advisor path needs both an advisor and at least one known subtype; on
                    // any failure it resets the graph, clears the input profile and renders
                    // automatically, and either way the method returns without looking at a set
                    // input profile.
                    if (mProfileAdvisor != null)
                        if (mAudioSubTypeGuid != Guid.Empty || mVideoSubTypeGuid != Guid.Empty)
                        {
                            try
                            {
                                BuildInputFromProfileAdvisor();
                            }
                            catch
                            {
                                Reset();
                                mInputProfile = null;
                                BuildInputAutomatically();
                            }

                            return;
                        }

                    // Without the advisor path, an explicit input profile takes precedence over
                    // automatic rendering.
                    if (mInputProfile != null)
                    {
                        BuildInputFromProfile();
                    }
                    else
                    {
                        BuildInputAutomatically();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the graph from mInputProfile, then for each end filter the profile lists, finds
        /// it in the graph and renders its audio and video output pins so DirectShow completes the
        /// chain, which RemoveRenderer then cuts off.
        /// </summary>
        private void BuildInputFromProfile()
        {
            Console.WriteLine("DSConverterGraph.BuildInputFromProfile() Start");

            Console.WriteLine("BuildGraph()");
            BuildGraph(mInputProfile);
            string graphFilters = DsUtils.GetGraphFilters(EncoderGraph);
            Console.WriteLine("Filter im Graph:");
            Console.WriteLine(graphFilters);

            List<FilterItem> filters = Profile.GetEndFilters();
            IBaseFilter ibf;
            string filterName;
            foreach (FilterItem filter in filters)
            {
                // Cleared on each pass so the finally block releases only a filter found in this
                // pass.
                ibf = null;
                try
                {
                    ibf = DsUtils.FindFilterByClsid(EncoderGraph, filter.Guid);
                    filterName = filter.Guid.ToString();

                    // Name lookup is the fallback when no filter with that class id is in the
                    // graph; filterName records which key matched, for the log.
                    if (ibf == null)
                    {
                        ibf = DsUtils.FindFilterByName(EncoderGraph, filter.Name);
                        filterName = filter.Name;
                    }

                    if (ibf != null)
                    {
                        List<IPin> pins = DsUtils.GetDSPinList(ibf, PinDirection.Output);
                        try
                        {
                            Console.WriteLine("Render Pins from Filter: " + filterName);
                            foreach (IPin pin in pins)
                            {
                                // Only audio and video pins are rendered; pins of any other type
                                // stay unconnected.
                                switch (DsUtils.GetPinType(pin))
                                {
                                    case PinType.Audio:
                                    case PinType.Video:
                                        hr = EncoderGraph.Render(pin);
                                        break;
                                }
                            }
                        }
                        finally
                        {
                            // Pin list and filter reference are released in finally blocks, so
                            // their COM references are dropped even when Render throws.
                            if (pins != null)
                            {
                                DsUtils.ReleaseDSPinList(pins);
                            }
                        }
                    }
                }
                finally
                {
                    if (ibf != null)
                    {
                        hr = DsUtils.ReleaseComObject(ibf);
                    }
                }
            }

            RemoveRenderer();
            Console.WriteLine("DSConverterGraph.BuildInputFromProfile() End");
        }

        /// <summary>
        /// Lets RenderFile build the whole playback chain for the input file, then strips the
        /// renderers as the profile path does.
        /// </summary>
        private void BuildInputAutomatically()
        {
            Console.WriteLine("DSConverterGraph.BuildInputAutomatically()");

            RenderFile(mInputFile);

            RemoveRenderer();
        }

        /// <summary>
        /// Reads the stream duration through IMediaSeeking, then removes the video and audio
        /// renderers, keeping the pin from DsUtils.GetDSUpstreamPin for each in mInputVideoHook or
        /// mInputAudioHook; a renderer not found leaves its hook unchanged.
        /// </summary>
        private void RemoveRenderer()
        {
            mMediaSeeking = EncoderGraph as IMediaSeeking;
            hr = mMediaSeeking.GetDuration(out mDuration);

            IBaseFilter videoRenderer = DsUtils.FindVideoRenderer(EncoderGraph);
            IBaseFilter audioRenderer = DsUtils.FindAudioRenderer(EncoderGraph);

            if (videoRenderer != null)
            {
                mInputVideoHook = DsUtils.GetDSUpstreamPin(videoRenderer);
                Console.WriteLine("RemoveVideoRenderer");
                EncoderGraph.RemoveFilter(videoRenderer);
                DsUtils.ReleaseComObject(videoRenderer);
                videoRenderer = null;
            }

            if (audioRenderer != null)
            {
                mInputAudioHook = DsUtils.GetDSUpstreamPin(audioRenderer);
                Console.WriteLine("RemoveAudioRenderer");
                hr = EncoderGraph.RemoveFilter(audioRenderer);
                // The audio removal result goes through CheckHR before the renderer is released.
                DsUtils.CheckHR(hr);
                DsUtils.ReleaseComObject(audioRenderer);
                audioRenderer = null;
            }
        }

        /// <summary>
        /// Tries each encoding profile the advisor returns for the current subtypes, in order,
        /// until one builds. Example: with three profiles where the first throws, the loop
        /// continues, Reset runs, the second is tried, and on success the loop breaks without
        /// touching the third.
        /// </summary>
        private void BuildInputFromProfileAdvisor()
        {
            List<string> profiles = mProfileAdvisor.GetProfilesFromSubtypes(ProfileType.Encoding,
                                                                            mVideoSubTypeGuid, mAudioSubTypeGuid);
            // No profile, a null or an empty list, is an error, so BuildInput falls back to the
            // automatic build.
            if (profiles == null || profiles.Count == 0)
                throw new CouldNotRenderFileException("", "No Profile found.");

            for (int i = 0; i < profiles.Count; i++)
            {
                // Reset before every attempt after the first, so a failed partial build does not
                // remain in the graph.
                if (i > 0)
                    Reset();

                try
                {
                    InputProfile = profiles[i];
                    BuildInputFromProfile();
                }
                catch (Exception ex)
                {
                    // Only the last candidate's failure propagates, wrapped with its message,
                    // which BuildInput catches to fall back; earlier failures just move on to the
                    // next profile.
                    if (i >= profiles.Count - 1)
                    {
                        throw new Exception("Couln not render file. \n" + ex.Message);
                    }
                    else
                    {
                        continue;
                    }
                }

                // Reached only after a successful build.
                break;
            }
        }
        #endregion

        #region filter inits

        /// <summary>
        /// Before the base class creates a filter, adds parameters for a few class ids matched as
        /// lowercase strings: two receive the input path under the same parameter id, one receives
        /// the screen-capture settings.
        /// </summary>
        protected override IBaseFilter CreateFilter(FilterItem aFilterItem)
        {
            switch (aFilterItem.Guid.ToString().ToLower())
            {
                case "e436ebb5-524f-11ce-9f53-0020af0ba770":
                    // The input path is appended to this filter's existing parameters.
                    aFilterItem.Params.Add(new FilterParam(new Guid("47d3a324-a8ee-4670-bf47-d2b96ef74417"), InputFile));
                    break;

                case "187463a0-5bb7-11d3-acbe-0080c75e246e":
                    aFilterItem.Params.Add(new FilterParam(new Guid("47d3a324-a8ee-4670-bf47-d2b96ef74417"), InputFile, "InputFile", ""));
                    break;

                case "e821bf02-16cb-40c1-904c-d11a2f4d3034":
                    // Without a capture config the filter keeps whatever parameters it already
                    // had.
                    if (mScreenCaptureConfig == null)
                        break;

                    // Existing parameters are cleared so the capture values replace, rather than
                    // add to, those from the profile; numbers are passed with ToString and
                    // booleans as "1" or "0".
                    aFilterItem.Params.Clear();

                    aFilterItem.Params.Add(
                        new FilterParam(new Guid("2cb128bf-bce7-485a-b721-f49fa10a426e"),
                                        mScreenCaptureConfig.Left.ToString(), "ScreenCaptureAreaLeft", ""));
                    aFilterItem.Params.Add(
                        new FilterParam(new Guid("c51b07af-44f5-4378-8c97-0b39d2763d8f"),
                                        mScreenCaptureConfig.Top.ToString(), "ScreenCaptureAreaTop", ""));
                    aFilterItem.Params.Add(
                        new FilterParam(new Guid("a8cfeaa6-55d7-49d9-a9e2-b73766232316"),
                                        mScreenCaptureConfig.Width.ToString(), "ScreenCaptureAreaWidth", ""));
                    aFilterItem.Params.Add(
                        new FilterParam(new Guid("f0c3e336-0672-4bdd-b881-8f044e19f60b"),
                                        mScreenCaptureConfig.Height.ToString(), "ScreenCaptureAreaHeight", ""));
                    aFilterItem.Params.Add(
                        new FilterParam(new Guid("21933723-83d9-45a9-ae94-e718e8f1cb12"),
                                        mScreenCaptureConfig.ShowMouse ? "1" : "0", "ScreenCaptureShowMouse", ""));

                    aFilterItem.Params.Add(
                        new FilterParam(new Guid("a410551d-d7d6-42f5-bd29-55b3b579f3ed"),
                                        mScreenCaptureConfig.FPS.ToString(), "ScreenCaptureFPS", ""));
                    aFilterItem.Params.Add(
                        new FilterParam(new Guid("41b5daa6-fe69-418d-8fad-0dfef1c64b0a"),
                                        mScreenCaptureConfig.Optimize ? "1" : "0", "ScreenCaptureOptimize", ""));

                    break;
            }

            // Every case, matched or not, ends in the base creation.
            return base.CreateFilter(aFilterItem);
        }

        #endregion
    }
}
