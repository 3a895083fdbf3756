/*
 * Splits a job description on tagged bullet items, turning each item into an inflated bullet row
 * and each non-blank line between items into a plain TextView.
 */
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Java.Lang;
using Android.Graphics;
using Org.Xml.Sax;
using Android.App;
using Android.Views;
using Android.Widget;
using System.Text.RegularExpressions;

namespace job.Droid.Util
{
	class JobDescriptionParser
	{
		static readonly string inBulletStart = "@li-start@";
		static readonly string inBulletEnd = "@li-end@";

		// Fills the layout with the text's paragraphs and a bullet row for each marked item
		public static void ExtractBulletPoints(string text, LinearLayout layout, Activity activity)
		{
			layout.RemoveAllViews();
			// The capture group keeps each matched item in the split result. The lazy .*? stops at
			// the first end tag, so neighbouring items stay separate, and Singleline lets an item
			// span lines. Example: "a@li-start@x@li-end@b" splits into "a", the tagged item and
			// "b".
			foreach (string part in Regex.Split(text, "(" + inBulletStart + ".*?" + inBulletEnd + ")", RegexOptions.Singleline))
			{
				if (part.StartsWith(inBulletStart))
				{
					View bulletPoint = activity.LayoutInflater.Inflate(Resource.Layout.BulletPoint, layout, false);
					bulletPoint.FindViewById<TextView>(Resource.Id.textBulletPoint).Text = part.Substring(inBulletStart.Length, part.Length - inBulletStart.Length - inBulletEnd.Length).Trim();
					layout.AddView(bulletPoint);
				}
				else
				{
					foreach (string paragraph in part.Split('\n'))
					{
						if (paragraph.Trim().Length > 0)
						{
							layout.AddView(new TextView(activity) { Text = paragraph.Trim() });
						}
					}
				}
			}
		}
	}
}
