/*
 * Wraps a Windows Forms key value so it can be shown, sorted and compared as an object. ToString
 * gives localized names for Space and Control and an empty text for None. CompareTo and Equals go
 * by the underlying enum value.
 */
using System;
using System.Windows.Forms;
using StreamCatcher.Main;

namespace StreamCatcher.Config.View
{
    public class CustomKey:IComparable<CustomKey>
    {
        private Keys mKey;

        public Keys Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        public CustomKey(Keys key)
        {
            mKey = key;
        }

        public override string ToString()
        {
            if (mKey == Keys.Space)
            {
                return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.leertaste");
            }
            else if (mKey == Keys.Control)
            {
                return StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.strg");
            }
            else if (mKey == Keys.None)
            {
                return string.Empty;
            }
            else
            {
                return mKey.ToString();
            }
        }

        #region IComparable<CustomKey> Members

        /// <summary>
        /// Orders by the numeric key code, so Keys.A (65) sorts before Keys.B (66). other must not
        /// be null, because its Key is read directly.
        /// </summary>
        public int CompareTo(CustomKey other)
        {
            return mKey.CompareTo(other.Key);
        }

        public override bool Equals(object obj)
        {
            return ((obj is CustomKey) && (mKey.Equals((obj as CustomKey).Key)));
        }

        #endregion
    }
}
