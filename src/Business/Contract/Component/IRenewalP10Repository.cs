/*
 * Stores, reads and deletes p10 strings keyed by correlationId; HasRenewalP10 tests for one.
 */
namespace pribeRel.Business.Contract.Component
{
    public interface IRenewalP10Repository
    {
        bool HasRenewalP10(string correlationId);
        string GetRenewalP10(string correlationId);
        void SetRenewalP10(string correlationId, string p10);
        void DeleteRenewalP10(string correlationId);
    }
}
