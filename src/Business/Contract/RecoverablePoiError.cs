using System;
using System.Threading.Tasks;

namespace pribeRel.Business.Contract
{
    /// <summary>
    /// A proof-of-identity error that needs the person's attention; its action recovers the process,
    /// after which the person carries on where they were.
    /// </summary>
    public class RecoverablePoiError : RecoverableDeadEndErrorWithAction
    {
        /// <summary>
        /// Adds nothing to its base; the distinct type lets callers tell proof-of-identity errors
        /// apart.
        /// </summary>
        public RecoverablePoiError(RecoverableDeadEndError error, Func<Task> action) : base(error, action)
        {
        }
    }
}
