/*
 * A particle system that flies in a straight line toward a fixed target at 1000 units per second
 * and dies when its planned travel time has passed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Doppeldecker.SceneGraph
{
    class ParticleBulletNode:ParticleSystemNode
    {
        public Vector3 target;
        public bool targetReached = false;
        double endtime = -1;
        double speed = 1000;

        public ParticleBulletNode(ContentManager Content, Texture2D tex,Vector3 target):
            base(Content,tex)
        {
            this.target=target;
        }

        public override void update(GameTime gameTime)
        {
            base.update(gameTime);
            if (endtime < 0)
                endtime = gameTime.TotalGameTime.TotalSeconds + (target - transform.Translation).Length() / speed;
            if(gameTime.TotalGameTime.TotalSeconds>endtime)
            {
                this.die();
            }
            // Each step covers the frame's elapsed seconds times the speed, always aimed at the
            // target from the current position.
            transform.Translation += Vector3.Normalize(target - transform.Translation) * (float)(gameTime.ElapsedGameTime.TotalSeconds * speed);
        }
    }
}
