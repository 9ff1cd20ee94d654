/*
 * Bundle of shared services handed to states: step storage and evaluation, the version component,
 * logging, AutoMapper, the navigation mediator and the application object.
 */
using AutoMapper;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Log.Contract;
using pribeRel.Business.Contract.Common.Application;

namespace pribeRel.Presentation.States
{
    public interface IStateContext
    {
        IStepRepository StepRepository { get; }
        IStepEvaluator StepEvaluator { get; }
        IVersionComponent VersionComponent { get; }
        ILogger Logger { get; }
        IMapper Mapper { get; }
        INavigationMediator NavigationMediator { get; }
        IApplication Application { get; }
    }
}
