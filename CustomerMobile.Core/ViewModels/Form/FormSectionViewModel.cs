/*
 * Holds one section of a form for binding: an array of item view models plus header, sub-header
 * and footer text and a flag to hide the separator. Each setter stores the value and raises a
 * change notification so bound views refresh.
 */
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormSectionViewModel : MvxViewModel
    {
        FormSectionItemViewModel[] _items;
        string _headerText;
        string _subHeaderText;
        string _footerText;
        bool _hideSeparator;

        /// <summary>
        /// Only assigning a new array raises a change notification; editing its elements in place
        /// does not, so assign a fresh array to refresh the view.
        /// </summary>
        public FormSectionItemViewModel[] Items
        {
            get { return _items; }
            set { _items = value; RaisePropertyChanged(() => Items); }
        }

        public string HeaderText
        {
            get { return _headerText; }
            set { _headerText = value; RaisePropertyChanged(() => HeaderText); }
        }

        public string SubHeaderText
        {
            get { return _subHeaderText; }
            set { _subHeaderText = value; RaisePropertyChanged(() => SubHeaderText); }
        }

        public string FooterText
        {
            get { return _footerText; }
            set { _footerText = value; RaisePropertyChanged(() => FooterText); }
        }

        public bool HideSeparator
        {
            get { return _hideSeparator; }
            set { _hideSeparator = value; RaisePropertyChanged(() => HideSeparator); }
        }
    }
}
