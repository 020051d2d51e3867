// Stand-in for the Plugin.Firebase library (core, Android start-up): CrossFirebase.Initialize is the
// app's start-up hook; there is no Firebase project to connect to, so it only records the call.
namespace Plugin.Firebase.Core.Platforms.Android;

public static class CrossFirebase
{
    public static bool IsInitialized { get; private set; }

    public static void Initialize(object activity)
    {
        IsInitialized = true;
    }
}
