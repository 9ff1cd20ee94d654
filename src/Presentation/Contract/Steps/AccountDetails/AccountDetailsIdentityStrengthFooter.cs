/*
 * Subclasses the dashboard's IdentityStrengthFooter without adding behaviour, passing the proofing
 * information and root locator identifier unchanged to the base constructor.
 */
using pribeRel.Presentation.Contract.Steps.Dashboard;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class AccountDetailsIdentityStrengthFooter : IdentityStrengthFooter
    {
        public AccountDetailsIdentityStrengthFooter(IdentityProofingInformation authType, string rootLocatorIdentifier) : base(authType, rootLocatorIdentifier)
        {
        }
    }
}
