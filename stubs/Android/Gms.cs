// Stand-in for Google Play services: Maps (a camera with a Web-Mercator visible region, no tiles) and Analytics
// (hits go to the phone's log).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps
{
	public interface IOnMapReadyCallback
	{
		void OnMapReady(GoogleMap googleMap);
	}

	public class MapFragment : Android.App.Fragment
	{
		readonly List<IOnMapReadyCallback> waiting = new List<IOnMapReadyCallback>();
		GoogleMap map;
		internal GoogleMap Map => map ??= new GoogleMap(this);

		public void GetMapAsync(IOnMapReadyCallback callback)
		{
			waiting.Add(callback);
			if (View != null)
				ViewCreated();
		}

		// The map's own my-location button has the id 2
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var root = new FrameLayout(inflater.Context);
			var myLocation = new ImageButton(inflater.Context, null) { Id = 2 };
			myLocation.Click += (s, e) => Map.ClickMyLocationButton();
			root.AddView(myLocation);
			return root;
		}

		internal override void ViewCreated()
		{
			foreach (var callback in waiting)
				Activity.Host.Enqueue(() => callback.OnMapReady(Map), 0, null);
			waiting.Clear();
		}
	}

	public sealed class UiSettings : Java.Lang.Object
	{
		public bool ZoomControlsEnabled { get; set; }
	}

	public sealed class GoogleMapOptions : Java.Lang.Object
	{
		/// <summary>
		/// These options are ignored here and the same object is returned; on Android they set the
		/// initial camera and rotate gestures.
		/// </summary>
		public GoogleMapOptions InvokeCamera(CameraPosition camera) => this;
		public GoogleMapOptions InvokeRotateGesturesEnabled(bool enabled) => this;
	}

	public sealed class CameraUpdate : Java.Lang.Object
	{
		internal Func<GoogleMap, CameraPosition> Apply;
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate { Apply = m => cameraPosition };
		public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate { Apply = m => new CameraPosition(latLng, zoom, 0, 0) };

		// The camera that shows the bounds in width x height pixels less the padding
		public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding) => new CameraUpdate
		{
			Apply = m =>
			{
				double x1 = Mercator.X(bounds.Southwest.Longitude), x2 = Mercator.X(bounds.Northeast.Longitude);
				double y1 = Mercator.Y(bounds.Southwest.Latitude), y2 = Mercator.Y(bounds.Northeast.Latitude);
				var zoom = Math.Log(Math.Min((width - 2 * padding) / AndroidHost.Density / Math.Max(x2 - x1, 1e-9), (height - 2 * padding) / AndroidHost.Density / Math.Max(y1 - y2, 1e-9)) / 256, 2);
				return new CameraPosition(new LatLng(Mercator.Lat((y1 + y2) / 2), Mercator.Lon((x1 + x2) / 2)), (float)Math.Max(2, Math.Min(21, zoom)), 0, 0);
			}
		};
	}

	// Web Mercator on the unit square: x east from -180°, y south from the top
	static class Mercator
	{
		internal static double X(double lon) => (lon + 180) / 360;
		internal static double Y(double lat) => 0.5 - Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) / (2 * Math.PI);
		internal static double Lon(double x) => x * 360 - 180;
		internal static double Lat(double y) => Math.Atan(Math.Sinh(Math.PI * (1 - 2 * y))) * 180 / Math.PI;
	}

	public sealed class Projection : Java.Lang.Object
	{
		readonly GoogleMap map;
		internal Projection(GoogleMap map) { this.map = map; }

		public VisibleRegion VisibleRegion
		{
			get
			{
				var view = map.Fragment.View;
				double world = 256 * Math.Pow(2, map.CameraPosition.Zoom);
				double halfW = (view?.Width > 0 ? view.Width : AndroidHost.ScreenWidth) / AndroidHost.Density / 2 / world;
				double halfH = (view?.Height > 0 ? view.Height : AndroidHost.ScreenHeight) / AndroidHost.Density / 2 / world;
				double x = Mercator.X(map.CameraPosition.Target.Longitude), y = Mercator.Y(map.CameraPosition.Target.Latitude);
				return new VisibleRegion(new LatLngBounds(new LatLng(Mercator.Lat(y + halfH), Mercator.Lon(x - halfW)), new LatLng(Mercator.Lat(y - halfH), Mercator.Lon(x + halfW))));
			}
		}
	}

	public sealed class GoogleMap : Java.Lang.Object
	{
		public const int MapTypeNormal = 1;
		internal readonly MapFragment Fragment;
		internal GoogleMap(MapFragment fragment) { Fragment = fragment; }

		public int MapType { get; set; }
		public bool MyLocationEnabled { get; set; }
		public UiSettings UiSettings { get; } = new UiSettings();
		public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2, 0, 0);
		public Projection Projection => new Projection(this);
		public event EventHandler<CameraChangeEventArgs> CameraChange;
		public event EventHandler<MyLocationButtonClickEventArgs> MyLocationButtonClick;

		internal void ClickMyLocationButton()
		{
			if (MyLocationEnabled)
				MyLocationButtonClick?.Invoke(this, new MyLocationButtonClickEventArgs());
		}

		public void MoveCamera(CameraUpdate update)
		{
			CameraPosition = update.Apply(this);
			AndroidHost.Current.Enqueue(() => CameraChange?.Invoke(this, new CameraChangeEventArgs(CameraPosition)), 0, null);
		}

		/// <summary>
		/// The camera moves at once here, while Google Maps animates it over time.
		/// </summary>
		public void AnimateCamera(CameraUpdate update) { MoveCamera(update); }

		// The user's drag ends at this camera
		internal void Drag(CameraPosition position)
		{
			CameraPosition = position;
			CameraChange?.Invoke(this, new CameraChangeEventArgs(position));
		}

		public class MyLocationButtonClickEventArgs : EventArgs { }

		public class CameraChangeEventArgs : EventArgs
		{
			public CameraChangeEventArgs(CameraPosition position) { Position = position; }
			public CameraPosition Position { get; }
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
	}

	public sealed class CameraPosition : Java.Lang.Object
	{
		/// <summary>
		/// Tilt and bearing are dropped here; the real class keeps them.
		/// </summary>
		public CameraPosition(LatLng target, float zoom, float tilt, float bearing) { Target = target; Zoom = zoom; }
		public LatLng Target { get; }
		public float Zoom { get; }
	}

	public sealed class VisibleRegion : Java.Lang.Object
	{
		internal VisibleRegion(LatLngBounds bounds) { LatLngBounds = bounds; }
		public LatLngBounds LatLngBounds { get; }
	}
}

namespace Android.Gms.Analytics
{
	public sealed class GoogleAnalytics : Java.Lang.Object
	{
		readonly AndroidHost host;
		GoogleAnalytics(AndroidHost host) { this.host = host; }
		/// <summary>
		/// Each call makes a new object here, while the real GetInstance returns one shared
		/// instance.
		/// </summary>
		public static GoogleAnalytics GetInstance(Context context) => new GoogleAnalytics(context.Host);
		/// <summary>
		/// The tracking id is ignored here.
		/// </summary>
		public Tracker NewTracker(string trackingId) => new Tracker(host);
	}

	public sealed class Tracker : Java.Lang.Object
	{
		readonly AndroidHost host;
		string screenName;
		internal Tracker(AndroidHost host) { this.host = host; }

		public void SetScreenName(string screenName) { this.screenName = screenName; }

		public void Send(IDictionary<string, string> hit)
		{
			// Hits are only added to the host's list here instead of being sent to Analytics.
			lock (host.AnalyticsHits)
				host.AnalyticsHits.Add(hit["&t"] == "event" ? $"event {hit["&ec"]}/{hit["&ea"]}/{hit["&el"]}" : "screen " + screenName);
		}
	}

	public static class HitBuilders
	{
		public class ScreenViewBuilder : Java.Lang.Object
		{
			public IDictionary<string, string> Build() => new Dictionary<string, string> { ["&t"] = "screenview" };
		}

		public class EventBuilder : Java.Lang.Object
		{
			readonly Dictionary<string, string> hit = new Dictionary<string, string> { ["&t"] = "event", ["&ec"] = "", ["&ea"] = "", ["&el"] = "" };
			public EventBuilder SetCategory(string category) { hit["&ec"] = category; return this; }
			public EventBuilder SetAction(string action) { hit["&ea"] = action; return this; }
			public EventBuilder SetLabel(string label) { hit["&el"] = label; return this; }
			public IDictionary<string, string> Build() => new Dictionary<string, string>(hit);
		}
	}
}

namespace Android.Gms.Common { static class NamespaceMarker { } }
namespace Android.Gms.Common.Apis { static class NamespaceMarker { } }
namespace Android.Gms.Common.Images { static class NamespaceMarker { } }
