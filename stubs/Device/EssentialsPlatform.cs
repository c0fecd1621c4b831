// Stand-in for Xamarin.Essentials' Platform: the app hands it the application or activity at start; the
// phone stand-in needs neither, so Init keeps nothing.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Application application)
        {
        }

        public static void Init(Activity activity, Bundle bundle)
        {
        }
    }
}
