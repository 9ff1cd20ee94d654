/*
 * Defines the shared model for modal alerts: a title, an HTML content block, an optional error
 * code and one or two buttons. Every constructor chain ends at the seven-argument constructor
 * taking title, affirmative action, button text, locator key, content and content description.
 * That constructor validates its arguments and builds hidden, disabled placeholders for the error
 * code and the second button. Overloads that take a code or a negative action then run their own
 * bodies and replace those placeholders with new controls. Subclasses pick an overload by argument
 * count and by whether the third argument is a string code or an Action.
 */
using EnsureThat;
using pribeRel.Presentation.Contract.Controls;
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    /// <summary>
    /// Step type for alerts; it adds no members and only binds StepBase to AlertViewModel.
    /// </summary>
    public abstract class AlertStep : StepBase<AlertViewModel> { }

    public abstract class AlertViewModel : ApplicationViewModelBase
    {
        #region Properties
        /// <summary>
        /// Defaults to an information icon; warning alerts override this.
        /// </summary>
        public virtual AlertIconType IconType => AlertIconType.Information;

        public ResourceImageControl InfoIcon { get; }

        public LabelControl Title { get; }

        public HTMLLabelControl Content { get; }

        public LabelControl Code { get; }

        public LabelledButtonControl NextButton { get; }

        public LabelledButtonControl PreviousButton { get; }
        #endregion

        public override string ScreenName => "Alert";

        protected override string StepName => "alert";

        #region Constructors
        /// <summary>
        /// Chains through the code-and-description overload, which already validates the code and
        /// builds Code. This body then validates and builds Code a second time before replacing the
        /// placeholder PreviousButton with one wired to negative.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, string code, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, Action negative, string negativeButtonText, string negativeButtonLocatorId, string content, string contentDescription)
            : this(navigationMediator, title, code, affirmative, affirmativeButtonText, affirmativeButtonLocatorId, content, contentDescription)
        {
            EnsureArg.IsNotNullOrWhiteSpace(code);
            Code = new LabelControl(code, CreateLocatorIdentifier("errorcode"));
            PreviousButton = new LabelledButtonControl(this.NavigationMediator, negative, negativeButtonText, CreateLocatorIdentifier(negativeButtonLocatorId));
        }

        /// <summary>
        /// Used by two-button alerts that have no error code. The placeholder PreviousButton set by
        /// the chained constructor is overwritten here, which works because C# runs the chained
        /// constructor's body first.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, Action negative, string negativeButtonText, string negativeButtonLocatorId, string content, string contentDescription)
            : this(navigationMediator, title, affirmative, affirmativeButtonText, affirmativeButtonLocatorId, content, contentDescription)
        {
            PreviousButton = new LabelledButtonControl(this.NavigationMediator, negative, negativeButtonText, CreateLocatorIdentifier(negativeButtonLocatorId));
        }

        /// <summary>
        /// Same as the overload above, but with an empty content description.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, Action negative, string negativeButtonText, string negativeButtonLocatorId, string content)
            : this(navigationMediator, title, affirmative, affirmativeButtonText, affirmativeButtonLocatorId, content, string.Empty)
        {
            PreviousButton = new LabelledButtonControl(this.NavigationMediator, negative, negativeButtonText, CreateLocatorIdentifier(negativeButtonLocatorId));
        }

        /// <summary>
        /// Forwards to the eleven-argument overload with an empty content description.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, string code, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, Action negative, string negativeButtonText, string negativeButtonLocatorId, string content)
            : this(navigationMediator, title, code, affirmative, affirmativeButtonText, affirmativeButtonLocatorId, negative, negativeButtonText, negativeButtonLocatorId, content, string.Empty)
        {
        }

        /// <summary>
        /// Builds the error code label after the base chain has run; a null, empty or whitespace
        /// code makes EnsureArg throw.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, string code, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, string content, string contentDescription)
            : this(navigationMediator, title, affirmative, affirmativeButtonText, affirmativeButtonLocatorId, content, contentDescription)
        {
            EnsureArg.IsNotNullOrWhiteSpace(code);
            Code = new LabelControl(code, CreateLocatorIdentifier("errorcode"));
        }

        /// <summary>
        /// Seven arguments like the root constructor, but told apart by a string rather than an
        /// Action in third place; the content description is empty.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, string code, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, string content)
            : this(navigationMediator, title, affirmative, affirmativeButtonText, affirmativeButtonLocatorId, content, string.Empty)
        {
            EnsureArg.IsNotNullOrWhiteSpace(code);
            Code = new LabelControl(code, CreateLocatorIdentifier("errorcode"));
        }

        /// <summary>
        /// Simplest form: one button, no code and an empty content description.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, string content)
            : this(navigationMediator, title, affirmative, affirmativeButtonText, affirmativeButtonLocatorId, content, string.Empty)
        {
        }

        /// <summary>
        /// Root of every chain. Title, content, button text, locator key and the affirmative action
        /// must be non-null and not blank, or EnsureArg throws; contentDescription is not checked
        /// and may be empty. The second button gets a null action and empty text, and Code gets
        /// empty text; both stay hidden and disabled unless an overload replaces them.
        /// </summary>
        protected AlertViewModel(INavigationMediator navigationMediator, string title, Action affirmative, string affirmativeButtonText, string affirmativeButtonLocatorId, string content, string contentDescription) : base(navigationMediator)
        {
            EnsureArg.IsNotNull(affirmative);
            EnsureArg.IsNotNullOrWhiteSpace(affirmativeButtonLocatorId);
            EnsureArg.IsNotNullOrWhiteSpace(affirmativeButtonText);
            EnsureArg.IsNotNullOrWhiteSpace(title);
            EnsureArg.IsNotNullOrWhiteSpace(content);

            InfoIcon = new ResourceImageControl(CreateLocatorIdentifier("infoicon"), "Info alert");
            Title = new LabelControl(title, CreateLocatorIdentifier("title"));
            Content = new HTMLLabelControl(content, contentDescription, CreateLocatorIdentifier("description"));
            NextButton = new LabelledButtonControl(this.NavigationMediator, affirmative, affirmativeButtonText, CreateLocatorIdentifier(affirmativeButtonLocatorId));
            PreviousButton = new LabelledButtonControl(this.NavigationMediator, null, string.Empty, CreateLocatorIdentifier("previous")) { Visible = false, Enabled = false };
            Code = new LabelControl(string.Empty, CreateLocatorIdentifier("errorcode")) { Visible = false, Enabled = false };
        }
        #endregion

        /// <summary>
        /// Alerts have no inputs, so they always report valid.
        /// </summary>
        public override bool IsValid()
        {
            return true;

        }
    }
}
