// Stand-in for the XNA Framework 3.1 content pipeline (Microsoft.Xna.Framework.Content.Pipeline):
// own code written from FbxProcessor and the example that runs it. ModelProcessor.Process walks the
// node tree and passes each mesh geometry's material through ConvertMaterial; nothing is compiled.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace Microsoft.Xna.Framework.Content.Pipeline
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ContentProcessorAttribute : Attribute
    {
    }

    /// <summary>
    /// What the content build hands a processor; the processors here ask nothing of it.
    /// </summary>
    public class ContentProcessorContext
    {
    }

    public class InvalidContentException : Exception
    {
        public InvalidContentException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Names a file that the content build reads when it builds the item that holds the reference.
    /// </summary>
    public class ExternalReference<T>
    {
        public ExternalReference(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; private set; }
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Graphics
{
    public class TextureContent
    {
    }

    public class EffectContent
    {
    }

    public class MaterialContent
    {
        public MaterialContent()
        {
            Textures = new Dictionary<string, ExternalReference<TextureContent>>();
        }

        public Dictionary<string, ExternalReference<TextureContent>> Textures { get; private set; }
    }

    public class BasicMaterialContent : MaterialContent
    {
        /// <summary>
        /// The diffuse texture, kept under the key "Texture".
        /// </summary>
        public ExternalReference<TextureContent> Texture
        {
            get
            {
                ExternalReference<TextureContent> texture;
                Textures.TryGetValue("Texture", out texture);
                return texture;
            }
            set { Textures["Texture"] = value; }
        }
    }

    public class EffectMaterialContent : MaterialContent
    {
        public ExternalReference<EffectContent> Effect { get; set; }
    }

    public class NodeContent
    {
        public NodeContent()
        {
            Children = new List<NodeContent>();
        }

        public string Name { get; set; }
        public List<NodeContent> Children { get; private set; }
    }

    public class GeometryContent
    {
        public MaterialContent Material { get; set; }
    }

    public class MeshContent : NodeContent
    {
        public MeshContent()
        {
            Geometry = new List<GeometryContent>();
        }

        public List<GeometryContent> Geometry { get; private set; }
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Processors
{
    /// <summary>
    /// The processed model: the converted material of every mesh geometry, in tree order.
    /// </summary>
    public class ModelContent
    {
        public ModelContent()
        {
            Materials = new List<MaterialContent>();
        }

        public List<MaterialContent> Materials { get; private set; }
    }

    public class ModelProcessor
    {
        public virtual ModelContent Process(NodeContent input, ContentProcessorContext context)
        {
            ModelContent model = new ModelContent();
            convertMaterials(input, context, model);
            return model;
        }

        void convertMaterials(NodeContent node, ContentProcessorContext context, ModelContent model)
        {
            MeshContent mesh = node as MeshContent;
            if (mesh != null)
            {
                foreach (GeometryContent geometry in mesh.Geometry)
                {
                    if (geometry.Material != null)
                    {
                        model.Materials.Add(ConvertMaterial(geometry.Material, context));
                    }
                }
            }
            foreach (NodeContent child in node.Children)
            {
                convertMaterials(child, context, model);
            }
        }

        /// <summary>
        /// The content build would build the material's effect and textures here; the material
        /// itself stays as it is.
        /// </summary>
        protected virtual MaterialContent ConvertMaterial(MaterialContent material, ContentProcessorContext context)
        {
            return material;
        }
    }
}
