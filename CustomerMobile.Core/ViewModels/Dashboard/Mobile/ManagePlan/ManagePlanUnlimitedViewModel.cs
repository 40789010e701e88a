/*
 * Holds a title, a subtitle and an integer margin for one manage-plan row. SetData writes all
 * three through their setters, so each raises its own change notification, and no value is checked
 * or transformed.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanUnlimitedViewModel : FormSectionItemViewModel
    {
        private string _title;
        private string _subTitle;
        private int _margin;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }
        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        public int Margin
        {
            get => _margin;
            set
            {
                _margin = value;
                RaisePropertyChanged(() => Margin);
            }
        }

        /// <summary>
        /// Values are stored as given, and nothing here rejects null strings or a negative margin.
        /// </summary>
        public void SetData(string title, string subTitle, int margin)
        {
            Title = title;
            SubTitle = subTitle;
            Margin = margin;
        }
    }
}
