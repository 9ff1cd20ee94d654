// Stand-in for Android.Widget.LinearLayout, FrameLayout, RelativeLayout, ScrollView, HorizontalScrollView and RadioGroup
// (Mono.Android): groups that keep their children and the layout params of their kind (read from android:layout_* by
// GenerateLayoutParams). RadioGroup keeps one RadioButton child checked: CheckedRadioButtonId, Check(id), and
// CheckedChange when the checked child changes (a host taps a RadioButton or calls Check).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            // Only android:orientation is read here. Android also reads android:gravity and
            // android:weightSum from the layout; here both are ignored, so Gravity stays 0 and
            // WeightSum stays -1.
            if (attrs != null)
                Orientation = AttributeReader.Raw(attrs, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        public GravityFlags Gravity { get; private set; }

        public float WeightSum { get; set; } = -1f;

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Orientation.Horizontal
                ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams linear)
                {
                    Weight = linear.Weight;
                    Gravity = linear.Gravity;
                }
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                // Only android:layout_weight is read. Android also reads android:layout_gravity
                // into Gravity; here it is ignored, so Gravity stays -1.
                Weight = AttributeReader.Float(attrs, "layout_weight") ?? 0f;
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height)
            {
                Gravity = gravity;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams frame)
                    Gravity = frame.Gravity;
            }

            /// <summary>
            /// android:layout_gravity is not read here, unlike Android, so Gravity stays -1 for
            /// inflated children.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }

            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            /// <summary>
            /// Keeps no rules. Attributes such as android:layout_below or layout_alignParentTop are
            /// not read, and there is no AddRule, while Android's RelativeLayout.LayoutParams holds
            /// them.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool FullScroll(FocusSearchDirection direction)
        {
            // Jumps at once to the bottom of the first child (Down) or to the top (any other
            // direction). Android scrolls there smoothly and moves focus to the view at that edge;
            // neither happens here.
            ScrollTo(0, direction == FocusSearchDirection.Down ? Math.Max(0, (GetChildAt(0)?.Height ?? 0) - Height) : 0);
            return true;
        }

        /// <summary>
        /// Moves at once; Android animates the scroll.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Moves at once; Android animates the scroll.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
    }

    public class RadioGroup : LinearLayout
    {
        private int _checkedId = View.NoId;
        private bool _settingChild;

        public RadioGroup(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (AttributeReader.Raw(attrs, "orientation") == null)
                Orientation = Orientation.Vertical;
            if (attrs != null)
            {
                var checkedButton = AttributeReader.ResourceId(context, attrs, "checkedButton", "id");
                if (checkedButton != 0)
                    _checkedId = checkedButton;
            }
        }

        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId => _checkedId;

        /// <summary>Checks the child with the id (unchecking the one before); -1 clears the group. CheckedChange follows a change.</summary>
        public void Check(int id)
        {
            if (id != View.NoId && id == _checkedId)
                return;
            if (_checkedId != View.NoId)
                SetChildChecked(_checkedId, false);
            if (id != View.NoId)
                SetChildChecked(id, true);
            SetCheckedId(id);
        }

        public void ClearCheck() => Check(View.NoId);

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child is RadioButton radio && radio.Checked)
            {
                if (_checkedId != View.NoId)
                    SetChildChecked(_checkedId, false);
                if (radio.Id == View.NoId)
                    radio.Id = GenerateViewId();
                // Only the id is recorded here. Android's RadioGroup calls its setCheckedId at
                // this point and so tells its listener; this stub raises no CheckedChange when a
                // checked button is added.
                _checkedId = radio.Id;
            }
            base.AddView(child, index, @params);
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // Android also calls setCheckedId after checking the button here, which tells its
            // listener. This stub only checks the button and raises no CheckedChange.
            if (_checkedId != View.NoId)
                SetChildChecked(_checkedId, true);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        internal void OnChildCheckedChanged(CompoundButton child)
        {
            if (_settingChild || !(child is RadioButton))
                return;
            if (child.Checked)
            {
                if (child.Id == View.NoId)
                    child.Id = GenerateViewId();
                if (_checkedId != View.NoId && _checkedId != child.Id)
                    SetChildChecked(_checkedId, false);
                SetCheckedId(child.Id);
            }
            else if (child.Id == _checkedId)
            {
                SetCheckedId(View.NoId);
            }
        }

        private void SetChildChecked(int id, bool isChecked)
        {
            if (FindViewById(id) is RadioButton radio)
            {
                _settingChild = true;
                try
                {
                    radio.Checked = isChecked;
                }
                finally
                {
                    _settingChild = false;
                }
            }
        }

        private void SetCheckedId(int id)
        {
            var changed = id != _checkedId;
            _checkedId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
            if (changed)
                OnStateChanged(nameof(CheckedRadioButtonId));
        }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float initWeight) : base(width, height, initWeight)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }
}
