/*
 * A popup menu screen that dims whatever lies below it and draws fixed credit text. Its entry asks
 * for confirmation before loading the background and main menu screens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker.Screens
{
    /// <summary>
    ///     The credits screen is brought up as a popup
    ///     and lists the people who worked on the game.
    /// </summary>
    public class CreditsMenuScreen : MenuScreen
    {
        #region creation
        /// <summary>
        ///     Constructor.
        /// </summary>
        public CreditsMenuScreen() : base("credits")
        {
            MenuEntry nextMissionMenuEntry = new MenuEntry("next mission");
            MenuEntry resumeGameMenuEntry = new MenuEntry("resume game");
            MenuEntry optionsMenuEntry = new MenuEntry("options");
            MenuEntry quitGameMenuEntry = new MenuEntry("return to main menu");

            nextMissionMenuEntry.Selected += NextMenuEntrySelected;
            resumeGameMenuEntry.Selected += OnCancel;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            IsPopup = true;

            MenuEntries.Add(quitGameMenuEntry);
        }
        #endregion

        #region handle input
        private void OptionsMenuEntrySelected(object sender, System.EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }

        private void NextMenuEntrySelected(object sender, System.EventArgs e)
        {
            // The gameplay screen is queued through the loading screen first. When the level in
            // play is Tutorial1, the next call clears it and loads Tutorial2 at once.
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
            if (Game1.get().level.getName() == "Tutorial1")
            {
                Game1.get().startNewGame("Tutorial2");
            }
        }

        private void QuitGameMenuEntrySelected(object sender, System.EventArgs e)
        {
            // Nothing is loaded here; the main menu comes only from the Accepted handler below.
            MessageBoxScreen quitMessageBox = new MessageBoxScreen("back to main menu?");
            quitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;
            ScreenManager.AddScreen(quitMessageBox);
        }

        private void ConfirmQuitMessageBoxAccepted(object sender, System.EventArgs e)
        {
            // Loads the background and main menu screens together, passing false where the
            // next-mission path passes true.
            LoadingScreen.Load(ScreenManager, false, new BackgroundScreen(), new MainMenuScreen());
        }
        #endregion

        #region draw
        public override void Draw(GameTime gameTime)
        {
            float y = 200f;
            // Dims the backdrop to 19/20 of the current transition alpha, so the dimming follows
            // the screen's transition.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha*19/20);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            spriteBatch.Begin();
            spriteBatch.DrawString(font, "xna programming & xbox 360 port", new Vector2(100f, y), Color.White);
            // Each y = y + step assignment moves y before the text is placed, so the lines land at
            // 200, 240, 320 and 360.
            spriteBatch.DrawString(font, "lena brandt", new Vector2(200f, y = y + 40f), Color.White);
            spriteBatch.DrawString(font, "special thanks to", new Vector2(100f, y = y + 80f), Color.White);
            spriteBatch.DrawString(font, "tobias kern (3d models)", new Vector2(200f, y = y + 40f), Color.White);
            spriteBatch.End();
            base.Draw(gameTime);
        }

        #endregion
    }
}
