using Android.Text;
using Android.Text.Style;
using Android.Util;
using Java.Lang;
using Android.Graphics;
using Org.Xml.Sax;

namespace job.Droid.Util
{
	class JobDescriptionParser
	{
		static readonly string inBulletStart = "@li-start@";
		static readonly string inBulletEnd = "@li-end@";

	}
}
