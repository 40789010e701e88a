// Stand-in for MvvmCross.DroidX.RecyclerView (MvvmCross 7.x): MvxRecyclerView, MvxRecyclerAdapter (keeps its items
// and commands; a view holder gets its item as DataContext when bound) and MvxRecyclerViewHolder (a binding-context
// owner whose delayed binds run once its DataContext is set).
using System;
using System.Collections;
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
            _itemsSource = value;
            NotifyDataSetChanged();
        }

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetItem(int viewPosition) => _itemsSource?.Cast<object>().ElementAtOrDefault(viewPosition);

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            => new MvxRecyclerViewHolder(new FrameLayout(parent.Context), new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder));

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            if (holder is MvxRecyclerViewHolder mvxHolder) mvxHolder.DataContext = GetItem(position);
        }
    }

    public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context ?? new MvxAndroidBindingContext(itemView.Context, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public void DelayBind(Action action) => BindingContext.DelayBind(action);
    }
}
