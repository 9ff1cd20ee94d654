/*
 * Turns a RadioGroup of RadioButtons into a joined segmented bar. Colors and sizes come from
 * resources and then from XML attributes. Every child's background is rebuilt by UpdateBackground
 * whenever children arrive through inflation or Configure, and whenever a color property changes.
 * Each child gets a state list drawable whose default layer cross-fades between its unchecked and
 * checked shapes; these cross-fades are kept in _drawableMap by view id, so the CheckedChange
 * handler can animate both the new choice and the previous one. LayoutSelector picks corner radii
 * for each child so that only the bar's outer corners are rounded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    public class SegmentedControl : RadioGroup
    {
        /// <summary>
        /// Border stroke width in pixels; it is also the negative overlap between neighbouring
        /// buttons.
        /// </summary>
        private int _margin;
        private Color _tintColor;
        private Color _uncheckedTintColor;
        private float _cornerRadius;
        private LayoutSelector _layoutSelector;
        /// <summary>
        /// Cross-fade drawable for each child view id; the whole map is replaced on each full
        /// background rebuild, and entries are removed when a child is removed.
        /// </summary>
        private Dictionary<int, TransitionDrawable> _drawableMap = new Dictionary<int, TransitionDrawable>();
        /// <summary>
        /// Id of the button that was checked before the current one; 0 means there is none yet.
        /// </summary>
        private int _lastCheckId;
        /// <summary>
        /// Receives the checked button's text after each check change; set by Configure.
        /// </summary>
        private Action<string> _checkedChangeAction;

        /// <summary>
        /// Setting this or any other color property rebuilds every child's background immediately.
        /// </summary>
        public Color TintColor 
        {
            get
            {
                return _tintColor;
            }
            set
            {
                this._tintColor = value;
                UpdateBackground();
            }
        }

        public Color UnCheckedTintColor 
        {
            get
            {
                return _uncheckedTintColor;
            }
            set
            {
                this._uncheckedTintColor = value;
                UpdateBackground();
            }
        }

        private Color _checkedTextColor = Color.White;

        public Color CheckedTextColor
        {
            get
            {
                return _checkedTextColor;
            }
            set
            {
                this._checkedTextColor = value;
                UpdateBackground();
            }
        }

        private Color _uncheckedTextColor = Color.Black;

        public Color UncheckedTextColor
        {
            get
            {
                return _uncheckedTextColor;
            }
            set
            {
                this._uncheckedTextColor = value;
                UpdateBackground();
            }
        }

        private Color _borderColor = Color.Black;
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                this._borderColor = value;
                UpdateBackground();
            }
        }

        /// <summary>
        /// The getter reads the text of the checked button. The setter instead finds a child whose
        /// Tag equals the value (Configure sets each Tag to the button text) and does nothing when
        /// none matches.
        /// </summary>
        public string CheckedText
        {
            get
            {
                var id = CheckedRadioButtonId;
                if (id == default(int)) return null;
                var button = FindViewById<RadioButton>(id);
                return button?.Text;
            }
            set
            {
                var radioButton = FindViewWithTag(value);
                if (radioButton != null)
                    ((RadioButton) radioButton).Checked = true;
            }
        }

        public SegmentedControl(Context context) : base(context)
        {
            CommonInit(context);
        }

        public SegmentedControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            CommonInit(context, attrs);
        }

        private void CommonInit(Context context, IAttributeSet attrs = null)
        {
            _tintColor = Resources.GetColor(Resource.Color.lightBlue, context.Theme);
            _borderColor = Resources.GetColor(Resource.Color.blue30, context.Theme);
            _uncheckedTintColor = Resources.GetColor(Resource.Color.segmentedControlInactiveColor, context.Theme);
            _margin = (int)Resources.GetDimension(Resource.Dimension.layout_radius);
            _cornerRadius = Resources.GetDimension(Resource.Dimension.segmented_radius);
            if (attrs != null)
            {
                // The typed array must be recycled once it has been read, hence the finally block.
                var typedArray = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.SegmentedControl, 0, 0);
                try
                {
                    _margin = (int)typedArray.GetDimension(Resource.Styleable.SegmentedControl_border_width, _margin);
                    _cornerRadius = typedArray.GetDimension(Resource.Styleable.SegmentedControl_corner_radius, _cornerRadius);
                    _tintColor = typedArray.GetColor(Resource.Styleable.SegmentedControl_tint_color, (int)_tintColor);
                    _uncheckedTintColor = typedArray.GetColor(Resource.Styleable.SegmentedControl_unchecked_tint_color, (int)_uncheckedTintColor);
                    _checkedTextColor = typedArray.GetColor(Resource.Styleable.SegmentedControl_checked_text_color, (int)_checkedTextColor);
                    _uncheckedTextColor = typedArray.GetColor(Resource.Styleable.SegmentedControl_unchecked_text_color, (int)_uncheckedTextColor);
                    _borderColor = typedArray.GetColor(Resource.Styleable.SegmentedControl_border_color, (int)_tintColor);
                }
                finally
                {
                    typedArray.Recycle();
                }
            }
            // Created after the base constructor has applied the XML attributes, so it captures
            // the orientation set there; later orientation changes don't change which corners are
            // rounded.
            _layoutSelector = new LayoutSelector(this, _cornerRadius);
            // ReverseTransition toggles a cross-fade toward its other layer, so over 200 ms it
            // fades the newly checked button to its checked look and the previous button back to
            // unchecked.
            CheckedChange += (sender, e) =>
            {
                var checkId = e.CheckedId;
                _drawableMap.GetValueOrDefault(checkId)?.ReverseTransition(200);
                if (_lastCheckId != default(int))
                {
                    var drawable = _drawableMap.GetValueOrDefault(_lastCheckId);
                    drawable?.ReverseTransition(200);
                }
                _lastCheckId = checkId;
                _checkedChangeAction?.Invoke(CheckedText);
            };
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // Children declared in XML exist only after inflation finishes, so their backgrounds
            // are built here.
            UpdateBackground();
        }

        /// <summary>
        /// Checks the button whose text equals value; if several match, the last one wins. A change
        /// in the checked button fires the CheckedChange handler, and through it the callback.
        /// </summary>
        public void Update(string value)
        {
            int checkId = 0;
            for (int i = 0, c = ChildCount; i < c; i++)
            {
                var child = GetChildAt(i) as RadioButton;
                if (child.Text == value)
                {
                    checkId = child.Id;
                }
            }
            Check(checkId);
        }

        private void UpdateBackground()
        {
            _drawableMap = new Dictionary<int, TransitionDrawable>();
            for (int i = 0, c = ChildCount; i < c; i++)
            {
                var child = GetChildAt(i);
                UpdateBackground(child);
                // The last child keeps its parameters. Every other child gets a negative trailing
                // margin of one border width, so neighbouring strokes overlap into a single line;
                // a 2 px border, for example, pulls the next button 2 px closer.
                if (i == c - 1) break;
                var childParams = (LayoutParams) child.LayoutParameters;
                var viewParams = new LayoutParams(childParams.Width, childParams.Height, childParams.Weight);
                if (Orientation == Orientation.Horizontal)
                    viewParams.SetMargins(0, 0, -_margin, 0);
                else
                    viewParams.SetMargins(0, 0, 0, -_margin);
                child.LayoutParameters = viewParams;
            }
        }

        /// <summary>
        /// Builds one child's background and text colors. The child must be a RadioButton, and both
        /// drawable resources must inflate to GradientDrawable shapes, or the casts throw.
        /// </summary>
        private void UpdateBackground(View view)
        {
            int layoutSelected = _layoutSelector.GetSelectedDrawable();
            int layoutUnselected = _layoutSelector.GetUnselectedDrawable();

            // The first state list entry matches unchecked and the second matches checked, so the
            // text colors are listed in that same order.
            var states = new ColorStateList(
                new[]{
                    new[] { -Android.Resource.Attribute.StateChecked },
                    new[] {Android.Resource.Attribute.StateChecked }},
                new[]{ (int) _uncheckedTextColor, (int) _checkedTextColor }
                );

            ((Button)view).SetTextColor(states);

            //tinting background with true colors
            Drawable selected = Context.GetDrawable(layoutSelected).Mutate();
            // Mutate gives these drawables their own state, so recoloring them doesn't change
            // other users of the same resource.
            Drawable unselected = Context.GetDrawable(layoutUnselected).Mutate();

            ((GradientDrawable)selected).SetColor(_tintColor);
            ((GradientDrawable)selected).SetStroke(_margin, _borderColor);
            ((GradientDrawable)unselected).SetStroke(_margin, _borderColor);
            ((GradientDrawable)unselected).SetColor(_uncheckedTintColor);

            float[] radii = _layoutSelector.GetChildRadii(view);

            ((GradientDrawable)selected).SetCornerRadii(radii);
            ((GradientDrawable)unselected).SetCornerRadii(radii);

            //create the layered background for selectors
            var alpha50Tint = (int)Color.Argb(50, _tintColor.R, _tintColor.G, _tintColor.B);
            // A third shape, filled with the tint at alpha 50 of 255, is layered over the
            // unchecked shape as the pressed look.
            var filledDrawable = (GradientDrawable)Context.GetDrawable(layoutUnselected).Mutate();
            filledDrawable.SetStroke(_margin, _borderColor);
            filledDrawable.SetCornerRadii(radii);
            filledDrawable.SetColor(alpha50Tint);
            var layerDrawable = new LayerDrawable(new Drawable[2] { unselected, filledDrawable });

            //create the transition drawable
            var transitionDrawable = new TransitionDrawable(new Drawable[2] { unselected, selected });
            // A zero-length toggle makes an already checked button start on its checked layer.
            if (((RadioButton)view).Checked)
                transitionDrawable.ReverseTransition(0);
            var stateDrawable = new StateListDrawable();
            // Entries are matched in order, so the pressed-while-unchecked entry must come before
            // the wildcard, which matches every state.
            stateDrawable.AddState(new[] { -Android.Resource.Attribute.StateChecked, Android.Resource.Attribute.StatePressed }, layerDrawable);
            stateDrawable.AddState(StateSet.WildCard.ToArray(), transitionDrawable);
            // Dictionary.Add throws on a repeated key, so child ids must be distinct within one
            // rebuild.
            _drawableMap.Add(view.Id, transitionDrawable);
            view.Background = stateDrawable;
        }

        public override void OnViewRemoved(View child)
        {
            base.OnViewRemoved(child);
            // Keeps the map in step with the children, so removed buttons are never animated.
            _drawableMap.Remove(child.Id);
        }

        public void Configure(IEnumerable<string> values, string selected, Action<string> checkedChangeAction)
        {
            RemoveAllViews();
            foreach (var value in values)
            {
                // Width 0 with weight 1 gives each button an equal share of the width; Tag holds
                // the value for the CheckedText setter; GenerateViewId supplies ids that no other
                // view uses.
                var radioButton = new RadioButton(new ContextThemeWrapper(Context, Resource.Style.Widget_Ascender_Segmented_StyledButton), null, 0)
                {
                    Id = GenerateViewId(),
                    Checked = value.Equals(selected),
                    Clickable = true,
                    Text = value,
                    Tag = value,
                    ContentDescription = value,
                    LayoutParameters = new LayoutParams(0, LayoutParams.MatchParent, 1f)
                };
                AddView(radioButton);
            }
            UpdateBackground(); 
            // Assigned after the buttons are added, so checks made while they are being added
            // don't reach the new callback.
            _checkedChangeAction = checkedChangeAction;
        }

        /// <summary>
        /// Hands out the drawable resources and picks corner radii for a child by its position
        /// among its siblings.
        /// </summary>
        private class LayoutSelector
        {
            private int _children;
            private int _child;
            private float[] _lastQueriedChildRadii;

            private const int SELECTED_LAYOUT = Resource.Drawable.transparent_tab_layout;
            private const int UNSELECTED_LAYOUT = Resource.Drawable.transparent_border_tab_layout;
            private readonly float _layoutRadius;
            private readonly float _minDivider;
            private readonly float[] _leftRadioButtonRadiusTable;
            private readonly float[] _rightRadioButtonRadiusTable;
            private readonly float[] _middleRadioButtonRadiusTable;
            private readonly float[] _defaultRadioButtonRadiusTable;
            private readonly float[] _topRadioButtonRadiusTable;
            private readonly float[] _bottomRadioButtonRadiusTable;

            private readonly SegmentedControl _segmentedControl;
            private readonly Orientation _orientation;

            public LayoutSelector(SegmentedControl segmentControl, float cornerRadius)
            {
                _segmentedControl = segmentControl;
                _orientation = segmentControl.Orientation;
                // 0.1 dp converted to pixels; this is the radius used for the inner corners where
                // buttons meet.
                _minDivider = TypedValue.ApplyDimension(ComplexUnitType.Dip, 0.1f, segmentControl.Resources.DisplayMetrics);
                _children = -1;
                _child = -1;
                _layoutRadius = cornerRadius;
                // Each table holds x and y radii for the top-left, top-right, bottom-right and
                // bottom-left corners, in that order, so the left table rounds only the two left
                // corners.
                _leftRadioButtonRadiusTable = new[] { _layoutRadius, _layoutRadius, _minDivider, _minDivider, _minDivider, _minDivider, _layoutRadius, _layoutRadius };
                _rightRadioButtonRadiusTable = new[] { _minDivider, _minDivider, _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius, _minDivider, _minDivider };
                _middleRadioButtonRadiusTable = new[] { _minDivider, _minDivider, _minDivider, _minDivider, _minDivider, _minDivider, _minDivider, _minDivider };
                _defaultRadioButtonRadiusTable = new[] { _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius };
                _topRadioButtonRadiusTable = new[] { _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius, _minDivider, _minDivider, _minDivider, _minDivider };
                _bottomRadioButtonRadiusTable = new[] { _minDivider, _minDivider, _minDivider, _minDivider, _layoutRadius, _layoutRadius, _layoutRadius, _layoutRadius };
            }

            public int GetSelectedDrawable() => SELECTED_LAYOUT;
            public int GetUnselectedDrawable() => UNSELECTED_LAYOUT;
            /// <summary>
            /// Example with three children: index 0 gets the left (or top) table, index 2 gets the
            /// right (or bottom) table, and index 1 gets the middle table; a lone child has all
            /// corners rounded. The last (count, index) pair is cached and answered directly if
            /// asked again.
            /// </summary>
            public float[] GetChildRadii(View view)
            {
                var children = _segmentedControl.ChildCount;
                var i = _segmentedControl.IndexOfChild(view);
                if (_children == children && _child == i)
                    return _lastQueriedChildRadii;
                _children = children;
                _child = i;
                if (_children == 1)
                {
                    _lastQueriedChildRadii = _defaultRadioButtonRadiusTable;
                }
                else if (_child == default(int))
                {
                    _lastQueriedChildRadii = _orientation == Orientation.Horizontal ? _leftRadioButtonRadiusTable : _topRadioButtonRadiusTable;
                }
                else if (_child == _children - 1)
                {
                    _lastQueriedChildRadii = _orientation == Orientation.Horizontal ? _rightRadioButtonRadiusTable : _bottomRadioButtonRadiusTable;
                }
                else
                {
                    _lastQueriedChildRadii = _middleRadioButtonRadiusTable;
                }
                return _lastQueriedChildRadii;
            }
        }
    }
}
