/*
 * A registry of scale, rotation and translation presets, keyed by name. Each TransformSet
 * constructor adds itself to the static dictionary, and two presets are created when the class
 * loads. getTransformByName looks up the lower-cased name; on a miss it returns a new set named
 * none, with scale 1, no rotation and no translation.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace Doppeldecker.SceneGraph
{
    class SpecialTransforms
    {
        private static Dictionary<string, TransformSet> theset = new Dictionary<string, TransformSet>();

        private static TransformSet PROTO_MEELEE = new TransformSet("proto_meelee", 1.0f, 0.0f, new Vector3(0,0,0));
        private static TransformSet PROTO_DISTANCE = new TransformSet("proto_distance", 1.0f, (float)Math.PI/2, new Vector3(0, 0, 0));
        public class TransformSet
        {
            private string name;
            public float scale = 1.0f;
            public float rotate = 0.0f;
            public Vector3 translate = Vector3.Zero;
            public TransformSet(string name, float scale, float rotate, Vector3 translate) {
                this.name = name.ToLower();
                this.scale = scale;
                this.rotate = rotate;
                this.translate = translate;
                // The first set with a given name is stored, and later sets with the same name are
                // not stored.
                if (!theset.ContainsKey(name))
                {
                    theset.Add(name, this);
                }
            }
        }

        public static TransformSet getTransformByName(string name)
        {
            if (theset.ContainsKey(name.ToLower()))
            {
                TransformSet result;
                theset.TryGetValue(name.ToLower(), out result);
                return result;
            }
            // Because the constructor registers itself, the first miss also adds a "none" entry.
            return new TransformSet("none",1.0f,0.0f,Vector3.Zero);
        }
    }
}
