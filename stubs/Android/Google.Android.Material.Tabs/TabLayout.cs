// Stand-in for Google.Android.Material.Tabs.TabLayout (Xamarin.Google.Android.Material): a row of tabs, one selected.
// SetupWithViewPager makes one tab per page of the pager's adapter (titles from GetPageTitle), selects the pager's current
// page, and from then on follows the pager (a page change selects its tab) and leads it (selecting a tab sets the pager's
// CurrentItem); with autoRefresh the tabs are made again when the adapter's data change.
// Host-facing: TabCount, GetTabAt(i).Select() (a tap on a tab), SelectedTabPosition; the tabs' views (TabLayout.TabView)
// are the TabLayout's children.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : HorizontalScrollView
    {
        private readonly List<Tab> _tabs = new List<Tab>();
        private readonly List<IOnTabSelectedListener> _listeners = new List<IOnTabSelectedListener>();
        private readonly LinearLayout _strip;
        private Tab _selected;
        private ViewPager _viewPager;
        private PagerAdapter _pagerAdapter;
        private TabLayoutOnPageChangeListener _pageChangeListener;
        private ViewPagerOnTabSelectedListener _pagerTabListener;
        private bool _autoRefresh;

        public TabLayout(Context context) : this(context, null)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _strip = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            AddView(_strip);
        }

        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;

        public int TabCount => _tabs.Count;

        public int SelectedTabPosition => _selected?.Position ?? -1;

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public Tab NewTab() => new Tab(this);

        public void AddTab(Tab tab) => AddTab(tab, _tabs.Count, _tabs.Count == 0);

        public void AddTab(Tab tab, bool setSelected) => AddTab(tab, _tabs.Count, setSelected);

        public void AddTab(Tab tab, int position) => AddTab(tab, position, _tabs.Count == 0);

        public void AddTab(Tab tab, int position, bool setSelected)
        {
            if (tab.Parent != this)
                throw new ArgumentException("Tab belongs to a different TabLayout.");
            _tabs.Insert(position, tab);
            _strip.AddView(tab.View, position);
            Renumber();
            if (setSelected)
                SelectTab(tab);
        }

        public void RemoveTab(Tab tab)
        {
            var index = _tabs.IndexOf(tab);
            if (index < 0)
                return;
            _tabs.RemoveAt(index);
            _strip.RemoveView(tab.View);
            Renumber();
            // Removing the selected tab leaves no tab selected here, and no listener hears of it.
            // The real TabLayout then selects the tab before it (or the first tab) and notifies
            // the listeners.
            if (_selected == tab)
                _selected = null;
        }

        public void RemoveAllTabs()
        {
            foreach (var tab in _tabs.ToArray())
                RemoveTab(tab);
            _selected = null;
        }

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener)
        {
            if (listener != null && !_listeners.Contains(listener))
                _listeners.Add(listener);
        }

        public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Remove(listener);

        public void ClearOnTabSelectedListeners() => _listeners.Clear();

        public void SetupWithViewPager(ViewPager viewPager) => SetupWithViewPager(viewPager, true);

        public void SetupWithViewPager(ViewPager viewPager, bool autoRefresh)
        {
            if (_viewPager != null)
            {
                _viewPager.RemoveOnPageChangeListener(_pageChangeListener);
                _viewPager.AdapterChanged -= OnPagerAdapterChanged;
                RemoveOnTabSelectedListener(_pagerTabListener);
                SetPagerAdapter(null, false);
            }
            _viewPager = viewPager;
            if (viewPager == null)
            {
                RemoveAllTabs();
                return;
            }
            _pageChangeListener = new TabLayoutOnPageChangeListener(this);
            viewPager.AddOnPageChangeListener(_pageChangeListener);
            _pagerTabListener = new ViewPagerOnTabSelectedListener(viewPager);
            AddOnTabSelectedListener(_pagerTabListener);
            _autoRefresh = autoRefresh;
            viewPager.AdapterChanged += OnPagerAdapterChanged;
            SetPagerAdapter(viewPager.Adapter, autoRefresh);
        }

        private void OnPagerAdapterChanged(object sender, EventArgs e)
        {
            if (_viewPager != null)
                SetPagerAdapter(_viewPager.Adapter, _autoRefresh);
        }

        private void SetPagerAdapter(PagerAdapter adapter, bool listen)
        {
            if (_pagerAdapter != null)
                _pagerAdapter.DataSetChanged -= OnPagerDataSetChanged;
            _pagerAdapter = adapter;
            if (_pagerAdapter != null && listen)
                _pagerAdapter.DataSetChanged += OnPagerDataSetChanged;
            PopulateFromPagerAdapter();
        }

        private void OnPagerDataSetChanged(object sender, EventArgs e) => PopulateFromPagerAdapter();

        private void PopulateFromPagerAdapter()
        {
            RemoveAllTabs();
            if (_pagerAdapter == null)
                return;
            var count = _pagerAdapter.Count;
            for (var i = 0; i < count; i++)
                AddTab(NewTab().SetText(_pagerAdapter.GetPageTitle(i)), false);
            if (_viewPager != null && count > 0)
            {
                var current = _viewPager.CurrentItem;
                if (current != SelectedTabPosition && current < _tabs.Count)
                    SelectTab(GetTabAt(current));
            }
        }

        /// <summary>Selects the tab (the listeners hear unselected for the old one and selected for it, or reselected).</summary>
        public void SelectTab(Tab tab)
        {
            // Listeners are called in the order they were added, while the real TabLayout calls
            // them from the last added to the first.
            var previous = _selected;
            if (previous == tab)
            {
                if (tab == null)
                    return;
                foreach (var listener in _listeners.ToArray())
                    listener.OnTabReselected(tab);
                TabReselected?.Invoke(this, new TabReselectedEventArgs(tab));
                return;
            }
            _selected = tab;
            if (previous != null)
            {
                previous.View.Selected = false;
                foreach (var listener in _listeners.ToArray())
                    listener.OnTabUnselected(previous);
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(previous));
            }
            if (tab != null)
            {
                tab.View.Selected = true;
                foreach (var listener in _listeners.ToArray())
                    listener.OnTabSelected(tab);
                TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
            }
            OnStateChanged(nameof(SelectedTabPosition));
        }

        private void Renumber()
        {
            for (var i = 0; i < _tabs.Count; i++)
                _tabs[i].Position = i;
        }

        public class Tab : Java.Lang.Object
        {
            internal Tab(TabLayout parent)
            {
                Parent = parent;
                View = new TabView(parent.Context, this);
            }

            public TabLayout Parent { get; }

            public TabView View { get; }

            public int Position { get; internal set; } = -1;

            public string Text { get; private set; }

            public string ContentDescription { get; private set; }

            public Java.Lang.Object Tag { get; set; }

            public int IconResourceId { get; private set; }

            public View CustomView { get; private set; }

            public bool IsSelected => Parent.SelectedTabPosition == Position && Position >= 0;

            public Tab SetText(string text)
            {
                Text = text;
                View.Text = text;
                return this;
            }

            public Tab SetText(int resId) => SetText(Parent.Context.Resources.GetString(resId));

            public Tab SetContentDescription(string contentDesc)
            {
                ContentDescription = contentDesc;
                View.ContentDescription = contentDesc;
                return this;
            }

            public Tab SetIcon(int resId)
            {
                // The id is only kept, and unlike the real Tab, no icon is set on the tab's view.
                IconResourceId = resId;
                return this;
            }

            public Tab SetCustomView(View view)
            {
                CustomView = view;
                View.RemoveAllViews();
                if (view != null)
                    View.AddView(view);
                return this;
            }

            public Tab SetTag(Java.Lang.Object tag)
            {
                Tag = tag;
                return this;
            }

            /// <summary>A tap on the tab.</summary>
            public void Select() => Parent.SelectTab(this);
        }

        /// <summary>The view of one tab; a click selects its tab.</summary>
        public sealed class TabView : LinearLayout
        {
            internal TabView(Context context, Tab tab) : base(context)
            {
                Tab = tab;
                Clickable = true;
                Focusable = true;
            }

            public Tab Tab { get; }

            /// <summary>Stand-in: the tab's title.</summary>
            public string Text { get; internal set; }

            public override bool PerformClick()
            {
                base.PerformClick();
                Tab.Select();
                return true;
            }
        }

        public interface IOnTabSelectedListener : IJavaObject
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

        public class ViewPagerOnTabSelectedListener : Java.Lang.Object, IOnTabSelectedListener
        {
            private readonly ViewPager _viewPager;

            public ViewPagerOnTabSelectedListener(ViewPager viewPager)
            {
                _viewPager = viewPager;
            }

            public virtual void OnTabSelected(Tab tab) => _viewPager.CurrentItem = tab.Position;

            public virtual void OnTabUnselected(Tab tab)
            {
            }

            public virtual void OnTabReselected(Tab tab)
            {
            }
        }

        public class TabLayoutOnPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            private readonly WeakReference<TabLayout> _tabLayout;

            public TabLayoutOnPageChangeListener(TabLayout tabLayout)
            {
                _tabLayout = new WeakReference<TabLayout>(tabLayout);
            }

            public virtual void OnPageScrollStateChanged(int state)
            {
            }

            /// <summary>
            /// This is empty here, while the real listener moves the selection indicator and
            /// scrolls the tab row with the page offset.
            /// </summary>
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public virtual void OnPageSelected(int position)
            {
                if (_tabLayout.TryGetTarget(out var tabLayout) && tabLayout.SelectedTabPosition != position && position < tabLayout.TabCount)
                    tabLayout.SelectTab(tabLayout.GetTabAt(position));
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }

        public class TabUnselectedEventArgs : EventArgs
        {
            public TabUnselectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }

        public class TabReselectedEventArgs : EventArgs
        {
            public TabReselectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }
    }
}
