// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject: a small Android device with the
// game installed (package name, versionCode, versionName) that can show a share sheet.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        public static string packageName = "piano.tiles.challenge";
        public static int versionCode = 1;
        public static string versionName = "1.0";
    }

    public class AndroidJavaObject
    {
        protected readonly string className;
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            // This stub ignores args, while Unity passes them to the Java constructor.
            this.className = className;
        }

        public T Get<T>(string fieldName)
        {
            return (T)fields[fieldName];
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.app.Activity.getPackageName":
                    return (T)(object)AndroidDevice.packageName;
                case "android.app.Activity.getPackageManager":
                    return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getPackageInfo":
                    var info = new AndroidJavaObject("android.content.pm.PackageInfo");
                    // An unknown package gives an info with no fields, so a later Get throws
                    // KeyNotFoundException, where Android's getPackageInfo throws
                    // NameNotFoundException; the flags argument is ignored.
                    if ((string)args[0] == AndroidDevice.packageName)
                    {
                        info.fields["versionCode"] = AndroidDevice.versionCode;
                        info.fields["versionName"] = AndroidDevice.versionName;
                    }
                    return (T)(object)info;
                case "android.content.Intent.setAction":
                    fields["action"] = args[0];
                    return (T)(object)this;
                case "android.content.Intent.setType":
                    fields["type"] = args[0];
                    return (T)(object)this;
                case "android.content.Intent.putExtra":
                    fields[(string)args[0]] = args[1];
                    return (T)(object)this;
                case "android.app.Activity.startActivity":
                    var chooser = (AndroidJavaObject)args[0];
                    var intent = (AndroidJavaObject)chooser.fields["intent"];
                    // Logs the share instead of starting an activity.
                    Player.Log("android: share sheet \"" + chooser.fields["title"] + "\" " + intent.fields["action"] + " " + intent.fields["type"]
                        + " subject=\"" + intent.fields[AndroidJavaClass.ExtraSubject] + "\" text=\"" + intent.fields[AndroidJavaClass.ExtraText] + "\"");
                    return default(T);
            }
            // A method not listed above throws InvalidOperationException here, where Unity would
            // call it through JNI.
            throw new System.InvalidOperationException("no method " + methodName + " on " + className);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        internal const string ExtraSubject = "android.intent.extra.SUBJECT", ExtraText = "android.intent.extra.TEXT";

        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return (T)(object)new AndroidJavaObject("android.app.Activity");
                case "android.content.Intent.ACTION_SEND":
                    return (T)(object)"android.intent.action.SEND";
                case "android.content.Intent.EXTRA_SUBJECT":
                    return (T)(object)ExtraSubject;
                case "android.content.Intent.EXTRA_TEXT":
                    return (T)(object)ExtraText;
            }
            throw new System.InvalidOperationException("no field " + fieldName + " on " + className);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className + "." + methodName != "android.content.Intent.createChooser")
                throw new System.InvalidOperationException("no method " + methodName + " on " + className);
            var chooser = new AndroidJavaObject("android.content.Intent");
            chooser.Call<AndroidJavaObject>("putExtra", "intent", args[0]);
            chooser.Call<AndroidJavaObject>("putExtra", "title", args[1]);
            return (T)(object)chooser;
        }
    }
}
