/*
 * Shows a popup results menu with each player's score, read from the SCORE attribute of both
 * player characters and drawn as text above the menu entries. Its handlers match the game-over
 * menu. Next mission moves from Tutorial1 to Tutorial2, and options opens a further menu. Quitting
 * asks for confirmation, then loads the background and main menu screens.
 */
using Doppeldecker.Screens;
using System;
using Doppeldecker.Characters;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker.Screens
{
  public class ResultMenuScreen : MenuScreen
  {
    public ResultMenuScreen() : base("resultat")
    {
            IsPopup = true;

            var nextMissionMenuEntry = new MenuEntry("next mission");
            var resumeGameMenuEntry = new MenuEntry("resume game");
            var optionsMenuEntry = new MenuEntry("options");
            var quitGameMenuEntry = new MenuEntry("return to main menu");


            nextMissionMenuEntry.Selected += NextMenuEntrySelected;
            resumeGameMenuEntry.Selected += OnCancel;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Only the return-to-main-menu entry is placed in MenuEntries, so it is the one entry
            // listed.
            MenuEntries.Add(quitGameMenuEntry);
    }


        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }

        void NextMenuEntrySelected(object sender, EventArgs e)
        {
            //go to next level if exists
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
            // Tutorial1 is the only level name with a successor here; any other name starts the
            // loading screen without choosing a level.
            if (Game1.get().level.getName() == "Tutorial1")
            {
                Game1.get().startNewGame("Tutorial2");
            }
        }

        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            var confirmQuitMessageBox = new MessageBoxScreen("back to main menu?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox);
        }


        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false,
                                              new BackgroundScreen(),
                                              new MainMenuScreen());
        }


        public override void Draw(GameTime gameTime)
        {
            // y starts at 200, and the y+=50 inside the second DrawString places player 2 at 250,
            // one 50-pixel row below player 1.
            float y = 200;
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha*19/20);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            string scorePlayer1;
            string scorePlayer2;
            // Both characters are read on every draw, so each frame shows the current SCORE values
            // converted with ToString.
            scorePlayer1 = Game1.get().player1Character.get_attribute(Character.SCORE).ToString();
            scorePlayer2 = Game1.get().player2Character.get_attribute(Character.SCORE).ToString();
            scorePlayer1 = "player 1: " + scorePlayer1;
            scorePlayer2 = "player 2: " + scorePlayer2;
            spriteBatch.Begin();
            spriteBatch.DrawString(font, scorePlayer1, new Vector2(100, y), Color.White);
            spriteBatch.DrawString(font, scorePlayer2, new Vector2(100, y+=50), Color.White);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
