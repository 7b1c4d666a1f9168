/*
 * Declares a callback that carries a sender and an extracted image item.
 */
using System;
using JalleTec.Media.Core.Capture;

namespace StreamCatcher.ImageExtractor
{
    public delegate void ImageItemEventDelegate(Object sender, JalleTec.Media.Core.ImageExtractor.ImageItem item);
}
