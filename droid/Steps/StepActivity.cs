using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using GalaSoft.MvvmLight.Helpers;
using Google.Android.Material.Tabs;
using pribeRel.Droid.DataBinding.Core;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Steps.Launch;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps
{
    /// <summary>
    /// The screen of one presentation step. Its life:
    /// <list type="bullet">
    /// <item>OnCreate: base.OnCreate tells the navigation orchestrator, which assigns the step (AssignStep); then
    /// ViewModel is the step's view model and OnViewModelLoaded builds the screen (subclasses call SetContentView there).
    /// An activity created without a step (the app's process was started anew on it) goes back to the launcher.</item>
    /// <item>OnResume: AttachBindings binds the views to the view model (subclasses call base.AttachBindings() and Bind(...)),
    /// and the keyboard's visibility is reported to OnKeyboardVisibilityChanged.</item>
    /// <item>OnPause: the bindings (and the event handlers hooked through them) are detached, then OnBindingsDetached runs.</item>
    /// <item>Finish (the step is left): ResetViewState hides the keyboard and what subclasses hide.</item>
    /// </list>
    /// The back key taps the screen's back button (BackButton, bound to the step's back control); a screen without one
    /// leaves the app, as Android does.
    /// </summary>
    public abstract class StepActivity<TViewModel> : ThemedActivity, IStepActivity, IDatePickerActivity
    {
        /// <summary>
        /// Filled through AddBinding while AttachBindings runs, and emptied on each pause.
        /// </summary>
        private readonly List<Binding> _bindings = new List<Binding>();
        private ViewBinder _binder;
        private ISoftwareKeyboardService _keyboardService;
        private View _pageErrorView;
        private View _actionBarView;
        /// <summary>
        /// Stops a second resume from attaching the bindings twice.
        /// </summary>
        private bool _bindingsAttached;

        public IStep Step { get; private set; }

        public TViewModel ViewModel { get; private set; }

        public ImageButton BackButton { get; set; }

        /// <summary>The view that shows the view model's page error: the layout's pageErrorLabel, else a label of its own.</summary>
        protected View PageErrorView => _pageErrorView ??= CreatePageErrorView();

        public void AssignStep(IStep step)
        {
            Step = step;
            // No step, or a view model of another type, leaves ViewModel at default.
            ViewModel = step?.ViewModel is TViewModel viewModel ? viewModel : default;
        }

        // ---- lifecycle ------------------------------------------------------------------------------------------------

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The step is assigned during base.OnCreate, so Step is only checked after it.
            base.OnCreate(savedInstanceState);

            // The binder is made before the step check, so it exists even on a screen that goes
            // back to the launcher.
            _binder = new ViewBinder(this, AddBinding, (view, showKeyboard) => Focus(view, showKeyboard));
            if (Step == null)
            {
                OnCreatedWithoutStep();
                return;
            }

            // Unlike AssignStep, this cast throws when the step's view model is not TViewModel.
            ViewModel = (TViewModel)Step.ViewModel;
            // With no step the keyboard service stays null, which is why its uses check for null.
            _keyboardService = new SoftwareKeyboardService(this);
            OnViewModelLoaded();
        }

        /// <summary>No step was handed to this screen: start over from the launcher.</summary>
        protected virtual void OnCreatedWithoutStep()
        {
            StartActivity(new Intent(this, typeof(LauncherStepActivity)));
            Finish();
        }

        /// <summary>The view model is there: build the screen.</summary>
        protected virtual void OnViewModelLoaded()
        {
        }

        protected override void OnResume()
        {
            base.OnResume();
            // No bindings are attached on a screen without a step, one that is finishing, or one
            // already attached.
            if (Step == null || IsFinishing || _bindingsAttached)
                return;
            _bindingsAttached = true;
            AttachBindings();
        }

        protected override void OnPause()
        {
            // Detaching happens only after an attach, so a pause after a skipped resume does
            // nothing.
            if (_bindingsAttached)
                DetachBindings();
            base.OnPause();
        }

        public override void Finish()
        {
            // The IsFinishing check makes ResetViewState run once, even when Finish is called
            // again.
            if (Step != null && !IsFinishing)
                ResetViewState();
            base.Finish();
        }

        /// <summary>Binds the views to the view model; subclasses call the base first, then Bind(...).</summary>
        protected virtual void AttachBindings()
        {
            // Added on each attach and removed in DetachBindings, so the handler is never hooked
            // twice.
            if (_keyboardService != null)
                _keyboardService.Visible += OnKeyboardVisibilityChanged;
            if (Step?.ViewModel != null)
            {
                var viewModel = Step.ViewModel;
                // UpdatePageError touches views, so it is posted to the UI thread.
                _binder.WhenChanges(() => viewModel.ErrorMessage, () => RunOnUiThread(UpdatePageError));
            }
        }

        private void DetachBindings()
        {
            // Cleared first so the next resume attaches again.
            _bindingsAttached = false;
            if (_keyboardService != null)
                _keyboardService.Visible -= OnKeyboardVisibilityChanged;
            // Works on a copy and clears the list first, so the loop never walks a list that
            // changes, and no binding is detached twice.
            var bindings = _bindings.ToArray();
            _bindings.Clear();
            foreach (var binding in bindings)
                binding.Detach();
            OnBindingsDetached();
        }

        /// <summary>The bindings were detached (on pause): unhook what AttachBindings hooked by hand.</summary>
        protected virtual void OnBindingsDetached()
        {
        }

        protected virtual void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
        }

        /// <summary>The screen is left: hide the keyboard and clear the focus.</summary>
        protected virtual void ResetViewState()
        {
            var focused = Window.CurrentFocus;
            if (focused != null)
            {
                var inputMethodManager = GetSystemService(InputMethodService) as InputMethodManager;
                inputMethodManager?.HideSoftInputFromWindow(focused.WindowToken, HideSoftInputFlags.None);
                focused.ClearFocus();
            }
        }

        public override void OnBackPressed()
        {
            // Back is handled here only by a visible, enabled back button whose click is handled.
            // PerformClick is false when no listener is set, and then Android's default runs.
            if (BackButton != null && BackButton.Visibility == ViewStates.Visible && BackButton.Enabled && BackButton.PerformClick())
                return;
            base.OnBackPressed();
        }

        // ---- helpers for the screens ----------------------------------------------------------------------------------

        public void AddBinding(Binding binding)
        {
            // A null binding is ignored.
            if (binding != null)
                _bindings.Add(binding);
        }

        protected void ToggleViewVisibility(View view, bool visible)
        {
            if (view != null)
                view.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        protected virtual void Focus(View view, bool showKeyboard = true)
        {
            if (view == null)
                return;
            view.RequestFocus();
            if (showKeyboard)
                view.ShowKeyboard();
        }

        protected bool HasPageError() => Step?.ViewModel?.ErrorMessage != null;

        /// <summary>Shows the view model's page error (title, description, code), or hides the error view.</summary>
        protected virtual void UpdatePageError()
        {
            var error = Step?.ViewModel?.ErrorMessage;
            // The first use creates the view, so it exists from here on.
            var view = PageErrorView;
            if (view is TextView label)
            {
                // Non-blank parts are joined with single spaces. Title "Oops", no description and
                // code "E1" give "Oops E1"; no error gives an empty text.
                label.Text = error == null
                    ? string.Empty
                    : string.Join(" ", new[] { error.Title?.Label, error.Description?.Label, error.Code?.Label }.Where(text => !string.IsNullOrWhiteSpace(text)));
            }
            view.Visibility = error != null ? ViewStates.Visible : ViewStates.Gone;
            if (error != null)
                view.SendAccessibilityEvent(Android.Views.Accessibility.EventTypes.ViewFocused);
        }

        private View CreatePageErrorView()
        {
            // The layout's own label is used when there is one. Otherwise a label is laid over the
            // content, starting hidden.
            var existing = FindViewById(Resource.Id.pageErrorLabel);
            if (existing != null)
                return existing;
            var label = new TextView(this) { Id = Resource.Id.pageErrorLabel, Visibility = ViewStates.Gone };
            Window.AddContentView(label, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            return label;
        }

        /// <summary>
        /// Puts a bar with the title at the top of the screen. layoutOrViewId is a layout (inflated as the bar, above the
        /// content) or the id of a view of the content that serves as the bar. The bar's first text view shows the title;
        /// its first image button becomes BackButton unless the screen set one.
        /// </summary>
        protected void SetActionBar(int layoutOrViewId, string title)
        {
            View bar;
            // The resource kind tells a layout to inflate from the id of an existing view.
            if (Resources.GetResourceKind(layoutOrViewId) == "layout")
            {
                bar = LayoutInflater.Inflate(layoutOrViewId, null);
                var actionBar = SupportActionBar;
                if (actionBar != null)
                {
                    actionBar.SetDisplayShowTitleEnabled(false);
                    actionBar.SetDisplayShowCustomEnabled(true);
                    // With a support action bar, the inflated bar becomes its custom view. Without
                    // one, it goes in as the first child above the content.
                    actionBar.SetCustomView(bar);
                }
                else if (FindViewById(Android.Resource.Id.Content)?.Parent is ViewGroup decor)
                {
                    // Removes a bar added by an earlier call so that repeated calls do not stack
                    // bars.
                    if (_actionBarView != null)
                        decor.RemoveView(_actionBarView);
                    decor.AddView(bar, 0);
                }
                _actionBarView = bar;
            }
            else
            {
                bar = FindViewById(layoutOrViewId);
            }

            // The activity title is set even when no bar is found.
            Title = title;
            if (bar == null)
                return;
            // Button and EditText are TextViews too, so they are skipped to reach the title label.
            var titleView = Descendants(bar).OfType<TextView>().FirstOrDefault(view => !(view is Button) && !(view is EditText));
            if (titleView != null)
                titleView.Text = title;
            // A back button the screen set itself is kept.
            BackButton ??= Descendants(bar).OfType<ImageButton>().FirstOrDefault();
        }

        /// <summary>As SetActionBar(int, string), with the title from a string resource (any other resource: no title).</summary>
        protected void SetActionBar(int layoutOrViewId, int titleResId)
        {
            // A resource that is not a string gives an empty title.
            var title = Resources.GetResourceKind(titleResId) == "string" ? Resources.GetString(titleResId) : string.Empty;
            SetActionBar(layoutOrViewId, title);
        }

        /// <summary>
        /// Depth first, parent before children, so "first" means the topmost in layout order.
        /// </summary>
        private static IEnumerable<View> Descendants(View root)
        {
            yield return root;
            if (root is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    foreach (var view in Descendants(group.GetChildAt(i)))
                        yield return view;
                }
            }
        }

        // ---- date picker ----------------------------------------------------------------------------------------------

        /// <summary>A date picker for a text input that holds a date, in the format its constraints name.</summary>
        public void ShowDatePicker(IInput input)
        {
            // Only string form inputs get a picker; other inputs are ignored.
            if (!(input is FormInput<string> formInput))
                return;
            // Without a date format constraint, the date of birth format is used.
            var dateFormat = input.Constraints?.OfType<DateFormatConstraint>().FirstOrDefault()?.DateFormat ?? DateFormat.DateOfBirth;
            // MinValue and MaxValue mean no limit on either end.
            ShowDatePicker(formInput, dateFormat.GetFormat(), DateTime.MinValue, DateTime.MaxValue);
        }

        public void ShowDatePicker(FormInput<string> input, string format, DateTime minDate, DateTime maxDate)
        {
            // An empty value, or one not in the format, opens the picker on today.
            var date = DateTime.TryParseExact(input.Value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value)
                ? value
                : DateTime.Today;
            // The dialog counts months from 0, so December is 11.
            var dialog = new DatePickerDialog(this, new DatePickerListener(input, format), date.Year, date.Month - 1, date.Day);
            // Only a limit strictly inside the DateTime range is applied. It is taken at midnight
            // UTC and given in milliseconds since the Unix epoch.
            if (minDate > DateTime.MinValue)
                dialog.DatePicker.MinDate = new DateTimeOffset(minDate.Date, TimeSpan.Zero).ToUnixTimeMilliseconds();
            if (maxDate < DateTime.MaxValue)
                dialog.DatePicker.MaxDate = new DateTimeOffset(maxDate.Date, TimeSpan.Zero).ToUnixTimeMilliseconds();
            dialog.Show();
        }

        // ---- bindings (IBindingContainer) -----------------------------------------------------------------------------

        /// <summary>Runs the action now and whenever the value the expression reads changes.</summary>
        protected void Bind<TValue>(Action action, Expression<Func<TValue>> sourceExpression) => _binder.WhenChanges(sourceExpression, action);

        public void Bind(FormInput<string> input, DirectionalTextView directionalTextView) =>
            _binder.Bind(input, directionalTextView, directionalTextView.TitleLabel, directionalTextView.DirectionsLabel,
                directionalTextView.InputTextField, directionalTextView.ErrorLabel);

        /// <summary>
        /// The cast selects the DirectionalTextView overload, so both views bind the same way.
        /// </summary>
        public void Bind(FormInput<string> input, DirectionalTextViewWithButton directionalTextView) =>
            Bind(input, (DirectionalTextView)directionalTextView);

        public void Bind(MultipleChoiceInput<string> input, DirectionalSpinnerView directionalSpinnerView)
        {
            _binder.Bind(input, directionalSpinnerView.InputSpinner, directionalSpinnerView.ErrorLabel, directionalSpinnerView.TitleLabel);
            _binder.BindDirections(input, directionalSpinnerView, directionalSpinnerView.DirectionsLabel);
        }

        public void Bind(FormInput<string> input, EditText textField, TextView errorLabel, TextView titleLabel, bool showKeyboard = true) =>
            _binder.Bind(input, textField, errorLabel, titleLabel, showKeyboard);

        public void Bind(FormInput<string> input, EditText textField, TextView errorLabel, bool showKeyboard = true) =>
            _binder.Bind(input, textField, errorLabel, showKeyboard);

        public void Bind(FormInput<string> input, TextView textView, TextView titleLabel) => _binder.Bind(input, textView, titleLabel);

        public void Bind(LabelControl input, TextView textView) => _binder.Bind(input, textView);

        public void Bind(LabelControl input, TextView textView, RelativeLayout layout) => _binder.Bind(input, textView, layout);

        public void Bind(LabelControl input, TextViewHTML textViewHtml) => _binder.Bind(input, textViewHtml);

        public void Bind(HTMLLabelControl input, TextViewHTML textViewHtml) => _binder.Bind(input, textViewHtml);

        public void Bind(BooleanInput input, CompoundButton switchField, TextView errorLabel, TextView textView) =>
            _binder.Bind(input, switchField, errorLabel, textView);

        public void Bind(ConsentInput input, CompoundButton checkBox, TextView errorLabel, TextView textView) =>
            _binder.Bind(input, checkBox, errorLabel, textView);

        public void Bind(MultipleChoiceInput<string> input, SegmentedControl segmentedControl, TextView errorLabel, TextView titleView) =>
            _binder.Bind(input, segmentedControl, errorLabel, titleView);

        public void Bind(MultipleChoiceInput<string> input, Spinner spinnerControl, TextView errorLabel, TextView titleView) =>
            _binder.Bind(input, spinnerControl, errorLabel, titleView);

        public void Bind(MessageBoxControl input, ImageView imageView, TextView textView) => _binder.Bind(input, imageView, textView);

        public void Bind(MessageBoxControl input, ImageView imageView, TextViewHTML textViewHtml) => _binder.Bind(input, imageView, textViewHtml);

        public void Bind(LabelledButtonControl buttonControl, Button button, bool claimSpaceOnInvisible = true) =>
            _binder.Bind(buttonControl, button, claimSpaceOnInvisible);

        public void Bind(LabelledButtonControl buttonControl, Button button, Action action, bool claimSpaceOnInvisible = true) =>
            _binder.Bind(buttonControl, button, action, claimSpaceOnInvisible);

        /// <summary>
        /// The cast selects the IButtonControl overload that binds to any view.
        /// </summary>
        public void Bind(LabelledLinkButtonControl buttonControl, View view) => _binder.Bind((IButtonControl)buttonControl, view);

        /// <summary>
        /// The cast selects the LabelledButtonControl overload for a plain button.
        /// </summary>
        public void Bind(LabelledLinkButtonControl buttonControl, Button button) => _binder.Bind((LabelledButtonControl)buttonControl, button);

        public void Bind(IconButtonControl buttonControl, ImageButton button) => _binder.Bind(buttonControl, button);

        public void Bind(IButtonControl buttonControl, View view) => _binder.Bind(buttonControl, view);

        public void Bind(CodeInput input, VerificationCode codeField, TextView errorLabel) => _binder.Bind(input, codeField, errorLabel);

        public void Bind(ImageControl image, ImageView imageView) => _binder.Bind(image, imageView);

        public void Bind(ResourceImageControl input, ImageView imageView) => _binder.Bind(input, imageView);

        public void Bind(ResourceImageControl image, ImageView imageView, bool isInformative) => _binder.Bind(image, imageView, isInformative);

        public void Bind(PageControl pageIndicatorIcon, TabLayout helpOverlayIndicator, ViewPager pager) =>
            _binder.Bind(pageIndicatorIcon, helpOverlayIndicator, pager);

        /// <summary>A read-order row: the control's image in the leading icon, its label in the title, its description under it.</summary>
        public void Bind(LabelledResourceImageControl labelledResourceImageControl, ReadOrderView readOrderView)
        {
            // A row without an image leaves its icon untouched. false binds the icon as not
            // informative.
            if (labelledResourceImageControl.ResourceImageControl != null)
                _binder.Bind(labelledResourceImageControl.ResourceImageControl, readOrderView.LeadingIcon, false);
            _binder.Bind((LabelControl)labelledResourceImageControl, readOrderView.Title);
            // The description is copied once and not bound, so later changes to it do not reach
            // the view.
            readOrderView.Description.Text = labelledResourceImageControl.Description;
        }

        public void Bind(HtmlLabelLinkActionControl input, TextViewHTML textViewHtml) => _binder.Bind(input, textViewHtml);
    }
}
