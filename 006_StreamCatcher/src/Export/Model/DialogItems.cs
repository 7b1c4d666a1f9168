/*
 * Wraps BitrateType and StretchMode values in small objects whose ToString returns a localized
 * label, so a list of these items shows readable text while each still carries its enum value. The
 * label is fetched from StreamCatcherApplication's localizer on every ToString call, so it follows
 * the current language. An unknown value gives an empty label for bitrate types but throws for
 * stretch modes.
 */
using System;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.ImageExtractor;
using StreamCatcher.Main;

namespace StreamCatcher.Export.Model
{
    public class BitrateTypeItem
    {
        private BitrateType mBitrateType;

        public BitrateType BitrateType
        {
            get { return mBitrateType; }
            set { mBitrateType = value; }
        }

        public BitrateTypeItem(BitrateType bitrateType)
        {
            mBitrateType = bitrateType;
        }

        /// <summary>
        /// Any BitrateType other than constant or variable renders as an empty string rather than
        /// failing.
        /// </summary>
        public override string ToString()
        {
            switch (mBitrateType)
            {
                case BitrateType.ConstantBitRate:
                    return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.konstanteBitrate");
                case BitrateType.VariableBitRate:
                    return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.variableBitrate");
                default:
                    return "";
            }
        }
    }

    public class StretchModeItem
    {
        private StretchMode _stretchmode;

        public StretchMode StretchMode
        {
            get { return _stretchmode; }
            set { _stretchmode = value; }
        }

        public StretchModeItem(StretchMode stretchMode)
        {
            _stretchmode = stretchMode;
        }

        /// <summary>
        /// Only the four listed stretch modes have labels.
        /// </summary>
        public override string ToString()
        {
            switch (_stretchmode)
            {
                case StretchMode.KeepRatio:
                    return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.seitenverhaeltnisBeibehalten");
                case StretchMode.Linear:
                    return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.linearStrecken");
                case StretchMode.Adaptiv:
                    return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.adaptivStrecken");
                case StretchMode.Zoom:
                    return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.zoom");
                default:
                    // Any other value makes ToString throw, which fails wherever the item is
                    // rendered as text.
                    throw new Exception("No valid StretchMode");
            }
        }
    }
}
