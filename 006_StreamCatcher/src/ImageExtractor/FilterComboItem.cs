/*
 * Pairs a caption with one of four Filters values for an entry of a filter combo box; ToString
 * returns the caption, which is the text a Windows Forms combo box shows for an item.
 */
using System;

namespace StreamCatcher.ImageExtractor
{
    /// <summary>
    /// Enhältt alle Informaitonen, die in der Komboboc vor Filterauswahl gezeichnet werden.
    /// </summary>
    public class FilterComboItem
    {
        public enum Filters
        {
            SMALL,
            MEDIUM,
            BIG,
            CLEAR
        }

        private Filters mFilter;
        private String caption;
        public Filters Filter
        {
            get { return mFilter; }
            set { mFilter = value; }
        }
        public FilterComboItem(String pCaption, Filters filter)
        {
            this.mFilter = filter;
            this.caption = pCaption;
        }
        public override string ToString()
        {
            return caption;
        }
    }
}
