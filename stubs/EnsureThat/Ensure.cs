// Stand-in for the Ensure.That package (namespace EnsureThat), which no registry here serves.
// Only the members that pribeRel calls; each throws as the package does when its rule fails.
using System;

namespace EnsureThat
{
    /// <summary>
    /// Guard checks that throw ArgumentNullException, ArgumentException or
    /// ArgumentOutOfRangeException and otherwise return the value checked. The exception names
    /// paramName, or "value" when no name is given. Ensure.String, Ensure.Any and the Param
    /// extension all forward to these methods.
    /// </summary>
    public static class EnsureArg
    {
        public static T IsNotNull<T>(T value, string paramName = null)
        {
            if (value == null) throw new ArgumentNullException(paramName ?? nameof(value));
            return value;
        }

        public static string IsNotNullOrEmpty(string value, string paramName = null)
        {
            IsNotNull(value, paramName);
            if (value.Length == 0) throw new ArgumentException("Empty string is not allowed.", paramName ?? nameof(value));
            return value;
        }

        public static string IsNotNullOrWhiteSpace(string value, string paramName = null)
        {
            IsNotNull(value, paramName);
            if (string.IsNullOrWhiteSpace(value)) throw new ArgumentException("Empty or whitespace string is not allowed.", paramName ?? nameof(value));
            return value;
        }

        public static int IsGte(int value, int limit, string paramName = null)
        {
            if (value < limit) throw new ArgumentOutOfRangeException(paramName ?? nameof(value), value, $"Value must be >= {limit}.");
            return value;
        }

        public static bool IsTrue(bool value, string paramName = null)
        {
            if (!value) throw new ArgumentException("Expected an expression that evaluates to true.", paramName ?? nameof(value));
            return value;
        }

        public static bool IsFalse(bool value, string paramName = null)
        {
            if (value) throw new ArgumentException("Expected an expression that evaluates to false.", paramName ?? nameof(value));
            return value;
        }
    }

    public static class Ensure
    {
        public static StringArg String { get; } = new StringArg();

        public static AnyArg Any { get; } = new AnyArg();

        public static Param<T> That<T>(T value, string name = null) => new Param<T>(value, name);
    }

    public class StringArg
    {
        public string IsNotNull(string value, string paramName = null) => EnsureArg.IsNotNull(value, paramName);

        public string IsNotNullOrEmpty(string value, string paramName = null) => EnsureArg.IsNotNullOrEmpty(value, paramName);

        public string IsNotNullOrWhiteSpace(string value, string paramName = null) => EnsureArg.IsNotNullOrWhiteSpace(value, paramName);
    }

    public class AnyArg
    {
        public T IsNotNull<T>(T value, string paramName = null) => EnsureArg.IsNotNull(value, paramName);
    }

    public readonly struct Param<T>
    {
        public Param(T value, string name)
        {
            Value = value;
            Name = name;
        }

        public T Value { get; }

        public string Name { get; }
    }

    public static class EnsureStringExtensions
    {
        public static Param<string> IsNotNullOrWhiteSpace(this in Param<string> param)
        {
            EnsureArg.IsNotNullOrWhiteSpace(param.Value, param.Name);
            return param;
        }
    }
}
