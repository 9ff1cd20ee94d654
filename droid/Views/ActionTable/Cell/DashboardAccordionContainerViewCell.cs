/*
 * Holds one dashboard accordion, whose header is bound to an item and whose body lists a view for
 * each of the item's documents. Bind first clears the bindings and document views left from the
 * last item. It then stores the accordion's new bindings, sets the alert icon, and rebuilds the
 * document views through the factory. Unbind detaches every stored binding and unbinds every
 * document view now in the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Helpers;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using pribeRel.Droid.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Droid.Views.ActionTable.Cell
{
    public class DashboardAccordionContainerViewCell : RecyclerView.ViewHolder
    {
        public DashboardStepSectionAccordionItem Item { get; private set; }

        private readonly Accordion _accordion;
        private readonly LinearLayout _documentContainer;
        private readonly ImageView _accordionHeaderAlertIcon;
        protected Action<DashboardStepSectionAccordionItem> Callback;
        private readonly IDashboardDocumentViewFactory _dashboardDocumentViewFactory;

        /// <summary>
        /// Holds the bindings returned by the accordion, so that Unbind can detach them before a
        /// rebind or a recycle.
        /// </summary>
        protected IList<GalaSoft.MvvmLight.Helpers.Binding> BindingList = new List<GalaSoft.MvvmLight.Helpers.Binding>();

        public DashboardAccordionContainerViewCell(View view) : base(view)
        {
            _documentContainer = view.FindViewById<LinearLayout>(Resource.Id.view_dashboard_document_container);
            _accordion = view.FindViewById<Accordion>(Resource.Id.view_dashboard_accordion);
            _accordionHeaderAlertIcon = _accordion.FindViewById<ImageView>(Resource.Id.accordion_header_alert_icon);

            _dashboardDocumentViewFactory = new DashboardDocumentViewFactory(_documentContainer.Context);
        }

        public void Bind(DashboardStepSectionAccordionItem item)
        {
            Item = item;
            // Unbind runs before the new bindings are added, so bindings of the item bound before
            // never receive the new item's changes.
            Unbind();
            var bindings = _accordion.Bind(item);
            foreach (var binding in bindings)
            {
                BindingList.Add(binding);
            }

            // The icon appears when any document is a LinkingProcessDocument. An empty list leaves
            // it Invisible, still taking space.
            var hasAlerts = Item.Items.Any(d => d is LinkingProcessDocument);
            _accordionHeaderAlertIcon.Visibility = hasAlerts ? ViewStates.Visible : ViewStates.Invisible;
            LoadDocuments(Item.Items);
        }

        private void LoadDocuments(IEnumerable<IDocument> documents)
        {
            // The document views are unbound before they are removed, because UnbindDocuments
            // finds them by walking the container's children.
            UnbindDocuments();
            _documentContainer.RemoveAllViews();

            foreach (var document in documents)
            {
                // The factory builds a view for the document, which is filled by Update before it
                // is added, so views keep the source order.
                var item = _dashboardDocumentViewFactory.CreateDocumentView(document);
                item.Update(document);
                _documentContainer.AddView(item);
            }
        }


        public void Unbind()
        {
            foreach (var item in BindingList)
            {
                item.Detach();
            }

            BindingList.Clear();
            UnbindDocuments();
        }

        private void UnbindDocuments()
        {
            var count = _documentContainer.ChildCount;
            for (var i = 0; i < count; i++)
            {
                // Children that are not DashboardDocumentView come out null from the cast and are
                // skipped.
                var view = _documentContainer.GetChildAt(i) as DashboardDocumentView;
                view?.Unbind();
            }
        }
    }
}
