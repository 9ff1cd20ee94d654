/*
 * Footer that shows authType's account description as HTML and keeps authType. A null authType
 * throws, because the base constructor call reads it.
 */
using pribeRel.Presentation.Contract.Steps.Dashboard;

namespace pribeRel.Presentation.Contract.Steps
{
    public class IdentityStrengthFooter : StepSectionFooter
    {
        public IdentityProofingInformation AuthType { get; }

        public IdentityStrengthFooter(IdentityProofingInformation authType, string locatorId)
            : base(authType.AccountDescription, locatorId, true)
        {
            AuthType = authType;
        }
    }
}
