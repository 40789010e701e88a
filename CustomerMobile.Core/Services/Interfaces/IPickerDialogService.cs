/*
 * Shows a picker of IPickerItem entries and passes the chosen entry to a typed MvxCommand.
 */
using MvvmCross.Plugin;
using MvvmCross.Commands;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IPickerDialogService {
        void ShowPickerDialog (IPickerItem[] pickerItems, MvxCommand<IPickerItem> action);
    }
}
