// Stand-in for Android's content layer: Android.Content (Context, Intent, receivers, shared preferences),
// Android.Content.PM, Android.Content.Res (resources read from the app's own files), Android.Preferences, Android.Provider.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string LayoutInflaterService = "layout_inflater";
		public const string NotificationService = "notification";
		public const string InputMethodService = "input_method";
		public const string LocationService = "location";
		public const string PowerService = "power";

		internal readonly AndroidHost Host = AndroidHost.Current;

		protected Context() { }
		protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Context ApplicationContext => Host.App;
		public Resources Resources => Host.Resources;
		public AssetManager Assets => Host.Resources.Assets;
		public PackageManager PackageManager => Host.PackageManager;
		public string PackageName => Host.PackageManager.Package;
		public string GetString(int resId) => Resources.GetString(resId);
		public Java.Lang.Object GetSystemService(string name) => Host.SystemService(this, name);
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Host.Prefs(name);
		public void StartActivity(Type type) { StartActivity(new Intent(this, type)); }
		public void StartActivity(Intent intent) { Host.StartActivity(intent); }
		public void StartService(Intent service) { Host.StartService(service); }
	}

	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionInsert = "android.intent.action.INSERT";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		internal System.Type Component;

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent(Context packageContext, System.Type type) { Component = type; }

		public string Action { get; set; }
		public Android.Net.Uri Data { get; private set; }
		public string Type { get; private set; }
		public string Package { get; private set; }
		public Bundle Extras { get; } = new Bundle();

		public Intent SetClass(Context packageContext, System.Type type) { Component = type; return this; }
		public Intent SetPackage(string packageName) { Package = packageName; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		Intent Put(string name, object value) { Extras.Values[name] = value; return this; }
		public Intent PutExtra(string name, string value) => Put(name, value);
		public Intent PutExtra(string name, string[] value) => Put(name, value);
		public Intent PutExtra(string name, int value) => Put(name, value);
		public Intent PutExtra(string name, bool value) => Put(name, value);
		public Intent PutExtra(string name, IParcelable value) => Put(name, value);
		public string GetStringExtra(string name) => Extras.Get<string>(name, null);
		public int GetIntExtra(string name, int defaultValue) => Extras.Get(name, defaultValue);
		public bool GetBooleanExtra(string name, bool defaultValue) => Extras.Get(name, defaultValue);

		public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

		public override string ToString()
		{
			var extras = string.Join(", ", Extras.Values.Select(kv => kv.Key + "=" + (kv.Value is string[] a ? "[" + string.Join(", ", a) + "]" : kv.Value)));
			return (Component?.Name ?? Action) + (Data != null ? " data=" + Data : "") + (Type != null ? " type=" + Type : "") + (extras.Length > 0 ? " {" + extras + "}" : "");
		}
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
		/// <summary>
		/// This does nothing and passes no result on, unlike Android, where it sets the result of
		/// an ordered broadcast.
		/// </summary>
		public void SetResult(Result code, string data, Bundle extras) { }
	}

	public enum FileCreationMode { Private = 0 }
	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}

	public interface ISharedPreferences
	{
		string GetString(string key, string defValue);
		int GetInt(string key, int defValue);
		bool GetBoolean(string key, bool defValue);
		ICollection<string> GetStringSet(string key, ICollection<string> defValues);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
		bool Commit();
		void Apply();
	}

	// One preferences file (<data>/shared_prefs/<name>.json): each key maps to [kind, value]
	sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		readonly string path;
		readonly AndroidHost host;

		internal SharedPreferences(AndroidHost host, string path)
		{
			this.host = host;
			this.path = path;
			if (!File.Exists(path))
				return;
			// The file is JSON in this stub's own [kind, value] form, not the XML that Android
			// writes for shared preferences.
			using var doc = JsonDocument.Parse(File.ReadAllText(path));
			foreach (var p in doc.RootElement.EnumerateObject())
			{
				var v = p.Value[1];
				values[p.Name] = p.Value[0].GetString() switch
				{
					"s" => v.GetString(),
					"i" => v.GetInt32(),
					"b" => v.GetBoolean(),
					_ => v.EnumerateArray().Select(e => e.GetString()).ToList(),
				};
			}
		}

		/// <summary>
		/// A stored value of another type gives the default here. Android throws ClassCastException
		/// in that case, so code that mixes types under one key behaves differently.
		/// </summary>
		T Get<T>(string key, T defValue) { lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : defValue; }
		public string GetString(string key, string defValue) => Get(key, defValue);
		public int GetInt(string key, int defValue) => Get(key, defValue);
		public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
		public ICollection<string> GetStringSet(string key, ICollection<string> defValues)
		{
			var set = Get<List<string>>(key, null);
			return set == null ? defValues : new HashSet<string>(set);
		}
		public ISharedPreferencesEditor Edit() => new Editor(this);

		void Write(Dictionary<string, object> changes)
		{
			lock (values)
			{
				foreach (var kv in changes)
					values[kv.Key] = kv.Value;
				if (host.Killed)
					return;
				var doc = values.ToDictionary(kv => kv.Key, kv => kv.Value switch
				{
					string s => new object[] { "s", s },
					int i => new object[] { "i", i },
					bool b => new object[] { "b", b },
					_ => new object[] { "set", kv.Value },
				});
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, JsonSerializer.Serialize(doc));
			}
		}

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object>();
			internal Editor(SharedPreferences prefs) { this.prefs = prefs; }

			ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
			public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
			public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
			public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
			/// <summary>
			/// A null set throws here, while Android treats null as removing the key. Duplicates
			/// are dropped before storing.
			/// </summary>
			public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => Put(key, values.Distinct().ToList());
			/// <summary>
			/// Commit always reports true, and Apply writes the file synchronously just as Commit
			/// does. On Android, Apply writes in the background and Commit returns false when the
			/// write fails; here a failing write throws.
			/// </summary>
			public bool Commit() { prefs.Write(changes); return true; }
			public void Apply() { prefs.Write(changes); }
		}
	}
}

namespace Android.Content.PM
{
	public enum Permission { Granted = 0, Denied = -1 }
	[Flags] public enum ConfigChanges { ScreenSize = 1024 }
	[Flags] public enum PackageInfoFlags { }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; internal set; }
		public string VersionName { get; internal set; }
		public int VersionCode { get; internal set; }
	}

	// The installed package is the app's AndroidManifest.xml
	public class PackageManager : Java.Lang.Object
	{
		readonly string manifest;
		PackageInfo info;
		internal PackageManager(string appDir) { manifest = Path.Combine(appDir, "AndroidManifest.xml"); }

		internal PackageInfo Info
		{
			get
			{
				if (info != null)
					return info;
				if (!File.Exists(manifest))
					throw new Resources.NotFoundException("no AndroidManifest.xml in the app's folder");
				var root = XDocument.Load(manifest).Root;
				XNamespace android = "http://schemas.android.com/apk/res/android";
				return info = new PackageInfo
				{
					PackageName = (string)root.Attribute("package"),
					VersionName = (string)root.Attribute(android + "versionName"),
					VersionCode = int.Parse((string)root.Attribute(android + "versionCode") ?? "0"),
				};
			}
		}

		internal string Package => Info.PackageName;

		/// <summary>
		/// Any package other than the app's own throws Resources.NotFoundException, not
		/// PackageManager.NameNotFoundException as on Android, so a catch for the latter will not
		/// catch it.
		/// </summary>
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			if (packageName != Package)
				throw new Resources.NotFoundException(packageName);
			return Info;
		}
	}
}

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object
	{
		public int ScreenHeightDp => (int)(AndroidHost.ScreenHeight / AndroidHost.Density);
	}

	public class AssetManager : Java.Lang.Object
	{
		readonly string dir;
		internal AssetManager(string dir) { this.dir = dir; }

		/// <summary>
		/// A missing asset throws Resources.NotFoundException, where Android's AssetManager throws
		/// an IOException.
		/// </summary>
		public Stream Open(string fileName)
		{
			var file = Path.Combine(dir, fileName);
			if (!File.Exists(file))
				throw new Resources.NotFoundException("asset " + fileName);
			return File.OpenRead(file);
		}
	}

	// The app's resources: names through its Resource class, values from Resources/values/*.xml, files by name
	public class Resources : Java.Lang.Object
	{
		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}

		readonly string dir;
		readonly Dictionary<int, (string kind, string name)> names = new Dictionary<int, (string, string)>();
		readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal readonly AssetManager Assets;

		internal Resources(string appDir, Assembly app, Dictionary<string, string> overrides)
		{
			dir = Path.Combine(appDir, "Resources");
			Assets = new AssetManager(Path.Combine(appDir, "Assets"));
			foreach (var kind in app.GetType("job.Droid.Resource")?.GetNestedTypes() ?? Type.EmptyTypes)
				foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
				{
					var id = (int)f.GetRawConstantValue();
					names.TryAdd(id, (kind.Name, f.Name));
					if (kind.Name == "Id")
						ids[f.Name] = id;
				}
			var valuesDir = Path.Combine(dir, "values");
			foreach (var file in Directory.Exists(valuesDir) ? Directory.GetFiles(valuesDir, "*.xml") : new string[0])
				foreach (var e in XDocument.Load(file).Root.Elements())
				{
					var type = e.Name.LocalName switch { "string-array" or "integer-array" => "array", var t => t };
					values[type + "/" + (string)e.Attribute("name")] = type == "array" ? e.Elements("item").Select(i => Unescape(i.Value)).ToArray() : Unescape(e.Value);
				}
			foreach (var kv in overrides)
				values[kv.Key] = kv.Value;
		}

		static string Unescape(string s)
		{
			s = s.Trim();
			if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"')
				s = s.Substring(1, s.Length - 2);
			return Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value switch { "n" => "\n", "t" => "\t", var c => c });
		}

		internal static NotFoundException NotFound(int id, string what) => new NotFoundException($"Resource ID #0x{id:x} {what}".TrimEnd());

		internal (string kind, string name) Name(int id) => names.TryGetValue(id, out var n) ? n : throw NotFound(id, "");

		// A value by "type/name"; "@string/x" and the like resolve further
		internal string Value(string key)
		{
			if (!values.TryGetValue(key, out var v) || v is not string s)
				throw new NotFoundException(key);
			return s.StartsWith("@") && s.Contains('/') ? Value(s.Substring(1)) : s;
		}

		string Value(int id, string kind, string type)
		{
			var (k, name) = Name(id);
			if (k != kind)
				throw NotFound(id, $"({k}/{name}) is not a {type}");
			return Value(type + "/" + name);
		}

		public string GetString(int id) => Value(id, "String", "string");
		public string GetString(int id, params object[] formatArgs)
		{
			var format = GetString(id).Replace("{", "{{").Replace("}", "}}");
			int n = 0;
			// Only %s, %d, %f, %% and their n$ forms are converted, so a sized form such as %.2f
			// stays in the text as written. A %f is formatted by .NET, so 1.5 gives 1.5 where
			// Android's Java formatter gives 1.500000.
			format = Regex.Replace(format, @"%(?:(\d+)\$)?([sdf%])", m => m.Groups[2].Value == "%" ? "%" : "{" + (m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : n++) + "}");
			return string.Format(CultureInfo.InvariantCulture, format, formatArgs);
		}
		public string[] GetStringArray(int id)
		{
			var (_, name) = Name(id);
			return values.TryGetValue("array/" + name, out var v) && v is string[] a ? a : throw NotFound(id, "(array/" + name + ")");
		}
		public bool GetBoolean(int id) => bool.Parse(Value(id, "Boolean", "bool"));
		public int GetInteger(int id) => int.Parse(Value(id, "Integer", "integer"));
		public Android.Graphics.Color GetColor(int id)
		{
			var hex = Value(id, "Color", "color").TrimStart('#');
			if (hex.Length <= 4)
				hex = string.Concat(hex.Select(c => new string(c, 2)));
			return new Android.Graphics.Color((int)uint.Parse(hex.Length == 6 ? "ff" + hex : hex, NumberStyles.HexNumber));
		}
		/// <summary>
		/// The drawable carries only its name after an existence check; no image is decoded as it
		/// would be on Android.
		/// </summary>
		public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable { Name = CheckDrawable(id) };
		public Configuration Configuration { get; } = new Configuration();
		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

		// A drawable (or colour) must exist by name
		internal string CheckDrawable(int id)
		{
			var (kind, name) = Name(id);
			if (kind == "Color")
				return Value("color/" + name) != null ? name : null;
			if ((kind == "Drawable" || kind == "Mipmap") && FindFile(kind.ToLowerInvariant() + "*", name) != null)
				return name;
			throw NotFound(id, $"({kind}/{name})");
		}

		string FindFile(string dirPattern, string name) => Directory.Exists(dir)
			? Directory.GetDirectories(dir, dirPattern).SelectMany(Directory.GetFiles).FirstOrDefault(f => Path.GetFileName(f).Split('.')[0] == name)
			: null;

		internal void CheckAnimation(int id)
		{
			var (kind, name) = Name(id);
			if (kind != "Animation" || FindFile("anim", name) == null)
				throw NotFound(id, $"({kind}/{name})");
		}

		internal XDocument Layout(int id)
		{
			var (kind, name) = Name(id);
			var file = kind == "Layout" ? FindFile("layout", name) : null;
			return file != null ? XDocument.Load(file) : throw NotFound(id, $"({kind}/{name})");
		}

		// View ids by name ("@+id/x"); names the Resource class lacks get an id of their own, as aapt would give them
		internal int Id(string name)
		{
			lock (ids)
			{
				if (!ids.TryGetValue(name, out var id))
				{
					id = 0x7f7f0000 + ids.Count;
					while (names.ContainsKey(id))
						id++;
					ids[name] = id;
					names[id] = ("Id", name);
				}
				return id;
			}
		}

		internal bool TryId(string name, out int id)
		{
			lock (ids)
				return ids.TryGetValue(name, out id);
		}

		internal bool TryIdName(int id, out string name)
		{
			name = names.TryGetValue(id, out var n) && n.kind == "Id" ? n.name : null;
			return name != null;
		}
	}
}

namespace Android.Preferences
{
	using Android.Content;

	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context) => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
	}
}

namespace Android.Provider
{
	public static class ContactsContract
	{
		public static class Intents
		{
			public static class Insert
			{
				public const string Action = "android.intent.action.INSERT";
				public const string Name = "name";
				public const string Email = "email";
				public const string Phone = "phone";
				public const string Company = "company";
			}
		}

		public static class RawContacts
		{
			public const string ContentType = "vnd.android.cursor.dir/raw_contact";
		}
	}
}
