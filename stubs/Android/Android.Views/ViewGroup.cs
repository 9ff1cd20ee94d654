// Stand-in for Android.Views.ViewGroup (Mono.Android): a view that keeps its children in order; a host lists them with
// ChildCount/GetChildAt. Children added to a group that is in a window are attached to that window too.
//
// For the inflater: GenerateLayoutParams(IAttributeSet) reads android:layout_width/layout_height (match_parent, wrap_content,
// or a number with dp/px/sp), the android:layout_margin* attributes and (in LinearLayout) android:layout_weight, and gives
// the layout-params type of this group (LinearLayout.LayoutParams, FrameLayout.LayoutParams, ...). A child added without
// layout params gets GenerateDefaultLayoutParams().
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Keeps the children of a group in a list, in order, and carries attach, detach, focus, id and
    /// tag lookups, and touch dispatch down through that list. AddView and RemoveViewAt are the
    /// single paths that change the list, set the child's parent and layout params, keep window
    /// attachment in step and request layout. Unlike Android, touch goes to the child on the path
    /// to the event's target, not by coordinates or OnInterceptTouchEvent.
    /// </summary>
    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        IViewParent IViewParent.Parent => Parent;

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        /// <summary>Stand-in: the children in order, for a host that lists the screen.</summary>
        public IReadOnlyList<View> Children => _children.AsReadOnly();

        /// <summary>
        /// The child under the finger (the one on the way to the event's target) has the event first; if it does not handle it,
        /// this group's own touch handling has it, as Android's dispatchTouchEvent does.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var child = e.Target;
            while (child != null && child.Parent != this)
                child = child.Parent as View;
            if (child != null && child.Visibility == ViewStates.Visible && child.DispatchTouchEvent(e))
                return true;
            return base.DispatchTouchEvent(e);
        }

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child == null)
                throw new ArgumentNullException(nameof(child));
            AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        }

        public virtual void AddView(View child, ViewGroup.LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int width, int height)
        {
            var layoutParams = GenerateDefaultLayoutParams();
            layoutParams.Width = width;
            layoutParams.Height = height;
            AddView(child, -1, layoutParams);
        }

        public virtual void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child == null)
                throw new ArgumentNullException(nameof(child));
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            @params = @params ?? GenerateDefaultLayoutParams();
            if (!CheckLayoutParams(@params))
                @params = GenerateLayoutParams(@params);
            child.LayoutParameters = @params;
            // An index past the end appends here; Android throws IndexOutOfBoundsException.
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
            child.AssignParent(this);
            if (IsAttachedToWindow)
                child.DispatchAttachedToWindow(AttachedWindow);
            OnViewAdded(child);
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            var index = _children.IndexOf(view);
            if (index >= 0)
                RemoveViewAt(index);
        }

        public virtual void RemoveViewAt(int index)
        {
            var child = _children[index];
            if (child.FindFocus() != null)
                child.FindFocus().ClearFocus();
            _children.RemoveAt(index);
            if (child.IsAttachedToWindow)
                child.DispatchDetachedFromWindow();
            child.AssignParent(null);
            OnViewRemoved(child);
            RequestLayout();
        }

        public virtual void RemoveAllViews()
        {
            while (_children.Count > 0)
                RemoveViewAt(_children.Count - 1);
        }

        /// <summary>Stand-in: puts a child at another place in the order (RecyclerView uses it when the items move).</summary>
        internal void MoveChild(View child, int index)
        {
            var current = _children.IndexOf(child);
            if (current < 0 || current == index)
                return;
            _children.RemoveAt(current);
            _children.Insert(Math.Min(index, _children.Count), child);
        }

        public virtual void OnViewAdded(View child)
        {
        }

        public virtual void OnViewRemoved(View child)
        {
        }

        /// <summary>Layout params of this group's kind, read from a child's layout attributes (android:layout_*).</summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        /// <summary>Whether the params are of this group's kind; AddView turns others into this kind (GenerateLayoutParams(p)), keeping sizes and margins.</summary>
        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;

        public override View FindFocus()
        {
            if (IsFocused)
                return this;
            foreach (var child in _children)
            {
                var focused = child.FindFocus();
                if (focused != null)
                    return focused;
            }
            return null;
        }

        public override bool HasFocus => FindFocus() != null;

        public override void ClearFocus()
        {
            if (IsFocused)
                base.ClearFocus();
            else
                FindFocus()?.ClearFocus();
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            var self = base.FindViewWithTagTraversal(tag);
            if (self != null)
                return self;
            foreach (var child in _children)
            {
                var found = child.FindViewWithTagTraversal(tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal override void DispatchAttachedToWindow(Window window)
        {
            if (IsAttachedToWindow)
                return;
            base.DispatchAttachedToWindow(window);
            foreach (var child in _children.ToArray())
                child.DispatchAttachedToWindow(window);
        }

        internal override void DispatchDetachedFromWindow()
        {
            if (!IsAttachedToWindow)
                return;
            foreach (var child in _children.ToArray())
                child.DispatchDetachedFromWindow();
            base.DispatchDetachedFromWindow();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Children are measured with what the parent offers; the group is as large as its largest child (nothing is drawn).
            var width = 0;
            // Unlike Android, where ViewGroup keeps View's OnMeasure and does not measure
            // children, this stub measures each child that is not gone. The group's width is the
            // widest child, and its height is the children's heights added together.
            var height = 0;
            foreach (var child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                    continue;
                child.Measure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                width = Math.Max(width, child.MeasuredWidth);
                height += child.MeasuredHeight;
            }
            SetMeasuredDimension(GetDefaultSize(Math.Max(width, MinimumWidth), widthMeasureSpec), GetDefaultSize(Math.Max(height, MinimumHeight), heightMeasureSpec));
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source)
            {
                if (source != null)
                {
                    Width = source.Width;
                    Height = source.Height;
                }
                else
                {
                    Width = WrapContent;
                    Height = WrapContent;
                }
            }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                // A missing layout_width or layout_height becomes WrapContent here, while Android
                // throws when it is missing.
                Width = AttributeReader.Dimension(c, attrs, "layout_width") ?? WrapContent;
                Height = AttributeReader.Dimension(c, attrs, "layout_height") ?? WrapContent;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams margins)
                    SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                // In Android a set layout_margin overrides every side margin. Here a side
                // attribute wins over it, and marginLeft or marginRight is read before marginStart
                // or marginEnd.
                var all = AttributeReader.Dimension(c, attrs, "layout_margin");
                var horizontal = AttributeReader.Dimension(c, attrs, "layout_marginHorizontal") ?? all;
                var vertical = AttributeReader.Dimension(c, attrs, "layout_marginVertical") ?? all;
                LeftMargin = AttributeReader.Dimension(c, attrs, "layout_marginLeft") ?? AttributeReader.Dimension(c, attrs, "layout_marginStart") ?? horizontal ?? 0;
                RightMargin = AttributeReader.Dimension(c, attrs, "layout_marginRight") ?? AttributeReader.Dimension(c, attrs, "layout_marginEnd") ?? horizontal ?? 0;
                TopMargin = AttributeReader.Dimension(c, attrs, "layout_marginTop") ?? vertical ?? 0;
                BottomMargin = AttributeReader.Dimension(c, attrs, "layout_marginBottom") ?? vertical ?? 0;
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public int MarginStart
            {
                // Start and end are plain aliases of left and right here. Android keeps them
                // separately and resolves them by layout direction.
                get => LeftMargin;
                set => LeftMargin = value;
            }

            public int MarginEnd
            {
                get => RightMargin;
                set => RightMargin = value;
            }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
