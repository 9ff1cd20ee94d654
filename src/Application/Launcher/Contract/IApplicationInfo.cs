/*
 * Read-only contract for the application's name, version, build date and files directory.
 */
namespace pribeRel.Application.Launcher.Contract
{
    public interface IApplicationInfo
    {
        string Name { get; }
        string Version { get; }
        string BuildDate { get; }
        string FilesDirectory { get; }
    }
}
