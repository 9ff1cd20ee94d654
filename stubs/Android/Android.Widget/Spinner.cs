// Stand-in for Android.Widget.AdapterView, AdapterView<T>, AbsSpinner and Spinner (Mono.Android).
// A Spinner asks its adapter for the selected item's view (its one child, also SelectedView) and, as on a phone, tells
// ItemSelected in the layout pass after the selection changed — here a piece of work posted to the main looper (the host
// runs it with Looper.MainLooper.RunPending). Setting an adapter with items selects the first one.
// Host-facing: SelectedItemPosition, SelectedView (its TextView shows the choice), GetDropDownViews() (the views of the
// list a tap opens), ChooseItem(position) (what the person's pick in that list does: only enabled items can be picked),
// SetSelection(position) (the real API, no check).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public const long InvalidRowId = long.MinValue;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public event EventHandler<ItemClickEventArgs> ItemClick;

        protected abstract IAdapter RawAdapter { get; }

        public abstract View SelectedView { get; }

        public virtual int SelectedItemPosition => InvalidPosition;

        public long SelectedItemId => SelectedItemPosition == InvalidPosition ? InvalidRowId : RawAdapter.GetItemId(SelectedItemPosition);

        public Java.Lang.Object SelectedItem => SelectedItemPosition == InvalidPosition ? null : RawAdapter.GetItem(SelectedItemPosition);

        public int Count => RawAdapter?.Count ?? 0;

        public Java.Lang.Object GetItemAtPosition(int position) => position < 0 || RawAdapter == null ? null : RawAdapter.GetItem(position);

        public long GetItemIdAtPosition(int position) => position < 0 || RawAdapter == null ? InvalidRowId : RawAdapter.GetItemId(position);

        public bool PerformItemClick(View view, int position, long id)
        {
            var handler = ItemClick;
            if (handler == null)
                return false;
            handler(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        private protected void RaiseItemSelected(View view, int position, long id) =>
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));

        private protected void RaiseNothingSelected() => NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract T Adapter { get; set; }

        protected override IAdapter RawAdapter => Adapter;
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        private ISpinnerAdapter _adapter;
        private int _selected = InvalidPosition;
        private int _notified = InvalidPosition;
        private bool _layoutPending;
        private bool _everNotified;

        protected AbsSpinner(Context context) : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override ISpinnerAdapter Adapter
        {
            get => _adapter;
            set
            {
                // Only a BaseAdapter is watched for data changes in this stub; Android's
                // AbsSpinner registers a DataSetObserver on any adapter it is given, so changes in
                // other adapters go unnoticed here.
                if (_adapter is BaseAdapter oldAdapter)
                    oldAdapter.DataSetChanged -= OnDataSetChanged;
                _adapter = value;
                if (_adapter is BaseAdapter newAdapter)
                    newAdapter.DataSetChanged += OnDataSetChanged;
                _selected = _adapter != null && _adapter.Count > 0 ? 0 : InvalidPosition;
                _notified = InvalidPosition;
                _everNotified = false;
                RemoveAllViews();
                ScheduleLayout();
                OnStateChanged(nameof(Adapter));
            }
        }

        public override int SelectedItemPosition => _selected;

        public override View SelectedView => ChildCount > 0 ? GetChildAt(0) : null;

        public virtual void SetSelection(int position)
        {
            if (_adapter == null || position < 0 || position >= _adapter.Count)
                return;
            _selected = position;
            ScheduleLayout();
            OnStateChanged(nameof(SelectedItemPosition));
        }

        /// <summary>
        /// The animate argument is ignored in this stub; Android may animate the change of
        /// selection.
        /// </summary>
        public virtual void SetSelection(int position, bool animate) => SetSelection(position);

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            var count = _adapter?.Count ?? 0;
            if (_selected >= count)
                _selected = count - 1;
            if (_selected == InvalidPosition && count > 0)
                _selected = 0;
            RemoveAllViews();
            ScheduleLayout();
        }

        // As a phone lays the spinner out after the current work, the selected view and ItemSelected come in posted work.
        private void ScheduleLayout()
        {
            if (_layoutPending)
                return;
            _layoutPending = true;
            Post(LayoutPass);
        }

        private void LayoutPass()
        {
            _layoutPending = false;
            RemoveAllViews();
            if (_adapter != null && _selected != InvalidPosition && _selected < _adapter.Count)
                AddView(_adapter.GetView(_selected, null, this));
            if (_everNotified && _selected == _notified)
                return;
            _everNotified = true;
            _notified = _selected;
            if (_selected == InvalidPosition)
                RaiseNothingSelected();
            else
                RaiseItemSelected(SelectedView, _selected, _adapter.GetItemId(_selected));
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs != null)
                Prompt = AttributeReader.Text(context, attrs, "prompt");
        }

        /// <summary>
        /// defStyleAttr is dropped here, so no style is applied from it, unlike Android, which
        /// reads default attribute values from the style that attribute names.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Prompt { get; set; }

        /// <summary>Stand-in: true while the list a tap opened is up (until ChooseItem or DismissDropDown).</summary>
        public bool IsDropDownShowing { get; private set; }

        private protected override void ApplyDefaultState()
        {
            Clickable = true;
            Focusable = true;
        }

        /// <summary>A click opens the list of items (see GetDropDownViews and ChooseItem).</summary>
        public override bool PerformClick()
        {
            base.PerformClick();
            if (Adapter != null && Adapter.Count > 0)
                IsDropDownShowing = true;
            return true;
        }

        /// <summary>Stand-in: the views of the items in the list a tap opens, made by the adapter's GetDropDownView.</summary>
        public IReadOnlyList<View> GetDropDownViews()
        {
            var views = new List<View>();
            if (Adapter != null)
                for (var i = 0; i < Adapter.Count; i++)
                    views.Add(Adapter.GetDropDownView(i, null, this));
            return views;
        }

        /// <summary>Stand-in: the person picks an item from the open list; disabled items (IListAdapter.IsEnabled) cannot be picked.</summary>
        public bool ChooseItem(int position)
        {
            if (!Enabled || Adapter == null || position < 0 || position >= Adapter.Count)
                return false;
            if (Adapter is IListAdapter list && !list.IsEnabled(position))
                return false;
            IsDropDownShowing = false;
            SetSelection(position);
            return true;
        }

        /// <summary>Stand-in: the person closes the open list without picking.</summary>
        public void DismissDropDown() => IsDropDownShowing = false;
    }
}
