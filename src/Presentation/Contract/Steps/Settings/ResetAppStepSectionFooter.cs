/*
 * A footer for the reset section with fixed text: resetting erases local data but keeps the
 * account.
 */
namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class ResetAppStepSectionFooter : StepSectionFooter
    {
        public ResetAppStepSectionFooter(string rootLocatorIdentifier, bool isHtmlText)
            : base("If you reset your app, all data will be erased from this device. This will not delete your pribeRel account.", rootLocatorIdentifier, isHtmlText)
        {

        }
    }
}
