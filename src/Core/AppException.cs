/*
 * Defines an application exception type that adds nothing to Exception except its own type.
 */
using System;

namespace Core
{
    public class AppException : Exception
    {
        public AppException()
        {
        }
    }
}
