/*
 * Wraps an inflated layout as a bindable MvvmCross view. The constructor finds the description,
 * amount and total-cost views and binds them to a SelectableViewModel, so setting DataContext or
 * ViewModel pushes values through the shared binding context. Both the selection state and the
 * click go to the total-cost layout.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Controls;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace CustomerMobile.Droid.Views.Controls
{
    public class SelectableViewHolder : IMvxView, IMvxBindingContextOwner
    {
        public static SelectableViewHolder Inflate(Context ctx, int layoutId, IMvxAndroidBindingContext bindingContext)
        {
            // The layout is inflated with no root parent, so the layout parameters of the XML root
            // are not applied at this point.
            var view = LayoutInflater.From(ctx).Inflate(layoutId, null);
            return new SelectableViewHolder(view, bindingContext);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public View MainView { get; private set; }

        public IMvxViewModel ViewModel
        {
            // Returns null when the data context is not an IMvxViewModel.
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
        
        public SelectableViewHolder(View view, IMvxAndroidBindingContext context)
        {
            MainView = view;
            // BindingContext must be set before the binding set below is created and applied,
            // because the bindings attach to it.
            BindingContext = context;
            
            var totalCostView = view.FindViewById<LinearLayout>(Resource.Id.selectableViewTotalCost);
            var descriptionView = view.FindViewById<TextView>(Resource.Id.selectableDescription);
            var amountView = view.FindViewById<TextView>(Resource.Id.selectableAmount);
            
            var bindingSet = this.CreateBindingSet<SelectableViewHolder, SelectableViewModel>();
            
            bindingSet.Bind(descriptionView).For(v => v.Text).To(vm => vm.Description);
            bindingSet.Bind(amountView).For(v => v.Text).To(vm => vm.Amount);
            
            bindingSet.Bind(totalCostView).For(v => v.Selected).To(vm => vm.IsSelected);
            
            // Binds the layout's click to the OnClick command. Apply then activates all four
            // bindings.
            bindingSet.Bind(totalCostView).For("Click").To(vm => vm.OnClick);
            
            bindingSet.Apply();
        }
    }
}
