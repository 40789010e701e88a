/*
 * Builds a horizontal row of two text views in code and binds them to a StepViewModel's Step and
 * Title. The row's selected state follows HasValue. Inflate creates the row, and the binding
 * context passed in holds the data context that ViewModel and DataContext read and write.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.SmoothPay;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace CustomerMobile.Droid.Utilities
{
    /// <summary>
    /// The step a SmoothPay screen is at (its number and title), shown above the screen's choices.
    /// </summary>
    public class StepViewHolder : IMvxView, IMvxBindingContextOwner
    {
        public static StepViewHolder Inflate(Context ctx, IMvxAndroidBindingContext bindingContext)
        {
            var view = new LinearLayout(ctx) { Orientation = Orientation.Horizontal };
            return new StepViewHolder(view, bindingContext);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public View MainView { get; private set; }

        public IMvxViewModel ViewModel
        {
            // Returns null when the data context is not a view model.
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public StepViewHolder(LinearLayout view, IMvxAndroidBindingContext context)
        {
            MainView = view;
            BindingContext = context;

            var stepView = new TextView(view.Context);
            var titleView = new TextView(view.Context);
            view.AddView(stepView);
            view.AddView(titleView);

            // The bindings are set up once in the constructor and follow whatever view model is
            // later set as DataContext.
            var bindingSet = this.CreateBindingSet<StepViewHolder, StepViewModel>();

            bindingSet.Bind(stepView).For(v => v.Text).To(vm => vm.Step);
            bindingSet.Bind(titleView).For(v => v.Text).To(vm => vm.Title);
            // Marks the row selected while the step has a value, so selected-state styling can
            // tell filled steps from empty ones.
            bindingSet.Bind(view).For(v => v.Selected).To(vm => vm.HasValue);

            bindingSet.Apply();
        }
    }
}
