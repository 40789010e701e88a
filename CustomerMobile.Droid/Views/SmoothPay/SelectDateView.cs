/*
 * Shows a date-selection screen with two parts bound from SelectDateViewModel: a step header
 * rebuilt in place and a calendar hosted as a child fragment. SelectDateViewHolder inflates the
 * layout and finds the two containers. Binding calls the fragment's two property setters, and each
 * setter rebuilds its part of the screen, replacing what its container held before. Because of
 * this, the holder must exist before the binding set is applied.
 */
using System.Collections.Generic;
using Android.InputMethodServices;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Controls;
using CustomerMobile.Core.ViewModels.SmoothPay;
using CustomerMobile.Droid.Views.Controls;
using CustomerMobile.Core.Utilities;
using Java.Lang;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using CustomerMobile.Droid.Utilities;

namespace CustomerMobile.Droid.Views.SmoothPay
{
    /// <summary>
    /// Inflates pp_view_select_date without attaching it, so the fragment returns MainView itself
    /// from OnCreateView, and caches the two containers the fragment fills.
    /// </summary>
    public class SelectDateViewHolder
    {
        public ViewGroup MainView { get; private set; }
        public ViewGroup CalendarContainer { get; private set; }
        public ViewGroup StepViewContainer { get; private set; }

        public SelectDateViewHolder(LayoutInflater inflater, ViewGroup container)
        {
            MainView = (ViewGroup)inflater.Inflate(Resource.Layout.pp_view_select_date, container, false);
            CalendarContainer = MainView.FindViewById<ViewGroup>(Resource.Id.calendar_container);
            StepViewContainer = MainView.FindViewById<ViewGroup>(Resource.Id.step_view_container);
        }
    }

    [Register("SelectDateView")]
    public class SelectDateView : MvxFragment
    {
        SelectDateViewHolder ViewHolder;

        /// <summary>
        /// The calendar child fragment now shown, kept so the next load can remove it before adding
        /// its replacement.
        /// </summary>
        MvxFragment CalendarFragment;

        private CalendarViewModel _calendarViewModel;
        public CalendarViewModel CalendarViewModel
        {
            get { return _calendarViewModel; }
            set
            {
                _calendarViewModel = value;
                LoadCalendarViewModel();
            }
        }

        private StepViewModel _stepViewModel;
        public StepViewModel StepViewModel
        {
            get { return _stepViewModel; }
            set
            {
                _stepViewModel = value;
                LoadStepViewModel();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must exist before CreateBindingSet. The holder is built next
            // because applying the set pushes the current values into the setters, and those
            // setters use ViewHolder.
            this.EnsureBindingContextIsSet(inflater);
            ViewHolder = new SelectDateViewHolder(inflater, container);

            var set = this.CreateBindingSet<SelectDateView, SelectDateViewModel>();
            set.Bind(this)
                .For(c => c.StepViewModel)
                .To(vm => vm.StepViewModel);
            set.Bind(this)
                .For(c => c.CalendarViewModel)
                .To(vm => vm.CalendarViewModel);

            set.Apply();

            return ViewHolder.MainView;
        }

        private void LoadCalendarViewModel()
        {
            // Removing the old fragment first keeps calendar_container from holding two calendars
            // when the view model changes; on the first load there is nothing to remove.
            if (CalendarFragment != null)
            {
                ChildFragmentManager.BeginTransaction().Remove(CalendarFragment).Commit();
            }

            CalendarFragment = AddFragment(CalendarViewModel);
        }

        private void LoadStepViewModel()
        {
            ViewHolder.StepViewContainer.RemoveAllViews();

            // The step header gets its own binding context whose DataContext is the step view
            // model, so its bindings resolve against StepViewModel rather than this screen's view
            // model.
            var context = new MvxAndroidBindingContext(Context, null, null);
            context.DataContext = StepViewModel;

            var stepViewHolder = StepViewHolder.Inflate(Context, context);
            ViewHolder.StepViewContainer.AddView(stepViewHolder.MainView);
        }

        private MvxFragment AddFragment(MvxViewModel viewModel)
        {
            // Maps the view model to a fragment class name, which the fragment factory
            // instantiates through the class loader; the result is cast to MvxFragment so its
            // DataContext can be set before it is attached.
            var fragmentName = ViewModelToViewNameConverter.GetName(viewModel);
            var newFragment = ParentFragmentManager.FragmentFactory.Instantiate(Context.ClassLoader, fragmentName);
            var mvxFragment = (MvxFragment)newFragment;
            mvxFragment.DataContext = viewModel;
            var transaction = ChildFragmentManager.BeginTransaction();
            // The tag is fragment_ followed by the class name; Commit schedules the transaction
            // rather than running it at once.
            transaction.Add(Resource.Id.calendar_container, newFragment, $"fragment_{fragmentName}");
            transaction.Commit();
            return mvxFragment;
        }
    }
}
