/*
 * An IdentityVariation of the email kind that only passes its link to the base class.
 */
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Common.Session
{
    public class EmailIdentityVariation : IdentityVariation
    {
        public EmailIdentityVariation(ResourceLink link) : base(link)
        {
        }
    }
}
