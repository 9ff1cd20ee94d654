/*
 * Extends the qualifier factory with setters and a renewal delete that report success as bool,
 * plus ExecuteCommand that takes an Action.
 */
using System;

namespace pribeRel.Business.Contract.Component
{
    public interface ICredentialQualifierRepository : ICredentialQualifierFactory
    {
        void ExecuteCommand(Action command);
        bool SetCredentialQualifier(string credentialQualifier);
        bool SetRenewalCredentialQualifier(string renewalCredentialQualifier, string correlationId);
        bool DeleteRenewalQualifier(string correlationId);
    }
}
