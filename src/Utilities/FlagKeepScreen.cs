/*
 * Reads the keep-screen-on preference, false when unset, and applies it to one activity's window.
 */
using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Views;

namespace obnetra.Utilities
{
    public static class FlagKeepScreen
    {
        public static bool GetFlagKeepScreen(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(Constants.Constant.FLAG_KEEP_SCREEN, false);
        }

        public static void SetFlagKeepScreenToApp(Activity activity, bool isKeepScreen)
        {
            // The mask limits the change to KeepScreenOn: true sets it, false clears it, and other
            // flags stay.
            activity.Window.SetFlags(isKeepScreen ? WindowManagerFlags.KeepScreenOn : 0, WindowManagerFlags.KeepScreenOn);
        }
    }
}
