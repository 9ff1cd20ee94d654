/*
 * Log category enum; Application is its only value, numbered zero.
 */
namespace pribeRel.Business.Contract.Model
{
    public enum BusinessLogType
    {
        Application
    }

}
