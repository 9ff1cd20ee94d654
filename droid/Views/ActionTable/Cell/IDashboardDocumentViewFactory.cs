/*
 * Declares a factory that builds a DashboardDocumentView for a given dashboard IDocument.
 */
using Android.Runtime;
using pribeRel.Droid.Constants;
using pribeRel.Droid.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    [Register("I" + nameof(IDashboardDocumentViewFactory) + AssemblyConstants.Namespace)]
    public interface IDashboardDocumentViewFactory
    {
        DashboardDocumentView CreateDocumentView(IDocument document);
    }
}
