// Stand-in for the XNA Framework 3.1 graphics (Microsoft.Xna.Framework.Graphics): own code written
// from the game's calls. The back buffer is a System.Drawing bitmap that Clear and SpriteBatch draw
// on for real. The 3D renderer (render states, render targets, depth buffers, vertex declarations,
// DrawUserIndexedPrimitives, effects, ModelMesh.Draw) is a plain stand-in: it takes the calls and
// draws nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using DrawingColor = System.Drawing.Color;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum DeviceType { Hardware, Reference }
    public enum ShaderProfile { VS_2_0, PS_2_0 }
    public enum SurfaceFormat { Unknown, Color, Single, HalfSingle }
    public enum MultiSampleType { None }
    public enum DepthFormat { Depth24 }
    public enum TextureUsage { Linear }
    public enum QueryUsages { None }
    public enum ResourceType { RenderTarget }
    public enum FillMode { Solid, WireFrame }
    public enum CullMode { CullClockwiseFace, CullCounterClockwiseFace }
    public enum PrimitiveType { TriangleList }
    public enum SpriteBlendMode { None, AlphaBlend }
    public enum SpriteSortMode { Deferred }
    public enum SaveStateMode { None, SaveState }
    public enum SpriteEffects { None }

    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class DisplayMode
    {
        public SurfaceFormat Format
        {
            // Always reports SurfaceFormat.Color in this stub, whereas XNA reports the format of
            // the adapter's current display mode.
            get { return SurfaceFormat.Color; }
        }
    }

    /// <summary>
    /// The one adapter there is; it accepts every format.
    /// </summary>
    public class GraphicsAdapter
    {
        static readonly GraphicsAdapter defaultAdapter = new GraphicsAdapter();

        public static GraphicsAdapter DefaultAdapter
        {
            get { return defaultAdapter; }
        }

        public static IList<GraphicsAdapter> Adapters
        {
            get { return new[] { defaultAdapter }; }
        }

        public string Description
        {
            // A fixed string in this stub, whereas XNA reports the description that the adapter's
            // driver gives.
            get { return "Stand-in adapter"; }
        }

        public DisplayMode CurrentDisplayMode
        {
            get { return new DisplayMode(); }
        }

        public bool CheckDeviceFormat(DeviceType deviceType, SurfaceFormat adapterFormat, TextureUsage usage,
                                      QueryUsages queryUsages, ResourceType resourceType, SurfaceFormat checkFormat)
        {
            // Always true in this stub, whereas XNA asks the adapter and returns false for
            // combinations it cannot support.
            return true;
        }
    }

    public struct Viewport
    {
        public int Width;
        public int Height;
    }

    public class PresentationParameters
    {
        /// <summary>
        /// The setters are internal in this stub, whereas XNA's PresentationParameters properties
        /// can be set by the game.
        /// </summary>
        public int BackBufferWidth { get; internal set; }
        public int BackBufferHeight { get; internal set; }
        /// <summary>
        /// Always Color in this stub, whereas XNA gives the back buffer format the device was
        /// created with.
        /// </summary>
        public SurfaceFormat BackBufferFormat { get { return SurfaceFormat.Color; } }
        public MultiSampleType MultiSampleType { get { return MultiSampleType.None; } }
        public int MultiSampleQuality { get { return 0; } }
    }

    public class RenderState
    {
        /// <summary>
        /// These start at false and CullClockwiseFace in this stub, whereas XNA starts with the
        /// depth buffer enabled and counter-clockwise faces culled; nothing here reads them.
        /// </summary>
        public bool DepthBufferEnable { get; set; }
        public bool ScissorTestEnable { get; set; }
        public FillMode FillMode { get; set; }
        public CullMode CullMode { get; set; }
    }

    public class GraphicsDevice
    {
        internal Bitmap backBuffer;
        internal System.Drawing.Graphics backBufferGraphics;
        RenderTarget2D renderTarget;

        internal GraphicsDevice(int width, int height)
        {
            RenderState = new RenderState();
            PresentationParameters = new PresentationParameters();
            resize(width, height);
        }

        internal void resize(int width, int height)
        {
            if (backBuffer != null)
            {
                backBufferGraphics.Dispose();
                backBuffer.Dispose();
            }
            backBuffer = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            backBufferGraphics = System.Drawing.Graphics.FromImage(backBuffer);
            backBufferGraphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            backBufferGraphics.PixelOffsetMode = PixelOffsetMode.Half;
            PresentationParameters.BackBufferWidth = width;
            PresentationParameters.BackBufferHeight = height;
        }

        /// <summary>
        /// What SpriteBatch draws on: the back buffer, or nothing while a render target is set.
        /// </summary>
        internal System.Drawing.Graphics target
        {
            get { return renderTarget == null ? backBufferGraphics : null; }
        }

        public RenderState RenderState { get; private set; }
        public PresentationParameters PresentationParameters { get; private set; }
        public DepthStencilBuffer DepthStencilBuffer { get; set; }
        public Rectangle ScissorRectangle { get; set; }
        public VertexDeclaration VertexDeclaration { get; set; }

        public Viewport Viewport
        {
            get
            {
                Viewport viewport = new Viewport();
                viewport.Width = renderTarget == null ? backBuffer.Width : renderTarget.Width;
                viewport.Height = renderTarget == null ? backBuffer.Height : renderTarget.Height;
                return viewport;
            }
        }

        public void Clear(Color color)
        {
            // While a render target is set, Clear does nothing in this stub, whereas XNA clears
            // the render target.
            if (target != null)
            {
                target.Clear(color.ToDrawing());
            }
        }

        public void SetRenderTarget(int index, RenderTarget2D renderTarget)
        {
            // The index is ignored in this stub, whereas XNA sets the render target at that index.
            this.renderTarget = renderTarget;
        }

        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset,
                                                 int numVertices, short[] indexData, int indexOffset, int primitiveCount)
        {
        }
    }

    public class Texture2D
    {
        readonly int[] pixels;
        Bitmap drawn;
        int drawnWidth;
        int drawnHeight;
        Color drawnColor;
        bool drawnOpaque;

        internal Texture2D(Bitmap bitmap)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
            pixels = new int[Width * Height];
            BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly,
                                              PixelFormat.Format32bppArgb);
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            bitmap.UnlockBits(data);
        }

        internal Texture2D(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// The texture scaled (nearest texel) to width x height and multiplied by the colour; kept
        /// until it is asked for at another size or colour.
        /// </summary>
        internal Bitmap scaled(int width, int height, Color color, bool opaque)
        {
            if (pixels == null || width <= 0 || height <= 0)
            {
                return null;
            }
            if (drawn != null && drawnWidth == width && drawnHeight == height && drawnOpaque == opaque &&
                drawnColor.Equals(color))
            {
                return drawn;
            }
            int[] result = new int[width * height];
            for (int y = 0; y < height; y++)
            {
                int row = (int)((long)y * Height / height) * Width;
                for (int x = 0; x < width; x++)
                {
                    int texel = pixels[row + (int)((long)x * Width / width)];
                    int a = opaque ? 255 : ((texel >> 24) & 255) * color.A / 255;
                    int r = ((texel >> 16) & 255) * color.R / 255;
                    int g = ((texel >> 8) & 255) * color.G / 255;
                    int b = (texel & 255) * color.B / 255;
                    result[y * width + x] = (a << 24) | (r << 16) | (g << 8) | b;
                }
            }
            if (drawn != null)
            {
                drawn.Dispose();
            }
            drawn = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData data = drawn.LockBits(new System.Drawing.Rectangle(0, 0, width, height), ImageLockMode.WriteOnly,
                                             PixelFormat.Format32bppArgb);
            Marshal.Copy(result, 0, data.Scan0, result.Length);
            drawn.UnlockBits(data);
            drawnWidth = width;
            drawnHeight = height;
            drawnColor = color;
            drawnOpaque = opaque;
            return drawn;
        }
    }

    public class RenderTarget2D
    {
        readonly Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
            Width = width;
            Height = height;
            texture = new Texture2D(width, height);
        }

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format,
                              MultiSampleType multiSampleType, int multiSampleQuality)
            : this(graphicsDevice, width, height, numberLevels, format)
        {
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public Texture2D GetTexture()
        {
            // No pixels are ever drawn into this texture in this stub, so SpriteBatch.Draw draws
            // nothing with it, whereas XNA's GetTexture holds what was rendered to the target.
            return texture;
        }
    }

    public class DepthStencilBuffer
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format)
        {
        }
    }

    public struct VertexElement
    {
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
        }
    }

    public struct VertexPositionTexture
    {
        public static readonly VertexElement[] VertexElements = new VertexElement[2];
        public Vector3 Position;
        public Vector2 TextureCoordinate;

        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate)
        {
            Position = position;
            TextureCoordinate = textureCoordinate;
        }
    }

    /// <summary>
    /// A font made from a .spritefont file's FontName and Size.
    /// </summary>
    public class SpriteFont
    {
        static readonly System.Drawing.Graphics measure = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
        internal readonly Font font;

        internal SpriteFont(string fontName, float size)
        {
            font = new Font(fontName, size, GraphicsUnit.Point);
        }

        public int LineSpacing
        {
            get { return (int)Math.Ceiling(font.GetHeight(measure.DpiY)); }
        }

        public Vector2 MeasureString(string text)
        {
            SizeF size = measure.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic);
            int lines = text.Split('\n').Length;
            return new Vector2(size.Width, Math.Max(size.Height, lines * LineSpacing));
        }
    }

    /// <summary>
    /// Draws textures and strings on the device's back buffer as they are called.
    /// </summary>
    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        SpriteBlendMode blendMode;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin()
        {
            Begin(SpriteBlendMode.AlphaBlend);
        }

        public void Begin(SpriteBlendMode blendMode)
        {
            this.blendMode = blendMode;
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            // The sort and save-state modes are ignored in this stub.
            Begin(blendMode);
        }

        /// <summary>
        /// Nothing happens here in this stub because Draw and DrawString paint at once, whereas XNA
        /// with SpriteSortMode.Deferred queues sprites and draws them at End.
        /// </summary>
        public void End()
        {
        }

        /// <summary>
        /// Scales the texture to the rectangle and multiplies it by the colour; with
        /// SpriteBlendMode.None the result is opaque.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destination, Color color)
        {
            System.Drawing.Graphics g = device.target;
            bool opaque = blendMode == SpriteBlendMode.None;
            Bitmap image = texture.scaled(destination.Width, destination.Height, color, opaque);
            if (g == null || image == null)
            {
                return;
            }
            g.CompositingMode = opaque ? CompositingMode.SourceCopy : CompositingMode.SourceOver;
            g.DrawImageUnscaled(image, destination.X, destination.Y);
            g.CompositingMode = CompositingMode.SourceOver;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height), color);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            DrawString(spriteFont, text, position, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// The origin is the point of the text that lands on position; rotation and scale turn
        /// around it.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation,
                               Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            System.Drawing.Graphics g = device.target;
            // Null text draws nothing in this stub, whereas XNA throws ArgumentNullException.
            if (g == null || text == null)
            {
                return;
            }
            GraphicsState state = g.Save();
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.TranslateTransform(position.X, position.Y);
            g.RotateTransform(rotation * 180f / (float)Math.PI);
            g.ScaleTransform(scale, scale);
            using (SolidBrush brush = new SolidBrush(color.ToDrawing()))
            {
                g.DrawString(text, spriteFont.font, brush, -origin.X, -origin.Y, StringFormat.GenericTypographic);
            }
            g.Restore(state);
        }
    }

    public class EffectParameter
    {
        public void SetValue(object value)
        {
        }

        public void SetValueTranspose(Matrix value)
        {
        }
    }

    public class EffectPass
    {
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class EffectTechnique
    {
        static readonly EffectPass pass = new EffectPass();

        public IList<EffectPass> Passes
        {
            // Always one pass in this stub, whereas XNA gives the passes the technique defines.
            get { return new[] { pass }; }
        }
    }

    /// <summary>
    /// Hands out a technique or parameter for any name; nothing set on them is used.
    /// </summary>
    public class EffectCollection<T> where T : new()
    {
        readonly Dictionary<string, T> items = new Dictionary<string, T>();

        public T this[string name]
        {
            get
            {
                T item;
                // An unknown name creates a new entry in this stub, whereas XNA returns null for a
                // name the effect does not define. An int index is looked up as that number's
                // text, not by position.
                if (!items.TryGetValue(name, out item))
                {
                    item = new T();
                    items.Add(name, item);
                }
                return item;
            }
        }

        public T this[int index]
        {
            get { return this[index.ToString()]; }
        }
    }

    public class Effect
    {
        internal Effect()
        {
            Parameters = new EffectCollection<EffectParameter>();
            Techniques = new EffectCollection<EffectTechnique>();
        }

        public EffectCollection<EffectParameter> Parameters { get; private set; }
        public EffectCollection<EffectTechnique> Techniques { get; private set; }
        /// <summary>
        /// Null until set in this stub, whereas XNA starts with the effect's first technique.
        /// </summary>
        public EffectTechnique CurrentTechnique { get; set; }

        public void Begin()
        {
        }

        public void End()
        {
        }

        public void CommitChanges()
        {
        }
    }

    public class ModelBone
    {
        public int Index { get; internal set; }
    }

    public class ModelMesh
    {
        public ModelBone ParentBone { get; internal set; }
        public IList<Effect> Effects { get; internal set; }

        public void Draw()
        {
        }
    }

    /// <summary>
    /// A model read from a placeholder file: one bone and one mesh with one effect.
    /// </summary>
    public class Model
    {
        internal Model()
        {
            ModelBone root = new ModelBone();
            ModelMesh mesh = new ModelMesh();
            mesh.ParentBone = root;
            mesh.Effects = new[] { new Effect() };
            Bones = new[] { root };
            Meshes = new[] { mesh };
        }

        public IList<ModelBone> Bones { get; private set; }
        public IList<ModelMesh> Meshes { get; private set; }

        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            // Every bone gets the identity in this stub, whereas XNA combines each bone's
            // transform with those of its parents.
            for (int i = 0; i < Bones.Count; i++)
            {
                destinationBoneTransforms[i] = Matrix.Identity;
            }
        }
    }
}
