/*
 * Draws a textured ground as six quads, each rendered with a shared effect loaded from
 * Effects\Skybox. The constructor loads the effect once for all instances and loads the texture
 * named by its argument. Draw then sets the texture, color and combined world-view-projection
 * matrix for each quad and renders it between the effect's Begin and End calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker.SceneGraph
{
    class Ground : Node
    {

        // quad size in world coordinates
        static float size = 50000f;

        private Texture2D tex;

        /// <summary>
        /// Static so every Ground shares one loaded effect, which is loaded only while it is still
        /// null.
        /// </summary>
        static Effect particleEffect;
        
        Vector4 color = new Vector4(1f, 1f, 1f, 1f); // white


        QuadRendererComponent[] quadRenderer = new QuadRendererComponent[6];


        /// <summary>
        /// Rotates each quad a quarter turn about X before it is offset.
        /// </summary>
        Matrix transform = Matrix.CreateRotationX(MathHelper.PiOver2);

        public Ground(ContentManager Content, string tex)
        {

            if (particleEffect == null)
            {
                particleEffect = Content.Load<Effect>(@"Effects\Skybox");
            }

            for (int i = 0; i < 6; i++)
            {
                this.tex = Content.Load<Texture2D>(tex);
                quadRenderer[i] = new QuadRendererComponent();
            }
            
        }

        public override void update(GameTime gameTime)
        {
            base.update(gameTime);
        }

        public override void draw(Camera camera, SceneGraph.PASS pass)
        {
            for (int i = 0; i < 6; i++)
            {
                particleEffect.Begin();
                particleEffect.Techniques[0].Passes[0].Begin();
                particleEffect.Parameters["baseTexture"].SetValue(tex);

                // Offsets quad i by size*i along Y, so quad 0 sits at the origin and quad 2 sits
                // 100000 units along Y.
                Matrix ground_transform = transform * Matrix.CreateTranslation(0, size*i, 0);

                Matrix world_trans_view_proj = ground_transform * camera.view * Game1.get().proj;

                
                particleEffect.Parameters["worldViewProj"].SetValueTranspose(world_trans_view_proj);
                particleEffect.Parameters["color"].SetValue(color);

                // Pushes the parameters set after the pass began to the device before the quad is
                // rendered.
                particleEffect.CommitChanges();

                quadRenderer[i].Render(Vector3.Zero, size);
                particleEffect.Techniques[0].Passes[0].End();
                particleEffect.End();
                
            }
        }

    }
}
