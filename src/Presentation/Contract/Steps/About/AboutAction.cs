/*
 * Action subtypes for the About area, usable as the S of IActionStep.
 */
namespace pribeRel.Presentation.Contract.Steps.About
{
    public enum AboutAction
    {
        About,
        Tutorial,
        SupportedServices,
        Feedback,
        Help,
    }
}
