/*
 * Plays levels through the shared game with simulated keyboard, mouse and gamepad input. It covers
 * flying through the tutorial rings, failing and retrying, shooting enemies, moving from level to
 * level, pausing, the function keys, shot range, movement speed, scene nodes, and game over.
 * GameDriver supplies the frames at no more than 60 a second, and every wait is bounded in frames.
 */
using System.Diagnostics;
using System.Linq;
using Doppeldecker.Characters;
using Doppeldecker.LevelStuff;
using Doppeldecker.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Doppeldecker.Tests.GameDriver;

namespace Doppeldecker.Tests
{
    public class PlayTests
    {
        [Fact]
        public void tutorialRingsPassedWithTheArrowKeysShowSuccessWhoseNextMissionIsTutorial2()
        {
            choose(toMainMenu(), "tutorial");
            waitFor<GameplayScreen>();
            Level level = game.level;
            Assert.Equal("Tutorial1", level.getName());

            // Rings are taken in file order, and the test waits for the task count to rise before
            // moving on, so each ring is counted once. steerTo only sets X and Y; the level brings
            // each ring nearer in Z.
            foreach (Vector3 ring in level.getPositions())
            {
                int done = level.getTasksDone();
                steerTo(ring.X, ring.Y);
                tickUntil(() => level.getTasksDone() > done);
            }
            // After the third ring, success has to offer "next mission" first; the Enter at the
            // highlight's starting entry picks it, and Tutorial2 follows.
            SuccessMenuScreen success = waitFor<SuccessMenuScreen>();
            Assert.Equal(new[] { "next mission", "return to main menu" }, entries(success));

            press(Keys.Enter);
            waitFor<GameplayScreen>();
            Assert.Equal("Tutorial2", game.level.getName());
        }

        [Fact]
        public void tutorialRingsLeftBehindShowFailureWhoseTryAgainRestartsTheLevel()
        {
            choose(toMainMenu(), "tutorial");
            waitFor<GameplayScreen>();
            Level level = game.level;

            // Without any input, every ring flies past and leaves the level's nodes, so fewer
            // tasks than required are done and the failure menu appears.
            TryAgainMenuScreen failure = waitFor<TryAgainMenuScreen>();
            Assert.Empty(level.getNodes());
            Assert.True(level.getTasksDone() < level.getTasks());
            Assert.Equal(new[] { "next mission", "try again", "return to main menu" }, entries(failure));

            // Try again has to build a fresh Level object with no tasks done and all three rings
            // back in place.
            choose(failure, "try again");
            Assert.NotSame(level, game.level);
            Assert.Equal("Tutorial1", game.level.getName());
            Assert.Equal(0, game.level.getTasksDone());
            Assert.Equal(3, game.level.getNodes().Count);
            waitFor<GameplayScreen>();
        }

        [Fact]
        public void tutorial2SpaceFiresAndThreeHitsDestroyAnEnemyForAHundredPointsAndATask()
        {
            play("Tutorial2");
            PlayerCharacter player = game.player1Character;
            Assert.Equal(2, game.c_enemies.Count);
            // Y 200 puts the player on the enemies' line, so each Space shot is expected to land.
            player.setPosition(new Vector3(0, 200, 0));

            // The enemy that gets destroyed leaves c_enemies, so index 0 picks the next target
            // each time.
            for (int destroyed = 1; destroyed <= 2; destroyed++)
            {
                Enemy enemy = game.c_enemies[0];
                for (int hp = 2; hp >= 0; hp--)
                {
                    press(Keys.Space);
                    tickUntil(() => enemy.get_attribute("hp") == hp);
                }
                tickUntil(() => enemy.dead);
                Assert.DoesNotContain(enemy, game.c_enemies);
                // The score adds up to 100 per destroyed enemy: 100 after the first, 200 after the
                // second, and each one counts as one task.
                Assert.Equal(100 * destroyed, player.get_attribute("score"));
                Assert.Equal(destroyed, game.level.getTasksDone());
            }
            SuccessMenuScreen success = waitFor<SuccessMenuScreen>();
            // Tutorial2's success screen is expected to offer no next mission.
            Assert.Equal(new[] { "return to main menu" }, entries(success));
        }

        [Fact]
        public void newGameRunsLevel1ThenLevel2ThenShowsTheResultAndReturnsToTheMainMenu()
        {
            choose(toMainMenu(), "new game");
            waitFor<GameplayScreen>();
            Assert.Equal("Level1", game.level.getName());

            // Level1 is expected to end in success once all of its nodes have passed, even with no
            // input; Level2 then ends with the result screen instead of success.
            SuccessMenuScreen success = waitFor<SuccessMenuScreen>();
            Assert.Empty(game.level.getNodes());
            choose(success, "next mission");
            waitFor<GameplayScreen>();
            Assert.Equal("Level2", game.level.getName());

            ResultMenuScreen result = waitFor<ResultMenuScreen>();
            Assert.Equal(new[] { "return to main menu" }, entries(result));
            press(Keys.Enter);
            waitFor<MessageBoxScreen>();
            press(Keys.Enter);
            waitFor<MainMenuScreen>();
        }

        [Fact]
        public void escapePausesTheGameUntilResumeAndItsReturnLeadsToTheMainMenu()
        {
            play("Level1");
            press(Keys.Escape);
            PauseMenuScreen pause = waitFor<PauseMenuScreen>();
            Assert.Equal(new[] { "resume game", "options", "return to main menu" }, entries(pause));
            // The first node's Z is read while paused; ten frames later it must be unchanged,
            // which shows the paused level is not updated.
            float z = game.level.getNodes()[0].transform.Translation.Z;
            tick(10);
            Assert.Equal(z, game.level.getNodes()[0].transform.Translation.Z);
            choose(pause, "options");
            waitFor<OptionsMenuScreen>();
            press(Keys.Escape);
            // Escape from the options leads back to the same pause instance, not to a new one.
            Assert.Same(pause, waitFor<PauseMenuScreen>());

            choose(pause, "resume game");
            waitFor<GameplayScreen>();
            tick(2);
            // Two frames after resuming, the node's Z has to drop as the level moves it nearer
            // again.
            Assert.True(game.level.getNodes()[0].transform.Translation.Z < z);

            press(Keys.Escape);
            choose(waitFor<PauseMenuScreen>(), "return to main menu");
            waitFor<MessageBoxScreen>();
            press(Keys.Enter);
            waitFor<MainMenuScreen>();
        }

        [Fact]
        public void functionKeysMouseAndGamepadWorkInGame()
        {
            play("Level1");
            // F1 is checked relative to the console's current state, so the test holds whatever
            // state an earlier test left.
            bool console = game.showConsole;
            press(Keys.F1);
            Assert.NotEqual(console, game.showConsole);
            press(Keys.F1);
            Assert.Equal(console, game.showConsole);

            press(Keys.F2);
            Assert.True(game.renderWireframe);
            Assert.Contains("WIREFRAME MODE TOGGLED", log);
            press(Keys.F2);
            Assert.False(game.renderWireframe);

            press(Keys.F3);
            Assert.True(game.getGraphicsDeviceManager().IsFullScreen);
            press(Keys.F3);
            Assert.False(game.getGraphicsDeviceManager().IsFullScreen);

            PlayerCharacter player2 = game.player2Character;
            // Player 2 joining is expected to double every enemy's hp from 3 to 6, and leaving
            // restores 3.
            press(Keys.F4);
            Assert.True(player2.isActive);
            Assert.Contains(player2, game.pcs);
            Assert.All(game.c_enemies, e => Assert.Equal(6, e.get_attribute("hp")));
            float y = player2.getPosition().Y;
            Keyboard.SetState(new KeyboardState(Keys.S));
            tickUntil(() => player2.getPosition().Y != y);
            // press sets the keyboard to E alone, so S is released in the same frame as the shot.
            press(Keys.E);
            Assert.NotEmpty(player2.bullets);
            press(Keys.F4);
            Assert.False(player2.isActive);
            Assert.DoesNotContain(player2, game.pcs);
            Assert.All(game.c_enemies, e => Assert.Equal(3, e.get_attribute("hp")));

            Mouse.SetState(new MouseState(200, 100, ButtonState.Released));
            tick(1);
            Assert.Equal(200, MouseHandler.mouseX);
            Assert.Equal(100, MouseHandler.mouseY);
            // Dragging from 200 to 230 with the button down is expected to log "-30", which is 200
            // minus 230.
            Mouse.SetState(new MouseState(230, 100, ButtonState.Pressed));
            tick(1);
            Assert.Contains("-30", log);
            Mouse.SetState(new MouseState(230, 100, ButtonState.Released));

            float x = game.player1Character.getPosition().X;
            int shots = game.player1Character.bullets.Count;
            // The stick pushed right is expected to lower player 1's X, the same direction steerTo
            // gets from Keys.Right, while B fires.
            GamePad.SetState(PlayerIndex.One, new GamePadState(new Vector2(1, 0), Vector2.Zero, 0, 0, Buttons.B));
            tickUntil(() => game.player1Character.getPosition().X < x);
            // The neutral pad state is restored so that later tests start without stick or button
            // input.
            GamePad.SetState(PlayerIndex.One, new GamePadState());
            Assert.True(game.player1Character.bullets.Count > shots);
        }

        [Fact]
        public void shotsMoreThan10UnitsOffMissAndOutOfRangeLeaveTheirOwnersLists()
        {
            play("Level1");
            Enemy enemy = game.c_enemies[0];
            PlayerCharacter player = game.player1Character;
            player.setPosition(new Vector3(0, 300, 0));
            tickUntil(() => enemy.bullets.Count > 0);
            SceneGraph.Bullet enemyShot = enemy.bullets[0];
            // 30 units off the enemy's line: it attacks no more, and the shots of both miss.
            player.setPosition(new Vector3(0, 330, 0));
            // The enemy's shot has to leave the enemy's list within 200 frames while behind the
            // camera, without costing any hp.
            tickUntil(() => !enemy.bullets.Contains(enemyShot), 200);
            Assert.True(enemyShot.transform.Translation.Z < game.sg.camera.position.Z);
            Assert.Equal(10, player.get_attribute("hp"));
            Assert.Empty(enemy.bullets);

            press(Keys.Space);
            SceneGraph.Bullet shot = player.bullets.Last();
            // The player's shot leaves the list only after passing Z 5000, with the enemy still at
            // full hp.
            tickUntil(() => !player.bullets.Contains(shot), 200);
            Assert.True(shot.transform.Translation.Z > 5000);
            Assert.Equal(3, enemy.get_attribute("hp"));
            tick(10);
            // Ten more frames without a change of screen show that the missed shots ended nothing.
            Assert.IsType<GameplayScreen>(top);
        }

        [Fact]
        public void enemiesAndShotsMoveOncePerFrameAtTheirOwnSpeed()
        {
            play("Level1");
            Enemy enemy = game.c_enemies[0];
            PlayerCharacter player = game.player1Character;
            player.setPosition(new Vector3(100, 100, 0));
            press(Keys.Space);
            SceneGraph.Bullet shot = player.bullets.Last();
            float enemyZ = enemy.getPosition().Z;
            float shotZ = shot.transform.Translation.Z;
            Stopwatch clock = Stopwatch.StartNew();
            tick(20);
            // 50 ms for the frame before the clock started; per frame the level brings the enemy
            // 10 units nearer, and per ms an enemy flies 0.001 units and a shot 5.
            double ms = clock.Elapsed.TotalMilliseconds + 50;
            // Example: if the 20 frames take 320 ms, then ms is 370, so the enemy has to close
            // between 200 and 200 + 0.37 + 1 = 201.37 units, and the shot has to advance between 1
            // and 1850.
            Assert.InRange(enemyZ - enemy.getPosition().Z, 200, 200 + 0.001 * ms + 1);
            Assert.InRange(shot.transform.Translation.Z - shotZ, 1, 5 * ms);
        }

        [Fact]
        public void spawnedEnemiesHaveNodesOfTheirOwnAndANodeIsInTheSceneOnce()
        {
            play("Level1");
            // Each spawn must get its own Node object, not a shared one.
            game.spawnEnemy();
            game.spawnEnemy();
            SceneGraph.Node first = game.c_enemies[game.c_enemies.Count - 2].getNode();
            Assert.NotSame(first, game.c_enemies.Last().getNode());
            tick(1);
            // Adding a node that is already in the scene again must still leave it in nodes just
            // once.
            game.sg.add(first);
            tick(1);
            Assert.Single(game.sg.nodes, first);
            Assert.Single(game.sg.nodes, game.player1Character.getNode());
        }

        [Fact]
        public void enemyShotsCostHpThenLivesUntilGameOverAndANewGameIsPlayableAgain()
        {
            play("Level2");
            PlayerCharacter player = game.player1Character;
            // Player 1 has to be among the enemy's targets, and Y 300 puts the player on the
            // enemy's line.
            Assert.Contains(player, game.c_enemies[0].opponents);
            player.setPosition(new Vector3(0, 300, 0));
            // Two lives means that two losses end the game, so the test waits first for a hit,
            // then for the first lost life, then for game over.
            player.setLives(2);

            tickUntil(() => player.get_attribute("hp") < 10);
            tickUntil(() => player.getLives() == 1);
            GameOverMenuScreen gameOver = waitFor<GameOverMenuScreen>();
            Assert.Equal(0, player.getLives());
            Assert.Empty(game.pcs);

            choose(gameOver, "return to main menu");
            waitFor<MessageBoxScreen>();
            press(Keys.Enter);
            choose(waitFor<MainMenuScreen>(), "new game");
            waitFor<GameplayScreen>();
            // The new game reuses the same PlayerCharacter object, with its lives reset to 3 and
            // back in pcs.
            Assert.Equal(3, player.getLives());
            Assert.Contains(player, game.pcs);
            // A hundred frames still on the gameplay screen show that nothing left over from the
            // lost game ends the new one.
            tick(100);
            Assert.IsType<GameplayScreen>(top);
        }
    }
}
