/*
 * Wraps another scene-graph node inside a node of its own, keeping the wrapped node exactly as
 * given and handing it back through getNode.
 */
using Doppeldecker.LevelStuff;
using Doppeldecker.SceneGraph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker.LevelStuff
{
    class LevelAsset : Node
    {
        private Node node;

        public LevelAsset(Node node)
        {
            this.node = node;
        }

        public Node getNode()
        {
            return node;
        }

    }
}
