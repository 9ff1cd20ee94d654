/*
 * Supplies fixed title, description, type code and locator strings for a dashboard document tied
 * to a step, which the constructor hands to the base class.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public class FacialVerification : StepAccessibleDocument
    {
        public FacialVerification(IStep step) : base(step)
        { }

        protected override string Title => "Match your face";
        protected override string Description => "Against your passport photo";

        protected override string TypeCode => "MF";
        protected override string LocatorDocumentType => "matchyourface";
    }
}
