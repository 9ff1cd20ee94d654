// Stand-in for Java.Interop.ExportAttribute (Mono.Android.Export): marks a method Java calls by name. The lifecycle stand-in
// (AndroidX.Lifecycle) calls the observer methods that carry a Lifecycle.Event attribute, with or without this one.
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string SuperArgumentsString { get; set; }

        public Type[] Throws { get; set; }
    }
}
