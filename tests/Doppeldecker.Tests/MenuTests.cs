/*
 * Drives the menus of the one shared game through GameDriver: the main menu's wrapping highlight,
 * the exit confirmation, the options entries, and the credits path back to the main menu. Tests
 * run one after another on the same Game1, so each one reaches its start state through toMainMenu,
 * and every wait is bounded in frames.
 */
using System.Linq;
using Doppeldecker.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Doppeldecker.Tests.GameDriver;

namespace Doppeldecker.Tests
{
    public class MenuTests
    {
        [Fact]
        public void startShowsTheMainMenuAndTheHighlightWraps()
        {
            // This test does not call toMainMenu, so it depends on the game already showing only
            // the background and the main menu.
            MainMenuScreen menu = waitFor<MainMenuScreen>();
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, screens.Select(s => s.GetType()));
            Assert.Equal(new[] { "tutorial", "new game", "options", "credits", "exit" }, entries(menu));

            // With five entries, Up from index 0 wraps to 4, and Down from 4 wraps back to 0.
            Assert.Equal(0, selected(menu));
            press(Keys.Up);
            Assert.Equal(4, selected(menu));
            press(Keys.Down);
            Assert.Equal(0, selected(menu));
            press(Keys.Down);
            Assert.Equal(1, selected(menu));
        }
    
        [Fact]
        public void exitAsksFirstThenEscapeGoesBackAndEnterEndsTheGame()
        {
            MainMenuScreen menu = toMainMenu();
            bool exited = false;
            // The flag shows whether the game began to exit; it must stay false after the
            // cancelled confirmation.
            game.Exiting += (sender, e) => exited = true;

            // Escape on the main menu opens the same confirm box as the "exit" entry, and Escape
            // there cancels it and brings back the same menu instance.
            press(Keys.Escape);
            waitFor<MessageBoxScreen>();
            press(Keys.Escape);
            Assert.Same(menu, waitFor<MainMenuScreen>());
            Assert.False(exited);

            choose(menu, "exit");
            waitFor<MessageBoxScreen>();
            press(Keys.Enter);
            Assert.True(exited);
        }

        [Fact]
        public void optionsToggleFullscreenAndEveryResolutionLabelNamesTheSizeItGives()
        {
            choose(toMainMenu(), "options");
            OptionsMenuScreen options = waitFor<OptionsMenuScreen>();
            GraphicsDeviceManager graphics = game.getGraphicsDeviceManager();
            PresentationParameters size = game.GraphicsDevice.PresentationParameters;
            // The starting label is kept so that it can be compared again once the cycle of
            // resolutions has come full circle.
            string resolution = "Current Display Resoultion: " + size.BackBufferWidth + "x" + size.BackBufferHeight;
            Assert.Equal(resolution, entries(options)[1]);

            // Enter on entry 0 flips fullscreen, and the label follows the flag each time.
            press(Keys.Enter);
            Assert.True(graphics.IsFullScreen);
            Assert.Equal("Fullscreen Mode: ON", entries(options)[0]);
            press(Keys.Enter);
            Assert.False(graphics.IsFullScreen);
            Assert.Equal("Fullscreen Mode: OFF", entries(options)[0]);

            press(Keys.Down);
            // Pressing Enter once per entry of GameConstants.resolutions steps through every size
            // and back to the first, so the label ends where it began; on each step it has to name
            // the back buffer size in effect.
            for (int i = 0; i < GameConstants.resolutions.Length; i++)
            {
                press(Keys.Enter);
                Assert.Equal("Current Display Resoultion: " + size.BackBufferWidth + "x" + size.BackBufferHeight,
                             entries(options)[1]);
            }
            Assert.Equal(resolution, entries(options)[1]);

            choose(options, "Back");
            waitFor<MainMenuScreen>();
            // Back has to remove the options screen from the stack, not just hide it.
            Assert.DoesNotContain(screens, s => s is OptionsMenuScreen);
        }

        [Fact]
        public void creditsLeadThroughTheLoadingScreenBackToTheMainMenu()
        {
            MainMenuScreen menu = toMainMenu();
            choose(menu, "credits");
            CreditsMenuScreen credits = waitFor<CreditsMenuScreen>();
            Assert.Equal(new[] { "return to main menu" }, entries(credits));

            // The single entry asks for confirmation, and confirming goes through a loading screen
            // that builds a new MainMenuScreen instance.
            press(Keys.Enter);
            waitFor<MessageBoxScreen>();
            press(Keys.Enter);
            Assert.IsType<LoadingScreen>(top);
            Assert.NotSame(menu, waitFor<MainMenuScreen>());
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, screens.Select(s => s.GetType()));
        }
    }
}
