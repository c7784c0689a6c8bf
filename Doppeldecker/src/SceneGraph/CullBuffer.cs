/*
 * A game component that draws up to two scene nodes in the colour pass, skipping empty slots and
 * nodes not yet ready.
 */
using Doppeldecker.Characters;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using PASS = Doppeldecker.SceneGraph.SceneGraph.PASS;

namespace Doppeldecker.SceneGraph
{
    class CullBuffer : Microsoft.Xna.Framework.DrawableGameComponent
    {
        public FbxNode[] nodes = new FbxNode[2];


        public CullBuffer(Game game)
            : base(game)
        {

        }

        public override void Draw(GameTime gameTime)
        {
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i] != null && nodes[i].ready)
                {
                    // Set before each node so that every node is drawn with depth testing on.
                    GraphicsDevice.RenderState.DepthBufferEnable = true;
                    nodes[i].draw(Game1.get().sg.camera, PASS.COLOR);
                }
            }
            base.Draw(gameTime);
        }
    }
}
