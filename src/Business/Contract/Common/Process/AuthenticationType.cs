/*
 * How a request to a ResourceLink is authenticated; VersionComponent uses Anonymous for the
 * version call.
 */
namespace pribeRel.Business.Contract.Common.Process
{
    public enum AuthenticationType
    {
        None,
        Anonymous,
        Bearer,
        Certificate,
        Credential,
        Repudiable,
        Nonrepudiable,
        AccountAssured
    }
}
