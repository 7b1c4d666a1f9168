/*
 * Unwraps nested CouldNotRenderFileException instances and returns the first inner exception of
 * another type.
 */
using System;
using JalleTec.Media.Core.Base.Exceptions;

namespace StreamCatcher.Utils
{
    static class ExceptionUtils
    {
        public static Exception GetFirstNonCouldNotRenderFileException(JalleTec.Media.Core.Base.Exceptions.CouldNotRenderFileException ex)
        {
            if (ex.InnerException is CouldNotRenderFileException)
            {
                return GetFirstNonCouldNotRenderFileException(ex.InnerException as CouldNotRenderFileException);
            }
            // Example: a CouldNotRenderFileException wrapping another that wraps an IOException
            // yields the IOException; if the innermost one has no InnerException, the result is
            // null.
            return ex.InnerException;
        }
    }
}
