using Layouts;
using Microsoft.Xna.Framework;

namespace App.Display
{
    /// <summary>The input events the host hands to DeviceProfile.HandleInput.</summary>
    public static class az
    {
        public enum A
        {
            /// <summary>The pointer moved to Position.</summary>
            PointerMove,
            /// <summary>Button changed to Pressed, with no position.</summary>
            Button,
            KeyDown,
            KeyUp,
            /// <summary>Button went down at Position.</summary>
            PointerDown,
            /// <summary>A touch moved to Position.</summary>
            TouchMove,
            /// <summary>Button went up at Position.</summary>
            PointerUp,
            BZp = PointerMove,
            BZQ = Button,
            BZr = KeyDown,
            BZR = KeyUp,
            BZS = PointerDown,
            BZs = TouchMove,
            BZT = PointerUp,
        }

        /// <summary>One input event. The fields carry the names their readers use.</summary>
        public struct InputEvent
        {
            /// <summary>The kind of event.</summary>
            public A BZV;
            /// <summary>The position in window pixels.</summary>
            public Vector2 BZv;
            /// <summary>The button: 0 left (or a touch), 1 right, 2 middle.</summary>
            public sbyte BZW;
            /// <summary>Whether the button is now down.</summary>
            public bool BZw;
            /// <summary>The key of a key event.</summary>
            public InputKey BZX;
        }
    }
}
