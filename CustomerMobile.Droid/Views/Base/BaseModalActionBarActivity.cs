/*
 * Base MvvmCross activity for modal screens. A subclass first sets a layout with
 * SetUpGenericFormViews or SetUpGenericRecyclerView, then calls SetUpActionBar, then
 * SetUpBackButton. This order matters: the toolbar is looked up in the content view set by the
 * layout method, and SetUpBackButton binds clicks on _toolbarTitleTextView, which only
 * SetUpActionBar assigns. The back choice is stored in _clearsPreviousViews so that OnBackPressed
 * runs the matching view model command. The lifecycle overrides report pause and resume to
 * AppState, track the screen on resume, and publish a message on stop.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CheckBox = Android.Widget.CheckBox;
using CheckedTextView = AndroidX.AppCompat.Widget.AppCompatCheckedTextView;
using TextView = Android.Widget.TextView;
using EditText = AndroidX.AppCompat.Widget.AppCompatEditText;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Adapters;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using Newtonsoft.Json.Linq;
using LinearLayout = Android.Widget.LinearLayout;
using GravityFlags = Android.Views.GravityFlags;
using CustomerMobile.Core.ViewModels.Base;
using ImageView = Android.Widget.ImageView;
using CustomerMobile.Droid.Messages;
using MvvmCross.Plugin.Messenger;
using AndroidX.RecyclerView.Widget;

namespace CustomerMobile.Droid.Views.Base
{
    public class BaseModalActionBarActivity : MvxActivity
    {
        /// <summary>
        /// Starts false and is written only by SetUpBackButton when hasAlertCondition is false.
        /// OnBackPressed reads it to pick DismissModalViews (true) or CloseSelf (false).
        /// </summary>
        private bool _clearsPreviousViews;
        
        protected MvxRecyclerView _recyclerView;

        protected RelativeLayout _screenLayout;

        protected Button _selectButton;

        protected TextView _toolbarTitleTextView;

        protected LinearLayout _formLayout;
        
        /// <summary>
        /// Bound from the view model in SetUpGenericFormViews. Both accessors touch _selectButton,
        /// which only that method assigns. A disabled button is dimmed to half alpha.
        /// </summary>
        public bool IsSubmitButtonEnabled
        {
            get => _selectButton.Enabled;
            set
            {
                _selectButton.Enabled = value;
                _selectButton.Alpha = value ? 1 : 0.5f;
            }
        }

        /// <summary>
        /// Hidden views use Invisible rather than Gone, so they keep their layout space. The getter
        /// checks only the recycler view, not the button.
        /// </summary>
        public bool IsFormHidden
        {
            get => _recyclerView.Visibility != Android.Views.ViewStates.Visible;
            set
            {
                _recyclerView.Visibility = value ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
                _selectButton.Visibility = value ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
            }
        }


        /// <summary>
        /// Needs a content view that has the toolbar and title ids. The title text then follows
        /// BaseModalViewModel.Title.
        /// </summary>
        protected void SetUpActionBar()
        {
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            _toolbarTitleTextView = FindViewById<TextView>(Resource.Id.title);
            _toolbarTitleTextView.Typeface = Typeface.CreateFromAsset(this.Assets, FontHelper.LightFontFile);
            _toolbarTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            var bindingSet = this.CreateBindingSet<BaseModalActionBarActivity, BaseModalViewModel>();
            bindingSet.Bind(_toolbarTitleTextView).To(vm => vm.Title);
            bindingSet.Apply();
        }

        /// <summary>
        /// The back arrow and the title text get the same command. If hasAlertCondition is true,
        /// both show the warning path, and _clearsPreviousViews keeps its earlier value.
        /// </summary>
        protected void SetUpBackButton(bool closeAllModals = false, bool hasAlertCondition = false)
        {
            var  backButton = FindViewById<ImageView>(Resource.Id.toolbar_back_button);
            if (!hasAlertCondition)
            {
                _clearsPreviousViews = closeAllModals;
                var bindingSet = this.CreateBindingSet<BaseModalActionBarActivity, BaseModalViewModel>();
                if (_clearsPreviousViews)
                {
                    bindingSet.Bind(backButton).For("Click").To(vm => vm.DismissModalViews);
                    bindingSet.Bind(_toolbarTitleTextView).For("Click").To(vm => vm.DismissModalViews);
                }
                else
                {
                    bindingSet.Bind(backButton).For("Click").To(vm => vm.CloseSelf);
                    bindingSet.Bind(_toolbarTitleTextView).For("Click").To(vm => vm.CloseSelf);
                }
                bindingSet.Apply();
            }
            else
            {
                var bindingSet = this.CreateBindingSet<BaseModalActionBarActivity, BaseModalViewModel>();
                bindingSet.Bind(backButton).For("Click").To(vm => vm.DisplayWarningCloseSelf);
                bindingSet.Bind(_toolbarTitleTextView).For("Click").To(vm => vm.DisplayWarningCloseSelf);
                bindingSet.Apply();
            }
        }

        /// <summary>
        /// base.OnBackPressed is not called, so the activity only closes through the view model
        /// command. ViewModel must be a BaseModalViewModel, or vm is null here.
        /// </summary>
        public override void OnBackPressed()
        {
            var vm = this.ViewModel as BaseModalViewModel;

            if (_clearsPreviousViews)
            {
                vm.DismissModalViews.Execute();
            }
            else
            {
                vm.CloseSelf.Execute();
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
            // Each resume and pause is reported with this instance, so AppState can tell which
            // activity is in front.
            AppState.ActivityPaused(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            AppState.ActivityResumed(this);
            // The screen is tracked by the view model title and the runtime subclass name, such as
            // the concrete activity type, not this base type.
            AnalyticsUtil.TrackScreen(this, (this.ViewModel as BaseViewModel).Title, this.GetType().Name);
        }

        /// <summary>
        /// Form layout with a submit button. Here the MvxRecyclerView itself gets ItemsSource and
        /// ItemClick. The activity is also bound as a target, so the two properties above follow
        /// the view model.
        /// </summary>
        protected void SetUpGenericFormViews()
        {
            SetContentView(Resource.Layout.base_modal_feedback);
            _selectButton = FindViewById<Button>(Resource.Id.selectButton);
            _screenLayout = FindViewById<RelativeLayout>(Resource.Id.screenLayout);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _selectButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            _selectButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _screenLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            _selectButton.Typeface = Typeface.CreateFromAsset(this.Assets, FontHelper.RegularFontFile);
            // FormRecyclerViewAdapter receives this activity as its context for building rows.
            var adapter = new FormRecyclerViewAdapter(this);
            _recyclerView.SetAdapter(adapter);
            var bindingSet = this.CreateBindingSet<BaseModalActionBarActivity, BaseModalFormViewModel>();
            bindingSet.Bind(_recyclerView).For(v => v.ItemsSource).To(vm => vm.Sections);
            bindingSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            bindingSet.Bind(_selectButton).To(vm => vm.Submit);
            bindingSet.Bind(_selectButton).For(v => v.Text).To(vm => vm.SubmitButtonText);
            bindingSet.Bind(this).For(v => v.IsSubmitButtonEnabled).To(vm => vm.IsSubmitButtonEnabled);
            bindingSet.Bind(this).For(v => v.IsFormHidden).To(vm => vm.IsFormHidden);
            bindingSet.Apply();
        }

        /// <summary>
        /// List-only layout. _selectButton stays unassigned here, so IsSubmitButtonEnabled and
        /// IsFormHidden must not be bound after this method. Unlike the form version, Sections and
        /// ItemSelectedCommand are bound on the adapter rather than the view.
        /// </summary>
        protected void SetUpGenericRecyclerView()
        {
            SetContentView(Resource.Layout.selection_list_base_recyclerview_layout);
            _formLayout = FindViewById<LinearLayout>(Resource.Id.FormLayout);
            _formLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            var adapter = new FormRecyclerViewAdapter(this);
            _recyclerView.SetAdapter(adapter);
            var bindingSet = this.CreateBindingSet<BaseModalActionBarActivity, BaseModalFormViewModel>();
            bindingSet.Bind(adapter).For(v => v.ItemsSource).To(vm => vm.Sections);
            bindingSet.Bind(adapter).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            bindingSet.Apply();
        }

        protected override void OnStop()
        {
            base.OnStop();

            // The messenger is resolved from the IoC container on each stop. OnStop also runs when
            // the activity is only covered, so subscribers get this message then too, not just
            // when the activity finishes.
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new ActivityFinishedMessage(this));

        }

    }
}
