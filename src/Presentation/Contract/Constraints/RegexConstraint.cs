/*
 * Passes null, or a string in which the regex finds a match; a value of any other type fails.
 */
using System;
using System.Text.RegularExpressions;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class RegexConstraint : IConstraint
    {
        protected string ErrorMsg { get; }
        public ConstraintType Type => ConstraintType.Regex;
        protected Regex Regex { get; }

        public RegexConstraint(Regex regex, string errorMsg = "This field is invalid")
        {
            Regex = regex ?? throw new ArgumentNullException(nameof(regex));
            ErrorMsg = errorMsg;
        }

        public virtual ConstraintValidationResult IsSatisfied(object value)
        {
            // Match succeeds on a match anywhere in the text, so the pattern needs ^ and $ anchors
            // to constrain the whole value.
            var valid = (value == null || ((value as string) != null && Regex.Match(value as string).Success));
            return new ConstraintValidationResult(valid, valid ? "" : ErrorMsg);
        }
    }
}
