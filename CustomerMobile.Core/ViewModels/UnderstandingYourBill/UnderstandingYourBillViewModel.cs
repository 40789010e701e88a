/*
 * Shows a two-tab bill explanation, where each tab is a BillInspectorViewModel showing a page
 * image with markers placed over it. The constructor creates both child view models through the
 * IoC container, gives them localized titles and starts on the first tab. Prepare then receives
 * the bill type and picks first-bill or regular-bill marker sets and image names for both tabs.
 * The tab commands change SelectedTabType only when it differs. Marker positions are converted
 * into fractions of the bill's width and height before being handed to the markers.
 */
using System.Collections.Generic;
using CustomerMobile.Core.Models.UnderstandingYourBill;
using CustomerMobile.Core.Models.WebResponses.UnderstandingYourBill;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.UnderstandingYourBill
{
    public class UnderstandingYourBillViewModel : BaseModalViewModel, IMvxViewModel<UnderstandingYourBillType>
    {
        readonly ILocalizableStringsService _localizableStringsService;
        readonly IBillMarkerService _billMarkerService;
        /// <summary>
        /// Set by Prepare; it decides between first-bill and regular-bill content for both tabs.
        /// </summary>
        UnderstandingYourBillType _billType;

        #region View Binding
        BillInspectorViewModel _firstTabBillInspectorViewModel;
        public BillInspectorViewModel FirstTabBillInspectorViewModel
        {
            get
            {
                return _firstTabBillInspectorViewModel;
            }
            set
            {
                _firstTabBillInspectorViewModel = value;
                RaisePropertyChanged(() => FirstTabBillInspectorViewModel);
            }
        }

        BillInspectorViewModel _secondTabBillInspectorViewModel;
        public BillInspectorViewModel SecondTabBillInspectorViewModel
        {
            get
            {
                return _secondTabBillInspectorViewModel;
            }
            set
            {
                _secondTabBillInspectorViewModel = value;
                RaisePropertyChanged(() => SecondTabBillInspectorViewModel);
            }
        }

        UnderstandingYourBillTabType _selectedTabType;
        public UnderstandingYourBillTabType SelectedTabType
        {
            get
            {
                return _selectedTabType;
            }
            set
            {
                _selectedTabType = value;
                RaisePropertyChanged(() => SelectedTabType);
            }
        }

        /// <summary>
        /// Each read returns a new command; the check avoids a change notification when the first
        /// tab is already selected.
        /// </summary>
        public IMvxCommand FirstBillTabTappedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (SelectedTabType != UnderstandingYourBillTabType.FirstPage)
                    {
                        SelectedTabType = UnderstandingYourBillTabType.FirstPage;
                    }
                });
            }
        }

        /// <summary>
        /// Selects the second-page tab, with the same guard against re-selecting the current tab.
        /// </summary>
        public IMvxCommand RegularBillTabTappedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (SelectedTabType != UnderstandingYourBillTabType.SecondPage)
                    {
                        SelectedTabType = UnderstandingYourBillTabType.SecondPage;
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// Relies on both tab view models created in the constructor. Any bill type other than
        /// FirstBill gets the regular-bill markers and images.
        /// </summary>
        public void Prepare(UnderstandingYourBillType billType)
        {
            _billType = billType;

            FirstTabBillInspectorViewModel.BillMarkers = MapBillMarkersToViewModels(_billType == UnderstandingYourBillType.FirstBill ?
                                                                                     _billMarkerService.GetFirstBillFirstPageMarkers() :
                                                                                     _billMarkerService.GetRegularBillFirstPageMarkers());
            // The first tab always shows page one and the second tab page two; only the bill type
            // changes which image name is used.
            FirstTabBillInspectorViewModel.SelectedBillImage = _billType == UnderstandingYourBillType.FirstBill ?
                                                                "FirstBillFirstPdf" :
                                                                "RegularBillFirstPdf";


            SecondTabBillInspectorViewModel.BillMarkers = MapBillMarkersToViewModels(_billType == UnderstandingYourBillType.FirstBill ?
                                                                                     _billMarkerService.GetFirstBillSecondPageMarkers() :
                                                                                     _billMarkerService.GetRegularBillSecondPageMarkers());
            SecondTabBillInspectorViewModel.SelectedBillImage = _billType == UnderstandingYourBillType.FirstBill ?
                                                                "FirstBillSecondPdf" :
                                                                "RegularBillSecondPdf";
        }

        public UnderstandingYourBillViewModel(ILocalizableStringsService localizableStringsService,
                                              IBillMarkerService billMarkerService)
        {
            _localizableStringsService = localizableStringsService;
            _billMarkerService = billMarkerService;

            // The screen opens on the first tab.
            SelectedTabType = UnderstandingYourBillTabType.FirstPage;

            // Children are built through the IoC container so their own dependencies are injected.
            // Titles are set here because they do not depend on the bill type.
            FirstTabBillInspectorViewModel = Mvx.IoCProvider.IoCConstruct<BillInspectorViewModel>();
            FirstTabBillInspectorViewModel.Title = _localizableStringsService.GetStringForKey("UnderstandingYourBillFirstTabTitle");

            SecondTabBillInspectorViewModel = Mvx.IoCProvider.IoCConstruct<BillInspectorViewModel>();
            SecondTabBillInspectorViewModel.Title = _localizableStringsService.GetStringForKey("UnderstandingYourBillSecondTabTitle");
        }

        /// <summary>
        /// Returns one marker view model per usable marker, each positioned as a fraction of the
        /// bill's width and height.
        /// </summary>
        BillMarkerViewModel[] MapBillMarkersToViewModels(BillModel billModel)
        {
            var billMarkers = new List<BillMarkerViewModel>();

            // Nothing is mapped unless there is at least one marker and both bill dimensions are
            // known. A null Markers array fails this check through the null-conditional, so the
            // result is an empty array rather than null.
            if (billModel.Markers?.Length > 0 && 
                billModel.BillWidth.HasValue && 
                billModel.BillHeight.HasValue)
            {
                foreach (var billMarker in billModel.Markers)
                {
                    // Markers missing X or Y are skipped; a marker missing only a selected
                    // coordinate falls back to its normal position.
                    if (billMarker.X != null && billMarker.Y != null)
                    {
                        // Each value goes through ToString and decimal.Parse before decimal
                        // division: X 150 on a width of 600 gives 0.25. A zero width or height
                        // makes decimal.Divide throw DivideByZeroException.
                        var x = decimal.Divide(decimal.Parse(billMarker.X.Value.ToString()), decimal.Parse(billModel.BillWidth.Value.ToString()));
                        var y = decimal.Divide(decimal.Parse(billMarker.Y.Value.ToString()), decimal.Parse(billModel.BillHeight.Value.ToString()));
                        var selectedX = billMarker.SelectedX.HasValue ? decimal.Divide(decimal.Parse(billMarker.SelectedX.Value.ToString()), decimal.Parse(billModel.BillWidth.Value.ToString())) : x;
                        var selectedY = billMarker.SelectedY.HasValue ? decimal.Divide(decimal.Parse(billMarker.SelectedY.Value.ToString()), decimal.Parse(billModel.BillHeight.Value.ToString())) : y;

                        var billMarkerViemodel = Mvx.IoCProvider.IoCConstruct<BillMarkerViewModel>();
                        // The fractions are narrowed to float and passed to SetData with the
                        // marker's title and description.
                        billMarkerViemodel.SetData((float)x, (float)y, (float)selectedX, (float)selectedY, billMarker.Title, billMarker.Description);

                        billMarkers.Add(billMarkerViemodel);
                    }
                }
            }

            return billMarkers.ToArray();
        }
    }
}
