/*
 * Represents one rating question in a survey. SetData loads the question's content and exposes its
 * rating options, title and icons. Choosing a rating, through SelectRatingCommand or by setting
 * SelectedRating, marks that option and every option before it as selected, then tells a callback.
 * SetData must run before any selection, because marking walks the Ratings array. The callback is
 * held through a weak reference.
 */
using System;
using System.Linq;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Survey;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Survey
{
    public class SurveyItemViewModel : MvxViewModel
    {
        /// <summary>
        /// Held weakly so this item does not keep the callback's owner alive; the getter returns
        /// null when nothing was set or the target has been collected.
        /// </summary>
        WeakReference<SurveyItemViewModelCallback> _callback;
        public SurveyItemViewModelCallback CallBack
        {
            get
            {
                SurveyItemViewModelCallback callback;
                if (_callback != null && _callback.TryGetTarget(out callback))
                {
                    return callback;
                }

                return null;
            }
            set
            {
                // Setting null stores a weak reference to null, which the getter also reports as
                // null.
                _callback = new WeakReference<SurveyItemViewModelCallback>(value);
            }
        }

        string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }

        }

        string _positiveIcon;
        public string PositiveIcon
        {
            get
            {
                return _positiveIcon;
            }
            set
            {
                _positiveIcon = value;
                RaisePropertyChanged(() => PositiveIcon);
            }
        }

        string _negativeIcon;
        public string NegativeIcon
        {
            get
            {
                return _negativeIcon;
            }
            set
            {
                _negativeIcon = value;
                RaisePropertyChanged(() => NegativeIcon);
            }
        }

        SurveyNumber[] _ratings;
        public SurveyNumber[] Ratings
        {
            get
            {
                return _ratings;
            }
            set
            {
                _ratings = value;
                RaisePropertyChanged(() => Ratings);
            }
        }

        public MvxCommand<string> SelectRatingCommand { get; private set; }

        #region View Binding
        string _selectedRating;
        public string SelectedRating
        {
            get
            {
                return _selectedRating;
            }
            set
            {
                // Order: store the value, update the rating flags, notify bindings, and tell the
                // callback last. The callback is also told when the value is null.
                _selectedRating = value;
                UpdateSelectedRatings(value);
                RaisePropertyChanged(() => SelectedRating);

                if (CallBack != null)
                {
                    CallBack.DidSelectRating(value);
                }
            }
        }
        #endregion

        public SurveyContent SurveyContent { get; private set; }

        readonly ILocalizableStringsService _localizableStringsService;
        readonly ILoadingAnimationService _loadingAnimationService;
        readonly ISurveyService _surveyService;

        public SurveyItemViewModel(ILocalizableStringsService localizableStringsService,
                               ILoadingAnimationService loadingAnimationService,
                               ISurveyService surveyService)
        {
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _surveyService = surveyService;

            // The command parameter is the rating's value string; routing it through the setter
            // runs the same marking and callback path.
            SelectRatingCommand = new MvxCommand<string>((Rating) =>
            {
                SelectedRating = Rating;
            });
        }

        /// <summary>
        /// content and content.Rating must be non-null. Ratings is assigned before SelectedRating
        /// is reset because the setter walks Ratings. The reset clears every flag and also fires
        /// the callback with null.
        /// </summary>
        public void SetData(SurveyContent content)
        {
            SurveyContent = content;
            Ratings = content.Rating.SurveyNumbers.ToArray();
            Title = content.TitleHtml;
            SelectedRating = null;
            PositiveIcon = content.Rating.PositiveIcon;
            NegativeIcon = content.Rating.NegativeIcon;
        }

        private void UpdateSelectedRatings(string value)
        {
            // Marks a prefix of the list. With values "1" to "5" and value "3", index 2 is found:
            // items 0 to 2 are selected and items 3 and 4 are cleared. An index of -1 clears all.
            var index = GetMatchingIndex(value);
            for (int i = 0; i < Ratings.Length; i++)
            {
                Ratings[i].Selected = i <= index ? true : false;
            }
        }

        int GetMatchingIndex(string value)
        {
            // A null value matches nothing, giving -1; if several ratings share the value, the
            // position of the last one is used.
            var matches = Ratings.Where(arg => value != null ? arg.Value.Equals(value) : false);
            if (matches != null && matches.Count() <= 0)
            {
                return -1;
            }
            var match = matches.Last();
            return Ratings.ToList().IndexOf(match);
        }

        /// <summary>
        /// Clears every flag without changing SelectedRating or notifying the callback.
        /// </summary>
        void ResetRating()
        {
            foreach (var rating in Ratings)
            {
                rating.Selected = false;
            }
        }
    }
}
