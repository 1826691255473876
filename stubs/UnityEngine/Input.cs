// A stand-in for the Unity engine (see the README): input, time, the log, the camera and the on-screen label.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, E, Q, S, W, Space, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0
    }

    // The host says which keys are held in each frame (Engine.Step) and where the mouse is.
    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !GetKey(key) && Engine.heldBefore.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// Returns the raw value unsmoothed here, unlike Unity, where GetAxis eases toward each key
        /// change.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName)
        {
            // Any name but "Horizontal" reads the vertical keys in this stub, unlike Unity, which
            // throws for an axis that isn't set up.
            return axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow) : Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
        }

        static float Axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow)
        {
            return (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed for every frame here, unlike Unity, where each frame's duration varies.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();

        // Pixels about the screen's centre, at the camera's x and y, Screen.height / 10 pixels a unit.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var at = transform.position;
            float unit = Screen.height / 10f;
            return new Vector3((position.x - at.x) * unit + Screen.width / 2f, (position.y - at.y) * unit + Screen.height / 2f, position.z - at.z);
        }
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        // The text drawn in this frame, for the host to show.
        public static string lastLabel;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            lastLabel = text;
        }
    }

    public class GUISkin
    {
        /// <summary>
        /// Gives a new default style whatever the name, unlike Unity, which looks the style up in
        /// the skin.
        /// </summary>
        public GUIStyle GetStyle(string styleName) => new GUIStyle();
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            fontSize = other.fontSize;
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}
