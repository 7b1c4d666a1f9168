/*
 * Drives an export-settings dialog through the IExportVideoView interface. Init fills the view's
 * lists (export formats filtered by SupportedVideoFormats, bitrate types, AVI compressors, stretch
 * modes) and then preselects entries from the loaded ConverterConfiguration and the user
 * configuration. The view calls the internal On... handlers as the user changes selections, and
 * these switch controls on or off depending on the chosen format. SaveConfiguration copies the
 * view's current values back into Config, creating it if absent, and ViewClosing disposes the
 * compressor devices the view lists. SupportedVideoFormats and View must be set before Init,
 * because Init reads both.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JalleTec.Media.Core.Base.Filter;
using JalleTec.Media.Core.Base.Utils;
using DirectShowLib;
using StreamCatcher.Config;
using StreamCatcher.Export.Controller;
using StreamCatcher.Export.Model;
using StreamCatcher.Main;
using StreamCatcher.Services;
using StreamCatcher.Services.UI;

namespace StreamCatcher.Export.Presenter
{
    /// <summary>
    /// Presenter state is the two format-specific default settings built in Init, the optional
    /// configuration to preselect from and save into, and the view; every user choice stays in the
    /// view until SaveConfiguration reads it back.
    /// </summary>
    public class ExportVideoPresenter
    {
        #region Private Attributes
        /// <summary>
        /// Defaults for the MPEG-1 and Flash formats, built from the user's VideoConfiguration in
        /// InitVideoSettings, which replaces any value assigned through the setters; UpdateBitrate
        /// pushes them into the view when one of these formats is chosen.
        /// </summary>
        JalleTec.Media.Core.Base.Utils.VideoSettings _mpeg1VideoSettings, _flashVideoSettings;
        /// <summary>
        /// Formats the caller allows; CreateExportFormats offers only these, in its own fixed order
        /// regardless of the array's order.
        /// </summary>
        VideoFormat[] _supportedVideoFormats;

        IExportVideoView _view;
        /// <summary>
        /// Configuration to preselect from and to save into; may be null, in which case
        /// preselection falls back to first or existing selections and SaveConfiguration creates a
        /// new one.
        /// </summary>
        ConverterConfiguration _config;
        #endregion

        #region Getter/Setter
        public JalleTec.Media.Core.Base.Utils.VideoSettings Mpeg1VideoSettings
        {
            get { return _mpeg1VideoSettings; }
            set { _mpeg1VideoSettings = value; }
        }

        public JalleTec.Media.Core.Base.Utils.VideoSettings FlashVideoSettings
        {
            get { return _flashVideoSettings; }
            set { _flashVideoSettings = value; }
        }

        public VideoFormat[] SupportedVideoFormats
        {
            get { return _supportedVideoFormats; }
            set { _supportedVideoFormats = value; }
        }

        public IExportVideoView View
        {
            get { return _view; }
            set { _view = value; }
        }

        public ConverterConfiguration Config
        {
            get { return _config; }
            set { _config = value; }
        }
        #endregion

        #region Constructor
        public ExportVideoPresenter()
        {
        }
        #endregion

        #region Public Member
        /// <summary>
        /// InitVideoSettings runs first so the defaults exist before any format handling reads
        /// them, and the lists must be in the view before PreselectSettings picks items from them.
        /// </summary>
        public void Init()
        {
            InitVideoSettings();

            // added items to controls
            _view.ExportFormats = CreateExportFormats();
            _view.BitrateTypes = CreateBitrateTypeItems();
            // Compressor lists come from the global video and audio configurations; ViewClosing
            // disposes the devices of these items.
            _view.VideoCompressors = VideoConfiguration.GetInstance().GetAVICompressors();
            _view.AudioCompressors = AudioConfiguration.GetInstance().GetAVICompressors();
            _view.StretchModes = CreateStretchModes();

            PreselectSettings();
        }

        private void InitVideoSettings()
        {
            // create video settings
            VideoConfiguration vc = UserConfiguration.GetInstance().VideoConfiguration;
            // MPEG-1 is fixed to constant bitrate here; only the min/avg/max values come from the
            // user's saved configuration.
            _mpeg1VideoSettings = new JalleTec.Media.Core.Base.Utils.VideoSettings();
            _mpeg1VideoSettings.VideoFormat = VideoFormat.MPEG1VideoCD;
            _mpeg1VideoSettings.BitrateType = BitrateType.CBR;
            _mpeg1VideoSettings.BitrateAverage = vc.MPEG1BitrateAvg;
            _mpeg1VideoSettings.BitrateMaximum = vc.MPEG1BitrateMax;
            _mpeg1VideoSettings.BitrateMinimum = vc.MPEG1BitrateMin;


            // Flash uses a single quality value instead of bitrates.
            _flashVideoSettings = new JalleTec.Media.Core.Base.Utils.VideoSettings();
            _flashVideoSettings.VideoFormat = VideoFormat.FlashVideo;
            _flashVideoSettings.Quality = vc.FlvQuality;
        }

        /// <summary>
        /// Builds the format list in a fixed order (MPEG-1, FLV, AVI, WMV, Keep, MP3, WAV), adding
        /// each only when its VideoFormat is in SupportedVideoFormats. For example, supported {WAV,
        /// FlashVideo} yields [FLV, WAV]. Supported formats outside these seven are not offered.
        /// </summary>
        private List<ExportFormat> CreateExportFormats()
        {
            List<ExportFormat> retVal = new List<ExportFormat>();
            // Copied into a list only for Contains; duplicate entries in the array still add each
            // format at most once.
            List<VideoFormat> supportedFormats = new List<VideoFormat>(_supportedVideoFormats);

            if (supportedFormats.Contains(VideoFormat.MPEG1VideoCD))
            {
                retVal.Add(ExportFormat.CreateExportFormatMPG1());
            }
            if (supportedFormats.Contains(VideoFormat.FlashVideo))
            {
                retVal.Add(ExportFormat.CreateExportFormatFLV());
            }

            if (supportedFormats.Contains(VideoFormat.AVI_DV))
            {
                retVal.Add(ExportFormat.CreateExportFormatAVI());
            }
            if (supportedFormats.Contains(VideoFormat.WM8MBit))
            {
                retVal.Add(ExportFormat.CreateExportFormatWMV());
            }

            if (supportedFormats.Contains(VideoFormat.Keep))
            {
                retVal.Add(ExportFormat.CreateExportFormatKeep());
            }

            if (supportedFormats.Contains(VideoFormat.MP3))
            {
                retVal.Add(ExportFormat.CreateExportFormatAudioExtract_Mp3());
            }

            if (supportedFormats.Contains(VideoFormat.WAV))
            {
                retVal.Add(ExportFormat.CreateExportFormatAudioExtract_WAV());
            }

            return retVal;
        }

        /// <summary>
        /// CBR comes first, so PreselectSettings and UpdateBitrate default to CBR.
        /// </summary>
        private List<BitrateTypeItem> CreateBitrateTypeItems()
        {

            return new List<BitrateTypeItem>(new BitrateTypeItem[] {
            new BitrateTypeItem(BitrateType.CBR), new BitrateTypeItem(BitrateType.VBR)});
        }

        /// <summary>
        /// Only KeepRatio and Linear are offered, so a configuration set to adaptive resizing finds
        /// no item in PreselectStretchModes and falls back to the first entry, KeepRatio.
        /// </summary>
        private List<StretchModeItem> CreateStretchModes()
        {
            return new List<StretchModeItem>(new StretchModeItem[]{
            new StretchModeItem(StretchMode.KeepRatio), new StretchModeItem(StretchMode.Linear)});
        }

        /// <summary>
        /// Picks the initial selections after the lists are filled; the bitrate type is always the
        /// first entry (CBR), whatever the configuration holds.
        /// </summary>
        public void PreselectSettings()
        {
            PreselectExportFormat();

            if (_view.BitrateTypes.Count > 0)
            {
                _view.BitrateType = _view.BitrateTypes[0];
            }

            PreselectCompressors();

            PreselectStretchModes();
        }

        /// <summary>
        /// Chooses the offered format whose VideoFormat equals the configured one. With no
        /// configuration, or a configured format not offered, the view keeps its current selection,
        /// or the first offered format is selected if it has none.
        /// </summary>
        private void PreselectExportFormat()
        {
            foreach (ExportFormat item in _view.ExportFormats)
            {
                if (_config != null && _config.VideoSettings.VideoFormat == item.Format)
                {
                    _view.ExportFormat = item;
                    break;
                }
            }
            if (_view.ExportFormat == null)
            {
                _view.ExportFormat = _view.ExportFormats[0];
            }
        }

        /// <summary>
        /// Compares the user's default compressor names with each device item's ToString text and
        /// selects the first exact match; a null setting or no match leaves the view's selection
        /// untouched. Both defaults, video and audio, are read from VideoConfiguration.
        /// </summary>
        private void PreselectCompressors()
        {
            string vSetting = UserConfiguration.GetInstance().VideoConfiguration.DefaultVideoCompressor;
            if (vSetting != null)
            {
                foreach (JalleTec.Media.Core.Base.Utils.DsDeviceItem item in _view.VideoCompressors)
                {
                    if (item.ToString() == vSetting)
                    {
                        _view.VideoCompressor = item;
                        break;
                    }
                }
            }

            string aSetting = UserConfiguration.GetInstance().VideoConfiguration.DefaultAudioCompressor;
            if (aSetting != null)
            {
                foreach (JalleTec.Media.Core.Base.Utils.DsDeviceItem item in _view.AudioCompressors)
                {
                    if (item.ToString() == aSetting)
                    {
                        _view.AudioCompressor = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the configured EVPFResizeMode to the matching stretch item.
        /// </summary>
        private void PreselectStretchModes()
        {
            if (_config != null && _config.VideoSettings != null)
            {
                foreach (StretchModeItem item in _view.StretchModes)
                {
                    if ((item.StretchMode == StretchMode.KeepRatio && _config.VideoSettings.ResizeMode == EVPFResizeMode.ESizeKeepingAspectRatio) ||
                        (item.StretchMode == StretchMode.Linear && _config.VideoSettings.ResizeMode == EVPFResizeMode.ELinearResizing) ||
                        (item.StretchMode == StretchMode.Adaptiv && _config.VideoSettings.ResizeMode == EVPFResizeMode.EAdaptiveResizing))
                    {
                        _view.StretchMode = item;
                        break;
                    }
                }
            }

            // Runs after the loop even when a match was found, but only acts while nothing is
            // selected.
            if (_view.StretchMode == null && _view.StretchModes.Count > 0)
            {
                _view.StretchMode = _view.StretchModes[0];
            }
        }

        /// <summary>
        /// Makes every optional control group visible so HideUnneccesaryControls starts from a
        /// known state; otherwise groups hidden for a previous format would stay hidden.
        /// </summary>
        private void ShowAllControlls()
        {
            _view.ShowQuality = _view.ShowStretchMode = _view.ShowBitrates = _view.ShowCompressors = _view.ShowProfiles = _view.ShowResolutions = true;
        }

        /// <summary>
        /// If no bitrate type is selected, the first entry is selected so the VBR test below has a
        /// value. MPEG-1 gets its default min/avg/max, with the last argument true only under VBR;
        /// Flash gets its default quality; other formats leave the view's values as they are.
        /// </summary>
        private void UpdateBitrate(ExportFormat format)
        {
            BitrateTypeItem bitrateType = _view.BitrateType;
            if (bitrateType == null)
            {
                _view.BitrateType = _view.BitrateTypes[0];
            }
            switch (format.Format)
            {
                case VideoFormat.MPEG1VideoCD:
                    _view.SetBitrate(_mpeg1VideoSettings.BitrateMinimum, _mpeg1VideoSettings.BitrateAverage, _mpeg1VideoSettings.BitrateMaximum, true, _view.BitrateType.BitrateType == BitrateType.VBR);
                    break;
                case VideoFormat.FlashVideo:
                    _view.SetQuality(_flashVideoSettings.Quality);
                    break;
            }
        }

        /// <summary>
        /// Handles a format change: show all groups, load the format's resolutions and profiles and
        /// select the first of each, push default bitrate or quality, then hide what the format
        /// does not use. A format with null or empty resolution or profile lists leaves the view's
        /// previous lists in place.
        /// </summary>
        internal void OnExportMediumChanged(ExportFormat exportFormat)
        {
            if (exportFormat == null) return;

            ShowAllControlls();

            if (exportFormat.Resolutions != null && exportFormat.Resolutions.Count > 0)
            {
                _view.Resolutions = exportFormat.Resolutions;
                _view.Resolution = exportFormat.Resolutions[0];
            }

            if (exportFormat.Profiles != null && exportFormat.Profiles.Count > 0)
            {
                _view.Profiles = exportFormat.Profiles;
                _view.Profile = exportFormat.Profiles[0];
            }
            UpdateBitrate(exportFormat);
            HideUnneccesaryControls(exportFormat);
            // Stretch mode ends up hidden for every format, whatever HideUnneccesaryControls left
            // visible.
            _view.ShowStretchMode = false;
        }

        /// <summary>
        /// Hides groups per format after ShowAllControlls made them all visible. Keep, MP3 and WAV
        /// hide all six groups, while formats not listed here (for example WM5 to WM10 and the MP4
        /// formats) keep every group visible.
        /// </summary>
        private void HideUnneccesaryControls(ExportFormat exportFormat)
        {
            switch (exportFormat.Format)
            {
                case VideoFormat.Keep:
                    _view.ShowQuality = _view.ShowBitrates = _view.ShowResolutions = _view.ShowCompressors = _view.ShowProfiles = _view.ShowStretchMode = false;
                    break;

                case VideoFormat.MP3:
                    _view.ShowQuality = _view.ShowBitrates = _view.ShowResolutions = _view.ShowCompressors = _view.ShowProfiles = _view.ShowStretchMode = false;
                    break;

                case VideoFormat.WAV:
                    _view.ShowQuality = _view.ShowBitrates = _view.ShowResolutions = _view.ShowCompressors = _view.ShowProfiles = _view.ShowStretchMode = false;
                    break;

                case VideoFormat.FlashVideo:
                    _view.ShowBitrates = _view.ShowCompressors = _view.ShowProfiles = false;
                    break;

                case VideoFormat.WM8MBit:
                    _view.ShowQuality = _view.ShowResolutions = _view.ShowCompressors = _view.ShowBitrates = false;
                    break;
                case VideoFormat.MPEG1VideoCD:
                    _view.ShowQuality = _view.ShowCompressors = _view.ShowProfiles = false;
                    break;
                case VideoFormat.SVCD:
                    _view.ShowCompressors = _view.ShowBitrates = _view.ShowProfiles = _view.ShowQuality = false;
                    break;
                case VideoFormat.AVI_DV:
                    _view.ShowBitrates = _view.ShowProfiles = _view.ShowQuality = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Applies only to WM5/7/9/10 and the MP4 formats, and reads the view's current profile
        /// rather than the argument. A ResolutionBitrateProfile with a negative Bitrate lets the
        /// user enter a bitrate; a non-negative value means the profile fixes it, so the bitrate
        /// group is hidden. Other formats or profile types leave visibility unchanged.
        /// </summary>
        internal void OnProfileChanged(IProfile iProfile)
        {
            if (_view.ExportFormat != null)
            {
                switch (_view.ExportFormat.Format)
                {
                    case VideoFormat.WM5:
                    case VideoFormat.WM7:
                    case VideoFormat.WM9:
                    case VideoFormat.WM10:
                    case VideoFormat.HDMP4:
                    case VideoFormat.STDMP4:
                        ResolutionBitrateProfile p = _view.Profile as ResolutionBitrateProfile;
                        if (p != null)
                        {
                            if (p.Bitrate < 0)
                            {
                                // use bitrate
                                _view.ShowBitrates = true;
                            }
                            else
                            {
                                // bitrates are predefined
                                _view.ShowBitrates = false;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Min/max bitrate entry is enabled only under VBR, except for the listed formats, where it
        /// stays disabled in either mode; with no format selected, the VBR rule alone applies.
        /// </summary>
        internal void OnBitrateModeChanged(BitrateTypeItem bitrateTypeItem)
        {
            if (_view.ExportFormat != null)
            {
                switch (_view.ExportFormat.Format)
                {
                    case VideoFormat.HDMP4:
                    case VideoFormat.STDMP4:
                    case VideoFormat.WM10:
                    case VideoFormat.WM9:
                    case VideoFormat.WM7:
                    case VideoFormat.WM5:
                    case VideoFormat.MPEG2VideoEuropeCD:
                    case VideoFormat.DivX:
                        _view.EnableBitrateMinMax = false;
                        break;
                    default:
                        _view.EnableBitrateMinMax = (bitrateTypeItem.BitrateType == BitrateType.VBR);
                        break;
                }
            }
            else
            {
                _view.EnableBitrateMinMax = (bitrateTypeItem.BitrateType == BitrateType.VBR);
            }
        }

        internal void OnResolutionChanged(Resolution resolution)
        {
            // nothing to do here
        }

        /// <summary>
        /// Shows the COM property page of the chosen compressor, with the view's window handle as
        /// owner, and releases the filter in finally so the COM reference is dropped even when
        /// showing the page fails. If creating the filter throws, the error is shown and filter
        /// stays null; the property-page block still runs, and any exception there is reported as
        /// the missing-property-page warning.
        /// </summary>
        internal void OnConfigureCompressorClick(DsDeviceItem item)
        {
            if (item != null)
            {
                IBaseFilter filter = null;
                try
                {
                    try
                    {
                        filter = item.GetDSFilterFromDevice();
                    }
                    catch (Exception ex)
                    {
                        ErrorHandling.ShowException(ex);
                    }

                    try
                    {
                        if (DsUtils.HasPropertyPage(filter))
                        {
                            DsUtils.ShowPropertyPage(filter, _view.ControlHandle);
                        }
                        else
                        {
                            ErrorHandling.ShowWarningMessage(
                                StreamCatcherApplication.GetLocalizer().GetLocalizedString(
                                    "general.keineEigenschaftenseiteFuerDenGewaehltenKompressorGefunden"));
                        }
                    }
                    catch
                    {
                        ErrorHandling.ShowWarningMessage(
                            StreamCatcherApplication.GetLocalizer().GetLocalizedString(
                                "general.keineEigenschaftenseiteFuerDenGewaehltenKompressorGefunden"));
                    }
                }
                finally
                {
                    if (filter != null)
                    {
                        DsUtils.ReleaseComObject(filter);
                        filter = null;
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to ExportVideoValidator with the view's format, bitrate mode, min/avg/max and
        /// quality; a bitrate type must be selected, because its BitrateType is read directly.
        /// </summary>
        internal bool IsValid()
        {
            return ExportVideoValidator.IsValidBitrate(_view.ExportFormat, _view.BitrateType.BitrateType, _view.BitrateMin, _view.BitrateAvg, _view.BitrateMax, _view.Quality);
        }

        /// <summary>
        /// Writes the view's choices into Config, creating it when null. Resolution, format and
        /// extension are set first, and the format-specific settings then add to or overwrite them;
        /// for WM8MBit, for example, the resolution is replaced by the profile's size. Any
        /// exception is shown to the user instead of propagating, which leaves Config partly
        /// updated.
        /// </summary>
        internal void SaveConfiguration()
        {
            try
            {
                if (_config == null) _config = new ConverterConfiguration();

                _config.VideoSettings.Resolution = _view.Resolution;

                if (_view.ExportFormat != null)
                {
                    _config.VideoSettings.VideoFormat = _view.ExportFormat.Format;
                    _config.FileExtension = _view.ExportFormat.Extension;
                }
                if (_view.StretchMode != null)
                {
                    switch (_view.StretchMode.StretchMode)
                    {
                            case StretchMode.KeepRatio:
                            _config.VideoSettings.ResizeMode = EVPFResizeMode.ESizeKeepingAspectRatio;
                            break;
                            case StretchMode.Linear:
                            _config.VideoSettings.ResizeMode = EVPFResizeMode.ELinearResizing;
                            break;
                            case StretchMode.Adaptiv:
                            _config.VideoSettings.ResizeMode = EVPFResizeMode.EAdaptiveResizing;
                            break;
                    }
                }
                else
                {
                    // No stretch mode selected means resizing that keeps the aspect ratio.
                    _config.VideoSettings.ResizeMode = EVPFResizeMode.ESizeKeepingAspectRatio;
                }

                if (_view.ExportFormat != null)
                {
                    // What an earlier format set is cleared first: only Keep copies, and only MP3
                    // and WAV export audio.
                    _config.CopyOnly = false;
                    _config.MediaType = MediaTypeConst.Video;
                    switch (_view.ExportFormat.Format)
                    {
                        case VideoFormat.Keep:
                            // copy
                            _config.CopyOnly = true;
                            break;
                        // Both MPEG variants take mode and min/avg/max straight from the view; the
                        // MPEG-1 defaults from InitVideoSettings only prefill the view.
                        case VideoFormat.MPEG1VideoCD:
                        case VideoFormat.MPEG2VideoDVD:
                            _config.VideoSettings.BitrateType = _view.BitrateType.BitrateType;
                            _config.VideoSettings.BitrateAverage = _view.BitrateAvg;
                            _config.VideoSettings.BitrateMaximum = _view.BitrateMax;
                            _config.VideoSettings.BitrateMinimum = _view.BitrateMin;
                            break;
                        case VideoFormat.AVI_DV:
                            // Filters are created from the selected devices and handed to the
                            // configuration; a compressor that is not selected leaves the
                            // configuration's previous value in place.
                            if (_view.VideoCompressor != null)
                            {
                                _config.VideoSettings.Compressor = _view.VideoCompressor.GetDSFilterFromDevice();
                            }
                            if (_view.AudioCompressor != null)
                            {
                                _config.AudioSettings.Compressor = _view.AudioCompressor.GetDSFilterFromDevice();
                            }
                            break;
                        case VideoFormat.FlashVideo:
                            _config.VideoSettings.Quality = _view.Quality;
                            break;
                        case VideoFormat.WM8MBit:
                            // Expects the WM8MBit profile list to hold WMProfile items; the
                            // profile's width and height then override the resolution set from the
                            // view above.
                            _config.Profile = (WMProfile)_view.Profile;
                            _config.VideoSettings.Resolution = new Resolution(_config.Profile.Width, _config.Profile.Height);
                            break;
                        case VideoFormat.MP3:
                            // muxxer settings
                            _config.MediaType = MediaTypeConst.Audio;
                            _config.AudioSettings.AudioFormat = AudioFormat.MP3;
                            break;
                        case VideoFormat.WAV:
                            // muxxer settings
                            _config.MediaType = MediaTypeConst.Audio;
                            _config.AudioSettings.AudioFormat = AudioFormat.WAV;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling.ShowException(ex);
            }
        }

        /// <summary>
        /// Disposes the Device of every listed compressor item, video and audio. It should run
        /// after any SaveConfiguration call, because saving creates filters from these same
        /// devices.
        /// </summary>
        public void ViewClosing()
        {
            // free reference
            foreach (JalleTec.Media.Core.Base.Utils.DsDeviceItem item in _view.VideoCompressors)
            {
                item.Device.Dispose();
            }
            foreach (JalleTec.Media.Core.Base.Utils.DsDeviceItem item in _view.AudioCompressors)
            {
            	item.Device.Dispose();
            }
        }
        #endregion
    }
}
