// Stand-in for Unity's Input (not the engine): touches, mouse button 0, mouse position and "Mouse X/Y", all fed by the Host's commands.
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] m_Touches = new Touch[0];
        static bool m_Held, m_Down, m_Up;
        static Vector3 m_Mouse;
        static Vector2 m_Delta;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches => (Touch[])m_Touches.Clone();
        public static int touchCount => m_Touches.Length;
        public static Vector3 mousePosition => m_Mouse;
        /// <summary>
        /// Only button 0 is ever reported as pressed here; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && m_Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && m_Up;
        /// <summary>
        /// Any axis other than "Mouse X" and "Mouse Y" gives 0 here. Unity reads the axes set up in
        /// its input settings and throws for names that are not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Mouse X" ? m_Delta.x * 0.1f : axisName == "Mouse Y" ? m_Delta.y * 0.1f : 0f;

        internal static void Clear() { m_Touches = new Touch[0]; m_Held = m_Down = m_Up = false; m_Delta = Vector2.zero; }
        internal static void Press(Vector2 p) { m_Held = m_Down = true; m_Mouse = p; }
        internal static void Move(Vector2 p) { m_Delta = (Vector2)(Vector3)p - (Vector2)m_Mouse; m_Mouse = p; }
        internal static void Release() { m_Held = false; m_Up = true; }
        internal static void NextFrame() { m_Down = m_Up = false; m_Delta = Vector2.zero; }

        internal static void Touches(Vector2[] pos, TouchPhase phase, Vector2[] delta)
        {
            m_Touches = pos.Select((p, i) => new Touch { fingerId = i, position = p, deltaPosition = delta[i], phase = phase }).ToArray();
            if (phase == TouchPhase.Began) Press(pos[0]);
            else Move(pos[0]);
            if (phase == TouchPhase.Ended) Release();
        }
    }
}
