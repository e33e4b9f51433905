/*
 * Starts an analytics session when the component starts, logs the menu screen, and lets other
 * scripts log screen names with a fixed suffix.
 */
using UnityEngine;

public class GoogleAnalyticsHelper : MonoBehaviour
{
    public GoogleAnalyticsV3 googleAnalytics;

    /// <summary>
    /// This private method only starts the session; the public lower-case logScreen sends the
    /// screen views.
    /// </summary>
    private void LogScreen()
    {
        googleAnalytics.StartSession();
    }

    // Use this for initialization
    private void Start()
    {
        LogScreen();

        logScreen("MenuScene");
    }

    public void logScreen(string name)
    {
        googleAnalytics.LogScreen(name + " -- Magic Tiles");
    }
}
