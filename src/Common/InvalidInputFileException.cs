/*
 * Exception type that only forwards its message to Exception.
 */
using System;

namespace Renreza.Common
{
    class InvalidInputFileException: Exception
    {
        public InvalidInputFileException(string message)
            : base(message)
        {

        }
    }
}
