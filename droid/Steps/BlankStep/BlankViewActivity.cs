/*
 * A placeholder step screen backed by EmptyViewModel: it shows the custom action bar with an
 * empty-string title over a blank layout and only wires up the inherited back button.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Droid.Steps.BlankStep
{
    [Activity(Label = "BlankViewActivity", 
              Theme = "@style/pribeRel.Theme", 
              WindowSoftInputMode = SoftInput.AdjustResize,
            ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class BlankViewActivity : StepActivity<EmptyViewModel>
    {
        protected override void OnViewModelLoaded()
        {
            SetActionBar(Resource.Layout.custom_actionbar, Resource.String.empty_string);
            SetContentView(Resource.Layout.act_step_blank);

            this.
                BackButton = FindViewById<ImageButton>(Resource.Id.action_bar_back);

        }
        /// <summary>
        /// Only the base bindings are attached, because this screen adds no controls of its own.
        /// </summary>
        protected override void AttachBindings()
        {
            base.AttachBindings();
        }
    }
}
