// Stand-in for the Google Analytics plugin's GoogleAnalyticsV3: prints the session and each screen.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession()
    {
        Player.Log("analytics: session started");
    }

    public void LogScreen(string title)
    {
        Player.Log("analytics: screen " + title);
    }
}
