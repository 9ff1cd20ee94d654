/*
 * Extends IBindingContainer with a read-only Step and an AssignStep method through which callers
 * hand the activity a step.
 */
using Android.Runtime;
using pribeRel.Droid.Constants;
using pribeRel.Presentation.Contract;

namespace pribeRel.Droid.Steps
{
    [Register(nameof(IStepActivity) + AssemblyConstants.Namespace)]
    public interface IStepActivity : IBindingContainer
    {
        IStep Step { get; }
        void AssignStep(IStep step);
    }
}
