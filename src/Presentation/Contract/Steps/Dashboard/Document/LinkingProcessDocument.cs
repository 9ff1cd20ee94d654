/*
 * Base for linking-process entries, fixing ScreenName to dashboard and ComponentType to
 * linkingdocument.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public abstract class LinkingProcessDocument : LocatorDocument
    {
        public override string ScreenName => "dashboard";

        public override string ComponentType => "linkingdocument";
    }
}
