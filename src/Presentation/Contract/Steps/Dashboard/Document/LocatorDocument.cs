/*
 * Base for dashboard documents. It turns a subclass's title, description and type code into
 * labels, each with a locator id built from the screen name, the component type and the document
 * type.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
	using Controls;
	using System;

	public abstract class LocatorDocument : IDocument
	{
		public virtual string ComponentType => "document";

		protected abstract string LocatorDocumentType { get; }
		/// <summary>
		/// A new label is created on every read of these properties.
		/// </summary>
		public LabelControl TitleLabel => new LabelControl(Title, GetLocatorId("title"));

		protected abstract string Title { get; }
		protected abstract string Description { get; }

		public LabelControl DescriptionLabel => new LabelControl(Description, GetLocatorId("description"));

		protected abstract string TypeCode { get; }

		public LabelControl TypeCodeLabel => new LabelControl(TypeCode, GetLocatorId("typecode"));

        public abstract string ScreenName { get; }
		public virtual string NavigationImage => "FrontArrow";

		/// <summary>
		/// Set from outside; DashboardViewModel assigns it according to the document type.
		/// </summary>
		public Action StartDocument { get; set; }

        public string LocatorIdentifier => GetLocatorId("");

        /// <summary>
        /// Example: ScreenName "home", type "passport" and suffix "title" give
        /// "priberel.home.document.passport.title"; an empty or blank suffix drops the last
        /// segment.
        /// </summary>
        private string GetLocatorId(string suffix)
        {
            var value = $"priberel.{this.ScreenName}.{ComponentType}.{LocatorDocumentType}";
            return !String.IsNullOrWhiteSpace(suffix) ? $"{value}.{suffix}" : value;
        }
    }
}
