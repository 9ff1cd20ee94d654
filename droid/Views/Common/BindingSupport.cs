/*
 * Connects form-input and control view-models to Android widgets through MvvmLight bindings,
 * returning the same instance from each method so calls can be chained after Bind(). Each method
 * wires one concern (text, hint, label, visibility, enabled state, validation errors, selection)
 * and stores the created Binding objects in one shared list. Changes from the model are posted to
 * the main thread before they touch a widget, while changes from a widget are written back into
 * the input. Validation-driven methods can also move input focus, open a spinner or announce the
 * error to accessibility services when the input is flagged as first responder. The caller
 * collects the bindings with GetBindings, because MvvmLight bindings that nothing references can
 * be garbage collected and stop reacting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using Xamarin.Essentials;

namespace pribeRel.Droid.Views.Common
{
    /// <summary>
    /// Fluent builder: every binding method adds to the bindings list and returns this, so one
    /// instance gathers all bindings for a screen.
    /// </summary>
    public class BindingSupport
    {
        /// <summary>
        /// Starts a fresh chain with an empty bindings list, for example
        /// Bind().TextFieldText(...).ErrorLabel(...).
        /// </summary>
        public static BindingSupport Bind() => new BindingSupport();

        /// <summary>
        /// Two-way binding between a string input and an EditText, built from two one-direction
        /// bindings that each check for equality before writing so an update from one side does not
        /// bounce back endlessly.
        /// </summary>
        public BindingSupport TextFieldText(FormInput<string> input, EditText textField)
        {
            // Seeds the field with the current model value before any binding exists, so the first
            // frame already shows the stored text.
            textField.Text = input.Value;

            textField.TextChanged += (s, e) =>
            {
            };

            // Field to model: blank or whitespace-only text is stored as null, so for example "
            // " becomes null and an empty form field leaves the input unset.
            var bindOutbound = new Binding<string, string>(() => textField.Text)
                .WhenSourceChanges(() =>
                {
                    var textValue = string.IsNullOrWhiteSpace(textField.Text) ? null : textField.Text;
                    // Writes only when the normalised text differs, which stops a model change
                    // from re-triggering the inbound binding with the same value.
                    if (input.Value != textValue)
                        input.Value = textValue;
                });

            //Bind input values to field text values
            var bindInbound = new Binding<string, string>(() => input.Value)
                .WhenSourceChanges(() =>
                {
                    // Model to field: skipped when the text already matches, which also avoids
                    // moving the cursor while the user is typing the same value.
                    if (textField.Text != input.Value)
                    {
                        // Posted to the main thread because the model may change on a background
                        // thread and Android views may only be touched from the UI thread.
                        MainThread.BeginInvokeOnMainThread(() => textField.Text = input.Value);
                    }
                });

            // Validates when the user leaves the field rather than on each keystroke; the result
            // is discarded here, so any visible effect comes from the input's own validation state
            // and the bindings that watch it.
            textField.FocusChange += (sender, e) =>
            {
                if (!e.HasFocus)
                {
                    input.IsValid();
                }
            };

            AddBinding(bindOutbound);
            AddBinding(bindInbound);
            return this;
        }

        /// <summary>
        /// Shows or hides an error label under a text field whenever the input's validation state
        /// changes, and on an invalid first-responder input focuses the field, announces the error
        /// and optionally opens the keyboard.
        /// </summary>
        public BindingSupport TextFieldErrorTextLabel(FormInput<string> input, EditText textField, TextView errorLabel, bool showKeyboard = true)
        {
            void TextFieldErrorTextLabel()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    errorLabel.Text = input.ValidationState?.ErrorMessage;
                    // Visible only for Invalid; every other validation state hides the label with
                    // Gone, so it takes no layout space.
                    errorLabel.Visibility = input.ValidationState.ValidationState != ValidationState.Invalid
                        ? ViewStates.Gone : ViewStates.Visible;

                    // Reads back the visibility set just above, so the focus steps run only when
                    // the error is actually shown and this input is the one that should take
                    // focus.
                    if (errorLabel.Visibility == ViewStates.Visible &&
                        input.ValidationState.FirstResponder)
                    {
                        textField.RequestFocus();
                        // Uses the placeholder as the spoken name of the field, giving for example
                        // "Email, Required" if those are the placeholder and error message.
                        AccesibilityFocusOnErrorLabel(errorLabel, input.Placeholder);
                        if (showKeyboard)
                            AndroidExtension.ShowKeyboard(textField);
                    }
                });
            }

            // Watches only the ValidationState enum value; a new error message with an unchanged
            // state will not refresh the label.
            var bind = new Binding<ValidationState, InputValidationState>(() => input.ValidationState.ValidationState)
                .WhenSourceChanges(() => TextFieldErrorTextLabel());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Hides or shows a text field with its title and error labels together when the input's
        /// Visible flag changes.
        /// </summary>
        public BindingSupport TextFieldViewVisibility(FormInput<string> input, EditText textField, 
            TextView titleLabel, TextView errorLabel)
        {
            void TextFieldViewVisibility()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The title also stays Gone when its text is empty, so a field without a title
                    // leaves no blank row.
                    titleLabel.Visibility = input.Visible && titleLabel.Text != string.Empty ? ViewStates.Visible : ViewStates.Gone;
                    textField.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone;
                    // The error label needs both an Invalid state and a visible input; hiding the
                    // input always hides its error too.
                    errorLabel.Visibility = input.ValidationState.ValidationState != ValidationState.Invalid || !input.Visible
                        ? ViewStates.Gone : ViewStates.Visible;
                });
            }

            var bind = new Binding<bool, bool>(() => input.Visible)
                .WhenSourceChanges(() => TextFieldViewVisibility());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Same as the overload above for layouts without a title label: only the field and its
        /// error label follow Visible.
        /// </summary>
        public BindingSupport TextFieldViewVisibility(FormInput<string> input, EditText textField, TextView errorLabel)
        {

            void TextFieldViewVisibility()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    textField.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone;
                    errorLabel.Visibility = input.ValidationState.ValidationState != ValidationState.Invalid || !input.Visible
                        ? ViewStates.Gone : ViewStates.Visible;
                });
            }

            var bind = new Binding<bool, bool>(() => input.Visible)
                .WhenSourceChanges(() => TextFieldViewVisibility());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Sets the hint once immediately, then keeps it in sync one way from Placeholder; the hint
        /// is never written back into the model.
        /// </summary>
        public BindingSupport TextFieldHint(FormInput<string> input, EditText textField)
        {
            textField.Hint = input.Placeholder;
            var b9 = new Binding<string, string>(() => input.Placeholder, () => textField.Hint, BindingMode.OneWay);
            AddBinding(b9);

            return this;
        }

        /// <summary>
        /// Watches Label but displays FormattedLabel, so the title refreshes when the raw label
        /// changes; the write is not posted to the main thread and runs on whichever thread raised
        /// the change.
        /// </summary>
        public BindingSupport TextFieldTitleLabel(FormInput<string> input, TextView titleLabel)
        {
            void TextFieldTitleLabelText()
            {
                titleLabel.Text = input.FormattedLabel;
            }

            var b10 = new Binding<string, string>(() => input.Label).WhenSourceChanges(() => TextFieldTitleLabelText());
            AddBinding(b10);

            return this;
        }

        /// <summary>
        /// Shows the title from FormattedLabel and the input's value as read-only description text,
        /// each refreshed by its own binding.
        /// </summary>
        public BindingSupport TextFieldTitleLabelDescriptionLabel(FormInput<string> input, TextView descriptionTextView, TextView titleLabel)
        {
            void TitleLabelText()
            {
                titleLabel.Text = input.FormattedLabel;
            }

            void DescriptionLabelText()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // A null value clears the description view.
                    descriptionTextView.Text = input.Value;
                });
            }

            var b1 = new Binding<string, string>(()=>input.Label).WhenSourceChanges(() => TitleLabelText());
            var b2 = new Binding<string, string>(() => input.Value).WhenSourceChanges(() => DescriptionLabelText());

            AddBinding(b1);
            AddBinding(b2);
            return this;
        }

        /// <summary>
        /// Two-way binding between a boolean input and a switch or checkbox, with the title
        /// rendered from HTML.
        /// </summary>
        public BindingSupport SwitchControl(BooleanInput input, CompoundButton switchField, TextView titleView)
        {
            // ModeCompact renders the HTML label with single line breaks between block elements
            // instead of blank lines.
            titleView.TextFormatted = Html.FromHtml(input.FormattedLabel, FromHtmlOptions.ModeCompact);

            // Seeds the checked state before the bindings exist so the control opens showing the
            // model value.
            switchField.Checked = input.Value;
            switchField.CheckedChange += (s, e) =>
            {

            };

            // Control to model: the write is posted to the main thread, so the input sees the new
            // value after the current UI event has finished.
            var bind = new Binding<bool, bool>(() => switchField.Checked)
                .WhenSourceChanges(()=>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        input.Value = switchField.Checked;
                    });
                });

            // Model to control; setting Checked to the value it already has does not raise a
            // change, so the two bindings settle after one round.
            var bindInput = new Binding<bool, bool>(() => input.Value)
                .WhenSourceChanges(() =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        switchField.Checked = input.Value;
                    });

                });

            AddBinding(bind);
            AddBinding(bindInput);
            return this;
        }

        /// <summary>
        /// Error label for a boolean input; behaves like ErrorLabel but takes the typed
        /// BooleanInput and announces the error with the input's Label.
        /// </summary>
        public BindingSupport ErrorLabelInSwitch(BooleanInput input, TextView errorLabel)
        {
            void ErrorLabelText()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    errorLabel.Visibility = input.ValidationState.ValidationState != ValidationState.Invalid
                        ? ViewStates.Gone : ViewStates.Visible;
                    errorLabel.Text = input.ValidationState?.ErrorMessage;

                    if (errorLabel.Visibility == ViewStates.Visible && input.ValidationState.FirstResponder)
                        AccesibilityFocusOnErrorLabel(errorLabel, input.Label);
                });
            }

            var bind = new Binding<ValidationState, InputValidationState>(() => input.ValidationState.ValidationState)
                .WhenSourceChanges(() => ErrorLabelText());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Keeps a TextView's text at the input's FormattedLabel whenever Label changes, without a
        /// value or error binding.
        /// </summary>
        public BindingSupport TextView(FormInput<string> input, TextView titleLabel)
        {

            void TextFieldTitleLabelText()
            {
                titleLabel.Text = input.FormattedLabel;
            }

            var bind = new Binding<string, string>(() => input.Label).WhenSourceChanges(() => TextFieldTitleLabelText());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Connects a multiple-choice input to a SegmentedControl: Configure receives the options,
        /// the current value and a callback that writes the user's pick back into the input.
        /// </summary>
        public BindingSupport SegmentedControl(MultipleChoiceInput<string> input, SegmentedControl segmentedControl)
        {
            segmentedControl.CheckedChange += (s, e) =>
            {

            };

            segmentedControl.Configure(input.Options, input.Value, value =>
            {
                input.Value = value;
            });

            // Model to control: pushes later value changes into the segmented control on the main
            // thread.
            var bind = new Binding<string, string>(() => input.Value)
                .WhenSourceChanges(() =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        segmentedControl.Update(input.Value);
                    });
                });

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Shows or hides an error label for a string input on each validation state change and
        /// announces it to accessibility when this input is first responder.
        /// </summary>
        public BindingSupport ErrorLabel(FormInput<string> input, TextView errorLabel)
        {
            void ErrorLabelText()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    errorLabel.Visibility = input.ValidationState.ValidationState != ValidationState.Invalid
                        ? ViewStates.Gone : ViewStates.Visible;
                    errorLabel.Text = input.ValidationState?.ErrorMessage;

                    // Checked after the visibility assignment, so the announcement happens only
                    // for an Invalid, first-responder input.
                    if (errorLabel.Visibility == ViewStates.Visible && input.ValidationState.FirstResponder)
                        AccesibilityFocusOnErrorLabel(errorLabel, input.Label);
                });
            }

            var bind = new Binding<ValidationState, InputValidationState>(() => input.ValidationState.ValidationState)
                .WhenSourceChanges(() => ErrorLabelText());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Fills a spinner with the placeholder at index 0 followed by the options, so spinner
        /// position p maps to option p - 1.
        /// </summary>
        public BindingSupport Spinner(MultipleChoiceInput<string> input, Android.Content.Context context, Android.Widget.Spinner spinnerControl, TextView errorLabel)
        {
            var itemList = new List<string>();
            // Index 0 holds the placeholder; it is selectable and means no value.
            itemList.Add(input.Placeholder);
            itemList.AddRange(input.Options);

            var dataAdapter = new HintArrayAdapter<string>(context, Resource.Layout.hint_spinner_layout,
            Android.Resource.Id.Text1, itemList.ToArray());

            // Dropdown rows use the same layout as the closed spinner.
            dataAdapter.SetDropDownViewResource(Resource.Layout.hint_spinner_layout);
            spinnerControl.Adapter = dataAdapter;


            // Each selection writes the model and refreshes the error label directly in the
            // handler, without waiting for a validation binding.
            spinnerControl.ItemSelected += (s, e) =>
            {
                var position = e.Position;
                // Position 0 clears the value and greys the selected view so the placeholder reads
                // as a hint rather than a chosen item.
                if (position == 0)
                {
                    input.Value = null;
                    spinnerControl.SelectedView?.FindViewById<TextView>(Android.Resource.Id.Text1).SetTextColor(Android.Graphics.Color.LightGray);
                }
                else
                {
                    // Shifts back by one past the placeholder: with options ["A", "B"], position 2
                    // stores "B".
                    input.Value = input.Options.ElementAt(position - 1);
                }
                
                errorLabel.Text = input.ValidationState?.ErrorMessage;
                errorLabel.Visibility = input.ValidationState.ValidationState != ValidationState.Invalid
                        ? ViewStates.Gone : ViewStates.Visible;
            };


            // Model to spinner: converts the value back to a position by adding one to its option
            // index.
            var bind = new Binding<string, string>(() => input.Value)
                .WhenSourceChanges(() =>
                {
                    MainThread.BeginInvokeOnMainThread(()=> 
                    {
                        // A blank value gives -1 before the increment; a value missing from the
                        // options also gives -1 from FindIndex; both end at position 0, the
                        // placeholder. With options ["A", "B"] and value "B", FindIndex gives 1
                        // and the position is 2.
                        var value = string.IsNullOrWhiteSpace(input.Value) ? -1 : input.Options.ToList().FindIndex(item => item == input.Value);
                        value++;
                        spinnerControl.SetSelection(value);

                        // Re-greys the placeholder text, since selecting position 0 from code
                        // needs the same hint look as choosing it by hand.
                        if (value == 0)
                        {
                            spinnerControl.SelectedView?.FindViewById<TextView>(Android.Resource.Id.Text1).SetTextColor(Android.Graphics.Color.LightGray);
                        }
                    });
                });

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Error label for a spinner that, when an invalid input is first responder, opens the
        /// dropdown so the user can pick a value at once.
        /// </summary>
        public BindingSupport SpinnerWithErrorLabel(MultipleChoiceInput<string> input, Android.Widget.Spinner spinnerControl, TextView errorLabel)
        {
            void ErrorLabelText()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    errorLabel.Text = input.ValidationState?.ErrorMessage;
                    errorLabel.Visibility = input.ValidationState.ValidationState != ValidationState.Invalid
                        ? ViewStates.Gone : ViewStates.Visible;

                    // Requires the spinner to be attached to a window, because opening its
                    // dropdown on a detached view has no window to show in.
                    if (errorLabel.Visibility == ViewStates.Visible && input.ValidationState.FirstResponder &&
                        spinnerControl.IsAttachedToWindow)
                    {
                        spinnerControl.PerformClick();
                        AccesibilityFocusOnErrorLabel(errorLabel, input.Label);
                    }
                });
            }

            var bind = new Binding<ValidationState, InputValidationState>(() => input.ValidationState.ValidationState)
                .WhenSourceChanges(() => ErrorLabelText());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Shows or hides a plain TextView from a label control's Visible flag, using Gone when
        /// hidden.
        /// </summary>
        public BindingSupport LabelControlVisibility(LabelControl labelControl, TextView label)
        {
            void TextFieldViewVisibility()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    label.Visibility = labelControl.Visible ? ViewStates.Visible : ViewStates.Gone;
                });
            }

            var bind = new Binding<bool, bool>(() => labelControl.Visible)
                .WhenSourceChanges(() => TextFieldViewVisibility());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Mirrors the label control's Enabled flag onto the TextView on the main thread.
        /// </summary>
        public BindingSupport LabelControlEnable(LabelControl labelControl, TextView label)
        {
            void BindLabelControlEnable()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    label.Enabled = labelControl.Enabled;
                });
            }

            var bind = new Binding<bool, bool>(() => labelControl.Enabled)
                .WhenSourceChanges(() => BindLabelControlEnable());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// One-way binding from the control's Label to the TextView's Text; nothing flows back from
        /// the view.
        /// </summary>
        public BindingSupport LabelControlText(LabelControl labelControl, TextView label)
        {
            var b1 = new Binding<string, string>(() => labelControl.Label, () => label.Text, BindingMode.OneWay);

            AddBinding(b1);
            return this;
        }

        /// <summary>
        /// Overload for TextViewHTML labels; the visibility rule is the same as for a plain
        /// TextView.
        /// </summary>
        public BindingSupport LabelControlVisibility(LabelControl labelControl, TextViewHTML label)
        {
            void LabelControlVisibility()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    label.Visibility = labelControl.Visible ? ViewStates.Visible : ViewStates.Gone;
                });
            }

            var bind = new Binding<bool, bool>(() => labelControl.Visible)
                .WhenSourceChanges(() => LabelControlVisibility());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Updates an HTML text view through its own UpdateText method whenever the label control's
        /// Label changes.
        /// </summary>
        public BindingSupport LabelControlTextViewHtml(LabelControl labelControl, TextViewHTML label)
        {
            void Text()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    label.UpdateText(labelControl.Label);
                });
            }

            var b1 = new Binding<string, string>(() => labelControl.Label)
                .WhenSourceChanges(() => Text());

            AddBinding(b1);
            return this;
        }

        /// <summary>
        /// HTML label that also keeps its accessibility description current: on each text change
        /// the content description becomes the rendered text, a full stop and the control's
        /// Description.
        /// </summary>
        public BindingSupport HTMLLabelControlTextViewHtml(HTMLLabelControl input, TextViewHTML textViewHtml)
        {
            void UpdateAccessibilityValue(object s, Android.Text.TextChangedEventArgs e)
            {
                // Built on the thread raising TextChanged, before posting; for rendered text
                // "Terms" and description "Opens in browser" it yields "Terms. Opens in browser".
                var description = $"{textViewHtml.TextFormatted.ToString()}. {input.Description}";
                    
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    textViewHtml.ContentDescription = description;
                });
            }

            // Stored like any other binding, so the adapter can attach the TextChanged handler and
            // later detach it through the paired subscribe and unsubscribe actions.
            var bindAccessability = new Steps.EventBindingAdapter(
                () => textViewHtml.TextChanged += UpdateAccessibilityValue,
                () => textViewHtml.TextChanged -= UpdateAccessibilityValue);

            AddBinding(bindAccessability);
            // Registers the text binding after the accessibility adapter in the same list, so
            // label updates feed the text view that the adapter watches.
            LabelControlTextViewHtml(input, textViewHtml);

            return this;
        }

        /// <summary>
        /// When hidden, the button becomes Gone if claimSpaceOnInvisible is true, otherwise
        /// Invisible, which keeps its layout space.
        /// </summary>
        public BindingSupport ButtonControlVisibility(IButtonControl buttonControl, Button button, bool claimSpaceOnInvisible = true)
        {
            void ButtonControlVisibility()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    button.Visibility = buttonControl.Visible ? ViewStates.Visible : claimSpaceOnInvisible ? ViewStates.Gone : ViewStates.Invisible;
                });
            }

            var bind = new Binding<bool, bool>(() => buttonControl.Visible)
                .WhenSourceChanges(() => ButtonControlVisibility());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Keeps both Enabled and Clickable equal to the control's Enabled flag, so a disabled
        /// button neither looks active nor takes taps.
        /// </summary>
        public BindingSupport ButtonControlEnable(IButtonControl buttonControl, Button button)
        {
            void ButtonControlEnable()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    button.Enabled = buttonControl.Enabled;
                    button.Clickable = buttonControl.Enabled;
                });
            }

            var bind = new Binding<bool, bool>(() => buttonControl.Enabled)
                .WhenSourceChanges(() => ButtonControlEnable());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Overload taking an extra Action; the binding it creates is the same as in the overload
        /// without it.
        /// </summary>
        public BindingSupport ButtonControlEnable(IButtonControl buttonControl, Button button, Action action)
        {
            void ButtonControlEnable()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    button.Enabled = buttonControl.Enabled;
                    button.Clickable = buttonControl.Enabled;
                });
            }

            var bind = new Binding<bool, bool>(() => buttonControl.Enabled)
                .WhenSourceChanges(() => ButtonControlEnable());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// One-way binding from the button control's Label to the button's text.
        /// </summary>
        public BindingSupport ButtonControlText(LabelledButtonControl buttonControl, Button button)
        {
            var b1 = new Binding<string, string>(() => buttonControl.Label, () => button.Text, BindingMode.OneWay);

            AddBinding(b1);
            return this;
        }

        /// <summary>
        /// Image buttons are always Gone when hidden, with no option to keep their layout space.
        /// </summary>
        public BindingSupport ImageButtonControlVisibility(IButtonControl buttonControl, ImageButton button)
        {
            void ButtonControlVisibility()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    button.Visibility = buttonControl.Visible ? ViewStates.Visible : ViewStates.Gone;
                });
            }

            var bind = new Binding<bool, bool>(() => buttonControl.Visible)
                .WhenSourceChanges(() => ButtonControlVisibility());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Forwards each tap to the control's OnTapped command with a null parameter; every call
        /// adds another Click handler, so binding the same button twice runs the command twice per
        /// tap.
        /// </summary>
        public BindingSupport ImageButtonControlEnable(IButtonControl buttonControl, ImageButton button)
        {
            button.Click += (sender, e) =>
            {
                buttonControl.OnTapped.Execute(null);
            };

            void ButtonControlEnable()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    button.Enabled = buttonControl.Enabled;
                    button.Clickable = buttonControl.Enabled;
                });
            }

            var bind = new Binding<bool, bool>(() => buttonControl.Enabled)
                .WhenSourceChanges(() => ButtonControlEnable());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Picks the drawable for the current icon type; Dismiss and Close share one image, and any
        /// type not listed leaves the current image unchanged. The image is set without posting to
        /// the main thread.
        /// </summary>
        public BindingSupport ImageButtonControlText(IconButtonControl buttonControl, ImageButton button)
        {
            void ImageButtonControlText()
            {
                if (buttonControl.IconType == ButtonIconType.RemoveIcon)
                    button.SetImageResource(Resource.Drawable.remove);
                
                else if (buttonControl.IconType == ButtonIconType.AddIcon)
                    button.SetImageResource(Resource.Drawable.add);
                
                else if (buttonControl.IconType == ButtonIconType.BackIcon)
                    button.SetImageResource(Resource.Drawable.ic_arrow);
                
                else if (buttonControl.IconType == ButtonIconType.DismissIcon)
                    button.SetImageResource(Resource.Drawable.close_button);
                
                else if (buttonControl.IconType == ButtonIconType.CloseIcon)
                    button.SetImageResource(Resource.Drawable.close_button);
            }

            var bind = new Binding<ButtonIconType, ButtonIconType>(() => buttonControl.IconType).WhenSourceChanges(() => ImageButtonControlText());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Shows or hides any view, such as a container acting as a button, from the button
        /// control's Visible flag.
        /// </summary>
        public BindingSupport ButtonControViewlVisibility(IButtonControl buttonControl, View view)
        {
            void ButtonControlVisibility()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    view.Visibility = buttonControl.Visible ? ViewStates.Visible : ViewStates.Gone;
                });
            }

            var bind = new Binding<bool, bool>(() => buttonControl.Visible)
                .WhenSourceChanges(() => ButtonControlVisibility());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Same tap forwarding and enabled handling as ImageButtonControlEnable, applied to a
        /// general View; repeated calls stack Click handlers in the same way.
        /// </summary>
        public BindingSupport ButtonControlViewEnable(IButtonControl buttonControl, View view)
        {
            view.Click += (sender, e) =>
            {
                buttonControl.OnTapped.Execute(null);
            };

            void ButtonControlEnable()
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    view.Enabled = buttonControl.Enabled;
                    view.Clickable = buttonControl.Enabled;
                });
            }

            var bind = new Binding<bool, bool>(() => buttonControl.Enabled)
                .WhenSourceChanges(() => ButtonControlEnable());

            AddBinding(bind);
            return this;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so bindings added later on this instance also
        /// show up in the returned sequence.
        /// </summary>
        public IEnumerable<Binding> GetBindings()
        {
            return bindings;
        }

        /// <summary>
        /// Protected so subclasses can add their own bindings to the same list that GetBindings
        /// hands back.
        /// </summary>
        protected void AddBinding(Binding binding)
        {
            bindings.Add(binding);
        }

        /// <summary>
        /// Sets a spoken description of "field name, error text" and sends a ViewFocused
        /// accessibility event so a screen reader moves to and reads the error; for a label "Age"
        /// and error "Required" the description is "Age, Required".
        /// </summary>
        void AccesibilityFocusOnErrorLabel(TextView errorLabel, string inputText)
        {
            errorLabel.ContentDescription = inputText + ", " + errorLabel.Text;
            errorLabel.SendAccessibilityEvent(EventTypes.ViewFocused);

        }
        /// <summary>
        /// Holds every binding made by this instance; the list keeps them referenced until the
        /// caller takes over with GetBindings.
        /// </summary>
        protected List<Binding> bindings = new List<Binding>();
    }
}
