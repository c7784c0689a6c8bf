// Stand-in for the BoxCollider collision library: own code written from the game's calls. Nothing in
// the game adds a mesh to the scene, so a point always moves unhindered to its target.
using Microsoft.Xna.Framework;

namespace BoxCollider
{
    public class CollisionMesh
    {
    }

    public class CollisionScene
    {
        public static readonly Vector3 UP = Vector3.Up;

        /// <summary>
        /// Moves a point from start toward end; true when it came to rest on a mesh. With no mesh in
        /// the scene the point reaches end and touches nothing.
        /// </summary>
        public bool PointMove(Vector3 start, Vector3 end, float frictionFactor, float bumpFactor, Vector3 up,
                              out Vector3 result)
        {
            result = end;
            return false;
        }
    }
}
