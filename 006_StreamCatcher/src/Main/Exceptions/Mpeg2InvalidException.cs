/*
 * Exception that carries only a caller-supplied message to the base Exception.
 */
using System;


namespace StreamCatcher.Main.Exceptions
{
    class Mpeg2InvalidException:Exception
    {
        public Mpeg2InvalidException(string message)
            : base(message)
        { }
    }
}
