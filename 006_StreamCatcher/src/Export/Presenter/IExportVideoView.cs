/*
 * Defines the export-settings view that a presenter drives: a native control handle, lists that
 * feed the selection controls, the currently chosen values, and flags that show, hide or enable
 * groups of controls. Option lists and selected values are separate properties, so filling a list
 * and choosing an item in it are distinct steps.
 */
using System;
using System.Collections.Generic;
using StreamCatcher.Export.Model;
using JalleTec.Media.Core.Base.Utils;

namespace StreamCatcher.Export.Presenter
{
    public interface IExportVideoView
    {
        IntPtr ControlHandle { get; }

        //data input sources
        List<StretchModeItem> StretchModes { get; set; }
        List<ExportFormat> ExportFormats { get; set; }
        List<BitrateTypeItem> BitrateTypes { get; set; }
        List<DsDeviceItem> VideoCompressors { get; set; }
        List<DsDeviceItem> AudioCompressors { get; set; }
        List<Resolution> Resolutions { get; set; }
        List<IProfile> Profiles { get; set; }


        //data values
        int BitrateMin { get; set; }
        int BitrateAvg { get; set; }
        int BitrateMax { get; set; }
        int Quality { get; set; }
        StretchModeItem StretchMode{ get; set; }
        ExportFormat ExportFormat{ get; set; }
        BitrateTypeItem BitrateType{ get; set; }
        DsDeviceItem VideoCompressor { get; set; }
        DsDeviceItem AudioCompressor { get; set; }
        Resolution Resolution { get; set; }
        IProfile Profile { get; set; }
        /// <summary>
        /// Read-only, unlike the other values, so only the view decides whether all profiles are
        /// listed.
        /// </summary>
        bool ShowAllProfiles { get; }

        //control states
        bool EnableBitrateMinMax { get; set; }
        bool ShowResolutions { get; set; }
        bool ShowCompressors { get; set; }
        bool ShowProfiles { get; set; }
        bool ShowBitrates { get; set; }
        bool ShowQuality { get; set; }
        bool ShowStretchMode { get; set; }

        //visual control
        void SetBitrate(int min, int avg, int max, bool minMaxVisible, bool minMaxEnabled);
        void SetQuality(int value);
    }
}
