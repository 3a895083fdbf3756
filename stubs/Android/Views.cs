// Stand-in for Android.Views: views keep their state and raise their events; layouts are inflated from the app's
// Resources/layout files (no measuring or drawing). Also Android.Views.InputMethods and Android.Views.Animations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public interface IViewParent { }

	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	[Flags] public enum SoftInput { StateUnchanged = 1, AdjustPan = 32 }
	public enum MotionEventActions { Down = 0, Up = 1 }
	public enum KeyEventActions { Down = 0, Up = 1 }
	public enum Keycode { Back = 4 }

	public class MotionEvent : Java.Lang.Object
	{
		internal MotionEvent(MotionEventActions action) { Action = action; }
		public MotionEventActions Action { get; }
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	public class TouchDelegate : Java.Lang.Object
	{
		public TouchDelegate(Rect bounds, View delegateView) { }
	}

	// The attributes of a layout element, android:name -> value
	sealed class AttributeSet : Java.Lang.Object, IAttributeSet
	{
		internal readonly Resources Res;
		readonly Dictionary<string, string> values;
		internal AttributeSet(XElement element, Resources res)
		{
			Res = res;
			values = element.Attributes().Where(a => a.Name.NamespaceName.EndsWith("/android")).ToDictionary(a => a.Name.LocalName, a => a.Value);
		}
		internal string this[string name] => values.TryGetValue(name, out var v) ? v : null;
		internal string Text(string name)
		{
			var v = this[name];
			return v != null && v.StartsWith("@string/") ? Res.Value(v.Substring(1)) : v;
		}
		internal int Size(string name)
		{
			var v = this[name] ?? "wrap_content";
			if (v.StartsWith("@dimen/"))
				v = Res.Value(v.Substring(1));
			if (v == "match_parent" || v == "fill_parent")
				return ViewGroup.LayoutParams.MatchParent;
			var m = Regex.Match(v, @"^(-?[\d.]+)(px|dp|dip|sp)$");
			// sp is scaled by the screen density just like dp, which matches Android only at a
			// font scale of 1; any other unit gives WrapContent.
			return !m.Success ? ViewGroup.LayoutParams.WrapContent : (int)(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) * (m.Groups[2].Value == "px" ? 1 : AndroidHost.Density));
		}
	}

	public class View : Java.Lang.Object
	{
		public const int NoId = -1;
		static readonly IBinder windowToken = new Token();
		sealed class Token : Java.Lang.Object, IBinder { }

		EventHandler click;
		internal Activity Owner;   // set on an activity's root view

		public View(Context context) { Context = context; }
		public View(Context context, IAttributeSet attrs) : this(context)
		{
			if (attrs is not AttributeSet a)
				return;
			var id = a["id"];
			if (id != null)
				Id = a.Res.Id((id.StartsWith("@android:") ? "android:" : "") + id.Substring(id.IndexOf('/') + 1));
			Visibility = a["visibility"] switch { "invisible" => ViewStates.Invisible, "gone" => ViewStates.Gone, _ => ViewStates.Visible };
		}
		public View(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

		public Context Context { get; }
		public int Id { get; set; } = NoId;
		public ViewStates Visibility { get; set; }
		public Java.Lang.Object Tag { get; set; }
		public bool Clickable { get; set; }
		public bool Enabled { get; set; } = true;
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public IViewParent Parent { get; internal set; }
		public float Alpha { get; set; } = 1;
		public TouchDelegate TouchDelegate { get; set; }
		public bool HorizontalScrollBarEnabled { get; set; }
		public bool VerticalScrollBarEnabled { get; set; }
		internal virtual bool FocusableInTouchMode => false;

		internal View Root { get { var v = this; while (v.Parent is View p) v = p; return v; } }
		internal Activity Activity => Root.Owner;
		internal bool LaidOut => Activity?.LaidOut == true;
		internal bool IsFocused => Activity?.Focused == this;
		internal AndroidHost Host => Context.Host;

		// Once laid out, every view is as large as the phone's screen
		public int Width => LaidOut ? AndroidHost.ScreenWidth : 0;
		public int Height => LaidOut ? AndroidHost.ScreenHeight : 0;
		public IBinder WindowToken => Activity != null ? windowToken : null;

		public event EventHandler Click
		{
			add { click += value; Clickable = true; }
			remove { click -= value; }
		}
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public virtual bool PerformClick()
		{
			if (click == null)
				return false;
			click(this, EventArgs.Empty);
			return true;
		}

		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (Touch != null)
			{
				var args = new TouchEventArgs(true, e);
				Touch(this, args);
				if (args.Handled)
					return true;
			}
			return OnTouchEvent(e);
		}

		/// <summary>
		/// Always false here; on Android a clickable view handles the touch itself and clicks on
		/// Up.
		/// </summary>
		public virtual bool OnTouchEvent(MotionEvent e) => false;
		public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;
		protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }

		public bool RequestFocus()
		{
			var activity = Activity;
			// Any view of an activity takes focus here, whether or not it is focusable, whereas
			// Android returns false for a view that is not focusable.
			if (activity == null || activity.Focused == this)
				return activity != null;
			var old = activity.Focused;
			activity.Focused = this;
			old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
			FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
			return true;
		}

		public View FindViewById(int id) => Find(id);
		public T FindViewById<T>(int id) where T : View => (T)Find(id);
		internal virtual View Find(int id) => Id == id ? this : null;

		/// <summary>
		/// Only checks that the drawable exists; nothing is shown.
		/// </summary>
		public void SetBackgroundResource(int resid) { Context.Resources.CheckDrawable(resid); }
		/// <summary>
		/// Invalidate does nothing, as there is no drawing pass.
		/// </summary>
		public void Invalidate() { }
		public virtual void Draw(Canvas canvas) { OnDraw(canvas); }
		protected virtual void OnDraw(Canvas canvas) { }
		public bool Post(Action action) { Host.Enqueue(action, 0, null); return true; }

		public void GetHitRect(Rect outRect)
		{
			// The hit rect always starts at 0,0 and spans the whole screen once laid out, not the
			// view's real position.
			outRect.Left = 0;
			outRect.Top = 0;
			outRect.Right = Width;
			outRect.Bottom = Height;
		}

		public bool GetLocalVisibleRect(Rect r)
		{
			GetHitRect(r);
			return IsShown;
		}

		internal bool IsShown
		{
			get
			{
				for (var v = this; v != null; v = v.Parent as View)
					if (v.Visibility != ViewStates.Visible)
						return false;
				return Activity != null;
			}
		}

		// What a layout pass does to a view (lists fill their rows, pagers their pages)
		internal virtual void LayoutPass() { }

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
			public bool HasFocus { get; }
		}
	}

	public class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context) { }
		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int ChildCount => children.Count;
		public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
		internal IReadOnlyList<View> Children => children;
		// The children on the screen (a pager shows one page)
		internal virtual IEnumerable<View> Shown => children;

		public void AddView(View child) { AddView(child, child.LayoutParameters ?? NewLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)); }

		internal void AddView(View child, LayoutParams lp, bool layout = true)
		{
			if (child.Parent != null)
				throw new Java.Lang.RuntimeException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters = lp;
			child.Parent = this;
			children.Add(child);
			if (layout && LaidOut)
				Host.Enqueue(() => { if (child.Parent == this) child.LayoutPass(); }, 0, null);
		}

		public void RemoveView(View child)
		{
			if (children.Remove(child))
				child.Parent = null;
		}

		public void RemoveAllViews()
		{
			foreach (var c in children)
				c.Parent = null;
			children.Clear();
		}

		public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

		internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
		internal override void LayoutPass() { foreach (var c in children.ToList()) c.LayoutPass(); }
		internal virtual LayoutParams NewLayoutParams(int width, int height) => new LayoutParams(width, height);

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;
			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public int LeftMargin, TopMargin, RightMargin, BottomMargin;
			public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		internal LayoutInflater(Context context) { Context = context; }

		public Context Context { get; }
		public static LayoutInflater From(Context context) => (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var element = Context.Resources.Layout(resource).Root;
			if (element.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot)
					throw new Java.Lang.RuntimeException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				AddChildren(element, root);
				return root;
			}
			var view = Create(element);
			if (root == null)
				return view;
			var lp = Params(root, element);
			if (!attachToRoot)
			{
				view.LayoutParameters = lp;
				return view;
			}
			root.AddView(view, lp);
			return root;
		}

		ViewGroup.LayoutParams Params(ViewGroup parent, XElement element)
		{
			var a = new AttributeSet(element, Context.Resources);
			return parent.NewLayoutParams(a.Size("layout_width"), a.Size("layout_height"));
		}

		void AddChildren(XElement element, ViewGroup parent)
		{
			// requestFocus elements are skipped, so a layout's initial focus is not given here.
			foreach (var e in element.Elements().Where(e => e.Name.LocalName != "requestFocus"))
				parent.AddView(Create(e), Params(parent, e), false);
		}

		View Create(XElement element)
		{
			var name = element.Name.LocalName;
			var type = !name.Contains('.')
				? typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name)
				: Context.Host.AppAssembly.GetType(name) ?? typeof(View).Assembly.GetType(string.Join(".", name.Split('.').Select(s => char.ToUpperInvariant(s[0]) + s.Substring(1))));
			if (type == null || !typeof(View).IsAssignableFrom(type))
				throw new Java.Lang.RuntimeException("Error inflating class " + name);
			var view = (View)AndroidHost.New(type, Context, new AttributeSet(element, Context.Resources));
			if (view is ViewGroup group)
				AddChildren(element, group);
			return view;
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction { Next = 5, Done = 6 }
	[Flags] public enum HideSoftInputFlags { None = 0 }
	[Flags] public enum ShowFlags { Implicit = 1 }

	// The soft keyboard: which view it types into, if it is shown
	public class InputMethodManager : Java.Lang.Object
	{
		internal View Target;
		/// <summary>
		/// The flags are ignored and the view always becomes the target; hiding ignores the window
		/// token and always clears the target.
		/// </summary>
		public bool ShowSoftInput(View view, ShowFlags flags) { Target = view; return true; }
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { Target = null; return true; }
	}
}

namespace Android.Views.Animations { static class NamespaceMarker { } }
