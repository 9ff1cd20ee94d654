/*
 * Supplies the session id that BaseLogger's level methods attach to every entry.
 */
namespace pribeRel.Services.Log.Contract
{
    public interface ISessionHandler
    {
        string SessionId { get; }
    }
}
