/*
 * Event states; Raised is the default zero value.
 */
namespace pribeRel.Business.Contract.Model
{
    public enum EventStatus
    {
        Raised,
        Handled,
        Timeout,
        Queued,
        Reserved
    }
}
