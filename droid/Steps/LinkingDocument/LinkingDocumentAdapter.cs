/*
 * Feeds the linking-document intro list. The constructor builds a lazy sequence of rows: a
 * current-name row, a proposed-name row, then one row per entry of the view model's DocumentList,
 * with marriage and change-of-name certificates wrapped in their own item classes. GetItemViewType
 * turns each item's class into a view-type constant, OnCreateViewHolder turns that constant back
 * into a holder, and OnBindViewHolder fills the holder according to its kind. Document holders are
 * unbound when recycled or detached. The item classes at the end form the row model: name rows
 * carry two labels, and document rows carry an IDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

using pribeRel.Droid.Steps.Dashboard;
using pribeRel.Droid.Steps.LinkingDocument.LinkingDocumentViews;
using pribeRel.Droid.Views.ActionTable.Cell.ConfirmName;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Contract.Steps.Linking;
using pribeRel.Presentation.Contract.Steps.Linking.DocumentItem;

namespace pribeRel.Droid.Steps.LinkingDocument
{
    public class LinkingDocumentAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View-type codes; each one must appear both in GetItemViewType and in OnCreateViewHolder,
        /// or that row throws ArgumentException.
        /// </summary>
        protected const int CurrentNameViewType = 1;
        protected const int ProposedNameViewType = 2;
        protected const int MarriageCertificateDocumentViewType = 3;
        protected const int ChangeOfNameCertificateDocumentViewType = 4;

        /// <summary>
        /// Union leaves this as a deferred query. Every Count or ElementAt call enumerates it again
        /// and reruns the Select, which creates new item objects and reads DocumentList as it is at
        /// that moment.
        /// </summary>
        readonly IEnumerable<LinkingDocumentItem> _items;
        readonly Context _context;

        public LinkingDocumentAdapter(Context context, LinkingDocumentIntroViewModel ViewModel)
        {

            _items = new LinkingDocumentItem[]
            {
                new CurrentNameLinkingDocumentItem(
                    ViewModel.CurrentNameTitle,
                    ViewModel.CurrentNameValue),
                new ProposedNameLinkingDocumentItem(
                    ViewModel.ProposedNameTitle,
                    ViewModel.ProposedNameValue)
            }.Union(
                ViewModel.DocumentList.Select(doc =>
                {
                    switch (doc)
                    {
                        case MarriageCertificateDocument _:
                            // The marriage branch casts to LinkingDocumentItemDocument so that the
                            // lambda's return type is the common base; the change-of-name item
                            // then converts to it implicitly.
                            return (LinkingDocumentItemDocument)new MarriageCertificateLinkingDocumentItem(doc);
                        case NameChangeCertificateDocument _:
                            return new ChangeOfNameLinkingDocumentItem(doc);
                        default:
                            // Because the query is deferred, an unknown document type throws here
                            // on the first enumeration, such as ItemCount or ElementAt, not in the
                            // constructor.
                            throw new NotImplementedException("Unrecognised linking document type: " + doc.GetType().Name);
                    }
                }));

            _context = context;
        }

        /// <summary>
        /// Two name rows plus the documents: with three documents, the count is 5.
        /// </summary>
        public override int ItemCount => _items.Count();

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions 0 and 1 are the current and proposed name rows. From 2 on, position p is
            // document p - 2 in DocumentList order, so position 3 is the second document.
            LinkingDocumentItem itemAtPosition = _items.ElementAt(position);
            // Holders are told apart by their class; a holder that is neither a name holder nor a
            // document holder is left unbound.
            switch (holder)
            {
                case NameViewHolder nameViewHolder:
                    nameViewHolder.Bind(itemAtPosition as LinkingDocumentItemName);
                    break;
                case DocumentViewHolder documentViewHolder:
                    documentViewHolder.Bind(itemAtPosition as LinkingDocumentItemDocument);
                    break;
            }
        }

        /// <summary>
        /// Tests the item's class and returns its code, so a marriage certificate at position 2
        /// gives 3; any other item class reaches the ArgumentException.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            LinkingDocumentItem item = _items.ElementAt(position);
            switch (item)
            {
                case CurrentNameLinkingDocumentItem _:
                    return CurrentNameViewType;
                case ProposedNameLinkingDocumentItem _:
                    return ProposedNameViewType;
                case MarriageCertificateLinkingDocumentItem _:
                    return MarriageCertificateDocumentViewType;
                case ChangeOfNameLinkingDocumentItem _:
                    return ChangeOfNameCertificateDocumentViewType;
            }

            throw new System.ArgumentException();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            LayoutInflater.From(parent.Context);

            switch (viewType)
            {
                // Name rows get cells built around the parent. Document rows get a new document
                // view, created with the parent's context and wrapped in DocumentViewHolder.
                case CurrentNameViewType:
                    return new CurrentNameViewCell(parent);
                case ProposedNameViewType:
                    return new ProposedNameViewCell(parent);
                case MarriageCertificateDocumentViewType:
                    return new DocumentViewHolder(new MarriageCertificateDocumentView(parent.Context));
                case ChangeOfNameCertificateDocumentViewType:
                    return new DocumentViewHolder(new ChangeOfNameCertificateDocumentView(parent.Context));
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Unbind any view held fields so GC can
        /// collect the underlying objects.
        /// </summary>
        /// <param name="holder"></param>
        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            // Name holders hold nothing to release and go straight to the base call.
            if (holder is DocumentViewHolder documentViewHolder)
            {
                documentViewHolder.Unbind();
            }
            base.OnViewRecycled(holder);
        }
        /// <summary>
        /// Unbind any view held fields so GC can
        /// collect the underlying objects.
        /// </summary>
        /// <param name="holder"></param>
        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            if (holder is DocumentViewHolder documentViewHolder)
            {
                documentViewHolder.Unbind();
            }
            base.OnViewDetachedFromWindow(holder);
        }

        /// <summary>
        /// Holds one DashboardDocumentView. Binding passes the item's document to the view's own
        /// Update, and Unbind forwards to the view's Unbind.
        /// </summary>
        public class DocumentViewHolder : RecyclerView.ViewHolder
        {
            readonly DashboardDocumentView _documentView;
            readonly TextView _title;
            readonly TextView _description;
            readonly TextView _typeCode;

            public DocumentViewHolder(DashboardDocumentView documentView) : base(documentView)
            {
                _documentView = documentView;
                _title = _documentView.FindViewById<TextView>(Resource.Id.title);
                _description = _documentView.FindViewById<TextView>(Resource.Id.description);
                _typeCode = _documentView.FindViewById<TextView>(Resource.Id.document_type);

                // Replaces only the left padding of the left container with the linking-document
                // dimension and keeps the other three sides. GetDimension returns pixels as a
                // float, so the cast truncates: 16.8 becomes 16.
                LinearLayout left_Container = _documentView.FindViewById<LinearLayout>(Resource.Id.left_Container);
                View containerView = left_Container;
                int paddingRight = containerView.PaddingRight;
                int paddingTop = containerView.PaddingTop;
                int paddingBottom = containerView.PaddingBottom;
                containerView.SetPadding((int)_documentView.Context.Resources.GetDimension(Resource.Dimension.linking_document_name_value_padding), paddingTop,
                    paddingRight, paddingBottom);
            }

            public void Bind(LinkingDocumentItemDocument item)
            {
                var document = item.Document;
                _documentView.Update(document, false);
            }

            public void Unbind()
            {
                _documentView?.Unbind();
            }
        }

        /// <summary>
        /// Shows a name row by copying the Label text of the item's title and description controls
        /// into the two text views found at construction.
        /// </summary>
        public class NameViewHolder : RecyclerView.ViewHolder
        {
            readonly TextView _title;
            readonly TextView _description;

            public NameViewHolder(View itemView) : base(itemView)
            {
                _title = itemView.FindViewById<TextView>(Resource.Id.title);
                _description = itemView.FindViewById<TextView>(Resource.Id.description);
            }

            public void Bind(LinkingDocumentItemName item)
            {
                _title.Text = item.Title.Label;
                _description.Text = item.Description.Label;
            }
        }
    }

    /// <summary>
    /// Base of the row model. The protected constructor allows only subclasses, and the adapter
    /// tells rows apart purely by their concrete class.
    /// </summary>
    public abstract class LinkingDocumentItem
    {
        protected LinkingDocumentItem()
        {
        }
    }

    public class LinkingDocumentItemDocument : LinkingDocumentItem
    {
        public IDocument Document { get; }

        public LinkingDocumentItemDocument(IDocument document)
        {
            Document = document;
        }
    }

    public class LinkingDocumentItemName : LinkingDocumentItem
    {
        public LabelControl Title { get; }
        public LabelControl Description { get; }

        public LinkingDocumentItemName(LabelControl title, LabelControl description)
        {
            Title = title;
            Description = description;
        }
    }

    /// <summary>
    /// Adds nothing to its base; its class alone makes GetItemViewType choose CurrentNameViewType.
    /// </summary>
    public class CurrentNameLinkingDocumentItem : LinkingDocumentItemName
    {
        public CurrentNameLinkingDocumentItem(LabelControl title, LabelControl description) : base(title, description)
        {
        }
    }

    /// <summary>
    /// Its class alone makes GetItemViewType choose ProposedNameViewType.
    /// </summary>
    public class ProposedNameLinkingDocumentItem : LinkingDocumentItemName
    {
        public ProposedNameLinkingDocumentItem(LabelControl title, LabelControl description) : base(title, description)
        {
        }
    }

    /// <summary>
    /// Marker class: its type alone maps the row to MarriageCertificateDocumentViewType, and so to
    /// MarriageCertificateDocumentView.
    /// </summary>
    public class MarriageCertificateLinkingDocumentItem : LinkingDocumentItemDocument
    {
        public MarriageCertificateLinkingDocumentItem(IDocument document) : base(document)
        {
        }
    }

    /// <summary>
    /// Its type alone maps the row to ChangeOfNameCertificateDocumentView.
    /// </summary>
    public class ChangeOfNameLinkingDocumentItem : LinkingDocumentItemDocument
    {
        public ChangeOfNameLinkingDocumentItem(IDocument document) : base(document)
        {
        }
    }
}
