/*
 * Models the collapsible document list on the dashboard. It holds the documents to show and an
 * observable expanded flag, and its accessibility texts change with that flag.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
	using System.Collections.Generic;
	using Document;
	using Controls;

	public class DashboardStepSectionAccordionItem
		: StepSectionItem, IStepSectionAccordionItem<IDocument>
	{
		public IEnumerable<IDocument> Items { get; private set; }
		public ObservableProperty<bool> Expanded { get; }

		/// <summary>
		/// Describes what tapping will do, so it reads the opposite of the current state: when the
		/// list is expanded it announces collapsing.
		/// </summary>
		public override string Description => Expanded.Value
			? "Collapses document list" : "Expands document list";

		/// <summary>
		/// Example: the title "Prove your identity" while expanded gives "Prove your identity
		/// ,expanded".
		/// </summary>
		public string TitleDescription => Expanded.Value
			? $"{Title.Label} ,expanded" : $"{Title.Label} ,collapsed";

		public DashboardStepSectionAccordionItem(string title, bool expanded, IEnumerable<IDocument> documents, string locatorId)
			: base(title, locatorId)
		{
			Title = new StepSectionControl<string>(title, title, locatorId, true);
			Expanded = new ObservableProperty<bool>(expanded);
			Items = documents;
		}
	}
}
