/*
 * Defines the environment kinds and a launcher contract that turns a launch configuration, log
 * settings and environment into a dependency service.
 */
using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Application.Launcher.Contract
{
    public enum EnvironmentType
    {
        Mock = 0,
        FTI = 1,
        UCTC = 2,
        Efix = 3,
        Pentest = 4,
        Production = 5,
    }

    public interface ILauncher
    {
        IDependencyService Configure(LaunchConfiguration configuration, ILogConfig logConfig, Environment environment);
    }
}
