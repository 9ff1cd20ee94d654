// Stand-in for Java.Lang.Boolean (Mono.Android): a boxed Java boolean.
namespace Java.Lang
{
    public sealed class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public static readonly Boolean False = new Boolean(false);

        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;

        public override string ToString() => _value ? "true" : "false";

        /// <summary>
        /// This is also equal to a plain C# bool of the same value, which Java's Boolean.equals
        /// never is.
        /// </summary>
        public override bool Equals(object obj) => obj is Boolean other ? other._value == _value : obj is bool b && b == _value;

        public override int GetHashCode() => _value.GetHashCode();

        public static explicit operator bool(Boolean value) => value._value;
    }

    public sealed class Integer : Object
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public int IntValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);

        public override bool Equals(object obj) => obj is Integer other ? other._value == _value : obj is int i && i == _value;

        public override int GetHashCode() => _value;

        public static explicit operator int(Integer value) => value._value;
    }
}
