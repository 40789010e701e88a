/*
 * Shows a full-screen survey dialog over the current activity, and shows it again on each newly
 * created activity until CloseSurvey is called. The service registers itself for application
 * activity lifecycle callbacks when constructed. ShowSurvey stores the panel and presents it on
 * the top activity, and OnActivityCreated later presents the same stored panel on new activities.
 * A survey appears only while a panel is stored, only on a FragmentActivity, and not on LoginView.
 * Any survey dialog already on the top activity is dismissed first. The dialog is found again by a
 * fixed fragment tag.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using AndroidX.Fragment.App;
using CustomerMobile.Core.Models.WebResponses.Survey;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Droid.Views;
using Java.Lang;
using MvvmCross;
using MvvmCross.Platforms.Android;
using static Android.App.Application;

namespace CustomerMobile.Droid.Services
{
    public class SurveyNavigatorService : Java.Lang.Object, ISurveyNavigatorService, IActivityLifecycleCallbacks
    {
        /// <summary>
        /// The same tag is used to show the dialog and to find it again in the top activity's
        /// fragment manager.
        /// </summary>
        const string SURVEY_DIALOG_FRAGMENT_KEY = "SURVEY_DIALOG_FRAGMENT_KEY";
        /// <summary>
        /// Non-null while a survey is active. CanShowSurveyViewInActivity refuses every activity
        /// while it is null.
        /// </summary>
        private SurveyPanel surveyPanel;
        //Activities that we don't want to display the survey on.
        private List<Type> excludedActivities;

        /// <summary>
        /// Nothing here unregisters the callbacks, so the instance stays registered with the
        /// application.
        /// </summary>
        public SurveyNavigatorService()
        {
            RegisterForActivityListener();
            excludedActivities = GenerateExcludedActivities();
        }

        public void CloseSurvey()
        {
            // The dialog is dismissed first, then the panel is cleared so later activity creations
            // stop showing it again.
            CloseSurveyDialog();
            surveyPanel = null;
        }

        public void ShowSurvey(SurveyPanel panel)
        {
            var topActivity = GetTopActivity();
            // The panel must be stored before the check, because CanShowSurveyViewInActivity reads
            // the field, not the parameter. A null top activity is rejected by that check.
            surveyPanel = panel;
            ShowSurveyIfApplicable(topActivity, panel);
        }

        public void ShowSurveyIfApplicable(Activity destination, SurveyPanel panel)
        {
            if (!CanShowSurveyViewInActivity(destination))
            {
                return;
            }
            // The cast holds because the check above accepted only a FragmentActivity.
            // CloseSurveyDialog works on the top activity, which may differ from destination when
            // this is called from OnActivityCreated.
            var fragmentActivity = (FragmentActivity)destination;
            var fragManager = fragmentActivity.SupportFragmentManager;
            //close any surveys that are currently shown
            CloseSurveyDialog();
            //show new survey
            var transaction = fragManager.BeginTransaction();
            // A fresh view model is built through the container for each display and given the
            // panel.
            var surveyViewModel = Mvx.IoCProvider.IoCConstruct<SurveyViewModel>();
            surveyViewModel.SetData(panel);
            SurveyView dialogFragment = new SurveyView();
            dialogFragment.SetStyle(AndroidX.Fragment.App.DialogFragment.StyleNormal, Resource.Style.FullScreenDialog);
            // Back presses and outside touches do not dismiss it. From this class, only
            // CloseSurveyDialog does.
            dialogFragment.Cancelable = false;
            dialogFragment.DataContext = surveyViewModel;
            dialogFragment.Show(transaction, SURVEY_DIALOG_FRAGMENT_KEY);
        }

        private FragmentActivity GetTopActivity()
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var top = topActivity.Activity;
            // Returns null for any top activity that is not a FragmentActivity.
            if (!(top is FragmentActivity fragmentActivity))
            {
                return null;
            }

            return fragmentActivity;
        }

        private List<Type> GenerateExcludedActivities()
        {
            List<Type> types = new List<Type>();
            // LoginView is the only excluded activity.
            types.Add(typeof(LoginView));
            return types;
        }

        private void RegisterForActivityListener()
        {
            // Assumes the application context is the Application instance, which is needed to
            // register lifecycle callbacks.
            var androidApplication = (Application)Application.Context;
            androidApplication.RegisterActivityLifecycleCallbacks(this);
        }

        private void CloseSurveyDialog()
        {
            if (isSurveyViewDisplayed())
            {
                SurveyView surveyView = GetSurveyView();
                surveyView.Dismiss();
            }
        }

        private SurveyView GetSurveyView()
        {
            // Assumes the top activity is a FragmentActivity, because GetTopActivity returns null
            // otherwise.
            var topActivity = GetTopActivity();
            var topActivityFragManager = topActivity.SupportFragmentManager;
            var activeDialogFrag = topActivityFragManager.FindFragmentByTag(SURVEY_DIALOG_FRAGMENT_KEY);
            if (activeDialogFrag != null)
            {
                // The cast relies on the tag being used only for SurveyView instances.
                return (SurveyView)activeDialogFrag;
            }

            return null;
        }

        private bool isSurveyViewDisplayed()
        {
            return GetSurveyView() != null;
        }

        private bool CanShowSurveyViewInActivity(Activity activity)
        {
            if (surveyPanel == null)
            {
                return false;
            }

            if (!(activity is FragmentActivity))
            {
                return false;
            }
            foreach (Type blocked in excludedActivities)
            {
                // True when blocked is the activity's own type or derives from it, so LoginView
                // instances are refused.
                if (activity.GetType().IsAssignableFrom(blocked))
                {
                    return false;
                }
            }

            return true;
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            // Runs for every activity the app creates. With no stored panel it returns at once.
            ShowSurveyIfApplicable(activity, surveyPanel);
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
