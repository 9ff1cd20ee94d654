/*
 * Severity levels, declared from least to most severe: Verbose is 0 and Fatal is 5.
 */
namespace pribeRel.Services.Log.Contract
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }
}
