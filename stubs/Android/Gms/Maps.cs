// Stand-in for the Android host (Android.Gms.Maps, Android.Gms.Maps.Model): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public partial interface IOnMapReadyCallback : Android.Runtime.IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public partial interface IOnStreetViewPanoramaReadyCallback : Android.Runtime.IJavaObject
    {
        void OnStreetViewPanoramaReady(StreetViewPanorama panorama);
    }

    /// <summary>A map: it records its markers, polylines and camera (the device prints them).</summary>
    public sealed partial class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNone = 0;
        public const int MapTypeNormal = 1;

        readonly List<Marker> markers = new List<Marker>();
        readonly List<Polyline> polylines = new List<Polyline>();

        internal GoogleMap() { }

        public int MapType { get; set; } = MapTypeNormal;
        /// <summary>
        /// Only stored in this stub; on a device, enabling it without location permission throws a
        /// SecurityException.
        /// </summary>
        public bool MyLocationEnabled { get; set; }
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2f, 0f, 0f);

        /// <summary>What the map shows, for the device's screen print.</summary>
        public IReadOnlyList<Marker> Markers => markers.Where(m => !m.Removed).ToList();
        public IReadOnlyList<Polyline> Polylines => polylines.Where(p => !p.Removed).ToList();

        public event EventHandler<CameraChangeEventArgs> CameraChange;
        public event EventHandler CameraIdle;
        public event EventHandler<CameraMoveStartedEventArgs> CameraMoveStarted;
        public event EventHandler<CircleClickEventArgs> CircleClick;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options);
            markers.Add(marker);
            return marker;
        }

        public Polyline AddPolyline(PolylineOptions options)
        {
            var polyline = new Polyline(options);
            polylines.Add(polyline);
            return polyline;
        }

        public void Clear()
        {
            foreach (var m in markers) m.Removed = true;
            foreach (var p in polylines) p.Removed = true;
            markers.Clear();
            polylines.Clear();
        }

        public void MoveCamera(CameraUpdate update) => ApplyCamera(update);
        public void AnimateCamera(CameraUpdate update) => ApplyCamera(update);

        // The camera lands at once; the listeners hear of it on the UI thread, as after a real move.
        void ApplyCamera(CameraUpdate update)
        {
            if (update == null) throw new Java.Lang.Exception("CameraUpdate must not be null");
            CameraPosition = update.Apply(CameraPosition);
            var position = CameraPosition;
            Android.App.ActivityHost.Post(() =>
            {
                CameraMoveStarted?.Invoke(this, new CameraMoveStartedEventArgs(CameraMoveStartedEventArgs.ReasonDeveloperAnimation));
                CameraChange?.Invoke(this, new CameraChangeEventArgs(position));
                CameraIdle?.Invoke(this, EventArgs.Empty);
            });
        }

        public partial class CameraChangeEventArgs : EventArgs
        {
            public CameraChangeEventArgs(CameraPosition position) { Position = position; }
            public CameraPosition Position { get; }
        }

        public partial class CameraMoveStartedEventArgs : EventArgs
        {
            internal const int ReasonGesture = 1, ReasonApiAnimation = 2, ReasonDeveloperAnimation = 3;
            public CameraMoveStartedEventArgs(int reason) { Reason = reason; }
            public int Reason { get; }
        }

        public partial class CircleClickEventArgs : EventArgs
        {
            public CircleClickEventArgs(Circle circle) { Circle = circle; }
            public Circle Circle { get; }
        }
    }

    public sealed partial class CameraUpdate : Java.Lang.Object
    {
        readonly Func<CameraPosition, CameraPosition> apply;
        internal CameraUpdate(Func<CameraPosition, CameraPosition> apply) { this.apply = apply; }
        internal CameraPosition Apply(CameraPosition current) => apply(current);
    }

    public sealed partial class CameraUpdateFactory : Java.Lang.Object
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(_ => cameraPosition);
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(c => new CameraPosition(latLng, zoom, c.Tilt, c.Bearing));
        /// <summary>
        /// The padding is ignored and the zoom comes from the span alone; the real update fits the
        /// bounds inside the map view's size minus the padding.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) =>
            new CameraUpdate(c => new CameraPosition(bounds.Center, ZoomToFit(bounds), 0f, 0f));

        // The zoom at which the bounds' larger span fills a 256-dp tile width.
        static float ZoomToFit(LatLngBounds bounds)
        {
            double latSpan = Math.Abs(bounds.Northeast.Latitude - bounds.Southwest.Latitude);
            double lngSpan = bounds.Northeast.Longitude - bounds.Southwest.Longitude;
            if (lngSpan < 0) lngSpan += 360;
            double span = Math.Max(latSpan * 2, lngSpan);
            if (span <= 0) return 21f;
            return (float)Math.Max(0, Math.Min(21, Math.Log(360 / span, 2)));
        }
    }

    /// <summary>A MapView: the lifecycle calls are forwarded by the app; GetMapAsync answers on the UI thread.</summary>
    public partial class MapView : Android.Widget.FrameLayout
    {
        public MapView(Context context) : base(context) { }
        public MapView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        GoogleMap map;
        /// <summary>The map this view shows once created (null before OnCreate), for the device's screen print.</summary>
        public GoogleMap Map => map;

        public void OnCreate(Bundle savedInstanceState) { map ??= new GoogleMap(); }
        /// <summary>
        /// The lifecycle calls other than OnCreate do nothing here; the real MapView pauses,
        /// resumes and releases its map through them.
        /// </summary>
        public void OnResume() { }
        public void OnPause() { }
        public void OnDestroy() { }
        public void OnLowMemory() { }
        public void OnSaveInstanceState(Bundle outState) { }

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            if (callback == null) throw new Java.Lang.Exception("callback must not be null.");
            Android.App.ActivityHost.Post(() =>
            {
                // As on a device, the map is only delivered after OnCreate was forwarded.
                if (map != null) callback.OnMapReady(map);
            });
        }
    }

    public partial class StreetViewPanoramaView : Android.Widget.FrameLayout
    {
        public StreetViewPanoramaView(Context context) : base(context) { }
        public StreetViewPanoramaView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        StreetViewPanorama panorama;
        /// <summary>The panorama this view shows once created (null before OnCreate), for the device's screen print.</summary>
        public StreetViewPanorama Panorama => panorama;

        public void OnCreate(Bundle savedInstanceState) { panorama ??= new StreetViewPanorama(); }

        public void GetStreetViewPanoramaAsync(IOnStreetViewPanoramaReadyCallback callback)
        {
            if (callback == null) throw new Java.Lang.Exception("callback must not be null.");
            Android.App.ActivityHost.Post(() =>
            {
                if (panorama != null) callback.OnStreetViewPanoramaReady(panorama);
            });
        }
    }

    public partial class StreetViewPanorama : Java.Lang.Object
    {
        internal StreetViewPanorama() { }

        /// <summary>Where the panorama was set, for the device's screen print.</summary>
        public LatLng Position { get; private set; }
        public virtual bool StreetNamesEnabled { get; set; } = true;
        public virtual bool PanningGesturesEnabled { get; set; } = true;
        public virtual bool ZoomGesturesEnabled { get; set; } = true;
        public virtual StreetViewPanoramaCamera PanoramaCamera { get; private set; } = new StreetViewPanoramaCamera(0f, 0f, 0f);

        public virtual void SetPosition(LatLng position) => Position = position;
        /// <summary>
        /// The camera is set at once and the duration is ignored; a null camera is skipped. The
        /// real panorama animates over the given duration.
        /// </summary>
        public virtual void AnimateTo(StreetViewPanoramaCamera camera, long duration) { if (camera != null) PanoramaCamera = camera; }
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed partial class LatLng : Java.Lang.Object, Android.OS.IParcelable
    {
        public LatLng(double latitude, double longitude)
        {
            // As on Android: the longitude wraps into [-180, 180), the latitude is clamped to [-90, 90].
            Longitude = -180.0 <= longitude && longitude < 180.0 ? longitude : ((longitude - 180.0) % 360.0 + 360.0) % 360.0 - 180.0;
            Latitude = Math.Max(-90.0, Math.Min(90.0, latitude));
        }
        public double Latitude { get; }
        public double Longitude { get; }
        public override bool Equals(object obj) => obj is LatLng o && o.Latitude.Equals(Latitude) && o.Longitude.Equals(Longitude);
        public override int GetHashCode() => HashCode.Combine(Latitude, Longitude);
        public override string ToString() => "lat/lng: (" + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
    }

    public sealed partial class LatLngBounds : Java.Lang.Object
    {
        /// <summary>
        /// No check is made here; the real constructor throws when the southwest latitude is above
        /// the northeast one.
        /// </summary>
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center
        {
            get
            {
                double lat = (Southwest.Latitude + Northeast.Latitude) / 2;
                double w = Southwest.Longitude, e = Northeast.Longitude;
                double lng = w <= e ? (e + w) / 2 : (e + 360 + w) / 2;
                return new LatLng(lat, lng);
            }
        }

        public sealed partial class Builder : Java.Lang.Object
        {
            double south = double.PositiveInfinity, north = double.NegativeInfinity, west = double.NaN, east = double.NaN;

            public Builder() { }

            public Builder Include(LatLng point)
            {
                south = Math.Min(south, point.Latitude);
                north = Math.Max(north, point.Latitude);
                double lng = point.Longitude;
                if (double.IsNaN(west)) { west = lng; east = lng; }
                else if (!Contains(lng))
                {
                    // Grow on the side that adds the smaller span, as the Maps SDK does.
                    if (((west - lng) % 360 + 360) % 360 < ((lng - east) % 360 + 360) % 360) west = lng; else east = lng;
                }
                return this;
            }

            bool Contains(double lng) => west <= east ? west <= lng && lng <= east : west <= lng || lng <= east;

            public LatLngBounds Build()
            {
                if (double.IsNaN(west)) throw new Java.Lang.Exception("no included points");
                return new LatLngBounds(new LatLng(south, west), new LatLng(north, east));
            }
        }
    }

    public sealed partial class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing)
        {
            Target = target ?? throw new Java.Lang.Exception("camera target must not be null.");
            Zoom = zoom;
            Tilt = tilt;
            Bearing = bearing;
        }
        public LatLng Target { get; }
        public float Zoom { get; }
        public float Tilt { get; }
        public float Bearing { get; }

        public static Builder InvokeBuilder() => new Builder();

        public sealed partial class Builder : Java.Lang.Object
        {
            LatLng target;
            float zoom, tilt, bearing;
            public Builder() { }
            public Builder Target(LatLng location) { target = location; return this; }
            public Builder Zoom(float zoom) { this.zoom = zoom; return this; }
            public Builder Tilt(float tilt) { this.tilt = tilt; return this; }
            public Builder Bearing(float bearing) { this.bearing = bearing; return this; }
            public CameraPosition Build() => new CameraPosition(target, zoom, tilt, bearing);
        }
    }

    public sealed partial class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId) { ResourceId = resourceId; }
        /// <summary>The drawable resource the icon comes from.</summary>
        public int ResourceId { get; }
    }

    public sealed partial class BitmapDescriptorFactory : Java.Lang.Object
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }

    public sealed partial class MarkerOptions : Java.Lang.Object
    {
        internal LatLng position;
        internal string title;
        internal BitmapDescriptor icon;
        internal float rotation, anchorU = 0.5f, anchorV = 1f;
        internal bool flat, draggable;

        public MarkerOptions() { }
        public MarkerOptions SetPosition(LatLng latlng) { position = latlng ?? throw new Java.Lang.Exception("latlng cannot be null - a position is required."); return this; }
        public MarkerOptions SetTitle(string title) { this.title = title; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor iconDescriptor) { icon = iconDescriptor; return this; }
        public MarkerOptions SetRotation(float rotation) { this.rotation = rotation; return this; }
        public MarkerOptions Anchor(float u, float v) { anchorU = u; anchorV = v; return this; }
        public MarkerOptions Flat(bool flat) { this.flat = flat; return this; }
        public MarkerOptions Draggable(bool draggable) { this.draggable = draggable; return this; }
    }

    public sealed partial class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options)
        {
            if (options.position == null) throw new Java.Lang.Exception("Position is required in MarkerOptions.");
            Position = options.position;
            Title = options.title;
            Icon = options.icon;
            Rotation = options.rotation;
            Flat = options.flat;
            Draggable = options.draggable;
        }
        internal bool Removed;
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public float Rotation { get; set; }
        public bool Flat { get; set; }
        public bool Draggable { get; set; }
        /// <summary>The icon last set, for the device's screen print.</summary>
        public BitmapDescriptor Icon { get; private set; }
        public void SetIcon(BitmapDescriptor iconDescriptor) => Icon = iconDescriptor;
        /// <summary>
        /// Empty in this stub, and the options' anchor is not carried over either; a real marker
        /// moves its anchor point.
        /// </summary>
        public void SetAnchor(float anchorU, float anchorV) { }
    }

    public sealed partial class PolylineOptions : Java.Lang.Object
    {
        internal readonly List<LatLng> points = new List<LatLng>();
        internal int color = unchecked((int)0xff000000);
        internal bool geodesic;

        public PolylineOptions() { }
        public PolylineOptions Add(LatLng point) { points.Add(point); return this; }
        public PolylineOptions Add(params LatLng[] points) { this.points.AddRange(points); return this; }
        public PolylineOptions Geodesic(bool geodesic) { this.geodesic = geodesic; return this; }
        public PolylineOptions InvokeColor(int color) { this.color = color; return this; }
    }

    public sealed partial class Polyline : Java.Lang.Object
    {
        internal Polyline(PolylineOptions options)
        {
            Points = options.points.ToList();
            Color = options.color;
            Geodesic = options.geodesic;
        }
        internal bool Removed;
        public IList<LatLng> Points { get; set; }
        public int Color { get; set; }
        public bool Geodesic { get; set; }
    }

    public sealed partial class Circle : Java.Lang.Object
    {
        internal Circle() { }
    }

    public partial class StreetViewPanoramaOrientation : Java.Lang.Object
    {
        public StreetViewPanoramaOrientation(float tilt, float bearing) { Tilt = tilt; Bearing = bearing; }
        public float Tilt { get; }
        public float Bearing { get; }
    }

    public partial class StreetViewPanoramaCamera : Java.Lang.Object
    {
        public StreetViewPanoramaCamera(float zoom, float tilt, float bearing) { Zoom = zoom; Tilt = tilt; Bearing = bearing; }
        public float Zoom { get; }
        public float Tilt { get; }
        public float Bearing { get; }

        public sealed partial class Builder : Java.Lang.Object
        {
            float zoom, tilt, bearing;
            public Builder() { }
            public Builder Zoom(float zoom) { this.zoom = zoom; return this; }
            public Builder Orientation(StreetViewPanoramaOrientation orientation) { tilt = orientation.Tilt; bearing = orientation.Bearing; return this; }
            public StreetViewPanoramaCamera Build() => new StreetViewPanoramaCamera(zoom, tilt, bearing);
        }
    }
}
