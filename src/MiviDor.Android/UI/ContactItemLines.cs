/*
 * Two compound list rows for contact or action entries: one shows a title only, the other adds a
 * second text line. Each row inflates its own layout into itself, exposes the title and icon views
 * as public fields for callers to fill, and applies an optional custom font chosen by a boolean
 * resource. SetType maps an action kind to an icon drawable. For the call, online-apply and
 * download kinds it also switches the title to a shared text style, and download additionally
 * resizes the icon to 28 dp square. Both classes carry the same enum and mapping, so a new kind
 * has to be added to each.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using Android.Util;
using Android.Content.PM;
using job.Droid.Util;

namespace job.Droid.UI
{
    /// <summary>
    /// Row with a title and a second text line, filled by callers through the public view fields
    /// after construction.
    /// </summary>
    class ContactItemTwoLines : RelativeLayout
    {

        public TextView TitleView;
        public ImageView IconView;
        public TextView TitleSecondLineView;

        /// <summary>
        /// Kinds of action a row can show; SetType turns each into an icon and, for some, a title
        /// style.
        /// </summary>
        public enum Type
        {
            AddContact,
            MapContact,
            MessageContact,
            CallContact,
            ApplyOnline,
            Share,
            Download
        }

        /// <summary>
        /// Inflating with attachToRoot true adds the layout's children to this view and returns
        /// this view itself, so the lookups search this row. The layout must contain icon,
        /// titleView and titleSecondLineView, or the fields stay null and the font step throws.
        /// </summary>
        public ContactItemTwoLines(Context context, IAttributeSet attributes) : base(context, attributes)
        {
            View view = (context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater)
                .Inflate(Resource.Layout.list_contact_titleonly2, this, true);

            this.IconView = view.FindViewById<ImageView>(Resource.Id.icon);
            this.TitleView = view.FindViewById<TextView>(Resource.Id.titleView);
            this.TitleSecondLineView = view.FindViewById<TextView>(Resource.Id.titleSecondLineView);

            // The font is applied only when the customFont resource is true; otherwise the
            // typeface from the layout stays.
            if (context.Resources.GetBoolean(Resource.Boolean.customFont))
            {
                this.TitleView.SetTypeface(FontLoader.Instance(context).Medium, TypefaceStyle.Normal);
                this.TitleSecondLineView.SetTypeface(FontLoader.Instance(context).Medium, TypefaceStyle.Normal);
            }
        }

        /// <summary>
        /// Picks a drawable id per kind in the if-chain. The title style and icon size set here are
        /// not reset by a later call with another kind.
        /// </summary>
        public void SetType(Type type)
        {
            int iconImageResource = 0;

            if (type == Type.AddContact)
            {
                iconImageResource = Resource.Drawable.icon_list_addcontact;
            }
            else if (type == Type.MapContact)
            {
                iconImageResource = Resource.Drawable.icon_list_map;
            }
            else if (type == Type.MessageContact)
            {
                iconImageResource = Resource.Drawable.icon_list_msg;
            }
            else if (type == Type.CallContact)
            {
                iconImageResource = Resource.Drawable.icon_list_call;
                this.TitleView.SetTextAppearance(this.Context, Resource.Style.Contactitem_Callable_Style);
            }
            else if (type == Type.ApplyOnline)
            {
                iconImageResource = Resource.Drawable.icon_list_openinbrowser;
                this.TitleView.SetTextAppearance(this.Context, Resource.Style.Contactitem_Callable_Style);
            }
            else if (type == Type.Share)
            {
                iconImageResource = Resource.Drawable.icon_list_share;
            }
            else if (type == Type.Download)
            {
                iconImageResource = Resource.Drawable.icon_list_download;
                this.TitleView.SetTextAppearance(this.Context, Resource.Style.Contactitem_Callable_Style);

                // The cast requires the icon's parent to be a RelativeLayout, and the params are
                // assigned back so the view picks up the new 28 dp width and height, converted to
                // pixels through UIHelper.
                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)this.IconView.LayoutParameters;
                int iconSizeInPx = UIHelper.Instance().dpToPx(28);
                layoutParams.Height = iconSizeInPx;
                layoutParams.Width = iconSizeInPx;
                this.IconView.LayoutParameters = layoutParams;
            }

            // Android resource ids are never 0, so 0 means no branch matched and the icon keeps
            // its current image.
            if(iconImageResource != 0)
                this.IconView.SetImageResource(iconImageResource);
        }
    }

    /// <summary>
    /// Same as the two-line row, but it inflates list_contact_titleonly, which has no second line,
    /// so only the title gets the custom font.
    /// </summary>
    class ContactItemSingleLine : RelativeLayout
    {

        public TextView TitleView;
        public ImageView IconView;

        public enum Type
        {
            AddContact,
            MapContact,
            MessageContact,
            CallContact,
            ApplyOnline,
            Share,
            Download
        }

        public ContactItemSingleLine(Context context, IAttributeSet attributes) : base(context, attributes)
        {
            View view = (context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater)
                .Inflate(Resource.Layout.list_contact_titleonly, this, true);

            this.IconView = view.FindViewById<ImageView>(Resource.Id.icon);
            this.TitleView = view.FindViewById<TextView>(Resource.Id.titleView);

            if (context.Resources.GetBoolean(Resource.Boolean.customFont))
            {
                this.TitleView.SetTypeface(FontLoader.Instance(context).Medium, TypefaceStyle.Normal);
            }
        }

        /// <summary>
        /// Same mapping as ContactItemTwoLines.SetType; the two must be kept in step.
        /// </summary>
        public void SetType(Type type)
        {
            int iconImageResource = 0;

            if (type == Type.AddContact)
            {
                iconImageResource = Resource.Drawable.icon_list_addcontact;
            }
            else if (type == Type.MapContact)
            {
                iconImageResource = Resource.Drawable.icon_list_map;
            }
            else if (type == Type.MessageContact)
            {
                iconImageResource = Resource.Drawable.icon_list_msg;
            }
            else if (type == Type.CallContact)
            {
                iconImageResource = Resource.Drawable.icon_list_call;
                this.TitleView.SetTextAppearance(this.Context, Resource.Style.Contactitem_Callable_Style);
            }
            else if (type == Type.ApplyOnline)
            {
                iconImageResource = Resource.Drawable.icon_list_openinbrowser;
                this.TitleView.SetTextAppearance(this.Context, Resource.Style.Contactitem_Callable_Style);
            }
            else if (type == Type.Share)
            {
                iconImageResource = Resource.Drawable.icon_list_share;
            }
            else if (type == Type.Download)
            {
                iconImageResource = Resource.Drawable.icon_list_download;
                this.TitleView.SetTextAppearance(this.Context, Resource.Style.Contactitem_Callable_Style);

                RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)this.IconView.LayoutParameters;
                int iconSizeInPx = UIHelper.Instance().dpToPx(28);
                layoutParams.Height = iconSizeInPx;
                layoutParams.Width = iconSizeInPx;
                this.IconView.LayoutParameters = layoutParams;
            }

            if (iconImageResource != 0)
                this.IconView.SetImageResource(iconImageResource);
        }
    }
}
