/*
 * Logger settings: a level, a sensitive-logging flag and a per-file size limit.
 */
namespace pribeRel.Services.Log.Contract
{
    public interface ILogConfig
    {
        LogLevel Level { get; }
        bool LogSensitive { get; }
        long MaxSizePerFile { get; }
    }
}
