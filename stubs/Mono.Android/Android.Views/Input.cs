// Stands in for Android.Views input types (MotionEvent, KeyEvent, Keycode) and Gravity (Mono.Android).
using System;

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, HoverMove = 7, Scroll = 8, HoverEnter = 9, HoverExit = 10, Mask = 255, PointerIndexMask = 65280 }

    /// <summary>A touch, made by the host (or the code) with Obtain.</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y;
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };
        public static MotionEvent Obtain(MotionEvent o) => new MotionEvent { DownTime = o.DownTime, EventTime = o.EventTime, Action = o.Action, x = o.x, y = o.y };
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public int ActionIndex => 0;
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public int PointerCount => 1;
        public float GetX() => x;
        public float GetY() => y;
        public float GetX(int pointerIndex) => x;
        public float GetY(int pointerIndex) => y;
        public float RawX => x;
        public float RawY => y;
        public int GetPointerId(int pointerIndex) => 0;
        public int FindPointerIndex(int pointerId) => 0;
        public float Pressure => 1;
        public int HistorySize => 0;
        public void OffsetLocation(float dx, float dy) { x += dx; y += dy; }
        public void SetLocation(float nx, float ny) { x = nx; y = ny; }
        public void Recycle() { }
    }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public int RepeatCount { get; set; }
        public int UnicodeChar => KeyCode >= Keycode.A && KeyCode <= Keycode.Z ? 'a' + (KeyCode - Keycode.A) : KeyCode >= Keycode.Num0 && KeyCode <= Keycode.Num9 ? '0' + (KeyCode - Keycode.Num0) : 0;
        public char DisplayLabel => (char)UnicodeChar;
        public bool IsShiftPressed => false;
        public long EventTime => Android.OS.SystemClock.UptimeMillis();
    }

    public enum Keycode
    {
        Unknown = 0, SoftLeft = 1, SoftRight = 2, Home = 3, Back = 4, Call = 5, Endcall = 6,
        Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16, Star = 17, Pound = 18,
        DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23, VolumeUp = 24, VolumeDown = 25, Power = 26, Camera = 27, Clear = 28,
        A = 29, B = 30, C = 31, D = 32, E = 33, F = 34, G = 35, H = 36, I = 37, J = 38, K = 39, L = 40, M = 41, N = 42, O = 43, P = 44, Q = 45, R = 46,
        S = 47, T = 48, U = 49, V = 50, W = 51, X = 52, Y = 53, Z = 54, Comma = 55, Period = 56, AltLeft = 57, AltRight = 58, ShiftLeft = 59, ShiftRight = 60,
        Tab = 61, Space = 62, Sym = 63, Explorer = 64, Envelope = 65, Enter = 66, Del = 67, Grave = 68, Minus = 69, Equals = 70, LeftBracket = 71,
        RightBracket = 72, Backslash = 73, Semicolon = 74, Apostrophe = 75, Slash = 76, At = 77, Num = 78, Headsethook = 79, Focus = 80, Plus = 81,
        Menu = 82, Notification = 83, Search = 84, Escape = 111, ForwardDel = 112, CtrlLeft = 113, CtrlRight = 114, MoveHome = 122, MoveEnd = 123,
        F1 = 131, F2 = 132, F3 = 133, F4 = 134, F5 = 135, F6 = 136, F7 = 137, F8 = 138, F9 = 139, F10 = 140, F11 = 141, F12 = 142, NumpadEnter = 160
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, AxisSpecified = 1, AxisPullBefore = 2, AxisPullAfter = 4, AxisXShift = 0, AxisYShift = 4,
        Top = 48, Bottom = 80, Left = 3, Right = 5, CenterVertical = 16, FillVertical = 112, CenterHorizontal = 1, FillHorizontal = 7,
        Center = 17, Fill = 119, ClipVertical = 128, ClipHorizontal = 8, HorizontalGravityMask = 7, VerticalGravityMask = 112,
        DisplayClipVertical = 268435456, DisplayClipHorizontal = 16777216, RelativeLayoutDirection = 8388608,
        Start = 8388611, End = 8388613, RelativeHorizontalGravityMask = 8388615
    }

    public static class Gravity
    {
        public static void Apply(GravityFlags gravity, int w, int h, Android.Graphics.Rect container, Android.Graphics.Rect outRect)
            => outRect.Set(container.Left, container.Top, container.Left + w, container.Top + h);
    }
}
