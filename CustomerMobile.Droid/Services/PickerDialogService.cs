using System.Linq;
using Android.App;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android;

namespace CustomerMobile.Droid.Services
{
    public class PickerDialogService : IPickerDialogService
    {
        /// <summary>
        /// Lists the items by name in an AlertDialog on the current top activity; choosing one executes the action with it.
        /// </summary>
        public void ShowPickerDialog(IPickerItem[] pickerItems, MvxCommand<IPickerItem> action)
        {
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            // The dialog is built on the UI thread because the caller may be on any thread.
            activity.RunOnUiThread(() =>
            {
                new AlertDialog.Builder(activity)
                    .SetItems(pickerItems.Select(item => item.Name).ToArray(), (sender, e) => action.Execute(pickerItems[e.Which]))
                    .Show();
            });
        }
    }
}
