/*
 * Base for documents offered on the confirm your name screen, giving each the confirmyourname
 * screen name.
 */
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Presentation.Contract.Steps.Linking.DocumentItem
{
    public abstract class LinkingDocument : LocatorDocument
    {
        public override string ScreenName => "confirmyourname";
    }
}
