/*
 * An IProfile that stores frame size, bitrate type, bitrate value, a DisplaySize flag, a name and
 * a description. Profiles order by Name, and ToString renders the description plus an optional
 * size; bitrate type and bitrate value never appear in that text.
 */
using System;
using System.Text;
using JalleTec.Media.Core.Base.Utils;

namespace StreamCatcher.Export.Model
{
    public class ResolutionBitrateProfile : IProfile
    {
        private int _width;
        private int _height;
        /// <summary>
        /// Defaults to true; setting it false hides the size in ToString even when both dimensions
        /// are set.
        /// </summary>
        private bool _DisplaySize = true;
        private BitrateType _bitRateType;
        private int _bitrate;
        private string _description;
        private string _name;

        #region properties
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public BitrateType BitRateType
        {
            get { return _bitRateType; }
            set { _bitRateType = value; }
        }

        public int Bitrate
        {
            get { return _bitrate; }
            set { _bitrate = value; }
        }

        public bool DisplaySize
        {
            get { return _DisplaySize; }
            set { _DisplaySize = value; }
        }

        #endregion

        #region IProfile Members	
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        #endregion

        #region IComparable<IProfile> Members

        /// <summary>
        /// Uses culture-sensitive string.CompareTo on Name. A null Name on this profile throws
        /// NullReferenceException, while a null other.Name sorts first.
        /// </summary>
        public int CompareTo(IProfile other)
        {
            return Name.CompareTo(other.Name);
        }

        #endregion

        /// <summary>
        /// For example, description "Web" at 640x480 gives " Web (640x480)", and with DisplaySize
        /// false the same profile gives " Web". A zero width or height also omits the size.
        /// </summary>
        public override string ToString()
        {
            StringBuilder info = new StringBuilder();
            if (_description != null && _description != String.Empty)
            {
                info.Append(" " + _description);
            }
            if (_DisplaySize && _height != 0 && _width != 0)
            {
                info.Append(" (");
                info.Append(_width);
                info.Append("x");
                info.Append(_height);
                info.Append(")");
            }
            return info.ToString();
        }
    }
}
