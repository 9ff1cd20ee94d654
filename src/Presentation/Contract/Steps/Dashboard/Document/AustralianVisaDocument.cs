/*
 * Defines the Australian visa entry in the dashboard document list: its title, description, the
 * type code VI and the australianvisa segment of its locator ids.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
	public class AustralianVisaDocument : StepAccessibleDocument
	{
		public AustralianVisaDocument(IStep step) : base(step)
		{
		}

		protected override string Title => "Australian visa";
		protected override string Description => "Provide details from your foreign passport linked to your visa";
		protected override string TypeCode => "VI";
		protected override string LocatorDocumentType => "australianvisa";
	}
}
