/*
 * Reads the mouse position on each call and, while the left button is held, turns the scene camera
 * by the movement since the previous call. It must run once per frame, so that the stored last
 * values describe the previous frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker
{
    class MouseHandler
    {
        private static MouseState prevMouseState = Mouse.GetState();
        public static float scrollAmount;
        public static int mouseX;
        public static int mouseXlast;
        public static int mouseY;
        public static int mouseYlast;

        
        public static void handleMouseInput(GameTime gameTime)
        {
            MouseState currentMouseState = Mouse.GetState();
            mouseX = currentMouseState.X;
            mouseY = currentMouseState.Y;

            if (currentMouseState.LeftButton == ButtonState.Pressed)
            {
                // The delta is last minus current, so dragging right gives a negative amount to
                // rotateY.
                Interface.SceneGui.log("" + (mouseXlast - mouseX));
                Game1.get().sg.camera.rotateY(mouseXlast - mouseX);
                Game1.get().sg.camera.rotateX(mouseY - mouseYlast);
            }

            prevMouseState = currentMouseState;
            mouseXlast = mouseX;
            mouseYlast = mouseY;
        }
    }
}
