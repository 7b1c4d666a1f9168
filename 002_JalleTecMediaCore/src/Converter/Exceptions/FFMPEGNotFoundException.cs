/*
 * Signals that no encoder executable exists at the path given.
 */
using System;

namespace JalleTec.Media.Core.Converter.Exceptions
{
    public class FFMPEGNotFoundException : Exception
    {
        public FFMPEGNotFoundException()
        {
        }
    }
}
