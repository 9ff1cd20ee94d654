/*
 * Holds one tutorial page: an image and a label built from the given strings with a shared locator
 * identifier, plus flags for the colour choice and whether the image comes before the text.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
	using Controls;

	public class DashboardTutorialItem
	{
		public DashboardTutorialItem(
			string image,
			bool isPrimaryColor,
			bool imageFirst,
			string text,
			string locatorIdentifier)
		{
			Image = new ResourceImageControl(image, locatorIdentifier, "Tutorial image");
			IsPrimaryColor = isPrimaryColor;
			IsImageFirst = imageFirst;
			Text = new LabelControl(text, locatorIdentifier);
		}

		public ResourceImageControl Image { get; }
		public LabelControl Text { get; }
		public bool IsPrimaryColor { get; }
		public bool IsImageFirst { get; }
	}
}
