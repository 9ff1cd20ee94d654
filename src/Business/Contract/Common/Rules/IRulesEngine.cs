using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Common.Rules
{
    /// <summary>
    /// Both methods work only from the process information they are given.
    /// </summary>
    public interface IRulesEngine
    {
        /// <summary>
        /// The state the process information leads to next.
        /// </summary>
        BusinessState FindNextState(IProcessInformation processInformation);

        /// <summary>
        /// Every state the process information allows.
        /// </summary>
        IEnumerable<BusinessState> AllStates(IProcessInformation processInformation);
    }
}
