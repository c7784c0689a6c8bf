/*
 * Base scene graph node holding per-node data: the current transform plus two earlier ones, a
 * force vector, an outline color and a model name. Its draw and update methods are empty so that
 * subclasses can override them. Its comparison orders particle system nodes after all other nodes,
 * so a sort using it puts them last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker.SceneGraph
{
    public class Node : System.IComparable
    {
	    public bool collision = false;
        public bool ready;

        public static Node selectedNode;
        public static Node mouseoverNode;

        public Vector4 outlineColor = new Vector4(0, 0, 0, 0);

        public string modelName;

        public Matrix transform = Matrix.Identity;
        public Matrix lasttransform = Matrix.Identity;
        public Matrix lastlasttransform = Matrix.Identity;

        public Vector3 force = Vector3.Zero;



        public Node()
        {

        }

        public virtual void draw(Camera camera, SceneGraph.PASS pass)
        {
            
        }

        public virtual void update(GameTime gameTime)
        {

        }


        /// <summary>
        /// Returns 0 for two nodes of the same kind, so this comparison does not define any order
        /// within each group.
        /// </summary>
        public int CompareTo(object o)
        {
            if (this is ParticleSystemNode && !(o is ParticleSystemNode))
            {
                return 1;
            }
            else if (o is ParticleSystemNode && !(this is ParticleSystemNode))
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        
        

    }


}
