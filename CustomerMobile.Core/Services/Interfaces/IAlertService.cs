/*
 * Contract for showing alerts from shared code; any follow-up work is passed in as an MvvmCross
 * command rather than returned.
 */
using System.Threading.Tasks;
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces {
    public interface IAlertService {
        void DisplayAlert(string title, string message, string buttonTitle);
        /// <summary>
        /// Awaitable form of DisplayAlert.
        /// </summary>
        Task DisplayAlertAsync(string title, string message, string buttonTitle);
        void DisplayAlertWithInput(string title, string message,
            string confirmButtonTitle, string cancelButtonTitle, string currentText, string placeholderText,
            MvvmCross.Commands.IMvxCommand completion);
        void DisplayAlertWithCompletionBlock(string title, string message, string buttonTitle,
            MvvmCross.Commands.IMvxCommand completion);
        /// <summary>
        /// onCancel defaults to null, so a caller may supply only the confirm command.
        /// </summary>
        void DisplayConfirmationWithCompletionBlock(string title, string message, string confirmButtonTitle,
            string cancelButtonTitle, MvvmCross.Commands.IMvxCommand completion, MvvmCross.Commands.IMvxCommand onCancel = null);
        /// <summary>
        /// Takes three button titles but only two commands, one for confirm and one for the neutral
        /// button.
        /// </summary>
        void DisplayAlertWithNeutralButton(string title, string message, string confirmButtonTitle, string neutralButtonTitle, string cancelButtonTitle,
            MvvmCross.Commands.IMvxCommand completion, MvvmCross.Commands.IMvxCommand neutralButtonCommand);
    }
}
