/*
 * Builds a small model tree by hand and runs FbxProcessor on it twice. The first tree carries a
 * BasicMaterialContent with a texture, and each resulting material's effect file and texture slots
 * are printed. The second tree carries an EffectMaterialContent, and the program expects an
 * InvalidContentException and prints its message.
 */
using System;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace FbxPipeline.Example
{
    /// <summary>
    /// Does the content build's part: hands FbxProcessor a model tree and prints what comes out.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            BasicMaterialContent material = new BasicMaterialContent();
            material.Texture = new ExternalReference<TextureContent>(@"Textures\fighter.png");
            ModelContent model = new FbxProcessor().Process(model_with(material), new ContentProcessorContext());

            foreach (MaterialContent converted in model.Materials)
            {
                // The cast assumes each material the processor returns is an
                // EffectMaterialContent. Any other kind stops the program with an
                // InvalidCastException.
                EffectMaterialContent effectMaterial = (EffectMaterialContent)converted;
                Console.WriteLine("effect:  " + effectMaterial.Effect.Filename);
                // Each entry pairs a texture slot name with the external reference it points to.
                foreach (var texture in effectMaterial.Textures)
                {
                    Console.WriteLine("texture: " + texture.Key + " = " + texture.Value.Filename);
                }
            }

            try
            {
                // A line is printed only if Process throws InvalidContentException. If it accepts
                // the material, nothing is written, and any other exception type is not caught.
                new FbxProcessor().Process(model_with(new EffectMaterialContent()), new ContentProcessorContext());
            }
            catch (InvalidContentException e)
            {
                Console.WriteLine("rejected: " + e.Message);
            }
        }

        /// <summary>
        /// A root node holding one mesh whose one geometry has the material.
        /// </summary>
        static NodeContent model_with(MaterialContent material)
        {
            // The geometry carries the material, the mesh holds the geometry, and the root holds
            // the mesh. The processor has to walk down this tree to reach the material.
            GeometryContent geometry = new GeometryContent();
            geometry.Material = material;
            MeshContent mesh = new MeshContent();
            mesh.Name = "fighter";
            mesh.Geometry.Add(geometry);
            NodeContent root = new NodeContent();
            root.Children.Add(mesh);
            return root;
        }
    }
}
