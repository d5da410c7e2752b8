/*
 * Edits one user-defined section, which has a name and a list of entries. OnResume loads the
 * section by the id in the intent on a background task, then fills the name field and the adapter.
 * The adapter's IsDataChange flag records later renames, additions and removals. Leaving with
 * pending changes opens a yes/no/cancel activity, and OnActivityResult handles its answer by
 * validating the name and then saving in the background, or by discarding. mRequestCode is set in
 * OnActivityResult and reset in OnPause, so OnResume skips reloading when returning from the
 * confirm or delete screens.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using AndroidX.AppCompat.Widget;
using System.Threading.Tasks;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using obnetra.adapters;
using obnetra.ViewModels;
using obnetra.Persistent.Entities;
using obnetra.Utilities;

namespace obnetra.Activities
{
    /// <summary>
    /// The screen is portrait only, and orientation and screen-size changes are declared as
    /// handled, so the activity is not recreated for them and the edits held in the adapter stay in
    /// memory.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class OtherSectionItemActivity : AppCompatLocaleActivity
    {
        /// <summary>
        /// Id of the section to edit, read from the intent; it is -1 when the extra is missing.
        /// </summary>
        private int mSectionId;
        /// <summary>
        /// Null until the first load in OnResume finishes; the add menu, the name handler and the
        /// save all use it.
        /// </summary>
        private SectionModel mSectionModel;
        private LinearLayoutManager mLinearLayoutManager;
        private Android.Widget.EditText mOtherSectionNameEd;
        private SectionViewModel mViewModel;
        /// <summary>
        /// Holds the code of the last returned result. Android calls OnActivityResult before
        /// OnResume, so OnResume can see the screen is returning from the save or delete screen and
        /// skip a reload that would overwrite unsaved edits.
        /// </summary>
        private int mRequestCode = Constants.Constant.DEFAULT_REQUEST_CODE;
        private OtherSectionItemAdapter mAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_other_section_item_layout);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.mActivityOtherSectionItemToolbar);
            toolbar.SetNavigationIcon(Resource.Drawable.abc_ic_ab_back_material);
            toolbar.Title = Resources.GetString(Resource.String.SectionTitleOthers);

            mViewModel = new SectionViewModel();

            SetSupportActionBar(toolbar);

            SetupRecyclerView();

            mSectionId = Intent.GetIntExtra(Constants.Constant.SECTION_ID, -1);
            mOtherSectionNameEd = FindViewById<Android.Widget.EditText>(Resource.Id.mOtherSectionNameEd);
        }

        private void SetupRecyclerView()
        {
            var recyclerView = FindViewById<RecyclerView>(Resource.Id.mOtherSectionItemRecyclerView);
            mLinearLayoutManager = new LinearLayoutManager(this);
            recyclerView.AddItemDecoration(new DividerItemDecoration(this, mLinearLayoutManager.Orientation));
            recyclerView.SetLayoutManager(mLinearLayoutManager);

            mAdapter = new OtherSectionItemAdapter();
            recyclerView.SetAdapter(mAdapter);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_general_section_item, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Home and the back key share this check; without pending changes the screen
                    // closes at once.
                    if (mAdapter.IsDataChange)
                    {
                        var yesNoCancelIntent = new Intent(this, typeof(YesNoCancelDialogActivity));
                        yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_ICON_ID, Resource.Drawable.exit_icon);
                        yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_TITLE_ID, Resource.String.TitleExit);
                        yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_DESCRIPTION_ID, Resource.String.Exit);
                        // Home is sent as the option id so the result handler knows to close the
                        // screen once the choice is made.
                        yesNoCancelIntent.PutExtra(Constants.Constant.OPTION_ITEM_SELECTED_ID, Android.Resource.Id.Home);
                        StartActivityForResult(yesNoCancelIntent, Constants.Constant.OTHER_SECTION_ITEM_ACTIVITY_SAVE_REQUEST_CODE);
                    }
                    else
                    {
                        // Calling the base handler skips this class's OnBackPressed override, so
                        // the prompt is not raised a second time.
                        base.OnBackPressed();
                    }

                    return true;
                case Resource.Id.mGeneralSectionMenuAdd:

                    // A blank entry is tied to the loaded section and appended at the end; with
                    // three entries it lands at index 3, and the scroll brings index 3 into view.
                    var entryModel = new EntryModel();
                    entryModel.SectionId = mSectionModel.Id;

                    mAdapter.IsDataChange = true;

                    mAdapter.mList.Add(entryModel);
                    mAdapter.NotifyDataSetChanged();
                    mLinearLayoutManager.ScrollToPosition(mAdapter.mList.Count - 1);
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public override void OnBackPressed()
        {
            if (mAdapter.IsDataChange)
            {
                var yesNoCancelIntent = new Intent(this, typeof(YesNoCancelDialogActivity));
                yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_ICON_ID, Resource.Drawable.exit_icon);
                yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_TITLE_ID, Resource.String.TitleExit);
                yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_DESCRIPTION_ID, Resource.String.Exit);
                yesNoCancelIntent.PutExtra(Constants.Constant.OPTION_ITEM_SELECTED_ID, Android.Resource.Id.Home);
                StartActivityForResult(yesNoCancelIntent, Constants.Constant.OTHER_SECTION_ITEM_ACTIVITY_SAVE_REQUEST_CODE);
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intentIn)
        {
            base.OnActivityResult(requestCode, resultCode, intentIn);
            mRequestCode = requestCode;

            if (requestCode == Constants.Constant.OTHER_SECTION_ITEM_ACTIVITY_SAVE_REQUEST_CODE)
            {
                // Read before the result is checked, so both the save branch and the discard
                // branch know which action raised the prompt.
                var optionId = intentIn.GetIntExtra(Constants.Constant.OPTION_ITEM_SELECTED_ID, -1);

                if (resultCode == Result.Ok)
                {
                    // A failed check only shows an error on the field; the user stays on the
                    // screen with the edits intact and has to leave again to retry.
                    if (Android.Text.TextUtils.IsEmpty(mOtherSectionNameEd.Text))
                    {
                        mOtherSectionNameEd.Error = Resources.GetString(Resource.String.Cannotprovideanemptyvalue);
                    }
                    else if (string.Compare(mOtherSectionNameEd.Text.ToLower(), Resources.GetString(Resource.String.SummaryTitle).ToLower()) == 0 ||
                        string.Compare(mOtherSectionNameEd.Text.ToLower(), Resources.GetString(Resource.String.SkillsTitle).ToLower()) == 0 ||
                        string.Compare(mOtherSectionNameEd.Text.ToLower(), Resources.GetString(Resource.String.CvignoreTitle).ToLower()) == 0 ||
                        string.Compare(mOtherSectionNameEd.Text.ToLower(), Resources.GetString(Resource.String.LaoyutTitle).ToLower()) == 0)
                    {
                        // The name is lower-cased and compared with four reserved section titles,
                        // so a name that differs from one of them only in letter case is also
                        // rejected.
                        mOtherSectionNameEd.Error = Resources.GetString(Resource.String.Cannotprovidethissectionname);
                    }
                    else
                    {
                        var dialog = DialogService.CreateAlertDialog(this);
                        dialog.Show();

                        Task.Run(() =>
                        {
                            // Queued deletions run first, then the adapter's current list becomes
                            // the section's entries and is written with its children in one call;
                            // the flag is cleared only when both calls return without throwing.
                            mViewModel.DeleteEntries(mAdapter.mDeleteList);

                            mSectionModel.EntryList = mAdapter.mList;
                            mViewModel.InsertOrReplaceWithChildren(mSectionModel, true);

                            mAdapter.IsDataChange = false;
                        }).ContinueWith((t) =>
                        {
                            RunOnUiThread(() =>
                            {
                                // Only a Home choice closes the screen after a save that worked;
                                // a failed save or any other option id stays on the screen.
                                if (!t.IsFaulted) OnOptionsItemSelectedEx(optionId);
                                dialog.Dismiss();
                            });
                        });
                    }
                }
                else if (resultCode == Result.Canceled)
                {
                    // Discarding clears the flag and, for Home, closes without writing anything,
                    // so the in-memory changes are dropped.
                    mAdapter.IsDataChange = false;
                    OnOptionsItemSelectedEx(optionId);
                }
            }

            if (requestCode == Constants.Constant.OTHER_SECTION_ITEM_ACTIVITY_DELETE_REQUEST_CODE)
            {
                if (resultCode == Result.Ok)
                {
                    // The returned position indexes mList as it stands now; the entry is moved to
                    // mDeleteList, so its stored row is removed only by the next save.
                    var position = intentIn.GetIntExtra(Constants.Constant.OTHER_SECTION_ITEM_DELETE_POSITION, -1);
                    mAdapter.mDeleteList.Add(mAdapter.mList[position]);
                    mAdapter.mList.RemoveAt(position);
                    mAdapter.IsDataChange = true;
                    mAdapter.NotifyDataSetChanged();
                }
            }

        }

        private void OnOptionsItemSelectedEx(int optionId)
        {
            if (optionId == Android.Resource.Id.Home)
            {
                // Uses the base handler so the override's unsaved-changes prompt is not raised
                // again.
                base.OnBackPressed();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (mRequestCode != Constants.Constant.OTHER_SECTION_ITEM_ACTIVITY_SAVE_REQUEST_CODE &&
                mRequestCode != Constants.Constant.OTHER_SECTION_ITEM_ACTIVITY_DELETE_REQUEST_CODE)
            {
                // Reapplies the stored keep-screen-on preference whenever a fresh load happens.
                FlagKeepScreen.SetFlagKeepScreenToApp(this, FlagKeepScreen.GetFlagKeepScreen(this));

                var dialog = DialogService.CreateAlertDialog(this);
                dialog.Show();

                Task.Run(() =>
                {
                    return mViewModel.QueryByIdWithChildren(mSectionId);
                }).ContinueWith((section) =>
                {
                    RunOnUiThread(() =>
                    {
                        // On the first pass this replaces the null model; on later resumes it
                        // replaces any unsaved edits with the stored data.
                        mSectionModel = section.Result;
                        // Setting the text while no handler is subscribed keeps the loaded name
                        // from marking the section as changed; each reload subscribes it once.
                        mOtherSectionNameEd.AfterTextChanged -= OnSectionNameChanged;
                        mOtherSectionNameEd.Text = mSectionModel.Name;

                        mOtherSectionNameEd.AfterTextChanged += OnSectionNameChanged;

                        // When the stored section has no entries, the adapter keeps its current
                        // list and deletion queue unchanged.
                        if (mSectionModel.EntryList != null && mSectionModel.EntryList.Count > 0)
                        {
                            // Queued deletions belong to the list being replaced, so the queue is
                            // cleared along with the swap.
                            mAdapter.mDeleteList.Clear();
                            mAdapter.mList = mSectionModel.EntryList;

                            mAdapter.NotifyDataSetChanged();
                        }

                        dialog.Dismiss();
                    });
                });
            }
        }

        private void OnSectionNameChanged(object o, EventArgs v)
        {
            // Each text change copies the field into the model and marks the section changed, so
            // the next save writes the new name.
            mSectionModel.Name = mOtherSectionNameEd.Text;

            mAdapter.IsDataChange = true;
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Resetting the code here makes the next resume reload from storage, unless
            // OnActivityResult sets one of the two codes first.
            mRequestCode = Constants.Constant.DEFAULT_REQUEST_CODE;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
