/*
 * xUnit tests that drive the editor with Device commands and check both the printed screen and
 * what was saved. xUnit builds a new instance for each test, so each gets a fresh temp database.
 * That makes the seeded section id 1.
 */
using System.IO;
using System.Linq;
using Android.App;
using Android.Preferences;
using Android.Views;
using obnetra.Persistent;
using obnetra.Persistent.Entities;
using obnetra.ViewModels;
using Xunit;

// Each test opens section "Jobs", entries A and B, through the example's host.
public class EditorTests
{
    public EditorTests()
    {
        SqliteAndroid.DatabasePath = Path.GetTempFileName();
        // Turned on so Opening can find KeepScreenOn on the window.
        PreferenceManager.Values[obnetra.Constants.Constant.FLAG_KEEP_SCREEN] = true;
        new SectionViewModel().InsertOrReplaceWithChildren(new SectionModel { Name = "Jobs", EntryList = new() { new() { Content = "A" }, new() { Content = "B" } } }, true);
        Device.Open(1);
    }

    private static string Do(params string[] commands)
    {
        // Runs the commands in order, then renders one screen.
        commands.ToList().ForEach(Device.Do);
        return Device.Screen();
    }

    private static string Stored()
    {
        var section = new SectionViewModel().QueryByIdWithChildren(1);
        return string.Join(",", section.EntryList.Select(e => e.Content).Prepend(section.Name));
    }

    [Fact]
    public void Opening()
    {
        Assert.Equal("== Others (section 1) ==\nname: Jobs\n0: A\n1: B\n", Do());
        Assert.Equal(WindowManagerFlags.KeepScreenOn, Host.Top.Window.Flags);
        // Host's stack is static and shared by all tests, so each test leaves the editor closed.
        Do("back");
    }

    [Fact]
    public void AddingAndEditing()
    {
        // A becomes A2, add appends row 2, which gets C, and back asks to save; yes saves and
        // closes.
        Assert.Equal("== closed ==\n", Do("entry 0 A2", "add", "entry 2 C", "back", "yes"));
        Assert.Equal("Jobs,A2,B,C", Stored());
    }

    [Fact]
    public void DeletingOnYesOnly()
    {
        // The first delete is refused, so A stays. The second is confirmed, and home plus yes
        // saves only B.
        Assert.Equal("== closed ==\n", Do("delete 0", "no", "delete 0", "yes", "home", "yes"));
        Assert.Equal("Jobs,B", Stored());
    }

    [Fact]
    public void LeavingWithChanges()
    {
        Assert.Equal("== Exit ==\nSave the changes before leaving?\nyes / no / cancel\n", Do("name", "back"));
        // An empty name is rejected on save, and the editor stays open with the error.
        Assert.Contains("error: Cannot provide an empty value", Do("yes"));
        // The name skills is refused with its own error.
        Assert.Contains("name: skills\nerror: Cannot provide this section name", Do("name skills", "back", "yes"));
        Assert.EndsWith("0: C\n1: B\n", Do("entry 0 C", "back", "cancel"));
        // No closes without saving, so the stored section is still A and B.
        Assert.Equal("== closed ==\n", Do("back", "no"));
        Assert.Equal("Jobs,A,B", Stored());
    }

    [Fact]
    public void ComingBackUnchanged()
    {
        // Pausing and resuming with no edits lets back close the editor without asking.
        Assert.Equal("== closed ==\n", Do("away", "back"));
    }
}
