/*
 * Shows a step screen with a centred action bar, an information banner, a vertical list filled by
 * LinkingDocumentAdapter, and save-for-later and cancel buttons. OnViewModelLoaded builds the
 * header, inflates the content layout, caches the views in fields and sets up the list.
 * AttachBindings reads those cached fields to tie each view to its view-model control, so it
 * depends on OnViewModelLoaded having filled them.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Linking;

namespace pribeRel.Droid.Steps.LinkingDocument
{
  /// <summary>
  /// Registers the activity with Android, locked to portrait, with the soft keyboard hidden when
  /// the screen opens.
  /// </summary>
  [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.StateHidden,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
  )]
  public class LinkingDocumentActivity : StepActivity<LinkingDocumentIntroViewModel>
  {
    private TextView _actionTitle;
    private RelativeLayout _screenTitle;
    protected Button _helpButton;

    protected TextViewHTML _information;
    protected ImageView _informationIcon;
    protected Button _btnSave;
    protected Button _btnCancel;

    protected override void OnViewModelLoaded()
    {
      Window.SetNavigationBarColor(Resources.GetColor(Resource.Color.aaccIcon, Theme));
      SetActionBar(Resource.Layout.action_bar_center_layout, ViewModel.Title.Label);
      // The header views are looked up right after SetActionBar and before SetContentView swaps in
      // the content layout.
      _actionTitle = FindViewById<TextView>(Resource.Id.tvSmallTitle);
      _screenTitle = FindViewById<RelativeLayout>(Resource.Id.rlTitle);
      _helpButton = FindViewById<Button>(Resource.Id.btnHelp);
      SetContentView(Resource.Layout.linking_options_activity);

      _information = FindViewById<TextViewHTML>(Resource.Id.tvHTMLInformation);
      _informationIcon = FindViewById<ImageView>(Resource.Id.imgInformationIcon);
      _btnSave = FindViewById<Button>(Resource.Id.btnSaveForLater);
      _btnCancel = FindViewById<Button>(Resource.Id.btnCancel);

      var recyclerView = FindViewById<RecyclerView>(Resource.Id.rcy);
      var layoutManager = new LinearLayoutManager(this);
      recyclerView.SetLayoutManager(layoutManager);
      // Tells RecyclerView that changes to its items never change its own size, so it can skip
      // relaying itself out when the list contents change.
      recyclerView.HasFixedSize = true;

      var dividerItemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
      // Replaces the default divider drawable with the app's line drawable.
      dividerItemDecoration.Drawable = ContextCompat.GetDrawable(this, Resource.Drawable.mir_line);
      recyclerView.AddItemDecoration(dividerItemDecoration);

      recyclerView.SetAdapter(new LinkingDocumentAdapter(this, ViewModel));
    }

    protected override void AttachBindings()
    {
      // Base bindings are attached first; this screen's header, banner and button bindings are
      // added after them.
      base.AttachBindings();
      
      //Header
      Bind(ViewModel.Title, _actionTitle, _screenTitle);
      Bind(ViewModel.HelpButton, _helpButton);

      Bind(ViewModel.PageBanner, _informationIcon, _information);

      //Buttons
      Bind(ViewModel.SaveForLaterButton, _btnSave, true);
      Bind(ViewModel.CancelButton, _btnCancel, true);
    }
  }
}
