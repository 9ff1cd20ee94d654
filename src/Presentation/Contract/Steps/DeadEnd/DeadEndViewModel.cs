/*
 * Builds the error screen from a PresentationError: code, title and description labels plus an
 * alert icon, each with its own locator id.
 */
namespace pribeRel.Presentation.Contract.Steps.DeadEnd
{
	using Controls;
	using System;

	public class DeadEndViewModel : ApplicationViewModelBase
	{
		public readonly string Error_title = "System error";
		public readonly string Error_description =
			"An error has occurred while processing your request.<br><br>Close the app and try again.";

		protected override string StepName => "deadenderror";

		public override string ScreenName => "Error screen";

		public LabelControl Code { get; }
		public LabelControl Title { get; }
		public ResourceImageControl Icon { get; }
		public LabelControl Description { get; }
		public PresentationError Error { get; }

		/// <summary>
		/// The loading indicator is never shown on this screen.
		/// </summary>
		public override bool ShowLoading => false;

		public DeadEndViewModel(INavigationMediator navigationMediator, PresentationError error)
			: base(navigationMediator)
		{
			// A null error throws before any label is built, since every label reads from it.
			Error = error ?? throw new ArgumentNullException(nameof(error));

			// Example: a code of 42 gives the label "Error code: 42".
			Code = new LabelControl("Error code: " + error.Code, CreateLocatorIdentifier("errorcode"));
			Title = new LabelControl(error.Title, CreateLocatorIdentifier("heading"));
			Icon = new ResourceImageControl(CreateLocatorIdentifier("icon"), "Error alert");
			Description = new LabelControl(error.Description, CreateLocatorIdentifier("description"));
		}

		/// <summary>
		/// Returns true unconditionally; there are no input controls here to check.
		/// </summary>
		public override bool IsValid()
		{
			return true;
		}
	}
}
