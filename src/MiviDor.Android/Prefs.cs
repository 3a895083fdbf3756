/*
 * Constant preference names and keys, and the enum of last-screen values.
 */
namespace job.Droid
{
	static class Prefs
	{
		public const string Global = "global";
		public const string KeyLastScreen = "last_screen";
		public const string KeySearchMask = "search_mask";
	}

	enum KeyLastScreenValue
	{
		SearchMask = 0,
		Jobs = 1,
		Favorites = 2
	}
}
