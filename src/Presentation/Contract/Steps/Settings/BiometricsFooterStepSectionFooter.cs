/*
 * A footer under the biometrics settings section; it passes text, locator root and HTML flag
 * straight to StepSectionFooter.
 */
namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class BiometricsFooterStepSectionFooter : StepSectionFooter
    {
        public BiometricsFooterStepSectionFooter(string value, string rootLocatorIdentifier, bool isHtmlText)
            : base(value, rootLocatorIdentifier, isHtmlText)
        {
        }
    }
}
