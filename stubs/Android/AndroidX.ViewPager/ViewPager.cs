// Stand-in for AndroidX.ViewPager.Widget.ViewPager and PagerAdapter (Xamarin.AndroidX.ViewPager).
// As on a phone, the pager asks its adapter for pages in its layout pass, after the current work (posted to the main looper
// once the pager is in a window; the host runs it with Looper.MainLooper.RunPending): the current page and those within
// OffscreenPageLimit (1) of it are made with InstantiateItem(this, position) — the adapter adds the page view itself —
// and pages that fall out of that range are given back with DestroyItem. Changing CurrentItem tells the page-change
// listeners (OnPageSelected, then OnPageScrolled and OnPageScrollStateChanged(idle)) and the PageSelected event.
// Host-facing: CurrentItem / SetCurrentItem (a swipe), CurrentPageView (the view of the page shown), GetPageView(position).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        private PagerAdapter _adapter;
        private int _current;
        private int _offscreenPageLimit = 1;
        private readonly SortedDictionary<int, Java.Lang.Object> _items = new SortedDictionary<int, Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        private bool _layoutPosted;
        private bool _layoutNeeded;
        private bool _firstLayout = true;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        /// <summary>Stand-in: raised when the adapter is set or replaced (TabLayout follows it).</summary>
        internal event EventHandler AdapterChanged;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.DataSetChanged -= OnDataSetChanged;
                    _adapter.StartUpdate(this);
                    foreach (var item in _items.ToList())
                        _adapter.DestroyItem(this, item.Key, item.Value);
                    _adapter.FinishUpdate(this);
                    _items.Clear();
                }
                _adapter = value;
                _current = 0;
                _firstLayout = true;
                if (_adapter != null)
                    _adapter.DataSetChanged += OnDataSetChanged;
                RequestPopulate();
                AdapterChanged?.Invoke(this, EventArgs.Empty);
                OnStateChanged(nameof(Adapter));
            }
        }

        public int CurrentItem
        {
            get => _current;
            set => SetCurrentItem(value, !_firstLayout);
        }

        public int OffscreenPageLimit
        {
            get => _offscreenPageLimit;
            set
            {
                _offscreenPageLimit = System.Math.Max(1, value);
                RequestPopulate();
            }
        }

        /// <summary>Stand-in: the positions whose pages are made now.</summary>
        public IReadOnlyList<int> InstantiatedPositions => _items.Keys.ToList();

        /// <summary>Stand-in: the view of the page at the position, if that page is made (the child the adapter says is its view).</summary>
        public View GetPageView(int position)
        {
            if (_adapter == null || !_items.TryGetValue(position, out var item))
                return null;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (_adapter.IsViewFromObject(child, item))
                    return child;
            }
            return null;
        }

        /// <summary>Stand-in: the view of the page shown.</summary>
        public View CurrentPageView => GetPageView(_current);

        /// <summary>
        /// The smoothScroll argument is ignored here: the page changes at once, and listeners hear
        /// one OnPageScrolled with offset 0 and then the idle state. The real ViewPager, given
        /// true, animates a scroll that reports changing offsets and the settling state on the way.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count <= 0)
                return;
            item = System.Math.Max(0, System.Math.Min(_adapter.Count - 1, item));
            if (item == _current && !_firstLayout)
                return;
            var changed = item != _current;
            _current = item;
            if (!_firstLayout)
                Populate();
            else
                RequestPopulate();
            if (changed)
            {
                foreach (var listener in _listeners.ToArray())
                    listener.OnPageSelected(item);
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
                DispatchScrolled(item);
                foreach (var listener in _listeners.ToArray())
                    listener.OnPageScrollStateChanged(ScrollStateIdle);
                PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateIdle));
                OnStateChanged(nameof(CurrentItem));
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            if (listener != null)
                _listeners.Add(listener);
        }

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);

        public void ClearOnPageChangeListeners() => _listeners.Clear();

        internal override void DispatchAttachedToWindow(Window window)
        {
            if (IsAttachedToWindow)
                return;
            base.DispatchAttachedToWindow(window);
            if (_layoutNeeded)
                RequestPopulate();
        }

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            if (_adapter == null)
                return;
            _adapter.StartUpdate(this);
            foreach (var item in _items.ToList())
            {
                var newPosition = _adapter.GetItemPosition(item.Value);
                if (newPosition == PagerAdapter.PositionUnchanged && item.Key < _adapter.Count)
                    continue;
                // This differs from the real ViewPager for a page that moved to a new position.
                // Here that page is given to DestroyItem and then still kept under its new key,
                // and CurrentItem does not follow it. The real ViewPager only moves such a page,
                // without DestroyItem, and moves the current item along with it.
                _items.Remove(item.Key);
                _adapter.DestroyItem(this, item.Key, item.Value);
                if (newPosition >= 0 && newPosition < _adapter.Count)
                    _items[newPosition] = item.Value;
            }
            _adapter.FinishUpdate(this);
            if (_current >= _adapter.Count)
                _current = System.Math.Max(0, _adapter.Count - 1);
            RequestPopulate();
        }

        private void RequestPopulate()
        {
            _layoutNeeded = true;
            if (_layoutPosted || !IsAttachedToWindow)
                return;
            _layoutPosted = true;
            Post(() =>
            {
                _layoutPosted = false;
                if (IsAttachedToWindow && _layoutNeeded)
                    Populate();
            });
        }

        private void Populate()
        {
            _layoutNeeded = false;
            if (_adapter == null)
                return;
            var count = _adapter.Count;
            var first = System.Math.Max(0, _current - _offscreenPageLimit);
            var last = System.Math.Min(count - 1, _current + _offscreenPageLimit);
            _adapter.StartUpdate(this);
            foreach (var item in _items.ToList())
            {
                if (item.Key >= first && item.Key <= last)
                    continue;
                _items.Remove(item.Key);
                _adapter.DestroyItem(this, item.Key, item.Value);
            }
            for (var position = first; position <= last; position++)
                if (!_items.ContainsKey(position))
                    _items[position] = _adapter.InstantiateItem(this, position);
            if (_items.TryGetValue(_current, out var primary))
                _adapter.SetPrimaryItem(this, _current, primary);
            _adapter.FinishUpdate(this);
            if (_firstLayout && count > 0)
            {
                _firstLayout = false;
                DispatchScrolled(_current);
            }
        }

        private void DispatchScrolled(int position)
        {
            foreach (var listener in _listeners.ToArray())
                listener.OnPageScrolled(position, 0f, 0);
            PageScrolled?.Invoke(this, new PageScrolledEventArgs(position, 0f, 0));
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrollStateChanged(int state)
            {
            }

            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public virtual void OnPageSelected(int position)
            {
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels)
            {
                Position = position;
                PositionOffset = positionOffset;
                PositionOffsetPixels = positionOffsetPixels;
            }

            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state)
            {
                State = state;
            }

            public int State { get; }
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        protected PagerAdapter()
        {
        }

        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Stand-in: raised by NotifyDataSetChanged; the pager and TabLayout listen to it.</summary>
        internal event EventHandler DataSetChanged;

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => InstantiateItem((View)container, position);

        /// <summary>
        /// This throws .NET's NotSupportedException here, while the real PagerAdapter throws Java's
        /// UnsupportedOperationException with this message.
        /// </summary>
        [Obsolete("deprecated")]
        public virtual Java.Lang.Object InstantiateItem(View container, int position) =>
            throw new NotSupportedException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => DestroyItem((View)container, position, @object);

        /// <summary>
        /// Like InstantiateItem(View), this throws NotSupportedException here, where the real class
        /// throws Java's UnsupportedOperationException.
        /// </summary>
        [Obsolete("deprecated")]
        public virtual void DestroyItem(View container, int position, Java.Lang.Object @object) =>
            throw new NotSupportedException("Required method destroyItem was not overridden");

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual ICharSequence GetPageTitleFormatted(int position) => null;

        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }
}
