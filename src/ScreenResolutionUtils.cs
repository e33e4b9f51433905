/*
 * Sets a fullscreen resolution once at startup, from the screen height and the main camera's
 * aspect.
 */
using System;
using UnityEngine;

public class ScreenResolutionUtils : MonoBehaviour
{
    public Camera cam;

    private void refresh()
    {
        // The height is capped at 1280 but never below half the screen: 1920 gives 1280, 3000
        // gives 1500 and 720 stays 720.
        int height = Math.Max(Screen.height / 2, Math.Min(Screen.height, 1280));
        // The width comes from Camera.main, not the cam field, and the product with the aspect is
        // truncated to an int.
        Screen.SetResolution((int)(Camera.main.aspect * height), height, true);
    }

    private void Start()
    {
        this.refresh();
    }
}
