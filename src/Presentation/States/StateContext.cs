/*
 * Bundles the services the states share through IStateContext: step repository, step evaluator,
 * version component, logger, mapper, navigation mediator and application. Each property is
 * get-only and set once in the constructor, so the bundle cannot change after construction.
 * Arguments are stored as given, without null checks.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation.States
{
    public class StateContext : IStateContext
    {
        public IStepRepository StepRepository { get; }

        public IStepEvaluator StepEvaluator { get; }
        public IVersionComponent VersionComponent { get; }
        public ILogger Logger { get; }
        public IMapper Mapper { get; }

        public INavigationMediator NavigationMediator { get; }

        public IApplication Application { get; }

        public StateContext(
            IStepRepository stepRepository,
            IStepEvaluator stepEvaluator,
            IVersionComponent versionComponent,
            ILogger logger, 
            IMapper mapper,
            INavigationMediator navigationMediator, 
            IApplication application)
        {
            StepRepository = stepRepository;
            StepEvaluator = stepEvaluator;
            VersionComponent = versionComponent;
            Logger = logger;
            Mapper = mapper;
            NavigationMediator = navigationMediator;
            Application = application;
        }
    }
}
