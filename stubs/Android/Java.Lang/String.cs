// Stand-in for Java.Lang.String (Mono.Android): a Java string peer holding a C# string.
using System.Collections;
using System.Collections.Generic;

namespace Java.Lang
{
    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String() : this(string.Empty) { }

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public char CharAt(int index) => _value[index];

        public int Length() => _value.Length;

        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));

        public override string ToString() => _value;

        /// <summary>
        /// This also matches a plain C# string, which Java's String.equals never does.
        /// </summary>
        public override bool Equals(object obj) => obj is String other ? other._value == _value : obj is string s && s == _value;

        public override int GetHashCode() => _value.GetHashCode();

        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static implicit operator String(string value) => value == null ? null : new String(value);
    }
}
