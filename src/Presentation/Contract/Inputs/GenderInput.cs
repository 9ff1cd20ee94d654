/*
 * Choice field whose options are the names of the Gender enum members. FromString stores the text
 * as given, without checking it against those options.
 */
using System;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class GenderInput : MultipleChoiceInput<string>
    {
        public GenderInput(GenderInput copy, string locatorId) : base(copy, locatorId)
        {
        }

        public GenderInput(string label, string locatorId, bool mandatory, InputMetaData metadata = InputMetaData.Gender)
            : base(label, locatorId, Enum.GetNames(typeof(Gender)), mandatory, metadata)
        {
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
