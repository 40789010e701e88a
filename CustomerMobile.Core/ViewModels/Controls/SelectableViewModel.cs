/*
 * View model for one selectable row showing a description and an amount. Tapping the row selects
 * it but never deselects it. Every assignment to IsSelected raises a change and runs
 * OnSelectionStateChange, so owning code can react, for example by clearing other rows.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Controls
{
    public class SelectableViewModel : MvxViewModel
    {
        string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);   
            }
        }

        string _amount;
        public string Amount
        {
            get => _amount;
            set
            {
                _amount = value;
                RaisePropertyChanged(() => Amount);
            }   
        }

        /// <summary>
        /// Public backing field. Writing it directly bypasses both the change notification and the
        /// state-change command.
        /// </summary>
        public bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // There is no equality check. The notification and the command fire even when the
                // value is unchanged, and for both true and false.
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
                if (_onSelectionStateChange != null)
                {
                    OnSelectionStateChange.Execute();
                }
            }
        }

        public IMvxCommand OnClick => new MvxCommand(() =>
        {
            // Only an unselected row changes. Deselection must come from setting IsSelected
            // elsewhere.
            if (!IsSelected)
            {
                IsSelected = true;
            }
        });

        IMvxCommand _onSelectionStateChange;
        public IMvxCommand OnSelectionStateChange
        {
            get => _onSelectionStateChange;
            set
            {
                _onSelectionStateChange = value;
                RaisePropertyChanged(() => OnSelectionStateChange);
            }
        }
    }
}
