/*
 * Shows a game-over menu as a popup over the running game. It dims the screens behind and draws a
 * fixed line of text before the menu entries. Its handlers can start the next tutorial, open
 * options or resume through OnCancel. After a confirmation box, they can also return to the main
 * menu behind a loading screen.
 */
using Doppeldecker.Screens;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker.Screens
{
  public class GameOverMenuScreen : MenuScreen
  {
    public GameOverMenuScreen() : base("game over!")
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

      // Only the quit entry is added to MenuEntries, so it is the one entry listed; the other
      // entries keep their handlers but are not shown.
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
          // Only a current level named Tutorial1 leads on, to Tutorial2; for any other name the
          // loading screen starts without a new level being chosen.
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
      // Scaling the transition alpha by 19/20 darkens the screens behind almost fully.
      ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 19 / 20);
      SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
      SpriteFont font = ScreenManager.Font;
      string scoreString = "bla bla";
      Vector2 position = new Vector2(100, 500);
      spriteBatch.Begin();
      spriteBatch.DrawString(font, scoreString, position, Color.White);
      spriteBatch.End();
      base.Draw(gameTime);
    }
  }
}
