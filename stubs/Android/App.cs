// Stand-in for Android.App: activities, the application, services, fragments and their manager, dialogs,
// notifications, pending intents and Xamarin's component attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Name { get; set; }
		public bool MainLauncher { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public bool Debuggable { get; set; }
		public string Label { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Permission { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
		public string[] Categories { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name) { Name = name; }
		public string Name { get; }
		public string Value { get; set; }
	}

	public enum Result { Canceled = 0, Ok = -1 }
	public enum NotificationPriority { Default = 0 }

	public class Application : Context
	{
		public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
		public static Context Context { get; internal set; }
		public virtual void OnCreate() { }
	}

	public abstract class Service : Context { }

	public abstract class IntentService : Service
	{
		protected abstract void OnHandleIntent(Intent intent);
		internal void Handle(Intent intent) { OnHandleIntent(intent); }
	}

	public class Activity : Context
	{
		internal int State;   // 0 destroyed, 1 created (stopped), 2 started (paused), 3 resumed
		internal bool LaidOut;
		internal View Focused;
		internal readonly FrameLayout Decor;

		public Activity()
		{
			Decor = new FrameLayout(this) { Owner = this };
			FragmentManager = new FragmentManager(this);
		}

		public Intent Intent { get; set; }
		public FragmentManager FragmentManager { get; }
		public LayoutInflater LayoutInflater => LayoutInflater.From(this);
		public bool IsFinishing { get; private set; }

		public void SetContentView(int layoutResID)
		{
			Decor.RemoveAllViews();
			LayoutInflater.From(this).Inflate(layoutResID, Decor, true);
		}

		public View FindViewById(int id) => Decor.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
		public void RunOnUiThread(Action action) { Host.RunOnUiThread(action); }

		/// <summary>
		/// This only checks that each nonzero id names an existing anim resource, and a missing one
		/// throws. It plays nothing, whereas Android animates the switch between activities.
		/// </summary>
		public void OverridePendingTransition(int enterAnim, int exitAnim)
		{
			if (enterAnim != 0)
				Resources.CheckAnimation(enterAnim);
			if (exitAnim != 0)
				Resources.CheckAnimation(exitAnim);
		}

		public void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			Host.Enqueue(() => Host.FinishActivity(this), 0, null);
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
		public virtual void OnBackPressed() { Finish(); }
		public virtual Java.Lang.Object OnRetainNonConfigurationInstance() => null;
		public virtual bool OnTouchEvent(MotionEvent e) => false;

		// Lifecycle, with the fragments following the activity; the first resume is followed by a layout pass
		internal void MoveTo(int target)
		{
			// OnCreate always gets a null bundle, and OnSaveInstanceState and
			// OnRestoreInstanceState are never called here. Unlike Android after a recreation, no
			// saved state ever comes back.
			while (State < target)
			{
				State++;
				if (State == 1)
					OnCreate(null);
				else if (State == 2)
					OnStart();
				else
				{
					OnResume();
					if (!LaidOut)
						Host.Enqueue(() => { if (State > 0 && !LaidOut) { LaidOut = true; Decor.LayoutPass(); } }, 0, null);
				}
				FragmentManager.MoveAll();
			}
			while (State > target)
			{
				State--;
				FragmentManager.MoveAll();
				if (State == 2)
					OnPause();
				else if (State == 1)
					OnStop();
				else
					OnDestroy();
			}
		}
	}

	public class Fragment : Java.Lang.Object
	{
		internal int State;   // 0 none, 1 created, 2 view created, 3 started, 4 resumed
		internal int ContainerId;

		public Activity Activity { get; internal set; }
		public View View { get; internal set; }
		public Bundle Arguments { get; set; }
		public FragmentManager FragmentManager { get; internal set; }
		public virtual bool UserVisibleHint { get; set; } = true;
		public Resources Resources => Activity?.Resources ?? throw new Java.Lang.RuntimeException("Fragment " + GetType().Name + " not attached to Activity");

		public void StartActivity(Intent intent) { Activity.StartActivity(intent); }

		public void RequestPermissions(string[] permissions, int requestCode)
		{
			// Every requested permission is granted without asking, and the result is reported on
			// the next turn of the queue. Android shows the user a prompt and the user may deny
			// it.
			Activity.Host.Enqueue(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()), 0, null);
		}

		public virtual void OnAttach(Activity activity) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnLowMemory() { }
		public virtual void OnConfigurationChanged(Configuration newConfig) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
		internal virtual void ViewCreated() { }
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity activity;
		internal readonly List<Fragment> Added = new List<Fragment>();

		internal FragmentManager(Activity activity) { this.activity = activity; }
		internal AndroidHost Host => activity.Host;

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
		public T FindFragmentById<T>(int id) where T : Fragment => (T)Added.LastOrDefault(f => f.ContainerId == id || f.View?.Id == id);

		// Fragments are as far as their activity: created -> views, started, resumed
		int Target => activity.State == 0 ? 0 : activity.State + 1;
		internal void MoveAll() { foreach (var f in Added.ToList()) Move(f, Target); }

		internal void Add(Fragment f, int containerId)
		{
			if (Added.Contains(f))
				throw new Java.Lang.RuntimeException("Fragment already added: " + f.GetType().Name);
			f.ContainerId = containerId;
			Added.Add(f);
			Move(f, Target);
		}

		internal void Remove(Fragment f)
		{
			if (Added.Remove(f))
				Move(f, 0);
		}

		void Move(Fragment f, int target)
		{
			while (f.State < target)
			{
				if (f.State == 0)
				{
					f.Activity = activity;
					f.FragmentManager = this;
					f.OnAttach(activity);
					f.OnCreate(null);
				}
				else if (f.State == 1)
				{
					var container = f.ContainerId == 0 ? null : activity.FindViewById(f.ContainerId) as ViewGroup
						?? throw new Java.Lang.RuntimeException($"No view found for id 0x{f.ContainerId:x} for fragment {f.GetType().Name}");
					var view = f.OnCreateView(LayoutInflater.From(activity), container, null);
					f.View = view;
					if (view != null)
					{
						container?.AddView(view);
						f.OnViewCreated(view, null);
					}
				}
				else if (f.State == 2)
					f.OnStart();
				else
					f.OnResume();
				f.State++;
				if (f.State == 2)
					f.ViewCreated();
			}
			while (f.State > target)
			{
				if (f.State == 4)
					f.OnPause();
				else if (f.State == 3)
					f.OnStop();
				else if (f.State == 2)
				{
					f.OnDestroyView();
					(f.View?.Parent as ViewGroup)?.RemoveView(f.View);
					f.View = null;
				}
				else
				{
					f.OnDestroy();
					f.OnDetach();
					f.Activity = null;
				}
				f.State--;
			}
		}
	}

	// Runs on the main looper after commit, as on Android
	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<Action> ops = new List<Action>();
		internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

		public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
		/// <summary>
		/// The tag is dropped, so a fragment added this way cannot be found by its tag as it can on
		/// Android.
		/// </summary>
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { ops.Add(() => manager.Add(fragment, containerViewId)); return this; }
		public FragmentTransaction Remove(Fragment fragment) { ops.Add(() => manager.Remove(fragment)); return this; }

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			ops.Add(() =>
			{
				foreach (var f in manager.Added.Where(f => f.ContainerId == containerViewId).ToList())
					manager.Remove(f);
				manager.Add(fragment, containerViewId);
			});
			return this;
		}

		/// <summary>
		/// This always returns 0 and never checks whether the activity state has been saved, so
		/// CommitAllowingStateLoss is the same call here. Android returns a negative number when
		/// nothing was added to the back stack, and it throws on a commit after the state was
		/// saved.
		/// </summary>
		public int Commit() { manager.Host.Enqueue(ExecuteNow, 0, null); return 0; }
		public int CommitAllowingStateLoss() => Commit();
		internal void ExecuteNow() { foreach (var op in ops) op(); }
	}

	public class Dialog : Java.Lang.Object
	{
		internal readonly Context Context;
		internal bool Cancelable = true;
		internal Dialog(Context context) { Context = context; }

		/// <summary>
		/// Only an AlertDialog is recorded as shown; a dialog of any other type shows nothing here.
		/// </summary>
		public void Show()
		{
			if (this is AlertDialog d && !Context.Host.Dialogs.Contains(d))
				Context.Host.Dialogs.Add(d);
		}

		public void Dismiss() { Context.Host.Dialogs.Remove(this as AlertDialog); }
	}

	public class AlertDialog : Dialog
	{
		internal readonly SortedDictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
		internal AlertDialog(Context context) : base(context) { }

		public string Title { get; private set; }
		public string Message { get; private set; }

		public void SetTitle(string title) { Title = title; }
		public void SetMessage(string message) { Message = message; }
		public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { Buttons[(int)DialogButtonType.Positive] = (text, handler); }

		// A button: its handler, then the dialog closes
		internal void Press(int which)
		{
			if (!Buttons.TryGetValue(which, out var b))
				throw new InvalidOperationException("the dialog has no button " + which);
			b.handler?.Invoke(this, new DialogClickEventArgs(which));
			Dismiss();
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			string title, message;
			bool cancelable = true;
			readonly Dictionary<int, (string, EventHandler<DialogClickEventArgs>)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

			public Builder(Context context) { this.context = context; }

			public Builder SetTitle(string title) { this.title = title; return this; }
			public Builder SetTitle(int titleId) => SetTitle(context.GetString(titleId));
			public Builder SetMessage(string message) { this.message = message; return this; }
			public Builder SetMessage(int messageId) => SetMessage(context.GetString(messageId));
			public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[(int)DialogButtonType.Positive] = (text, handler); return this; }
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(context.GetString(textId), handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons[(int)DialogButtonType.Negative] = (text, handler); return this; }
			public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(context.GetString(textId), handler);

			public AlertDialog Create()
			{
				var d = new AlertDialog(context) { Title = title, Message = message, Cancelable = cancelable };
				foreach (var b in buttons)
					d.Buttons[b.Key] = b.Value;
				return d;
			}

			public AlertDialog Show()
			{
				var d = Create();
				d.Show();
				return d;
			}
		}
	}

	public class Notification : Java.Lang.Object
	{
		public string ContentTitle { get; internal set; }
		public string ContentText { get; internal set; }
		public int Number { get; internal set; }
		public bool AutoCancel { get; internal set; }
		public PendingIntent ContentIntent { get; internal set; }
		public List<string> Lines { get; } = new List<string>();
		public List<Action> Actions { get; } = new List<Action>();

		public class Action : Java.Lang.Object
		{
			public Action(string title, PendingIntent intent) { Title = title; ActionIntent = intent; }
			public string Title { get; }
			public PendingIntent ActionIntent { get; }
		}
	}

	public class NotificationManager : Java.Lang.Object
	{
		readonly AndroidHost host;
		internal NotificationManager(AndroidHost host) { this.host = host; }
		public void Notify(int id, Notification notification) { host.Notifications[id] = notification; }
		public void Cancel(int id) { host.Notifications.Remove(id); }
	}

	[Flags] public enum PendingIntentFlags { UpdateCurrent = 134217728 }

	// An intent to start an activity or deliver a broadcast later, for someone else (a notification)
	public sealed class PendingIntent : Java.Lang.Object, IParcelable
	{
		readonly AndroidHost host;
		readonly Intent intent;
		readonly bool broadcast;
		internal PendingIntent(Context context, Intent intent, bool broadcast) { host = context.Host; this.intent = intent; this.broadcast = broadcast; }

		/// <summary>
		/// The request code and flags are ignored, so every call gives a new PendingIntent around
		/// this intent. Android matches earlier ones by request code and, with UpdateCurrent,
		/// replaces their extras.
		/// </summary>
		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent, true);

		public void Send()
		{
			if (broadcast)
				host.Enqueue(() => host.Broadcast(intent), 0, null);
			else
				host.StartActivity(intent);
		}
	}
}

namespace Android.App.Job { static class NamespaceMarker { } }
