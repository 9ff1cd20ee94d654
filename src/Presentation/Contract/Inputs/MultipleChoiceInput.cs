/*
 * A shared base for fields whose value must be one of a fixed set of options. Both value
 * constructors route through SetOptions, which builds the constraint list and stores the options
 * together, so the two stay in step.
 */
using System;
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public abstract class MultipleChoiceInput<T> : FormInput<T> where T : IComparable
    {
        public IEnumerable<T> Options { get; private set; }

        /// <summary>
        /// Assigns the source's Options and Constraints references, so the copy uses the same
        /// sequences as the original.
        /// </summary>
        public MultipleChoiceInput(MultipleChoiceInput<T> copy, string locatorId) : base(copy, locatorId)
        {
            Options = copy.Options;
            Constraints = copy.Constraints;
        }

        public MultipleChoiceInput(
            string label, 
            string locatorId, 
            IEnumerable<T> options, 
            bool mandatory, 
            InputMetaData metadata)
            : base(label, locatorId, metadata)
        {
            SetOptions(options, mandatory);
        }

        public MultipleChoiceInput(
            string label,
            string placeholder,
            string locatorId,
            IEnumerable<T> options,
            bool mandatory,
            InputMetaData metadata)
            : base(label, placeholder, locatorId, metadata)
        {
            SetOptions(options, mandatory);
        }

        /// <summary>
        /// The mandatory rule is added only when requested, and always before the membership rule.
        /// The options sequence is stored as given rather than copied into a list.
        /// </summary>
        private void SetOptions(IEnumerable<T> options, bool mandatory)
        {
            var constraints = new List<IConstraint>();

            if (mandatory)
            {
                constraints.Add(new MandatoryConstraint("This field is required"));
            }

            constraints.Add(new MultipleChoiceConstraint<T>(options));
            Constraints = constraints;
            Options = options;
        }

    }
}
