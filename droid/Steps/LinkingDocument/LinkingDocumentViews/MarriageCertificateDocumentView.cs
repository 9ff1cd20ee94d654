/*
 * A dashboard document view that differs only in its layout: InflateResource inflates the marriage
 * certificate layout and attaches it under this view.
 */
using Android.Content;
using Android.Views;
using pribeRel.Droid.Steps.Dashboard;

namespace pribeRel.Droid.Steps.LinkingDocument.LinkingDocumentViews
{
    public class MarriageCertificateDocumentView : DashboardDocumentView
    {
        public MarriageCertificateDocumentView(Context context) : base(context)
        {
            
        }

        protected override View InflateResource(Context context)
        {
            return LayoutInflater.FromContext(context).Inflate(Resource.Layout.marriage_certificate_document, this, true);
        }
    }
}
