/*
 * Request codes tell OnActivityResult which started activity answered. The string keys name intent
 * extras and one preference.
 */
namespace obnetra.Constants
{
    public static class Constant
    {
        public const int DEFAULT_REQUEST_CODE = 0;
        public const int OTHER_SECTION_ITEM_ACTIVITY_SAVE_REQUEST_CODE = 1;
        /// <summary>
        /// Used for the adapter's delete confirmation, whose data carries
        /// OTHER_SECTION_ITEM_DELETE_POSITION.
        /// </summary>
        public const int OTHER_SECTION_ITEM_ACTIVITY_DELETE_REQUEST_CODE = 2;

        public const string SECTION_ID = "SECTION_ID";
        public const string OPTION_ITEM_SELECTED_ID = "OPTION_ITEM_SELECTED_ID";
        public const string OTHER_SECTION_ITEM_DELETE_POSITION = "OTHER_SECTION_ITEM_DELETE_POSITION";
        public const string YES_NO_CANCEL_ICON_ID = "YES_NO_CANCEL_ICON_ID";
        public const string YES_NO_CANCEL_TITLE_ID = "YES_NO_CANCEL_TITLE_ID";
        public const string YES_NO_CANCEL_DESCRIPTION_ID = "YES_NO_CANCEL_DESCRIPTION_ID";
        /// <summary>
        /// The preference key FlagKeepScreen reads; it defaults to false.
        /// </summary>
        public const string FLAG_KEEP_SCREEN = "FLAG_KEEP_SCREEN";
    }
}
