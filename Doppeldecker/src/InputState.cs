using Microsoft.Xna.Framework.Input;

namespace Doppeldecker
{
    /// <summary>
    /// Liest die Tastatur einmal pro Frame und meldet die Menü-Aktionen; eine Aktion gilt nur für
    /// den Frame, in dem die Taste neu gedrückt wurde.
    /// </summary>
    public class InputState
    {
        KeyboardState currentKeyboardState;
        KeyboardState lastKeyboardState;

        public void Update()
        {
            lastKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();
        }

        public bool MenuUp
        {
            get { return IsNewKeyPress(Keys.Up); }
        }

        public bool MenuDown
        {
            get { return IsNewKeyPress(Keys.Down); }
        }

        public bool MenuSelect
        {
            get { return IsNewKeyPress(Keys.Enter) || IsNewKeyPress(Keys.Space); }
        }

        public bool MenuCancel
        {
            get { return IsNewKeyPress(Keys.Escape); }
        }

        public bool PauseGame
        {
            get { return IsNewKeyPress(Keys.Escape); }
        }

        bool IsNewKeyPress(Keys key)
        {
            return currentKeyboardState.IsKeyDown(key) && lastKeyboardState.IsKeyUp(key);
        }
    }
}
