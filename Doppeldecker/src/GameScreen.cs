using System;
using Microsoft.Xna.Framework;

namespace Doppeldecker
{
    /// <summary>
    /// Ein Screen ist eine Ebene im ScreenManager: ein Menü, ein PopUp oder das Spiel selbst. Er
    /// blendet sich beim Erscheinen ein und beim Verlassen aus.
    /// </summary>
    public abstract class GameScreen
    {
        /// <summary>
        /// 0 is fully on, 1 fully off; a new screen starts off and transitions on.
        /// </summary>
        float transitionPosition = 1;
        ScreenState screenState = ScreenState.TransitionOn;
        bool otherScreenHasFocus;

        /// <summary>
        /// A popup leaves the screens beneath it uncovered.
        /// </summary>
        public bool IsPopup { get; protected set; }

        public TimeSpan TransitionOnTime { get; protected set; }

        public TimeSpan TransitionOffTime { get; protected set; }

        public float TransitionPosition
        {
            get { return transitionPosition; }
        }

        /// <summary>
        /// 255 while fully on, 0 while fully off.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - transitionPosition * 255); }
        }

        public ScreenState ScreenState
        {
            get { return screenState; }
        }

        /// <summary>
        /// Set by ExitScreen; the screen transitions off and then removes itself.
        /// </summary>
        public bool IsExiting { get; internal set; }

        /// <summary>
        /// Only the topmost screen that is on or coming on has the focus.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !otherScreenHasFocus &&
                       (screenState == ScreenState.TransitionOn || screenState == ScreenState.Active);
            }
        }

        public ScreenManager ScreenManager { get; internal set; }

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        /// <summary>
        /// Runs every frame for every screen, whether it has the focus or not, and moves the
        /// transition on or off.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                screenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                screenState = UpdateTransition(gameTime, TransitionOffTime, 1)
                              ? ScreenState.TransitionOff
                              : ScreenState.Hidden;
            }
            else
            {
                screenState = UpdateTransition(gameTime, TransitionOnTime, -1)
                              ? ScreenState.TransitionOn
                              : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves the transition position one step; false once it has reached its end.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta = time == TimeSpan.Zero
                          ? 1
                          : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);

            transitionPosition += delta * direction;

            if (transitionPosition <= 0 || transitionPosition >= 1)
            {
                transitionPosition = Math.Max(0, Math.Min(1, transitionPosition));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the topmost active screen gets the input.
        /// </summary>
        public virtual void HandleInput(InputState input)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Lets the screen transition off before it is removed, unless it has no off time.
        /// </summary>
        public void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
            }
            else
            {
                IsExiting = true;
            }
        }
    }
}
