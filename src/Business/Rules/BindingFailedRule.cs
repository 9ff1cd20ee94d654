using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Business.Specification.Process;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    /// <inheritdoc />
    /// <summary>
    /// Binding failed state.
    /// 
    /// Deciding factors include:
    /// 
    /// * No locked process and no unable to verify process.
    /// * One next link.
    /// * An Explicit bind next link.
    /// </summary>
    public class BindingFailedRule : Rule
    {
        /// <inheritdoc />
        public BindingFailedRule(IUriService uriService) :
            base(
                BusinessState.BindingFailed,
                new OnlyOneNextLinkSpecification(uriService)
                    .And(new ExplicitBindLinkSpecification(uriService))
                    .AndNot(new LockedProcessSpecification())
                    .AndNot(new UnableToVerifyProcessSpecification())
            )
        {
        }
    }
}
