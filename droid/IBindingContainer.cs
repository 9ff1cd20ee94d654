/*
 * Declares the contract through which Android screens attach presentation-layer inputs and
 * controls to native widgets, with one Bind overload per pairing of control type and widget set.
 * The compiler picks an overload from the compile-time types of the arguments, not their runtime
 * types. Most overloads carry a Register attribute whose name is built from nameof expressions, so
 * renaming a referenced type changes the registered string. The interface is registered under its
 * own name plus AssemblyConstants.Namespace, and IStepActivity extends it.
 */
using Android.Runtime;
using Android.Widget;
using pribeRel.Droid.Constants;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid
{
    [Register(nameof(IBindingContainer) + AssemblyConstants.Namespace)]
    public interface IBindingContainer
    {
        /// <summary>
        /// Applies the binding so that UI is visually modified based on various events of the <see cref="FormInput{T}"/> object.
        /// </summary>
        /// <param name="input"><see cref="FormInput{T}"/> the container is binding with.</param>
        /// <param name="directionalTextView">The actual UI control the binding applies to.</param>
        [Register(nameof(Bind) + "FormInput" + nameof(DirectionalTextView))]
        void Bind(FormInput<string> input, DirectionalTextView directionalTextView);

        /// <summary>
        /// Same pairing as the DirectionalTextView overload, but for the variant of that view that
        /// has a button.
        /// </summary>
        [Register(nameof(Bind) + "FormInput" + nameof(DirectionalTextViewWithButton))]
        void Bind(FormInput<string> input, DirectionalTextViewWithButton directionalTextView);

        /// <summary>
        /// Takes no error or title label, unlike the SegmentedControl and Spinner overloads for the
        /// same input type.
        /// </summary>
        [Register(nameof(Bind) + "MultipleChoiceInput" + nameof(DirectionalSpinnerView))]
        void Bind(MultipleChoiceInput<string> input, DirectionalSpinnerView directionalSpinnerView);

        /// <summary>
        /// With four arguments, the type of the fourth picks the overload: Bind(input, field,
        /// error, title) lands here, while Bind(input, field, error, false) goes to the next
        /// overload with showKeyboard false.
        /// </summary>
        [Register(nameof(Bind) + "FormInput" + nameof(EditText))]
        void Bind(FormInput<string> input, EditText textField, TextView errorLabel, TextView titleLabel, bool showKeyboard = true);

        /// <summary>
        /// Default values on an interface member come from the interface at the call site, so
        /// callers through IBindingContainer get showKeyboard true when they omit it, whatever
        /// default an implementation declares.
        /// </summary>
        [Register(nameof(Bind) + "FormInput" + nameof(EditText))]
        void Bind(FormInput<string> input, EditText textField, TextView errorLabel, bool showKeyboard = true);

        /// <summary>
        /// Binds a FormInput to a plain TextView plus a title label, with no error label and no
        /// keyboard flag.
        /// </summary>
        [Register(nameof(Bind) + "FormInput" + nameof(TextView))]
        void Bind(FormInput<string> input, TextView textView, TextView titleLabel);

        [Register(nameof(Bind) + "LabelControl" + nameof(TextView))]
        void Bind(LabelControl input, TextView textView);

        /// <summary>
        /// Adds a RelativeLayout to the plain LabelControl binding, so one call also receives the
        /// surrounding layout.
        /// </summary>
        [Register(nameof(Bind) + "LabelControl" + nameof(TextView) + nameof(RelativeLayout))]
        void Bind(LabelControl input, TextView textView, RelativeLayout layout);

        [Register(nameof(Bind) + "LabelControl" + nameof(TextViewHTML))]
        void Bind(LabelControl input, TextViewHTML textViewHtml);

        [Register(nameof(Bind) + "HTMLLabelControl" + nameof(TextViewHTML))]
        void Bind(HTMLLabelControl input, TextViewHTML textViewHtml);

        [Register(nameof(Bind) + "BooleanInput" + nameof(CompoundButton))]
        void Bind(BooleanInput input, CompoundButton switchField, TextView errorLabel, TextView textView);

        /// <summary>
        /// BooleanInput and ConsentInput share one widget shape: a CompoundButton, an error label
        /// and a text view.
        /// </summary>
        [Register(nameof(Bind) + "ConsentInput" + nameof(CompoundButton))]
        void Bind(ConsentInput input, CompoundButton checkBox, TextView errorLabel, TextView textView);

        [Register(nameof(Bind) + "MultipleChoiceInput" + nameof(SegmentedControl))]
        void Bind(MultipleChoiceInput<string> input, SegmentedControl segmentedControl, TextView errorLabel, TextView titleView);

        /// <summary>
        /// A MultipleChoiceInput binds here to a Spinner, or in the previous overload to a
        /// SegmentedControl, each with an error label and a title view.
        /// </summary>
        [Register(nameof(Bind) + "MultipleChoiceInput" + nameof(Spinner))]
        void Bind(MultipleChoiceInput<string> input, Spinner spinnerControl, TextView errorLabel, TextView titleView);

        [Register(nameof(Bind) + "MessageBoxControl" + nameof(ImageView) + nameof(TextView))]
        void Bind(MessageBoxControl input, ImageView imageView, TextView textView);

        [Register(nameof(Bind) + "MessageBoxControl" + nameof(ImageView) + nameof(TextViewHTML))]
        void Bind(MessageBoxControl input, ImageView imageView, TextViewHTML textViewHtml);

        /// <summary>
        /// claimSpaceOnInvisible defaults to true, and callers that omit it get that value from
        /// this declaration.
        /// </summary>
        [Register(nameof(Bind) + "LabelledButtonControl" + nameof(Button))]
        void Bind(LabelledButtonControl buttonControl, Button button, bool claimSpaceOnInvisible = true);

        /// <summary>
        /// Passing a lambda or method group as the third argument selects this overload over the
        /// previous one.
        /// </summary>
        [Register(nameof(Bind) + "LabelledButtonControl" + nameof(Button))]
        void Bind(LabelledButtonControl buttonControl, Button button, System.Action action, bool claimSpaceOnInvisible = true);

        /// <summary>
        /// Button derives from View, so passing a Button selects the next overload, and only
        /// non-Button views land here.
        /// </summary>
        [Register(nameof(Bind) + "LabelledLinkButtonControl" + nameof(Button))]
        void Bind(LabelledLinkButtonControl buttonControl, Android.Views.View view);

        [Register(nameof(Bind) + "LabelledLinkButtonControl" + nameof(Button))]
        void Bind(LabelledLinkButtonControl buttonControl, Button button);

        [Register(nameof(Bind) + "IconButtonControl" + nameof(ImageButton))]
        void Bind(IconButtonControl buttonControl, ImageButton button);

        [Register(nameof(Bind) + "IButtonControl" + nameof(Android.Views.View))]
        void Bind(IButtonControl buttonControl, Android.Views.View view);

        /// <summary>
        /// CodeInput binds to a VerificationCode view and an error label, with no title.
        /// </summary>
        [Register(nameof(Bind) + "CodeInput" + nameof(VerificationCode))]
        void Bind(CodeInput input, VerificationCode codeField, TextView errorLabel);

        [Register(nameof(Bind) + "ImageControl" + nameof(ImageView))]
        void Bind(ImageControl image, ImageView imageView);

        [Register(nameof(Bind) + "ResourceImageControl" + nameof(ImageView))]
        void Bind(ResourceImageControl input, ImageView imageView);

        /// <summary>
        /// Differs from the two-argument ResourceImageControl overload only by isInformative, which
        /// has no default and must always be passed.
        /// </summary>
        void Bind(ResourceImageControl image, ImageView imageView, bool isInformative);

        /// <summary>
        /// One call receives both the TabLayout and the ViewPager, so the page control is bound to
        /// the indicator and the pager together.
        /// </summary>
        [Register(nameof(Bind) + "PageControl" + nameof(PageIndicatorCustomIcon) + nameof(AndroidX.ViewPager.Widget.ViewPager))]
        void Bind(PageControl pageIndicatorIcon, Google.Android.Material.Tabs.TabLayout helpOverlayIndicator, AndroidX.ViewPager.Widget.ViewPager pager);

        [Register(nameof(Bind) + "LabelledResourceImageControl" + nameof(ReadOrderView))]
        void Bind(LabelledResourceImageControl labelledResourceImageControl, ReadOrderView readOrderView);

        [Register(nameof(Bind) + "HtmlLabelLinkActionControl" + nameof(TextViewHTML))]
        void Bind(HtmlLabelLinkActionControl input, TextViewHTML textViewHtml);
    }
}
