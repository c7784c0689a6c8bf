/*
 * Checks rules beneath the menus and levels: what a level file yields, that a held key counts
 * once, which screens hide the ones beneath them, and that player 1 cannot fly past the borders.
 */
using System.IO;
using System.Linq;
using Doppeldecker.Characters;
using Doppeldecker.LevelStuff;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Doppeldecker.Tests.GameDriver;

namespace Doppeldecker.Tests
{
    public class RuleTests
    {
        [Fact]
        public void aLevelFileGivesDescriptionTasksAndAssetsAndAMissingOneFails()
        {
            // readFile takes the level name alone; Tutorial1 is expected to give three ring tasks,
            // with the second ring at (150, 250, 4000).
            Level level = new Level();
            level.readFile("Tutorial1");
            Assert.Equal("Tutorial 1: fly through the rings with the arrow keys", level.getBeschreibung());
            Assert.Equal(3, level.getTasks());
            Assert.Equal(new[] { "ring", "ring", "ring" }, level.getNames());
            Assert.Equal(new Vector3(150, 250, 4000), level.getPositions()[1]);

            // ThrowsAny accepts any IOException subtype, so a missing file may raise any of them.
            Assert.ThrowsAny<IOException>(() => new Level().readFile("NoSuchLevel"));
        }

        [Fact]
        public void aHeldKeyCountsOnceAndOnlyAScreenThatIsNoPopupHidesTheOnesBeneath()
        {
            MainMenuScreen menu = toMainMenu();
            // Down held for ten frames moves the highlight only from 0 to 1, because a key counts
            // once when it goes down.
            Keyboard.SetState(new KeyboardState(Keys.Down));
            tick(10);
            Keyboard.SetState(new KeyboardState());
            Assert.Equal(1, selected(menu));

            choose(menu, "options");
            OptionsMenuScreen options = waitFor<OptionsMenuScreen>();
            // Options is not a popup, so the menu beneath it turns Hidden while the background at
            // index 0 stays Active.
            tickUntil(() => menu.ScreenState == ScreenState.Hidden);
            Assert.Equal(ScreenState.Active, screens[0].ScreenState);
            // After Escape, the options screen stays in the list while it transitions off, and it
            // is only removed later.
            press(Keys.Escape);
            Assert.Contains(options, screens);
            Assert.Same(menu, waitFor<MainMenuScreen>());
            Assert.DoesNotContain(options, screens);

            press(Keys.Escape);
            waitFor<MessageBoxScreen>();
            // The confirm box is a popup: the menu beneath it stays Active in state but loses the
            // focus.
            Assert.Equal(ScreenState.Active, menu.ScreenState);
            Assert.False(menu.IsActive);
            // Escape closes the box so that the next test finds the main menu on top.
            press(Keys.Escape);
        }

        [Fact]
        public void player1StaysInsideTheBorders()
        {
            play("Tutorial1");
            PlayerCharacter player = game.player1Character;

            // Holding Left and Down drives X to leftBorder and Y to topBorder; the ten extra
            // frames show that both stay clamped.
            Keyboard.SetState(new KeyboardState(Keys.Left, Keys.Down));
            tickUntil(() => player.getPosition().X == GameConstants.leftBorder);
            tick(10);
            Assert.Equal(GameConstants.leftBorder, player.getPosition().X);
            Assert.Equal(GameConstants.topBorder, player.getPosition().Y);

            Keyboard.SetState(new KeyboardState(Keys.Right, Keys.Up));
            tickUntil(() => player.getPosition().X == GameConstants.rightBorder &&
                            player.getPosition().Y == GameConstants.bottomBorder);
            tick(10);
            // The keys are released before the asserts so that no key stays held into the next
            // test.
            Keyboard.SetState(new KeyboardState());
            Assert.Equal(GameConstants.rightBorder, player.getPosition().X);
            Assert.Equal(GameConstants.bottomBorder, player.getPosition().Y);
        }
    }
}
