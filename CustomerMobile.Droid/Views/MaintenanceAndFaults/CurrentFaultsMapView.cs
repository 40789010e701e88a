/*
 * Shows current faults as icon markers on a Google map, with four filter buttons whose images
 * follow the view model's selected filter. OnCreateView inflates the layout, reuses or adds a map
 * fragment tagged "map", requests the map asynchronously and binds the fault list, the filter and
 * the button clicks to the view model. Pins can be drawn only once both the map and the fault list
 * exist, so RefreshPins is called from the CurrentFaults setter and from OnMapReady, whichever
 * comes last. A marker tap runs a command looked up by marker id. When a camera move takes the
 * view centre outside a latitude/longitude box, the camera animates back to the starting position,
 * and a flag blocks overlapping resets.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using MvvmCross.Platforms.Android.Views.Fragments;
using Android.Gms.Maps;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using Android.Gms.Maps.Model;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Commands;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Models.MaintenanceAndFaults;

namespace CustomerMobile.Droid.Views.MaintenanceAndFaults
{
    [Register("CurrentFaultsMapView")]
    public class CurrentFaultsMapView : MvxFragment, IOnMapReadyCallback, GoogleMap.IOnMarkerClickListener, GoogleMap.IOnCameraMoveListener, GoogleMap.ICancelableCallback
    {
        private MapFragment _mapFragment;
        private GoogleMap _map;
        /// <summary>
        /// Set when a reset animation starts in OnCameraMove and cleared in OnCancel or OnFinish,
        /// so the repeated move events during the animation do not start another one.
        /// </summary>
        private bool _isCurrentlyResettingCamera;

        private ImageView _filterAllImageView;
        private ImageView _filterPowerImageView;
        private ImageView _filterPhoneAndInternetImageView;
        private ImageView _filterGasImageView;

        /// <summary>
        /// Keyed by the Id of each marker added in RefreshPins; the command calls the view model's
        /// FaultPinSelected with that marker's fault.
        /// </summary>
        private Dictionary<string, IMvxCommand> _markerActionDictionary;

        private CurrentFaultsResponse[] _currentFaults;
        public CurrentFaultsResponse[] CurrentFaults
        {
            get { return _currentFaults; }
            set
            {
                _currentFaults = value;
                // Assigned by the binding; the redraw does nothing until OnMapReady has stored the
                // map.
                RefreshPins();
            }
        }

        private FilterType _selectedFilterType;
        public FilterType SelectedFilterType
        {
            get { return _selectedFilterType; }
            set
            {
                // The old value is read before it is overwritten so UpdateFilterImages knows which
                // button to switch back to unselected.
                var previousSelectedFilter = SelectedFilterType;
                _selectedFilterType = value;
                UpdateFilterImages(previousSelectedFilter);
            }
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.fragment_current_faults_map_view, container, false);

            // Created before GetMapAsync, because RefreshPins writes to it once the map is ready.
            _markerActionDictionary = new Dictionary<string, IMvxCommand>();
            _isCurrentlyResettingCamera = false;

            var mapFilterTitleTextView = view.FindViewById<TextView>(Resource.Id.mapFilterTitleTextView);
            _filterAllImageView = view.FindViewById<ImageView>(Resource.Id.filterAllImageView);
            _filterPowerImageView = view.FindViewById<ImageView>(Resource.Id.filterPowerImageView);
            _filterPhoneAndInternetImageView = view.FindViewById<ImageView>(Resource.Id.filterPhoneAndInternetImageView);
            _filterGasImageView = view.FindViewById<ImageView>(Resource.Id.filterGasImageView);

            mapFilterTitleTextView.Typeface = Android.Graphics.Typeface.CreateFromAsset(Context.Assets, FontHelper.LightFontFile);
            mapFilterTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderText));

            // Every button starts unselected; UpdateFilterImages swaps in a selected image only
            // when the bound filter differs from the previous value.
            _filterAllImageView.SetImageResource(Resource.Drawable.filter_all_unselected_img);
            _filterPowerImageView.SetImageResource(Resource.Drawable.filter_power_unselected_img);
            _filterPhoneAndInternetImageView.SetImageResource(Resource.Drawable.filter_phone_and_internet_unselected_img);
            _filterGasImageView.SetImageResource(Resource.Drawable.filter_gas_unselected_img);

            // The fragment is looked up by tag in the activity's fragment manager, so a recreated
            // view reuses the existing map fragment instead of adding a second one.
            _mapFragment = ((Activity)Context).FragmentManager.FindFragmentByTag("map") as MapFragment;
            if (_mapFragment == null)
            {
                // Zoom controls are disabled and the compass is enabled for a newly created map.
                var mapOptions = new GoogleMapOptions().InvokeMapType(1).InvokeZoomControlsEnabled(false).InvokeCompassEnabled(true);

                var fragmentTransaction = ((Activity)Context).FragmentManager.BeginTransaction();
                _mapFragment = MapFragment.NewInstance(mapOptions);
                fragmentTransaction.Add(Resource.Id.mapFrameLayout, _mapFragment, "map");
                fragmentTransaction.Commit();
            }

            // The map reaches OnMapReady later, possibly after the bindings below have already set
            // CurrentFaults.
            _mapFragment.GetMapAsync(this);

            var bindingSet = this.CreateBindingSet<CurrentFaultsMapView, CurrentFaultsMapViewModel>();
            bindingSet.Bind(mapFilterTitleTextView).To(vm => vm.FilterTitle);

            // The fragment itself is a binding target, so the view model's values arrive through
            // the property setters above.
            bindingSet.Bind(this).For(v => v.CurrentFaults).To(vm => vm.CurrentFaultsDisplayList);
            bindingSet.Bind(this).For(v => v.SelectedFilterType).To(vm => vm.SelectedFilterType);

            bindingSet.Bind(_filterAllImageView).For("Click").To(vm => vm.FilterAllSelectedCommand);
            bindingSet.Bind(_filterPowerImageView).For("Click").To(vm => vm.FilterPowerSelectedCommand);
            bindingSet.Bind(_filterPhoneAndInternetImageView).For("Click").To(vm => vm.FilterPhoneAndInternetSelectedCommand);
            bindingSet.Bind(_filterGasImageView).For("Click").To(vm => vm.FilterGasSelectedCommand);

            // Applying the bindings pushes the current view model values, which runs the
            // CurrentFaults and SelectedFilterType setters.
            bindingSet.Apply();

            return view;
        }

        public void OnMapReady(GoogleMap map)
        {
            _map = map;
            _map.SetOnMarkerClickListener(this);
            _map.SetOnCameraMoveListener(this);

            // The camera starts at the configured centre at zoom 5, and zoom is then limited to
            // the range 5 to 10.
            var cameraPosition = new CameraPosition.Builder().Target(new LatLng(NumberConstants.Map.NzCenterLatitude, NumberConstants.Map.NzCenterLongitude)).Zoom(5).Build();
            _map.MoveCamera(CameraUpdateFactory.NewCameraPosition(cameraPosition));
            _map.SetMinZoomPreference(5);
            _map.SetMaxZoomPreference(10);

            // Draws any faults that were bound before the map became available.
            RefreshPins();
        }

        public void RefreshPins()
        {
            if (_map != null && CurrentFaults != null)
            {
                // Removes every existing marker so a new list replaces the pins instead of adding
                // to them.
                _map.Clear();

                foreach (var fault in CurrentFaults)
                {
                    var marker = new MarkerOptions();
                    // Both coordinates are nullable and read with .Value, so a fault missing
                    // either one throws InvalidOperationException and ends the loop.
                    marker.SetPosition(new LatLng(fault.MapDetails.Latitude.Value, fault.MapDetails.Longitute.Value));
                    marker.SetIcon(BitmapDescriptorFactory.FromResource(IconImageNameHelper.GetResourceIdForMapMarkerIcon(fault.Marker)));
                    var thisMarker = _map.AddMarker(marker);

                    // Each loop pass captures its own fault, so every command refers to the fault
                    // of its marker; Dictionary.Add throws if the same marker Id is already a key.
                    _markerActionDictionary.Add(thisMarker.Id, new MvxCommand(() => ((CurrentFaultsMapViewModel)ViewModel).FaultPinSelected(fault)));
                }
            }
        }
        /// <summary>
        /// Returning true consumes the click, so the map's default marker handling (centring the
        /// camera and showing an info window) does not run.
        /// </summary>
        public bool OnMarkerClick(Marker marker)
        {
            // A marker Id with no entry leaves action null, and the tap then does nothing.
            _markerActionDictionary.TryGetValue(marker.Id, out IMvxCommand action);

            if (action != null && action.CanExecute())
            {
                action.Execute();
            }

            return true;
        }

        private void UpdateFilterImages(FilterType previousSelectedFilter)
        {
            // Only one button changes in each direction; for example, going from Power to Gas
            // restores the unselected Power image and shows the selected Gas image.
            if (previousSelectedFilter != SelectedFilterType)
            {
                switch (previousSelectedFilter)
                {
                    case FilterType.All:
                        _filterAllImageView.SetImageResource(Resource.Drawable.filter_all_unselected_img);
                        break;
                    case FilterType.Power:
                        _filterPowerImageView.SetImageResource(Resource.Drawable.filter_power_unselected_img);
                        break;
                    case FilterType.PhoneAndInternet:
                        _filterPhoneAndInternetImageView.SetImageResource(Resource.Drawable.filter_phone_and_internet_unselected_img);
                        break;
                    case FilterType.Gas:
                        _filterGasImageView.SetImageResource(Resource.Drawable.filter_gas_unselected_img);
                        break;
                }

                switch (SelectedFilterType)
                {
                    case FilterType.All:
                        _filterAllImageView.SetImageResource(Resource.Drawable.filter_all_selected_img);
                        break;
                    case FilterType.Power:
                        _filterPowerImageView.SetImageResource(Resource.Drawable.filter_power_selected_img);
                        break;
                    case FilterType.PhoneAndInternet:
                        _filterPhoneAndInternetImageView.SetImageResource(Resource.Drawable.filter_phone_and_internet_selected_img);
                        break;
                    case FilterType.Gas:
                        _filterGasImageView.SetImageResource(Resource.Drawable.filter_gas_selected_img);
                        break;
                }
            }
        }

        /// <summary>
        /// Called repeatedly while the user pans or zooms and while an animation moves the camera.
        /// </summary>
        public void OnCameraMove()
        {
            var shouldResetCamera = false;
            // Only the centre of the visible bounds is tested, not its edges.
            var visibleRegion = _map.Projection.VisibleRegion.LatLngBounds;

            // Latitude and longitude are checked separately, so the centre leaving the box along
            // either axis is enough to trigger a reset.
            if (visibleRegion.Center.Latitude > NumberConstants.Map.NzTopRightBoxLatitude)
            {
                shouldResetCamera = true;
            }
            else if (visibleRegion.Center.Latitude < NumberConstants.Map.NzBottomLeftBoxLatitude)
            {
                shouldResetCamera = true;
            }
            if (visibleRegion.Center.Longitude > NumberConstants.Map.NzTopRightBoxLongitude)
            {
                shouldResetCamera = true;
            }
            else if (visibleRegion.Center.Longitude < NumberConstants.Map.NzBottomLeftBoxLongitude)
            {
                shouldResetCamera = true;
            }

            // During a reset the centre can still be outside the box on the next few moves; the
            // flag makes those calls skip starting another animation.
            if (shouldResetCamera && !_isCurrentlyResettingCamera)
            {
                _isCurrentlyResettingCamera = true;
                var cameraPosition = new CameraPosition.Builder().Target(new LatLng(NumberConstants.Map.NzCenterLatitude, NumberConstants.Map.NzCenterLongitude)).Zoom(5).Build();
                // Passing this as the callback makes the map call OnFinish or OnCancel when the
                // animation ends.
                _map.AnimateCamera(CameraUpdateFactory.NewCameraPosition(cameraPosition), this);
            }
        }

        /// <summary>
        /// A cancelled reset, for example one interrupted by a new gesture, clears the flag so a
        /// later move outside the box can start another reset.
        /// </summary>
        public void OnCancel()
        {
            _isCurrentlyResettingCamera = false;
        }

        public void OnFinish()
        {
            // Clears the flag once the camera has returned to the centre, allowing the next reset.
            _isCurrentlyResettingCamera = false;
        }
    }
}
