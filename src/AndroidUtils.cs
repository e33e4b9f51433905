/*
 * Calls Android APIs from Unity through JNI, starting from the activity exposed by
 * UnityPlayer.currentActivity. Two methods read the app's version data from PackageManager, one
 * opens a store page, and one starts a plain-text share chooser.
 */
using UnityEngine;

public class AndroidUtils
{
    public static int GetVersionCode()
    {
        // currentActivity is the Android activity that hosts the Unity player and serves as the
        // entry point for every Java call below.
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
        string packageName = activity.Call<string>("getPackageName");
        // getPackageInfo with flags 0 requests the basic PackageInfo, from which the versionCode
        // int field is read directly.
        return packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0).Get<int>("versionCode");
    }

    public static string GetVersionName()
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
        string packageName = activity.Call<string>("getPackageName");
        return packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0).Get<string>("versionName");
    }

    public static void rate(string pkgName)
    {
        Application.OpenURL("market://details?id=" + pkgName);
    }

    public static void share(string subject, string body)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        // The Intent setters return the intent itself, which is why they are invoked with a return
        // type and the result is ignored.
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // Wrapping the intent in a chooser titled "Share Via" makes the user pick a target app
        // each time instead of using a default.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Share Via");
        activity.Call("startActivity", chooser);
    }
}
