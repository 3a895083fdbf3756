/*
 * Autocomplete field that tells an attached SearchMaskSkillLevelFragment to restore its search
 * phrase when the back key goes down before the input method sees it. The key is still passed to
 * the base handling afterwards, so the default back behaviour runs as well.
 */
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Content;
using Android.Views;
using System;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Text;

namespace job.Droid
{
    public class CustomEditTextSearchPhrase : AutoCompleteTextView
    {
        Context mContext;
        job.Droid.UI.SearchMaskSkillLevelFragment mapFragment;
        public CustomEditTextSearchPhrase(Context context) : base(context)
        {
            mContext = context;
        }

        public CustomEditTextSearchPhrase(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
        }

        public CustomEditTextSearchPhrase(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            mContext = context;
        }

        /// <summary>
        /// The cast means any Fragment that is not a SearchMaskSkillLevelFragment throws
        /// InvalidCastException. Passing null leaves no fragment attached.
        /// </summary>
        public void setCurrentFragment(Android.App.Fragment fragment)
        {
            mapFragment = (job.Droid.UI.SearchMaskSkillLevelFragment)fragment;
        }

        public override bool OnKeyPreIme(Keycode keyCode, KeyEvent events)
        {
            // Only the down action triggers the restore, so it runs once per press and not again
            // on key up.
            if (keyCode == Keycode.Back && events.Action == KeyEventActions.Down)
            {
                if (mapFragment != null)
                {
                    mapFragment.restoreSearchSettingPhrase();
                }
            }
            return base.OnKeyPreIme(keyCode, events);
        }
    }
}
