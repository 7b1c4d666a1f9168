/*
 * Builds and runs a DirectShow conversion graph. A derived class adds the input and leaves output
 * pins in the video and audio hook fields. Init then extends those hooks through an optional color
 * space converter and sample grabber, optional transformer filters, and finally either compressors
 * into an AVI mux or a filter chain taken from an item list or profile. Each stage connects to the
 * current hook and replaces it with its own output pin, so the order of steps in Init decides the
 * order of filters. Grabbed sample times drive Progress and ProgressEvent, and on the AVI path a
 * timer splits the output into numbered files by size.
 */
namespace JalleTec.Media.Core.Base.Utils
{
    using System;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Drawing;
    using System.Windows.Forms;
    using DirectShowLib;
    using System.IO;
    using JalleTec.Media.Core.Base.Filter;
    using System.Collections.Generic;

    /// <summary>
    /// PULL-Converter
    /// Prinzipieller Aufbau:
    /// BuildInput      -  Baut den Eingabeteil des Converters zusammen. Pflichtimplementierung für Erben.
    /// BuildAVIOutput  -  Baut alternativ je nach Inhalt der mOutputFilterItems den Ausgabeteil des Converters zusammen.
    /// AddSampleGrabber-  Fügt den SampleGrabber in den Converter ein. Nur wenn UseSampleGrabber auf true gesetzt ist.
    /// </summary>
    public abstract class InputOutputGraph : DSGraphBase2, ISampleGrabberCB
    {




        /// <summary>
        /// Raised only from SampleCB, so subscribers receive events only when UseSampleGrabber is
        /// true and a grabber was added during Init.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressEvent;
        private bool mDisposeAviCompresors = true;
        /// <summary>
        /// Set by CreateFilter for one filter type; when true, Dispose forces a full garbage
        /// collection and waits for finalizers after the base dispose.
        /// </summary>
        protected bool mCollectOnDispose = false;

        /// <summary>
        /// Holds the created filters in the same order as mOutputFilterItems. ConnectOutputFilters
        /// and the add loop in BuildOutput pair the two lists by index, so they must stay the same
        /// length and order.
        /// </summary>
        protected List<IBaseFilter> mOutputFilters;

        /// <summary>
        /// Split threshold read as decimal megabytes; 0 means no splitting. SetSplitFileSize
        /// overwrites it with 4000 on drives whose format name contains "fat".
        /// </summary>
        protected int mSplitFileSize = 0;
        /// <summary>
        /// Starts at 1 because the first, unnumbered file counts as part one; each switch
        /// increments it before building the next file name, so the first split file gets the
        /// number 0002.
        /// </summary>
        protected int mSplitFileCount = 1;

        protected System.Guid mAudioSubTypeGuid;

        protected System.Guid mVideoSubTypeGuid;

        protected string mOutputProfile;
        protected List<FilterItem> mOutputFilterItems;

        /// <summary>
        /// When either compressor is set, Init takes the AVI path instead of BuildOutput. Dispose
        /// releases both unless DisposeAviCompresors is false.
        /// </summary>
        protected IBaseFilter mVideoCompressor;
        protected IBaseFilter mAudioCompressor;

        /// <summary>
        /// Created in AddSampleGrabber and released in Dispose; it stays null when no grabber is
        /// used.
        /// </summary>
        protected IBaseFilter mSampleGrabber;
        /// <summary>
        /// Color space converter placed in front of the grabber for video input; released in
        /// Dispose.
        /// </summary>
        private IBaseFilter mGrabberCSC;
        /// <summary>
        /// Defaults to true, so the converter is inserted unless a caller turns it off before Init.
        /// </summary>
        private bool mInsertCSC = true;

        protected string mOutputFile;

        /// <summary>
        /// Inputseitiger Einstieg Videoteil
        /// Hier wird der Eingabesignal mit den zu rendernden Ausgabestream verdrahtet
        /// </summary>
        protected IPin mInputVideoHook;

        /// <summary>
        /// Inputseitiger Einstieg Audioteil
        /// Hier wird der Eingabesignal mit den zu rendernden Ausgabestream verdrahtet
        /// </summary>
        protected IPin mInputAudioHook;

        protected IMediaSeeking mMediaSeeking;

        protected EVPFResizeMode mResizeMode;

        /// <summary>
        /// Last HRESULT from a graph call; most steps pass it straight to DsUtils.CheckHR.
        /// </summary>
        protected int hr;

        /// <summary>
        /// Hilfsvariable um zu kontrollieren, ob sich was an der Sample-Zeit geändert hat.
        /// Ist notwendig um die Dekoder zu beschäftigen.
        /// </summary>
        protected double mSampleTime;
        /// <summary>
        /// Rounded sample time of the last time-based progress event. Zero means none has been sent
        /// yet, which is why SampleCB never stores zero here.
        /// </summary>
        protected int mLastSampleTimeInSecs;

        /// <summary>
        /// Total length that Progress divides by, in the same units as sample time times
        /// 10,000,000. Zero makes Progress report 0 instead of dividing.
        /// </summary>
        protected long mDuration;

        /// <summary>
        /// Cache of the last computed percentage; the Progress getter rewrites it on every read.
        /// </summary>
        protected double mProgress;

        /// <summary>
        /// Set by DSConverter_Completed when the graph reports completion and read by Progress. It
        /// is volatile so that reads on other threads see the update.
        /// </summary>
        protected volatile bool mCompleted;

        protected int mVideoBitRateAvg;

        protected int mVideoBitRateMax;

        protected int mVideoBitRateMin;

        /// <summary>
        /// Für Encoder geeignet, z.B. Xing
        /// </summary> 
        protected int mQuality;

        protected Size mOutputSize;

        /// <summary>
        /// Set as the last step of Init, after the whole graph has been built and the completion
        /// handler is attached.
        /// </summary>
        protected bool mInitialized;

        protected bool mVariableBitRate;

        protected int mAudioBitRate;

        protected int mAudioChannels;

        protected bool mUseSampleGrabber;

        protected bool mRemoveFrameRateConverter;


        /// <summary>
        /// Hiermit wird bestimmt, ob der Graph Bestandteil der Masterclock ist.
        /// </summary>
        protected bool mUseClock;
        /// <summary>
        /// Hiermit wird bestimmt, ob der Graph Bestandteil der Masterclock ist.
        /// </summary>
        public bool UseClock
        {
            get { return mUseClock; }
            set { mUseClock = value; }
        }

        protected int mAudioSampleRate;
        public int AudioSampleRate
        {
            get { return mAudioSampleRate; }
            set { mAudioSampleRate = value; }
        }

        /// <summary>
        /// Created only on the AVI path with a split size. Its ticks run CheckAVIFileSize on a
        /// thread-pool thread.
        /// </summary>
        protected System.Threading.Timer mTimer;


        /// <summary>
        /// Written by SampleCB on each grabbed sample. Progress computes from it, so setting it by
        /// hand also moves the reported progress.
        /// </summary>
        public double SampleTime
        {
            get { return mSampleTime; }
            set { mSampleTime = value; }
        }
        protected HDX4FilterConfigurator mHDConfigurator;
        protected McMp4MuxConfigurator mMp4MuxConfigurator;

        /// <summary>
        /// Must be set before Init to have any effect. Without a grabber, SampleCB never runs,
        /// SampleTime stays unchanged and no progress events are raised.
        /// </summary>
        public bool UseSampleGrabber
        {
            get { return mUseSampleGrabber; }
            set { mUseSampleGrabber = value; }
        }

        /// <summary>
        /// Only takes effect when a grabber is added and the input has a video hook.
        /// </summary>
        public bool InsertCSC
        {
            get { return mInsertCSC; }
            set { mInsertCSC = value; }
        }

        public bool VariableBitRate
        {
            get { return mVariableBitRate; }
            set { mVariableBitRate = value; }
        }



        /// <summary>
        /// Entfernt den Framerate Konverter, falls im Ausgabepfad vorhanden.
        /// PAL<->NTSC Konvertierung ist nicht mehr möglich.
        /// Gutes, boardeigenes Fieldmambling ist nicht mehr möglich.
        /// </summary>
        public bool RemoveFrameRateConverter
        {
            get { return mRemoveFrameRateConverter; }
            set { mRemoveFrameRateConverter = value; }
        }

        public int SplitFileSize
        {
            get { return mSplitFileSize; }
            set { mSplitFileSize = value; }
        }

        /// <summary>
        /// Max-Videobitrate in kbit/Sek
        /// </summary>
        public int VideoBitRateMax
        {
            get { return mVideoBitRateMax; }
            set { mVideoBitRateMax = value; }
        }

        /// <summary>
        /// Min-Videobitrate in kbit/Sek
        /// </summary>
        public int VideoBitRateMin
        {
            get { return mVideoBitRateMin; }
            set { mVideoBitRateMin = value; }
        }

        

        /// <summary>
        /// Mittlere Videobitrate in kbit/Sek
        /// </summary>
        public int VideoBitRateAvg
        {
            get { return mVideoBitRateAvg; }
            set { mVideoBitRateAvg = value; }
        }

        /// <summary>
        /// Videoqualität in Prozent (Wie gut kann der Sender eingestellt werden)
        /// </summary>
        public int VideoQuality
        {
            get { return mQuality; }
            set { mQuality = value; }
        }

        public int AudioBitRate
        {
            get { return mAudioBitRate; }
            set { mAudioBitRate = value; }
        }

        public int AudioChannels
        {
            get { return mAudioChannels; }
            set { mAudioChannels = value; }
        }

        /// <summary>
        /// Ist ResizeMode = Keep Aspect-Ratio, werden schwarze Optimal balken verwendet um das Bild an das Verhätnis
        /// zu ererichen.
        /// </summary>
        public EVPFResizeMode ResizeMode
        {
            get { return mResizeMode; }
            set { mResizeMode = value; }
        }

        public Size OutputSize
        {
            get { return mOutputSize; }
            set { mOutputSize = value; }
        }

        public HDX4FilterConfigurator HDConfigurator
        {
            get { return mHDConfigurator; }
            set { mHDConfigurator = value; }
        }

        public McMp4MuxConfigurator Mp4MuxConfigurator
        {
            get { return mMp4MuxConfigurator; }
            set { mMp4MuxConfigurator = value; }
        }

        /// <summary>
        /// Beinhaltet den derzeitigen Transkotierungsfortschritt (0 bis 100 Prozent)
        /// </summary>
        public double Progress
        {

            // Completion wins over the computed value, so Progress reads 100 once the graph has
            // finished, even if the last sample time fell short of the duration.
            get
            {
                if (mCompleted)
                {
                    mProgress = 100;
                }
                else
                {
                    // Sample time arrives in seconds and is scaled by 10,000,000 and truncated to
                    // a long. Example: 30.5 s becomes 305,000,000.
                    long lHelper = (long)(mSampleTime * (10000.0 * 1000));
                    if (mDuration != 0)
                    {
                        // Example: 305,000,000 against a duration of 610,000,000 gives 50.0. The
                        // clamp below caps values past the end at 100.
                        mProgress = ((100.0 * lHelper) / mDuration);
                    }
                    else
                    {
                        mProgress = 0;
                    }
                    if (mProgress > 100)
                    {
                        mProgress = 100;
                    }
                }

                return mProgress;
            }
        }

        public string OutputFile
        {
            get { return mOutputFile; }
        }

        public IBaseFilter AudioCompressor
        {
            get { return mAudioCompressor; }
            set { mAudioCompressor = value; }
        }
        public IBaseFilter VideoCompressor
        {
            get { return mVideoCompressor; }
            set { mVideoCompressor = value; }
        }

        /// <summary>
        /// Falls mit AVI-Outputprofilen kombiniert wird, darf nach dem Beenden von Dispose Compressor-Objekt in den Profilobjekten noch existieren
        /// (ActiveSource-Demo)
        /// </summary>
        public bool DisposeAviCompresors
        {
            get
            {
                return mDisposeAviCompresors;
            }
            set
            {
                mDisposeAviCompresors = value;
            }
        }

        /// <summary>
        /// Handed to the ASF writer configurator that CreateFilter builds for the matching filter
        /// item.
        /// </summary>
        public string WmProfile
        {
            get { return mWmProfile; }
            set { mWmProfile = value; }
        }

        /// <summary>
        /// Don't be konfused with methods input-orientation. This list represents the encoder-outputstufe where the encoded stream is output to file.
        /// </summary>
        public List<FilterItem> OutputFilterItems
        {
            get { return mOutputFilterItems; }
            set { mOutputFilterItems = value; }
        }

        protected List<FilterItem> mVideoTransformers;

        protected List<FilterItem> mAudioTransformers;

        /// <summary>
        /// Init reads Count on both transformer lists, so each must be set, even if empty, before
        /// Init runs.
        /// </summary>
        public List<FilterItem> VideoTransformers
        {
            get { return mVideoTransformers; }
            set { mVideoTransformers = value; }
        }

        public List<FilterItem> AudioTransformers
        {
            get { return mAudioTransformers; }
            set { mAudioTransformers = value; }
        }

        protected IPin InputVideoHook
        {
            get { return mInputVideoHook; }
            set { mInputVideoHook = value; }
        }

        protected IPin InputAudioHook
        {
            get { return mInputAudioHook; }
            set { mInputAudioHook = value; }
        }

        /// <summary>
        /// Holds the AVI file sink only when a split size is set, so SwitchOutputFileName can
        /// rename the output. Without splitting the sink is released at the end of BuildAVIOutput
        /// and this stays null.
        /// </summary>
        protected IFileSinkFilter mAVISink;
        /// <summary>
        /// Path of the file currently being written in split mode. It is null until the first timer
        /// tick copies mOutputFile into it.
        /// </summary>
        protected string mLastFileName;
        /// <summary>
        /// Guard flag so that a timer tick arriving while a previous check or file switch is still
        /// running returns without doing anything.
        /// </summary>
        protected bool mDisableTimer;
        protected string mWmProfile;

        /// <summary>
        /// ein Konstruktor mit einer Pflichtangabe, dem Control das für die Synchronisation verwendet wird.
        /// </summary>
        /// <param name="synchronisationControl">
        /// SynchronisationControl		
        /// </param>
        public InputOutputGraph(Control synchronisationControl)
            : base(synchronisationControl)
        {

        }

        /// <summary>
        /// Baut den Eingabeteil des Converters zusammen.
        /// </summary>
        protected abstract void BuildInput();

        /// <summary>
        /// Builds the AVI output: adds the compressors, lets the capture graph builder create an
        /// AVI mux and file writer for mOutputFile, optionally puts a scaler in front, and renders
        /// the video and audio hooks through the compressors into the mux. The hooks must already
        /// point at the end of the input chain.
        /// </summary>
        private void BuildAVIOutput()
        {

            Console.WriteLine("InputOutputGraph.BuildAVIOutput()");

            // Compressors must be in the graph before RenderStream is asked to route through them.
            // A null compressor makes RenderStream connect that stream to the mux without one.
            if (mVideoCompressor != null)
            {
                this.hr = EncoderGraph.AddFilter(mVideoCompressor, "Video Compressor");
                DsUtils.CheckHR(this.hr);
            }

            if (mAudioCompressor != null)
            {
                this.hr = EncoderGraph.AddFilter(mAudioCompressor, "Audio Compressor");
                DsUtils.CheckHR(this.hr);
            }

            IBaseFilter lAVIMux = null;
            IFileSinkFilter lFileSink = null;
            IBaseFilter ImScaler = null;

            try
            {

                // Both branches create the mux and writer. They differ only in where the sink
                // interface goes: the split case keeps it in mAVISink for later renaming, the
                // other keeps a local that the finally block releases.
                if (this.mSplitFileSize != 0)
                {
                    this.hr = CaptureGraphBuilder.SetOutputFileName(MediaSubType.Avi, mOutputFile, out lAVIMux, out mAVISink);
                }
                else
                {
                    this.hr = CaptureGraphBuilder.SetOutputFileName(MediaSubType.Avi, mOutputFile, out lAVIMux, out lFileSink);
                }
                DsUtils.CheckHR(this.hr);

                // A non-empty OutputSize asks for resizing, so a scaler is created, added and
                // connected to the video hook before the video stream is rendered.
                if (this.mOutputSize != Size.Empty)
                {
                    /// resize options included,
                    /// create the scaler and add it to the graph
                    FilterItem ImScalerItem = null;
                    try
                    {
                        // The HD scaler is chosen when an HD configurator is present; CreateFilter
                        // then attaches that configurator. Otherwise the MC scaler gets its size
                        // and aspect parameters from CreateFilter.
                        if (this.mHDConfigurator != null)
                        {
                            ImScalerItem = new FilterItem("HD Scaler", new Guid("925721af-fbbe-4b9d-8e07-3ecf8a9563c0"));
                        }
                        else
                        {
                            ImScalerItem = new FilterItem("MC Scaler", new Guid("beb7ffe8-37ba-4849-ae26-7a10ef20a303")); 
                        }

                        ImScaler = CreateFilter(ImScalerItem);
                        this.hr = EncoderGraph.AddFilter(ImScaler, ImScalerItem.Name);
                        DsUtils.CheckHR(this.hr);
                        // Any failure while creating, adding or connecting the scaler is rethrown
                        // as a single message, with the original text appended.
                        DsUtils.ConnectFilters(CaptureGraphBuilder, InputVideoHook, ImScaler, ImScalerItem);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Could not add image scaler. \n" + ex.Message);
                    }

                }

                // An audio-only input has no video stream to render.
                if (InputVideoHook != null)
                try
                {
                    // With a scaler, rendering starts at the scaler filter, whose input is already
                    // connected to the hook. Without one, rendering starts at the video hook pin.
                    if (ImScaler != null) // add scaler if resize or letterbox were chiosen
                    {
                        this.hr = CaptureGraphBuilder.RenderStream(null, null, ImScaler, this.mVideoCompressor, lAVIMux);
                    }
                    else // connect directly
                    {
                        this.hr = CaptureGraphBuilder.RenderStream(null, null, InputVideoHook, this.mVideoCompressor, lAVIMux);
                    }
                    DsUtils.CheckHR(this.hr);
                }
                catch (Exception ex)
                {
                    throw new Exception("Could not connect video compressor. \n" + ex.Message);
                }

                // Audio is rendered only when the input produced an audio hook, and the mux is
                // configured only in this case.
                if (mInputAudioHook != null)
                {
                    try
                    {
                        this.hr = CaptureGraphBuilder.RenderStream(null, null, mInputAudioHook, this.mAudioCompressor, lAVIMux);

                        // The audio encoder is configured after RenderStream but before CheckHR,
                        // so it is also configured when RenderStream returned a failure code that
                        // CheckHR then turns into an exception.
                        if (mAudioCompressor != null)
                        {
                            AudioCompressorConfigurator.ConfigureAudioEncoderWithDefaultValues(mAudioCompressor);
                        }

                        DsUtils.CheckHR(this.hr);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Could not connect audio compressor. \n" + ex.Message);
                    }
                        // Sets on the mux the same parameter id that CreateFilter labels
                        // AVIMux_MasterStream, with value "1".
                        System.Collections.Generic.List<FilterParam> lParams = new System.Collections.Generic.List<FilterParam>();
                        lParams.Add(new FilterParam(new Guid("1f0f0553-ca17-4903-89ab-2cc196a45836"), "1"));
                        JalleTec.Media.Core.Base.Filter.FilterManager.GetInstance().ConfigureAviMux(ref lAVIMux, lParams);
                }
            }
            finally
            {
                // Only local references are released here. The scaler and mux stay in the graph,
                // which keeps its own references to its filters.
                if (ImScaler != null)
                {
                    DsUtils.ReleaseComObject(ImScaler);
                    ImScaler = null;
                }

                if (lAVIMux != null)
                {
                    DsUtils.ReleaseComObject(lAVIMux);
                    lAVIMux = null;
                }

                if (lFileSink != null)
                {
                    DsUtils.ReleaseComObject(lFileSink);
                    lFileSink = null;
                }
            }

            // File-size polling starts only in split mode, once the sink is known and the graph is
            // fully connected.
            if ((this.mSplitFileSize != 0))
            {
                TimerCallback callback = new TimerCallback(this.CheckAVIFileSize);
                // Large split sizes are checked once per second and small ones every 100 ms.
                // Example: 4000 gives 1000 ms, while 50 gives 100 ms.
                if (this.mSplitFileSize > 100)
                {
                    mTimer = new System.Threading.Timer(callback, null, 0, 1000);
                }
                else
                {
                    mTimer = new System.Threading.Timer(callback, null, 0, 100);
                }
            }
        }

        /// <summary>
        /// Chains the transformer filters in list order after the current hooks. Each filter
        /// connects to the hook and its output pin becomes the new hook, so video transformer A
        /// then B produces hook, A, B. A filter is still added to the graph when its hook is null,
        /// but it stays unconnected.
        /// </summary>
        private void AddTransformers()
        {
            Console.WriteLine("InputOutputGraph.AddTransformers()");

            foreach (FilterItem lItem in mVideoTransformers)
            {
                IBaseFilter lFilter = CreateFilter(lItem);
                Console.WriteLine("AddVideoTransformer: " + lItem.Name);
                this.hr = EncoderGraph.AddFilter(lFilter, lItem.Name);
                DsUtils.CheckHR(this.hr);
                // The previous video hook is released before the transformer's output pin takes
                // its place.
                if (mInputVideoHook != null)
                {
                    DsUtils.ConnectFilters(CaptureGraphBuilder, mInputVideoHook, lFilter, lItem);
                    this.hr = DsUtils.ReleaseComObject(mInputVideoHook);
                    DsUtils.CheckHR(this.hr);
                    mInputVideoHook = DsUtils.GetOutputPin(lFilter, MediaType.Video);
                }
            }

            // Audio transformers are chained the same way, starting from the audio hook.
            foreach (FilterItem lItem in mAudioTransformers)
            {
                IBaseFilter lFilter = CreateFilter(lItem);
                Console.WriteLine("AddAudioTransformer: " + lItem.Name);
                this.hr = EncoderGraph.AddFilter(lFilter, lItem.Name);
                DsUtils.CheckHR(this.hr);
                if (mInputAudioHook != null)
                {
                    DsUtils.ConnectFilters(CaptureGraphBuilder, mInputAudioHook, lFilter, lItem);
                    mInputAudioHook = DsUtils.GetOutputPin(lFilter, MediaType.Audio);
                }
            }


        }
        /// <summary>
        /// Feinprüfung, Aufbauen des Teils nach der Ausgabe-Schnittstelle des Encoders.
        /// Entscheidung ob mit Profilen o. Filteritems gearbeitet wird.
        /// </summary>
        private void BuildOutput()
        {
            // Checks that the output file is writable, decides between profile, item list and AVI
            // output, creates and adds the output filters, then wires the hooks into them and the
            // filters to each other.
            Console.WriteLine("InputOutputGraph.BuildOutput()");
            
            // TouchAndDelete probes write access before any filter is built, so a path that cannot
            // be written fails early with the path in the message.
            if (mOutputFile != null)
            {
                try
                {
                    BaseUtils.TouchAndDelete(mOutputFile);
                }
                catch(Exception ex)
                {
                    throw new Exception("Can't write to "+mOutputFile + "\n" +ex.Message, ex);
                }


            }
            // A profile replaces any OutputFilterItems set by the caller. Its scaler entry is
            // switched to the HD scaler when an HD configurator is present.
            if (this.mOutputProfile != null)
            {
                GraphProfile lGraphProfile = new GraphProfile(this.mOutputProfile);
                this.mOutputFilterItems = lGraphProfile.FilterItems;
                AdaptScaler(mOutputFilterItems);
            }

            // Neither a profile nor an item list leads to the AVI path, even though no compressors
            // are set.
            if (this.mOutputFilterItems == null)
            {
                BuildAVIOutput();
            }
            else
            {
                mOutputFilters = new List<IBaseFilter>();
                List<FilterItem> lRemoveList = new List<FilterItem>();
                foreach (FilterItem lItem in mOutputFilterItems)
                {
                    
                    // When frame rate converter removal is requested, items with this id are set
                    // aside and get no filter. Every other item gets a filter, created in list
                    // order.
                    if (mRemoveFrameRateConverter && lItem.Guid.ToString().ToLower().Equals("a4dca218-ac9e-4d1f-8600-c5b1f390d408"))
                    {
                        lRemoveList.Add(lItem);
                    }
                    else
                    {
                        this.mOutputFilters.Add(CreateFilter(lItem));
                    }
                }
                //remove frcv from list
                foreach (FilterItem lItem in lRemoveList)
                {
                    // Removing the set-aside items afterwards keeps mOutputFilterItems aligned
                    // index by index with mOutputFilters. Removing them inside the loop above
                    // would change the list while it is being enumerated.
                    FilterItem.RemoveFilterItemFromList(lItem, mOutputFilterItems);
                }

                // Each filter is added under the name of the item at the same index, and
                // ConnectHooks later finds the start filters by those names.
                for (int i = 0; i < this.mOutputFilters.Count; i++)
                {
                    Console.WriteLine("AddOutputFilter: " + mOutputFilterItems[i].Name);
                    this.hr = EncoderGraph.AddFilter(mOutputFilters[i], mOutputFilterItems[i].Name);
                    DsUtils.CheckHR(this.hr);
                }

                // The hooks are connected first so that the start filters already have their
                // inputs when the filters are connected to each other.
                ConnectHooks();
                
                ConnectOutputFilters();
            }
        }

        /// <summary>
        /// Connects the output filters to each other as described by each item's downstream list.
        /// The numbers in a connection are indexes into the filters' output and input pin lists.
        /// Any failure, including a bad pin index, is rethrown as one wrapped exception.
        /// </summary>
        private void ConnectOutputFilters()
        {
            try
            {
                for (int i = 0; i < mOutputFilters.Count; i++)
                {
                    // Items without downstream connections, such as the final writer, need no
                    // outgoing links.
                    if (mOutputFilterItems[i].DownStreamConnectionList.Count > 0)
                    {
                        string trace = "********************* Verbinde " + mOutputFilterItems[i].Name + " mit ";

                        FilterItem lUpStreamFilter = mOutputFilterItems[i];
                        IBaseFilter lUpStreamDShowFilter = mOutputFilters[i];

                        List<DownStreamConnection> lDownStreamList = mOutputFilterItems[i].DownStreamConnectionList;
                        foreach (DownStreamConnection lConnection in lDownStreamList)
                        {

                            // A downstream id that is not found gives an index the list access
                            // cannot use. That error lands in the catch below, which logs it and
                            // fails the build.
                            int lDownStreamFilterIndex = FilterItem.FindFilterItemIndexByID(this.mOutputFilterItems, lConnection.DownStreamFilterId);

                            IBaseFilter lDownStreamDShowFilter = mOutputFilters[lDownStreamFilterIndex];
                            System.Console.WriteLine(trace + mOutputFilterItems[lDownStreamFilterIndex].Name);

                            // Pin lists are fetched fresh for each connection and released in the
                            // finally block, so a failed connect does not leave the pin references
                            // held.
                            List<IPin> lSourcePins  = DsUtils.GetDSPinList(lUpStreamDShowFilter, PinDirection.Output);
                            System.Console.WriteLine("sourcepins geholt");
                            List<IPin> lSinkPins    = DsUtils.GetDSPinList(lDownStreamDShowFilter, PinDirection.Input);
                            System.Console.WriteLine("sinkpins geholt");

                            try
                            {
                                // Example: SourcePin 0 and SinkPin 1 connect the first output pin
                                // of the upstream filter to the second input pin of the downstream
                                // filter.
                                DsUtils.ConnectFilters(this.EncoderGraph, lUpStreamDShowFilter, lSourcePins[lConnection.SourcePin], lSinkPins[lConnection.SinkPin], lDownStreamDShowFilter, lUpStreamFilter, mOutputFilterItems[lDownStreamFilterIndex]);
                            }
                            finally
                            {
                                System.Console.WriteLine("releasing source");
                                DsUtils.ReleaseDSPinList(lSourcePins);
                                System.Console.WriteLine("releasing sink");
                                DsUtils.ReleaseDSPinList(lSinkPins);
                                System.Console.WriteLine("pins released");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                throw new Exception("Could not connect output filters. \n" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Finds the first item carrying the MC scaler id. If an HD configurator is present, that
        /// item is turned into the HD scaler: its parameters are cleared, its id, name and
        /// configurator are replaced. Without the item or the configurator the list stays
        /// unchanged.
        /// </summary>
        private void AdaptScaler(List<FilterItem> aFilterItems)
        {
            Console.WriteLine("InputOutputGraph.AdaptScaler()");
            
            FilterItem ImScalerItem = null;
            int lIndex = -1;
            foreach (FilterItem lItem in aFilterItems)
            {
                lIndex++;
                // Only the first matching item is changed; the loop stops there.
                if (lItem.Guid.Equals(new Guid("beb7ffe8-37ba-4849-ae26-7a10ef20a303")))
                {
                    ImScalerItem = lItem;
                    break;
                }
            }
            if (ImScalerItem == null)
            {
                return;
            }
            if (mHDConfigurator != null)
            {
                ImScalerItem.Params.Clear();
                ImScalerItem.Guid = new Guid("925721af-fbbe-4b9d-8e07-3ecf8a9563c0");
                ImScalerItem.Name = "HD Scaler";
                ImScalerItem.Configurator = mHDConfigurator;
            }
        }

        /// <summary>
        /// Wires the input hooks to the start filters of the output chain, taken from
        /// FilterItem.GetBeginFilterItems. One start filter takes both streams, as a mux would. Two
        /// start filters take video on the first and audio on the second. Any other count throws.
        /// </summary>
        protected virtual void ConnectHooks()
        {
            List<FilterItem> lBeginFilterItems = FilterItem.GetBeginFilterItems(mOutputFilterItems);

            IBaseFilter lVideoFilter = null;
            IBaseFilter lAudioFilter = null;
            IBaseFilter lMuxFilter = null;

            try
            {
                switch (lBeginFilterItems.Count)
                {
                    case 1:
                        // The filter is searched by class id first and then by the name it was
                        // added under, which covers items whose filter has a different class id.
                        lMuxFilter = DsUtils.FindFilterByClsid(EncoderGraph, lBeginFilterItems[0].Guid);
                        if (lMuxFilter == null)
                        {
                            lMuxFilter = DsUtils.FindFilterByName(EncoderGraph, lBeginFilterItems[0].Name);
                        }
                        if (lMuxFilter != null)
                        {
                            bool videoSuccessful = false;
                            bool audioSuccessful = false;
                            
                            if (mInputVideoHook != null)
                            {
                                System.Console.WriteLine("InputOutputGraph.ConnectVideoHook");
                                videoSuccessful = tryConnectFilter(mInputVideoHook, lMuxFilter, lBeginFilterItems[0]);
                            }

                            if (mInputAudioHook != null)
                            {
                                System.Console.WriteLine("InputOutputGraph.ConnectAudioHook");
                                audioSuccessful = tryConnectFilter(mInputAudioHook, lMuxFilter, lBeginFilterItems[0]);
                            }

                            // Video is tried a second time after audio has connected, since the
                            // start filter may accept the streams in that order. Example: video
                            // fails, audio succeeds, then the second video attempt runs.
                            if (audioSuccessful && ! videoSuccessful && mInputVideoHook != null)
                            {
                                System.Console.WriteLine("InputOutputGraph.ConnectVideoHook2");
                                videoSuccessful = tryConnectFilter(mInputVideoHook, lMuxFilter, lBeginFilterItems[0]);
                            }
                            // The case fails only when neither stream connected; one connected
                            // stream is enough. If the start filter is not found at all, nothing
                            // is connected and no exception is raised.
                            if (!videoSuccessful && !audioSuccessful)
                            {
                                throw new Exception("Could not connect filters.");
                            }
                        }

                        break;
                    // Here the first start item is used for video and the second for audio. A
                    // missing filter or hook skips that stream without an error.
                    case 2:
                        lVideoFilter = DsUtils.FindFilterByClsid(EncoderGraph, lBeginFilterItems[0].Guid); ;
                        if (lVideoFilter == null)
                        {
                            lVideoFilter = DsUtils.FindFilterByName(EncoderGraph, lBeginFilterItems[0].Name);
                        }
                        lAudioFilter = DsUtils.FindFilterByClsid(EncoderGraph, lBeginFilterItems[1].Guid);
                        if (lAudioFilter == null)
                        {
                            lAudioFilter = DsUtils.FindFilterByName(EncoderGraph, lBeginFilterItems[1].Name);
                        }

                        if (mInputVideoHook != null && lVideoFilter != null)
                        {
                            DsUtils.ConnectFilters(CaptureGraphBuilder, mInputVideoHook, lVideoFilter, lBeginFilterItems[0]);
                        }
                        if (mInputAudioHook != null && lAudioFilter != null)
                        {
                            DsUtils.ConnectFilters(CaptureGraphBuilder, mInputAudioHook, lAudioFilter, lBeginFilterItems[1]);
                        }
                        break;

                    // Zero start filters, or more than two, means the profile cannot be connected.
                    default:
                        throw new Exception("Output profile is not valid");
                }
            }
            finally
            {
                // The filters found above are extra references obtained from the graph and are
                // released here; the graph keeps its own references.
                if (lMuxFilter != null)
                {
                    this.hr = DsUtils.ReleaseComObject(lMuxFilter);
                    lMuxFilter = null;
                }
                if (lVideoFilter != null)
                {
                    this.hr = DsUtils.ReleaseComObject(lVideoFilter);
                    lVideoFilter = null;
                }
                if (lAudioFilter != null)
                {
                    this.hr = DsUtils.ReleaseComObject(lAudioFilter);
                    lAudioFilter = null;
                }


            }
        }

        /// <summary>
        /// Reports whether DsUtils.ConnectFilters succeeded; any exception is swallowed and turned
        /// into false, so ConnectHooks can try other orders.
        /// </summary>
        private bool tryConnectFilter(IPin source, IBaseFilter sink, FilterItem sinkConfig)
        {
            try
            {
                DsUtils.ConnectFilters(CaptureGraphBuilder, source, sink, sinkConfig);
            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// When set, BuildOutput loads the filter items from this profile and ignores
        /// OutputFilterItems.
        /// </summary>
        public string OutputProfile
        {
            get { return mOutputProfile; }
            set { mOutputProfile = value; }
        }

        /// <summary>
        /// Whole percent last reported by SampleCB. It starts at 0, so the first percent-based
        /// event fires once progress reaches 1.
        /// </summary>
        protected int mLastProgress;
        public virtual void Init()
        {
            // As with the Run method, all IMediaEvent/IMediaControl methods should
            // be called from the main thread.  This method can be overridden by 
            // derived classes in order to do work in the Init Method, but in
            // those cases, the derived class should call this base.Init()
            // method first to make sure that the graph has been verified
            // to be in the right context.


            if (SynchronisationControl.InvokeRequired)
            {
                // The call is repeated on the control's thread and the caller's thread returns
                // here. Invoke waits until that call has finished.
                SynchronisationControl.Invoke(new SyncCallDelegate(Init));
                return;
            }

            this.LogThreadID("InputOutputGraph.Init()");
            // The split size is fixed before any output is built, because both BuildAVIOutput and
            // CreateFilter read it. The order that follows also decides filter order: input, then
            // optional grabber, then transformers, then output.
            SetSplitFileSize();
            // Create a filter for the input.	This is left to the derived component.
            BuildInput();

            // The grabber connects to the hooks as they come from BuildInput, so it sees the
            // stream before any transformer.
            if (this.mUseSampleGrabber)
            {
                AddSampleGrabber();
            }
            // Create and add all the filters.  This is left to the aggregate component.
            if (mVideoTransformers.Count > 0 || mAudioTransformers.Count > 0)
            {
                // Runs only when at least one list has entries; both lists must be set, because
                // their Count is read.
                AddTransformers();
            }

            // Create the encoder output from the Media type.
            // This routine basically tries to connect the encoder
            // in different ways until one succeeds.  It is left to the
            // aggregate component as well to determine the best way to build
            // that portion of the graph.  For instance, this routine
            // could depend upon information in the input file in order
            // to figure out how to encode that data.
            if (this.mVideoCompressor != null || this.mAudioCompressor != null)
            {
                // Compressors set by the caller force the AVI path, so any profile or item list is
                // ignored. Otherwise BuildOutput decides.
                BuildAVIOutput();
            }
            else
            {
                BuildOutput();
            }
            // The completion handler sets mCompleted, which makes Progress report 100.
            Completed += new DSCompletedDelegate(this.DSConverter_Completed);
            // Without a clock the graph is not paced by a reference clock, so the conversion runs
            // as fast as the filters allow.
            if (!mUseClock)
            {
                // Do not slave the graph to a reference clock. Run as fast
                // as possible
                SetSyncSource(null);
            }
            // Init is complete only once the output is built and the handler is attached.
            mInitialized = true;

        }

        /// <summary>
        /// Mit "FAT mbhd Codec" gibts max. limit von 4000 mbytes, 
        /// hier wird mind. 4000 gesetzt wenns ein FAT Dateisystem ist.
        /// </summary>
        private void SetSplitFileSize()
        {
            // Only the drive's format name is checked. A path for which DriveInfo cannot be built
            // keeps the current split size, and a format name containing "fat" in any case, as in
            // FAT32 or exFAT, forces 4000.
            if (mOutputFile != null)
            {
                System.IO.DriveInfo lDriveInfo = null;
                try
                {
                    lDriveInfo = new System.IO.DriveInfo(mOutputFile);
                }
                catch { lDriveInfo = null; }
                if (lDriveInfo != null)
                {
                    if (lDriveInfo.DriveFormat.ToLower().IndexOf("fat") >= 0)
                    {
                        mSplitFileSize = 4000;
                    }
                }
            }

        }

        /// <summary>
        /// Restricts the grabber to the major type of the stream it will sit on: video if there is
        /// a video hook, otherwise audio. With neither hook the major type is left unset.
        /// </summary>
        private void ConfigureSampleGrabber(ISampleGrabber sampGrabber)
        {
            AMMediaType media = new AMMediaType();
            int lSGResult;

            try
            {
                // Set the media type to video
                if (mInputVideoHook != null)
                {
                    media.majorType = MediaType.Video;
                }
                else if (mInputAudioHook != null)
                {
                    media.majorType = MediaType.Audio;
                }
                // Only the major type is set, so the grabber accepts any subtype and format of
                // that type. The media type is freed in the finally block even when this call
                // fails.
                lSGResult = sampGrabber.SetMediaType(media);
                DsUtils.CheckHR(lSGResult);
            }
            finally
            {
                //free the format buffer
                DsUtils.FreeAMMediaType(media);
                media = null;
            }

            // Configure the samplegrabber

            lSGResult = sampGrabber.SetCallback(this, 0);
            // The SetCallback mode 0 above selects SampleCB as the callback, which is why BufferCB
            // is not used. A failing result throws here.
            DsUtils.CheckHR(lSGResult);


        }
        /// <summary>
        /// Places the sample grabber on one stream only, video when present and audio otherwise,
        /// and moves that stream's hook to the grabber's output pin. Progress is therefore measured
        /// on that single stream.
        /// </summary>
        private void AddSampleGrabber()
        {
            Console.WriteLine("InputOutputGraph.AddSampleGrabber()");

            // Only add CSC, when the input is a Video-Signal
            if (mInputVideoHook != null && this.mInsertCSC)
            {
                // The converter goes in first, so the grabber receives the converter's output.
                AddGrabberCSC();
            }


            ISampleGrabber sampGrabber = null;

            // Create the sample grabber

            mSampleGrabber = null;


            // The grabber is used both through its ISampleGrabber interface for configuration and
            // as an IBaseFilter for the graph.
            sampGrabber = new SampleGrabber() as ISampleGrabber;
            mSampleGrabber = sampGrabber as IBaseFilter;

            // The media type and callback are set before the filter is added and connected, so the
            // connection is negotiated with the restricted type.
            ConfigureSampleGrabber(sampGrabber);

            this.hr = EncoderGraph.AddFilter(mSampleGrabber, "SampleGrabber");
            DsUtils.CheckHR(hr);
            // The grabber is rendered onto the hook stream, and its output pin becomes the new
            // hook for transformers and output.
            if (mInputVideoHook != null)
            {

                hr = CaptureGraphBuilder.RenderStream(null, null, mInputVideoHook, null, mSampleGrabber);
                DsUtils.CheckHR(hr);

                //cleanup
                hr = DsUtils.ReleaseComObject(mInputVideoHook);
                mInputVideoHook = null;
                // The old pin is released first, then replaced with the grabber's video output.
                mInputVideoHook = DsUtils.GetOutputPin(mSampleGrabber, MediaType.Video);
            }
            else if (mInputAudioHook != null)
            {
                // Same wiring for an audio-only input. In this case the audio hook is replaced
                // with the grabber's output pin.
                hr = CaptureGraphBuilder.RenderStream(null, null, mInputAudioHook, null, mSampleGrabber);
                DsUtils.CheckHR(hr);
                //cleanup
                mInputAudioHook = DsUtils.GetOutputPin(mSampleGrabber, MediaType.Audio);
            }


        }

        /// <summary>
        /// Creates the MC color space converter through the filter manager, adds it to the graph,
        /// renders the video hook into it and makes its video output the new hook. AddSampleGrabber
        /// calls it only when a video hook exists.
        /// </summary>
        private void AddGrabberCSC()
        {
            FilterItem lItem = new FilterItem("MC Color Space Converter", new Guid("272d77a0-a852-4851-ada4-9091fead4c86"));
            mGrabberCSC = JalleTec.Media.Core.Base.Filter.FilterManager.GetInstance().CreateMCFilter(lItem.Guid, lItem.Params);

            this.hr = EncoderGraph.AddFilter(mGrabberCSC, lItem.Name);
            DsUtils.CheckHR(this.hr);

            // The stream is rendered from the current video hook into the converter's input.
            hr = CaptureGraphBuilder.RenderStream(null, null, mInputVideoHook, null, mGrabberCSC);
            DsUtils.CheckHR(this.hr);

            hr = DsUtils.ReleaseComObject(mInputVideoHook);
            mInputVideoHook = null;
            // The converter's video output replaces the released hook, so the grabber connects
            // behind it.
            mInputVideoHook = DsUtils.GetOutputPin(mGrabberCSC, MediaType.Video);

        }

        // callback for sample grabber. If one has been added.
        // Note that the samplegrabber causes some extra
        // buffer copies and can slow down a graph.
        public int SampleCB(double aSampleTime, IMediaSample pSample)
        {
            // The sample time in seconds is stored for Progress before the sample is released.
            mSampleTime = aSampleTime;


            // The sample is released here because it is not kept past this callback.
            DsUtils.ReleaseComObject(pSample);

            // All progress work is skipped when no handler is subscribed.
            if (ProgressEvent != null)
            {
                double lProgress = this.Progress;
                // A percent-based event fires each time the whole percent rises. Example: with
                // mLastProgress 12, a progress of 12.7 does not fire, but 13.1 fires and stores
                // 13.
                if (Math.Truncate(lProgress) > mLastProgress)
                {
                    mLastProgress = (int)Math.Truncate(lProgress);
                    ProgressEvent(this, new ProgressEventArgs(lProgress));
                }
                else
                {
                    // Otherwise a time-based event keeps handlers informed, for example when the
                    // duration is 0 and Progress stays 0. It fires on the first sample and then
                    // whenever the rounded time exceeds the last one by more than 3 seconds.
                    int lSampleTime = (int)Math.Round(aSampleTime);
                    // Example: 0.4 s rounds to 0 and fires because nothing was sent yet. 4.6 s
                    // rounds to 5, which is more than 1 + 3, so it fires and stores 5. The next
                    // event comes at a rounded 9.
                    if (mLastSampleTimeInSecs == 0 || lSampleTime > (mLastSampleTimeInSecs + 3))
                    {
                        mLastSampleTimeInSecs = lSampleTime;
                        // A stored zero would count as "nothing sent yet" and fire on every sample
                        // near time 0, so it is stored as 1 instead.
                        if(mLastSampleTimeInSecs == 0)
                        {
                            mLastSampleTimeInSecs = 1;
                        }
                        ProgressEvent(this, new ProgressEventArgs(lProgress));
                    }
                }
            }


            // Returning 0 tells the grabber the callback succeeded.
            return 0;
        }

        // Callback for the buffering method of the sample grabber.
        public int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            // Not reached with callback mode 0; it only returns 0 to satisfy ISampleGrabberCB.
            return 0;
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. It compares the size of the current split file
        /// with the threshold and switches to a new file once the threshold is reached. Errors are
        /// written to the console and never leave the callback.
        /// </summary>
        private void CheckAVIFileSize(object obj)
        {
            try
            {
                // A tick that arrives while the flag is set returns immediately, so a slow switch
                // is not entered twice.
                if (!mDisableTimer)
                {
                    mDisableTimer = true;

                    // The first tick starts measuring at the original output file.
                    if (this.mLastFileName == null)
                    {
                        this.mLastFileName = mOutputFile;
                    }

                    FileInfo lFileInfo = new FileInfo(mLastFileName);
                    if (lFileInfo.Exists)
                    {
                        // mSplitFileSize is taken as decimal megabytes. Example: 4000 gives
                        // 4,000,000,000 bytes. The long cast keeps the product from overflowing
                        // int.
                        long lFileSizeForSwitch = (long)mSplitFileSize * 1000 * 1000;
                        // Example: with a threshold of 4000, a file of 4,000,000,000 bytes or more
                        // triggers the switch.
                        if (lFileInfo.Length >= lFileSizeForSwitch)
                        {
                            SwitchOutputFileName();
                        }
                    }

                    // If SwitchOutputFileName throws, the catch below resets the flag, so the
                    // next tick checks again.
                    mDisableTimer = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("!!! " + ex.Message + "\n" + ex.StackTrace);
                mDisableTimer = false;
            }

        }

        /// <summary>
        /// Stops the graph, builds the next numbered file name from mOutputFile, points the AVI
        /// sink at it and runs the graph again. It does nothing unless the AVI sink was kept for
        /// splitting.
        /// </summary>
        private void SwitchOutputFileName()
        {
            // Called from the timer thread, so the graph work is sent to the control's thread;
            // Invoke waits until it has finished.
            if (SynchronisationControl.InvokeRequired)
            {
                SynchronisationControl.Invoke(new SyncCallDelegate(this.SwitchOutputFileName));
                return;
            }

            this.LogThreadID("InputOutputGraph.SwitchOutputFileName()");
            if (mAVISink != null)
            {
                object lObject = mAVISink;

                if (!(lObject is IFileSinkFilter))
                {
                    System.Console.WriteLine("############## hä?");
                }

                // The graph is stopped before the file name changes, and Run restarts it
                // afterwards.
                this.Stop();
                AMMediaType lMediaType = new AMMediaType();
                lMediaType.majorType = MediaType.Video;

                int lHr;
                String lBaseName = Path.GetFileNameWithoutExtension(mOutputFile);
                String lDir = Path.GetDirectoryName(mOutputFile);
                String lExt = Path.GetExtension(mOutputFile);
                // Each switch raises the counter first, so the first new file is part 2.
                mSplitFileCount++;
                String lNumber = mSplitFileCount.ToString();
                // The number is padded with zeros to at least four digits. Example: 2 becomes
                // 0002, and movie.avi becomes movie0002.avi in the same directory.
                while (lNumber.Length < 4)
                {
                    lNumber = "0" + lNumber;
                }
                // mLastFileName now points to the new file, so the next timer tick measures that
                // file instead of the original.
                mLastFileName = Path.Combine(lDir, lBaseName + lNumber + lExt);

                if (!(lObject is IFileSinkFilter))
                {
                    System.Console.WriteLine("############## hä???");
                }


                // A failing result throws before Run, leaving the graph stopped; the timer's catch
                // then clears the guard for the next tick.
                lHr = mAVISink.SetFileName(mLastFileName, null);
                DsUtils.CheckHR(lHr);
                DsUtils.FreeAMMediaType(lMediaType);
                lMediaType = null;
                this.Run();
            }
        }

        /// <summary>
        /// Releases the filters and pins this class holds, stops the split timer and the AVI sink,
        /// then calls the base dispose. Like Init, it runs on the control's thread.
        /// </summary>
        public override void Dispose()
        {
            if (SynchronisationControl.InvokeRequired)
            {
                SynchronisationControl.Invoke(new SyncCallDelegate(this.Dispose));
                return;
            }


            // Compressors owned by caller-side profile objects can be kept alive by setting
            // DisposeAviCompresors to false.
            if (mDisposeAviCompresors)
            {
                if (mVideoCompressor != null)
                {
                    this.hr = DsUtils.ReleaseComObject(mVideoCompressor);
                    mVideoCompressor = null;
                }
                if (mAudioCompressor != null)
                {
                    this.hr = DsUtils.ReleaseComObject(mAudioCompressor);
                    mAudioCompressor = null;
                }
            }

            if (mSampleGrabber != null)
            {
                hr = DsUtils.ReleaseComObject(mSampleGrabber);
                mSampleGrabber = null;
            }

            if (mGrabberCSC != null)
            {
                hr = DsUtils.ReleaseComObject(mGrabberCSC);
                mGrabberCSC = null;
            }

            // Each output filter reference is released and cleared, then the list itself is
            // dropped.
            if (mOutputFilters != null)
            {
                for (int i = 0; i < mOutputFilters.Count; i++)
                {
                    this.hr = DsUtils.ReleaseComObject(mOutputFilters[i]);
                    mOutputFilters[i] = null;
                }
                mOutputFilters = null;
            }

            if (mInputVideoHook != null)
            {
                this.hr = DsUtils.ReleaseComObject(mInputVideoHook);
                mInputVideoHook = null;
            }

            if (mInputAudioHook != null)
            {
                this.hr = DsUtils.ReleaseComObject(mInputAudioHook);
                mInputAudioHook = null;
            }

            if (mMediaSeeking != null)
            {
                mMediaSeeking = null;
            }

            // Change with -1 for both values stops further ticks before the timer is disposed, so
            // no file check starts during teardown.
            if (mTimer != null)
            {
                mTimer.Change(-1, -1);
                mTimer.Dispose();
            }

            // The sink is stopped through its IBaseFilter interface before the reference is
            // dropped.
            if ((this.mAVISink != null))
            {
                object lObject = mAVISink;
                if (!(lObject is IBaseFilter))
                {
                    Console.WriteLine("mAVISink implementiert DirectShowLib.IBaseFilter nicht mehr???");
                }
                else
                {
                    ((IBaseFilter)lObject).Stop();
                }
                mAVISink = null;
            }

            // Base disposal comes after this class has released its own references.
            base.Dispose();
            // Set by CreateFilter for one encoder type; forcing collection finalizes COM wrappers
            // that are no longer referenced.
            if (this.mCollectOnDispose)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Attached in Init to the base class's Completed event; it only marks completion for
        /// Progress.
        /// </summary>
        private void DSConverter_Completed(object sender)
        {
            mCompleted = true;
        }

        /// <summary>
        /// Appends parameters or a configurator to the item according to its class id, using the
        /// current settings, then lets the base class create the filter. Each call appends again,
        /// so the same item passed twice carries its parameters twice. Ids not listed here go
        /// through unchanged.
        /// </summary>
        protected override IBaseFilter CreateFilter(FilterItem aFilterItem)
        {
            double lHelper;
            WMAsfWriterConfigurator lAsfConfigurator;
            // The id is compared as a lower-case string, so items given in any case match.
            switch (aFilterItem.Guid.ToString().ToLower())
            {
                // This item gets the same parameter id and value "1" that BuildAVIOutput sets on
                // its own mux.
                case "e2510970-f137-11ce-8b67-00aa00a3f1a6":
                    aFilterItem.Params.Add(new FilterParam(new Guid("1f0f0553-ca17-4903-89ab-2cc196a45836"), "1", "AVIMux_MasterStream"));
                    break;
                // These three ids receive only the output file path as their OutputFile parameter.
                case "36a5f770-fe4c-11ce-a8ed-00aa002feab5":
                case "8596e5f0-0da5-11d0-bd21-00a0c911ce86":
                case "03112886-43e1-4c80-9f46-6ad10aaaaa83":
                    aFilterItem.Params.Add(new FilterParam(new Guid("55627137-036f-49f0-a7f3-80542a0f0d7e"), mOutputFile, "OutputFile"));
                    break;

                // With splitting, the file name, a crop mode of 1 and a crop size are passed;
                // without it, only the file name.
                case "cf2521a7-4029-4cc1-8c6e-f82bd82bb343":
                    if (this.mSplitFileSize != 0)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("4ca841f6-9677-4d23-b0bc-d033bb96d8a4"), mOutputFile, "ESF_FileName", "", true));
                        aFilterItem.Params.Add(new FilterParam(new Guid("4ca841f3-9677-4d23-b0bc-d033bb96d8a4"), "1", "ESF_CropMode", "", false));
                        // The crop size is the split size times 1000, as a string. Example: 4000
                        // gives "4000000".
                        aFilterItem.Params.Add(new FilterParam(new Guid("4ca841f5-9677-4d23-b0bc-d033bb96d8a4"), (this.mSplitFileSize * 1000).ToString(), "ESF_CropSize", "", false));
                    }
                    else
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("4ca841f6-9677-4d23-b0bc-d033bb96d8a4"), mOutputFile, "ESF_FileName", "", true));
                    }
                    break;
                // Bitrate parameters are added only when VideoBitRateAvg is not int.MinValue,
                // which acts as "not set". Minimum and maximum are added only for variable bitrate
                // and when they are set themselves.
                case "00098205-76cc-497e-98a1-6ef10d0bf26c":
                    if (this.mVideoBitRateAvg != int.MinValue)
                    {
                        // For this id, variable bitrate maps to mode "0" and constant to "1"; the
                        // other encoder ids below use different mappings.
                        aFilterItem.Params.Add(new FilterParam(new Guid("cd701824-5f65-4520-8db0-26548212808c"), mVariableBitRate ? "0" : "1", "EMC_BITRATE_MODE"));
                        // Rates are kept in kbit/s and passed multiplied by 1000. Example: 2000
                        // becomes "2000000".
                        aFilterItem.Params.Add(new FilterParam(new Guid("bdd50372-38e2-4a26-ba15-482b70ee136c"), (this.mVideoBitRateAvg * 1000).ToString(), "EMC_BITRATE_AVG"));
                        if (mVariableBitRate && mVideoBitRateMin != int.MinValue)
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("38a26df5-d04e-4931-bbc2-19097f812069"), (this.mVideoBitRateMin * 1000).ToString(), "EMC_BITRATE_MIN"));
                        }
                        if (mVariableBitRate && mVideoBitRateMax != int.MinValue)
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("51eb9a74-b317-4fbb-832b-ca5c2daa193f"), (this.mVideoBitRateMax * 1000).ToString(), "EMC_BITRATE_MAX"));
                        }
                    }
                    break;
                // These two ids receive the MP4 mux output format and, for the iPod, SonyPSP or
                // ISMA compatibility modes, the matching enable flag. Nothing is added without an
                // MP4 mux configurator.
                case "0755fd77-c79a-4ed3-9e2b-8f90b1496510":
                case "b4633ea7-2795-4120-8db1-55a3b1510b61":
                    if(this.mMp4MuxConfigurator != null)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("67f699ae-4856-4292-99f1-bb6fdb596e43"), this.mMp4MuxConfigurator.Format.ToString(), "MP4Mux_OutputFormat"));

                        if(this.mMp4MuxConfigurator.CompatibilityMode == Mp4CompatibilityMode.iPod)
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("7feed62e-7300-4c84-8bc2-d342ec15acb0"), "1", "MP4Mux_EnableiPod"));
                        }
                        else if(this.mMp4MuxConfigurator.CompatibilityMode == Mp4CompatibilityMode.SonyPSP)
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("06b6f55b-8f2f-4308-9bc7-4b6448e7b322"), "1", "MP4Mux_EnableSonyPSP"));
                        }
                        else if(this.mMp4MuxConfigurator.CompatibilityMode == Mp4CompatibilityMode.ISMA)
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("9e350c55-309f-482a-a65d-b372324709ce"), "1", "MP4Mux_EnableISMA"));
                        }
                    }
                    break;
                // A preset is chosen from the MP4 compatibility mode: 15 for iPod, 16 for SonyPSP,
                // 8 for any other mode. Bitrates follow when the average is set.
                case "4d6d1e58-d8c4-47b4-b968-836f443aac90":
                case "5294b79e-9e25-4205-80a5-c6898294329a":
                    if (this.mMp4MuxConfigurator != null)
                    {
                        if (this.mMp4MuxConfigurator.CompatibilityMode == Mp4CompatibilityMode.iPod)
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("0d6239bd-e7dc-4ddb-ab8d-c21e8afda71c"), "15", "EMC_Preset", "Apple_iPod"));
                        }
                        else if (this.mMp4MuxConfigurator.CompatibilityMode == Mp4CompatibilityMode.SonyPSP)
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("0d6239bd-e7dc-4ddb-ab8d-c21e8afda71c"), "16", "EMC_Preset", "Sony_PSP"));
                        }
                        else
                        {
                            aFilterItem.Params.Add(new FilterParam(new Guid("0d6239bd-e7dc-4ddb-ab8d-c21e8afda71c"), "8", "EMC_Preset", "ASP_L4"));
                        }
                    }
                    if (this.mVideoBitRateAvg != int.MinValue)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("cd701824-5f65-4520-8db0-26548212808c"), mVariableBitRate ? "1" : "0", "EMC_BITRATE_MODE"));
                        aFilterItem.Params.Add(new FilterParam(new Guid("bdd50372-38e2-4a26-ba15-482b70ee136c"), (this.mVideoBitRateAvg * 1000).ToString(), "EMC_BITRATE_AVG"));
                        // The maximum is 1.3 times the average, rounded. Example: 2000 kbit/s
                        // gives "2600000".
                        aFilterItem.Params.Add(new FilterParam(new Guid("51eb9a74-b317-4fbb-832b-ca5c2daa193f"), Math.Round(this.mVideoBitRateAvg * 1.3 * 1000).ToString(), "EMC_BITRATE_MAX"));
                    }
                    break;
                // For this id the bitrate mode is always sent: "2" for variable, "0" for constant.
                // Buffer size and maximum are sent only for variable bitrate, and the average is
                // sent whenever it is set.
                case "89e38862-6553-4936-9202-d6aaf66e96cb":
                    aFilterItem.Params.Add(new FilterParam(new Guid("cd701824-5f65-4520-8db0-26548212808c"), mVariableBitRate ? "2" : "0", "EMC_BITRATE_MODE"));
                    if (mVariableBitRate)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("76b17fda-a1da-45a3-b50e-4a2a2b35d108"), (8000000).ToString(), "EH264VE_bit_rate_buffer_size"));
                        lHelper = 8000000;
                        // The maximum is at least 8000000. When twice the average is larger, twice
                        // the average is used, scaled by 1000 as elsewhere.
                        // Example: an average of 5000 gives 10000000.
                        if ((this.mVideoBitRateAvg * 2 * 1000) > lHelper)
                        {
                            lHelper = this.mVideoBitRateAvg * 2 * 1000;
                        }
                        aFilterItem.Params.Add(new FilterParam(new Guid("51eb9a74-b317-4fbb-832b-ca5c2daa193f"), Math.Round(lHelper).ToString(), "EMC_BITRATE_MAX"));
                    }
                    if (this.mVideoBitRateAvg != int.MinValue)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("bdd50372-38e2-4a26-ba15-482b70ee136c"), (this.mVideoBitRateAvg * 1000).ToString(), "EMC_BITRATE_AVG"));
                    }
                    // Any graph that creates this encoder forces a garbage collection when
                    // disposed.
                    this.mCollectOnDispose = true;
                    break;
                // Size parameters are added only when OutputSize is not empty. Aspect handling
                // follows ResizeMode: Stretch sends 0 and 0, KeepAspectRatio sends 1 and appendix
                // mode 2, and any other mode adds nothing.
                case "beb7ffe8-37ba-4849-ae26-7a10ef20a303":
                    if (this.mOutputSize != Size.Empty)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("a68f13f1-cc33-436a-bcbf-0a5c95ebe27f"), "1", "ImScaler_ResizeImage"));
                        aFilterItem.Params.Add(new FilterParam(new Guid("04b86b7e-c04b-448f-bff5-2a50f1945acd"), this.mOutputSize.Width.ToString(), "ImScaler_DestWidth"));
                        aFilterItem.Params.Add(new FilterParam(new Guid("32a5e96d-2ac3-4d46-bf70-431bee62df35"), this.mOutputSize.Height.ToString(), "ImScaler_DestHeight"));
                    }
                    switch (this.mResizeMode)
                    {
                        case EVPFResizeMode.Stretch:
                            aFilterItem.Params.Add(new FilterParam(new Guid("5ce39f30-35b9-4953-a23a-0fa6b1f356d1"), Convert.ToInt32(false).ToString(), "ImScaler_SetAspectRatio"));
                            aFilterItem.Params.Add(new FilterParam(new Guid("e0cac972-450e-44ae-9825-bc6e2448cd67"), "0", "ImScaler_ApendixMode"));
                            break;
                        case EVPFResizeMode.KeepAspectRatio:
                            aFilterItem.Params.Add(new FilterParam(new Guid("5ce39f30-35b9-4953-a23a-0fa6b1f356d1"), Convert.ToInt32(true).ToString(), "ImScaler_SetAspectRatio"));
                            aFilterItem.Params.Add(new FilterParam(new Guid("e0cac972-450e-44ae-9825-bc6e2448cd67"), "2", "ImScaler_ApendixMode"));
                            break;
                    }
                    break;
                // The HD scaler is configured entirely through the HD configurator rather than
                // through parameters.
                case "925721af-fbbe-4b9d-8e07-3ecf8a9563c0":
                    aFilterItem.Configurator = mHDConfigurator;
                    break;
                // The output file is always passed. A split size switches writer mode and split
                // output to 1 and passes the size unchanged as a string, without the 1000 factor
                // used for the crop size above.
                case "2be4d180-6f2e-4b3a-b0bd-e880917238dc":
                    aFilterItem.Params.Add(new FilterParam(new Guid("55627137-036f-49f0-a7f3-80542a0f0d7e"), mOutputFile, "OutputFile", "", true));




                    if (this.mSplitFileSize != 0)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("5e7128dc-c69d-4ffc-99a8-3d2365a8ff32"), "1", "Writer Mode", "", true));
                        aFilterItem.Params.Add(new FilterParam(new Guid("4afefe74-e1a7-48cb-9c20-daf34aa1f459"), "1", "Split Output", "", true));
                        aFilterItem.Params.Add(new FilterParam(new Guid("e65a7eb7-7fb9-491c-9326-8e101abe204c"), this.mSplitFileSize.ToString(), "Split Size", "", true));
                    }
                    else
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("5e7128dc-c69d-4ffc-99a8-3d2365a8ff32"), "0", "Writer Mode", "", true));
                        aFilterItem.Params.Add(new FilterParam(new Guid("4afefe74-e1a7-48cb-9c20-daf34aa1f459"), "0", "Split Output", "", true));
                    }
                    break;
                // A new ASF writer configurator is built on each call with the current output file
                // and WmProfile.
                case "7c23220e-55bb-11d3-8b16-00c04fb6bd3d":
                    lAsfConfigurator = new WMAsfWriterConfigurator();
                    lAsfConfigurator.OutputFile = mOutputFile;
                    lAsfConfigurator.WmProfile = mWmProfile;
                    aFilterItem.Configurator = lAsfConfigurator;
                    break;
                // The audio bitrate, channel count and sample rate are passed as they are,
                // followed by a default audio compressor configurator.
                case "0973ee46-d2ae-4e35-b3f6-481912f2db9e":
                    aFilterItem.Params.Add(new FilterParam(new Guid("4c3b22c6-1e20-418f-8df5-39f4e34563d8"), this.mAudioBitRate.ToString(), "Audio_BitRate"));
                    aFilterItem.Params.Add(new FilterParam(new Guid("b28c18f0-7048-487c-b208-793c60a20cb1"), this.mAudioChannels.ToString(), "Audio_Channels"));
                    aFilterItem.Params.Add(new FilterParam(new Guid("54085eef-201c-483b-8251-778fbfc60504"), this.mAudioSampleRate.ToString(), "Audio_Sample_Rate"));


                    aFilterItem.Configurator = new AudioCompressorConfigurator();
                    break;
                // This id gets an MP3 audio compressor configurator and no parameters.
                case "33d9a761-90c8-11d0-bd43-00a0c911ce86":
                    aFilterItem.Configurator = new MP3AudioCompressorConfigurator();
                    break;

                // The quality is passed only when VideoQuality is not int.MinValue.
                case "778590b1-ac64-4247-bedd-3dbce7a7aad0":
                    if (this.mQuality != int.MinValue)
                    {
                        aFilterItem.Params.Add(new FilterParam(new Guid("f2950610-2726-49c7-b525-9032a6217649"), this.mQuality.ToString(), "Qulity"));

                    }
                    break;
                default:
                    break;
            }

            // Creation itself is left to the base class, which receives the item with all
            // parameters and configurators added above.
            return base.CreateFilter(aFilterItem);

        }
    }
}
