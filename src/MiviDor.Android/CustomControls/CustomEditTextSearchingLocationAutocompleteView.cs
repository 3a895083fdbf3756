/*
 * Autocomplete field that routes the back key to the attached SearchMaskSkillLevelFragment while
 * that fragment reports its map search view as expanded. In that case the key is consumed. In
 * every other case, including when no fragment is attached, the key falls through to the default
 * pre-input-method handling.
 */
using Android.Runtime;
using Android.Util;
using Android.Widget;
using System;
using Android.Content;
using Android.Views;


namespace job.Droid
{
    public class CustomEditText : AutoCompleteTextView
    {
        Context mContext;
        job.Droid.UI.SearchMaskSkillLevelFragment mapFragment;
        public CustomEditText(Context context) : base(context)
        {
            mContext = context;
        }

        public CustomEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
        }

        public CustomEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            mContext = context;
        }

        public void setCurrentFragment(Android.App.Fragment fragment)
        {
            // The cast means any other fragment type throws InvalidCastException.
            mapFragment = (job.Droid.UI.SearchMaskSkillLevelFragment)fragment;
        }

        public override bool OnKeyPreIme(Keycode keyCode, KeyEvent events)
        {
            if (keyCode == Keycode.Back && events.Action == KeyEventActions.Down)
            {
                if (mapFragment != null)
                {
                    if (mapFragment.searchViewMapExpanded == true)
                    {
                        mapFragment.SoftKeyBoardOnBackPressed();
						// Returning true consumes the key, so the input method does not also act
						// on this back press.
						return true;
                    }
                }
            }
            return base.OnKeyPreIme(keyCode, events);
        }
    }
}
