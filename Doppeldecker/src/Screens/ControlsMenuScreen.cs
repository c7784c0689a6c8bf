/*
 * A menu screen titled Controls with a single Back entry, whose selection runs the base class's
 * OnCancel handler.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker.Screens
{
    class ControlsMenuScreen : MenuScreen
    {
        #region Variables
        MenuEntry backMenuEntry;
        #endregion

        #region Inizialisierung
        public ControlsMenuScreen() : base("Controls") {
            backMenuEntry = new MenuEntry("Back");
            backMenuEntry.Selected += OnCancel;
            MenuEntries.Add(backMenuEntry);
        }
        #endregion
    }
}
