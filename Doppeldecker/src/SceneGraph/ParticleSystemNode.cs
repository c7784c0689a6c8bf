/*
 * A scene node that emits textured particles from its own position and fades them out. update
 * emits, moves and ages the particles, and takes the node out of the scene graph once die has been
 * called and none remain. draw sorts the particles far to near and renders each as a camera-facing
 * quad with one shared effect.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Doppeldecker.SceneGraph
{
    class ParticleSystemNode : Node
    {
        #region fields
        /// <summary>
        /// Shared by every instance; the first constructor loads it and later ones reuse it.
        /// </summary>
        private static Effect particleEffect;

        private bool dying;
        private Vector4 color = new Vector4(1, 1, 1, 1);
        private List<Particle> _particles = new List<Particle>();
        /// <summary>
        /// update adds at most one particle per call until this cap is reached.
        /// </summary>
        private int maxParticleCount = 10;
        private float size = 20;
        public Vector3 velocity = new Vector3(0, 0, 100);
        private QuadRendererComponent quadRenderer;
        private Texture2D tex;

        static Random rand = new Random();
        #endregion

        #region creation
        public ParticleSystemNode(ContentManager Content, Texture2D tex) {
            if (particleEffect == null) {
                particleEffect = Content.Load<Effect>("Effects\\Particle");
            }
            this.tex = tex;
            quadRenderer = new QuadRendererComponent();
        }
        #endregion

        #region update
        public override void update(GameTime gameTime) {
            // Once die has set dying and the last particle has faded, the node removes itself from
            // the scene graph.
            if (dying && _particles.Count == 0)
            {
                Game1.get().sg.remove(this);
            }
            else if (_particles.Count < maxParticleCount && !dying) {
                _particles.Add( new Particle(transform.Translation, velocity, color));
            }
            // i only advances when the particle is kept, because RemoveAt shifts the next particle
            // into slot i.
            for (int i = 0; i < _particles.Count; ) {
                Particle particle = _particles[i];
                particle.Position += particle.Velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Alpha falls by Decay per second. Starting from 1, a Decay of 0.8 gives 1.25 s of
                // life and 0.9 about 1.1 s.
                particle.Color.W -= (float)gameTime.ElapsedGameTime.TotalSeconds * particle.Decay;
                // Particle is a struct, so the changed copy must be written back or the move and
                // fade are lost.
                _particles[i] = particle;
                if (particle.Color.W <= 0)
                {
                    _particles.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            base.update(gameTime);
        }

        public override void draw(Camera camera, SceneGraph.PASS pass) {
            // The final shader that composites all the scene passes together is generic and thus independent of the
            // particle system. The particles are rendered with the below shader.
            particleEffect.Begin();
            particleEffect.Techniques[0].Passes[0].Begin();

            // Which texture does the particle use?
            particleEffect.Parameters["baseTexture"].SetValue(tex);

            // Order the particles back to front by their distance to the camera.
            _particles.Sort();
            Vector3 cameraNormal = Vector3.Normalize(camera.position - camera.look);

            foreach (Particle particle in _particles) {
                // Give the texture the right position.
                Matrix billboard = Matrix.CreateBillboard(particle.Position, camera.position, Vector3.UnitY, cameraNormal);
                // proj is the projection that Game1.Draw builds each frame from the current aspect
                // ratio.
                Matrix worldViewProjection = billboard * camera.view * Game1.get().proj;


                // Set effect parameters
                particleEffect.Parameters["worldViewProj"].SetValueTranspose(worldViewProjection);
                particleEffect.Parameters["color"].SetValue(particle.Color);
                // Parameters changed inside an active pass reach the device only after
                // CommitChanges, so it runs before each quad.
                particleEffect.CommitChanges();


                // Draw billboard.
                quadRenderer.Render(Vector3.Zero, size);
            }
            // Unset particle effect state
            particleEffect.Techniques[0].Passes[0].End();
            particleEffect.End();
        }
        #endregion

        #region particle system stuff
        public void die()
        {
            dying = true;
        }

        private struct Particle : IComparable
        {
            public Vector3 Position;
            public Vector3 Velocity;
            public Vector4 Color;
            public float Decay;


            public Particle(Vector3 position, Vector3 velocity, Vector4 color) {
                Position = position;
                Velocity = velocity;
                Color = color;
                // Decay is drawn from 0.8 up to 0.9 for each particle, so particles from one node
                // fade at slightly different times.
                Decay = 0.8f + (float)rand.NextDouble() * 0.1f;
            }
            public int CompareTo(object obj)
            {
                // Distance is measured to the scene graph's main camera, and the farther particle
                // counts as smaller, so List.Sort puts the farthest at index 0.
                Particle particle2 = (Particle)obj;
                float a = Vector3.Distance(this.Position, Game1.get().sg.camera.position);
                float b = Vector3.Distance(particle2.Position, Game1.get().sg.camera.position);

                if (a > b) { return -1; }
                if (a < b) { return +1; }

                return 0;
            }
        }

        /// <summary>
        /// Only particles created afterwards take the new color; live ones keep theirs.
        /// </summary>
        public void setColor(Vector4 c) {
            color = c;
        }

        /// <summary>
        /// Adds one particle at the node's position at once, without the cap and dying checks that
        /// update applies.
        /// </summary>
        public virtual void moveVelocity() {
            _particles.Add(new Particle(transform.Translation, velocity, color));
        }
        #endregion
    }
}
