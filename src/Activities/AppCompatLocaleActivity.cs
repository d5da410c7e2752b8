/*
 * A shared base for the app's activities; it adds nothing to AppCompatActivity.
 */
using AndroidX.AppCompat.App;

namespace obnetra.Activities
{
    public class AppCompatLocaleActivity : AppCompatActivity
    {
    }
}
