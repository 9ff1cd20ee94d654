/*
 * Family name input for change of name certificates; it only forwards label, locator, mandatory
 * flag, length bounds and metadata to NameInput.
 */
using System;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class ChangeOfNameCertificateFamilyNameInput : NameInput
    {
        public ChangeOfNameCertificateFamilyNameInput(string label, string locatorId, bool mandatory, int minLength, int maxLength,
            Func<string> stateProvider, InputMetaData inputMetaData = InputMetaData.FamilyName)
            : base(label, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }
    }
}
