// Stand-in for AndroidX.RecyclerView.Widget.RecyclerView (+ Adapter, ViewHolder, LayoutManager, ItemDecoration),
// LinearLayoutManager and DividerItemDecoration (Xamarin.AndroidX.RecyclerView).
// As on a phone, the list is laid out after the current work when the RecyclerView is in a window and has a layout
// manager: SetAdapter, and every Notify* call of the adapter, post a layout pass to the main looper (the host runs it with
// Looper.MainLooper.RunPending). The pass asks the adapter for ItemCount, then for each position GetItemViewType,
// OnCreateViewHolder(this, viewType) (a holder of the same type from before is reused instead when there is one) and
// OnBindViewHolder(holder, position); the item views become the RecyclerView's children, in order, and the adapter hears
// OnViewAttachedToWindow for new ones; holders no longer needed get OnViewDetachedFromWindow and OnViewRecycled.
// Nothing is scrolled away: every item has its view.
// Host-facing: ChildCount/GetChildAt (the item views), ViewHolders (the holders in adapter order),
// FindViewHolderForAdapterPosition(position).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const long NoId = -1;
        public const int Horizontal = 0;
        public const int Vertical = 1;

        private Adapter _adapter;
        private LayoutManager _layoutManager;
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private bool _layoutPosted;
        private bool _layoutNeeded;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool HasFixedSize { get; set; }

        public bool NestedScrollingEnabled { get; set; } = true;

        public int ItemDecorationCount => _decorations.Count;

        /// <summary>Stand-in: the holders of the items, in adapter order, as of the last layout pass.</summary>
        public IReadOnlyList<ViewHolder> ViewHolders => _holders.AsReadOnly();

        public Adapter GetAdapter() => _adapter;

        public void SetAdapter(Adapter adapter)
        {
            if (_adapter == adapter)
                return;
            RecycleAll();
            if (_adapter != null)
            {
                _adapter.Observers.Remove(this);
                _adapter.OnDetachedFromRecyclerView(this);
            }
            _adapter = adapter;
            if (_adapter != null)
            {
                _adapter.Observers.Add(this);
                _adapter.OnAttachedToRecyclerView(this);
            }
            RequestItemLayout();
        }

        /// <summary>
        /// Ignores removeAndRecycleExistingViews: the old holders are recycled either way, whereas
        /// AndroidX keeps them for reuse by the new adapter when it is false.
        /// </summary>
        public void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews) => SetAdapter(adapter);

        public LayoutManager GetLayoutManager() => _layoutManager;

        public void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager = layout;
            RequestItemLayout();
        }

        /// <summary>
        /// Decorations are only stored; this stub never draws them or adds their offsets, unlike
        /// AndroidX, which calls them during drawing and layout.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);

        public ItemDecoration GetItemDecorationAt(int index) => _decorations[index];

        /// <summary>
        /// Does nothing in this stub, unlike AndroidX, which scrolls through the layout manager;
        /// here every item already has a view.
        /// </summary>
        public void ScrollToPosition(int position)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.AdapterPosition == position);

        public ViewHolder GetChildViewHolder(View child) => _holders.FirstOrDefault(h => h.ItemView == child);

        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;

        internal void RequestItemLayout()
        {
            _layoutNeeded = true;
            if (_layoutPosted || !IsAttachedToWindow)
                return;
            _layoutPosted = true;
            Post(LayoutPass);
        }

        internal override void DispatchAttachedToWindow(Window window)
        {
            if (IsAttachedToWindow)
                return;
            base.DispatchAttachedToWindow(window);
            foreach (var holder in _holders.ToArray())
                _adapter?.OnViewAttachedToWindow(holder);
            if (_layoutNeeded)
                RequestItemLayout();
        }

        internal override void DispatchDetachedFromWindow()
        {
            if (!IsAttachedToWindow)
                return;
            foreach (var holder in _holders.ToArray())
                _adapter?.OnViewDetachedFromWindow(holder);
            base.DispatchDetachedFromWindow();
        }

        private void LayoutPass()
        {
            _layoutPosted = false;
            if (!IsAttachedToWindow || !_layoutNeeded)
                return;
            _layoutNeeded = false;
            if (_adapter == null || _layoutManager == null)
            {
                RecycleAll();
                return;
            }

            var pool = _holders.ToList();
            var laidOut = new List<ViewHolder>();
            var created = new HashSet<ViewHolder>();
            var count = _adapter.ItemCount;
            for (var position = 0; position < count; position++)
            {
                var viewType = _adapter.GetItemViewType(position);
                var holder = pool.FirstOrDefault(h => h.ItemViewType == viewType);
                if (holder != null)
                    pool.Remove(holder);
                else
                {
                    holder = _adapter.OnCreateViewHolder(this, viewType) ?? throw new InvalidOperationException("OnCreateViewHolder returned null");
                    holder.ItemViewType = viewType;
                    created.Add(holder);
                }
                holder.AdapterPosition = position;
                holder.ItemId = _adapter.HasStableIds ? _adapter.GetItemId(position) : NoId;
                _adapter.OnBindViewHolder(holder, position);
                laidOut.Add(holder);
            }

            foreach (var gone in pool)
                Recycle(gone);

            _holders.Clear();
            _holders.AddRange(laidOut);
            for (var index = 0; index < laidOut.Count; index++)
            {
                var holder = laidOut[index];
                if (holder.ItemView.Parent == this)
                {
                    MoveChild(holder.ItemView, index);
                    continue;
                }
                if (holder.ItemView.Parent is ViewGroup other)
                    other.RemoveView(holder.ItemView);
                AddView(holder.ItemView, index);
                if (IsAttachedToWindow)
                    _adapter.OnViewAttachedToWindow(holder);
            }
        }

        private void RecycleAll()
        {
            foreach (var holder in _holders.ToArray())
                Recycle(holder);
            _holders.Clear();
        }

        private void Recycle(ViewHolder holder)
        {
            _holders.Remove(holder);
            var wasAttached = holder.ItemView.IsAttachedToWindow;
            if (holder.ItemView.Parent == this)
                RemoveView(holder.ItemView);
            if (wasAttached)
                _adapter?.OnViewDetachedFromWindow(holder);
            _adapter?.OnViewRecycled(holder);
            holder.AdapterPosition = NoPosition;
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public bool HasStableIds { get; set; }

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => NoId;

            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewRecycled(Java.Lang.Object holder)
            {
            }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
            {
            }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView)
            {
            }

            public void NotifyDataSetChanged() => Changed();

            /// <summary>
            /// Each Notify* call here lays out and rebinds every item, unlike AndroidX, which
            /// updates only the named items and animates the change.
            /// </summary>
            public void NotifyItemChanged(int position) => Changed();

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();

            public void NotifyItemInserted(int position) => Changed();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();

            public void NotifyItemRemoved(int position) => Changed();

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();

            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();

            private void Changed()
            {
                foreach (var recyclerView in Observers.ToArray())
                    recyclerView.RequestItemLayout();
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = NoPosition;

            /// <summary>
            /// Both equal AdapterPosition in this stub; in AndroidX they can differ while adapter
            /// updates are pending or under a concatenated adapter.
            /// </summary>
            public int LayoutPosition => AdapterPosition;

            public int BindingAdapterPosition => AdapterPosition;

            public int ItemViewType { get; internal set; }

            public long ItemId { get; internal set; } = NoId;

            /// <summary>
            /// Stored but never read by this stub, whereas AndroidX keeps a holder that is not
            /// recyclable out of the recycled pool.
            /// </summary>
            public bool IsRecyclable { get; set; } = true;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
        }
    }

    /// <summary>
    /// Measures and positions nothing; Orientation and ReverseLayout are only stored, whereas
    /// AndroidX lays the children out by them.
    /// </summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }
    }

    /// <summary>
    /// Draws no divider and has no default drawable, unlike AndroidX, which draws the theme's list
    /// divider between items.
    /// </summary>
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public DividerItemDecoration(Context context, int orientation)
        {
            Orientation = orientation;
        }

        public int Orientation { get; set; }

        public Drawable Drawable { get; set; }

        public void SetDrawable(Drawable drawable) => Drawable = drawable;
    }
}
