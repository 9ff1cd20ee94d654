/*
 * Step contract that offers a scan, manual entry, or going back.
 */
namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public interface IDriverLicenceOCRIntroStep : IStep
    {
        void OnPerformScan();
        void OnEnterManually();
        void OnPreviousAsync();
    }
}
