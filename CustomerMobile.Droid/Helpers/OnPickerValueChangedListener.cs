using System;
using System.Linq;

using Android.Widget;

using CustomerMobile.Core.Models;

namespace CustomerMobile.Droid.Helpers
{
    public class OnPickerValueChangedListener : Java.Lang.Object, NumberPicker.IOnValueChangeListener
    {
        /// <summary>
        /// Gets or sets the selected item
        /// </summary>
        public IPickerItem SelectedItem { get; set; }

        IPickerItem[] _pickerItems;

        /// <summary>
        /// Intializes instance of the <see cref="OnPickerValueChangedListener" /> class.
        /// </summary>
        /// <param name="pickerItems">List of picker items</param>
        public OnPickerValueChangedListener(IPickerItem[] pickerItems)
        {
            _pickerItems = pickerItems;
            // An empty array leaves SelectedItem null until a value change happens.
            SelectedItem = pickerItems.FirstOrDefault();
        }

        /// <summary>
        /// Event triggered for value changed
        /// </summary>
        /// <param name="picker">Picker on which value changed</param>
        /// <param name="oldValue">old value</param>
        /// <param name="newValue">new value</param>
        public void OnValueChange(NumberPicker picker, int oldValue, int newValue)
        {
            // newValue is used directly as the array index, so the picker's range must start at 0
            // and end at most at Length - 1.
            SelectedItem = _pickerItems[newValue];
        }
    }
}
