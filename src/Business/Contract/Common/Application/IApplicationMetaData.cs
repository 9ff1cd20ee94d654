/*
 * Describes the app build: its name, version, build date and files directory.
 */
namespace pribeRel.Business.Contract.Common.Application
{
    public interface IApplicationMetaData
    {
        string Name { get; }

        string Version { get; }

        string BuildDate { get; }

        string FilesDirectory { get; }
    }
}
