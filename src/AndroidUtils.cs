using UnityEngine;

public class AndroidUtils
{
    public AndroidUtils()
    {
    }

    /// <summary>
    /// Reads the installed package's versionCode through the current Unity activity, so it only
    /// works on an Android device.
    /// </summary>
    public static int GetVersionCode()
    {
        AndroidJavaObject activity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager", new object[0]);
        string packageName = activity.Call<string>("getPackageName", new object[0]);
        // Flag 0 asks getPackageInfo for the basic record, which holds versionCode and
        // versionName.
        return packageManager.Call<AndroidJavaObject>("getPackageInfo", new object[] { packageName, 0 }).Get<int>("versionCode");
    }

    public static string GetVersionName()
    {
        AndroidJavaObject activity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager", new object[0]);
        string packageName = activity.Call<string>("getPackageName", new object[0]);
        return packageManager.Call<AndroidJavaObject>("getPackageInfo", new object[] { packageName, 0 }).Get<string>("versionName");
    }

    public static void rate(string pkgName)
    {
        Application.OpenURL(string.Concat("market://details?id=", pkgName));
    }

    /// <summary>
    /// Sends a plain-text ACTION_SEND intent through a chooser titled "Share Via", so the user
    /// picks the receiving app.
    /// </summary>
    public static void share(string subject, string body)
    {
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject androidJavaObject = new AndroidJavaObject("android.content.Intent", new object[0]);
        // setAction, setType and putExtra return the Intent itself, hence Call<AndroidJavaObject>.
        // The return values are not needed.
        androidJavaObject.Call<AndroidJavaObject>("setAction", new object[] { androidJavaClass.GetStatic<string>("ACTION_SEND") });
        androidJavaObject.Call<AndroidJavaObject>("setType", new object[] { "text/plain" });
        androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[] { androidJavaClass.GetStatic<string>("EXTRA_SUBJECT"), subject });
        androidJavaObject.Call<AndroidJavaObject>("putExtra", new object[] { androidJavaClass.GetStatic<string>("EXTRA_TEXT"), body });
        AndroidJavaObject androidJavaObject1 = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject androidJavaObject2 = androidJavaClass.CallStatic<AndroidJavaObject>("createChooser", new object[] { androidJavaObject, "Share Via" });
        androidJavaObject1.Call("startActivity", new object[] { androidJavaObject2 });
    }
}
