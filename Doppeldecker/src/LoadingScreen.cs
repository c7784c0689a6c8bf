using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker
{
    /// <summary>
    /// Wechselt zwischen Menü und Spiel: alle Screens blenden sich aus, danach kommen die neuen
    /// Screens. Bei langsamem Laden zeigt er solange einen Ladetext.
    /// </summary>
    public class LoadingScreen : GameScreen
    {
        bool loadingIsSlow;
        bool otherScreensAreGone;
        GameScreen[] screensToLoad;

        LoadingScreen(bool loadingIsSlow, GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Every screen exits; once they are gone, the given screens are added.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow, params GameScreen[] screensToLoad)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            screenManager.AddScreen(new LoadingScreen(loadingIsSlow, screensToLoad));
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (otherScreensAreGone)
            {
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    ScreenManager.AddScreen(screen);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The other screens are gone once this is the only one left and fully on.
            if (ScreenState == ScreenState.Active && ScreenManager.GetScreens().Length == 1)
            {
                otherScreensAreGone = true;
            }

            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.Font;
                const string message = "loading...";

                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 textSize = font.MeasureString(message);
                Vector2 textPosition = new Vector2((viewport.Width - textSize.X) / 2, (viewport.Height - textSize.Y) / 2);

                spriteBatch.Begin();
                spriteBatch.DrawString(font, message, textPosition, new Color(255, 255, 255, TransitionAlpha));
                spriteBatch.End();
            }
        }
    }
}
