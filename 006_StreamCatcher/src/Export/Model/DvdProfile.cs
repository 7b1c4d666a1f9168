/*
 * An IProfile that stores frame size, minimum, average and maximum bitrates, a name and a
 * description as plain settable values, with no checks. Profiles order by Name, and ToString
 * renders the description plus the size; the bitrates never appear in that text.
 */
using System;
using System.Text;
using JalleTec.Media.Core.Base.Utils;

namespace StreamCatcher.Export.Model
{
    public class DvdProfile : IProfile
    {

        private int _width;
        private int _height;
        private int _bitrateMin;
        private int _bitrateAvg;
        private int _bitrateMax;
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

        public int BitrateMin
        {
            get { return _bitrateMin; }
            set { _bitrateMin = value; }
        }

        public int BitrateAvg
        {
            get { return _bitrateAvg; }
            set { _bitrateAvg = value; }
        }

        public int BitrateMax
        {
            get { return _bitrateMax; }
            set { _bitrateMax = value; }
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
        /// Compares by Name using string.CompareTo, which is culture-sensitive. A null Name on this
        /// profile throws NullReferenceException, while a null other.Name sorts before this one.
        /// </summary>
        public int CompareTo(IProfile other)
        {
            return Name.CompareTo(other.Name);
        }

        #endregion

        /// <summary>
        /// Each part starts with a space. For example, description "PAL" with 720x576 gives " PAL
        /// (720x576)". A zero width or height omits the size, and with no description either the
        /// result is an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder info = new StringBuilder();
            if (_description != null && _description != String.Empty)
            {
                info.Append(" " + _description);
            }
            if (_height != 0 && _width != 0)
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
