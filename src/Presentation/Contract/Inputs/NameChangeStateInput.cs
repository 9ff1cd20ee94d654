/*
 * A required choice of the state that issued a name change certificate, limited to four codes.
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class NameChangeStateInput : MultipleChoiceInput<string>
    {
        /// <summary>
        /// Only ACT, NT, SA and TAS are offered; any other state string fails the membership rule
        /// added by the base class.
        /// </summary>
        private static readonly List<string> options = new List<string>
        {
            StatesEnum.ACT.ToString(),
            StatesEnum.NT.ToString(),
            StatesEnum.SA.ToString(),
            StatesEnum.TAS.ToString()
        };

        public NameChangeStateInput(string label, string locatorId, InputMetaData metadata = InputMetaData.NameChangeCertificateState)
            : base(label, locatorId, options, true, metadata)
        {
        }

        public NameChangeStateInput(string label, string placeholder, string locatorId, InputMetaData metadata = InputMetaData.NameChangeCertificateState)
            : base(label, placeholder, locatorId, options, true, metadata)
        {
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
