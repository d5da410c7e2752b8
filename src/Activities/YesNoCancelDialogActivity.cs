/*
 * Shows a three-button confirmation whose icon, title and description come as resource ids in the
 * intent extras. The choice goes back to the caller of StartActivityForResult as the result code:
 * Yes gives Ok, No gives Canceled, and Cancel or Back give FirstUser.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace obnetra.Activities
{
    [Activity(Theme = "@style/DialogTheme")]
    public class YesNoCancelDialogActivity : AppCompatLocaleActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_yes_no_cancel_dialog_layout);

            FindViewById<ImageView>(Resource.Id.mYesNoCancelIconImg).SetImageResource(Intent.GetIntExtra(Constants.Constant.YES_NO_CANCEL_ICON_ID, -1));
            FindViewById<TextView>(Resource.Id.mYesNoCancelTitleTv).Text = Resources.GetString(Intent.GetIntExtra(Constants.Constant.YES_NO_CANCEL_TITLE_ID, -1));
            FindViewById<TextView>(Resource.Id.mYesNoCancelDescriptionTv).Text = Resources.GetString(Intent.GetIntExtra(Constants.Constant.YES_NO_CANCEL_DESCRIPTION_ID, -1));

            FindViewById<Button>(Resource.Id.mYesNoCancelYesBtn).Click += (o, v) => Answer(Result.Ok);
            FindViewById<Button>(Resource.Id.mYesNoCancelNoBtn).Click += (o, v) => Answer(Result.Canceled);
            FindViewById<Button>(Resource.Id.mYesNoCancelCancelBtn).Click += (o, v) => Answer(Result.FirstUser);
        }

        /// <summary>
        /// Back gives the same answer as the Cancel button, not No.
        /// </summary>
        public override void OnBackPressed() => Answer(Result.FirstUser);

        // The result carries the extras the dialog was started with.
        private void Answer(Result result)
        {
            // Finish is what hands the result and the data back to the caller.
            SetResult(result, Intent);
            Finish();
        }
    }
}
