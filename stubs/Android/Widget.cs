// Stand-in for Android.Widget: text, buttons, images, layouts, lists with their adapters, drop-down suggestions, toasts.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }
	public enum LayoutRules { AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12 }

	public class Toast : Java.Lang.Object
	{
		readonly AndroidHost host;
		readonly string text;
		Toast(Context context, string text) { host = context.Host; this.text = text; }
		/// <summary>
		/// The duration is ignored here and Show only records the text with the host, while Android
		/// shows the toast on screen for a short or long time.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context, context.GetString(resId));
		public void Show() { host.Toasts.Add(text); }
	}

	public class TextView : View
	{
		string text = "";

		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			if (attrs is AttributeSet a)
			{
				text = a.Text("text") ?? "";
				Hint = a.Text("hint");
			}
		}
		public TextView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

		public enum BufferType { Normal, Spannable, Editable }

		public string Text
		{
			get => text;
			set
			{
				text = value ?? "";
				AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
			}
		}
		public Java.Lang.ICharSequence TextFormatted { get => new Spanned(text); set => Text = value?.ToString(); }
		public string Hint { get; set; }
		internal Typeface Typeface;

		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		public void SetText(int resid) { Text = Context.GetString(resid); }
		public void SetText(int resid, BufferType type) { SetText(resid); }
		public void SetText(string text, BufferType type) { Text = text; }
		public void SetHint(int resid) { Hint = Context.GetString(resid); }
		/// <summary>
		/// The style argument is ignored in this stub, while Android applies it to the typeface.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; }
		/// <summary>
		/// The style is only looked up by name here and none of its attributes reach the view,
		/// unlike Android, which applies them to the text.
		/// </summary>
		public void SetTextAppearance(Context context, int resId) { context.Resources.Value("style/" + context.Resources.Name(resId).name); }

		internal void RaiseEditorAction(ImeAction action) { EditorAction?.Invoke(this, new EditorActionEventArgs(false, this, action, null)); }

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, TextView v, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
			public bool Handled { get; set; }
			public ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { Clickable = true; }
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
		public EditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Clickable = true; }
		internal override bool FocusableInTouchMode => true;
	}

	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView(Context context) : base(context) { }
		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		public IListAdapter Adapter { get; set; }
		public bool IsPopupShowing { get; private set; }
		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

		public void ShowDropDown() { IsPopupShowing = true; }
		public void DismissDropDown() { IsPopupShowing = false; }

		// The user picks suggestion n: the text becomes it, the drop-down closes
		internal void Pick(int n)
		{
			Text = Adapter.GetItem(n)?.ToString();
			DismissDropDown();
			// Parent and View reach the handler as null here, whereas Android passes the drop-down
			// list and the picked row.
			ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, n, Adapter.GetItemId(n)));
		}
	}

	public class Button : TextView
	{
		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
	}

	public class CompoundButton : Button
	{
		public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { Checked = (attrs as AttributeSet)?["checked"] == "true"; }
		public bool Checked { get; set; }
		public Drawable ButtonDrawable { get; private set; }
		public void SetButtonDrawable(Drawable d) { ButtonDrawable = d; }

		public override bool PerformClick()
		{
			Checked = !Checked;
			return base.PerformClick();
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		/// <summary>
		/// Only checks that the resource is a drawable and sets no image, while Android shows it in
		/// the view.
		/// </summary>
		public void SetImageResource(int resId) { Context.Resources.CheckDrawable(resId); }
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal override ViewGroup.LayoutParams NewLayoutParams(int width, int height) => new LayoutParams(width, height);

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal override ViewGroup.LayoutParams NewLayoutParams(int width, int height) => new LayoutParams(width, height);

		public new class LayoutParams : MarginLayoutParams
		{
			readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();
			public LayoutParams(int width, int height) : base(width, height) { }
			/// <summary>
			/// The rules are only stored and nothing here reads them, unlike Android, which places
			/// the child by them.
			/// </summary>
			public void AddRule(LayoutRules verb) { rules[verb] = -1; }
			public void AddRule(LayoutRules verb, int anchor) { rules[verb] = anchor; }
		}
	}

	public class SearchView : LinearLayout
	{
		public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public interface IListAdapter
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		internal event Action Changed;
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public void NotifyDataSetChanged() { Changed?.Invoke(); }
	}

	public abstract class ArrayAdapter : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		internal ArrayAdapter(Context context, int resource) { this.context = context; this.resource = resource; }
		internal abstract object Item(int position);
		public override Java.Lang.Object GetItem(int position) => new Java.Lang.Boxed(Item(position));
		public override long GetItemId(int position) => position;
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
			if (view is TextView text)
				text.Text = Item(position)?.ToString();
			return view;
		}
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		readonly IList<T> objects;
		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId) { this.objects = objects; }
		public override int Count => objects.Count;
		public new T GetItem(int position) => objects[position];
		internal override object Item(int position) => objects[position];
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public class AbsListView : AdapterView
	{
		public AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<ScrollEventArgs> Scroll;
		// Every row is on the screen
		public int FirstVisiblePosition => 0;
		public int LastVisiblePosition => ChildCount - 1;
		/// <summary>
		/// Does nothing in this stub, where Android scrolls the list.
		/// </summary>
		public void SmoothScrollToPosition(int position) { }
		internal void RaiseScroll() { Scroll?.Invoke(this, new ScrollEventArgs()); }

		public class ScrollEventArgs : EventArgs { }
	}

	// Rows: the header views, a view for each of the adapter's items, the footer views; laid out like a layout pass
	public class ListView : AbsListView
	{
		readonly List<View> headers = new List<View>(), footers = new List<View>();
		IListAdapter adapter;
		bool layoutPending;

		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public IListAdapter Adapter
		{
			get => adapter;
			set
			{
				if (adapter is BaseAdapter old)
					old.Changed -= RequestLayout;
				adapter = value;
				if (value is BaseAdapter b)
					b.Changed += RequestLayout;
				RequestLayout();
			}
		}

		/// <summary>
		/// Data and isSelectable are ignored here, while Android uses them as the header's item and
		/// to decide whether it can be selected.
		/// </summary>
		public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable) { headers.Add(v); RequestLayout(); }
		public void AddFooterView(View v, Java.Lang.Object data, bool isSelectable) { footers.Add(v); RequestLayout(); }
		/// <summary>
		/// Does nothing in this stub, unlike Android, which selects the row and scrolls to it.
		/// </summary>
		public void SetSelection(int position) { }

		void RequestLayout()
		{
			if (layoutPending || !LaidOut)
				return;
			layoutPending = true;
			Host.Enqueue(() => { layoutPending = false; LayoutPass(); }, 0, null);
		}

		internal override void LayoutPass()
		{
			RemoveAllViews();
			var rows = headers.ToList();
			for (int i = 0; i < (adapter?.Count ?? 0); i++)
				rows.Add(adapter.GetView(i, null, this));
			foreach (var row in rows.Concat(footers))
				AddView(row, row.LayoutParameters ?? NewLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent), false);
			base.LayoutPass();
			RaiseScroll();
		}

		internal void Pick(int position)
		{
			var row = position - headers.Count;
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, GetChildAt(position), position, row >= 0 && row < adapter.Count ? adapter.GetItemId(row) : -1));
		}
	}
}
