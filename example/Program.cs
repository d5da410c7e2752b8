// Plays the host's part: opens the editor as the section list would, then does one command a line.
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using obnetra;
using obnetra.Activities;
using obnetra.Constants;
using obnetra.Persistent.Entities;
using obnetra.ViewModels;

// Used only when no section id is given on the command line.
var section = new SectionModel();
if (args.Length == 0)
{
    // Writes only the section row, because EntryList is still null here and the recursive path
    // would loop over it. The insert fills section.Id, which is then opened.
    new SectionViewModel().InsertOrReplaceWithChildren(section, false);
}

// The first argument is a section id for int.Parse, so a non-number throws FormatException.
Device.Open(args.Length > 0 ? int.Parse(args[0]) : section.Id.Value);
// The first pass uses an empty line, which matches no command, so it just prints the opening
// screen. The loop ends when input runs out and ReadLine gives null.
for (var line = ""; line != null; line = Console.ReadLine())
{
    Device.Do(line);
    Console.Write(Device.Screen());
}

public static class Device
{
    public static void Open(int id)
    {
        Host.Start(new Intent(null, typeof(OtherSectionItemActivity)).PutExtra(Constant.SECTION_ID, id));
        Host.Idle();
    }

    public static void Do(string line)
    {
        var top = Host.Top;
        // Splitting into at most three parts keeps spaces in entry text: "entry 2 two words" gives
        // entry, 2 and "two words".
        var words = line.Split(' ', 3);
        switch (words[0])
        {
            // Everything after the command word becomes the name, so a bare "name" sets an empty
            // name and "name skills" sets skills.
            case "name": top.FindViewById<EditText>(Resource.Id.mOtherSectionNameEd).Text = line[4..].Trim(); break;
            case "add": top.OnOptionsItemSelected(new MenuItem(Resource.Id.mGeneralSectionMenuAdd)); break;
            // The index must name a bound row, since Row gives null past the last one.
            case "entry": Row(top, int.Parse(words[1])).FindViewById<EditText>(Resource.Id.mOtherSectionItemEd).Text = words[2]; break;
            case "delete": Row(top, int.Parse(words[1])).FindViewById<ImageButton>(Resource.Id.mOtherSectionItemDeleteBtn).PerformClick(); break;
            case "back": top.OnBackPressed(); break;
            case "home": top.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home)); break;
            // These commands only work while the dialog is on top. On the editor, the stub makes a
            // fresh button with no handler, so nothing happens.
            case "yes": top.FindViewById<Button>(Resource.Id.mYesNoCancelYesBtn).PerformClick(); break;
            case "no": top.FindViewById<Button>(Resource.Id.mYesNoCancelNoBtn).PerformClick(); break;
            case "cancel": top.FindViewById<Button>(Resource.Id.mYesNoCancelCancelBtn).PerformClick(); break;
            case "away": Host.Away(); break;
        }

        // Runs queued UI work after each command, so the screen shows where the command ended.
        Host.Idle();
    }

    /// <summary>
    /// Gives null where no holder exists, which ends the row loop in Screen.
    /// </summary>
    private static View Row(Activity top, int i) => top.FindViewById<RecyclerView>(Resource.Id.mOtherSectionItemRecyclerView).FindViewHolderForAdapterPosition(i)?.ItemView;

    public static string Screen()
    {
        var top = Host.Top;
        if (top == null)
        {
            return "== closed ==\n";
        }

        if (top is YesNoCancelDialogActivity)
        {
            return $"== {top.FindViewById<TextView>(Resource.Id.mYesNoCancelTitleTv).Text} ==\n{top.FindViewById<TextView>(Resource.Id.mYesNoCancelDescriptionTv).Text}\nyes / no / cancel\n";
        }

        var name = top.FindViewById<EditText>(Resource.Id.mOtherSectionNameEd);
        var screen = $"== {top.FindViewById<Toolbar>(Resource.Id.mActivityOtherSectionItemToolbar).Title} (section {top.Intent.GetIntExtra(Constant.SECTION_ID, -1)}) ==\nname: {name.Text}\n";
        screen += name.Error == null ? "" : $"error: {name.Error}\n";
        for (var i = 0; Row(top, i) is View row; i++)
        {
            screen += $"{i}: {row.FindViewById<EditText>(Resource.Id.mOtherSectionItemEd).Text}\n";
        }

        return screen;
    }
}
