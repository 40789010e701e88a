/*
 * Shows native Android alert dialogs for the shared core code. Each call looks up the activity
 * that is on top at that moment and builds the dialog on that activity's UI thread, so callers may
 * run on any thread. Every public method except the text-input one goes through ShowAlert, which
 * adds only the buttons whose titles are non-null and runs the matching action on tap. Dialogs are
 * non-cancelable, so back presses and outside touches do not close them; only a button does.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android;

namespace CustomerMobile.Droid.Services
{
    public class AlertService : IAlertService
    {
        public void DisplayAlert(string title, string message, string buttonTitle)
        {
            // With no actions given, the single button simply closes the dialog.
            ShowAlert(title, message, buttonTitle, null, null, null, null, null);
        }

        public Task DisplayAlertAsync(string title, string message, string buttonTitle)
        {
            // The task stays pending until the button is tapped and then completes; it has no
            // error or cancel path of its own.
            var taskCompletionSource = new TaskCompletionSource<bool>();
            ShowAlert(title, message, buttonTitle, () => taskCompletionSource.TrySetResult(true), null, null, null, null);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// The typed text is read only when confirm is tapped and is passed as the command
        /// parameter. If cancelButtonTitle is null, no cancel button is shown; when shown, it only
        /// closes the dialog.
        /// </summary>
        public void DisplayAlertWithInput(string title, string message, string confirmButtonTitle, string cancelButtonTitle, string currentText, string placeholderText, IMvxCommand completion)
        {
            var activity = GetTopActivity();
            activity.RunOnUiThread(() =>
            {
                var editText = new EditText(activity) { Text = currentText, Hint = placeholderText };
                var builder = new AlertDialog.Builder(activity)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetView(editText)
                    .SetCancelable(false)
                    .SetPositiveButton(confirmButtonTitle, (sender, e) => completion?.Execute(editText.Text));
                if (cancelButtonTitle != null)
                {
                    builder.SetNegativeButton(cancelButtonTitle, (sender, e) => { });
                }
                builder.Show();
            });
        }

        public void DisplayAlertWithCompletionBlock(string title, string message, string buttonTitle, IMvxCommand completion)
        {
            ShowAlert(title, message, buttonTitle, () => completion?.Execute(), null, null, null, null);
        }

        public void DisplayConfirmationWithCompletionBlock(string title, string message, string confirmButtonTitle, string cancelButtonTitle, IMvxCommand completion, IMvxCommand onCancel = null)
        {
            // onCancel is optional; when it is null, the cancel button only dismisses. A null
            // cancelButtonTitle leaves that button out.
            ShowAlert(title, message, confirmButtonTitle, () => completion?.Execute(), null, null, cancelButtonTitle, () => onCancel?.Execute());
        }

        public void DisplayAlertWithNeutralButton(string title, string message, string confirmButtonTitle, string neutralButtonTitle, string cancelButtonTitle, IMvxCommand completion, IMvxCommand neutralButtonCommand)
        {
            // The cancel button has no action here, so it only closes the dialog. A button whose
            // title is null is left out.
            ShowAlert(title, message, confirmButtonTitle, () => completion?.Execute(), neutralButtonTitle, () => neutralButtonCommand?.Execute(), cancelButtonTitle, null);
        }

        /// <summary>
        /// Shows an AlertDialog on the current top activity with the buttons whose titles are given; a tapped button runs its action.
        /// </summary>
        private void ShowAlert(string title, string message, string positiveButtonTitle, Action positiveAction,
            string neutralButtonTitle, Action neutralAction, string negativeButtonTitle, Action negativeAction)
        {
            var activity = GetTopActivity();
            activity.RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(activity)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetCancelable(false);
                // A null title leaves that button out, so a dialog can end up with fewer buttons,
                // or none if every title is null.
                if (positiveButtonTitle != null)
                {
                    builder.SetPositiveButton(positiveButtonTitle, (sender, e) => positiveAction?.Invoke());
                }
                if (neutralButtonTitle != null)
                {
                    builder.SetNeutralButton(neutralButtonTitle, (sender, e) => neutralAction?.Invoke());
                }
                if (negativeButtonTitle != null)
                {
                    builder.SetNegativeButton(negativeButtonTitle, (sender, e) => negativeAction?.Invoke());
                }
                builder.Show();
            });
        }

        private Activity GetTopActivity()
        {
            // This is resolved on every call, so the dialog attaches to whichever activity is on
            // top at that moment. A null Activity would throw at RunOnUiThread.
            return Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
        }
    }
}
