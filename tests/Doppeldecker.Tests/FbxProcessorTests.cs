/*
 * Checks how FbxProcessor converts materials by running its Process on a small node tree and
 * reading model.Materials, where ModelProcessor.Process adds one converted material per mesh
 * geometry in tree order. A basic material is expected to become an effect material pointing at
 * SkinnedModel.fx and keeping its diffuse texture, and any other material type is expected to stop
 * the build.
 */
using FbxPipeline;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Xunit;

namespace Doppeldecker.Tests
{
    public class FbxProcessorTests
    {
        /// <summary>
        /// Each material gets its own geometry in argument order, so model.Materials lines up with
        /// the arguments; a null argument would be skipped by the walk and shorten the list.
        /// </summary>
        static ModelContent process(params MaterialContent[] materials)
        {
            MeshContent mesh = new MeshContent();
            foreach (MaterialContent material in materials)
            {
                GeometryContent geometry = new GeometryContent();
                geometry.Material = material;
                mesh.Geometry.Add(geometry);
            }
            // The mesh sits one level below a plain root, so the processor must recurse into
            // Children to find it.
            NodeContent root = new NodeContent();
            root.Children.Add(mesh);
            return new FbxProcessor().Process(root, new ContentProcessorContext());
        }

        [Fact]
        public void basicMaterialsBecomeTheSkinnedModelEffectKeepingTheDiffuseTextureAsTexture0()
        {
            BasicMaterialContent textured = new BasicMaterialContent();
            textured.Texture = new ExternalReference<TextureContent>("fighter.png");

            // The second material has no "Texture" entry, so its getter returns null and the
            // converted copy is expected to carry no textures at all.
            ModelContent model = process(textured, new BasicMaterialContent());

            Assert.Equal(2, model.Materials.Count);
            EffectMaterialContent first = Assert.IsType<EffectMaterialContent>(model.Materials[0]);
            Assert.EndsWith("SkinnedModel.fx", first.Effect.Filename);
            // The same reference object must reappear as the only entry, now under "Texture0", so
            // no "Texture" key may survive the conversion.
            Assert.Same(textured.Texture, Assert.Single(first.Textures).Value);
            Assert.Equal("Texture0", Assert.Single(first.Textures).Key);
            EffectMaterialContent second = Assert.IsType<EffectMaterialContent>(model.Materials[1]);
            Assert.EndsWith("SkinnedModel.fx", second.Effect.Filename);
            Assert.Empty(second.Textures);
        }

        [Fact]
        public void anyOtherMaterialStopsTheBuildNamingItsType()
        {
            // An EffectMaterialContent is not a BasicMaterialContent, so the conversion has to
            // reject it, and the message must carry the full type name.
            InvalidContentException rejection =
                Assert.Throws<InvalidContentException>(() => process(new EffectMaterialContent()));
            Assert.Contains(typeof(EffectMaterialContent).FullName, rejection.Message);
        }
    }
}
