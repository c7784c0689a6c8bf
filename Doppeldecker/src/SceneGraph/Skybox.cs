/*
 * Draws the sky as six textured quads that form a cube of edge length size around the origin. The
 * constructor loads one shared Skybox effect and, for each face, a texture named by the given base
 * name plus an axis suffix. Each draw call renders every face with that face's texture, placing it
 * through its world matrix combined with the camera view and the game projection. The same drawing
 * happens for every pass value.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using BoxCollider;

namespace Doppeldecker.SceneGraph
{
    /// <summary>
    /// Die Klasse Skybox welche nach der entsprechenden
    /// Himmelsstruktur in der Welt verwendet wird um den Himmel zu zeichnen
    /// </summary>
    class Skybox : Node
    {
        //global effect
        private static Effect particleEffect;

        //addcolor
        Vector4 color = new Vector4(1f, 1f, 1f, 1f);

        /// <summary>
        /// Edge length of the cube; each face is moved size / 2 from the origin, so with 50000 the
        /// faces sit at ±25000.
        /// </summary>
        private static float size = 50000;

        /// <summary>
        /// Suffixes appended to the base texture name given to the constructor, one per cube face.
        /// </summary>
        private static string POS_X = "_pos_x";
        private static string NEG_X = "_neg_x";
        private static string POS_Y = "_pos_y";
        private static string NEG_Y = "_neg_y";
        private static string POS_Z = "_pos_z";
        private static string NEG_Z = "_neg_z";

        // Textur laden
        string[] axis = { NEG_Z, NEG_X, POS_Z, POS_X, NEG_Y, POS_Y };

        //für jede Seite der Skybox
        QuadRendererComponent[] quadRenderer = new QuadRendererComponent[6];
        /// <summary>
        /// Index i of tex, quadRenderer, axis and transforms all refer to the same face.
        /// </summary>
        Texture2D[] tex = new Texture2D[6];

        Matrix[] transforms = {
                                Matrix.CreateTranslation(0, 0, size / 2),
                                Matrix.CreateRotationY((float) Math.PI *-0.5f) *  Matrix.CreateTranslation(-size / 2, 0, 0),
                                Matrix.CreateRotationY((float) Math.PI) *  Matrix.CreateTranslation(0, 0, -size / 2),
                                Matrix.CreateRotationY((float) Math.PI *0.5f) *  Matrix.CreateTranslation(size / 2, 0, 0),
                                Matrix.CreateRotationX((float) Math.PI *0.5f) *  Matrix.CreateTranslation(0, -size / 2, 0),
                                Matrix.CreateRotationX((float) Math.PI *-0.5f) * Matrix.CreateRotationY((float) Math.PI *1.5f) * Matrix.CreateTranslation(0, size / 2, 0)
                            };

        /// <summary>
        /// Konstruktor in dem auch entsprechende Quads erstellt werden müssen welche später texturiert
        /// werden.
        /// </summary>
        public Skybox(ContentManager Content, string tex) : base()
        {
            // The effect is static, so only the first Skybox loads it and later instances reuse
            // it.
            if (particleEffect == null)
                particleEffect = Content.Load<Effect>(@"Effects\Skybox");

            for (int i = 0; i < 6; i++)
            {
                //Texturteilchen
                string texFile = tex + axis[i];
                // The texture for face i is the base name followed by axis[i], so the load order
                // follows the axis array.
                this.tex[i] = Content.Load<Texture2D>(texFile);
                quadRenderer[i] = new QuadRendererComponent();
            }
        }

        /// <summary>
        /// Aktualisiert die Skybox über den Basis-Node.
        /// </summary>
        public override void update(GameTime gameTime)
        {
            base.update(gameTime);
        }

        /// <summary>
        /// Zeichnet die sechs Seiten der Skybox mit dem Skybox-Effect als texturierte Quads.
        /// </summary>
        public override void draw(Camera camera, SceneGraph.PASS pass)
        {
            // Each face begins and ends the effect on its own, so its texture and matrix are set
            // before its quad is drawn.
            for (int i = 0; i < 6; i++)
            {
                particleEffect.Begin();
                particleEffect.Techniques[0].Passes[0].Begin();

                particleEffect.Parameters["baseTexture"].SetValue(tex[i]);

                // XNA matrices compose left to right: face placement first, then camera view, then
                // projection.
                Matrix worldViewProj = transforms[i]
                                     * camera.view
                                     * Game1.get().proj;

                particleEffect.Parameters["worldViewProj"].SetValueTranspose(worldViewProj);

                particleEffect.Parameters["color"].SetValue(color);

                // Parameters changed after the pass has begun only reach the draw once they are
                // committed.
                particleEffect.CommitChanges();

                quadRenderer[i].Render(Vector3.Zero, size);


                // Pass and effect are ended in the reverse order of their Begin calls.
                particleEffect.Techniques[0].Passes[0].End();
                particleEffect.End();
            }
        }
    }
}
