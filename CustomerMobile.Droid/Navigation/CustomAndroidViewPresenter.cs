/*
 * Customises how MvvmCross turns navigation requests into Android intents and how it handles a
 * pop-to-view-model hint. CreateIntentForRequest reads an optional NavigationType presentation
 * value and stores it in a field. It then adds intent flags: root navigation starts a fresh task
 * with no animation, while requests for the dashboard or manage-plan view models clear the
 * activities above an existing instance. ChangePresentation intercepts
 * PopToViewModelPresentationHint to bring the target activity back to the top; every other hint
 * goes to the base presenter.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Droid.Views;
using CustomerMobile.Droid.Views.Dashboard;
using CustomerMobile.Droid.Views.Dashboard.Mobile;
using CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Utilities;
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Navigation.EventArguments;
using CustomerMobile.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Core.Models;

namespace CustomerMobile.Droid.Navigation
{
    public class CustomAndroidViewPresenter : MvxAndroidViewPresenter
    {
        /// <summary>
        /// Reset at the start of every CreateIntentForRequest call and read only within that same
        /// call.
        /// </summary>
        private NavigationType _currentNavigationType;
        public CustomAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

       
        #region private_methods
        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            _currentNavigationType = NavigationType.None;
            if (request.PresentationValues != null)
            {
                // On a missing key the out value is null, which lands in the default case and
                // leaves the type as None.
                request.PresentationValues.TryGetValue("NavigationType", out var presentationValue);
                switch (presentationValue)
                {
                    case "NavigationModal":
                        // Modal is recorded, but no flags in this method depend on it, so it
                        // behaves like None here.
                        _currentNavigationType = NavigationType.Modal;
                        break;
                    case "NavigationRoot":
                        _currentNavigationType = NavigationType.Root;
                        break;
                    default:
                        _currentNavigationType = NavigationType.None;
                        break;
                }
            }
            var intent = base.CreateIntentForRequest(request);
            if (_currentNavigationType == NavigationType.Root)
            {
                // NewTask with ClearTask empties the whole back stack, so for example pressing
                // back from a root-navigated screen leaves the app rather than returning to the
                // previous screen.
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask | ActivityFlags.NoAnimation);
            }                    
            else if(request.ViewModelType == typeof(DashboardViewModel)
                || request.ViewModelType == typeof(MobileManagePlanViewModel))
                intent.AddFlags(ActivityFlags.ClearTop);
            return intent;
        }
        public override Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is PopToViewModelPresentationHint popToHint) 
            {
                PopToViewModel(popToHint.ViewModelType);

                // Returns true as soon as the intent is sent, without waiting for the activity to
                // appear.
                return Task.FromResult(true);

            }

            return base.ChangePresentation(hint);
        }
        private void PopToViewModel(Type viewModelType)
        {
            // This request has no presentation values, so the navigation type comes out as None
            // and only the flags below, plus ClearTop for the dashboard types, apply.
            var request = new MvxViewModelRequest();
            request.ViewModelType = viewModelType;
            var intent = this.CreateIntentForRequest(request);
            // ClearTop with SingleTop reuses an existing instance of the target activity and
            // finishes those above it, instead of creating a new copy.
            intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            this.ShowIntent(intent, null);
        }


        #endregion private_methods
    }
}
