/*
 * Drives the onboarding track-your-order screen as a single form section. SetData turns the
 * response into one header, one row per order stage, any product rows and one footer. It colours
 * the stages up to the current one with slices of a start-to-end gradient, and only then marks the
 * screen loaded. TriggerAnimationCommand then runs, at most once, a chain of staggered animations:
 * appearance for every row, then gradient and icons for the stage rows. ExpandNewItem keeps at
 * most one stage row expanded, and Refresh pushes later responses into the existing stage rows by
 * Id.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder
{
    public class TrackYourOrderViewModel : BaseFormViewModel
    {
        /// <summary>
        /// The stage row that is currently expanded, or null when all rows are collapsed; only
        /// ExpandNewItem changes it.
        /// </summary>
        private TrackYourOrderItemViewModel _expandedViewModel;
        /// <summary>
        /// Every row in display order (header, stages, products, footer), used for the appearance
        /// animation and as the section's items.
        /// </summary>
        private List<BaseTrackYourOrderAnimatingItemViewModel> _appearanceAnimatingItems;
        /// <summary>
        /// Only the stage rows, in response order; the gradient and icon passes step through this
        /// list.
        /// </summary>
        private List<TrackYourOrderItemViewModel> _gradientAnimatingItems;
        /// <summary>
        /// _hasAnimated makes the animation chain run once, and _hasLoaded stops it from running
        /// before SetData has filled the lists.
        /// </summary>
        private bool _hasAnimated;
        private bool _hasLoaded;
        /// <summary>
        /// Guard that drops ExpandNewItem calls arriving while a collapse or expand is still under
        /// way.
        /// </summary>
        private bool _isAnimatingCollapseAndExpand;

        private string _orderId;
        public string OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
                RaisePropertyChanged(() => OrderId);
            }
        }

        private string _location;
        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }

        private string _tabTitle;
        public string TabTitle
        {
            get
            {
                return _tabTitle;
            }
            set
            {
                _tabTitle = value;
                RaisePropertyChanged(() => TabTitle);
            }
        }

        private string _tabIcon;
        public string TabIcon
        {
            get
            {
                return _tabIcon;
            }
            set
            {
                _tabIcon = value;
                RaisePropertyChanged(() => TabIcon);
            }
        }

        private bool _hasAction;
        public bool HasAction
        {
            get
            {
                return _hasAction;
            }
            set
            {
                _hasAction = value;
                RaisePropertyChanged(() => HasAction);
            }
        }

        private string _identifier;
        public string Identifier
        {
            get
            {
                return _identifier;
            }
            set
            {
                _identifier = value;
                RaisePropertyChanged(() => Identifier);
            }
        }

        private bool _isReloadTable;
        public bool IsReloadTable
        {
            get
            {
                return _isReloadTable;
            }
            set
            {
                _isReloadTable = value;
                RaisePropertyChanged(() => IsReloadTable);
            }
        }

        /// <summary>
        /// Each read returns a new command, but the flags live on this view model, so running it a
        /// second time, or before SetData, starts nothing.
        /// </summary>
        public IMvxCommand TriggerAnimationCommand => new
            MvxCommand(async () =>
            {
                if (!_hasAnimated && _hasLoaded)
                {
                    _hasAnimated = true;
                    await StartAppearanceAnimation();
                }
            });

        public TrackYourOrderViewModel()
        {
            _hasAnimated = false;
            _hasLoaded = false;
            _isAnimatingCollapseAndExpand = false;
            IsReloadTable = false;
        }

        /// <summary>
        /// This is async void, so callers cannot await it, and the guard stays set across the 500
        /// ms waits. The expanded row, if any, is collapsed first. If the tapped row was that row,
        /// nothing is left expanded; otherwise the tapped row is expanded. For each row, Ended is
        /// cleared and Started is cleared then set before the wait, and Ended is set after it. With
        /// isDelay false, both waits are skipped.
        /// </summary>
        public async void ExpandNewItem(TrackYourOrderItemViewModel itemViewModel, bool isDelay = true)
        {
            if (!_isAnimatingCollapseAndExpand)
            {
                _isAnimatingCollapseAndExpand = true;

                if (_expandedViewModel != null)
                {
                    _expandedViewModel.ExpandOrCollapseHasEnded = false;
                    _expandedViewModel.ExpandOrCollapseHasStarted = false;
                    _expandedViewModel.IsContentVisible = false;
                    _expandedViewModel.ExpandOrCollapseHasStarted = true;
                    if (isDelay)
                    {
                        await Task.Delay(500);
                    }
                    _expandedViewModel.IsExpanded = false;
                    _expandedViewModel.ExpandOrCollapseHasEnded = true;
                    _expandedViewModel.IsContentVisible = false;
                }

                if (_expandedViewModel != itemViewModel)
                {
                    _expandedViewModel = itemViewModel;

                    _expandedViewModel.ExpandOrCollapseHasEnded = false;
                    _expandedViewModel.IsExpanded = true;
                    _expandedViewModel.ExpandOrCollapseHasStarted = false;
                    _expandedViewModel.IsContentVisible = true;
                    _expandedViewModel.ExpandOrCollapseHasStarted = true;
                    if (isDelay)
                    {
                        await Task.Delay(500);
                    }
                    _expandedViewModel.ExpandOrCollapseHasEnded = true;
                    _expandedViewModel.IsContentVisible = true;
                }
                else
                {
                    _expandedViewModel = null;
                }
                if (!isDelay)
                {
                    // With no waits, the change is signalled through IsReloadTable in addition to
                    // the row flags.
                    IsReloadTable = true;
                }

                _isAnimatingCollapseAndExpand = false;
            }
        }

        /// <summary>
        /// Must run before TriggerAnimationCommand, ExpandNewItem or Refresh, since those read the
        /// lists and Sections built here. Each call replaces both lists and Sections.
        /// </summary>
        public void SetData(string location, CustomerMobile.Core.Models.WebResponses.Onboarding.TrackYourOrder trackYourOrderResponse)
        {
            TabTitle = trackYourOrderResponse.Header.Title;
            TabIcon = trackYourOrderResponse.Header.Icon;
            OrderId = trackYourOrderResponse.OrderId;
            Location = location;
            Identifier = trackYourOrderResponse.Header.Identifier;
            HasAction = trackYourOrderResponse.Header.HasAction;

            _appearanceAnimatingItems = new List<BaseTrackYourOrderAnimatingItemViewModel>();
            _gradientAnimatingItems = new List<TrackYourOrderItemViewModel>();

            var headerViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderHeaderViewModel>();
            headerViewModel.SetData(trackYourOrderResponse.Header.TitleHtml, trackYourOrderResponse.Header.Icon, trackYourOrderResponse.Header.Identifier);
            headerViewModel.ParentViewModel = this;

            var footerViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderFooterViewModel>();
            footerViewModel.SetData(trackYourOrderResponse.Footer);
            footerViewModel.ParentViewModel = this;

            var gradientStartColour = ColorConstants.TrackYourOrderGradientStart;
            var gradientEndColour = ColorConstants.TrackYourOrderGradientEnd;

            // activeId is the Id of the first stage whose State is exactly "Current", or 0 when
            // there is none; State must be non-null for each stage checked.
            var activeItem = trackYourOrderResponse.Items.Where(x => x.State.Equals("Current")).FirstOrDefault();
            var activeId = activeItem != null ? activeItem.Id.Value : 0;
            var counter = 0;
            foreach (var response in trackYourOrderResponse.Items)
            {
                var itemViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderItemViewModel>();
                itemViewModel.SetData(response, this);
                _appearanceAnimatingItems.Add(itemViewModel);
                _gradientAnimatingItems.Add(itemViewModel);

                // activeId is compared with a 0-based position, so it acts as a count of coloured
                // stages. With activeId 3, positions 0, 1 and 2 get the slices 0–1/3, 1/3–2/3 and
                // 2/3–1 of the way from the start colour to the end colour, and position 3 onward
                // gets none. With activeId 0, no stage is coloured.
                if (counter + 1 <= activeId)
                {
                    var numerator = (float)counter / (float)activeId;
                    var numeratorPlus = (float)(counter + 1) / activeId;

                    // Each channel is start + (end − start) × fraction, computed at both ends of
                    // the slice; alpha is fixed at 255.
                    var gradientR1 = gradientStartColour.Red + ((gradientEndColour.Red - gradientStartColour.Red) * numerator);
                    var gradientR2 = gradientStartColour.Red + ((gradientEndColour.Red - gradientStartColour.Red) * numeratorPlus);
                    var gradientB1 = gradientStartColour.Blue + ((gradientEndColour.Blue - gradientStartColour.Blue) * numerator);
                    var gradientB2 = gradientStartColour.Blue + ((gradientEndColour.Blue - gradientStartColour.Blue) * numeratorPlus);
                    var gradientG1 = gradientStartColour.Green + ((gradientEndColour.Green - gradientStartColour.Green) * numerator);
                    var gradientG2 = gradientStartColour.Green + ((gradientEndColour.Green - gradientStartColour.Green) * numeratorPlus);

                    var colour1 = new CoreColor()
                    {
                        Red = gradientR1,
                        Blue = gradientB1,
                        Green = gradientG1,
                        Alpha = (float)255.0
                    };

                    var colour2 = new CoreColor()
                    {
                        Red = gradientR2,
                        Blue = gradientB2,
                        Green = gradientG2,
                        Alpha = (float)255.0
                    };

                    itemViewModel.GradientColors = new CoreColor[] { colour1, colour2 };
                }

                counter++;
            }

            (_appearanceAnimatingItems.First() as TrackYourOrderItemViewModel).IsHead = true;
            (_appearanceAnimatingItems.Last() as TrackYourOrderItemViewModel).IsTail = true;

            // Products are optional: null or empty adds no rows. Product rows join only the
            // appearance list, not the gradient or icon passes.
            if (trackYourOrderResponse.Products != null && trackYourOrderResponse.Products.Length > 0)
            {
                foreach (var product in trackYourOrderResponse.Products)
                {
                    var itemViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderProductItemViewModel>();

                    itemViewModel.SetData(product);
                    itemViewModel.ParentViewModel = this;

                    _appearanceAnimatingItems.Add(itemViewModel);
                }
            }

            // The header is inserted only after the head and tail flags are set, so First and Last
            // still see stage rows, as the casts require. An empty Items list makes First throw.
            _appearanceAnimatingItems.Insert(0, headerViewModel);
            _appearanceAnimatingItems.Add(footerViewModel);

            // The form shows one section whose items are an array copied from the list; Refresh
            // finds stage rows through this section.
            Sections = new FormSectionViewModel[] { new FormSectionViewModel() { Items = _appearanceAnimatingItems.ToArray() } };

            // Set last, so TriggerAnimationCommand can start only once every list is built.
            _hasLoaded = true;
        }

        /// <summary>
        /// Rows start 100 ms apart in display order, with no wait after the last. Each row's Ended
        /// and IsVisible flags are set 200 ms after its start by a thread-pool task that is not
        /// awaited. With 5 rows, the last starts 400 ms after the first, and the gradient pass
        /// begins then, without waiting for those flag tasks.
        /// </summary>
        public async Task StartAppearanceAnimation()
        {
            var index = 0;
            foreach (var viewModel in _appearanceAnimatingItems)
            {
                viewModel.StartAppearanceAnimation();

                viewModel.AppearanceAnimationHasStarted = true;
                if (index < _appearanceAnimatingItems.Count - 1)
                {
                    await Task.Delay(100);
                }

                Task.Run(async () =>
                {
                    await Task.Delay(200);
                    viewModel.AppearanceAnimationHasEnded = true;
                    viewModel.IsVisible = true;
                });

                index++;
            }

            await StartGradientAnimation();
        }

        /// <summary>
        /// Same pattern over the stage rows only, 200 ms apart, setting the gradient flags and
        /// IsGradientVisible, then chaining into the icon pass.
        /// </summary>
        public async Task StartGradientAnimation()
        {
            var index = 0;

            foreach (var viewModel in _gradientAnimatingItems)
            {
                viewModel.StartGradientAnimation();

                viewModel.GradientAnimationHasStarted = true;

                if (index < _gradientAnimatingItems.Count - 1)
                {
                    await Task.Delay(200);
                }

                Task.Run(async () =>
                {
                    await Task.Delay(200);
                    viewModel.GradientAnimationHasEnded = true;
                    viewModel.IsGradientVisible = true;
                });

                index++;
            }

            await StartIconAnimation();
        }

        /// <summary>
        /// Last step of the chain: the stage rows' icons start 100 ms apart, and each becomes
        /// visible 200 ms after its start.
        /// </summary>
        public async Task StartIconAnimation()
        {
            var index = 0;

            foreach (var viewModel in _gradientAnimatingItems)
            {
                viewModel.StartIconAnimation();

                viewModel.IconAnimationHasStarted = true;

                if (index < _gradientAnimatingItems.Count - 1)
                {
                    await Task.Delay(100);
                }

                Task.Run(async () =>
                {
                    await Task.Delay(200);
                    viewModel.IconAnimationHasEnded = true;
                    viewModel.IsIconVisible = true;
                });

                index++;
            }
        }

        /// <summary>
        /// Updates stage rows in place. Each response item is matched by Id to a stage row in the
        /// first section and passed to that row's SetData with the extra flag true. Response items
        /// with no matching row are skipped, and no rows are added or removed. SetData must have
        /// run first so that Sections is set.
        /// </summary>
        public void Refresh(CustomerMobile.Core.Models.WebResponses.Onboarding.TrackYourOrder trackYourOrderResponse)
        {
            foreach (var responseItem in trackYourOrderResponse.Items)
            {
                var viewmodel =
                Sections.FirstOrDefault().Items.Where(
                    x => x is TrackYourOrderItemViewModel && ((TrackYourOrderItemViewModel)x).Id == responseItem.Id)
                .FirstOrDefault() as TrackYourOrderItemViewModel;
                if (viewmodel != null)
                {
                    viewmodel.SetData(responseItem, this, true);
                }
            }
        }
    }
}
