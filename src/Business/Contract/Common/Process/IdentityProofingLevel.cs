/*
 * Identity proofing strength, held by IProcess.ProcessIPLevel and INorriNexPrincipal.IPLevel.
 */
namespace pribeRel.Business.Contract.Common.Process
{
    public enum IdentityProofingLevel
    {
        P1,
        P2,
        Authenticated,
        Proofing100,
        Proofing200,
        Proofing200Plus
    }
}
