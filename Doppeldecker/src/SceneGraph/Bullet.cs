/*
 * Each frame the shot moves by velocity times elapsed milliseconds. Past Z 5000 or behind the
 * camera it leaves the scene graph and the bullet lists before the base update runs. Drawing turns
 * a textured quad toward the camera through a particle effect that all bullets share.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BoxCollider;
using Doppeldecker.Interface;
using PASS = Doppeldecker.SceneGraph.SceneGraph.PASS;

namespace Doppeldecker.SceneGraph
{
    /// <summary>
    /// Billboarded shot that flies along +Z each frame and removes itself from the scene and from
    /// its owner's bullet list once it leaves the range.
    /// </summary>
    class Bullet : Node
    {
        private QuadRendererComponent quadRenderer;
        private Texture2D tex;
        private Vector4 color = new Vector4(1, 1, 1, 1);
        private float size = 70;
        private BoundingSphere bs;
        /// <summary>
        /// Shared by all bullets and loaded only by the first constructor call that finds it null.
        /// </summary>
        private static Effect particleEffect;
        public float velocity = 5.0f;

        public Bullet(Microsoft.Xna.Framework.Content.ContentManager Content, string texture, Vector3 position)
        {
            if (particleEffect == null)
            {
                particleEffect = Content.Load<Effect>(@"Effects\Particle");
            };
            tex = Content.Load<Texture2D>(texture);
            quadRenderer = new QuadRendererComponent();
            transform.Translation = position;
            // The radius matches the drawn quad size of 70, and the centre is the spawn position.
            bs = new BoundingSphere(transform.Translation, size);
        }

        public void setColor(Vector4 color)
        {
            this.color = color;
        }

        public BoundingSphere getBoundingSphere()
        {
            return bs;
        }

        public override void update(GameTime gameTime)
        {
            // Example: with velocity 5 and a 16 ms frame, the shot advances 80 units along +Z.
            transform.Translation += new Vector3(0, 0, velocity * (float)gameTime.ElapsedGameTime.TotalMilliseconds);
            if (transform.Translation.Z > 5000 || transform.Translation.Z < Game1.get().sg.camera.position.Z)
            {
                Game1.get().sg.remove(this);
                Game1.get().player1Character.bullets.Remove(this);
                Game1.get().player2Character.bullets.Remove(this);
                // Remove is tried on every list, so the shot is dropped from whichever one holds
                // it.
                foreach (var enemy in Game1.get().c_enemies)
                    enemy.bullets.Remove(this);
                SceneGui.log("* SHOT DELETED");
            }
            base.update(gameTime);
        }

        public override void draw(Camera camera, PASS pass)
        {
            particleEffect.Begin();
            particleEffect.Techniques[0].Passes[0].Begin();
            particleEffect.Parameters["baseTexture"].SetValue(tex);
            particleEffect.Parameters["color"].SetValue(color);
            // Points from the look target back to the camera and serves as the billboard's forward
            // hint.
            Vector3 normal = Vector3.Normalize(camera.position - camera.look);
            Matrix lookat = Matrix.CreateBillboard(transform.Translation, camera.position, Vector3.UnitY, normal);
            // The billboard world matrix is combined with the camera view and the game projection,
            // then uploaded transposed.
            Matrix all = lookat * camera.view * Game1.get().proj;
            particleEffect.Parameters["worldViewProj"].SetValueTranspose(all);
            particleEffect.Parameters["color"].SetValue(color);
            particleEffect.CommitChanges();
            // Drawn at the origin because the billboard matrix already carries the bullet's
            // position.
            quadRenderer.Render(Vector3.Zero, size);
            particleEffect.Techniques[0].Passes[0].End();
            particleEffect.End();
        }
    }
}
