/*
 * Wraps an IProcessInformation so that its current process reports extra resource links next to
 * its own, while every other member reads through to the wrapped object. ProcessFacade does the
 * merge, and the outer facade only swaps that wrapper in for CurrentProcess.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Presentation
{
    public class ProcessInformationFacade : IProcessInformation
    {
        private readonly IProcessInformation _origin;

        public ProcessInformationFacade(IProcessInformation origin, IEnumerable<ResourceLink> additionalLinks)
        {
            _origin = origin;
            // The wrapper is built once, from the process that is current at construction. If
            // origin later returns a different process, this facade still wraps the earlier one.
            CurrentProcess = new ProcessFacade(origin.CurrentProcess, additionalLinks);
        }
        
        public IProcess CurrentProcess { get; }

        public AuthenticationState AuthenticatedState => _origin.AuthenticatedState;

        public IEnumerable<Capability> Capabilities => _origin.Capabilities;
        
        public ResourceLink UpgradeLink => _origin.UpgradeLink;
        
        public bool UpgradeActioned => _origin.UpgradeActioned;

        public IEnumerable<DeviceCapability> DeviceCapabilities => _origin.DeviceCapabilities;
        
        internal class ProcessFacade : IProcess
        {
            private readonly IProcess _origin;
            private readonly IEnumerable<ResourceLink> _additionalLinks;

            internal ProcessFacade(IProcess origin, IEnumerable<ResourceLink> additionalLinks)
            {
                _origin = origin;
                _additionalLinks = additionalLinks;
            }

            public string ProcessId
            {
                get { return _origin.ProcessId; }
                // Setters write through to the wrapped process, so changes made through the facade
                // show on the original.
                set { _origin.ProcessId = value; }
            }

            public ProcessState ProcessState
            {
                get { return _origin.ProcessState; }
                set { _origin.ProcessState = value; }
            }

            /// <summary>
            /// Union runs again on each enumeration. It yields the origin's links first, then the
            /// additional links not already present by ResourceLink equality. For example, origin
            /// [A, B] with additional [B, C] gives [A, B, C].
            /// </summary>
            public IEnumerable<ResourceLink> CurrentLinks => _origin.CurrentLinks.Union(_additionalLinks);

            public string CurrentResource
            {
                get { return _origin.CurrentResource; }
                set { _origin.CurrentResource = value; }
            }

            public IdentityProofingLevel ProcessIPLevel
            {
                get { return _origin.ProcessIPLevel; } 
                set { _origin.ProcessIPLevel = value; } 
            }
        }
    }
}
