/*
 * Drives a modal bill inspector in which a set of markers on a bill image is paged through and
 * selected one at a time. Paging and marker taps both lead into MarkerSelectedCommand, which moves
 * the IsSelected flag from the old marker to the new one and updates SelectedMarker, which in turn
 * drives IsMarkerFocused. IsAnimating works as a lock shared by all the commands: each selection
 * change sets it, and only AnimationFinishedCommand clears it. The view must therefore execute
 * that command once each transition ends, or every later tap and page move is ignored.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.UnderstandingYourBill
{
    public class BillInspectorViewModel : BaseModalViewModel
    {
        #region Backing fields

        private readonly ILocalizableStringsService _localizableStringsService;

        /// <summary>
        /// Set by every selection change and cleared only through AnimationFinishedCommand; while
        /// it is true, the paging and selection commands do nothing.
        /// </summary>
        private bool _isAnimating;
        private int _currentPageIndex;

        private BillMarkerViewModel[] _billMarkers;
        private BillMarkerViewModel _selectedMarker;
        private bool _isMarkerFocused;

        private string _description;
        private string _selectedBillImage;

        #endregion

        #region View Properties

        public bool IsAnimating
        {
            get => _isAnimating;
            set
            {
                _isAnimating = value;
                RaisePropertyChanged(() => IsAnimating);
            }
        }

        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set
            {
                // Out-of-range values are dropped without a notification; for example, with three
                // markers at index 2, MoveToNextPageCommand tries 3, the check fails and the index
                // stays 2. A real change to a page whose marker is not selected runs
                // MarkerSelectedCommand, which keeps the selection in step with paging.
                int oldValue = CurrentPageIndex;

                if (value >= 0 && value < BillMarkers.Length)
                {
                    _currentPageIndex = value;
                    if (oldValue != CurrentPageIndex)
                    {
                        RaisePropertyChanged(() => CurrentPageIndex);
                        if (BillMarkers[CurrentPageIndex] != SelectedMarker)
                        {
                            MarkerSelectedCommand.Execute(BillMarkers[CurrentPageIndex]);
                        }
                    }
                }
            }
        }

        public BillMarkerViewModel[] BillMarkers
        {
            get => _billMarkers;
            set
            {
                _billMarkers = value;
                RaisePropertyChanged(() => BillMarkers);
            }
        }

        public BillMarkerViewModel SelectedMarker
        {
            get => _selectedMarker;
            set
            {
                _selectedMarker = value;
                RaisePropertyChanged(() => SelectedMarker);
                // Focus is derived here rather than set by callers, so clearing the selection also
                // clears the focus.
                IsMarkerFocused = SelectedMarker != null;
            }
        }

        public bool IsMarkerFocused
        {
            get => _isMarkerFocused;
            set
            {
                _isMarkerFocused = value;
                RaisePropertyChanged(() => IsMarkerFocused);
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public string SelectedBillImage
        {
            get => _selectedBillImage;
            set
            {
                _selectedBillImage = value;
                RaisePropertyChanged(() => SelectedBillImage);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Works as a toggle: a different marker becomes the only selected one, and tapping the
        /// selected marker again clears the selection. Both branches start an animation, and
        /// nothing happens while one is running. Each read of the property builds a new command
        /// instance.
        /// </summary>
        public IMvxCommand MarkerSelectedCommand => new MvxCommand<BillMarkerViewModel>(marker =>
        {
            if (SelectedMarker != marker && !IsAnimating)
            {
                IsAnimating = true;
                if (SelectedMarker != null)
                {
                    // The previous marker's flag is cleared first so that at most one marker shows
                    // as selected.
                    SelectedMarker.IsSelected = false;
                }
                marker.IsSelected = true;
                SelectedMarker = marker;
            }
            else if (SelectedMarker == marker && !IsAnimating)
            {
                IsAnimating = true;
                SelectedMarker.IsSelected = false;
                SelectedMarker = null;
            }
        });

        public IMvxCommand MoveToNextPageCommand => new MvxCommand(() =>
        {
            if (!IsAnimating)
            {
                CurrentPageIndex++;
            }
        });

        public IMvxCommand MoveToPreviousPageCommand => new MvxCommand(() =>
        {
             if (!IsAnimating)
             {
                CurrentPageIndex--;
             }
        });

        public IMvxCommand AnimationFinishedCommand => new MvxCommand(() => IsAnimating = false);

        #endregion

        #region Constructors

        public BillInspectorViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
            Description = _localizableStringsService.GetStringForKey("BillInspectorDescription");
        }

        #endregion
    }
}
