/*
 * Defines a state with no usable steps: starting it always throws a BindingFailed business
 * exception from CreateInitialStep.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;

namespace pribeRel.Presentation.States
{
    public class BindingFailedState : BaseState
    {
        public BindingFailedState(
            IStateContext stateContext, 
            IDeviceRegistrationComponent deviceRegistrationComponent, 
            ILocalCredentialComponent localCredentialComponent,
            ILogShipperComponent logShipperComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            // BindingFailed is one of BaseState's reset-app codes.
            throw new BusinessException(BusinessExceptionCode.BindingFailed);
        }
    }
}
