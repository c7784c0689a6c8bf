/*
 * Builds the top-level menu and wires each entry's Selected event to a handler. A handler either
 * starts a level behind a loading screen or pushes a further menu screen onto the screen manager.
 * The three game-start handlers call LoadingScreen.Load before Game1's startNewGame, so the
 * gameplay screen is queued first and the level is then chosen by name. Cancelling, or picking
 * exit, opens a confirmation box, and accepting it ends the game.
 */
using System;
using Microsoft.Xna.Framework;
using Doppeldecker.Screens;

namespace Doppeldecker
{
    public class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen() : base(" ")
        {
            var tutorialMenuEntry = new MenuEntry("tutorial");
            var singlePlayerMenuEntry = new MenuEntry("new game");
            var multiPlayerMenuEntry = new MenuEntry("multiplayer");
            var optionsMenuEntry = new MenuEntry("options");
            var controlsMenuEntry = new MenuEntry("controls");
            var creditsMenuEntry = new MenuEntry("credits");
            var exitMenuEntry = new MenuEntry("exit");

            singlePlayerMenuEntry.Selected += SinglePlayerMenuEntrySelected;
            multiPlayerMenuEntry.Selected += MultiPlayerMenuEntrySelected;
            tutorialMenuEntry.Selected += TutorialMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            controlsMenuEntry.Selected += ControlsMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            // Selecting exit goes to the same OnCancel as a cancel input, so both paths show the
            // exit confirmation.
            exitMenuEntry.Selected += OnCancel;

            // Only the entries added here are listed, in this order; attaching a handler above
            // does not by itself make an entry visible.
            MenuEntries.Add(tutorialMenuEntry);
            MenuEntries.Add(singlePlayerMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);

        }

        void SinglePlayerMenuEntrySelected(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
            Game1.get().startNewGame("Level1");
        }

        void TutorialMenuEntrySelected(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
            Game1.get().startNewGame("Tutorial1");
        }
        void MultiPlayerMenuEntrySelected(object sender, EventArgs e){
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
            // Calls startNewGame with no level name, unlike the tutorial and new-game handlers,
            // which pass one.
            Game1.get().startNewGame();
        }

        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }

        void ControlsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new ControlsMenuScreen());
        }

        void CreditsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new CreditsMenuScreen());
        }

        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the game.
        /// </summary>
        protected override void OnCancel()
        {
            var confirmExitMessageBox = new MessageBoxScreen("exit the game?");

            // Only Accepted gets a handler, so only acceptance reaches
            // ConfirmExitMessageBoxAccepted and ends the game.
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
        {
            ScreenManager.Game.Exit();
        }
    }
}
