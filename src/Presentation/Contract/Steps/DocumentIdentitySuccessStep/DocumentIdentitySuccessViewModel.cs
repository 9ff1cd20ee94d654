/*
 * View model for the document success screen, holding one Done button that calls the step's
 * OnNext.
 */
namespace pribeRel.Presentation.Contract.Steps.DocumentIdentitySuccessStep
{
	using Controls;
	using DocumentIdentitySuccess;

	public class DocumentIdentitySuccessViewModel : ApplicationViewModelBase
	{
		protected override string StepName => "TODO: Implement";

		public LabelledButtonControl NextButton { get; }

		public DocumentIdentitySuccessViewModel(INavigationMediator navigationMediator, IDocumentIdentitySuccessStep step)
			: base(navigationMediator)
		{
			// The locator id "onDone" is passed as a literal rather than built by
			// CreateLocatorIdentifier.
			NextButton = new LabelledButtonControl(navigationMediator, step.OnNext,
				"Done", "onDone", "Done");
		}

		public override bool IsValid()
		{
			return true;
		}

	    /// <summary>
	    /// The empty override means Reset leaves this view model unchanged.
	    /// </summary>
	    public override void Reset()
	    {
	    }
	}
}
