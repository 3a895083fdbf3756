// Stand-in for the Android support libraries: ViewPager and its adapters, NotificationCompat, TaskStackBuilder,
// the compat permission checks, and the support namespaces the app only imports.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
	using View = Android.Views.View;

	public abstract class PagerAdapter : Java.Lang.Object
	{
		public const int PositionUnchanged = -1;
		public const int PositionNone = -2;
		internal ViewPager Pager;

		public abstract int Count { get; }
		public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
		public void NotifyDataSetChanged() { Pager?.DataSetChanged(); }
		public virtual Java.Lang.Object InstantiateItem(View container, int position) => throw new NotSupportedException();
		public virtual void DestroyItem(View container, int position, Java.Lang.Object @object) { }
		public virtual void SetPrimaryItem(View container, int position, Java.Lang.Object @object) { }
		public virtual void FinishUpdate(View container) { }
		internal virtual View ViewOf(Java.Lang.Object @object) => @object as View;
	}

	// Pages come from the adapter once laid out: the current one and one on each side, as on Android
	public class ViewPager : ViewGroup
	{
		public interface IPageTransformer
		{
			void TransformPage(View page, float position);
		}

		readonly SortedDictionary<int, Java.Lang.Object> pages = new SortedDictionary<int, Java.Lang.Object>();
		PagerAdapter adapter;
		IPageTransformer transformer;
		int current;
		bool populated;

		public ViewPager(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<PageSelectedEventArgs> PageSelected;
		public event EventHandler<PageScrolledEventArgs> PageScrolled;

		public PagerAdapter Adapter
		{
			get => adapter;
			set
			{
				if (adapter != null)
				{
					foreach (var p in pages)
						adapter.DestroyItem(this, p.Key, p.Value);
					adapter.FinishUpdate(this);
					adapter.Pager = null;
				}
				pages.Clear();
				populated = false;
				current = 0;
				adapter = value;
				if (value != null)
					value.Pager = this;
				if (LaidOut)
					Host.Enqueue(() => { if (!populated && adapter == value) Populate(); }, 0, null);
			}
		}

		public int CurrentItem
		{
			get => current;
			set => SetCurrentItem(value, true);
		}

		/// <summary>
		/// reverseDrawingOrder is ignored here; on Android it sets the order in which pages are
		/// drawn.
		/// </summary>
		public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer) { this.transformer = transformer; }

		/// <summary>
		/// smoothScroll is ignored here: the page changes at once, where the real pager can animate
		/// the move.
		/// </summary>
		public void SetCurrentItem(int item, bool smoothScroll)
		{
			if (adapter == null || adapter.Count <= 0)
				return;
			item = Math.Max(0, Math.Min(item, adapter.Count - 1));
			if (populated && item == current && pages.Count > 0)
				return;
			var changed = item != current;
			current = item;
			if (populated)
				Populate();
			if (changed)
				PageSelected?.Invoke(this, new PageSelectedEventArgs());
			if (populated)
				PageScrolled?.Invoke(this, new PageScrolledEventArgs());
		}

		// The phone's swipe: to another page, or a drag that comes back to the same one
		internal void Swipe(int page)
		{
			if (page != current || !populated)
				SetCurrentItem(page, true);
			else
			{
				Transform();
				PageScrolled?.Invoke(this, new PageScrolledEventArgs());
			}
		}

		internal void DataSetChanged()
		{
			if (!populated)
				return;
			foreach (var p in pages.ToList())
			{
				var position = adapter.GetItemPosition(p.Value);
				if (position != PagerAdapter.PositionUnchanged && position != p.Key)
				{
					adapter.DestroyItem(this, p.Key, p.Value);
					pages.Remove(p.Key);
				}
			}
			var item = Math.Max(0, Math.Min(current, adapter.Count - 1));
			var changed = item != current;
			current = item;
			Populate();
			if (changed)
				PageSelected?.Invoke(this, new PageSelectedEventArgs());
		}

		void Populate()
		{
			if (adapter == null)
				return;
			populated = true;
			var count = adapter.Count;
			foreach (var p in pages.Where(p => p.Key < current - 1 || p.Key > current + 1 || p.Key >= count).ToList())
			{
				adapter.DestroyItem(this, p.Key, p.Value);
				pages.Remove(p.Key);
			}
			for (int i = Math.Max(0, current - 1); i <= Math.Min(count - 1, current + 1); i++)
				if (!pages.ContainsKey(i))
					pages[i] = adapter.InstantiateItem(this, i);
			if (pages.TryGetValue(current, out var primary))
				adapter.SetPrimaryItem(this, current, primary);
			adapter.FinishUpdate(this);
			Transform();
		}

		void Transform()
		{
			foreach (var p in pages)
			{
				var view = adapter.ViewOf(p.Value);
				if (view != null)
					transformer?.TransformPage(view, p.Key - current);
			}
		}

		internal override IEnumerable<View> Shown => pages.TryGetValue(current, out var page) && adapter.ViewOf(page) is View v && v.Parent == this ? new[] { v } : new View[0];

		internal override void LayoutPass()
		{
			if (!populated)
				Populate();
			base.LayoutPass();
		}

		public class PageSelectedEventArgs : EventArgs { }

		// A swipe ends on the page: no offset
		public class PageScrolledEventArgs : EventArgs
		{
			/// <summary>
			/// Always 0 here; the real pager reports the offset while a page is being dragged.
			/// </summary>
			public int PositionOffsetPixels => 0;
		}
	}
}

namespace Android.Support.V13.App
{
	using Android.Support.V4.View;
	using View = Android.Views.View;

	// Each page is a fragment added in the pager; the page on the screen is the one the user sees
	public abstract class FragmentStatePagerAdapter : PagerAdapter
	{
		readonly FragmentManager manager;
		readonly Dictionary<int, Fragment> fragments = new Dictionary<int, Fragment>();
		FragmentTransaction transaction;
		Fragment primary;

		public FragmentStatePagerAdapter(FragmentManager fm) { manager = fm; }

		public abstract Fragment GetItem(int position);

		public override Java.Lang.Object InstantiateItem(View container, int position)
		{
			if (fragments.TryGetValue(position, out var fragment))
				return fragment;
			fragment = GetItem(position);
			fragment.UserVisibleHint = false;
			fragments[position] = fragment;
			(transaction ??= manager.BeginTransaction()).Add(container.Id, fragment);
			return fragment;
		}

		/// <summary>
		/// The removed fragment's state is not saved here, unlike the real adapter, which keeps it
		/// to restore the page later.
		/// </summary>
		public override void DestroyItem(View container, int position, Java.Lang.Object @object)
		{
			(transaction ??= manager.BeginTransaction()).Remove((Fragment)@object);
			if (fragments.TryGetValue(position, out var f) && f == @object)
				fragments.Remove(position);
		}

		public override void SetPrimaryItem(View container, int position, Java.Lang.Object @object)
		{
			var fragment = (Fragment)@object;
			if (fragment == primary)
				return;
			if (primary != null)
				primary.UserVisibleHint = false;
			fragment.UserVisibleHint = true;
			primary = fragment;
		}

		public override void FinishUpdate(View container)
		{
			var t = transaction;
			transaction = null;
			t?.ExecuteNow();
		}

		internal override View ViewOf(Java.Lang.Object @object) => ((Fragment)@object).View;
	}
}

namespace Android.Support.V4.App
{
	public class NotificationCompat : Java.Lang.Object
	{
		public const int PriorityDefault = 0;

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			readonly Notification n = new Notification();
			public Builder(Context context) { this.context = context; }

			public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
			public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
			public Builder SetContentTitle(string title) { n.ContentTitle = title; return this; }
			public Builder SetContentText(string text) { n.ContentText = text; return this; }
			/// <summary>
			/// Ticker text, alert-once, lights and priority are accepted but ignored here.
			/// </summary>
			public Builder SetTicker(string tickerText) => this;
			public Builder SetNumber(int number) { n.Number = number; return this; }
			public Builder SetOnlyAlertOnce(bool onlyAlertOnce) => this;
			public Builder SetLights(int argb, int onMs, int offMs) => this;
			public Builder SetPriority(int priority) => this;
			public Builder SetSmallIcon(int icon) { context.Resources.CheckDrawable(icon); return this; }
			public Builder AddAction(int icon, string title, PendingIntent intent)
			{
				context.Resources.CheckDrawable(icon);
				n.Actions.Add(new Notification.Action(title, intent));
				return this;
			}
			public Builder SetStyle(Style style)
			{
				if (style is InboxStyle inbox)
					n.Lines.AddRange(inbox.Lines);
				return this;
			}
			public Notification Build() => n;
		}

		public abstract class Style : Java.Lang.Object { }

		public class InboxStyle : Style
		{
			internal readonly List<string> Lines = new List<string>();
			/// <summary>
			/// The big content title is ignored here.
			/// </summary>
			public InboxStyle SetBigContentTitle(string title) => this;
			public InboxStyle AddLine(string cs) { Lines.Add(cs); return this; }
		}
	}

	public class TaskStackBuilder : Java.Lang.Object
	{
		readonly Context context;
		Intent last;
		TaskStackBuilder(Context context) { this.context = context; }
		public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);
		/// <summary>
		/// Only the last intent is kept here, not a back stack of every added one as on Android;
		/// the request code and flags are ignored.
		/// </summary>
		public TaskStackBuilder AddNextIntent(Intent nextIntent) { last = nextIntent; return this; }
		public PendingIntent GetPendingIntent(int requestCode, int flags) => new PendingIntent(context, last, false);
	}

	public static class ActivityCompat
	{
		/// <summary>
		/// Always false here; on Android it is true after the user has denied the permission
		/// without asking not to be asked again.
		/// </summary>
		public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
	}
}

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		/// <summary>
		/// Every permission counts as granted here, whatever the app actually holds.
		/// </summary>
		public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
	}
}

namespace Android.Support.V4.Widget { static class NamespaceMarker { } }
namespace Android.Support.V4.View.Accessibility { static class NamespaceMarker { } }
namespace Android.Support.Design.Widget { static class NamespaceMarker { } }
namespace Android.Support.V7.App { static class NamespaceMarker { } }
