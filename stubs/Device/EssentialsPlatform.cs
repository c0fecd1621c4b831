// Stand-in for Xamarin.Essentials' Platform: it learns the app and its current activity, from which
// Launcher and Map start their intents.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        internal static Application AppContext { get; private set; }

        internal static Activity CurrentActivity { get; private set; }

        public static void Init(Application application)
        {
            AppContext = application;
        }

        public static void Init(Activity activity, Bundle bundle)
        {
            CurrentActivity = activity;
            AppContext = activity.Application;
        }
    }
}
