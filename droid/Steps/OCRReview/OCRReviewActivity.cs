/*
 * Base for OCR review screens: a subclass supplies the navigation bar title and the list adapter,
 * and OnViewModelLoaded builds the shared screen around them. It colours the system navigation
 * bar, sets the action bar and the OCR review layout, and finds the buttons. It then sets up the
 * review RecyclerView as a vertical list with dividers before installing the subclass's adapter.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.Linking.Document;
using Content = Android.Content;

namespace pribeRel.Droid.Steps.OCRReview
{
    public abstract class OCRReviewActivity<V> : StepActivity<V> where V: IViewModel
    {
        protected TextView ActionTitle;
        protected RelativeLayout ScreenTitle;
        protected Button EditButton;
        protected Button RescanButton;

        protected Button SubmitButton;
        protected Button CancelButton;

        protected TextViewHTML Information;
        protected ImageView InformationIcon;

        public abstract string NavigationBarTitle { get; }
        public abstract IEnumerable<IInput> Inputs { get; }

        protected abstract OCRReviewCellViewAdapter LoadViewAdapter();
        
        OCRReviewCellViewAdapter ViewAdapter { get; set; }
        public abstract bool DateOfBirthEditable { get; }
        
        protected override void OnViewModelLoaded()
        {
            this.Window.SetNavigationBarColor(this.Resources.GetColor(pribeRel.Droid.Resource.Color.navigationBar, this.Theme));

            SetActionBar(Resource.Layout.actionbarempty, NavigationBarTitle);

            // These are looked up after the action bar is set and before the content layout is
            // set.
            ActionTitle = FindViewById<TextView>(Resource.Id.text_action_title);
            ScreenTitle = FindViewById<RelativeLayout>(Resource.Id.screen_title);
            
            SetContentView(Resource.Layout.OCRReview_Screen);
            
            BackButton = FindViewById<ImageButton>(Resource.Id.imagebutton_back);
            
            // The button with the help id is reused as the Edit button, with its text replaced by
            // the edit string.
            EditButton = FindViewById<Button>(Resource.Id.button_help);
            EditButton.Text = this.Resources.GetString(Resource.String.button_edit);
            
            RescanButton = FindViewById<Button>(Resource.Id.button_rescan);

            SubmitButton = FindViewById<Button>(Resource.Id.button_submit);
            CancelButton = FindViewById<Button>(Resource.Id.button_cancel);

            var viewReviewDetails = FindViewById<RecyclerView>(Resource.Id.review_review_details_recycler_view);
            var layoutManager = new LinearLayoutManager(this);
            viewReviewDetails.SetLayoutManager(layoutManager);
            // HasFixedSize tells the RecyclerView that adapter changes do not alter its own size,
            // so it can skip a full layout pass for them.
            viewReviewDetails.HasFixedSize = true;
            var dividerItemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
            dividerItemDecoration.Drawable = ContextCompat.GetDrawable(this, Resource.Drawable.global_divider_color_light);
            viewReviewDetails.AddItemDecoration(dividerItemDecoration);

            // LoadViewAdapter runs once here, after the buttons and the list are set up but before
            // Information and InformationIcon are found, so an override cannot use those two yet.
            ViewAdapter = LoadViewAdapter();

            viewReviewDetails.SetAdapter(ViewAdapter);

            Information = FindViewById<TextViewHTML>(Resource.Id.group_text);
            InformationIcon = FindViewById<ImageView>(Resource.Id.infoIcon);
        }
    }
}
