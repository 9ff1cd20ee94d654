/*
 * Exposes a single HandleTokenChanged hook.
 */
namespace pribeRel.Presentation.Contract
{
    public interface ITokenRegistrationManager
    {
         void HandleTokenChanged();
    }
}
