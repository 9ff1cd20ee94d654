/*
 * Choice between the two listed people, passing true in the slot where GenderInput passes its
 * mandatory flag. The option list is one static instance shared by all inputs of this type.
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MarriageCertificatePersonInput : MultipleChoiceInput<string>
    {
        private static readonly List<string> options = new List<string>
        {
            "First person listed",
            "Second person listed"
        };

        public MarriageCertificatePersonInput(string label, string locatorId, InputMetaData metadata = InputMetaData.FirstOrSecondPerson)
            : base(label, locatorId, options, true, metadata)
        {
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
