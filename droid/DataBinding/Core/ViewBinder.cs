/*
 * Connects presentation inputs and controls to Android views. Each public Bind overload combines
 * BindingSupport bindings, passed through Add, with WhenChanges subscriptions whose view updates
 * run through OnMain. Event handlers are hooked through AddHandler. Every binding and handler goes
 * into the owner's list through the _addBinding callback supplied at construction, and nothing is
 * kept here. Validation errors are shown by BindError, which calls the owner's _focus callback for
 * an invalid first-responder field. Visibility is bound per overload, on the field, its labels or
 * an enclosing view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using GalaSoft.MvvmLight.Helpers;
using Google.Android.Material.Tabs;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Views;
using pribeRel.Droid.Views.Common;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using Xamarin.Essentials;

namespace pribeRel.Droid.DataBinding.Core
{
    /// <summary>
    /// Binds the presentation controls and inputs to Android views: the pairings of <see cref="IBindingContainer"/>, made of
    /// the <see cref="BindingSupport"/> bindings and MvvmLight bindings. Every binding (and every event handler it hooks,
    /// through <see cref="EventBindingAdapter"/>) goes to the owner's list, so that the owner can detach them all at once.
    /// A tap on a bound button runs the control's OnTapped command; an input that becomes invalid as first responder asks
    /// the owner to focus its field.
    /// </summary>
    public class ViewBinder
    {
        /// <summary>
        /// Used only to create a fallback TextView for spinners and to look up drawable resource
        /// ids by name.
        /// </summary>
        private readonly Context _context;
        /// <summary>
        /// Owner's sink for bindings: every binding and handler adapter made here is passed to it,
        /// and nothing is stored in this class.
        /// </summary>
        private readonly Action<Binding> _addBinding;
        /// <summary>
        /// Owner's focus callback, called with the field and whether to show the keyboard; only
        /// BindError calls it.
        /// </summary>
        private readonly Action<View, bool> _focus;

        /// <summary>
        /// The three arguments are stored unchecked, so a null addBinding fails with a
        /// NullReferenceException at the first bind, not here.
        /// </summary>
        public ViewBinder(Context context, Action<Binding> addBinding, Action<View, bool> focus)
        {
            _context = context;
            _addBinding = addBinding;
            _focus = focus;
        }

        /// <summary>
        /// Copies the bindings a BindingSupport chain has collected into the owner's list; a chain
        /// that is built but not passed here never reaches that list.
        /// </summary>
        private void Add(BindingSupport support)
        {
            foreach (var binding in support.GetBindings())
                _addBinding(binding);
        }

        /// <summary>Hooks a handler to an event until the bindings are detached.</summary>
        public void AddHandler(Action add, Action remove) => _addBinding(new EventBindingAdapter(add, remove));

        /// <summary>Runs the action now and whenever the value of the path changes.</summary>
        public void WhenChanges<T>(System.Linq.Expressions.Expression<Func<T>> path, Action action) =>
            _addBinding(new Binding<T, T>(path).WhenSourceChanges(action));

        /// <summary>
        /// All view updates in WhenChanges callbacks go through this, because a change may be
        /// raised off the UI thread and Android views may only be touched on it.
        /// </summary>
        private static void OnMain(Action action) => MainThread.BeginInvokeOnMainThread(action);

        // ---- text inputs --------------------------------------------------------------------------------------------------

        public void Bind(FormInput<string> input, EditText textField, TextView errorLabel, TextView titleLabel, bool showKeyboard = true)
        {
            // The field's text and hint are always bound; the title label is bound only when one
            // is given.
            var support = BindingSupport.Bind().TextFieldText(input, textField).TextFieldHint(input, textField);
            if (titleLabel != null)
                support.TextFieldTitleLabel(input, titleLabel);
            // The support bindings are added before the error and visibility subscriptions are
            // made.
            Add(support);
            // Text fields pass showKeyboard through, so an invalid field can take focus with or
            // without the soft keyboard.
            BindError(input, textField, errorLabel, showKeyboard);
            // The error label is passed so it can be hidden along with a hidden field.
            BindFieldVisibility(input, textField, errorLabel, titleLabel);
        }

        /// <summary>
        /// With a null title, BindError and BindFieldVisibility skip the title label.
        /// </summary>
        public void Bind(FormInput<string> input, EditText textField, TextView errorLabel, bool showKeyboard = true) =>
            Bind(input, textField, errorLabel, null, showKeyboard);

        /// <summary>
        /// A read-only display binding: the input's text and title only, with no error, focus or
        /// visibility handling here.
        /// </summary>
        public void Bind(FormInput<string> input, TextView textView, TextView titleLabel) =>
            Add(BindingSupport.Bind().TextFieldTitleLabelDescriptionLabel(input, textView, titleLabel));

        /// <summary>A field with its title, directions (the input's DirectionalText) and error line, in one view group.</summary>
        public void Bind(FormInput<string> input, View container, TextView titleLabel, TextView directionsLabel, EditText textField, TextView errorLabel)
        {
            // The field, title and error get the usual text-field bindings; the directions line
            // and the whole group's visibility are added after.
            Bind(input, textField, errorLabel, titleLabel);
            BindDirections(input, container, directionsLabel);
        }

        /// <summary>The directions line shows the input's DirectionalText; the whole view shows while the input is visible.</summary>
        public void BindDirections<T>(FormInput<T> input, View container, TextView directionsLabel)
        {
            // The subscription is made even when the label is null, and the callback then returns
            // at once; an empty DirectionalText hides the line.
            WhenChanges(() => input.DirectionalText, () => OnMain(() =>
            {
                if (directionsLabel == null)
                    return;
                directionsLabel.Text = input.DirectionalText;
                directionsLabel.Visibility = string.IsNullOrEmpty(input.DirectionalText) ? ViewStates.Gone : ViewStates.Visible;
            }));
            // The container's visibility overlays the field's own visibility binding, so a hidden
            // input also hides the title, directions and error placed in the container.
            WhenChanges(() => input.Visible, () => OnMain(() => container.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone));
        }

        public void Bind(CodeInput input, VerificationCode codeField, TextView errorLabel)
        {
            // The VerificationCode view gets the CodeInput itself, then is bound as an ordinary
            // EditText with no title label.
            codeField.CodeInput = input;
            // The null matches the titleLabel parameter of the titled overload, so showKeyboard
            // keeps its default of true.
            Bind(input, codeField, errorLabel, null);
        }

        // The error label shows the input's validation error; the field is focused when the input is the first invalid one.
        private void BindError<T>(FormInput<T> input, View field, TextView errorLabel, bool showKeyboard)
        {
            // a corrected value clears the error line: an invalid input is checked again when its value changes
            WhenChanges(() => input.Value, () =>
            {
                // Only an input already marked Invalid is revalidated on each value change. An
                // untouched input shows no error while typing; once an error shows, each edit
                // reruns IsValid and can clear it.
                if (input.ValidationState.ValidationState == ValidationState.Invalid)
                    input.IsValid();
            });
            // The label and focus follow each validation-state change, not each value change.
            WhenChanges(() => input.ValidationState.ValidationState, () => OnMain(() =>
            {
                // A hidden input never shows its error or takes focus, even while Invalid.
                var invalid = input.ValidationState.ValidationState == ValidationState.Invalid && input.Visible;
                if (errorLabel != null)
                {
                    // The message is written even when the label is then hidden, so the label
                    // keeps the last message.
                    errorLabel.Text = input.ValidationState.ErrorMessage;
                    errorLabel.Visibility = invalid ? ViewStates.Visible : ViewStates.Gone;
                }
                // Focus goes only to an input flagged FirstResponder, so a single field is focused
                // rather than every invalid one; a null field is never focused.
                if (invalid && input.ValidationState.FirstResponder && field != null)
                {
                    _focus(field, showKeyboard);
                    if (errorLabel != null)
                    {
                        // For example, label "Email" and error "Required" give "Email, Required";
                        // an input that is not a LabelledBaseControl gives ", Required", because
                        // the null label concatenates as empty.
                        errorLabel.ContentDescription = (input as LabelledBaseControl)?.Label + ", " + errorLabel.Text;
                        // Raising a focus accessibility event on the error label makes a screen
                        // reader move to it.
                        errorLabel.SendAccessibilityEvent(Android.Views.Accessibility.EventTypes.ViewFocused);
                    }
                }
            }));
        }

        private void BindFieldVisibility(IInput input, View field, View errorLabel, TextView titleLabel)
        {
            // The title shows only when the input is visible and the title has text. The error
            // label is only hidden here, never shown; BindError decides when it shows.
            WhenChanges(() => input.Visible, () => OnMain(() =>
            {
                field.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone;
                if (titleLabel != null)
                    titleLabel.Visibility = input.Visible && !string.IsNullOrEmpty(titleLabel.Text) ? ViewStates.Visible : ViewStates.Gone;
                if (errorLabel != null && !input.Visible)
                    errorLabel.Visibility = ViewStates.Gone;
            }));
        }

        // ---- choices ----------------------------------------------------------------------------------------------------

        public void Bind(BooleanInput input, CompoundButton switchField, TextView errorLabel, TextView textView)
        {
            // With a text view, the SwitchControl binding handles the switch and its text; without
            // one, BindChecked wires the checked state both ways.
            var support = BindingSupport.Bind();
            if (textView != null)
                support.SwitchControl(input, switchField, textView);
            else
                BindChecked(input, switchField);
            Add(support);
            // Switches pass false, so an invalid switch is focused without the keyboard.
            BindError(input, switchField, errorLabel, false);
            // The text view copies the switch's visibility after it is set, so the two always
            // match.
            WhenChanges(() => input.Visible, () => OnMain(() =>
            {
                switchField.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone;
                if (textView != null)
                    textView.Visibility = switchField.Visibility;
            }));
        }

        private void BindChecked(BooleanInput input, CompoundButton switchField)
        {
            // The view starts from the input's value; the handler writes user toggles to the
            // input, and the subscription writes input changes back to the view.
            switchField.Checked = input.Value;
            EventHandler<CompoundButton.CheckedChangeEventArgs> changed = (s, e) => input.Value = e.IsChecked;
            // The handler is a named delegate so that detaching removes the same instance that was
            // added.
            AddHandler(() => switchField.CheckedChange += changed, () => switchField.CheckedChange -= changed);
            WhenChanges(() => input.Value, () => OnMain(() => switchField.Checked = input.Value));
        }

        public void Bind(MultipleChoiceInput<string> input, SegmentedControl segmentedControl, TextView errorLabel, TextView titleView)
        {
            // Segmented controls get an error binding without the keyboard, but no visibility
            // binding here.
            var support = BindingSupport.Bind().SegmentedControl(input, segmentedControl);
            if (titleView != null)
                support.TextView(input, titleView);
            Add(support);
            BindError(input, segmentedControl, errorLabel, false);
        }

        public void Bind(MultipleChoiceInput<string> input, Spinner spinnerControl, TextView errorLabel, TextView titleView)
        {
            // Without an error label, the spinner binding gets a new, unattached TextView, so it
            // always has one to write to. SpinnerWithErrorLabel is added only when a real label
            // exists.
            var support = BindingSupport.Bind().Spinner(input, _context, spinnerControl, errorLabel ?? new TextView(_context));
            if (errorLabel != null)
                support.SpinnerWithErrorLabel(input, spinnerControl, errorLabel);
            if (titleView != null)
                support.TextView(input, titleView);
            Add(support);
            // Spinners get no BindError; only the spinner's own visibility follows the input.
            WhenChanges(() => input.Visible, () => OnMain(() => spinnerControl.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone));
        }

        // ---- labels -----------------------------------------------------------------------------------------------------

        public void Bind(LabelControl input, TextView textView) =>
            Add(BindingSupport.Bind().LabelControlText(input, textView).LabelControlVisibility(input, textView).LabelControlEnable(input, textView));

        /// <summary>
        /// Visibility is applied to the enclosing layout instead of the text view, so the label
        /// hides together with whatever the layout holds.
        /// </summary>
        public void Bind(LabelControl input, TextView textView, RelativeLayout layout)
        {
            Add(BindingSupport.Bind().LabelControlText(input, textView).LabelControlEnable(input, textView));
            WhenChanges(() => input.Visible, () => OnMain(() => layout.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone));
        }

        /// <summary>
        /// A LabelControl uses the plain-label HTML binding; the HTMLLabelControl overload below
        /// uses its own binding.
        /// </summary>
        public void Bind(LabelControl input, TextViewHTML textViewHtml) =>
            Add(BindingSupport.Bind().LabelControlTextViewHtml(input, textViewHtml).LabelControlVisibility(input, textViewHtml));

        public void Bind(HTMLLabelControl input, TextViewHTML textViewHtml) =>
            Add(BindingSupport.Bind().HTMLLabelControlTextViewHtml(input, textViewHtml).LabelControlVisibility(input, textViewHtml));

        /// <summary>
        /// Link clicks go to HandleLink with the clicked URL; the cast then picks the
        /// HTMLLabelControl overload instead of calling this one again.
        /// </summary>
        public void Bind(HtmlLabelLinkActionControl input, TextViewHTML textViewHtml)
        {
            LinkClickEventHandler clicked = (s, e) => input.HandleLink(e.Url);
            AddHandler(() => textViewHtml.LinkClicked += clicked, () => textViewHtml.LinkClicked -= clicked);
            Bind((HTMLLabelControl)input, textViewHtml);
        }

        /// <summary>
        /// The cast picks the plain LabelControl overload, then the icon is bound alongside it.
        /// </summary>
        public void Bind(MessageBoxControl input, ImageView imageView, TextView textView)
        {
            Bind((LabelControl)input, textView);
            BindMessageIcon(input, imageView);
        }

        /// <summary>
        /// The same as above with an HTML view; the cast picks the HTMLLabelControl overload.
        /// </summary>
        public void Bind(MessageBoxControl input, ImageView imageView, TextViewHTML textViewHtml)
        {
            Bind((HTMLLabelControl)input, textViewHtml);
            BindMessageIcon(input, imageView);
        }

        /// <summary>
        /// A null image view leaves the message without an icon binding. The icon description is
        /// set once, at bind time, and is not updated later.
        /// </summary>
        private void BindMessageIcon(MessageBoxControl input, ImageView imageView)
        {
            if (imageView == null)
                return;
            imageView.ContentDescription = input.IconDescription;
            WhenChanges(() => input.Visible, () => OnMain(() => imageView.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone));
        }

        // ---- buttons ----------------------------------------------------------------------------------------------------

        public void Bind(LabelledButtonControl buttonControl, Button button, bool claimSpaceOnInvisible = true) =>
            Bind(buttonControl, button, () => buttonControl.OnTapped.Execute(null), claimSpaceOnInvisible);

        /// <summary>
        /// The same action is given to the enable binding and to the click handler; the overload
        /// above supplies the control's OnTapped command with a null parameter.
        /// </summary>
        public void Bind(LabelledButtonControl buttonControl, Button button, Action action, bool claimSpaceOnInvisible = true)
        {
            Add(BindingSupport.Bind()
                .ButtonControlText(buttonControl, button)
                .ButtonControlVisibility(buttonControl, button, claimSpaceOnInvisible)
                .ButtonControlEnable(buttonControl, button, action));
            // The description is set only when non-blank, so a blank one keeps whatever the view
            // already had.
            Describe(button, buttonControl.Description);
            BindClick(button, action);
        }

        public void Bind(IconButtonControl buttonControl, ImageButton button)
        {
            Add(BindingSupport.Bind()
                .ImageButtonControlVisibility(buttonControl, button)
                .ImageButtonControlText(buttonControl, button));
            // Enabled state and clicks are wired here rather than through BindingSupport.
            BindEnabled(buttonControl, button);
            Describe(button, buttonControl.IconDescription);
            BindClick(button, () => buttonControl.OnTapped.Execute(null));
        }

        /// <summary>
        /// The label text is bound only when the view is a TextView and the control is a
        /// LabelledButtonControl, for example an Android Button; any other view gets only
        /// visibility, enabled state, description and click.
        /// </summary>
        public void Bind(IButtonControl buttonControl, View view)
        {
            if (view is TextView textView && buttonControl is LabelledButtonControl labelled)
                WhenChanges(() => labelled.Label, () => OnMain(() => textView.Text = labelled.Label));
            // The method name is used as it stands on BindingSupport.
            Add(BindingSupport.Bind().ButtonControViewlVisibility(buttonControl, view));
            BindEnabled(buttonControl, view);
            Describe(view, buttonControl.Description);
            BindClick(view, () => buttonControl.OnTapped.Execute(null));
        }

        /// <summary>
        /// Both Enabled and Clickable follow the control, so a disabled view neither appears
        /// enabled nor takes taps.
        /// </summary>
        private void BindEnabled(IButtonControl buttonControl, View view)
        {
            WhenChanges(() => buttonControl.Enabled, () => OnMain(() =>
            {
                view.Enabled = buttonControl.Enabled;
                view.Clickable = buttonControl.Enabled;
            }));
        }

        private void BindClick(View view, Action action)
        {
            // The lambda is stored so that the remove action detaches the same delegate that was
            // added.
            EventHandler clicked = (s, e) => action();
            AddHandler(() => view.Click += clicked, () => view.Click -= clicked);
        }

        private static void Describe(View view, string description)
        {
            if (!string.IsNullOrWhiteSpace(description))
                view.ContentDescription = description;
        }

        // ---- images -----------------------------------------------------------------------------------------------------

        public void Bind(ImageControl image, ImageView imageView)
        {
            // Bound once: the description and bitmap are not updated if the control changes later.
            imageView.ContentDescription = image.Description;
            // EncodedImageData must be non-null, because its Length is read at once.
            var data = image.EncodedImageData;
            imageView.SetImageBitmap(BitmapFactory.DecodeByteArray(data, 0, data.Length));
        }

        /// <summary>
        /// Images are informative by default, so they stay visible to accessibility services.
        /// </summary>
        public void Bind(ResourceImageControl input, ImageView imageView) => Bind(input, imageView, true);

        public void Bind(ResourceImageControl image, ImageView imageView, bool isInformative)
        {
            imageView.ContentDescription = image.Description;
            // A decorative image (isInformative false) is hidden from accessibility services.
            imageView.ImportantForAccessibility = isInformative ? ImportantForAccessibility.Yes : ImportantForAccessibility.No;
            WhenChanges(() => image.ResourceName, () => OnMain(() =>
            {
                // A blank name leaves the current image unchanged.
                if (string.IsNullOrWhiteSpace(image.ResourceName))
                    return;
                // GetIdentifier returns 0 for an unknown drawable name, and the image then stays
                // as it was.
                var id = _context.Resources.GetIdentifier(image.ResourceName, "drawable", _context.PackageName);
                if (id != 0)
                    imageView.SetImageResource(id);
            }));
        }

        // ---- pages ------------------------------------------------------------------------------------------------------

        public void Bind(PageControl pageControl, TabLayout indicator, ViewPager pager)
        {
            // The description is set here and again on each page change, since CurrentPage may
            // change what Description returns.
            indicator.ContentDescription = pageControl.Description;
            EventHandler<ViewPager.PageSelectedEventArgs> selected = (s, e) =>
            {
                // The pager's selected position is written to the control first, so the
                // description read next reflects the new page.
                pageControl.CurrentPage = e.Position;
                indicator.ContentDescription = pageControl.Description;
            };
            AddHandler(() => pager.PageSelected += selected, () => pager.PageSelected -= selected);
            // The pager is moved without animation only to a valid, different page: with Pages 3,
            // a CurrentPage of 3 or -1 leaves the pager where it is.
            if (pager.CurrentItem != pageControl.CurrentPage && pageControl.CurrentPage >= 0 && pageControl.CurrentPage < pageControl.Pages)
                pager.SetCurrentItem(pageControl.CurrentPage, false);
        }
    }
}
