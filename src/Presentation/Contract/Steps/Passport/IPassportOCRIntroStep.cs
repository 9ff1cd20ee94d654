/*
 * Step contract that offers manual entry, a scan, or going back.
 */
namespace pribeRel.Presentation.Contract.Steps.Passport
{
    public interface IPassportOCRIntroStep : IStep
    {
        void OnEnterManually();
        void OnPerformScan();
        void OnPreviousAsync();
    }
}
