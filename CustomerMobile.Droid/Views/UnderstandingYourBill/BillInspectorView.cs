/*
 * Android fragment that shows a bill image with tappable markers over it and a pager of marker
 * descriptions, kept in step with BillInspectorViewModel through MvvmCross bindings. Marker
 * positions depend on the measured sizes of the image view and its drawable, so markers are
 * created only once the first global layout has given the container a width; both the BillMarkers
 * setter and OnGlobalLayout call AddMarkers, and whichever runs second does the work. Changing
 * IsMarkerFocused drives UpdateView, which zooms and shifts the bill, slides the pager in or out
 * and moves the marker images in one animation set. The pager animations and the single-marker
 * shift report their end to the view model's AnimationFinishedCommand, and CurrentPageIndex pushes
 * page changes both to the pager and back into the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using AndroidX.Fragment.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Views.Fragments;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using CustomerMobile.Droid.Adapters;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Controls;
using Com.Viewpagerindicator;

namespace CustomerMobile.Droid.Views.UnderstandingYourBill
{
    /// <summary>
    /// Fragment whose bound properties call straight into view code, so they all rely on
    /// OnCreateView having found the views before bindings are applied; it also listens for global
    /// layout to learn when real sizes exist.
    /// </summary>
    [Register(nameof(BillInspectorView))]
    public class BillInspectorView : MvxFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Fields
        /// <summary>
        /// False until OnGlobalLayout sees a non-zero container width; gates marker creation and
        /// pager animation setup. OnCreateView resets it so a recreated view waits for its own
        /// layout.
        /// </summary>
        private bool _hasHadGlobalLayout;

        private bool _isMarkerFocused;
        private string _selectedBillImage;
        private int _currentPageIndex;
        private BillMarkerViewModel _selectedMarker;
        private bool _isAnimating;

        private RelativeLayout _containerLayout;
        private ImageView _billInspectorImageView;
        private LinearLayout _billLayout;
        private RelativeLayout _billMarkersLayout;

        private LinearLayout _pagerLayout;
        private BillInspectorPagerAnimation _pagerUpAnimation;
        private BillInspectorPagerAnimation _pagerDownAnimation;
        private BillMarkerDescriptionPagerAdapter _pagerAdapter;
        private BillInspectorViewPager _pager;

        private BillMarkerViewModel[] _billMarkers;
        public View[] _markerViews;
        /// <summary>
        /// Pairs each marker view model with the ImageView created for it; built by AddMarkers and
        /// walked by UpdateView to change each marker's icon, visibility and position.
        /// </summary>
        private List<Tuple<BillMarkerViewModel, ImageView>> _billMarkersTuples;

        private LinearLayout _descriptionLayout;

        /// <summary>
        /// Scale used by the bill zoom animations: 1 when unfocused, 2 when a marker is focused.
        /// </summary>
        public const int ZoomedInScale = 2;
        /// <summary>
        /// Side length in pixels of every marker image, set in OnCreateView to 37 dp times screen
        /// density; half of it is subtracted when placing markers so the image is centred on its
        /// point. With density 2 it is 74, so markers shift 37 px left and up.
        /// </summary>
        public static float BillMarkerImageWidth;
        #endregion
        #region Setup
        /// <summary>
        /// Setting the array triggers AddMarkers, which does nothing until layout has finished;
        /// OnGlobalLayout then calls it again.
        /// </summary>
        public BillMarkerViewModel[] BillMarkers
        {
            get
            {
                return _billMarkers;
            }
            set
            {
                _billMarkers = value;
                AddMarkers();
            }
        }

        /// <summary>
        /// UpdateView runs only when the value actually changes, and in that case
        /// isNewIsMarkerFocusedValue is always true, so every focus change from here takes the
        /// animated branch.
        /// </summary>
        public bool IsMarkerFocused
        {
            get
            {
                return _isMarkerFocused;
            }
            set
            {
                var oldValue = IsMarkerFocused;
                var isNewIsMarkerFocusedValue = (value != IsMarkerFocused);

                _isMarkerFocused = value;
                if (oldValue != IsMarkerFocused)
                {
                    UpdateView(isNewIsMarkerFocusedValue);
                }
            }
        }

        /// <summary>
        /// Maps the bound image name to a drawable resource id through IconImageNameHelper and
        /// shows it; needs _billInspectorImageView, which OnCreateView finds before bindings are
        /// applied.
        /// </summary>
        public string SelectedBillImage
        {
            get
            {
                return _selectedBillImage;
            }
            set
            {
                _selectedBillImage = value;
                _billInspectorImageView.SetImageResource(
                    IconImageNameHelper.GetResourceIdForUnderstandYourBillPDF(_selectedBillImage));
            }
        }

        /// <summary>
        /// On a real change, scrolls the pager smoothly to the page and writes the index back into
        /// the view model; the equality check keeps an unchanged value from re-scrolling or
        /// re-writing.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return _currentPageIndex;
            }
            set
            {
                var oldValue = CurrentPageIndex;

                _currentPageIndex = value;
                if (oldValue != CurrentPageIndex)
                {
                    _pager.SetCurrentItem(CurrentPageIndex, true);
                    (ViewModel as BillInspectorViewModel).CurrentPageIndex = CurrentPageIndex;
                }
            }
        }

        /// <summary>
        /// Redraws only when a marker was already selected and a different one is chosen, which is
        /// moving between markers while focused; UpdateView(false) then shifts the bill without
        /// zooming. A first selection from null is left to the IsMarkerFocused change, and when
        /// unfocused UpdateView(false) does nothing.
        /// </summary>
        public BillMarkerViewModel SelectedMarker
        {
            get
            {
                return _selectedMarker;
            }
            set
            {
                var oldValue = SelectedMarker;

                _selectedMarker = value;

                if (oldValue != null && oldValue != SelectedMarker)
                {
                    UpdateView(false);
                }
            }
        }

        /// <summary>
        /// Swiping in the pager is turned off for as long as the view model reports an animation in
        /// progress.
        /// </summary>
        public bool IsAnimating
        {
            get
            {
                return _isAnimating;
            }
            set
            {
                _isAnimating = value;
                _pager.IsPagingEnabled = !IsAnimating;
            }
        }


        /// <summary>
        /// Builds a new command on each read; this and HidePagerFinishedCommand both just run the
        /// view model's AnimationFinishedCommand, so the view model is told when either pager
        /// animation ends.
        /// </summary>
        public IMvxCommand ShowPagerFinishedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    (ViewModel as BillInspectorViewModel).AnimationFinishedCommand.Execute();
                });
            }
        }

        public IMvxCommand HidePagerFinishedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    (ViewModel as BillInspectorViewModel).AnimationFinishedCommand.Execute();
                });
            }
        }

        /// <summary>
        /// Finds the views, styles them, wires the pager, indicator and animations, and applies
        /// bindings last, because bound setters such as SelectedBillImage and IsAnimating touch
        /// views found above.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.BillInspectorView, container, false);
            // 37 dp in pixels, e.g. density 3 gives 111 px per marker side.
            BillMarkerImageWidth = Resources.DisplayMetrics.Density * 37;
            _hasHadGlobalLayout = false;

            _containerLayout = view.FindViewById<RelativeLayout>(Resource.Id.understandingYourBillInspector_rl);

            var seperatorY = view.FindViewById<View>(Resource.Id.seperatorY);
            _pagerLayout = view.FindViewById<LinearLayout>(Resource.Id.viewPagerLayout);
            _pager = view.FindViewById<BillInspectorViewPager>(Resource.Id.bill_inspector_pager);

            _billInspectorImageView = view.FindViewById<ImageView>(Resource.Id.understandingYourBill_imageView);
            _billLayout = view.FindViewById<LinearLayout>(Resource.Id.billLayout);
            _billMarkersLayout = view.FindViewById<RelativeLayout>(Resource.Id.understandingYourBill_rl);

            _descriptionLayout = view.FindViewById<LinearLayout>(Resource.Id.descriptionLayout);
            var descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTv);
            var descriptionButtonBack = view.FindViewById<View>(Resource.Id.descriptionButtonBack);
            var descriptionButtonNext = view.FindViewById<View>(Resource.Id.descriptionButtonNext);

            _descriptionLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            descriptionTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

            descriptionTextView.Typeface = Typeface.CreateFromAsset (Activity.Assets, FontHelper.LightFontFile);

            // The listener receives this fragment, so pager swipes can be reported back to it.
            _pager.AddOnPageChangeListener(new BillInspectorOnPageChangeListener(this));

            CustomCirclePageIndicator indicator = (CustomCirclePageIndicator) view.FindViewById(Resource.Id.pager_indicator);
            indicator.SetViewPager(_pager);
            indicator.SetPageColor(CoreColorConverter.GetColor(ColorConstants.UnderstandingYourBillCirclePageIndicatorSelected));
            indicator.SetFillColor(CoreColorConverter.GetColor(ColorConstants.UnderstandingYourBillCirclePageIndicatorUnselected));

            // Registered so markers are placed only after measurement; OnGlobalLayout removes it
            // once the container has a width.
            _containerLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            // Pager animations are built once and reused on every focus change; the up animation
            // shows the pager and the down one hides it, each ending by running the matching
            // finished command.
            _pagerUpAnimation = new BillInspectorPagerAnimation(_pagerLayout, false)
            {
                Duration = NumberConstants.BillInspector.PagerDisplayAnimation
            };
            _pagerUpAnimation.SetAnimationListener(new AnimationListener(ShowPagerFinishedCommand));

            _pagerDownAnimation = new BillInspectorPagerAnimation(_pagerLayout, true)
            {
                Duration = NumberConstants.BillInspector.PagerDisplayAnimation
            };
            _pagerDownAnimation.SetAnimationListener(new AnimationListener(HidePagerFinishedCommand));

            seperatorY.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            // Binding targets on the fragment go through the property setters above, so each bound
            // value change runs their view updates.
            var bindingSet = this.CreateBindingSet<BillInspectorView, BillInspectorViewModel>();
            bindingSet.Bind().For(v => v.BillMarkers).To(vm => vm.BillMarkers);
            bindingSet.Bind().For(v => v.IsMarkerFocused).To(vm => vm.IsMarkerFocused);
            bindingSet.Bind().For(v => v.SelectedMarker).To(vm => vm.SelectedMarker);
            bindingSet.Bind().For(v => v.SelectedMarker).To(vm => vm.SelectedMarker);
            bindingSet.Bind(descriptionTextView).To(vm => vm.Description);
            bindingSet.Bind().For(v => v.IsAnimating).To(vm => vm.IsAnimating);
            bindingSet.Bind().For(v => v.CurrentPageIndex).To(vm => vm.CurrentPageIndex);
            bindingSet.Bind().For(v => v.SelectedBillImage).To(vm => vm.SelectedBillImage);
            bindingSet.Bind(descriptionButtonBack).For("Click").To(vm => vm.MoveToPreviousPageCommand);
            bindingSet.Bind(descriptionButtonNext).For("Click").To(vm => vm.MoveToNextPageCommand);
            
            bindingSet.Apply();
            return view;
        }

        /// <summary>
        /// Creates one ImageView per marker only when markers exist and layout has happened,
        /// because GetMappedMarkerPoint needs the measured sizes of the image view and the markers
        /// layout.
        /// </summary>
        private void AddMarkers()
        {
            if (BillMarkers != null && BillMarkers.Length > 0 && _hasHadGlobalLayout)
            {
                _billMarkersTuples = new List<Tuple<BillMarkerViewModel, ImageView>>();
                // Each foreach iteration has its own marker variable, so every click handler sends
                // its own marker to MarkerSelectedCommand.
                foreach (BillMarkerViewModel marker in BillMarkers)
                {
                    var imageView = new ImageView(Activity);
                    imageView.SetImageResource(Resource.Drawable.marker_small);
                    imageView.Click += (sender, e) =>
                    {
                        (ViewModel as BillInspectorViewModel).MarkerSelectedCommand.Execute(marker);
                    };
                    imageView.SetScaleType(ImageView.ScaleType.Center);
                    _billMarkersLayout.AddView(imageView);

                    // Marker coordinates are mapped to pixels inside the displayed bill and
                    // applied as translation; the layout rules below pin the view to the top-left
                    // corner, so the translation is the offset from the layout's origin.
                    var point = GetMappedMarkerPoint(_billMarkersLayout, _billInspectorImageView, marker.X, marker.Y);
                    imageView.TranslationX = point.X;
                    imageView.TranslationY = point.Y;

                    var layoutParams = new RelativeLayout.LayoutParams((int)BillMarkerImageWidth, (int)BillMarkerImageWidth);
                    layoutParams.AddRule(LayoutRules.AlignParentTop);
                    layoutParams.AddRule(LayoutRules.AlignParentLeft);
                    imageView.LayoutParameters = layoutParams;
                    _billMarkersTuples.Add(new Tuple<BillMarkerViewModel, ImageView>(marker, imageView));

                    // Each marker fades in over one second as it is placed.
                    var alphaAnimation = new ViewAlphaAnimation(imageView, true) { Duration = 1000 };
                    imageView.Animation = alphaAnimation;
                    imageView.StartAnimation(alphaAnimation);
                }

                
                
                // Keeps three description pages on each side of the current one alive, so nearby
                // pages need not be rebuilt on swipe.
                _pager.OffscreenPageLimit = 3;

                // The adapter gets the same marker array, so page index and marker index match;
                // UpdateView relies on this when it scrolls to the selected marker.
                _pagerAdapter = new BillMarkerDescriptionPagerAdapter(Activity, ChildFragmentManager, BillMarkers);
                _pager.Adapter = _pagerAdapter;
            }
        }

        /// <summary>
        /// Content size times the marker fraction, plus the letterbox offset, minus half a marker.
        /// Example: view 1000x800, drawable 500x500, layout 1000 wide and 800 high, density 2:
        /// content 800x800, X offset 100, Y offset 0, so marker (0.5, 0.5) lands at (100+400-37,
        /// 0+400-37) = (463, 363).
        /// </summary>
        public static Point GetMappedMarkerPoint(View layout, ImageView imageView, float markerX, float markerY)
        {
            var imageViewContentPoint = GetImageViewContentPoint(imageView);

            return new Point((int)(GetMarkerXOffset(layout, imageView) + (imageViewContentPoint.X * markerX) - (BillMarkerImageWidth / 2)),
                             (int)(GetMarkerYOffset(layout, imageView) + (imageViewContentPoint.Y * markerY) - (BillMarkerImageWidth / 2)));
        }

        /// <summary>
        /// Adds half of the empty horizontal space beside the scaled image when the content is
        /// narrower than the layout; e.g. view width 1000 with content 800 gives 100. Otherwise the
        /// offset is 0.
        /// </summary>
        public static int GetMarkerXOffset(View layout, ImageView imageView)
        {
            var imageViewContentPoint = GetImageViewContentPoint(imageView);

            var markerXOffset = 0;

            if (imageViewContentPoint.X < layout.Width)
            {
                markerXOffset = (imageView.Width - imageViewContentPoint.X) / 2;
            }

            return markerXOffset;
        }

        /// <summary>
        /// Vertical counterpart of GetMarkerXOffset: half the empty space above and below the
        /// content when it is shorter than the layout, else 0.
        /// </summary>
        static int GetMarkerYOffset(View layout, ImageView imageView)
        {
            var imageViewContentPoint = GetImageViewContentPoint(imageView);

            var markerYOffset = 0;

            if (imageViewContentPoint.Y < layout.Height)
            {
                markerYOffset = (imageView.Height - imageViewContentPoint.Y) / 2;
            }

            return markerYOffset;
        }

        /// <summary>
        /// Size of the drawable scaled to fit inside the view while keeping its aspect ratio.
        /// Aspect ratios are compared by cross-multiplying integers; when the view is relatively
        /// wider, height fills and width scales. Example: view 1000x800, drawable 500x1000: 800*500
        /// &lt;= 1000*1000, so width = 500*800/1000 = 400 and height = 800. Integer division drops
        /// fractions.
        /// </summary>
        static Point GetImageViewContentPoint(ImageView imageView)
        {
            var imageViewHeight = imageView.Height;
            var imageViewWidth = imageView.Width;
            var drawablePixelHeight = imageView.Drawable.IntrinsicHeight;
            var drawablePixelWidth = imageView.Drawable.IntrinsicWidth;
            int width;
            int height;

            if ((imageViewHeight * drawablePixelWidth) <= (imageViewWidth * drawablePixelHeight))
            {
                width = (drawablePixelWidth * imageViewHeight) / drawablePixelHeight;
                height = imageViewHeight;
            }
            else
            {
                height = (drawablePixelHeight * imageViewWidth) / drawablePixelWidth;
                width = imageViewWidth;
            }

            return new Point(width, height);
        }

        /// <summary>
        /// Four cases: focused and animated zooms in, shows the pager and isolates the selected
        /// marker; focused without animation shifts to a newly selected marker; unfocused and
        /// animated reverses the zoom and brings every marker back; unfocused without animation
        /// does nothing.
        /// </summary>
        void UpdateView(bool animatePager)
        {
            if (IsMarkerFocused)
            {
                if (animatePager)
                {
                    // All parts are gathered into one set sharing an interpolator, so zoom, shift,
                    // pager and marker motion start together.
                    var animationSet = new AnimationSet(shareInterpolator: true);
                    var zoomInAnimation = new BillLayoutZoomAnimation(_billLayout, 1, ZoomedInScale)
                    {
                        Duration = NumberConstants.BillInspector.BillInspectorZoom
                    };
                    _billLayout.Animation = zoomInAnimation;
                    animationSet.AddAnimation(zoomInAnimation);

                    // Moves the markers layout towards the selected marker's SelectedX/SelectedY,
                    // passing the pager height so the target is computed against the space the
                    // pager will leave.
                    var translateAnimation = new BillLayoutTranslationAnimation(_billMarkersLayout, false, true, SelectedMarker.SelectedX, SelectedMarker.SelectedY, _pagerLayout.Height)
                    {
                        Duration = 500
                    };
                    _billMarkersLayout.Animation = translateAnimation;
                    animationSet.AddAnimation(translateAnimation);


                    SetupDisplayPagerAnimated();
                    animationSet.AddAnimation(_pagerUpAnimation);

                    _descriptionLayout.Visibility = ViewStates.Gone;

                    // Scrolls to the selected marker's position in BillMarkers, which is also its
                    // page in the adapter.
                    _pager.SetCurrentItem(BillMarkers.ToList().IndexOf(SelectedMarker), true);

                    // Uses each marker's IsSelected flag, not a comparison with SelectedMarker:
                    // the selected one gets the highlighted icon and moves between its X/Y and
                    // SelectedX/SelectedY points, and the rest are hidden.
                    foreach (var billMarker in _billMarkersTuples)
                    {
                        var marker = billMarker.Item1;
                        var imageView = billMarker.Item2;

                        if (marker.IsSelected)
                        {
                            imageView.SetImageResource(Resource.Drawable.marker_small_selected);

                            var markerAnimation = new BillMarkerTranslationAnimation(markerImageView: imageView,
                                                                                     mainImageView: _billInspectorImageView,
                                                                                     markersLayout: _billMarkersLayout,
                                                                                     fromX: marker.SelectedX,
                                                                                     fromY: marker.SelectedY,
                                                                                     translatingFromMarkerToSelected: true,
                                                                                     toX: marker.X,
                                                                                     toY: marker.Y)
                            {
                                Duration = 500
                            };
                            imageView.Animation = markerAnimation;
                            animationSet.AddAnimation(markerAnimation);
                        }
                        else
                        {
                            imageView.Visibility = ViewStates.Invisible;
                        }
                    }

                    animationSet.Start();
                }
                else
                {
                    if (SelectedMarker != null)
                    {
                        // Marker switch without zoom: only the markers layout moves, and its end
                        // runs ShowPagerFinishedCommand, so the view model is told when this move
                        // finishes too.
                        var translateAnimation = new BillLayoutTranslationAnimation(_billMarkersLayout, false, false, SelectedMarker.SelectedX, SelectedMarker.SelectedY, _pagerLayout.Height)
                        {
                            Duration = 500
                        };
                        translateAnimation.SetAnimationListener(new AnimationListener(ShowPagerFinishedCommand));
                        _billMarkersLayout.Animation = translateAnimation;
                        _billMarkersLayout.StartAnimation(translateAnimation);

                        foreach (var billMarker in _billMarkersTuples)
                        {
                            var marker = billMarker.Item1;
                            var imageView = billMarker.Item2;

                            // The selected marker is shown and placed at once at its
                            // SelectedX/SelectedY point; other markers still showing are reset to
                            // the plain icon and hidden.
                            if (marker.IsSelected)
                            {
                                imageView.SetImageResource(Resource.Drawable.marker_small_selected);
                                imageView.Visibility = ViewStates.Visible;
                                var point = GetMappedMarkerPoint(_billMarkersLayout, _billInspectorImageView, marker.SelectedX, marker.SelectedY);
                                imageView.TranslationX = point.X;
                                imageView.TranslationY = point.Y;
                            }
                            else if (imageView.Alpha > 0)
                            {
                                imageView.SetImageResource(Resource.Drawable.marker_small);
                                imageView.Visibility = ViewStates.Invisible;
                            }
                        }
                    }
                }
            }
            else
            {
                if (animatePager)
                {
                    var animationSet = new AnimationSet(shareInterpolator: true);
                    // Reverses the focus zoom from ZoomedInScale back to 1 and moves the markers
                    // layout back to offset 0,0.
                    var scaleDownAnimation = new BillLayoutZoomAnimation(_billLayout, ZoomedInScale, 1)
                    {
                        Duration = NumberConstants.BillInspector.BillInspectorZoom
                    };

                    _billLayout.Animation = scaleDownAnimation;
                    animationSet.AddAnimation(scaleDownAnimation);

                    var translateAnimation = new BillLayoutTranslationAnimation(_billMarkersLayout, true, true, 0, 0, _pagerLayout.Height)
                    {
                        Duration = 500
                    };
                    _billMarkersLayout.Animation = translateAnimation;
                    animationSet.AddAnimation(translateAnimation);

                    // Pager slides down while the description area returns.
                    SetupHidePagerAnimated();
                    animationSet.AddAnimation(_pagerDownAnimation);
                    _descriptionLayout.Visibility = ViewStates.Visible;

                    // Every marker, hidden or not, is reset to the plain icon, made visible and
                    // moved between its SelectedX/SelectedY and X/Y points.
                    foreach (var billMarker in _billMarkersTuples)
                    {
                        var marker = billMarker.Item1;
                        var imageView = billMarker.Item2;

                        var markerAnimation = new BillMarkerTranslationAnimation(markerImageView: imageView,
                                                                                     mainImageView: _billInspectorImageView,
                                                                                     markersLayout: _billMarkersLayout,
                                                                                     fromX: marker.X,
                                                                                     fromY: marker.Y,
                                                                                     translatingFromMarkerToSelected: false,
                                                                                     toX: marker.SelectedX,
                                                                                     toY: marker.SelectedY)
                        {
                            Duration = 500
                        };
                        imageView.Animation = markerAnimation;
                        animationSet.AddAnimation(markerAnimation);
                        imageView.SetImageResource(Resource.Drawable.marker_small);
                        imageView.Visibility = ViewStates.Visible;
                    }

                    animationSet.Start();
                }
            }
        }

        /// <summary>
        /// Makes the pager visible and attaches the up animation, only once layout has happened;
        /// UpdateView adds the same animation to its set.
        /// </summary>
        private void SetupDisplayPagerAnimated()
        {
            if (_hasHadGlobalLayout)
            {
                _pagerLayout.Visibility = ViewStates.Visible;
                _pagerLayout.Animation = _pagerUpAnimation;
            }
        }

        /// <summary>
        /// Only attaches the down animation; visibility is not changed here.
        /// </summary>
        private void SetupHidePagerAnimated()
        {
            if (_hasHadGlobalLayout)
            {
                _pagerLayout.Animation = _pagerDownAnimation;
            }
        }

        /// <summary>
        /// Layout passes can arrive before the container is measured, so width 0 is ignored. On the
        /// first pass with a width, the flag is set and the listener removed so later passes don't
        /// add markers again; then AddMarkers places markers using the measured sizes.
        /// </summary>
        public void OnGlobalLayout()
        {
            if (_containerLayout.Width > 0)
            {
                _hasHadGlobalLayout = true;
                _containerLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                AddMarkers();
            }
        }
        #endregion
    }
}
