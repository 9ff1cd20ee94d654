using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// One numbered step of a how-to list (the facial verification intro's three steps): a leading icon and, beside it,
    /// a title with a description under it. Accessibility services read the title, then the description; the icon is
    /// decoration. The layouts give it no children, so it builds its parts itself.
    /// A step screen binds it with <c>IBindingContainer.Bind(LabelledResourceImageControl, ReadOrderView)</c>
    /// (image to <see cref="LeadingIcon"/>, label to <see cref="Title"/>, description to <see cref="Description"/>).
    /// </summary>
    public class ReadOrderView : LinearLayout
    {
        public ReadOrderView(Context context) : base(context)
        {
            // Every constructor builds the parts, including inflation. Any XML children would come
            // after the icon and texts.
            Build(context);
        }

        public ReadOrderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Build(context);
        }

        public ReadOrderView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Build(context);
        }

        /// <summary>The icon at the start of the row.</summary>
        public ImageView LeadingIcon { get; private set; }

        /// <summary>The title beside the icon.</summary>
        public TextView Title { get; private set; }

        /// <summary>The description under the title.</summary>
        public TextView Description { get; private set; }

        private void Build(Context context)
        {
            Orientation = Orientation.Horizontal;

            // The icon is decoration, so accessibility services skip it.
            LeadingIcon = new ImageView(context)
            {
                Id = GenerateViewId(),
                ImportantForAccessibility = ImportantForAccessibility.No
            };
            AddView(LeadingIcon);

            var texts = new LinearLayout(context) { Orientation = Orientation.Vertical };
            // Ids are generated because the traversal links below refer to views by Id.
            Title = new TextView(context) { Id = GenerateViewId() };
            Description = new TextView(context) { Id = GenerateViewId() };
            texts.AddView(Title);
            texts.AddView(Description);
            AddView(texts);

            // Links the title and description both ways so the title is read first.
            Title.AccessibilityTraversalBefore = Description.Id;
            Description.AccessibilityTraversalAfter = Title.Id;

            // A virtual call from the constructor, so an override runs before a subclass
            // constructor body and cannot rely on that subclass's fields being set there.
            OnBuilt();
        }

        /// <summary>Called once the icon, the title and the description are in place.</summary>
        protected virtual void OnBuilt()
        {
        }
    }
}
