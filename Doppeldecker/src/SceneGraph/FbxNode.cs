/*
 * Draws a model loaded from content, together with optional specular, normal and light maps found
 * by a naming convention. The constructor loads the model, which must exist, and tries each map; a
 * missing map is logged and left null. Each draw places every mesh by its bone and the node
 * transform, and picks the shadow or normal technique from the pass. It sets the full parameter
 * set on every effect, including flags that tell the shader which maps are present.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Doppeldecker.SceneGraph
{
    class FbxNode : Node
    {
        protected Model model;
        public float additionalRotation = 0f;
        public float additionalScale = 1f;
        public Vector3 additionalTranslation = Vector3.Zero;

        protected Texture2D normalMap;
        protected Texture2D specularMap;
        protected Texture2D lightMap;


        /// <summary>
        /// Leaves the model and all maps null.
        /// </summary>
        public FbxNode()
            : base()
        {
            //leer
        }

        /// <summary>
        /// Example: filename tank loads Models\tank and tries Textures\tank_specular,
        /// Textures\tank_normal and Textures\tank_lightmap. Only a missing model throws; each
        /// missing map is caught, logged and skipped.
        /// </summary>
        public FbxNode(ContentManager Content, string filename)
        {
            model = Content.Load<Model>("Models\\" + filename);
            try
            {
                specularMap = Content.Load<Texture2D>("Textures\\" + filename + "_specular");
            }
            catch (ContentLoadException)
            {
                Interface.SceneGui.log("no specularmap found for: " + filename);
            }

            try
            {
                normalMap = Content.Load<Texture2D>("Textures\\" + filename + "_normal");
            }
            catch (ContentLoadException)
            {
                Interface.SceneGui.log("no normalmap found for: " + filename);
            }

            try
            {
                lightMap = Content.Load<Texture2D>("Textures\\" + filename + "_lightmap");
            }
            catch (ContentLoadException)
            {
                Interface.SceneGui.log("no lightmap found for: " + filename);
            }

        }

        public override void draw(Camera camera, SceneGraph.PASS pass)
        {

            Matrix[] transforms = new Matrix[model.Bones.Count];
            // Absolute bone transforms place each mesh relative to the model root rather than its
            // parent bone.
            model.CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh mesh in model.Meshes)
            {
                // XNA multiplies row vectors left to right, so the offset is applied first and is
                // then rotated and scaled. For example, additionalTranslation (10,0,0) with scale
                // 2 ends up 20 units out before the bone and node transforms apply.
                Matrix theworld = Matrix.CreateTranslation(additionalTranslation) * Matrix.CreateRotationY(additionalRotation) * Matrix.CreateScale(additionalScale) * transforms[mesh.ParentBone.Index] * this.transform;
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        if (pass == SceneGraph.PASS.SHADOW)
                        {
                            effect.CurrentTechnique =
                            effect.Techniques["UnskinnedCreateShadowMapTechnique"];
                        }
                        else
                        {
                            effect.CurrentTechnique =
                            effect.Techniques["UnskinnedModelTechnique"];
                        }

                        //bump Mapping
                        effect.Parameters["cameraPosition"].SetValue(camera.position);
                        // Taken from the camera's look point lowered 200 units on Y, not from this
                        // node's position.
                        effect.Parameters["characterPosition"].SetValue(camera.look- new Vector3(0,200,0));

                        //shadow mapping
                        effect.Parameters["LightViewProj"].SetValue(Game1.get().shadowMapping.lightViewProjection);
                        effect.Parameters["ShadowMap"].SetValue(Game1.get().shadowMapping.shadowMap);
                        effect.Parameters["isShadowAffected"].SetValue(true);

                        //allgemeine Shader Parameter
                        effect.Parameters["World"].SetValue(theworld);
                        effect.Parameters["View"].SetValue(camera.view);
                        effect.Parameters["Projection"].SetValue(Game1.get().proj);
                        effect.Parameters["Light0Position"].SetValue(GameConstants.light0Position);
                        effect.Parameters["Light0Color"].SetValue(GameConstants.light0Color);
                        effect.Parameters["AmbientColor"].SetValue(GameConstants.ambient);
                        

                        // Effect parameters keep their values between draws, so each flag is set
                        // in both branches; otherwise a map bound for an earlier draw on the same
                        // effect would stay active. With a light map, the shader is told to use
                        // two textures, the second being Texture1.
                        if (lightMap != null)
                        {
                            effect.Parameters["numberOfTextures"].SetValue(2);
                            effect.Parameters["Texture1"].SetValue(lightMap);
                        }
                        else
                        {
                            effect.Parameters["numberOfTextures"].SetValue(1);
                        }

                        if (specularMap != null)
                        {
                            effect.Parameters["hasSpecularMap"].SetValue(true);
                            effect.Parameters["SpecularMap"].SetValue(specularMap);
                        }
                        else
                        {
                            effect.Parameters["hasSpecularMap"].SetValue(false);
                        }

                        if (normalMap != null)
                        {
                            effect.Parameters["hasNormalMap"].SetValue(true);
                            effect.Parameters["NormalMap"].SetValue(normalMap);
                        }
                        else
                        {
                            effect.Parameters["hasNormalMap"].SetValue(false);
                        }
                    }

                    mesh.Draw();
                }
            }
        }


    }
}
