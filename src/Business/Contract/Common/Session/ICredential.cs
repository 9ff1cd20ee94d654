/*
 * A credential, known by its id and the address of its resource.
 */
namespace pribeRel.Business.Contract.Common.Session
{
    public interface ICredential
    {
        string CredentialId { get; }

        string ResourceAddress { get; }
    }
}
