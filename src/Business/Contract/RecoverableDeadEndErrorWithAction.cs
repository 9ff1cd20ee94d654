using System;
using System.Threading.Tasks;

namespace pribeRel.Business.Contract
{
    /// <summary>
    /// A recoverable dead end together with the action that recovers from it.
    /// </summary>
    public class RecoverableDeadEndErrorWithAction : RecoverableDeadEndError
    {
        public Func<Task> Action { get; }

        /// <summary>
        /// Code, title and description come from the given error, so error must not be null.
        /// </summary>
        public RecoverableDeadEndErrorWithAction(RecoverableDeadEndError error, Func<Task> action)
            : base(error.Code, error.Title, error.Description, error)
        {
            Action = action;
        }
    }
}
