/*
 * Passes only when the value is of type T and equal to one of Options, compared with T's default
 * equality.
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class MultipleChoiceConstraint<T> : IConstraint
    {
        protected string ErrorMsg { get; }
        protected IEnumerable<T> Options { get; }
        protected bool AllowsMultpleSelection { get; }
        public ConstraintType Type => ConstraintType.MultipleChoice;

        public MultipleChoiceConstraint(IEnumerable<T> options)
            : this(options, "This field is invalid")
        {
        }

        public MultipleChoiceConstraint(IEnumerable<T> options, string errorMsg)
        {
            Options = options;
            ErrorMsg = errorMsg;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            // Null fails because the is-check is false for null. Options is copied into a new
            // HashSet on every call, so a changing source is seen as it stands at check time.
            var valid = ((value is T) && new HashSet<T>(Options).Contains((T)value));
            return new ConstraintValidationResult(valid, valid ? "" : ErrorMsg);
        }
    }
}
