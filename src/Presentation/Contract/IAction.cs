/*
 * Action typed by T with subtype S; Run returns a task that yields an IStep, and SkipValidation is
 * a flag for bypassing validation.
 */
using System.Threading.Tasks;

namespace pribeRel.Presentation.Contract
{
    public interface IAction<T, S>
    {
        T Type { get; }
        S SubType { get; }
        string LocatorIdentifier { get; }
        bool SkipValidation { get; }
        Task<IStep> Run();
    }
}
