/*
 * Builds a contact row that pairs an icon with a title and picks the icon drawable from a Type
 * value. The constructor inflates the row layout and, on tablets, sets the title to the medium
 * font. SetType then maps the type to a drawable. For CallContact, ApplyOnline and Download it
 * also restyles the title, and for Download it shrinks the icon to 28 dp.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using job.Droid.Util;
using Android.Graphics;
using Android.Views.Animations;
using Android.Support.V4.View.Accessibility;

namespace job.Droid.UI {
	class ContactItem : RelativeLayout {
		public enum Type {
			AddContact, MapContact, MessageContact, CallContact, ApplyOnline, Share, Download
		}

		public TextView TitleView;
		public ImageView IconView;

		public ContactItem(Context context, Android.Util.IAttributeSet attributes) : base(context, attributes) {

			var layout_inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			// Because attachToRoot is true, Inflate returns this layout itself, so the lookups
			// below search the freshly inflated children.
			View view = layout_inflater.Inflate(Resource.Layout.job_details_contactbutton, this, true);
			IconView = view.FindViewById<ImageView>(Resource.Id.contact_icon);
			TitleView = view.FindViewById<TextView>(Resource.Id.contact_title);

			if (context.Resources.GetBoolean(Resource.Boolean.isTablet)) {
				TitleView.SetTypeface(FontLoader.Instance(context).Medium, Android.Graphics.TypefaceStyle.Normal);
			}
		}

		public void SetType(Type type) {
			// Zero means "no drawable chosen". Every declared Type sets a value, so only an
			// integer cast outside the enum leaves the current icon unchanged.
			int resId = 0;
			if (type == Type.AddContact) {
				resId = Resource.Drawable.details_icon_addressbook;
			} else if (type == Type.MapContact) {
				resId = Resource.Drawable.details_icon_map;
			} else if (type == Type.MessageContact) {
				resId = Resource.Drawable.details_icon_mail;
			} else if (type == Type.CallContact) {
				resId = Resource.Drawable.details_icon_phone;
				TitleView.SetTextAppearance(Context, Resource.Style.BodyOne);
			} else if (type == Type.ApplyOnline) {
				resId = Resource.Drawable.details_icon_online;
				TitleView.SetTextAppearance(Context, Resource.Style.BodyOne);
			} else if (type == Type.Share) {
				resId = Resource.Drawable.details_icon_share;
			} else if (type == Type.Download) {
				resId = Resource.Drawable.details_icon_download;
				TitleView.SetTextAppearance(Context, Resource.Style.BodyOne);
				// The cast requires the icon's parent in the inflated layout to be a
				// RelativeLayout.
				RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)IconView.LayoutParameters;
				var iconSizeInPx = UIHelper.Instance().dpToPx(28);
				layoutParams.Height = iconSizeInPx;
				layoutParams.Width = iconSizeInPx;
				// Reassigning LayoutParameters is what makes the new width and height take effect
				// on the next layout pass.
				IconView.LayoutParameters = layoutParams;
			}

			if (resId != 0) {
				IconView.SetImageResource(resId);
			}
		}
	}
}
