using pribeRel.Services.Dependency.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Application.Launcher.Contract
{
    public enum EnvironmentType
    {
        MOCK = 0,
        FTI = 1,
        UCTD = 2,
        EFIX = 3,
        PEN = 4,
        PROD = 5,
    }

    public interface ILauncher
    {
        IDependencyService Configure(LaunchConfiguration configuration, ILogConfig logConfig, Environment environment);
    }
}
