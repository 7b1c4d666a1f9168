namespace Garleza.Devices 
{
    using System;
    using Microsoft.VisualC;
    using Garleza.Utilities;

    /// <summary>
    /// A timecode is kept as a frame rate, a fractional frame and a whole frame count, not as
    /// hours, minutes and seconds fields.
    /// </summary>
    [MiscellaneousBits(1)]
	public class TIMECODE
	{
		public tFrameRates frameRate;
		public short frameFract;
		public Int32 frames;
	};

    /// <summary>
    /// Pairs a timecode with a tick value, user data and flags taken at the same moment.
    /// </summary>
    [MiscellaneousBits(1)]   
	public class TimecodeSample
	{
		public Int64 tick;
		public TIMECODE timecode;
		public Int32 user;
		public tTimecodeFlags flags;
	};
    
    /// <summary>Summary description for ExtTransport.</summary>
    public sealed partial class ExtTransport : System.IDisposable
    {
        private bool bDisposed = false;
        protected unsafe IAMExtTransport* m_pExtTransport = null;

        public static unsafe implicit operator IAMExtTransport* (ExtTransport extTransport)
        {
            return extTransport.m_pExtTransport;
        }

        internal unsafe ExtTransport(IAMExtTransport* extTransport)
        {
            m_pExtTransport = extTransport;
        }

        /// <summary>The transport's mode: play, stop, freeze, wind and so on.</summary>
        public unsafe tModes Mode
        {
            get
            {
                int mode;
                m_pExtTransport->get_Mode(out mode);
                return (tModes)mode;
            }
            set
            {
                m_pExtTransport->put_Mode((int)value);
            }
        }

        public unsafe void Dispose()
        {
            if (!bDisposed)
            {
                m_pExtTransport = null;
                bDisposed = true;
            }
        }
        
	    /// <summary>
	    /// Each channel takes its own bit, so channels can be combined with OR; for example Audio1
	    /// | Audio3 is 0x5. AudioALL sits at 0x10000000, above the 24 channel bits, so it never
	    /// overlaps a single channel.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tAudioChannels
	    {
		    Audio1                       = 0x1,      /* First audio channel        */
		    Audio2                       = 0x2,      /* Second audio channel       */
		    Audio3                       = 0x4,      /* Third audio channel        */
		    Audio4                       = 0x8,      /* Fourth audio channel       */
		    Audio5                       = 0x10,     /* Fifth audio channel        */
		    Audio6                       = 0x20,     /* Sixth audio channel        */
		    Audio7                       = 0x40,     /* Seventh audio channel      */
		    Audio8                       = 0x80,     /* Eighth audio channel       */
		    Audio9                       = 0x100,    /* Ninth audio channel        */
		    Audio10                      = 0x200,    /* Tenth audio channel        */
		    Audio11                      = 0x400,    /* Eleventh audio channel     */
		    Audio12                      = 0x800,    /* Twelfth audio channel      */
		    Audio13                      = 0x1000,   /* Thirteenth audio channel   */
		    Audio14                      = 0x2000,   /* Fourteenth audio channel   */
		    Audio15                      = 0x4000,   /* Fifteeth audio channel     */
		    Audio16                      = 0x8000,   /* Sixteenth audio channel    */
		    Audio17                      = 0x00010000, /* Seventeenth audio c. */
		    Audio18                      = 0x00020000, /* Eighteenth audio channel   */
		    Audio19                      = 0x00040000, /* Nineteenth audio channel   */
		    Audio20                      = 0x00080000, /* Twentieth audio channel    */
		    Audio21                      = 0x00100000, /* Twentyfirst audio channel  */
		    Audio22                      = 0x00200000, /* Twentysecond audio channel */
		    Audio23                      = 0x00400000, /* Twentythird audio channel  */
		    Audio24                      = 0x00800000, /* Twentyfourth audio channel */
		    AudioALL                     = 0x10000000  /* All audio channels         */
	    }
	
	    /// <summary>
	    /// These are separate parameter codes, not bits. Combining two of them with OR gives a
	    /// value that matches no member, so pass them one at a time.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tAudioParams
	    {
		    TransAudioEnableOutput       = 0x1280,   /* Enable audio output?       */
		    TransAudioEnableRecord       = 0x1282,   /* Enable audio record?       */
		    TransAudioEnableSelsync      = 0x1283,   /* Enable selsync?            */
		    TransAudioSetMonitor         = 0x1285,   /* Set monitor stream         */
		    TransAudioSetSource          = 0x1284    /* Set playback audio source  */
	    }
	
	    /// <summary>
	    /// Capability codes are consecutive IDs for querying one capability at a time; despite the
	    /// Flags attribute, they are not meant to be combined.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tCapabilities
	    {
		    CanEject                     = 0x1064,   /* Has eject?           */ 
		    CanBumpPlay                  = 0x1065,   /* Can bump play?       */ 
		    CanPlayBackwards             = 0x1066,   /* Can backplay?        */ 
		    CanSetEE                     = 0x1067,   /* Can switch E-E?      */ 
		    CanSetPB                     = 0x1068,   /* Can switch P-B?      */ 
		    CanDelayVideoIn              = 0x1069,   /* Can delay video in?  */ 
		    CanDelayVideoOut             = 0x106A,   /* Can delay video out? */ 
		    CanDelayAudioIn              = 0x106B,   /* Can delay audio in?  */ 
		    CanDelayAudioOut             = 0x106C,   /* Can delay audio out? */ 
		    NeedsTbc                     = 0x1071,   /* Needs dropout comp.? */ 
		    NeedsCueing                  = 0x1072,   /* Needs precue?        */ 
		    CanInsert                    = 0x1073,   /* Can insert?          */ 
		    CanAssemble                  = 0x1074,   /* Can assemble?        */ 
		    FieldStep                    = 0x1075,   /* Can field step?      */ 
		    CanDetectLength              = 0x1077,   /* Has length timer?    */ 
		    CanFreeze                    = 0x1078,   /* Can freeze?          */ 
		    HasTuner                     = 0x1079,   /* Has tuner?           */ 
		    HasTimer                     = 0x107A,   /* Can set timer?       */ 
		    HasClock                     = 0x107B,   /* Has media clock?     */ 
		    MultipleEdits                = 0x1326,   /* Multiple edits?      */ 
		    IsMaster                     = 0x1327    /* Acting as master     */ 
	    }

	    [System.FlagsAttribute()]
	    public enum tMediaStates
	    {
		    MediaSpinUp                  = 0x1082,   /* Media spinup required     */ 
		    MediaSpinDown                = 0x1083,   /* Media spindown required   */ 
		    MediaUnload                  = 0x1084    /* Media unload required     */ 
	    }
	
	    /// <summary>
	    /// A transport mode is a single code that selects one mode. The values are not ordered by
	    /// meaning, so the fastest and slowest shuttle codes interleave: 0x13A5 fast forward,
	    /// 0x13A6 slow forward, 0x13A7 fast reverse, 0x13A8 slow reverse.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tModes
	    {
		    PlayMode                     = 0x10C8,   /* Play forward-timed        */ 
		    StopMode                     = 0x10C9,   /* Stop (halt)               */ 
		    FreezeMode                   = 0x10CA,   /* Freeze (pause)            */ 
		    ThawMode                     = 0x10CB,   /* Thaw (un-pause)           */ 
		    FFMode                       = 0x10CC,   /* Fast-forward tape         */ 
		    RewMode                      = 0x10CD,   /* Rewind tape               */ 
		    RecordMode                   = 0x10CE,   /* Record                    */ 
		    RecordStrobeMode             = 0x10CF,   /* Record strobe             */ 
		    StepFwdMode                  = 0x10D0,   /* Step-forward N fields     */ 
		    RecordFreezeMode             = 0x1328,   /* Record freeze             */ 
		    StepRevMode                  = 0x1329,   /* Step-reverse N fields     */ 
		    ShuttleMode                  = 0x10D1,   /* Shuttle at specified rate */ 
		    DevEditCueMode               = 0x10D2,   /* Cuemode timecode          */ 
		    DevLinkOnMode                = 0x1118,   /* Link ON (addr->LTC reader)*/ 
		    DevLinkOffMode               = 0x1119,   /* Link OFF                  */ 
		    PlayFastestFwdMode           = 0x13A5,   /* Fastest Fwd play (shut)   */ 
		    PlayFastestRevMode           = 0x13A7,   /* Fastest Rev play (shut)   */  
		    PlaySlowestFwdMode           = 0x13A6,   /* Slowest Fwd play (shut)   */ 
		    PlaySlowestRevMode           = 0x13A8    /* Slowest Rev play (shut)   */
	    }

	    /// <summary>
	    /// Picks what the deck outputs while stopped. Only one mode applies at a time.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tOutputModes
	    {
		    E2E                          = 0x1277,   /* Input->output while stopped */ 
		    Playback                     = 0x1278,   /* Tape->output while stopped  */ 
		    Off                          = 0x1279    /* Black to output while stopped */
	    }

	    [System.FlagsAttribute()]
	    public enum tRecordFormats
	    {
		    EP                           = 0x122E,   /* Extended Play         */ 
		    LP                           = 0x122D,   /* Long Play             */
		    SP                           = 0x122C    /* Standard Play         */ 
	    }
	    
	    [System.FlagsAttribute()]
	    public enum tSignals
	    {
		    Signal_MPEG2TS               = 0x13B2,   /* MPEGTS signal         */
		    Signal_525_60_SD             = 0x13AE,   /* 525/60 SD signal      */
		    Signal_525_60_SDL            = 0x13AF,   /* 525/60 SDL signal     */ 
		    Signal_625_50_SD             = 0x13B0,   /* 625/50 SD signal      */ 
		    Signal_625_50_SDL            = 0x13B1    /* 625/50 SDL signal     */
	    }

	    /// <summary>
	    /// Each code names which speed limit to query, not a speed value. The variable and shuttle
	    /// minimums sit in the 0x132x range, apart from the maximums.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tSpeedFlags
	    {
		    FwdVariableMax               = 0x106D,   /* Maximum fwd var. speed */ 
		    FwdVariableMin               = 0x1320,   /* Minimum fwd var. speed */ 
		    RevVariableMax               = 0x106E,   /* Maximum rev var. speed */ 
		    RevVariableMin               = 0x1321,   /* Minimum rev var. speed */ 
		    FwdShuttleMax                = 0x1322,   /* Maximum fwd shuttle sp.*/ 
		    FwdShuttleMin                = 0x1323,   /* Minimum fwd shuttle sp.*/ 
		    RevShuttleMax                = 0x1324,   /* Maximum rev shuttle sp.*/
		    RevShuttleMin                = 0x1325    /* Minimum rev shuttle sp.*/
	    }

	    /// <summary>
	    /// Step sizes are exclusive choices. A 3:2 pulldown step covers a varying number of fields.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tStepUnits
	    {
		    StepField                    = 0x1231,   /* 1 field per step     */ 
		    StepFrame                    = 0x1232,   /* 1 frame per step     */ 
		    Step3_2Pulldown              = 0x1233    /* 3:2 frames per step  */ 
	    }

	    /// <summary>
	    /// Time formats are single codes. Only one format is active for a position value at a time.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tTimeFormats
	    {
		    MillisecondsFormat           = 0x121D,   /* Time in milliseconds   */ 
		    FramesFormat                 = 0x121E,   /* Time in frames         */ 
		    HMSFFormat                   = 0x1223,   /* Control track timecode */ 
		    TMSFFormat                   = 0x1224,   /* Timecode units         */ 
		    ReferenceTimeFormat          = 0x121F    /* REFERENCE_TIME format  */
	    }
        
	    [System.FlagsAttribute()]
	    public enum tTimeRefs
	    {
		    Timecode                     = 0x1226,   /* SMPTE timecode         */ 
		    ControlTrack                 = 0x1227,   /* Control timecode       */ 
		    Index                        = 0x1228,   /* Index mark             */ 
		    ATN                          = 0x13BE    /* ATN time               */
	    }
    }
    
    /// <summary>Summary description for TimecodeReader.</summary>
    public sealed partial class TimecodeReader : System.IDisposable
    {
        private bool bDisposed = false;
        protected unsafe IAMTimecodeReader* m_pTimecodeReader = null;

        public static unsafe implicit operator IAMTimecodeReader* (TimecodeReader timecodeReader)
        {
            return timecodeReader.m_pTimecodeReader;
        }

        public unsafe void Dispose()
        {
            if (!bDisposed)
            {
                m_pTimecodeReader = null;
                bDisposed = true;
            }
        }
        
	    /// <summary>
	    /// Selects one reader source. LastValue returns the last good timecode rather than a live
	    /// reading.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tSources
	    {
		    CT                           = 0x11A3,   /* CTL                   */
		    LTC                          = 0x11A1,   /* LTC                   */
		    VITC                         = 0x11A2,   /* VITC                  */ 
		    LastValue                    = 0x11A5    /* Last-good timecode    */ 
	    }
    }

    /// <summary>Summary description for TimecodeGenerator.</summary>
    public sealed partial class TimecodeGenerator : System.IDisposable
    {
        private bool bDisposed = false;
        protected unsafe IAMTimecodeGenerator* m_pTimecodeGenerator = null;

        public static unsafe implicit operator IAMTimecodeGenerator* (TimecodeGenerator timecodeGenerator)
        {
            return timecodeGenerator.m_pTimecodeGenerator;
        }

        public unsafe void Dispose()
        {
            if (!bDisposed)
            {
                m_pTimecodeGenerator = null;
                bDisposed = true;
            }
        }
        
	    /// <summary>
	    /// Reader and Free share their values with tSyncSources, so the same code means the same
	    /// source in both enums.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tReferenceSources
	    {
		    Reader                       = 0x119C,   /* LTC reader            */ 
		    Free                         = 0x119D    /* Free run              */
	    }

	    [System.FlagsAttribute()]
	    public enum tSyncSources
	    {
		    Video                        = 0x119B,   /* Video signal          */ 
		    Reader                       = 0x119C,   /* LTC reader            */
		    Free                         = 0x119D    /* Free run              */ 
	    }
	
	    [System.FlagsAttribute()]
	    public enum tTimecodeTypes
	    {
		    SMPTE_LTC                    = 0x1191,   /* SMPTE_LTC             */ 
		    SMPTE_VITC                   = 0x1192,   /* SMPTE_VITC            */ 
		    MidiQF                       = 0x1193,   /* MidiQF                */ 
		    MidiFull                     = 0x1194    /* MidiFull              */
	    }
    }

    /// <summary>Summary description for TimecodeDisplay.</summary>
    public sealed partial class TimecodeDisplay : System.IDisposable
    {
        private bool bDisposed = false;
        protected unsafe IAMTimecodeDisplay* m_pTimecodeDisplay = null;

        public static unsafe implicit operator IAMTimecodeDisplay* (TimecodeDisplay timecodeDisplay)
        {
            return timecodeDisplay.m_pTimecodeDisplay;
        }

        public unsafe void Dispose()
        {
            if (!bDisposed)
            {
                m_pTimecodeDisplay = null;
                bDisposed = true;
            }
        }
        
	    [System.FlagsAttribute()]
	    public enum tIntensity
	    {
		    High                         = 0x11B5,   /* High intensity */ 
		    Low                          = 0x11B6    /* Low intensity  */
	    }
	
	    /// <summary>
	    /// Horizontal and vertical positions use separate bit groups, so one of each can be
	    /// combined; for example Left | Bottom is 0x104.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tPositions
	    {
		    Left                         = 0x100,    /* Left position   */ 
		    Center                       = 0x200,    /* Center position */ 
		    Right                        = 0x400,    /* Right position  */ 
		    Top                          = 0x1,      /* Top position    */ 
		    Middle                       = 0x2,      /* Middle position */ 
		    Bottom                       = 0x4       /* Bottom position */
	    }
	
	    [System.FlagsAttribute()]
	    public enum tSizes
	    {
		    Small                        = 0x11AA,   /* Small size  */ 
		    Medium                       = 0x11AB,   /* Medium size */ 
		    Large                        = 0x11AC    /* Large size  */
	    }
	
	    /// <summary>
	    /// Chooses whether the display shows the reader's or the generator's timecode.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tSources
	    {
		    TCR                          = 0x11A7,   /* TCR         */ 
		    TCG                          = 0x11A8    /* TCG         */
        }
    }

    /// <summary>Summary description for Device.</summary>
    public class Device
    {
        #region Private Member Variables
        
        private unsafe IMoniker* m_pMoniker = null;
        private unsafe IAMExtDevice* m_pDevice = null;

        private string m_pDisplayName = null;
        private string m_pFriendlyName = null;
        private Guid m_DeviceClsid = Guid.Empty;
        protected ExtTransport m_pExtTransport = null;
        protected TimecodeReader m_pTimecodeReader = null;
        protected TimecodeGenerator m_pTimecodeGenerator = null;
        protected TimecodeDisplay m_pTimecodeDisplay = null;
        
        /// <summary>
        /// Holds the capture filter of this device and starts out empty.
        /// </summary>
        private Filter captureFilter = null;
        #endregion

        #region Conversion operators
        
        public static ExtTransport op_ExtTransport(Device device)
        {
            return device.m_pExtTransport;
        }

        public static TimecodeReader op_TimecodeReader(Device device)
        {
            return device.m_pTimecodeReader;
        }

        public static TimecodeGenerator op_TimecodeGenerator(Device device)
        {
            return device.m_pTimecodeGenerator;
        }

        public static TimecodeDisplay op_TimecodeDisplay(Device device)
        {
            return device.m_pTimecodeDisplay;
        }

        public ExtTransport ToExtTransport()
        {
            return Device.op_ExtTransport(this);
        }

        public TimecodeReader ToTimecodeReader()
        {
            return Device.op_TimecodeReader(this);
        }

        public TimecodeGenerator ToTimecodeGenerator()
        {
            return Device.op_TimecodeGenerator(this);
        }

        public TimecodeDisplay ToTimecodeDisplay()
        {
            return Device.op_TimecodeDisplay(this);
        }

        #endregion

        #region Properties

        public string DisplayName
        {
            get
            {
                return m_pDisplayName;
            }
        }

        public string FriendlyName
        {
            get
            {
                return m_pFriendlyName;
            }
        }

        public Guid CLSID
        {
            get
            {
                return m_DeviceClsid;
            }
        }

        #endregion

        /// <summary>The device registered under the display name; throws when there is none.</summary>
        public Device(string displayName)
        {
            unsafe
            {
                int hr = DirectShowNative.Com.MkParseDisplayName(displayName, out m_pMoniker);
                if (hr < 0)
                    throw new ApplicationException(String.Format(
                        "ERROR: Device can not be found.\n Error code is 0x{0:X}", hr));
                m_pDisplayName = displayName;
                m_pFriendlyName = m_pMoniker->ReadProperty("FriendlyName");
                m_DeviceClsid = new Guid(m_pMoniker->ReadProperty("CLSID"));
            }
        }

        /// <summary>
        /// The device's capture filter, bound on the first call; the transport control comes with
        /// it when the device has one. Null when the filter can not be bound.
        /// </summary>
        public Filter BindFilter()
        {
            unsafe
            {
                if (captureFilter == null)
                {
                    IBaseFilter* filter;
                    if (m_pMoniker->BindToObject(out filter) < 0)
                        return null;
                    captureFilter = new Filter(filter);

                    IAMExtTransport* extTransport;
                    if (DirectShowNative.Com.QueryInterface(filter, out extTransport) >= 0)
                        m_pExtTransport = new ExtTransport(extTransport);
                }
                return captureFilter;
            }
        }

	    [System.FlagsAttribute()]
	    public enum tCapabilities
	    {
		    CanRecord                    = 0x1001,   /* Can record              */ 
		    CanRecordStrobe              = 0x1002,   /* Can strobe record       */ 
		    HasAudio                     = 0x1003,   /* Has audio channel(s)    */ 
		    HasVideo                     = 0x1004,   /* Has video channel(s)    */ 
		    UsesFiles                    = 0x1005,   /* Is a file device        */ 
		    CanSave                      = 0x1006,   /* Can save to disk        */ 
		    TimecodeRead                 = 0x1019,   /* Is a timecode reader    */ 
		    TimecodeWrite                = 0x101A,   /* Is a timecode writer    */ 
		    CtltrkRead                   = 0x101B,   /* Reads ctl-track timecode*/ 
		    IndexRead                    = 0x101C,   /* Reads index marks       */ 
		    CanPreview                   = 0x1028,   /* CanPreview camera       */ 
		    CanMonitorSources            = 0x1029,   /* Can monitor sources     */ 
		    VideoInputs                  = 0x102B,   /* Video source selection  */ 
		    AudioInputs                  = 0x102C,   /* Audio source selection  */ 
		    NeedsCalibrating             = 0x102D    /* Device needs calibrate  */
	    }
	    
	    /// <summary>
	    /// Port numbers run from 1 upward as plain IDs, not bits: COM2 (0x03) is COM1 | Sim, so
	    /// these values must not be combined.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tPorts
	    {
		    DevPortSim                   = 0x01,     /* Simulated port        */ 
		    DevPortCOM1                  = 0x02,     /* COM1                  */ 
		    DevPortCOM2                  = 0x03,     /* COM2                  */ 
		    DevPortCOM3                  = 0x04,     /* COM3                  */ 
		    DevPortCOM4                  = 0x05,     /* COM4                  */ 
		    DevPortDiaq                  = 0x06,     /* DVS Wideband          */ 
		    DevPortARTI                  = 0x07,     /* Digital dubbing       */ 
		    DevPort1394                  = 0x08,     /* 1394 (Firewire)       */ 
		    DevPortUSB                   = 0x09      /* USB port              */
	    }
	    
	    [System.FlagsAttribute()]
	    public enum tPowerModes
	    {
		    DevPowerOn                   = 0x1032,   /* Power-on unit         */ 
		    DevPowerOff                  = 0x1033,   /* Power-off unit        */ 
		    DevPowerStandby              = 0x1034    /* Power-standby unit    */
	    }

	    /// <summary>
	    /// Rate codes are plain IDs. 29.97 has its own code rather than being derived from 30.
	    /// </summary>
	    [System.FlagsAttribute()]
        public enum tRates
	    {
		    Rate24                       = 0x1024,   /* 24-frame rate                */ 
		    Rate25                       = 0x1025,   /* 25-frame rate (PAL, SECAM)   */ 
		    Rate2997                     = 0x1026,   /* 29.97-frame rate             */ 
		    Rate30                       = 0x1027    /* 30-frame rate                */
	    }

	    [System.FlagsAttribute()]
	    public enum tSeekingAccuracy
	    {
		    SeekPerfect                  = 0x102F,   /* Perfect seeking          */ 
		    SeekFast                     = 0x1030,   /* Less accurate seeking    */ 
		    SeekSlow                     = 0x1031    /* Much less accurate       */
	    }
	    
	    [System.FlagsAttribute()]
	    public enum tSyncAccuracy
	    {
		    SynAccPrecise                = 0x1020,   /* Two-field accuracy       */ 
		    SynAccFrame                  = 0x1021,   /* One-frame accuracy       */ 
		    SynAccRough                  = 0x1022    /* Rough accuracy           */
	    }

	    /// <summary>
	    /// The device type is one code per device. Unknown is used for any device that is not
	    /// recognised.
	    /// </summary>
	    [System.FlagsAttribute()]
	    public enum tTypes
	    {
		    VCR                          = 0x1008,   /* Video cassette recorder */ 
		    LaserDisk                    = 0x1009,   /* Laser discs             */ 
		    ATR                          = 0x100A,   /* Audio tape recorders    */ 
		    DDR                          = 0x100B,   /* Hard disk recorders     */ 
		    ROUTER                       = 0x100C,   /* Routers, switchers etc. */ 
		    KEYER                        = 0x100D,   /* Titlers, character gens */ 
		    MIXER_VIDEO                  = 0x100E,   /* Video mixers            */     
		    DVE                          = 0x100F,   /* DVEs                    */ 
		    WIPEGEN                      = 0x1010,   /* Wipe generators         */ 
		    MixerAudio                   = 0x1011,   /* Audio mixers            */ 
		    CG                           = 0x1012,   /* Character generators    */ 
		    TBC                          = 0x1013,   /* Time base correctors    */ 
		    TCG                          = 0x1014,   /* Timecode generators     */ 
		    GPI                          = 0x1015,   /* General purpose        */ 
		    Joystick                     = 0x1016,   /* Joysticks               */ 
		    Keyboard                     = 0x1017,   /* Keyboards               */ 
		    Camera                       = 0x1384,   /* Video cameras           */ 
		    DHVS                         = 0x1386,   /* Distributed video servers */
		    Unknown                      = 0x1387    /* Unrecognized device     */
	    }
    }
}
