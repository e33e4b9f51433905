// Stand-in for UnityEngine.Input and Screen: the host puts a finger on a screen pixel for one frame
// (Unity's mouse emulation makes the mouse agree) and presses keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static Vector2? tapQueued, tapDown;
        private static readonly List<KeyCode> keysQueued = new List<KeyCode>();
        private static readonly List<KeyCode> keysDown = new List<KeyCode>();
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static Vector3 mousePosition { get; private set; }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        /// <summary>Host: a finger goes down at this pixel on the next frame and lifts the frame after.</summary>
        public static void Tap(float x, float y)
        {
            tapQueued = new Vector2(x, y);
        }

        /// <summary>Host: the key is down on the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysQueued.Add(key);
        }

        internal static void NextFrame()
        {
            keysDown.Clear();
            keysDown.AddRange(keysQueued);
            keysQueued.Clear();
            if (tapQueued != null)
            {
                tapDown = tapQueued;
                tapQueued = null;
                mousePosition = tapDown.Value;
                touches = new[] { new Touch { fingerId = 0, position = tapDown.Value, phase = TouchPhase.Began } };
            }
            else if (tapDown != null)
            {
                touches = new[] { new Touch { fingerId = 0, position = tapDown.Value, phase = TouchPhase.Ended } };
                tapDown = null;
            }
            else
            {
                touches = new Touch[0];
            }
        }

        internal static void Reset()
        {
            tapQueued = tapDown = null;
            keysQueued.Clear();
            keysDown.Clear();
            touches = new Touch[0];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began;
        }

        public static bool GetMouseButton(int button)
        {
            // Same as GetMouseButtonDown, while Unity's GetMouseButton stays true on every frame
            // the button is held.
            return GetMouseButtonDown(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at a 1080 x 1920 phone at 480 dpi, while Unity reports the device's own values.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 480;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Player.Log("screen: resolution " + width + " x " + height);
        }
    }

    /// <summary>An orthographic camera looking down z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                // Takes the first Camera under the roots with no check of the MainCamera tag that
                // Unity's Camera.main requires.
                foreach (GameObject root in Player.Roots)
                {
                    Camera c = root.GetComponentInChildren<Camera>();
                    if (c != null) return c;
                }
                return null;
            }
        }

        public float aspect
        {
            get { return Screen.width / (float)Screen.height; }
        }

        /// <summary>
        /// Ignores the camera's rotation, while Unity uses its full view and projection matrices.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }
}
