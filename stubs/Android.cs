// Stand-in for the Android host (Mono.Android, AndroidX): the members the app calls, and a Host that
// plays the device. It draws nothing: views are made when first looked up.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Text
{
    public static class TextUtils
    {
        public static bool IsEmpty(string text) => string.IsNullOrEmpty(text);
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// Returns the context itself, which carries GetString; on Android, Resources is a separate
        /// object.
        /// </summary>
        public Context Resources => this;

        /// <summary>
        /// Reads the text from a strings.xml beside the assembly, by field name in the app's
        /// Resource.String. Android reads compiled resources, and here an unknown id throws
        /// InvalidOperationException rather than Resources.NotFoundException.
        /// </summary>
        public string GetString(int id)
        {
            var name = GetType().Assembly.GetTypes().First(t => t.FullName.EndsWith("Resource+String")).GetFields().First(f => (int)f.GetValue(null) == id).Name;
            return XDocument.Load(AppContext.BaseDirectory + "Resources/values/strings.xml").Root.Elements().First(s => s.Attribute("name").Value == name).Value;
        }
    }

    /// <summary>
    /// Keeps only int extras and ignores packageContext, unlike Android's Intent, which holds any
    /// bundle type.
    /// </summary>
    public class Intent(Context packageContext, Type type)
    {
        private readonly Dictionary<string, int> mExtras = new();

        public Type Component => type;

        public int GetIntExtra(string name, int defaultValue) => mExtras.GetValueOrDefault(name, defaultValue);

        public Intent PutExtra(string name, int value)
        {
            mExtras[name] = value;
            return this;
        }
    }
}

namespace Android.Preferences
{
    public class PreferenceManager
    {
        public static readonly Dictionary<string, bool> Values = new();

        /// <summary>
        /// Ignores the context and shares one static dictionary that is never written to disk,
        /// unlike Android's file-backed preferences.
        /// </summary>
        public static PreferenceManager GetDefaultSharedPreferences(Context context) => new();

        public bool GetBoolean(string key, bool defValue) => Values.GetValueOrDefault(key, defValue);
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Theme;
        public Content.PM.ScreenOrientation ScreenOrientation;
        public Content.PM.ConfigChanges ConfigurationChanges;
    }

    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    // The device: the activity stack, and the main thread's queue, which Idle runs while it holds
    // work or one of the app's dialogs shows.
    public static class Host
    {
        internal static readonly Stack<Activity> mStack = new();
        internal static readonly BlockingCollection<Action> mQueue = new();
        internal static int mShowingDialogs;

        public static Activity Top => mStack.Count > 0 ? mStack.Peek() : null;

        public static void Start(Intent intent, Activity caller = null, int requestCode = 0)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            (activity.Intent, activity.mCaller, activity.mRequestCode) = (intent, caller, requestCode);
            mStack.Push(activity);
            activity.OnCreate(null);
            activity.OnCreateOptionsMenu(null);
            activity.OnResume();
        }

        public static void Away()
        {
            Top.OnPause();
            Top.OnResume();
        }

        public static void Idle()
        {
            while (mShowingDialogs > 0 || mQueue.Count > 0)
            {
                mQueue.Take()();
            }
        }
    }

    public class Activity : Context
    {
        internal Activity mCaller;
        internal int mRequestCode;
        private (Result Code, Intent Data) mResult;
        private View mContent;

        public Intent Intent { get; set; }
        public MenuInflater MenuInflater { get; } = new();
        public Window Window { get; } = new();

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();
        /// <summary>
        /// Ignores the layout id; FindViewById then creates any view on first lookup, where Android
        /// gives null for an id that is not in the layout.
        /// </summary>
        public void SetContentView(int layoutResID) => mContent = new View { Context = this };
        public T FindViewById<T>(int id) where T : View, new() => mContent.FindViewById<T>(id);
        public void RunOnUiThread(Action action) => Host.mQueue.Add(action);
        public void SetResult(Result resultCode, Intent data) => mResult = (resultCode, data);

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            OnPause();
            Host.Start(intent, this, requestCode);
        }

        /// <summary>
        /// Delivers the result and resumes the caller at once, inside Finish; Android does this
        /// later, from the main loop.
        /// </summary>
        public void Finish()
        {
            Host.mStack.Pop();
            OnPause();
            mCaller?.OnActivityResult(mRequestCode, mResult.Code, mResult.Data);
            mCaller?.OnResume();
            OnDestroy();
        }
    }

    public class ProgressDialog(Context context)
    {
        public void SetCancelable(bool flag) { }
        /// <summary>
        /// Shows nothing and only counts open dialogs for Host.Idle.
        /// </summary>
        public void Show() => Host.mShowingDialogs++;
        public void Dismiss() => Host.mShowingDialogs--;
    }
}

namespace Android.Views
{
    public class View
    {
        private readonly Dictionary<int, View> mViews = new();

        public Context Context { get; set; }
        public event EventHandler Click;
        public static View Inflate(Context context, int resource, ViewGroup root) => new() { Context = context };
        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
        public T FindViewById<T>(int id) where T : View, new() => (T)(mViews.GetValueOrDefault(id) ?? (mViews[id] = new T { Context = Context }));
    }

    public class ViewGroup : View { }

    public interface IMenu { }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public record MenuItem(int ItemId) : IMenuItem;

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu) { }
    }

    public enum WindowManagerFlags { KeepScreenOn = 128 }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = Flags & ~mask | flags;
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        private string mText;
        public event EventHandler AfterTextChanged;
        public string Error;

        public string Text
        {
            get => mText;
            set
            {
                mText = value;
                AfterTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class EditText : TextView { }

    public class Button : TextView { }

    public class ImageView : View
    {
        public void SetImageResource(int resId) { }
    }

    public class ImageButton : ImageView { }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public void SetSupportActionBar(Widget.Toolbar toolbar) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public string Title { get; set; }
        public void SetNavigationIcon(int resId) { }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        private readonly List<ViewHolder> mRows = new();
        private Adapter mAdapter;

        public void SetLayoutManager(LinearLayoutManager layout) { }
        public void AddItemDecoration(DividerItemDecoration decor) { }
        public ViewHolder FindViewHolderForAdapterPosition(int position) => mRows.ElementAtOrDefault(position);

        /// <summary>
        /// Binds every item at once and synchronously, where Android binds only the rows being laid
        /// out, later.
        /// </summary>
        public void SetAdapter(Adapter adapter)
        {
            (mAdapter, adapter.mRecyclerView) = (adapter, this);
            Bind();
        }

        private void Bind()
        {
            var count = mAdapter.ItemCount;
            for (var i = 0; i < count; i++)
            {
                if (i == mRows.Count)
                {
                    mRows.Add(mAdapter.OnCreateViewHolder(this, 0));
                }

                mRows[i].AdapterPosition = i;
                mAdapter.OnBindViewHolder(mRows[i], i);
            }

            mRows.RemoveRange(count, mRows.Count - count);
        }

        public abstract class Adapter
        {
            internal RecyclerView mRecyclerView;
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public void NotifyDataSetChanged() => mRecyclerView?.Bind();
        }

        public abstract class ViewHolder(View itemView)
        {
            public View ItemView => itemView;
            public int AdapterPosition { get; internal set; }
        }
    }

    public class LinearLayoutManager(Context context)
    {
        public int Orientation => 1;
        public void ScrollToPosition(int position) { }
    }

    public class DividerItemDecoration(Context context, int orientation);
}
