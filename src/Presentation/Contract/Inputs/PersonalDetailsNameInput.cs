/*
 * A name field for personal details that keeps NameInput's default pattern and passes every
 * setting straight through.
 */
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class PersonalDetailsNameInput : NameInput
    {
        public PersonalDetailsNameInput(string label,
            string locatorId,
            bool mandatory,
            int minLength,
            int maxLength,
        InputMetaData inputMetaData = InputMetaData.Name)
            : base(label, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }
    }
}
