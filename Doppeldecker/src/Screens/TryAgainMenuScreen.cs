using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker.Screens
{
    /// <summary>
    /// Erbt von MenuScreen und ist das Popup falls der Spieler versagt
    /// </summary>
    public class TryAgainMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public TryAgainMenuScreen()
            : base("fehlschlag!")
        {

            // soll der Screen im Hintergrund weiter laufen ?
            IsPopup = true;

            // MenuEntryPuffer
            MenuEntry Weiter = new MenuEntry("next mission");
            MenuEntry tryagainMenuEntry = new MenuEntry("try again");
            MenuEntry resumeGameMenuEntry = new MenuEntry("resume game");
            MenuEntry optionsMenuEntry = new MenuEntry("options");
            MenuEntry quitGameMenuEntry = new MenuEntry("return to main menu");

            // Hookup the MenuEntry events, bei Auswahl springe zu entsprechendem Screen
            Weiter.Selected += NextMenuEntrySelected;
            tryagainMenuEntry.Selected += TryAgainMenuEntrySelected;
            resumeGameMenuEntry.Selected += OnCancel;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // "next mission" is offered on every level except "Tutorial2", the last part of the
            // tutorial; from "Tutorial1" it leads on to "Tutorial2".
            if (Game1.get().level.getName() != "Tutorial2")
                MenuEntries.Add(Weiter);
            MenuEntries.Add(tryagainMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        /// <summary>
        /// Rufe Optionen auf
        /// </summary>
        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }

        void TryAgainMenuEntrySelected(object sender, EventArgs e)
        {
            // The retry restarts whatever level is current, because its name is read from Game1 at
            // selection time.
            LoadingScreen.Load(ScreenManager, true,
                               new GameplayScreen());

            // Reset the game state vorher muss der Levelname gespeichert werden
            Game1.get().startNewGame(Game1.get().level.getName());
        }
        void NextMenuEntrySelected(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true,
                               new GameplayScreen());

            // Reset the game state vorher muss der Levelname gespeichert werden
            Game1.get().startNewGame("Tutorial2");
        }

        /// <summary>
        /// Beendedialog über den Menü schließen anfragen
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Leaving needs confirmation; only the Accepted handler returns to the main menu.
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("back to main menu?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            // Loadingscreen mit vorigen Screens laden
            LoadingScreen.Load(ScreenManager, false,
                            new BackgroundScreen(),
                            new MainMenuScreen());
        }


        #endregion

        #region Draw


        /// <summary>
        /// Zeichnet das PopUp
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Abblenden
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 19 / 20);

            // The menu entries are drawn after the fade, so they stay bright on top of it. With a
            // TransitionAlpha of 255, 255 * 19 / 20 = 242 in integer math, which leaves the game
            // faintly visible.
            base.Draw(gameTime);
        }


        #endregion
    }
}
