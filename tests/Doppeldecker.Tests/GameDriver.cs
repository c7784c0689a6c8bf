using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Doppeldecker.Tests
{
    /// <summary>
    /// Drives the one Game1 of the test run frame by frame, the way the window's timer does.
    /// </summary>
    static class GameDriver
    {
        public static Game1 game
        {
            get { return Game1.get(); }
        }

        /// <summary>
        /// Ticks until the condition holds; the bound is in frames, never in time.
        /// </summary>
        public static void tickUntil(Func<bool> condition, int maxTicks = 5000)
        {
            for (int i = 0; i < maxTicks && !condition(); i++)
            {
                game.Tick();
            }
            Assert.True(condition(), "state not reached within " + maxTicks + " frames");
        }

        public static void tick(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                game.Tick();
            }
        }

        /// <summary>
        /// Holds the keys for one frame, then lets them go for one.
        /// </summary>
        public static void press(params Keys[] keys)
        {
            Keyboard.SetState(new KeyboardState(keys));
            game.Tick();
            Keyboard.SetState(new KeyboardState());
            game.Tick();
        }

        public static GameScreen[] screens
        {
            get { return game.screenManager.GetScreens(); }
        }

        public static GameScreen top
        {
            get { return screens.Last(); }
        }

        /// <summary>
        /// Waits until a screen of type T is on top and has the focus.
        /// </summary>
        public static T waitFor<T>() where T : GameScreen
        {
            tickUntil(() => top is T && top.IsActive && top.ScreenState == ScreenState.Active);
            return (T)top;
        }

        public static List<string> entries(MenuScreen screen)
        {
            FieldInfo field = typeof(MenuScreen).GetField("menuEntries", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((List<MenuEntry>)field.GetValue(screen)).Select(e => e.Text).ToList();
        }

        public static int selected(MenuScreen screen)
        {
            return (int)typeof(MenuScreen).GetField("selectedEntry", BindingFlags.NonPublic | BindingFlags.Instance)
                                          .GetValue(screen);
        }

        /// <summary>
        /// Moves the highlight to the entry with this text and selects it.
        /// </summary>
        public static void choose(MenuScreen screen, string entry)
        {
            int index = entries(screen).IndexOf(entry);
            Assert.True(index >= 0, "no entry " + entry);
            while (selected(screen) != index)
            {
                press(Keys.Down);
            }
            press(Keys.Enter);
        }

        /// <summary>
        /// Back to the start: the background and the main menu, as the confirm boxes do it.
        /// </summary>
        public static MainMenuScreen toMainMenu()
        {
            game.Tick();
            Keyboard.SetState(new KeyboardState());
            LoadingScreen.Load(game.screenManager, false, new BackgroundScreen(), new MainMenuScreen());
            MainMenuScreen menu = waitFor<MainMenuScreen>();
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, screens.Select(s => s.GetType()));
            return menu;
        }
    }
}
