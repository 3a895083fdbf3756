// Stand-in for Android.Runtime and for the phone itself: AndroidHost runs the app's "process" (its application,
// activities, services, receivers and main looper) and lets a driver tap, type, swipe and read the screen.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using System.Text;
using System.Text.Json;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Runtime
{
	public enum JniHandleOwnership { DoNotTransfer = 0 }

	public static class ResourceIdManager
	{
		/// <summary>
		/// Empty here; nothing is updated.
		/// </summary>
		public static void UpdateIdValues() { }
	}

	public sealed class AndroidHost
	{
		/// <summary>
		/// Fixed screen size and density, where Android takes them from the device.
		/// </summary>
		internal const int ScreenWidth = 1080, ScreenHeight = 1920;
		internal const float Density = 3f;
		const string Register = "com.google.android.c2dm.intent.REGISTER", Registration = "com.google.android.c2dm.intent.REGISTRATION", Receive = "com.google.android.c2dm.intent.RECEIVE";
		static readonly string[] externalActions = { Intent.ActionView, Intent.ActionSend, Intent.ActionSendto, Intent.ActionDial, Intent.ActionInsert, Intent.ActionChooser };

		public static AndroidHost Current { get; private set; }
		// Values over the app's values files, "bool/isTest" -> "true", for a test build
		public static Dictionary<string, string> ResourceOverrides { get; } = new Dictionary<string, string>();

		readonly string appDir, dataDir;
		readonly AppLoadContext loadContext;
		readonly Thread mainThread = Thread.CurrentThread;
		readonly SynchronizationContext sync;
		readonly Stopwatch clock = Stopwatch.StartNew();
		readonly List<(long due, long seq, Action action, object owner)> queue = new List<(long, long, Action, object)>();
		long seq;
		readonly List<Activity> stack = new List<Activity>();
		readonly Dictionary<string, ISharedPreferences> prefs = new Dictionary<string, ISharedPreferences>();
		readonly InputMethodManager keyboard = new InputMethodManager();
		readonly NotificationManager notificationManager;

		internal readonly Assembly AppAssembly;
		internal readonly Resources Resources;
		internal readonly PackageManager PackageManager;
		internal readonly Looper MainLooper;
		internal Application App;
		internal Location Gps;
		internal bool Killed;

		public List<Intent> ExternalIntents { get; } = new List<Intent>();
		public List<string> Toasts { get; } = new List<string>();
		public List<AlertDialog> Dialogs { get; } = new List<AlertDialog>();
		public Dictionary<int, Notification> Notifications { get; } = new Dictionary<int, Notification>();
		public List<string> AnalyticsHits { get; } = new List<string>();
		public Activity TopActivity => stack.LastOrDefault();

		AndroidHost(string appDir, string dataDir)
		{
			this.appDir = Path.GetFullPath(appDir);
			this.dataDir = Path.GetFullPath(dataDir);
			// The app's files (MyDocuments: its database) are in the data folder
			Directory.CreateDirectory(Path.Combine(this.dataDir, "Documents"));
			Environment.SetEnvironmentVariable("HOME", this.dataDir);
			Current = this;
			MainLooper = new Looper(this);
			sync = new LooperContext(this);
			SynchronizationContext.SetSynchronizationContext(sync);
			notificationManager = new NotificationManager(this);
			loadContext = new AppLoadContext(this.appDir);
			AppAssembly = loadContext.LoadFromAssemblyPath(Path.Combine(this.appDir, "job.Droid.dll"));
			Resources = new Resources(this.appDir, AppAssembly, ResourceOverrides);
			PackageManager = new PackageManager(this.appDir);
		}

		// A new process of the app: its application, then its launcher activity with the intent
		public static AndroidHost Launch(string appDir, string dataDir)
		{
			Current?.Kill();
			var host = new AndroidHost(appDir, dataDir);
			var types = host.AppAssembly.GetTypes();
			var app = types.FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute)));
			host.App = app != null ? (Application)New(app, IntPtr.Zero, JniHandleOwnership.DoNotTransfer) : new Application(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
			Application.Context = host.App;
			host.App.OnCreate();
			var intent = new Intent(Intent.ActionMain);
			intent.Component = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			host.StartActivity(intent);
			host.Pump();
			return host;
		}

		// The process ends as when the user leaves the app and the system reclaims it
		public void Kill()
		{
			if (Killed)
				return;
			TopActivity?.MoveTo(1);
			Killed = true;
			lock (queue)
				queue.Clear();
			stack.Clear();
			if (Current == this)
				Current = null;
			loadContext.Unload();
		}

		internal static object New(Type type, params object[] args)
		{
			try
			{
				return Activator.CreateInstance(type, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// The main looper
		internal bool OnMainThread => Thread.CurrentThread == mainThread;

		internal void Enqueue(Action action, long delayMillis, object owner)
		{
			lock (queue)
			{
				var due = clock.ElapsedMilliseconds + Math.Max(0, delayMillis);
				var i = queue.FindIndex(m => m.due > due);
				queue.Insert(i < 0 ? queue.Count : i, (due, seq++, action, owner));
			}
		}

		internal void RemoveMessages(object owner)
		{
			lock (queue)
				queue.RemoveAll(m => m.owner == owner);
		}

		internal void RunOnUiThread(Action action)
		{
			if (OnMainThread)
				action();
			else
				Enqueue(action, 0, null);
		}

		// Runs the messages that are due, for ms milliseconds of real time
		public void Pump(int ms = 0)
		{
			SynchronizationContext.SetSynchronizationContext(sync);
			var end = clock.ElapsedMilliseconds + ms;
			while (true)
			{
				// At most 100000 messages run per pass, and none once the process is killed;
				// Android's looper has no such cap.
				for (int n = 0; n < 100000 && !Killed; n++)
				{
					Action action;
					lock (queue)
					{
						if (queue.Count == 0 || queue[0].due > clock.ElapsedMilliseconds)
							break;
						action = queue[0].action;
						queue.RemoveAt(0);
					}
					action();
				}
				var left = end - clock.ElapsedMilliseconds;
				if (left <= 0)
					return;
				Thread.Sleep((int)Math.Min(left, 5));
			}
		}

		sealed class LooperContext : SynchronizationContext
		{
			readonly AndroidHost host;
			internal LooperContext(AndroidHost host) { this.host = host; }
			public override void Post(SendOrPostCallback d, object state) { host.Enqueue(() => d(state), 0, null); }
		}

		// The app's assemblies and its packages (from its folder, else where the phone program has them) are the process's
		// own, so their statics start fresh; this stand-in and the framework are shared
		sealed class AppLoadContext : AssemblyLoadContext
		{
			static readonly string framework = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(typeof(object).Assembly.Location)));
			static readonly Dictionary<string, string> platform = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
				.Where(p => !p.StartsWith(framework)).GroupBy(Path.GetFileNameWithoutExtension).ToDictionary(g => g.Key, g => g.First());
			readonly string dir;
			internal AppLoadContext(string dir) : base("app", isCollectible: true) { this.dir = dir; }

			protected override Assembly Load(AssemblyName name)
			{
				var file = Path.Combine(dir, name.Name + ".dll");
				if (name.Name == typeof(AndroidHost).Assembly.GetName().Name)
					return null;
				return File.Exists(file) ? LoadFromAssemblyPath(file) : platform.TryGetValue(name.Name, out file) ? LoadFromAssemblyPath(file) : null;
			}

			protected override IntPtr LoadUnmanagedDll(string name) => Current?.NativeLibrary(name) ?? IntPtr.Zero;
		}

		IntPtr NativeLibrary(string name)
		{
			var file = Path.Combine(appDir, "runtimes", "linux-" + RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant(), "native", "lib" + name + ".so");
			return File.Exists(file) ? System.Runtime.InteropServices.NativeLibrary.Load(file) : IntPtr.Zero;
		}

		// System services and preferences
		internal Java.Lang.Object SystemService(Context context, string name) => name switch
		{
			Context.LayoutInflaterService => new LayoutInflater(context),
			Context.InputMethodService => keyboard,
			Context.NotificationService => notificationManager,
			Context.LocationService => new LocationManager(),
			Context.PowerService => new PowerManager(),
			_ => null,
		};

		public ISharedPreferences Prefs(string name)
		{
			lock (prefs)
			{
				if (!prefs.TryGetValue(name, out var p))
					prefs[name] = p = new SharedPreferences(this, Path.Combine(dataDir, "shared_prefs", name + ".json"));
				return p;
			}
		}

		// Components
		internal void StartActivity(Intent intent)
		{
			if (intent.Component == null)
			{
				// Only the actions in externalActions are accepted, and they are just recorded in
				// ExternalIntents; Android would resolve an implicit intent against the installed
				// apps, while here any other action throws.
				if (!externalActions.Contains(intent.Action))
					throw new ActivityNotFoundException("No Activity found to handle " + intent);
				ExternalIntents.Add(intent);
				return;
			}
			if (!typeof(Activity).IsAssignableFrom(intent.Component))
				throw new ActivityNotFoundException("Unable to find explicit activity class " + intent.Component.FullName);
			Enqueue(() => LaunchActivity(intent), 0, null);
		}

		void LaunchActivity(Intent intent)
		{
			var below = TopActivity;
			var activity = (Activity)New(intent.Component);
			activity.Intent = intent;
			below?.MoveTo(2);
			stack.Add(activity);
			activity.MoveTo(1);
			if (!activity.IsFinishing)
				activity.MoveTo(3);
			below?.MoveTo(1);
		}

		internal void FinishActivity(Activity activity)
		{
			if (!stack.Contains(activity))
				return;
			var top = activity == TopActivity;
			activity.MoveTo(Math.Min(activity.State, 2));
			stack.Remove(activity);
			if (top)
				TopActivity?.MoveTo(3);
			activity.MoveTo(0);
			Dialogs.RemoveAll(d => d.Context == activity);
			if (keyboard.Target?.Activity == activity)
				keyboard.Target = null;
		}

		internal void StartService(Intent intent)
		{
			// A REGISTER intent is answered with a REGISTRATION broadcast on the looper. An
			// IntentService is also handled on the main looper, whereas Android runs it on a
			// worker thread. Any other service intent is ignored.
			if (intent.Action == Register)
			{
				// The registration id is made up from a hash of the data folder path, so the same
				// data folder always gets the same id; on Android a server issues it.
				var id = "stub-registration-" + dataDir.Aggregate(17u, (h, c) => h * 31 + c).ToString("x8");
				Enqueue(() => Broadcast(new Intent(Registration).PutExtra("registration_id", id)), 0, null);
			}
			else if (intent.Component != null && typeof(IntentService).IsAssignableFrom(intent.Component))
				Enqueue(() => ((IntentService)New(intent.Component)).Handle(intent), 0, null);
		}

		// To the receiver class the intent names, or to the app's receivers whose filters take its action
		internal void Broadcast(Intent intent)
		{
			var receivers = intent.Component != null ? new[] { intent.Component }
				: AppAssembly.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))).ToArray();
			// Each matching receiver is a new instance, called at once on this thread with the
			// application itself as context, where Android passes a restricted wrapper of it.
			foreach (var type in receivers)
				((BroadcastReceiver)New(type)).OnReceive(App, intent);
		}

		// Driving the phone, by the id names of views on the screen
		public View FindView(string idName) => Find(idName, true) ?? Find(idName, false);

		// "name" is the first view with that id, "name[n]" the n-th (from 0); a number is the id itself
		View Find(string idName, bool shownOnly)
		{
			var root = TopActivity?.Decor;
			int index = 0, open = idName.IndexOf('[');
			if (open > 0)
			{
				index = int.Parse(idName.Substring(open + 1).TrimEnd(']'));
				idName = idName.Substring(0, open);
			}
			if (root == null || !int.TryParse(idName, out var id) && !Resources.TryId(idName, out id))
				return null;
			IEnumerable<View> Walk(View v)
			{
				if (shownOnly && v.Visibility != ViewStates.Visible)
					yield break;
				yield return v;
				if (v is ViewGroup g)
					foreach (var c in (shownOnly ? g.Shown : g.Children).ToList())
						foreach (var d in Walk(c))
							yield return d;
			}
			return Walk(root).Where(v => v.Id == id).Skip(index).FirstOrDefault();
		}

		T Shown<T>(string idName) where T : View => Find(idName, true) as T ?? throw new InvalidOperationException($"no {typeof(T).Name} '{idName}' on the screen of {TopActivity?.GetType().Name}");

		// A finger on the view: the touch listeners first, then focus (text fields) or click, as on Android
		public void Tap(string idName)
		{
			var view = Shown<View>(idName);
			while (!view.Clickable && view.Parent is View parent)
				view = parent;
			// The non-short-circuit & sends Up even when Down is handled; focus or click follows
			// only if neither touch is handled.
			if (view.Enabled && !view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down)) & !view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up)))
			{
				if (view.FocusableInTouchMode && !view.IsFocused)
					view.RequestFocus();
				else
					view.PerformClick();
			}
			Pump();
		}

		public void TypeText(string idName, string text) { Shown<TextView>(idName).Text = text; Pump(); }
		public void PressDone(string idName) { Shown<TextView>(idName).RaiseEditorAction(ImeAction.Done); Pump(); }
		public void Swipe(string idName, int page) { Shown<Android.Support.V4.View.ViewPager>(idName).Swipe(page); Pump(); }

		public void PickItem(string idName, int n)
		{
			var view = Shown<View>(idName);
			if (view is ListView list)
				list.Pick(n);
			else
				((AutoCompleteTextView)view).Pick(n);
			Pump();
		}

		// Back closes an open dialog, else the keyboard (after the focused view's look at the key), else the activity
		public void Back()
		{
			if (Dialog() != null)
			{
				if (Dialog().Cancelable)
					Dialog().Dismiss();
			}
			else if (keyboard.Target != null)
			{
				var view = TopActivity?.Focused ?? keyboard.Target;
				if (!view.OnKeyPreIme(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)))
					keyboard.Target = null;
			}
			else
				TopActivity?.OnBackPressed();
			Pump();
		}

		public void PressDialogButton(DialogButtonType which) { (Dialog() ?? throw new InvalidOperationException("no dialog on the screen")).Press((int)which); Pump(); }

		// The dialog on the screen: the last one shown over the top activity
		AlertDialog Dialog() => Dialogs.LastOrDefault(d => d.Context == TopActivity || d.Context is not Activity);

		public void DeliverPush(int count, params string[] titles)
		{
			var push = new Intent(Receive).PutExtra("count", count.ToString()).PutExtra("jobs", JsonSerializer.Serialize(titles, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
			Enqueue(() => Broadcast(push), 0, null);
			Pump();
		}

		public void TapNotification(int id)
		{
			var n = Notifications[id];
			if (n.AutoCancel)
				Notifications.Remove(id);
			n.ContentIntent?.Send();
			Pump();
		}

		public void TapNotificationAction(int id, int index) { Notifications[id].Actions[index].ActionIntent.Send(); Pump(); }

		public void SetGps(double lat, double lon) { Gps = new Location(LocationManager.GpsProvider) { Latitude = lat, Longitude = lon }; }

		public void DragMap(double lat, double lon, float zoom)
		{
			var map = TopActivity?.FragmentManager.Added.OfType<MapFragment>().LastOrDefault(f => f.View != null) ?? throw new InvalidOperationException("no map on the screen");
			map.View.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
			map.Map.Drag(new CameraPosition(new LatLng(lat, lon), zoom, 0, 0));
			map.View.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up));
			Pump();
		}

		// What the screen shows: the top activity's visible views, dialogs, toasts, notifications, intents for other apps, analytics
		public string Screen()
		{
			var sb = new StringBuilder();
			var top = TopActivity;
			sb.AppendLine("[" + (top?.GetType().Name ?? "no activity") + "]");
			void Dump(View v, int depth)
			{
				if (v.Visibility != ViewStates.Visible)
					return;
				var name = Resources.TryIdName(v.Id, out var n) ? n : null;
				var text = v is CompoundButton c ? (c.Checked ? "[x] " : "[ ] ") + c.Text : v is TextView t ? (t.Text.Length > 0 || t.Hint == null ? t.Text : "(" + t.Hint + ")") : null;
				if (name != null || !string.IsNullOrEmpty(text))
				{
					sb.Append(' ', depth * 2).Append(name ?? "-").Append(' ').Append(v.GetType().Name);
					if (!string.IsNullOrEmpty(text))
						sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
					sb.AppendLine();
					depth++;
				}
				if (v is AutoCompleteTextView a && a.IsPopupShowing && a.Adapter != null)
					for (int i = 0; i < a.Adapter.Count; i++)
						sb.Append(' ', depth * 2).AppendLine($"suggestion {i}: {a.Adapter.GetItem(i)}");
				if (v is ViewGroup g)
					foreach (var child in g.Shown)
						Dump(child, depth);
			}
			if (top != null)
				Dump(top.Decor, 0);
			foreach (var d in Dialogs.Where(d => d.Context == top || d.Context is not Activity))
				sb.AppendLine($"dialog: {d.Title} | {d.Message} | " + string.Join(", ", d.Buttons.Select(b => $"{b.Key}: {b.Value.text}")));
			foreach (var t in Toasts)
				sb.AppendLine("toast: " + t);
			foreach (var kv in Notifications)
				sb.AppendLine($"notification {kv.Key}: {kv.Value.ContentTitle} | {kv.Value.ContentText} | {kv.Value.Number} | " + string.Join("; ", kv.Value.Lines) + " | actions: " + string.Join(", ", kv.Value.Actions.Select(a => a.Title)));
			foreach (var i in ExternalIntents)
				sb.AppendLine("intent: " + (i.Action == Intent.ActionChooser ? "chooser " + i.Extras.Get<Intent>(Intent.ExtraIntent, null) : i.ToString()));
			lock (AnalyticsHits)
				foreach (var h in AnalyticsHits.Skip(Math.Max(0, AnalyticsHits.Count - 10)))
					sb.AppendLine("analytics: " + h);
			return sb.ToString();
		}
	}
}
