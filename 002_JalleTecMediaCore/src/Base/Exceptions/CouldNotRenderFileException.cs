using System;

namespace JalleTec.Media.Core.Base.Exceptions
{
    public class CouldNotRenderFileException : Exception
    {
        public CouldNotRenderFileException(string file, string message)
            : base(message)
        {
            // Kept apart from the message so callers can name the file themselves.
            File = file;
        }

        public string File { get; private set; }
    }
}
