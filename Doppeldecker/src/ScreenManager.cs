using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker
{
    /// <summary>
    /// Die zentrale Komponente zur Verwaltung der Bildschirme
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// List of GameScreens.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Working copy of the screen list for one Update pass, so screens added or removed while
        /// updating do not disturb the loop.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        
        InputState input = new InputState();

        SpriteBatch spriteBatch;

        SpriteFont font;

        //für das ausbleden-Overlay
        Texture2D blankTexture;
        /// <summary>
        /// Set only after base.Initialize, which runs LoadContent for screens already in the list;
        /// screens added later load in AddScreen instead, so each screen loads once.
        /// </summary>
        bool isInitialized;
        bool traceEnabled;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ScreenManager(Game game) : base(game)
        {
        }

        /// <summary>
        /// Der gemeinsame SpriteBatch aller Screens
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        /// <summary>
        /// Die gemeinsame Schrift aller Screens
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }

        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }

        public override void Initialize()
        {
            base.Initialize();
            isInitialized = true;
        }

        protected override void LoadContent()
        {
            // Lade Inhalt
            ContentManager content = Game.Content;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>(@"Fonts\Doppeldecker32");
            blankTexture = content.Load<Texture2D>(@"Menu\blank");

            // Screens added before initialization get their content loaded here.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        /// <summary>
        /// Allow each screen to unload its content.
        /// </summary>
        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }
     
        
        /// <summary>
        /// Fügt eine GameScreen zu unserer ScreenManager Klasse hinzu
        /// </summary>
        /// <param name="screen">Der hinzufügende Screen</param>
        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            // Cleared so that a screen which was exiting before it was added starts as a live
            // screen.
            screen.IsExiting = false;
            
            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);

        }

        /// <summary>
        /// Entfernt eine GameScreen von unserer ScreenManager Klasse
        /// </summary>
        /// <param name="screen">Die entfernende GameScreen</param>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }
            screens.Remove(screen);
            // Also dropped from the working copy, so a screen removed during Update is not updated
            // later in the same pass.
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// Erhält die GameScreens sofern sie vorhanden sind
        /// </summary>
        public GameScreen[] GetScreens()
        {
            // Returns a copy, so callers can iterate it while screens are added or removed.
            return screens.ToArray();
        }


        /// <summary>
        /// Update der Bildschirme des Spiels
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
            {
                screensToUpdate.Add(screen);
            }

            // An inactive game window counts as focus elsewhere, so no screen handles input then.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Eine schleife durch die GameScreens
            while (screensToUpdate.Count > 0)
            {
                // In der selben Reihenfolge abrufen und reduzieren wie sie am Ende eingebunden wurden
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                // The topmost screen is last in the list, so taking from the end walks the stack
                // from top to bottom.
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // Only the topmost screen that is transitioning on or active gets input;
                        // screens below it see the focus as taken.
                        otherScreenHasFocus = true;
                    }

                    // A popup does not cover the screens beneath it, so they keep running with
                    // coveredByOtherScreen false.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled)
                TraceScreens();
        }


        /// <summary>
        /// Zum Debugen sind hier der Screenstack aufgelistet
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

            Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }


        /// <summary>
        /// Zeichnet die Bildschirme des Spiels
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Drawn in list order from bottom to top, so later screens paint over earlier ones.
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }

        /// <summary>
        /// Hilfsmethode zur Abdunkelung der Menüs
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            // The alpha is cast to byte, so only 0 to 255 is meaningful; 255 gives a fully black
            // overlay.
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color(0, 0, 0, (byte)alpha));

            spriteBatch.End();
        }

    }
}
