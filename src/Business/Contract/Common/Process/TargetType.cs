/*
 * The purpose of a ResourceLink, from a plain Api call to steps such as Next, Cancel and Check;
 * VersionComponent uses Api.
 */
namespace pribeRel.Business.Contract.Common.Process
{
    public enum TargetType
    {
        Api,
        Next,
        Cancel,
        Check,
        Clone,
        Remove,
        Identities,
        IdentityRequest,
        IssueStatement,
        NewCredentialIssueStatement,
        OldCredential,
        OpenId,
        Poi,
        PDN,
        TriggerDocument,
        UpgradePage
    }
}
