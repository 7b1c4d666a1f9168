/*
 * Exception raised by LineAnalyzer for input it rejects, such as an unsupported pixel format.
 */
namespace LineAnalyzerLib
{
    using System;

    public class LineAnalyzerException : Exception
    {
        public LineAnalyzerException(string message)
            : base(message)
        {
        }
    }
}
