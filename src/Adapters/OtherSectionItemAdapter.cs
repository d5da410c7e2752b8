/*
 * Feeds a section's entries to a RecyclerView, one editable text row each. Typing writes straight
 * into the shown EntryModel and sets IsDataChange. The delete button starts
 * YesNoCancelDialogActivity for result and passes the row position, which returns in the result's
 * data because the dialog sends back its own intent.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using obnetra.Activities;
using obnetra.Persistent.Entities;

namespace obnetra.adapters
{
    public class OtherSectionItemAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Display order: row i shows mList[i].
        /// </summary>
        public List<EntryModel> mList = new List<EntryModel>();
        public List<EntryModel> mDeleteList = new List<EntryModel>();

        /// <summary>
        /// Set to true once a row's text differs from its entry; nothing here sets it back to
        /// false.
        /// </summary>
        public bool IsDataChange { get; set; }

        public override int ItemCount => mList.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = new OtherSectionItemViewHolder(View.Inflate(parent.Context, Resource.Layout.item_other_section_layout, null));
            var otherSectionItemEd = holder.ItemView.FindViewById<EditText>(Resource.Id.mOtherSectionItemEd);

            // Binding puts the stored text in the field: only another text is a change.
            otherSectionItemEd.AfterTextChanged += (o, v) =>
            {
                // The position is read when the event fires, not when the row is made, so a reused
                // row writes into the entry it shows now.
                var entry = mList[holder.AdapterPosition];
                if (entry.Content != otherSectionItemEd.Text)
                {
                    entry.Content = otherSectionItemEd.Text;
                    IsDataChange = true;
                }
            };

            holder.ItemView.FindViewById<ImageButton>(Resource.Id.mOtherSectionItemDeleteBtn).Click += (o, v) =>
            {
                var yesNoCancelIntent = new Intent(parent.Context, typeof(YesNoCancelDialogActivity));
                yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_ICON_ID, Resource.Drawable.delete_icon);
                yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_TITLE_ID, Resource.String.TitleDelete);
                yesNoCancelIntent.PutExtra(Constants.Constant.YES_NO_CANCEL_DESCRIPTION_ID, Resource.String.Delete);
                // The position is taken at click time, so it matches the current list.
                yesNoCancelIntent.PutExtra(Constants.Constant.OTHER_SECTION_ITEM_DELETE_POSITION, holder.AdapterPosition);
                ((Activity)parent.Context).StartActivityForResult(yesNoCancelIntent, Constants.Constant.OTHER_SECTION_ITEM_ACTIVITY_DELETE_REQUEST_CODE);
            };

            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Assigning Text fires the listener above; equal text leaves IsDataChange alone.
            holder.ItemView.FindViewById<EditText>(Resource.Id.mOtherSectionItemEd).Text = mList[position].Content;
        }
    }

    public class OtherSectionItemViewHolder : RecyclerView.ViewHolder
    {
        public OtherSectionItemViewHolder(View itemView) : base(itemView)
        {
        }
    }
}
