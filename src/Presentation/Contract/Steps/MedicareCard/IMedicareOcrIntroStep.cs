/*
 * Step contract that offers manual entry, a scan, or going back.
 */
namespace pribeRel.Presentation.Contract.Steps.MedicareCard
{
    public interface IMedicareOcrIntroStep : IStep
    {
        void OnEnterManually();
        void OnPerformScan();
        void OnPreviousAsync();
    }
}
