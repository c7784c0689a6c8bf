/*
 * Shows a question as a popup over the other screens. A newly pressed Enter or Space raises
 * Accepted, if anything subscribed, and then closes the popup. A newly pressed Escape closes it
 * without raising the event. While it is drawn, it calls ScreenManager.FadeBackBufferToBlack with
 * an amount that follows its own fade.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker
{
    /// <summary>
    /// PopUp mit einer Frage; Bestätigen löst Accepted aus, beide Antworten schließen es.
    /// </summary>
    public class MessageBoxScreen : GameScreen
    {
        string message;

        public event EventHandler<EventArgs> Accepted;

        public MessageBoxScreen(string message)
        {
            // The key help is added here, on two lines of its own below the question, so the text
            // measured and drawn in Draw already includes it.
            this.message = message + "\nenter, space = ok\nesc = cancel";

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input)
        {
            if (input.MenuSelect)
            {
                if (Accepted != null)
                {
                    Accepted(this, EventArgs.Empty);
                }
                // With a 0.2 second off time, ExitScreen only sets IsExiting. The popup then fades
                // out over the following frames before it is removed.
                ExitScreen();
            }
            else if (input.MenuCancel)
            {
                ExitScreen();
            }
        }

        /// <summary>
        /// Darkens the screens beneath and centres the message on the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // TransitionAlpha is promoted to int, so this is integer arithmetic. Fully on gives
            // 255 * 2 / 3 = 170, and the amount falls toward 0 as the popup fades.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            // Centres the text block. For example, an 800 wide viewport and a 200 wide message
            // give x = (800 - 200) / 2 = 300.
            Vector2 textPosition = new Vector2((viewportSize.X - textSize.X) / 2, (viewportSize.Y - textSize.Y) / 2);

            spriteBatch.Begin();
            spriteBatch.DrawString(font, message, textPosition, new Color(255, 255, 255, TransitionAlpha));
            spriteBatch.End();
        }
    }
}
