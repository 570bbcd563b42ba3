// Stands in for Android.Views input types (MotionEvent, KeyEvent, Keycode) and Gravity (Mono.Android).
using System;

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Scroll = 8, Mask = 255}

    /// <summary>A touch, made by the host (or the code) with Obtain.</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y;
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };
        public static MotionEvent Obtain(MotionEvent o) => new MotionEvent { DownTime = o.DownTime, EventTime = o.EventTime, Action = o.Action, x = o.x, y = o.y };
        public MotionEventActions Action { get; set; }
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        /// <summary>
        /// A single pointer only: PointerCount is fixed at 1 and the index given to GetX or GetY is
        /// ignored.
        /// </summary>
        public int PointerCount => 1;
        public float GetX() => x;
        public float GetY() => y;
        public float GetX(int pointerIndex) => x;
        public float GetY(int pointerIndex) => y;
        public void OffsetLocation(float dx, float dy) { x += dx; y += dy; }
    }

    public enum KeyEventActions { Down = 0, Up = 1}

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public int RepeatCount { get; set; }
        /// <summary>
        /// Read afresh on each access, unlike Android's fixed time of the event.
        /// </summary>
        public long EventTime => Android.OS.SystemClock.UptimeMillis();
    }

    public enum Keycode
    {
        Unknown = 0, Back = 4, Camera = 27, Clear = 28,
        A = 29, B = 30, C = 31, E = 33, F = 34, G = 35, N = 42, P = 44, R = 46, T = 48, U = 49, V = 50, X = 52, Y = 53,         Tab = 61, Space = 62, Enter = 66, Minus = 69, Equals = 70, Focus = 80, Plus = 81, Search = 84, Escape = 111, F3 = 133    }

    [Flags]
    public enum GravityFlags
    {
        Top = 48, Bottom = 80, Left = 3, Right = 5, CenterVertical = 16, CenterHorizontal = 1,         Center = 17, Fill = 119,         Start = 8388611, End = 8388613, BottomRight = Bottom | Right
    }

    public static class Gravity
    {
    }
}
