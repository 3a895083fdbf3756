/*
 * Holds four Roboto typefaces loaded from the app's assets in one shared instance. Instance
 * creates it on the first call and then returns the same object whatever Context is passed.
 * CreateFontLoader reloads all four each time and replaces the shared instance.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace job.Droid.Util
{
    class FontLoader
    {
        public Typeface Thin;
        public Typeface Light;
        public Typeface Regular;
        public Typeface Medium;
        private static FontLoader _Instance;

        public static FontLoader CreateFontLoader(Context c)
        {
            _Instance = new FontLoader();
            _Instance.Thin = Typeface.CreateFromAsset(c.Assets, "fonts/Roboto-Thin.ttf");
            _Instance.Light = Typeface.CreateFromAsset(c.Assets, "fonts/Roboto-Light.ttf");
            _Instance.Regular = Typeface.CreateFromAsset(c.Assets, "fonts/Roboto-Regular.ttf");
            _Instance.Medium = Typeface.CreateFromAsset(c.Assets, "fonts/Roboto-Medium.ttf");
            return _Instance;
        }

        public static FontLoader Instance(Context c)
        {
            if (_Instance == null)
            {
                CreateFontLoader(c);
            }
            return _Instance;
        }
    }
}
