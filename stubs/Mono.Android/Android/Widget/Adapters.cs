// Stand-in for the adapters of Mono.Android (Android.Widget.IAdapter, IListAdapter,
// ISpinnerAdapter, BaseAdapter, BaseAdapter<T>, ArrayAdapter, ArrayAdapter<T>): they hand a list or
// spinner its items and the views that show them, and tell it when the items change.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);

        void RegisterDataSetObserver(DataSetObserver observer);

        void UnregisterDataSetObserver(DataSetObserver observer);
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
        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual bool AreAllItemsEnabled()
        {
            return true;
        }

        public virtual bool IsEnabled(int position)
        {
            return true;
        }

        public virtual bool IsEmpty
        {
            get { return Count == 0; }
        }

        public virtual void RegisterDataSetObserver(DataSetObserver observer)
        {
            // A duplicate observer is ignored here; Android's DataSetObservable throws
            // IllegalStateException for it, and IllegalArgumentException for null.
            if (!_observers.Contains(observer))
                _observers.Add(observer);
        }

        public virtual void UnregisterDataSetObserver(DataSetObserver observer)
        {
            // An observer that was never registered is ignored here; Android's DataSetObservable
            // throws IllegalStateException for it.
            _observers.Remove(observer);
        }

        /// <summary>
        /// Tells the lists and spinners showing this adapter that its items changed.
        /// </summary>
        public virtual void NotifyDataSetChanged()
        {
            // Observers hear in the order they registered; Android's DataSetObservable goes from
            // the last registered to the first.
            foreach (var observer in _observers.ToArray())
                observer.OnChanged();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            foreach (var observer in _observers.ToArray())
                observer.OnInvalidated();
        }
    }

    /// <summary>
    /// A BaseAdapter whose items are of type T, read with the indexer.
    /// </summary>
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter()
        {
        }

        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return Java.Lang.BoxedValue.ToJava(this[position]);
        }
    }

    /// <summary>
    /// Items in a list; each is shown as its ToString() in a text view of the item layout: the
    /// layout's root, or the view with textViewResourceId in it.
    /// </summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly Context _context;
        private readonly int _resource;
        private readonly int _fieldId;
        private int _dropDownResource;
        private bool _notifyOnChange = true;
        private readonly List<object> _objects;

        public ArrayAdapter(Context context, int resource)
            : this(context, resource, 0, new List<object>())
        {
        }

        internal ArrayAdapter(Context context, int resource, int textViewResourceId, List<object> objects)
        {
            _context = context;
            _resource = resource;
            _dropDownResource = resource;
            _fieldId = textViewResourceId;
            _objects = objects;
        }

        /// <summary>
        /// The items, for ArrayAdapter&lt;T&gt;.
        /// </summary>
        internal List<object> Objects
        {
            get { return _objects; }
        }

        public Context Context
        {
            get { return _context; }
        }

        public override int Count
        {
            get { return Objects.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return Java.Lang.BoxedValue.ToJava(Objects[position]);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public void SetNotifyOnChange(bool notifyOnChange)
        {
            _notifyOnChange = notifyOnChange;
        }

        public void SetDropDownViewResource(int resource)
        {
            _dropDownResource = resource;
        }

        public void Clear()
        {
            Objects.Clear();
            Changed();
        }

        internal void Changed()
        {
            if (_notifyOnChange)
                NotifyDataSetChanged();
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            _notifyOnChange = true;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return CreateViewFromResource(position, convertView, parent, _resource);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return CreateViewFromResource(position, convertView, parent, _dropDownResource);
        }

        private View CreateViewFromResource(int position, View convertView, ViewGroup parent, int resource)
        {
            var view = convertView ?? LayoutInflater.From(_context).Inflate(resource, parent, false);
            var text = (_fieldId == 0 ? view : view.FindViewById(_fieldId)) as TextView;
            if (text == null)
                throw new Java.Lang.IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            var item = Objects[position];
            // A null item shows as the text null here; Android's ArrayAdapter calls toString on it
            // and throws NullPointerException.
            text.Text = item == null ? "null" : item.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource)
            : base(context, resource)
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
            : this(context, textViewResourceId, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
            : base(context, resource, textViewResourceId, Copy(objects))
        {
        }

        /// <summary>
        /// The array's items are copied into a growable list, so Add, Insert and Remove work;
        /// Android's ArrayAdapter wraps the array with Arrays.asList, and adding or removing then
        /// throws UnsupportedOperationException.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects)
            : this(context, textViewResourceId, 0, (IList<T>)objects)
        {
        }

        private static List<object> Copy(IList<T> objects)
        {
            if (objects == null)
                throw new Java.Lang.NullPointerException();
            var copy = new List<object>(objects.Count);
            foreach (var item in objects)
                copy.Add(item);
            return copy;
        }

        public new T GetItem(int position)
        {
            return (T)Objects[position];
        }

        public int GetPosition(T item)
        {
            return Objects.IndexOf(item);
        }

        public void Add(T @object)
        {
            Objects.Add(@object);
            Changed();
        }

        public void AddAll(ICollection<T> collection)
        {
            foreach (var item in collection)
                Objects.Add(item);
            Changed();
        }

        public void Insert(T @object, int index)
        {
            Objects.Insert(index, @object);
            Changed();
        }

        public void Remove(T @object)
        {
            Objects.Remove(@object);
            Changed();
        }
    }
}
