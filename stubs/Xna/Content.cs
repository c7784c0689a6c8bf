// Stand-in for the XNA Framework 3.1 content manager (Microsoft.Xna.Framework.Content): own code
// written from the game's calls. It reads the source assets from Content/ under the program's
// folder: .png for Texture2D, .spritefont (FontName, Size) for SpriteFont, .fbx for Model. An
// Effect needs no file: the effects belong to the plain renderer stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider)
            : this(serviceProvider, string.Empty)
        {
        }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            RootDirectory = rootDirectory;
        }

        public string RootDirectory { get; set; }

        /// <summary>
        /// Loads an asset once and hands out the same object for the same name after that.
        /// </summary>
        public T Load<T>(string assetName)
        {
            string name = assetName.Replace('\\', '/');
            object asset;
            if (!loaded.TryGetValue(name, out asset))
            {
                asset = read(typeof(T), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, name));
                loaded.Add(name, asset);
            }
            return (T)asset;
        }

        static object read(Type type, string path)
        {
            if (type == typeof(Effect))
            {
                return new Effect();
            }
            string extension = type == typeof(Texture2D) ? ".png" : type == typeof(SpriteFont) ? ".spritefont" : ".fbx";
            if (!File.Exists(path + extension))
            {
                throw new ContentLoadException("Asset not found: " + path + extension);
            }
            if (type == typeof(Texture2D))
            {
                using (Image image = Image.FromFile(path + extension))
                using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        g.DrawImage(image, 0, 0, image.Width, image.Height);
                    }
                    return new Texture2D(bitmap);
                }
            }
            if (type == typeof(SpriteFont))
            {
                XElement description = XDocument.Load(path + extension).Descendants("FontName").First().Parent;
                return new SpriteFont(description.Element("FontName").Value.Trim(),
                                      float.Parse(description.Element("Size").Value, CultureInfo.InvariantCulture));
            }
            return new Model();
        }

        public void Unload()
        {
            loaded.Clear();
        }
    }
}
