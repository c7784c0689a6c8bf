using System.Linq;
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
            MainMenuScreen menu = waitFor<MainMenuScreen>();
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, screens.Select(s => s.GetType()));
            Assert.Equal(new[] { "tutorial", "new game", "options", "credits", "exit" }, entries(menu));

            Assert.Equal(0, selected(menu));
            press(Keys.Up);
            Assert.Equal(4, selected(menu));
            press(Keys.Down);
            Assert.Equal(0, selected(menu));
            press(Keys.Down);
            Assert.Equal(1, selected(menu));
        }
    }
}
