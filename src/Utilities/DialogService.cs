/*
 * Builds a ProgressDialog the user cannot dismiss; the caller shows it and dismisses it.
 */
using Android.App;
using Android.Content;

namespace obnetra.Utilities
{
    public static class DialogService
    {
        public static ProgressDialog CreateAlertDialog(Context context)
        {
            var dialog = new ProgressDialog(context);
            dialog.SetCancelable(false);
            return dialog;
        }
    }
}
