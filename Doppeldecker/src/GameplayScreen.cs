using System;
using Microsoft.Xna.Framework;

namespace Doppeldecker
{
    /// <summary>
    /// Der Screen des laufenden Spiels. Game1 zeichnet die Szene selbst; dieser Screen treibt das
    /// Spiel an, solange er den Fokus hat, und öffnet mit Escape das Pausenmenü.
    /// </summary>
    public class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Needs no device: Game1 makes one in its constructor before the device exists.
        /// </summary>
        public GameplayScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// The game stands still while a popup has the focus; passing false keeps the game shown
        /// beneath it.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            if (IsActive)
            {
                Game1.get().UpdateGame(gameTime);
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input.PauseGame)
            {
                ScreenManager.AddScreen(new PauseMenuScreen());
            }
        }
    }
}
