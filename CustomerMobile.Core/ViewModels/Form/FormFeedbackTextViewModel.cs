using MvvmCross.Commands;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Form
{
    /// <summary>
    /// Feedback prompt with a heading, description text and a star rating from 0 to 5, where 0
    /// means no star is chosen.
    /// </summary>
    public class FormFeedbackTextViewModel : FormSectionItemViewModel
    {
        private readonly IAnalyticsService _analyticsService;

        private string _inputHeadingText;
        private string _descriptionText1;
        private string _descriptionTextQuestion;
        private string _descriptionText2;
        private int _rating;

        public string InputHeadingText
        {
            get { return _inputHeadingText; }
            set
            {
                _inputHeadingText = value;
                RaisePropertyChanged(() => InputHeadingText);
            }
        }

        public string DescriptionText1
        {
            get { return _descriptionText1; }
            set
            {
                _descriptionText1 = value;

                RaisePropertyChanged(() => DescriptionText1);
            }
        }

        public string DescriptionTextQuestion
        {
            get { return _descriptionTextQuestion; }
            set
            {
                _descriptionTextQuestion = value;

                RaisePropertyChanged(() => DescriptionTextQuestion);
            }
        }

        public string DescriptionText2
        {
            get { return _descriptionText2; }
            set
            {
                _descriptionText2 = value;

                RaisePropertyChanged(() => DescriptionText2);
            }
        }

         /// <summary>
         /// Each star command toggles. Tapping a new star sets Rating to that number, and tapping
         /// the current star clears it to 0. Every read of the property builds a new command.
         /// </summary>
         public IMvxCommand Star1Clicked
        {
            get => new MvxCommand(() =>
            {
                // Update ratings if a new rating was selected, if the current rating selected again, then set as zero
                if (Rating != 1)
                {
                    Rating = 1;
                    // Analytics is sent only when a rating is set. For example, tapping the third
                    // star sends "feedback_3", and clearing to zero sends nothing.
                    _analyticsService.TrackEvent($"feedback_{Rating}");
                }
                else
                {
                    Rating = 0;
                }
            });
        }
        public IMvxCommand Star2Clicked
        {
            get => new MvxCommand(() =>
            {
                // Update ratings if a new rating was selected, if the current rating selected again, then set as zero
                if (Rating != 2)
                {
                    Rating = 2;
                    _analyticsService.TrackEvent($"feedback_{Rating}");
                }
                else
                {
                    Rating = 0;
                }
            });
        }
        public IMvxCommand Star3Clicked
        {
            get => new MvxCommand(() =>
             {
                            // Update ratings if a new rating was selected, if the current rating selected again, then set as zero
                            if (Rating != 3)
                 {
                     Rating = 3;
                     _analyticsService.TrackEvent($"feedback_{Rating}");
                 }
                 else
                 {
                     Rating = 0;
                 }
             });
        }
                 public IMvxCommand Star4Clicked
        {
            get => new MvxCommand(() =>
            {
                            // Update ratings if a new rating was selected, if the current rating selected again, then set as zero
                            if (Rating != 4)
                {
                    Rating = 4;
                    _analyticsService.TrackEvent($"feedback_{Rating}");
                }
                else
                {
                    Rating = 0;
                }
            });
        }
                 public IMvxCommand Star5Clicked
        {
            get => new MvxCommand(() =>
            {
                            // Update ratings if a new rating was selected, if the current rating selected again, then set as zero
                            if (Rating != 5)
                {
                    Rating = 5;
                    _analyticsService.TrackEvent($"feedback_{Rating}");
                }
                else
                {
                    Rating = 0;
                }
            });
        }

        /// <summary>
        /// Every change revalidates the form, including a clear to 0, so validation always sees the
        /// current rating.
        /// </summary>
        public int Rating
        {
            get => _rating;
            set
            {
                _rating = value;
                RaisePropertyChanged(() => Rating);
                ValidatingViewModel?.ValidateFields();
            }
        }

        /// <summary>
        /// The analytics service is used by the star commands whenever a new rating is picked.
        /// </summary>
        public FormFeedbackTextViewModel(
            IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

    }

}
