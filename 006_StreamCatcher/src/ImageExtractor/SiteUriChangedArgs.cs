using System;

namespace StreamCatcher.ImageExtractor
{
    /// <summary>
    /// Der Browser hat sich auf eine neue Seite geändert.
    /// </summary>
    public class SiteUriChangedArgs
    {
        /// <summary>
        /// Event data carrying the browser's new address; null is accepted and stored as is.
        /// </summary>
        private Uri mUri;

        /// <summary>
        /// Parameter gibt die neue Adresse des Browsers an.
        /// </summary>
        /// <param name="uri">Neue URL des Browsers</param>
        public SiteUriChangedArgs(Uri uri)
        {
            SiteUri = uri;
        }

        /// <summary>
        /// Neue URL des Browsers
        /// </summary>
        public Uri SiteUri
        {
            get { return mUri; } 
            set { mUri = value; }
        }
    }
}
