// Stand-in for the Unity engine's input: it reads what Host set for the current frame.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.MousePosition;
        public static int touchCount => Host.Touches.Length;
        public static Touch[] touches => Host.Touches;

        public static bool GetKeyUp(string name) => Host.KeyUp == name;
        /// <summary>
        /// Only button 0 can ever read as pressed in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Host.MouseUp;
        public static Touch GetTouch(int index) => Host.Touches[index];
    }
}
