// Stand-in for the Android.Widget adapters (Mono.Android): IAdapter, ISpinnerAdapter, IListAdapter, BaseAdapter,
// ArrayAdapter and ArrayAdapter<T>. An ArrayAdapter makes each item's view by inflating its layout resource
// (LayoutInflater.From(context).Inflate(resource, parent, false)) and putting the item's text (ToString) into the TextView
// with the given id (or into the root, when it is a TextView and no id is given).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter()
        {
        }

        /// <summary>Stand-in: raised by NotifyDataSetChanged; the adapter views listen to it.</summary>
        internal event EventHandler DataSetChanged;

        public abstract int Count { get; }

        public virtual bool HasStableIds => false;

        public virtual bool IsEmpty => Count == 0;

        public virtual int ViewTypeCount => 1;

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public virtual int GetItemViewType(int position) => 0;

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public virtual bool AreAllItemsEnabled() => true;

        public virtual bool IsEnabled(int position) => true;

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Android's notifyDataSetInvalidated tells observers the data is no longer valid, a
        /// separate call from a change. This stub raises the same DataSetChanged that
        /// NotifyDataSetChanged raises.
        /// </summary>
        public virtual void NotifyDataSetInvalidated() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public class ArrayAdapter : BaseAdapter
    {
        private readonly int _resource;
        private readonly int _fieldId;
        private int _dropDownResource;
        private readonly List<object> _items;

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, (IList)null)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, (IList)null)
        {
        }

        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
        {
            Context = context;
            _resource = resource;
            _dropDownResource = resource;
            _fieldId = textViewResourceId;
            // The items are copied into a new list, so Add, Insert and Remove work whatever was
            // passed in. In Android an adapter built from an array wraps it in a fixed-size list,
            // and those calls then throw UnsupportedOperationException.
            _items = objects == null ? new List<object>() : objects.Cast<object>().ToList();
        }

        public Context Context { get; }

        public override int Count => _items.Count;

        /// <summary>The item as a Java object (a Java string for a plain value; ArrayAdapter&lt;T&gt;.GetItem gives the T itself).</summary>
        public override Java.Lang.Object GetItem(int position)
        {
            var item = _items[position];
            return item as Java.Lang.Object ?? (item == null ? null : new Java.Lang.String(item.ToString()));
        }

        /// <summary>Stand-in: the item as it was given.</summary>
        public object GetRawItem(int position) => _items[position];

        public override long GetItemId(int position) => position;

        public void SetDropDownViewResource(int resource) => _dropDownResource = resource;

        public override View GetView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, _resource);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, _dropDownResource);

        public int GetPosition(object item) => _items.IndexOf(item);

        public void Add(object item)
        {
            _items.Add(item);
            NotifyDataSetChanged();
        }

        public void AddAll(ICollection collection)
        {
            _items.AddRange(collection.Cast<object>());
            NotifyDataSetChanged();
        }

        public void Insert(object item, int index)
        {
            _items.Insert(index, item);
            NotifyDataSetChanged();
        }

        public void Remove(object item)
        {
            _items.Remove(item);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        private View CreateView(int position, View convertView, ViewGroup parent, int resource)
        {
            var view = convertView ?? LayoutInflater.From(Context).Inflate(resource, parent, false);
            var text = _fieldId == 0 ? view as TextView : view.FindViewById<TextView>(_fieldId);
            // Android throws IllegalStateException with this message; this stub throws
            // InvalidOperationException instead, so a handler written for the Android type does
            // not catch it.
            if (text == null)
                throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
            var item = _items[position];
            text.Text = item is ICharSequence sequence ? sequence.ToString() : item?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId)
        {
        }

        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, objects?.ToList())
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects?.ToList())
        {
        }

        public new T GetItem(int position) => (T)GetRawItem(position);

        public void Add(T item) => base.Add(item);

        public void AddAll(ICollection<T> collection) => base.AddAll(collection.ToList());

        public void Insert(T item, int index) => base.Insert(item, index);

        public void Remove(T item) => base.Remove(item);

        public int GetPosition(T item) => base.GetPosition(item);
    }
}
