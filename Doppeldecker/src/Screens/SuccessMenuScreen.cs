#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Doppeldecker.Screens
{
    /// <summary>
    /// The success menu comes up over the top of the game
    /// </summary>
    public class SuccessMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public SuccessMenuScreen()
            : base("erfolg!")
        {
            // Marked as a popup so it sits over the gameplay screen, which Draw below darkens.
            IsPopup = true;

            // Create our menu entries.
            MenuEntry nextLevelGameMenuEntry = new MenuEntry("next mission");
            MenuEntry resumeGameMenuEntry = new MenuEntry("resume game");
            MenuEntry optionsGameMenuEntry = new MenuEntry("options");
            MenuEntry quitGameMenuEntry = new MenuEntry("return to main menu");

            // Hook up menu event handlers.
            nextLevelGameMenuEntry.Selected += NextMenuEntrySelected;
            resumeGameMenuEntry.Selected += OnCancel;
            optionsGameMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            if (Game1.get().level.getName() != "Tutorial2")
            {
                MenuEntries.Add(nextLevelGameMenuEntry);
            }
            MenuEntries.Add(quitGameMenuEntry);
            
        }


        #endregion

        #region Handle Input

        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }

        /// <summary>
        /// Event handler for when the Next Mission menu entry is selected.
        /// </summary>
        void NextMenuEntrySelected(object sender, EventArgs e)
        {
            // Only Tutorial1 and Level1 have a follow-up here. From any other level this loads a
            // new gameplay screen without calling startNewGame.
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());

            if (Game1.get().level.getName() == "Tutorial1")
            {
                Game1.get().startNewGame("Tutorial2");
            }
            if (Game1.get().level.getName() == "Level1")
            {
                Game1.get().startNewGame("Level2");
            }
        }
        
        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("back to main menu?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            // Goes through the loading screen, with a background and the main menu as the screens
            // to show next.
            LoadingScreen.Load(ScreenManager, false, new BackgroundScreen(), new MainMenuScreen());
        }


        #endregion

        #region Draw

        /// <summary>
        /// Draws the success screen. This darkens down the gameplay screen that is underneath us, and
        /// then chains to the base MenuScreen.Draw which draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 19 / 20);

            // At a TransitionAlpha of 255 the fade above uses 255 * 19 / 20 = 242, so the game
            // stays faintly visible behind the menu.
            base.Draw(gameTime);
        }


        #endregion
    }
}
