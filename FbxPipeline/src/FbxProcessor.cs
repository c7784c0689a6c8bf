/*
 * Builds models through the standard model processing, but swaps each basic material for an effect
 * material that references the skinned model effect file and carries over its texture.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
namespace FbxPipeline
{
    [ContentProcessor]
    public class FbxProcessor : ModelProcessor
    {
        /// <summary>
        /// Converts an intermediate format content pipeline
        /// NodeContent tree to a ModelContent object.
        /// </summary>
        public override ModelContent Process(NodeContent input, ContentProcessorContext context)
        {
            return base.Process(input, context);
        }

        protected override MaterialContent ConvertMaterial(MaterialContent material, ContentProcessorContext context){
            BasicMaterialContent input = material as BasicMaterialContent;
            // A material of any type other than BasicMaterialContent stops the build with an
            // InvalidContentException naming the type.
            if (input == null)
            {
                throw new InvalidContentException(
                    string.Format("LevelProcessor only supports BasicMaterialContent, but input mesh uses {0}.", material.GetType())
                );
            }
            EffectMaterialContent output = new EffectMaterialContent();
            // GetFullPath resolves this relative path against the process's current directory, so
            // the effect file is found only if the build runs where Effects sits.
            string effectPath = Path.GetFullPath(@"Effects\SkinnedModel.fx");

            output.Effect = new ExternalReference<EffectContent>(effectPath);
            if (input.Texture != null) output.Textures.Add("Texture0", input.Texture);
            return base.ConvertMaterial(output, context);
        }
    }

}
