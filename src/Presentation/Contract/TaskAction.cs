/*
 * Wraps an async step-producing delegate as an action, with a type, a subtype, a validation flag
 * and a derived locator.
 */
using System;
using System.Threading.Tasks;
namespace pribeRel.Presentation.Contract
{
    public class TaskAction<S> : IAction<ActionType, S>
    {
        readonly Func<Task<IStep>> _runAction;

        public ActionType Type { get; }
        public S SubType { get; }
        public string LocatorIdentifier { get; }
        public bool SkipValidation { get; }

        public TaskAction(ActionType type, Func<Task<IStep>> runAction, S subType, bool skipValidation = false)
        {
            Type = type;
            _runAction = runAction ?? throw new ArgumentNullException(nameof(runAction));
            SubType = subType;
            // For example, type A with subtype B gives "OnAB". A null subtype gives "OnA".
            LocatorIdentifier = "On" + Type + (SubType != null ? SubType.ToString() : "");
            SkipValidation = skipValidation;
        }


        public Task<IStep> Run()
        {
            // Every call invokes the delegate again, and no result is cached.
            return _runAction.Invoke();
        }
    }
}
