using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Reflection;
using Doppeldecker.Interface;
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
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static Game1 game
        {
            get { return Game1.get(); }
        }

        /// <summary>
        /// One frame, at most 60 a second as in the window: the levels move their assets per frame
        /// and the planes per millisecond.
        /// </summary>
        public static void frame()
        {
            int wait = 16 - (int)clock.ElapsedMilliseconds;
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
            clock.Restart();
            game.Tick();
        }

        /// <summary>
        /// Ticks until the condition holds; the bound is in frames, never in time.
        /// </summary>
        public static void tickUntil(Func<bool> condition, int maxTicks = 5000)
        {
            for (int i = 0; i < maxTicks && !condition(); i++)
            {
                frame();
            }
            Assert.True(condition(), "state not reached within " + maxTicks + " frames");
        }

        public static void tick(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                frame();
            }
        }

        /// <summary>
        /// Holds the keys for one frame, then lets them go for one.
        /// </summary>
        public static void press(params Keys[] keys)
        {
            Keyboard.SetState(new KeyboardState(keys));
            frame();
            Keyboard.SetState(new KeyboardState());
            frame();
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
            frame();
            Keyboard.SetState(new KeyboardState());
            LoadingScreen.Load(game.screenManager, false, new BackgroundScreen(), new MainMenuScreen());
            MainMenuScreen menu = waitFor<MainMenuScreen>();
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, screens.Select(s => s.GetType()));
            return menu;
        }
    
        /// <summary>
        /// Starts a level the way the menus do: the gameplay screen through the loading screen.
        /// </summary>
        public static void play(string level)
        {
            toMainMenu();
            LoadingScreen.Load(game.screenManager, true, new GameplayScreen());
            game.startNewGame(level);
            waitFor<GameplayScreen>();
        }

        /// <summary>
        /// Holds the arrow keys that bring player 1 within 30 units of x and y.
        /// </summary>
        public static void steerTo(float x, float y)
        {
            for (int i = 0; i < 1000; i++)
            {
                List<Keys> keys = new List<Keys>();
                float dx = x - game.player1Character.getPosition().X;
                float dy = y - game.player1Character.getPosition().Y;
                if (dx > 30) keys.Add(Keys.Left);
                if (dx < -30) keys.Add(Keys.Right);
                if (dy > 30) keys.Add(Keys.Down);
                if (dy < -30) keys.Add(Keys.Up);
                if (keys.Count == 0)
                {
                    break;
                }
                Keyboard.SetState(new KeyboardState(keys.ToArray()));
                frame();
            }
            Keyboard.SetState(new KeyboardState());
        }

        public static Queue<string> log
        {
            get
            {
                return (Queue<string>)typeof(SceneGui).GetField("loglist", BindingFlags.NonPublic | BindingFlags.Static)
                                                       .GetValue(null);
            }
        }
    }
}
