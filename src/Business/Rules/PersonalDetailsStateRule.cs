/*
 * Maps BusinessState.PersonalDetails to the personal details link specification alone; no
 * capability or process specification takes part.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class PersonalDetailsStateRule : Rule
    {
        public PersonalDetailsStateRule(IUriService uriService) :
            base(
                BusinessState.PersonalDetails,
                // capture Personal Details link
                new PersonalDetailsLinkSpecification(uriService)
            )
        {
        }
    }
}
