/*
 * Declares concrete row types that differ only in two constant properties. Each of the seven
 * document kinds has a plain row and a linking row. A plain row and its linking counterpart return
 * the same DocumentKind text; IsLinkingProcess is false for the plain one and true for the linking
 * one. No class adds state or behaviour beyond these properties, and both constructors of each
 * class only forward to DashboardDocumentView.
 */
using Android.Content;
using Android.Util;

// The document rows of the dashboard's and the account details' document lists, one class per kind of document, made
// by DashboardDocumentViewFactory from the IDocument they show. Each is the shared document row of DashboardDocumentView
// (layout dashboard_document_row: title, description, type code and divider, bound to the document in Update; a row of a
// linking-process document gets the linking frame and badge; tapping a row runs the document's StartDocument).
// DocumentKind names the kind of document the row stands for; IsLinkingProcess says whether it is a document still
// being linked.
namespace pribeRel.Droid.Steps.Dashboard.Documents
{
    /// <summary>
    /// Plain visa row; the linking visa row further down differs from it only in IsLinkingProcess.
    /// </summary>
    public class DashboardDocumentAustralianVisaView : DashboardDocumentView
    {
        /// <summary>
        /// Constructor for rows created in code with only a context; nothing runs beyond the base
        /// constructor.
        /// </summary>
        public DashboardDocumentAustralianVisaView(Context context) : base(context)
        {
        }

        /// <summary>
        /// The (Context, IAttributeSet) signature is the one Android's layout inflater calls when
        /// the view is named in XML; it likewise only forwards to the base.
        /// </summary>
        public DashboardDocumentAustralianVisaView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// A constant expression-bodied property: the same string on every call and for every
        /// instance, never taken from the bound document.
        /// </summary>
        public string DocumentKind => "Australian visa";

        /// <summary>
        /// Fixed at false for the plain row types; only the seven DashboardLinkingDocument types
        /// return true.
        /// </summary>
        public bool IsLinkingProcess => false;
    }

    /// <summary>
    /// Birth certificate row, the same shape as the visa row with its own kind text.
    /// </summary>
    public class DashboardDocumentBirthCertificateView : DashboardDocumentView
    {
        public DashboardDocumentBirthCertificateView(Context context) : base(context)
        {
        }

        public DashboardDocumentBirthCertificateView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Birth certificate";

        public bool IsLinkingProcess => false;
    }

    public class DashboardDocumentCitizenshipCertificateView : DashboardDocumentView
    {
        public DashboardDocumentCitizenshipCertificateView(Context context) : base(context)
        {
        }

        public DashboardDocumentCitizenshipCertificateView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Citizenship certificate";

        public bool IsLinkingProcess => false;
    }

    public class DashboardDocumentDriverLicenceView : DashboardDocumentView
    {
        public DashboardDocumentDriverLicenceView(Context context) : base(context)
        {
        }

        public DashboardDocumentDriverLicenceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Driver licence";

        public bool IsLinkingProcess => false;
    }

    public class DashboardDocumentImmiCardView : DashboardDocumentView
    {
        public DashboardDocumentImmiCardView(Context context) : base(context)
        {
        }

        public DashboardDocumentImmiCardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "ImmiCard";

        public bool IsLinkingProcess => false;
    }

    public class DashboardDocumentMedicareView : DashboardDocumentView
    {
        public DashboardDocumentMedicareView(Context context) : base(context)
        {
        }

        public DashboardDocumentMedicareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Medicare card";

        public bool IsLinkingProcess => false;
    }

    public class DashboardDocumentPassportView : DashboardDocumentView
    {
        public DashboardDocumentPassportView(Context context) : base(context)
        {
        }

        public DashboardDocumentPassportView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Passport";

        public bool IsLinkingProcess => false;
    }

    /// <summary>
    /// First of the linking rows. Its constructors and kind text match its plain counterpart, so
    /// code that tells the two apart has to read IsLinkingProcess or the type, not DocumentKind.
    /// </summary>
    public class DashboardLinkingDocumentAustralianVisaView : DashboardDocumentView
    {
        public DashboardLinkingDocumentAustralianVisaView(Context context) : base(context)
        {
        }

        public DashboardLinkingDocumentAustralianVisaView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Australian visa";

        /// <summary>
        /// This true is the only member that sets the linking rows apart from the plain ones.
        /// </summary>
        public bool IsLinkingProcess => true;
    }

    public class DashboardLinkingDocumentBirthCertificateView : DashboardDocumentView
    {
        public DashboardLinkingDocumentBirthCertificateView(Context context) : base(context)
        {
        }

        public DashboardLinkingDocumentBirthCertificateView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Birth certificate";

        public bool IsLinkingProcess => true;
    }

    /// <summary>
    /// The type name drops the word Certificate, but DocumentKind returns the same text as
    /// DashboardDocumentCitizenshipCertificateView. Matching on the type name needs this shorter
    /// spelling, while the kind text stays the same.
    /// </summary>
    public class DashboardLinkingDocumentCitizenshipView : DashboardDocumentView
    {
        public DashboardLinkingDocumentCitizenshipView(Context context) : base(context)
        {
        }

        public DashboardLinkingDocumentCitizenshipView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Citizenship certificate";

        public bool IsLinkingProcess => true;
    }

    public class DashboardLinkingDocumentDriverLicenceView : DashboardDocumentView
    {
        public DashboardLinkingDocumentDriverLicenceView(Context context) : base(context)
        {
        }

        public DashboardLinkingDocumentDriverLicenceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Driver licence";

        public bool IsLinkingProcess => true;
    }

    public class DashboardLinkingDocumentImmiCardView : DashboardDocumentView
    {
        public DashboardLinkingDocumentImmiCardView(Context context) : base(context)
        {
        }

        public DashboardLinkingDocumentImmiCardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "ImmiCard";

        public bool IsLinkingProcess => true;
    }

    /// <summary>
    /// Medicare linking row: the kind text is "Medicare card", longer than the type name, as in its
    /// plain counterpart.
    /// </summary>
    public class DashboardLinkingDocumentMedicareView : DashboardDocumentView
    {
        public DashboardLinkingDocumentMedicareView(Context context) : base(context)
        {
        }

        public DashboardLinkingDocumentMedicareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Medicare card";

        public bool IsLinkingProcess => true;
    }

    public class DashboardLinkingDocumentPassportView : DashboardDocumentView
    {
        public DashboardLinkingDocumentPassportView(Context context) : base(context)
        {
        }

        public DashboardLinkingDocumentPassportView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string DocumentKind => "Passport";

        /// <summary>
        /// The last linking row. As in the other six, the property is a fixed true with no setter,
        /// so one instance never switches between linking and plain; showing the other state takes
        /// an instance of the other type.
        /// </summary>
        public bool IsLinkingProcess => true;
    }
}
