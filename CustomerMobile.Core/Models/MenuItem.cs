/*
 * A menu entry with an enabled flag that starts true and raises a change notification whenever it
 * is set. PerformAction runs the Action inherited from BaseMenuItem and does nothing when Action
 * is null.
 */
using MvvmCross.Base;
using CustomerMobile.Core.Models.Interfaces;
using CustomerMobile.Core.Models.Menu;

namespace CustomerMobile.Core.Models
{
    public class MenuItem : BaseMenuItem, IActionItem
    {
        private bool _isEnabled;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public MenuItem()
        {
            IsEnabled = true;
        }

        public void PerformAction()
        {
            Action?.Execute();
        }
    }
}
