// Stand-in for Google Play services (Xamarin.GooglePlayServices.Base / Maps / Tasks): Play services report available.
// A MapFragment shows its map in a MapView (nothing is drawn) and hands it to GetMapAsync's callback on the main thread;
// the map keeps its markers and listeners, so that the phone can tap a marker (GoogleMap.ClickMarker). A task is
// complete when it is made; AsAsync gives its result.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        /// <summary>
        /// Always Success whatever the context, where Google Play services reports the device's
        /// actual status.
        /// </summary>
        public virtual int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public virtual bool IsUserResolvableError(int errorCode) => false;
    }
}

namespace Android.Gms.Tasks
{
    public abstract class Task : Java.Lang.Object
    {
        public abstract bool IsComplete { get; }
        public abstract Java.Lang.Object Result { get; }
    }

    internal sealed class CompletedTask : Task
    {
        readonly Java.Lang.Object _result;
        public CompletedTask(Java.Lang.Object result) { _result = result; }
        public override bool IsComplete => true;
        public override Java.Lang.Object Result => _result;
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static System.Threading.Tasks.Task<TResult> AsAsync<TResult>(this Android.Gms.Tasks.Task task) where TResult : Java.Lang.Object
            => System.Threading.Tasks.Task.FromResult((TResult)task.Result);
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class GoogleMapOptions : Java.Lang.Object
    {
        public GoogleMapOptions InvokeMapType(int mapType) => this;
        public GoogleMapOptions InvokeZoomControlsEnabled(bool enabled) => this;
        public GoogleMapOptions InvokeCompassEnabled(bool enabled) => this;
    }

    public class MapFragment : Android.App.Fragment
    {
        readonly GoogleMap _map = new GoogleMap();

        /// <summary>
        /// The options are ignored; the map keeps its defaults.
        /// </summary>
        public static MapFragment NewInstance(GoogleMapOptions options) => new MapFragment();

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
            => new MapView(inflater.Context) { Map = _map };

        public void GetMapAsync(IOnMapReadyCallback callback) => Android.App.ActivityThread.Post(() => callback.OnMapReady(_map));
    }

    public class MapView : Android.Widget.FrameLayout
    {
        public MapView(Context context) : base(context) { }

        /// <summary>Not in Google Maps: the map this view shows.</summary>
        public GoogleMap Map { get; internal set; }
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(CameraPosition position) { Position = position; }
        internal CameraPosition Position { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(cameraPosition);
    }

    public sealed class Projection : Java.Lang.Object
    {
        internal Projection(LatLng center) { VisibleRegion = new VisibleRegion(new LatLngBounds(center, center)); }
        public VisibleRegion VisibleRegion { get; }
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        readonly List<Marker> _markers = new List<Marker>();
        CameraPosition _camera = new CameraPosition(new LatLng(0, 0), 0);
        IOnMarkerClickListener _markerClickListener;
        int _markersAdded;

        /// <summary>
        /// The visible region here is a single point at the camera target, unlike Google Maps,
        /// whose region covers the area shown on screen.
        /// </summary>
        public Projection Projection => new Projection(_camera.Target);

        public Marker AddMarker(MarkerOptions options)
        {
            // As in Google Maps, a marker's id is never given again on that map, even after Clear.
            var marker = new Marker("m" + _markersAdded++, options.Position);
            _markers.Add(marker);
            return marker;
        }

        public void Clear() => _markers.Clear();
        public void MoveCamera(CameraUpdate update) => _camera = update.Position;
        /// <summary>
        /// The camera jumps at once and OnFinish runs before this returns; Google Maps animates and
        /// calls OnFinish when the animation ends.
        /// </summary>
        public void AnimateCamera(CameraUpdate update, ICancelableCallback callback) { _camera = update.Position; callback?.OnFinish(); }
        /// <summary>
        /// Both zoom preferences are ignored in this stub.
        /// </summary>
        public void SetMinZoomPreference(float minZoomPreference) { }
        public void SetMaxZoomPreference(float maxZoomPreference) { }
        public void SetOnMarkerClickListener(IOnMarkerClickListener listener) => _markerClickListener = listener;

        /// <summary>Not in Google Maps: the markers on the map, in the order added.</summary>
        public IReadOnlyList<Marker> Markers => _markers.ToArray();

        /// <summary>Not in Google Maps: the user taps a marker; the app's marker-click listener gets it.</summary>
        public void ClickMarker(Marker marker) => _markerClickListener?.OnMarkerClick(marker);
        /// <summary>
        /// The listener is not kept, so OnCameraMove is never called here, unlike Google Maps,
        /// which calls it while the camera moves.
        /// </summary>
        public void SetOnCameraMoveListener(IOnCameraMoveListener listener) { }

        public interface IOnMarkerClickListener
        {
            bool OnMarkerClick(Marker marker);
        }

        public interface IOnCameraMoveListener
        {
            void OnCameraMove();
        }

        public interface ICancelableCallback
        {
            void OnCancel();
            void OnFinish();
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public sealed class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);
    }

    public sealed class VisibleRegion : Java.Lang.Object
    {
        public VisibleRegion(LatLngBounds bounds) { LatLngBounds = bounds; }
        public LatLngBounds LatLngBounds { get; }
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }

        public sealed class Builder : Java.Lang.Object
        {
            LatLng _target = new LatLng(0, 0);
            float _zoom;
            public Builder Target(LatLng location) { _target = location; return this; }
            public Builder Zoom(float zoom) { _zoom = zoom; return this; }
            public CameraPosition Build() => new CameraPosition(_target, _zoom);
        }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor();
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position { get; private set; }
        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor iconDescriptor) => this;
    }

    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(string id, LatLng position) { Id = id; Position = position; }
        public string Id { get; }
        public LatLng Position { get; }
    }
}
