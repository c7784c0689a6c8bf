using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker
{
    /// <summary>
    /// Die Klasse PauseMenuScreen welche vom MenuScreen erbt aber nur PopUps
    /// von sich gibt, mit den einzelnden Menünavigationsmöglichkeiten inkl. 
    /// Beenden request.
    /// </summary>
    public class PauseMenuScreen : MenuScreen
    {

        #region Initialization


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public PauseMenuScreen()
            : base("pause")
        {
            // As a popup, the pause menu does not cover the gameplay screen beneath it, so that
            // screen is still drawn.
            IsPopup = true;

            MenuEntry Resume = new MenuEntry("resume game");
            MenuEntry Optionen = new MenuEntry("options");
            MenuEntry Beenden = new MenuEntry("return to main menu");

            // Resume uses the same handler as backing out of the menu.
            Resume.Selected += OnCancel;
            Optionen.Selected += OptionsMenuEntrySelected;
            Beenden.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(Resume);
            MenuEntries.Add(Optionen);
            MenuEntries.Add(Beenden);
        }

        /// <summary>
        /// Aufruf des Optionen Screens
        /// </summary>
        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen());
        }


        /// <summary>
        /// ~~~~~~~~~~~Beenden(BackToMenuRequest)~~~~~~~~~~~
        /// 
        /// Mit Klick auf "Beenden" im Pausenmenü, wirft diese Methode den Messagebox PopUp für den
        /// Ausstiegsbefehl(~Quit) des Spiels und ruft bei der Bestätigung weiter unten das MainMenu
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Leaving needs confirmation; the menu only stays open if the box is not accepted.
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("back to main menu?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox);
        }


        /// <summary>
        /// Bestätigen des "Beenden"-Buttons im Pausenmenü. Lädt den Hintergrund
        /// und das MainMenu.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, EventArgs e)
        {
            // The gameplay is replaced by the background and main menu screens.
            LoadingScreen.Load(ScreenManager, false,
                               new BackgroundScreen(),
                               new MainMenuScreen());
        }


        #endregion

        #region Draw


        /// <summary>
        /// Dunkelt das PopUp-PauseMenu ab.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Integer math: a TransitionAlpha of 255 gives 255 * 19 / 20 = 242, so the game stays
            // faintly visible behind the menu.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 19 / 20);

            base.Draw(gameTime);
        }


        #endregion
    }
}
