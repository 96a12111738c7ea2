// Stands in for MvvmCross 5's RecyclerView support (MvvmCross.Droid.Support.V7.RecyclerView): an adapter whose rows
// are the items of ItemsSource, each inflated from the layout its view type names (ItemTemplateId by default)
// within a binding context of its own whose data context is the item.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    using RecyclerView = Android.Support.V7.Widget.RecyclerView;

    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        int ItemTemplateId { get; set; }
        ICommand ItemClick { get; set; }
        object GetItem(int position);
    }

    public class MvxRecyclerView : RecyclerView
    {
        /// <summary>The item template is the layout local:MvxItemTemplate names ("@layout/name").</summary>
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Adapter = new MvxRecyclerAdapter();
            SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(context)); // a vertical list until the view sets another
            var template = attrs?.GetAttributeValue(MvxBindingLayoutInflaterFactory.ResAutoNamespace, "MvxItemTemplate");
            if (template != null)
                ItemTemplateId = context.Resources.GetIdentifier(template.TrimStart('@'), "layout", context.PackageName);
        }

        /// <summary>A new adapter takes over the items, template and click of the one before.</summary>
        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing != null && value != null && existing != value)
                {
                    value.ItemsSource = existing.ItemsSource;
                    value.ItemTemplateId = existing.ItemTemplateId;
                    value.ItemClick = existing.ItemClick;
                    existing.ItemsSource = null;
                }
                SetAdapter((RecyclerView.Adapter)value);
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }
    }

    public class MvxRecyclerAdapter : RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;

        /// <summary>Binds within the binding context current when it is created (see MvxBindingContextStackRegistration).</summary>
        public MvxRecyclerAdapter() : this(MvxBindingContextStackRegistration<IMvxAndroidBindingContext>.Current)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public ICommand ItemClick { get; set; }

        /// <summary>Rows follow the items; a collection that notifies its changes is followed.</summary>
        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnItemsSourceCollectionChanged;
                _itemsSource = value;
                if (value is INotifyCollectionChanged changing)
                    changing.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetItem(int position) => _itemsSource.Cast<object>().ElementAt(position);

        public override int GetItemViewType(int position) => ItemTemplateId;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context) { LayoutInflater = BindingContext?.LayoutInflater };
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext);
        }

        /// <summary>The view type is the layout id.</summary>
        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            return bindingContext.BindingInflate(viewType, parent, false);
        }

        /// <summary>A recycled row takes the item, and the item click as it is now.</summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((MvxRecyclerViewHolder)holder).DataContext = GetItem(position);
            ((MvxRecyclerViewHolder)holder).Click = ItemClick;
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    /// <summary>A row: its view's binding context has the item as data context; a click runs Click with the item.</summary>
    public class MvxRecyclerViewHolder : RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context;
            itemView.Click += (sender, e) =>
            {
                if (Click != null && Click.CanExecute(DataContext))
                    Click.Execute(DataContext);
            };
        }

        public IMvxBindingContext BindingContext { get; }

        public ICommand Click { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }
}
