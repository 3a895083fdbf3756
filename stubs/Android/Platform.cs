// Stand-in for Android's small platform classes: Android.OS, Android.Graphics, Android.Text, Android.Util,
// Android.Locations, Android.Net, Android.Manifest and the namespaces the app only imports.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
		}
	}
}

namespace Android.OS
{
	public interface IBinder { }
	public interface IParcelable { }

	public class Bundle : Java.Lang.Object, IParcelable
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		internal T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
		public void PutInt(string key, int value) { Values[key] = value; }
		public void PutBoolean(string key, bool value) { Values[key] = value; }
		public void PutString(string key, string value) { Values[key] = value; }
		public int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public bool GetBoolean(string key, bool defaultValue = false) => Get(key, defaultValue);
		public string GetString(string key, string defaultValue = null) => Get(key, defaultValue);
	}

	public sealed class Looper : Java.Lang.Object
	{
		internal readonly AndroidHost Host;
		internal Looper(AndroidHost host) { Host = host; }
		public static Looper MainLooper => AndroidHost.Current.MainLooper;
	}

	public class Handler : Java.Lang.Object
	{
		readonly AndroidHost host;

		public Handler()
		{
			host = AndroidHost.Current;
			if (!host.OnMainThread)
				throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
		}

		public Handler(Looper looper) { host = looper.Host; }

		public bool PostDelayed(Action action, long delayMillis) { host.Enqueue(action, delayMillis, this); return true; }
		/// <summary>
		/// The token is ignored: every message this handler posted is removed, while Android drops
		/// only the messages with a matching token unless the token is null.
		/// </summary>
		public void RemoveCallbacksAndMessages(Java.Lang.Object token) { host.RemoveMessages(this); }
	}

	public enum BuildVersionCodes { M = 23 }

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// Always API 23 here, whereas Android reports the device's own API level.
			/// </summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
		}
	}

	public enum WakeLockFlags { Partial = 1 }

	public class PowerManager : Java.Lang.Object
	{
		public static PowerManager FromContext(Context context) => (PowerManager)context.GetSystemService(Context.PowerService);
		public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();

		public class WakeLock : Java.Lang.Object
		{
			/// <summary>
			/// Acquire and Release do nothing here; on Android they take and free the wake lock
			/// that keeps the CPU running.
			/// </summary>
			public void Acquire() { }
			public void Release() { }
		}
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;
		public Color(int argb) { this.argb = argb; }
		public Color(int r, int g, int b) : this(unchecked((int)0xff000000) | r << 16 | g << 8 | b) { }
		public static Color Red => new Color(255, 0, 0);
		public int ToArgb() => argb;
		public static implicit operator int(Color color) => color.argb;
	}

	public class Paint : Java.Lang.Object
	{
		public bool AntiAlias { get; set; }
		public Color Color { get; set; }
		public float StrokeWidth { get; set; }
		public void SetStyle(Style style) { }

		public sealed class Style : Java.Lang.Object
		{
			public static readonly Style Fill = new Style(), Stroke = new Style(), FillAndStroke = new Style();
		}
	}

	public class Canvas : Java.Lang.Object
	{
		/// <summary>
		/// Nothing is drawn: both calls are empty here.
		/// </summary>
		public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
		public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
	}

	public class Rect : Java.Lang.Object
	{
		public int Left, Top, Right, Bottom;
	}

	public class RectF : Java.Lang.Object
	{
		public RectF(float left, float top, float right, float bottom) { }
	}

	public enum TypefaceStyle { Normal = 0, Bold = 1 }

	public class Typeface : Java.Lang.Object
	{
		internal string Path;
		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			mgr.Open(path).Dispose();
			return new Typeface { Path = path };
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		internal string Name;
		public override string ToString() => Name;
	}
}

namespace Android.Graphics.Drawables.Shapes { static class NamespaceMarker { } }

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence { }

	sealed class Spanned : Java.Lang.Object, ISpanned
	{
		readonly string text;
		internal Spanned(string text) { this.text = text; }
		public override string ToString() => text;
	}

	public static class Html
	{
		// The text without its markup: <br> and <p> become line breaks
		public static ISpanned FromHtml(string source)
		{
			// Unlike Android, no spans or styles are kept; only the plain text comes back.
			var text = Regex.Replace(source ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
			return new Spanned(System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")));
		}
	}

	public class AfterTextChangedEventArgs : EventArgs { }
}

namespace Android.Text.Style { static class NamespaceMarker { } }

namespace Android.Util
{
	public interface IAttributeSet { }

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density => AndroidHost.Density;
	}

	// logcat is the standard error here
	public static class Log
	{
		static int Write(string level, string tag, string msg) { Console.Error.WriteLine(level + "/" + tag + ": " + msg); return 0; }
		public static int Debug(string tag, string msg) => Write("D", tag, msg);
		public static int Info(string tag, string msg) => Write("I", tag, msg);
		public static int Error(string tag, string msg) => Write("E", tag, msg);
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public Location(string provider) { }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		/// <summary>
		/// The provider is ignored; the host's Gps value comes back, which is null until the driver
		/// sets one.
		/// </summary>
		public Location GetLastKnownLocation(string provider) => AndroidHost.Current.Gps;
	}
}

namespace Android.Net
{
	public sealed class Uri : Java.Lang.Object
	{
		readonly string text;
		Uri(string text) { this.text = text; }
		public static Uri Parse(string uriString) => new Uri(uriString);
		public override string ToString() => text;
	}
}

namespace Android.Webkit { static class NamespaceMarker { } }
namespace Android.Media { static class NamespaceMarker { } }
namespace Android.Telephony { static class NamespaceMarker { } }
