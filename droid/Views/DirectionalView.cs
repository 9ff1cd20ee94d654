using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    /// <summary>
    /// An input with its directions: a title (the input's label), a line of directions (the input's <c>DirectionalText</c>,
    /// e.g. "Enter 10 numbers."), the input view and an error line (the validation message), read by accessibility
    /// services in that order. An input view given as the view's XML child is taken over in <see cref="OnFinishInflate"/>;
    /// made in code (or inflated without a child) the view builds it too.
    /// </summary>
    public abstract class DirectionalView : LinearLayout
    {
        private TextView _titleLabel;
        private TextView _directionsLabel;
        private TextView _errorLabel;
        private bool _built;

        /// <summary>
        /// A view made in code has no XML children to wait for, so it builds at once. BuildInput
        /// then runs before a subclass constructor body.
        /// </summary>
        protected DirectionalView(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
            Build();
        }

        protected DirectionalView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            // When inflated, the XML children are not added yet. Building here would make a new
            // input instead of taking over the child, so Build waits for OnFinishInflate.
            if (attrs == null)
                Build();
        }

        protected DirectionalView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Orientation = Orientation.Vertical;
            if (attrs == null)
                Build();
        }

        /// <summary>The title above the input (the input's label).</summary>
        public TextView TitleLabel
        {
            get
            {
                Build();
                return _titleLabel;
            }
        }

        /// <summary>The directions under the title (the input's DirectionalText).</summary>
        public TextView DirectionsLabel
        {
            get
            {
                Build();
                return _directionsLabel;
            }
        }

        /// <summary>The error line below the input (the input's validation message).</summary>
        public TextView ErrorLabel
        {
            get
            {
                Build();
                return _errorLabel;
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // This runs after the XML children are added, so BuildInput can find the input among
            // them.
            Build();
        }

        /// <summary>
        /// Takes over the views given in the layout and adds what is missing; a subclass gives its input view in
        /// <see cref="BuildInput"/> and any view after it in <see cref="OnBuild"/>. Runs once.
        /// </summary>
        protected void Build()
        {
            if (_built)
                return;
            // This is set before the subclass hooks run, so a property getter reached from
            // BuildInput or OnBuild returns instead of building a second time.
            _built = true;

            var input = BuildInput();

            // The title goes in at index 0 and the directions at index 1. They stay above the
            // input and any XML children, whatever order those were given in.
            _titleLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_titleLabel, 0);
            _directionsLabel = new TextView(Context) { Id = GenerateViewId() };
            AddView(_directionsLabel, 1);

            var extra = OnBuild();

            _errorLabel = new TextView(Context) { Id = GenerateViewId() };
            // Appended last, so the error line follows the input and any view from OnBuild.
            AddView(_errorLabel);

            // A null extra is left out because SetReadOrder reads the Id of every view it is
            // given.
            if (extra != null)
                SetReadOrder(_titleLabel, _directionsLabel, input, extra, _errorLabel);
            else
                SetReadOrder(_titleLabel, _directionsLabel, input, _errorLabel);
        }

        /// <summary>Takes over (or makes and adds) the input view; called once while the view builds itself.</summary>
        protected abstract View BuildInput();

        /// <summary>
        /// Called once while the view builds itself, after the title and the input are in place; returns the view a
        /// subclass adds after the input (read after it), or null.
        /// </summary>
        protected virtual View OnBuild() => null;

        /// <summary>The first direct child of the given kind, if any.</summary>
        protected T FirstChild<T>() where T : View
        {
            // Only direct children are checked, not their descendants.
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is T child)
                    return child;
            }

            return null;
        }

        /// <summary>Makes accessibility services read the given views one after the other.</summary>
        private static void SetReadOrder(params View[] views)
        {
            // Each neighbouring pair is linked both ways. Four views give three links, and one
            // view gives none. Every view needs an id other than NoId.
            for (var i = 0; i < views.Length - 1; i++)
            {
                views[i].AccessibilityTraversalBefore = views[i + 1].Id;
                views[i + 1].AccessibilityTraversalAfter = views[i].Id;
            }
        }
    }
}
