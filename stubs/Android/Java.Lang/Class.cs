// Stand-in for Java.Lang.Class (Mono.Android): the Java class of a managed peer type, used to ask for spans of a type.
using System;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        /// <summary>Stand-in: the managed type this class stands for.</summary>
        public Type Type { get; }

        public string Name => Type.FullName;

        public string SimpleName => Type.Name;

        public static Class FromType(Type type) => new Class(type ?? throw new ArgumentNullException(nameof(type)));

        public bool IsInstance(object value) => value != null && Type.IsInstanceOfType(value);

        public override string ToString() => "class " + Name;

        public override bool Equals(object obj) => obj is Class other && other.Type == Type;

        public override int GetHashCode() => Type.GetHashCode();
    }
}
