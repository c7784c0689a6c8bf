/*
 * A particle system node that jitters sideways and sinks a little each frame, and marks itself
 * dying once game time passes endtime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Doppeldecker.SceneGraph
{
    class ParticleSteamNode : ParticleSystemNode
    {
        static Random rand = new Random();
        double endtime = -1;

        public Node target;
        public bool targetReached;

        double speed = 1000;

        public ParticleSteamNode(ContentManager Content, Texture2D tex)
            : base(Content, tex) {
            target = target;
        }

        public override void update(GameTime gameTime) {
                base.update(gameTime);
            // With endtime at -1, every update calls die, since total seconds are never negative;
            // base.update runs first, so the first call still emits one particle.
            if (gameTime.TotalGameTime.TotalSeconds > endtime) {
                die();
            }

            transform.Translation = transform.Translation + new Vector3((float)(rand.NextDouble()*2 - 1)*30, -(float)(rand.NextDouble() * 10),(float)(rand.NextDouble()*2-1)*30);
        }
    }
}
