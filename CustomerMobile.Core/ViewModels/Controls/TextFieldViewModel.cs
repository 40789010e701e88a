/*
 * Text-input view model capped at 100 characters. Every non-null assignment asks the parent to
 * revalidate its fields.
 */
using System;
using System.Linq;
using CustomerMobile.Core.ViewModels.Interfaces;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Controls
{
    public class TextFieldViewModel : MvxViewModel
    {
        private const int MaxCharacterCount = 100;

        IValidatingViewModel _parent;

        public TextFieldViewModel(IValidatingViewModel parent, string text, string placeholder)
        {
            // The parent is assigned before Text because the Text setter calls the parent. A
            // non-null initial text therefore needs a non-null parent.
            _parent = parent;
            Text = text;
            Placeholder = placeholder;
        }

        string _text;
        public string Text
        {
            get => _text;
            set
            {
                // A null value is ignored completely: the text is not changed, no notification is
                // raised and no validation runs.
                if (value != null)
                {
                    // An over-long value is rejected, but the change is still raised. The bound
                    // view then reads the old text back, and the parent still revalidates. Count()
                    // counts UTF-16 characters.
                    if (value.Count() <= MaxCharacterCount)
                    {
                        _text = value;
                    }

                    RaisePropertyChanged(() => Text);
                    _parent.ValidateFields();
                }
            }
        }

        string _placeholder;
        public string Placeholder
        {
            get => _placeholder;
            set
            {
                _placeholder = value;
                RaisePropertyChanged(() => Placeholder);
            }
        }
    }
}
