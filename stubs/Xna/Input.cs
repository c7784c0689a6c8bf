// Stand-in for the XNA Framework 3.1 input (Microsoft.Xna.Framework.Input): own code written from
// the game's calls. Keyboard and Mouse take their state from the game window's events, or from a
// test's own SetState call. There is no gamepad here: GamePad reports a pad that is not connected
// (sticks at rest, no button down) unless a test sets a state.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The virtual-key codes, the same numbers as Windows Forms' Keys.
    /// </summary>
    public enum Keys
    {
        Enter = 13,
        Escape = 27,
        Space = 32,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        A = 65,
        D = 68,
        E = 69,
        S = 83,
        W = 87,
        F1 = 112,
        F2 = 113,
        F3 = 114,
        F4 = 115
    }

    public enum ButtonState { Released, Pressed }

    public enum Buttons { B = 0x2000 }

    public struct KeyboardState
    {
        readonly Keys[] keys;

        public KeyboardState(params Keys[] keys)
        {
            this.keys = keys;
        }

        public bool IsKeyDown(Keys key)
        {
            return keys != null && System.Array.IndexOf(keys, key) >= 0;
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public static class Keyboard
    {
        static readonly HashSet<Keys> held = new HashSet<Keys>();
        /// <summary>
        /// Keys pressed since the last frame; a key pressed and released between two frames still
        /// shows as down in the next one.
        /// </summary>
        static readonly HashSet<Keys> pressed = new HashSet<Keys>();

        public static KeyboardState GetState()
        {
            HashSet<Keys> down = new HashSet<Keys>(held);
            down.UnionWith(pressed);
            return new KeyboardState(new List<Keys>(down).ToArray());
        }

        /// <summary>
        /// A test's own call: these keys are held from now on.
        /// </summary>
        public static void SetState(KeyboardState state)
        {
            held.Clear();
            pressed.Clear();
            foreach (Keys key in System.Enum.GetValues(typeof(Keys)))
            {
                if (state.IsKeyDown(key))
                {
                    held.Add(key);
                }
            }
        }

        internal static void press(Keys key)
        {
            held.Add(key);
            pressed.Add(key);
        }

        internal static void release(Keys key)
        {
            held.Remove(key);
        }

        internal static void endFrame()
        {
            pressed.Clear();
        }
    }

    public struct MouseState
    {
        public MouseState(int x, int y, ButtonState leftButton)
            : this()
        {
            X = x;
            Y = y;
            LeftButton = leftButton;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public ButtonState LeftButton { get; private set; }
    }

    public static class Mouse
    {
        static MouseState state;

        public static MouseState GetState()
        {
            return state;
        }

        /// <summary>
        /// A test's own call.
        /// </summary>
        public static void SetState(MouseState mouseState)
        {
            state = mouseState;
        }

        internal static void move(int x, int y)
        {
            state = new MouseState(x, y, state.LeftButton);
        }

        internal static void button(bool left, bool down)
        {
            if (left)
            {
                state = new MouseState(state.X, state.Y, down ? ButtonState.Pressed : ButtonState.Released);
            }
        }
    }

    public struct GamePadThumbSticks
    {
        public GamePadThumbSticks(Vector2 leftThumbstick, Vector2 rightThumbstick)
            : this()
        {
            Left = leftThumbstick;
        }

        public Vector2 Left { get; private set; }
    }

    public struct GamePadState
    {
        readonly Buttons[] buttons;

        public GamePadState(Vector2 leftThumbStick, Vector2 rightThumbStick, float leftTrigger, float rightTrigger,
                            params Buttons[] buttons)
            : this()
        {
            ThumbSticks = new GamePadThumbSticks(leftThumbStick, rightThumbStick);
            this.buttons = buttons;
        }

        public GamePadThumbSticks ThumbSticks { get; private set; }

        public bool IsButtonDown(Buttons button)
        {
            return buttons != null && System.Array.IndexOf(buttons, button) >= 0;
        }

        public bool IsButtonUp(Buttons button)
        {
            return !IsButtonDown(button);
        }
    }

    public static class GamePad
    {
        static readonly GamePadState[] states = new GamePadState[2];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return states[(int)playerIndex];
        }

        /// <summary>
        /// A test's own call: the pad of this player reports the state from now on.
        /// </summary>
        public static void SetState(PlayerIndex playerIndex, GamePadState state)
        {
            states[(int)playerIndex] = state;
        }
    }
}
