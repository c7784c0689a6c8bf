/*
 * Draws one axis-aligned square of a given width, centred on a point and facing along Z. It
 * rewrites the corner positions of a reused four-vertex array and issues two indexed triangles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Doppeldecker;


namespace Doppeldecker.SceneGraph
{
    // This component will handle drawing a single textured quad.
    public class QuadRendererComponent
    {
        private VertexDeclaration vertexDecl;

        private VertexPositionTexture[] verts;
        private short[] ib;

        public QuadRendererComponent()
        {
            IGraphicsDeviceService graphicsService = (IGraphicsDeviceService)Game1.get().Services.GetService(typeof(IGraphicsDeviceService));
            vertexDecl = new VertexDeclaration(graphicsService.GraphicsDevice, VertexPositionTexture.VertexElements);

            verts = new VertexPositionTexture[4];
            // Texture coordinates are mirrored on U: the left corners (0 and 3 after Render) get
            // U=1, so the texture appears flipped horizontally.
            verts[0] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(1, 1));
            verts[1] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(0, 1));
            verts[2] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(0, 0));
            verts[3] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(1, 0));

            // Two triangles, 0-1-2 and 2-3-0, sharing the diagonal from corner 0 to corner 2.
            ib = new short[] { 0, 1, 2, 2, 3, 0 };
        }


        public void Render(Vector3 v, float width)
        {
            IGraphicsDeviceService graphicsService = (IGraphicsDeviceService)Game1.get().Services.GetService(typeof(IGraphicsDeviceService));
            GraphicsDevice device = graphicsService.GraphicsDevice;
            device.VertexDeclaration = vertexDecl;

            // Example: v (0,0,5) with width 10 gives corners from -5 to 5 on X and Y, all at Z 5.
            // Only positions change here; no texture or effect is set.
            float halfSize = width * 0.5f;
            verts[0].Position.X = v.X - halfSize;
            verts[0].Position.Y = v.Y - halfSize;
            verts[0].Position.Z = v.Z;

            verts[1].Position.X = v.X + halfSize;
            verts[1].Position.Y = v.Y - halfSize;
            verts[1].Position.Z = v.Z;

            verts[2].Position.X = v.X + halfSize;
            verts[2].Position.Y = v.Y + halfSize;
            verts[2].Position.Z = v.Z;

            verts[3].Position.X = v.X - halfSize;
            verts[3].Position.Y = v.Y + halfSize;
            verts[3].Position.Z = v.Z;
            device.DrawUserIndexedPrimitives<VertexPositionTexture>(PrimitiveType.TriangleList, verts, 0, 4, ib, 0, 2);
        }
    }

}
