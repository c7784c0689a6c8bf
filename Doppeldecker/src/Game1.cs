using System;
using System.Collections.Generic;
using BoxCollider;
using Doppeldecker.Characters;
using Doppeldecker.SceneGraph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Vector3 = Microsoft.Xna.Framework.Vector3;

namespace Doppeldecker
{
    /// <summary>
    /// Single game object for the whole program; screens, nodes and particles reach shared state
    /// through Game1.get().
    /// </summary>
    public class Game1 : Game
    {
        private Random rand = new Random();
        #region singleton
        private static Game1 instance;

        private Game1()
        {
            // Set before anything else so that code run from inside this constructor sees the same
            // instance through get().
            instance = this;
            Window.AllowUserResizing = true;
            // Variable time step: Update and Draw receive the real elapsed time, so per-frame
            // movement must scale by ElapsedGameTime.
            IsFixedTimeStep = false;
            graphics = new GraphicsDeviceManager(this);
            // Starts at the fourth entry of GameConstants.resolutions; that list must hold at
            // least four entries.
            graphics.PreferredBackBufferWidth = (int)GameConstants.resolutions[3].X;
            graphics.PreferredBackBufferHeight = (int)GameConstants.resolutions[3].Y;
            currentResolution = new Vector2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            graphics.SynchronizeWithVerticalRetrace = false;
            // Request minimum acceptable shader versions.
            graphics.MinimumVertexShaderProfile = ShaderProfile.VS_2_0;
            graphics.MinimumPixelShaderProfile = ShaderProfile.PS_2_0;
            // PreferMultiSampling must be true to get a higher resolution depth buffer.
            graphics.PreferMultiSampling = true;
            // Applied before the PreparingDeviceSettings handler is attached, so this first apply
            // does not go through the adapter selection below.
            graphics.ApplyChanges();
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(
                graphics_PreparingDeviceSettings);

            Content.RootDirectory = "Content";
            // Gravity is zeroed for the whole game.
            GameConstants.gravitation = new Vector3(0, 0, 0);
            sg = new SceneGraph.SceneGraph();
            cullBuffer = new CullBuffer(this);
            Components.Add(cullBuffer);

            //the main game part
            screenManager = new ScreenManager(this);
            gps = new GameplayScreen();
            Components.Add(screenManager);

            // Background is added before the main menu so the menu is drawn on top of it.
            screenManager.AddScreen(new BackgroundScreen());
            screenManager.AddScreen(new MainMenuScreen());
        }

        /// <summary>
        /// Lazily creates the instance on first call; not synchronized, so it is meant to be called
        /// from the game thread.
        /// </summary>
        public static Game1 get()
        {
            if (instance == null)
            {
                instance = new Game1();
            }

            return instance;
        }
        #endregion

        /// <summary>
        /// If an adapter whose description contains "PerfHUD" (case-insensitive) exists, the device
        /// is created on it as a reference device; otherwise the default adapter stays.
        /// </summary>
        void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            foreach (GraphicsAdapter adapter in GraphicsAdapter.Adapters)
            {
                if (adapter.Description.ToLower().Contains("PerfHUD".ToLower()))
                {
                    e.GraphicsDeviceInformation.Adapter = adapter;
                    e.GraphicsDeviceInformation.DeviceType = DeviceType.Reference;
                    break;
                }
            }
        }

        public GraphicsDeviceManager getGraphicsDeviceManager()
        {
            return graphics;
        }

        /// <summary>
        ///     Allows the game to perform any initialization it needs to before starting to run. This is where it can
        ///     query for any required services and load any non-graphic related content. Calling base.Initialize
        ///     will enumerate through any components and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        internal Viewport viewport;
        private Doppeldecker.SceneGraph.FbxNode ringnode;
        internal List<Ground> undergrounds = new List<Ground>();
        private FbxNode enemynode = new FbxNode();
        internal List<Enemy> c_enemies = new List<Enemy>();
        private Enemy e;
        private List<LevelStuff.LevelAsset> rings = new List<LevelStuff.LevelAsset>();

        /// <summary>
        ///     LoadContent will be called once per game and is the place to load all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Turns the console on regardless of the field's initializer of false.
            showConsole = true; //change to display cli

            // Camera offsets from player 1: the main camera sits at position minus diffCam (100
            // up, 700 back), the second camera 700 above.
            diffCam = new Vector3(0, -100, 700);
            diffCam2 = new Vector3(0, 700, 0);

            spriteBatch = new SpriteBatch(GraphicsDevice);
            verdana8 = Content.Load<SpriteFont>("Fonts\\Verdana8");
            verdana32 = Content.Load<SpriteFont>("Fonts\\Verdana32");

            collisionScene = new CollisionScene();
            sg.setCollisionScene(collisionScene);


            Doppeldecker.SceneGraph.FbxNode n_fighter = new FbxNode(Content, "fighter");
            Doppeldecker.SceneGraph.FbxNode n_fighter2 = new FbxNode(Content, "fighter_red");
            enemynode = new FbxNode(Content, "enemy");

            sg.add(n_fighter);
            // Only player 1's node goes into the scene graph and into pcs; player 2 stays inactive
            // until enabled elsewhere.
            player1Character = new PlayerCharacter(n_fighter);
            player1Character.isActive = true;
            player1Character.setColor(new Vector4(0, 0, 1, 1));

            player2Character = new PlayerCharacter(n_fighter2);
            player2Character.setColor(new Vector4(1, 0, 0, 1));




            pcs.Add(player1Character);

            sg.camera.position = player1Character.getPosition() - diffCam;
            sg.camera2.position = player1Character.getPosition() + diffCam2;

            viewport = graphics.GraphicsDevice.Viewport;
            sgui = new Doppeldecker.Interface.SceneGui(spriteBatch, verdana8);

            shadowMapping = new ShadowMapping(graphics.GraphicsDevice);

            // Create another render target to use for our high resoution depth-only pass.
            PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;
            // Render targets copy the back buffer size and multisampling at load time; a later
            // window resize does not recreate them.
            sceneRenderTarget = new RenderTarget2D(graphics.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1,
                pp.BackBufferFormat, pp.MultiSampleType, pp.MultiSampleQuality);
            normalDepthRenderTarget = new RenderTarget2D(graphics.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1,
                pp.BackBufferFormat, pp.MultiSampleType, pp.MultiSampleQuality);

            skybox = new Skybox(Game1.get().Content, "Textures\\skybox");
            Game1.get().sg.add(skybox);
            base.LoadContent();
        }

        /// <summary>
        ///     UnloadContent will be called once per game and is the place to unload all content.
        /// </summary>
        protected override void UnloadContent()
        {
            base.UnloadContent();
        }

        int upsCount = 0;
        double deltaUpsTime = 0;
        public int ups = 0;
        int fpsCount = 0;
        public int fps = 0;
        double deltaFpsTime = 0;

        /// <summary>
        ///     Allows the game to run logic such as updating the world,
        ///     checking for collisions, gathering input and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>

        protected override void Update(GameTime gameTime)
        {
            // Counts updates per second; subtracting 1 instead of zeroing keeps the overshoot,
            // e.g. 1.02 s leaves 0.02 s toward the next second.
            upsCount++;
            deltaUpsTime += gameTime.ElapsedGameTime.TotalSeconds;
            if (deltaUpsTime > 1)
            {
                deltaUpsTime--;
                ups = upsCount;
                upsCount = 0;
            }

            base.Update(gameTime);
        }




        /// <summary>
        ///     This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {

            // Same counting as ups, but for frames drawn.
            fpsCount++;
            deltaFpsTime += gameTime.ElapsedGameTime.TotalSeconds;
            if (deltaFpsTime > 1)
            {
                deltaFpsTime--;
                fps = fpsCount;
                fpsCount = 0;
            }

            // Aspect ratio is recomputed every frame from the viewport so resizing the window does
            // not stretch the image.
            currentResolution = new Vector2(graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            sg.camera.aspectRatio = Game1.get().currentResolution.X / Game1.get().currentResolution.Y;
            sg.camera2.aspectRatio = sg.camera.aspectRatio;
            proj = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(GameConstants.camera_fov),
                sg.camera.aspectRatio, GameConstants.camera_near, GameConstants.camera_far);
            GraphicsDevice.Clear(Color.CornflowerBlue);
            #region zbuffer
            GraphicsDevice.RenderState.DepthBufferEnable = true;
            #endregion

            #region wireframe
            if (renderWireframe)
            {
                GraphicsDevice.RenderState.FillMode = FillMode.WireFrame;
            }
            else
            {
                GraphicsDevice.RenderState.FillMode = FillMode.Solid;
            }
            #endregion


            #region shadowmapping
            // Both views must be set before the shadow map is built, and both roll with player 1's
            // rotation.
            sg.camera.view = Matrix.CreateLookAt(sg.camera.position, sg.camera.look, Vector3.Transform(Vector3.Up, player1Character.qrot));
            sg.camera2.view = Matrix.CreateLookAt(sg.camera2.position, sg.camera2.look, Vector3.Transform(Vector3.Up, player1Character.qrot));


            // Shadow map is rendered first, then the screen is cleared again before the real scene
            // pass.
            shadowMapping.CreateShadowMap(graphics.GraphicsDevice, sg);


            #endregion
            #region game rendering
            GraphicsDevice.Clear(Color.CornflowerBlue);
            if (splitscreen == true)
            {
                // In split-screen only camera2 is rendered here.
                sg.render(sg.camera2);
            }
            else
            {
                sg.render(sg.camera);
            }
            #endregion
            #region wireframe set back
            // Restores solid fill so the GUI and screens drawn afterwards are not wireframe.
            if (GraphicsDevice.RenderState.FillMode == FillMode.WireFrame)
            {
                GraphicsDevice.RenderState.FillMode = FillMode.Solid;
            }
            #endregion
            sgui.render(gameTime);
            base.Draw(gameTime);
        }

        /// <summary>
        /// Per-frame gameplay step.
        /// </summary>
        public void UpdateGame(GameTime gameTime)
        {
            // With no player characters left, a game-over screen is added; this check runs every
            // call while pcs stays empty.
            if (pcs.Count == 0)
            {
                Game1.get().screenManager.AddScreen(new Doppeldecker.Screens.GameOverMenuScreen());
            }

            level.update();
            // Input is ignored while playerIsDead is set, but characters and enemies still update.
            if (!playerIsDead)
            {
                KeyboardHandler.handleKeyboardInput(gameTime);
                MouseHandler.handleMouseInput(gameTime);
                GamepadHandler.handleGamepadInput(gameTime);
            }

            player1Character.update(gameTime);
            if (player2Character.isActive)
                player2Character.update(gameTime);
            // Each enemy once per frame; a copy, because an enemy that dies leaves c_enemies.
            foreach (Enemy enemy in c_enemies.ToArray())
                enemy.update(gameTime);
            #region AI
            for (int i = 0; i < c_enemies.Count; i++) {
                for (int j = 0; j < pcs.Count; j++) {
                    // Enemies never attack in "Tutorial2". An enemy attacks a player it is lined up
                    // with: within 10 units on X and Y, at any distance on Z.
                    if (level.getName() != "Tutorial2" && Math.Abs(c_enemies[i].getPosition().X - pcs[j].getPosition().X) < 10 &&
                        Math.Abs(c_enemies[i].getPosition().Y - pcs[j].getPosition().Y) < 10) {
                        c_enemies[i].attack(gameTime);
                    }
                }
                check_bulletCollision(c_enemies[i], gameTime);
            }

            // Player 2's bullets are checked even when player 2 is inactive.
            check_bulletCollision(player1Character, gameTime);
            check_bulletCollision(player2Character, gameTime);

            #endregion
            sg.update(gameTime);


            sg.camera.update(gameTime);
            // camera2 looks at a point 200 units along player 1's local Y axis.
            sg.camera2.look = player1Character.getPosition() +
                              Vector3.Transform(new Vector3(0, 200, 0), player1Character.qrot);
            sg.camera2.update(gameTime);
            sgui.Update(gameTime);
            sg.camera.update(gameTime);
        }
        //NEW GAME ETC
        TimeSpan deathTime = new TimeSpan();
        public void startNewGame() {
        }
        static bool spawned = false;

        /// <summary>
        /// Order matters: the old level is cleared before the new one is read, and the player is
        /// reset last; a player 1 that died is back in pcs.
        /// </summary>
        public void startNewGame(string level) {
            sweepCurrentLevel();
            initLevel(level);
            player1Character.resetValues();
            if (!pcs.Contains(player1Character))
                pcs.Insert(0, player1Character);
        }

        /// <summary>
        /// Death clears the level but keeps player 1's node in the scene, marked not ready and dead
        /// with hp set to 50.
        /// </summary>
        public void afterPlayerDeath() {
            deathTime = new TimeSpan(0, 0, 0);

            player1Character.getNode().ready = false;
            Doppeldecker.Interface.SceneGui.log("afterpl");
            sweepCurrentLevel();
            player1Character.set_attribute(Character.HP, 50);
            player1Character.dead = true;
            sg.add(player1Character.getNode());
        }

        /// <summary>
        /// After removeAll, only the player 1 node and the skybox are put back; enemies and level
        /// nodes are dropped.
        /// </summary>
        public void sweepCurrentLevel() {
            c_enemies.Clear();
            player1Character.opponents.Clear();
            player2Character.opponents.Clear();
            if (level != null) {
                level.getNodes().Clear();
            }
            sg.removeAll();
            sg.add(player1Character.getNode());
            sg.add(skybox);
        }

        public void initLevel(string levelFilename) {
            // Clears the second CullBuffer slot; nodes must have at least two entries.
            cullBuffer.nodes[1] = null;
            Game1.get().currentLevel = levelFilename;
            level = new Doppeldecker.LevelStuff.Level();
            level.readFile(levelFilename);
            level.load();

            Doppeldecker.Interface.SceneGui.log("Spawn point not found: start_001");

            // The player always starts at (0, 500, 0).
            player1Character.setPosition(new Vector3(0, 500, 0));
            player1Character.dead = false;
        }

        /// <summary>
        /// Tests every bullet of c against every opponent of c. The characters are updated in
        /// UpdateGame and the bullets in the scene graph, each once per frame.
        /// </summary>
        private void check_bulletCollision(Character c, GameTime gameTime) {
            for (int j = 0; j < c.opponents.Count; j++) {
                for (int i = 0; i < c.bullets.Count; i++) {
                    // A hit is within 10 units on X and Y, and on Z within 10 units plus the way
                    // the shot flies in this frame, so that it cannot fly through between frames.
                    if (Math.Abs(c.opponents[j].getPosition().X - c.bullets[i].transform.Translation.X) < 10 &&
                        Math.Abs(c.opponents[j].getPosition().Y - c.bullets[i].transform.Translation.Y) < 10 &&
                        Math.Abs(c.opponents[j].getPosition().Z - c.bullets[i].transform.Translation.Z) <
                            10 + Math.Abs(c.bullets[i].velocity * gameTime.ElapsedGameTime.TotalMilliseconds)) {
                        // The next bullet shifts into slot i, so i is stepped back to test it too.
                        sg.remove(c.bullets[i]);
                        c.bullets.Remove(c.bullets[i]);
                        i--;
                        c.opponents[j].reduce_attribute(Character.HP, 1);


                        // Score and the tutorial task count only when hp is exactly 0, so a hit
                        // that takes hp below 0 is not rewarded.
                        if (c.opponents[j].get_attribute(Character.HP) == 0) {


                            if (level.getName() == "Tutorial2" && c.getType() == "player") {
                                level.setTaskDone();
                            }

                            c.addTo_attribute(Character.SCORE, 100);
                        }

                    }
                }
            }
        }



        /// <summary>
        /// Every call loads a node of its own for the new enemy, placed at (0, 0, 5000).
        /// </summary>
        public void spawnEnemy() {
            enemynode = new FbxNode(Content, "enemy");
            enemynode.transform.Translation = new Vector3(0, 0, 5000);
            e = new Enemy(enemynode);
            c_enemies.Add(e);
            player1Character.opponents.Add(e);
            player2Character.opponents.Add(e);
            sg.add(enemynode);
        }

        #region variables
        public SpriteBatch spriteBatch;
        internal Vector3 diffCam;
        internal Vector3 diffCam2;
        internal ScreenManager screenManager;
        GameplayScreen gps;
        internal LevelStuff.Level level;
        private GraphicsDeviceManager graphics;
        internal Skybox skybox;
        public ShadowMapping shadowMapping;
        internal SpriteFont verdana8;
        internal SpriteFont verdana32;
        internal SceneGraph.SceneGraph sg;
        internal Doppeldecker.Interface.SceneGui sgui;
        private CollisionScene collisionScene;
        private CollisionMesh collisionMesh;
        internal string currentLevel;
        Ground ground;
        internal CullBuffer cullBuffer;
        internal Matrix proj;
        internal Matrix proj2;
        public bool renderWireframe;
        public bool showConsole = false;
        internal bool playerIsDead = false;
        internal bool splitscreen = false;
        TimeSpan time_hp = new TimeSpan();
        TimeSpan time_mp = new TimeSpan();
        internal PlayerCharacter player1Character;
        internal PlayerCharacter player2Character;
        internal List<PlayerCharacter> pcs = new List<PlayerCharacter>();
        internal Vector2 currentResolution = new Vector2();
        RenderTarget2D sceneRenderTarget;
        internal RenderTarget2D normalDepthRenderTarget;
        #endregion
    }
    /// <summary>
    /// Entry point; using disposes the game when Run returns.
    /// </summary>
    static class Program 
    {
        static void Main(string[] args)
        {
            using (var game = Game1.get())
                game.Run();
        }
    }
}
