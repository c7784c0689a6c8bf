using Microsoft.Xna.Framework;

namespace Doppeldecker
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    public class OptionsMenuScreen : MenuScreen
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen()
            : base("Options")
        {
            fullscreenMenuEntry = new MenuEntry(string.Empty);
            resolutionMenuEntry = new MenuEntry(string.Empty);

            SetMenuEntryText();

            MenuEntry back = new MenuEntry("Back");

            fullscreenMenuEntry.Selected += FullscreenMenuEntrySelected;
            resolutionMenuEntry.Selected += ResolutionsMenuEntrySelected;
            back.Selected += OnCancel;

            MenuEntries.Add(fullscreenMenuEntry);
            MenuEntries.Add(resolutionMenuEntry);
            MenuEntries.Add(back);
        }

        /// <summary>
        /// Static, so the shown selection survives closing and reopening the menu. It starts at OFF
        /// and the fourth entry, the size Game1 starts with.
        /// </summary>
        static string[] fullscreens = new string[] { "OFF", "ON" };
        static int currentFullscreen = 0;

        /// <summary>
        /// Only the labels; the sizes applied come from GameConstants.resolutions by the same
        /// index, so both arrays must keep the same order and length.
        /// </summary>
        static string[] resolutions = new string[] { "640x480", "800x600", "1024x768", "1280x720", "1280x800", "1680x1050", "1920x1080" };
        static int currentResolution =3;

        MenuEntry fullscreenMenuEntry;
        MenuEntry resolutionMenuEntry;

        /// <summary>
        /// Fills in the latest values for the options screen menu text.
        /// </summary>
        void SetMenuEntryText()
        {
            fullscreenMenuEntry.Text = "Fullscreen Mode: " + fullscreens[currentFullscreen];
            resolutionMenuEntry.Text = "Current Display Resoultion: " + resolutions[currentResolution];
        }



        /// <summary>
        /// Event handler for when the Fullscreen menu entry is selected.
        /// </summary>
        void FullscreenMenuEntrySelected(object sender, System.EventArgs e)
        {
            // Flips the label and the device state separately; if fullscreen was already toggled
            // elsewhere, the label shows the wrong state.
            currentFullscreen = (currentFullscreen + 1) % fullscreens.Length;
            Game1.get().getGraphicsDeviceManager().ToggleFullScreen();

            SetMenuEntryText();
        }

        /// <summary>
        /// Event handler for when the Resolution menu entry is selected.
        /// </summary>
        void ResolutionsMenuEntrySelected(object sender, System.EventArgs e)
        {
            // Cycles through the list and wraps from the last entry back to the first.
            currentResolution = (currentResolution + 1) % resolutions.Length;
            Game1.get().getGraphicsDeviceManager().PreferredBackBufferWidth = (int)GameConstants.resolutions[currentResolution].X;
            Game1.get().getGraphicsDeviceManager().PreferredBackBufferHeight =(int)GameConstants.resolutions[currentResolution].Y;

            // The preferred sizes only take effect after ApplyChanges.
            Game1.get().getGraphicsDeviceManager().ApplyChanges();

            SetMenuEntryText();
        }

    }
}
