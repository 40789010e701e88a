/*
 * Backs a form line with a title, an on/off switch, and enabled and indented flags, and forwards
 * each switch change to an optional callback.
 */
using System;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormSwitchLineItemViewModel : FormSectionItemViewModel
    {
        string _titleText;
        bool _isSwitchedOn;
        bool _isEnabled;
        bool _isIndented;
        Action<bool> _onChange;

        public string TitleText
        {
            get { return _titleText; }
            set { _titleText = value; RaisePropertyChanged(() => TitleText); }
        }

        public bool IsSwitchedOn
        {
            get { return _isSwitchedOn; }
            // The callback runs after the change notification on every assignment, including one
            // that repeats the current value, and is skipped while OnChange is null.
            set { _isSwitchedOn = value; RaisePropertyChanged(() => IsSwitchedOn); OnChange?.Invoke(value); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; RaisePropertyChanged(() => IsEnabled); }
        }

        public bool IsIndented
        {
            get { return _isIndented; }
            set { _isIndented = value; RaisePropertyChanged(() => IsIndented); }
        }

        /// <summary>
        /// Setting the callback raises no notification, and a value assigned to IsSwitchedOn before
        /// it is set never reaches it.
        /// </summary>
        public Action<bool> OnChange
        {
            get { return _onChange; }
            set { _onChange = value; }
        }
    }
}
