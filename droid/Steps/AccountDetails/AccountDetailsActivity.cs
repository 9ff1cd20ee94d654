/*
 * Builds the account details screen from its view model and keeps the document rows in step with
 * the bind cycle. OnViewModelLoaded sets up the bar, the action table and the documents container
 * once. AttachBindings runs on each resume: it binds the bar and the back button, then rebuilds
 * the document rows. OnBindingsDetached runs on each pause and unbinds and removes those rows.
 * _documentViews tracks them, so each rebuild starts from an empty set and no row is added twice.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using pribeRel.Droid.Steps.Dashboard;
using pribeRel.Droid.Views.ActionTable.Cell;
using pribeRel.Presentation.Contract.Steps.AccountDetails;

namespace pribeRel.Droid.Steps.AccountDetails
{
    /// <summary>
    /// The "My identity" tab: the pribeRel email (with its change-email link when the app offers it), the identity
    /// details (given names, family name, date of birth, identity strength) as an action table, and below it the
    /// verified documents, one document row each (tapping one opens it).
    /// </summary>
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class AccountDetailsActivity : StepActivity<AccountDetailsViewModel>
    {
        private RelativeLayout _screenBarTitle;
        private TextView _actionTitle;
        private LinearLayout _documentsContainer;
        /// <summary>
        /// Holds exactly the rows ShowDocuments added, so RemoveDocuments can unbind and detach
        /// them without touching any other child of the container.
        /// </summary>
        private readonly List<DashboardDocumentView> _documentViews = new List<DashboardDocumentView>();

        protected override void OnViewModelLoaded()
        {
            SetActionBar(Resource.Layout.action_bar, ViewModel.ScreenBar.Label);
            SetContentView(Resource.Layout.activity_account_details);

            _screenBarTitle = FindViewById<RelativeLayout>(Resource.Id.screenBarTitle);
            _actionTitle = FindViewById<TextView>(Resource.Id.action_title);
            // Replaces any back button SetActionBar picked from the bar. If no view has this id,
            // BackButton is null and the back key falls through to Android's default.
            BackButton = FindViewById<ImageButton>(Resource.Id.back_button);

            var recyclerView = FindViewById<RecyclerView>(Resource.Id.action_table);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.HasFixedSize = true;
            recyclerView.NestedScrollingEnabled = false;
            // The adapter gets the section list once, here, and is not rebound on resume.
            recyclerView.SetAdapter(new AccountDetailsActionListViewAdapter(ViewModel.AccountDetailsSectionList));

            _documentsContainer = FindViewById<LinearLayout>(Resource.Id.DocumentsContainer);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.ScreenBar, _actionTitle, _screenBarTitle);
            Bind(ViewModel.BackButton, BackButton);

            // Runs after the base and the other bindings on every resume, because the rows removed
            // on the previous pause have to be built again.
            ShowDocuments();
        }

        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();
            RemoveDocuments();
        }

        private void ShowDocuments()
        {
            RemoveDocuments();

            // ToList takes one snapshot, so the count and the indexing below agree. A null list
            // and an empty list both hide the container.
            var documents = ViewModel.Documents?.ToList();
            if (documents == null || documents.Count == 0)
            {
                _documentsContainer.Visibility = ViewStates.Gone;
                return;
            }

            var factory = new DashboardDocumentViewFactory(this);
            for (var i = 0; i < documents.Count; i++)
            {
                var documentView = factory.CreateDocumentView(documents[i]);
                // The flag is true for every row but the last: with three documents, rows 0 and 1
                // get true and row 2 gets false.
                documentView.Update(documents[i], i < documents.Count - 1);
                _documentsContainer.AddView(documentView);
                _documentViews.Add(documentView);
            }

            _documentsContainer.Visibility = ViewStates.Visible;
        }

        private void RemoveDocuments()
        {
            foreach (var documentView in _documentViews)
            {
                documentView.Unbind();
                _documentsContainer.RemoveView(documentView);
            }

            _documentViews.Clear();
        }
    }
}
