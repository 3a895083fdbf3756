/*
 * Builds one skill-level filter row: inflates the row layout, sets an icon and a label from the
 * target-group repository, and tags the view with a SkillButtonHolder so callers can reach its
 * checkbox, button and divider. Rows are 42 dp high on phones and 54 dp on tablets, with the
 * divider shown only on tablets.
 */
using System;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using CysaDex.Core.Database;

namespace job.Droid
{
	class SkillButtonHolder : Java.Lang.Object
	{
		public CheckBox checkBox;
		public Button button;
		public View divider;
	}
	class SkillButtonFactory
	{
		public static View StyleButtonOfType(int identifier, LayoutInflater inflater, bool isTablet)
		{
			var content = inflater.Inflate(Resource.Layout.DepartmentSkillToggle, null);
			var buttonImage = ResourceIdForIdentifier(identifier);
			var imageView = content.FindViewById<ImageView>(Resource.Id.departmentButtonImage);
			imageView.SetImageResource(buttonImage);
			var contentLabel = content.FindViewById<TextView>(Resource.Id.departmentButtonLabel);
			contentLabel.Text = NameForId(identifier);
			var contentCheckBox = content.FindViewById<CheckBox>(Resource.Id.departmentCheckbox);
			var holder = new SkillButtonHolder();
			holder.checkBox = contentCheckBox;
			holder.button = content.FindViewById<Button>(Resource.Id.departmentButton);
			holder.divider = content.FindViewById<View>(Resource.Id.divider);
			holder.divider.Visibility = isTablet ? ViewStates.Visible : ViewStates.Gone;
			content.Tag = holder;
			var buttonHeight = UIHelper.Instance().dpToPx(42);
			if (isTablet)
			{
				buttonHeight = UIHelper.Instance().dpToPx(54);
			}
			var buttonParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, buttonHeight);
			content.LayoutParameters = buttonParams;

			return content;
		}

		/// <summary>
		/// Only identifiers 5 to 8 get an icon; any other identifier returns the starting value 5
		/// unchanged.
		/// </summary>
		static int ResourceIdForIdentifier(int identifier)
		{
			int drawableResource = 5;
			switch (identifier)
			{
				case 5:
					drawableResource = Resource.Drawable.graduate;
					break;
				case 6:
					drawableResource = Resource.Drawable.professional;
					break;
				case 7:
					drawableResource = Resource.Drawable.junior;
					break;
				case 8:
					drawableResource = Resource.Drawable.senior;
					break;
			}
			return drawableResource;
		}

		/// <summary>
		/// Identifiers start at 5: identifier 5 reads index 0 of the ordered target groups, and 8
		/// reads index 3.
		/// </summary>
		public static string NameForId(int identifier)
		{
			var levels = JobDatabase.Database().TargetGroupRepository.GetOrderedItems();
			return levels[identifier - 5].Name;
		}
	}
}
