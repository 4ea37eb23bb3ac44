using System;

namespace Allabex.Core.Exceptions
{
    public class AuthorizationException : Exception { public AuthorizationException(string message) : base(message) { } }
    public static class ExceptionUtils
    {
        public static void SaveAndShowError(string message, Exception ex) { }
        public static void SaveError(string message, Exception ex) { }
    }
}
