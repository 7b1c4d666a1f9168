/*
 * Declares an internal interface that exposes a site URI changed event, and that event's delegate.
 */
using System;

namespace StreamCatcher.ImageExtractor
{
    internal interface ISiteUriChanged
    {
        event SiteUriChangedDelegate SiteUriChanged;
    }

    public delegate void SiteUriChangedDelegate(Object sender, SiteUriChangedArgs e);
}
