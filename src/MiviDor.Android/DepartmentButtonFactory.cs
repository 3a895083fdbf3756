/*
 * Builds department filter groups: one inflated group view per title, holding a hidden container
 * with one sub-row per identifier. Each sub-row gets an icon chosen by app and identifier and a
 * label read from the department repository. Each sub-row carries a DepartmentButtonHolder as its
 * Tag, so callers can reach its checkbox, button and divider without searching the view tree.
 * Groups outside a fixed set of titles toggle their container on click; the listed titles show no
 * arrow and never expand. Tablets get dividers and taller rows.
 */
using System;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using CysaDex.Core.BusinessLogic;

namespace job.Droid
{
	/// <summary>
	/// View-tag holder for one sub-row; title holds the group's title, not the sub-row's own label.
	/// </summary>
	class DepartmentButtonHolder : Java.Lang.Object
	{
		public CheckBox checkBox;
		public Button button;
		public View divider;
		public string title;
	}

	class DepartmentButtonFactory
	{
		public static View DepartmentButtonOfType(string title, List<int> identifiers, LayoutInflater inflater, AppName app, bool isTablet)
		{
			// Inflated without a parent, so root layout attributes from the XML are not applied;
			// the sub-rows below therefore set explicit LayoutParams.
			var button = inflater.Inflate(Resource.Layout.DepartmentToggle, null);
			var buttonContainer = button.FindViewById<LinearLayout>(Resource.Id.department_subviews_container);
			var titleView = button.FindViewById<TextView>(Resource.Id.departmentButtonLabel);
			titleView.Text = title;
			var checkBoxView = button.FindViewById<CheckBox>(Resource.Id.departmentCheckbox);
			var divider = button.FindViewById(Resource.Id.othersDivider);
			if (isTablet)
			{
				divider.Visibility = ViewStates.Visible;
			}
			else
			{
				divider.Visibility = ViewStates.Gone;
			}

			var collapseView = button.FindViewById<ImageView>(Resource.Id.departmentButtonImage);

			// The titles that hide the arrow depend on the app: for AppName.mividor "Vertrieb"
			// joins "Personal" and "Backoffice". This list must match the click-handler checks
			// below, or a group would show an arrow without toggling, or toggle without one.
			if (app == AppName.mividor)
			{
				if (title.Equals("Personal") || title.Equals("Backoffice") || title.Equals("Vertrieb"))
					collapseView.Visibility = ViewStates.Invisible;
				else
					collapseView.Visibility = ViewStates.Visible;
			}
			else
			{
				if (title.Equals("Personal") || title.Equals("Backoffice"))
					collapseView.Visibility = ViewStates.Invisible;
				else
					collapseView.Visibility = ViewStates.Visible;
			}

			for (int i = 0; i < identifiers.Count; i++)
			{
				var content = inflater.Inflate(Resource.Layout.DepartmentSubToggle, null);
				// Throws for an app that is neither AppName.ixrovex nor AppName.mividor; an
				// identifier with no case gives 0.
				var buttonImage = ResourceIdForIdentifier(app, identifiers[i]);
				var imageView = content.FindViewById<ImageView>(Resource.Id.departmentButtonImage);
				imageView.SetImageResource(buttonImage);
				var contentLabel = content.FindViewById<TextView>(Resource.Id.departmentButtonLabel);
				// NameForId reloads the ordered department list on every call, so each sub-row
				// queries the repository again.
				contentLabel.Text = NameForId(identifiers[i]);
				var contentCheckBox = content.FindViewById<CheckBox>(Resource.Id.departmentCheckbox);
				var holder = new DepartmentButtonHolder();
				holder.checkBox = contentCheckBox;
				holder.title = title;
				holder.button = content.FindViewById<Button>(Resource.Id.departmentButton);
				holder.divider = content.FindViewById<View>(Resource.Id.divider);
				holder.divider.Visibility = isTablet ? ViewStates.Visible : ViewStates.Gone;
				content.Tag = holder;
				// Heights are given in dp and converted to pixels: 42 dp on phones, 54 dp on
				// tablets.
				var buttonHeight = UIHelper.Instance().dpToPx(42);
				if (isTablet)
				{
					buttonHeight = UIHelper.Instance().dpToPx(54);
				}
				var buttonParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, buttonHeight);
				content.LayoutParameters = buttonParams;
				buttonContainer.AddView(content);
			}
			// Every group starts collapsed; a click flips the container between Gone and Visible
			// and shows the collapse icon while it is open.
			buttonContainer.Visibility = ViewStates.Gone;
			if (app == AppName.mividor)
			{
				if (!title.Equals("Personal") && !title.Equals("Backoffice") && !title.Equals("Vertrieb"))
				{
					button.Click += (object sender, EventArgs e) =>
					{
						if (buttonContainer.Visibility == ViewStates.Visible)
						{
							collapseView.SetImageResource(Resource.Drawable.expand);
							buttonContainer.Visibility = ViewStates.Gone;
						}
						else
						{
							collapseView.SetImageResource(Resource.Drawable.collapse);
							buttonContainer.Visibility = ViewStates.Visible;
						}
					};
				}
			}
			else
			{
				if (!title.Equals("Personal") && !title.Equals("Backoffice"))
				{
					button.Click += (object sender, EventArgs e) =>
					{
						if (buttonContainer.Visibility == ViewStates.Visible)
						{
							collapseView.SetImageResource(Resource.Drawable.expand);
							buttonContainer.Visibility = ViewStates.Gone;
						}
						else
						{
							collapseView.SetImageResource(Resource.Drawable.collapse);
							buttonContainer.Visibility = ViewStates.Visible;
						}
					};
				}
			}

			return button;
		}

		/// <summary>
		/// Maps an identifier to a drawable id for each app. AppName.ixrovex knows 0 to 18, where 9
		/// to 16 reuse the icons of 1 to 8; AppName.mividor knows 0 to 10. Any other identifier
		/// returns 0, and any other app throws.
		/// </summary>
		static int ResourceIdForIdentifier(AppName app, int identifier)
		{
			int drawableResource = 0;
			if (app == AppName.ixrovex)
			{
				switch (identifier)
				{
					case 0:
						drawableResource = Resource.Drawable.department;
						break;
					case 1:
						drawableResource = Resource.Drawable.personal;
						break;
					case 2:
						drawableResource = Resource.Drawable.sales;
						break;
					case 3:
						drawableResource = Resource.Drawable.backoffice;
						break;
					case 4:
						drawableResource = Resource.Drawable.careconception;
						break;
					case 5:
						drawableResource = Resource.Drawable.othercategory;
						break;
					case 6:
						drawableResource = Resource.Drawable.technic;
						break;
					case 7:
						drawableResource = Resource.Drawable.security;
						break;
					case 8:
						drawableResource = Resource.Drawable.retail;
						break;
					case 9:
						drawableResource = Resource.Drawable.personal;
						break;
					case 10:
						drawableResource = Resource.Drawable.sales;
						break;
					case 11:
						drawableResource = Resource.Drawable.backoffice;
						break;
					case 12:
						drawableResource = Resource.Drawable.careconception;
						break;
					case 13:
						drawableResource = Resource.Drawable.othercategory;
						break;
					case 14:
						drawableResource = Resource.Drawable.technic;
						break;
					case 15:
						drawableResource = Resource.Drawable.security;
						break;
					case 16:
						drawableResource = Resource.Drawable.retail;
						break;
					case 17:
						drawableResource = Resource.Drawable.zentevel_other;
						break;
					case 18:
						drawableResource = Resource.Drawable.zentevel_careconception;
						break;
					default: break;
				}
			}
			else if (app == AppName.mividor)
			{
				switch (identifier)
				{
					case 0:
						drawableResource = Resource.Drawable.department;
						break;
					case 1:
						drawableResource = Resource.Drawable.mividor_other;
						break;
					case 2:
						drawableResource = Resource.Drawable.engineering;
						break;
					case 3:
						drawableResource = Resource.Drawable.firststage;
						break;
					case 4:
						drawableResource = Resource.Drawable.scientific;
						break;
					case 5:
						drawableResource = Resource.Drawable.procurement;
						break;
					case 6:
						drawableResource = Resource.Drawable.mividor_sales;
						break;
					case 7:
						drawableResource = Resource.Drawable.administration;
						break;
					case 8:
						drawableResource = Resource.Drawable.media;
						break;
					case 9:
						drawableResource = Resource.Drawable.career;
						break;
					case 10:
						drawableResource = Resource.Drawable.dual;
						break;
					default: break;
				}
			}
			else
			{
				throw new Exception("App name could not be determined");
			}
			return drawableResource;
		}

		/// <summary>
		/// Identifier 0 stands for all departments and returns "Alle". Any other identifier n reads
		/// entry n-1 of the ordered department list; for example, 3 reads index 2.
		/// </summary>
		static string NameForId(int identifier)
		{
			var departments = CysaDex.Core.Database.JobDatabase.Database().DepartmentRepository.GetOrderedItems();
			if (identifier == 0)
			{
				return "Alle";
			}
			else
			{
				identifier--;
			}
			return departments[identifier].Name;
		}
	}
}
