// Stand-in for Java.Lang.Throwable / Java.Lang.Exception (Mono.Android): Java exceptions surface as .NET exceptions.
using System;

namespace Java.Lang
{
    /// <summary>
    /// Java errors are plain .NET exceptions here; LocalizedMessage just returns Message.
    /// </summary>
    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }

        public string LocalizedMessage => Message;
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
    }
}
