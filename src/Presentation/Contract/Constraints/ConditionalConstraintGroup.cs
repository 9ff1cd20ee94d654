/*
 * Applies a set of constraints only when a caller-supplied predicate holds for the value, and
 * otherwise lets the value pass. Constraints run in the order given and the first failure is
 * returned at once, so later constraints are not evaluated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class ConditionalConstraintGroup: IConstraint
    {
        private readonly Func<object, bool> _condition;
        private readonly IEnumerable<IConstraint> _constraints;

        public ConstraintType Type { get => ConstraintType.Group; }

        /// <summary>
        /// Reports mandatory when any member is a MandatoryConstraint, whatever the condition would
        /// say for a given value.
        /// </summary>
        public bool IsMandatory { get => _constraints.Any(c => c is MandatoryConstraint);}

        public ConditionalConstraintGroup(Func<object, bool> condition, params IConstraint[] constraints)
        {
            _condition = condition;

            _constraints = constraints;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            if (IsApplicable(value))
            {
                foreach (var constraint in _constraints)
                {
                    var result = constraint.IsSatisfied(value);
                    if (!result.Success)
                    {
                        return result;
                    }
                }
            }
            // An inapplicable condition, an empty constraint list and a full pass all end here
            // with success.
            return new ConstraintValidationResult(true, "");
        }

        public bool IsApplicable(object value)
        {
            return _condition(value);
        }
    }
}
