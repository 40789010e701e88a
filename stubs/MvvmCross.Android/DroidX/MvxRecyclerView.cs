// Stand-in for MvvmCross.DroidX.RecyclerView (MvvmCross 7.x): MvxRecyclerView, MvxRecyclerAdapter (keeps its items,
// following an observable collection, and its commands; a view holder gets its item as DataContext when bound, and a
// click on its item view runs ItemClick with the item) and MvxRecyclerViewHolder (a binding-context owner whose delayed
// binds run once its DataContext is set; its bindings go when the list drops it).
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        ICommand ItemClick { get; set; }
        object GetItem(int viewPosition);
    }

    public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
    {
        public MvxRecyclerView(Context context) : base(context) { }
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set => SetAdapter(value as AndroidX.RecyclerView.Widget.RecyclerView.Adapter);
        }

        IMvxRecyclerAdapter EnsureAdapter()
        {
            if (Adapter == null) SetAdapter(new MvxRecyclerAdapter(new MvxAndroidBindingContext(Context, null)));
            return Adapter;
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => EnsureAdapter().ItemsSource = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => EnsureAdapter().ItemClick = value;
        }

    }

    public class MvxRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        IEnumerable _itemsSource;

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext) { BindingContext = bindingContext; }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public ICommand ItemClick { get; set; }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set => SetItemsSource(value);
        }

        protected virtual void SetItemsSource(IEnumerable value)
        {
            if (_itemsSource is INotifyCollectionChanged old) old.CollectionChanged -= OnItemsSourceCollectionChanged;
            _itemsSource = value;
            if (_itemsSource is INotifyCollectionChanged changing) changing.CollectionChanged += OnItemsSourceCollectionChanged;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Any collection change here redraws the whole list, whereas the MvvmCross adapter turns
        /// adds, removes, moves and replaces into item-range notifications.
        /// </summary>
        void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetItem(int viewPosition) => _itemsSource?.Cast<object>().ElementAtOrDefault(viewPosition);

        /// <summary>
        /// Each holder here wraps an empty FrameLayout and no item template is inflated, unlike the
        /// MvvmCross adapter, which inflates the item template layout into the holder's view.
        /// </summary>
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            => new MvxRecyclerViewHolder(new FrameLayout(parent.Context), new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder));

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            if (holder is not MvxRecyclerViewHolder mvxHolder) return;
            mvxHolder.DataContext = GetItem(position);
            mvxHolder.Click -= OnItemViewClick;
            mvxHolder.Click += OnItemViewClick;
        }

        void OnItemViewClick(object sender, EventArgs e)
        {
            var item = ((MvxRecyclerViewHolder)sender).DataContext;
            if (ItemClick?.CanExecute(item) == true) ItemClick.Execute(item);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            if (holder is MvxRecyclerViewHolder mvxHolder)
            {
                mvxHolder.Click -= OnItemViewClick;
                mvxHolder.BindingContext.ClearAllBindings();
            }
        }
    }

    public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context ?? new MvxAndroidBindingContext(itemView.Context, null);
            itemView.Click += (sender, e) => Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raised when the item view is clicked.</summary>
        public event EventHandler Click;

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public void DelayBind(Action action) => BindingContext.DelayBind(action);
    }
}
