// Stand-in for the XNA Framework 3.1 game life (Microsoft.Xna.Framework): Game, its components and
// services, GameTime, GameWindow and GraphicsDeviceManager. Own code written from the game's calls.
// Run() shows the back buffer in a Windows Forms window and drives Tick() from a timer; tests call
// Tick() themselves.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Forms = System.Windows.Forms;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider)
        {
            // Adding a type that is already registered replaces its provider here, whereas XNA's
            // GameServiceContainer throws an ArgumentException for a duplicate.
            services[type] = provider;
        }

        public object GetService(Type type)
        {
            object provider;
            services.TryGetValue(type, out provider);
            return provider;
        }
    }

    public class GameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
        }

        public Game Game { get; private set; }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game)
            : base(game)
        {
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return Game.GraphicsDevice; }
        }

        /// <summary>
        /// Loads the component's content, as XNA does once the device exists.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }

    public class GameComponentCollection : List<GameComponent>
    {
    }

    /// <summary>
    /// The game's window: a Windows Forms form made by Game.Run that shows the back buffer.
    /// </summary>
    public class GameWindow
    {
        bool allowUserResizing;
        internal GameForm form;

        public bool AllowUserResizing
        {
            get { return allowUserResizing; }
            set
            {
                allowUserResizing = value;
                if (form != null)
                {
                    form.FormBorderStyle = value ? Forms.FormBorderStyle.Sizable : Forms.FormBorderStyle.FixedSingle;
                }
            }
        }

        internal void setClientSize(int width, int height)
        {
            if (form != null && !form.fullScreen)
            {
                form.ClientSize = new System.Drawing.Size(width, height);
            }
        }

        internal void setFullScreen(bool fullScreen)
        {
            if (form != null)
            {
                form.setFullScreen(fullScreen);
            }
        }
    }

    /// <summary>
    /// Shows the back buffer and feeds Keyboard and Mouse from its events.
    /// </summary>
    internal class GameForm : Forms.Form
    {
        readonly GraphicsDevice device;
        System.Drawing.Rectangle windowedBounds;
        Forms.FormBorderStyle windowedBorder;
        internal bool fullScreen;

        public GameForm(GraphicsDevice device, bool resizable)
        {
            this.device = device;
            Text = AppDomain.CurrentDomain.FriendlyName;
            DoubleBuffered = true;
            KeyPreview = true;
            StartPosition = Forms.FormStartPosition.Manual;
            Location = new System.Drawing.Point(0, 0);
            FormBorderStyle = resizable ? Forms.FormBorderStyle.Sizable : Forms.FormBorderStyle.FixedSingle;
            ClientSize = new System.Drawing.Size(device.backBuffer.Width, device.backBuffer.Height);
            KeyDown += (s, e) => Keyboard.press((Keys)(int)e.KeyCode);
            KeyUp += (s, e) => Keyboard.release((Keys)(int)e.KeyCode);
            MouseMove += (s, e) => Mouse.move(e.X, e.Y);
            MouseDown += (s, e) => Mouse.button(e.Button == Forms.MouseButtons.Left, true);
            MouseUp += (s, e) => Mouse.button(e.Button == Forms.MouseButtons.Left, false);
        }

        /// <summary>
        /// Arrow keys and the like go to the game, not to focus navigation.
        /// </summary>
        protected override bool IsInputKey(Forms.Keys keyData)
        {
            return true;
        }

        protected override bool ProcessDialogKey(Forms.Keys keyData)
        {
            return false;
        }

        protected override void OnPaint(Forms.PaintEventArgs e)
        {
            e.Graphics.DrawImage(device.backBuffer, ClientRectangle);
        }

        internal void setFullScreen(bool on)
        {
            if (on == fullScreen)
            {
                return;
            }
            fullScreen = on;
            if (on)
            {
                windowedBounds = Bounds;
                windowedBorder = FormBorderStyle;
                FormBorderStyle = Forms.FormBorderStyle.None;
                Bounds = Forms.Screen.PrimaryScreen.Bounds;
            }
            else
            {
                FormBorderStyle = windowedBorder;
                Bounds = windowedBounds;
            }
        }
    }

    public class Game : IDisposable
    {
        readonly Stopwatch clock = new Stopwatch();
        TimeSpan totalTime;
        bool initialized;
        bool exiting;

        public Game()
        {
            Services = new GameServiceContainer();
            Components = new GameComponentCollection();
            Content = new ContentManager(Services);
            Window = new GameWindow();
        }

        public GameServiceContainer Services { get; private set; }
        public GameComponentCollection Components { get; private set; }
        public ContentManager Content { get; set; }
        public GameWindow Window { get; private set; }
        /// <summary>
        /// This value is stored but never read. Tick always runs one Update and one Draw with the
        /// real elapsed time, unlike XNA, whose default fixed step calls Update at a steady 60 per
        /// second and may run several to catch up.
        /// </summary>
        public bool IsFixedTimeStep { get; set; }

        /// <summary>
        /// The game keeps the focus: there is no window manager here to take it away.
        /// </summary>
        public bool IsActive
        {
            // XNA reports false here while the window lacks focus. This stub never does, so code
            // that checks IsActive keeps running when the window is in the background.
            get { return true; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                IGraphicsDeviceService service = (IGraphicsDeviceService)Services.GetService(typeof(IGraphicsDeviceService));
                return service == null ? null : service.GraphicsDevice;
            }
        }

        /// <summary>
        /// Raised by Exit.
        /// </summary>
        public event EventHandler Exiting;

        /// <summary>
        /// Opens the window and runs the game in it until Exit is called or the window is closed.
        /// </summary>
        public void Run()
        {
            Tick();
            if (exiting)
            {
                return;
            }
            using (GameForm form = new GameForm(GraphicsDevice, Window.AllowUserResizing))
            using (Forms.Timer timer = new Forms.Timer())
            {
                Window.form = form;
                GraphicsDeviceManager manager = (GraphicsDeviceManager)Services.GetService(typeof(IGraphicsDeviceService));
                form.setFullScreen(manager.IsFullScreen);
                timer.Interval = 16;
                timer.Tick += (s, e) =>
                {
                    Tick();
                    if (exiting)
                    {
                        timer.Stop();
                        form.Close();
                    }
                    else
                    {
                        form.Invalidate();
                    }
                };
                form.Shown += (s, e) => { form.Activate(); timer.Start(); };
                Forms.Application.Run(form);
                Window.form = null;
            }
        }

        /// <summary>
        /// One frame. The first call creates the device and initializes the game and its components.
        /// </summary>
        public void Tick()
        {
            if (!initialized)
            {
                initialized = true;
                ((GraphicsDeviceManager)Services.GetService(typeof(IGraphicsDeviceService))).createDevice();
                Initialize();
                clock.Start();
            }
            TimeSpan elapsed = clock.Elapsed;
            clock.Restart();
            totalTime += elapsed;
            GameTime gameTime = new GameTime(totalTime, elapsed);
            Update(gameTime);
            Draw(gameTime);
            Keyboard.endFrame();
        }

        public void Exit()
        {
            exiting = true;
            if (Exiting != null)
            {
                Exiting(this, EventArgs.Empty);
            }
        }

        protected virtual void Initialize()
        {
            foreach (GameComponent component in Components.ToArray())
            {
                component.Initialize();
            }
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components.ToArray())
            {
                component.Update(gameTime);
            }
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (GameComponent component in Components.ToArray())
            {
                DrawableGameComponent drawable = component as DrawableGameComponent;
                if (drawable != null)
                {
                    drawable.Draw(gameTime);
                }
            }
        }

        public void Dispose()
        {
            UnloadContent();
        }
    }

    public class GraphicsDeviceInformation
    {
        public GraphicsAdapter Adapter { get; set; }
        public DeviceType DeviceType { get; set; }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation information)
        {
            GraphicsDeviceInformation = information;
        }

        public GraphicsDeviceInformation GraphicsDeviceInformation { get; private set; }
    }

    /// <summary>
    /// Makes and sizes the device; registers itself as the game's IGraphicsDeviceService.
    /// </summary>
    public class GraphicsDeviceManager : IGraphicsDeviceService
    {
        readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
            game.Services.AddService(typeof(IGraphicsDeviceService), this);
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        /// <summary>
        /// SynchronizeWithVerticalRetrace, the two shader profiles and PreferMultiSampling are
        /// stored but never used by ApplyChanges, while XNA applies them to the device it creates.
        /// </summary>
        public bool SynchronizeWithVerticalRetrace { get; set; }
        public ShaderProfile MinimumVertexShaderProfile { get; set; }
        public ShaderProfile MinimumPixelShaderProfile { get; set; }
        public bool PreferMultiSampling { get; set; }
        public bool IsFullScreen { get; private set; }

        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        /// <summary>
        /// Creates the device, or resizes its back buffer (and the window) to the preferred size.
        /// </summary>
        public void ApplyChanges()
        {
            if (PreparingDeviceSettings != null)
            {
                GraphicsDeviceInformation information = new GraphicsDeviceInformation();
                information.Adapter = GraphicsAdapter.DefaultAdapter;
                information.DeviceType = DeviceType.Hardware;
                // Changes a handler makes to Adapter or DeviceType are discarded here, since the
                // device is built from the preferred size alone. In XNA they select the adapter
                // and device type.
                PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs(information));
            }
            if (GraphicsDevice == null)
            {
                GraphicsDevice = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight);
            }
            else
            {
                GraphicsDevice.resize(PreferredBackBufferWidth, PreferredBackBufferHeight);
            }
            game.Window.setClientSize(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }

        internal void createDevice()
        {
            if (GraphicsDevice == null)
            {
                ApplyChanges();
            }
        }

        public void ToggleFullScreen()
        {
            // XNA switches the display into full-screen mode. Here the form only drops its border
            // and covers the primary screen, while the back buffer keeps its size and is stretched
            // to fill the window.
            IsFullScreen = !IsFullScreen;
            game.Window.setFullScreen(IsFullScreen);
        }
    }
}
