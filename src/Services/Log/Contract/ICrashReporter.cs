/*
 * Contract for tracking crashed log sessions by identifier and for logging crash exceptions.
 */
using System;
using System.Collections.Generic;

namespace pribeRel.Services.Log.Contract
{
    public interface ICrashReporter
    {
        bool Crashed { get; }
        IEnumerable<string> GetCrashedLogIdentifiers();
        void Add(string logIdentifier);
        void Remove(string logIdentifier);
        void Log(Exception exception, string code);
    }
}
