/*
 * Holds a 2D texture loaded by name through the game's content manager, together with a screen
 * position that starts at the origin and can be replaced later through setPosition.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Doppeldecker.Interface
{
    class SceneGuiElement
    {
        public Texture2D sprite;
        public Vector2 spritePosition;

        /**
         * spriteName not including the ending
         */
        public SceneGuiElement(String spriteName)
        {
            sprite = Game1.get().Content.Load<Texture2D>(spriteName);
            spritePosition = new Vector2(0, 0);
        }

        public void setPosition(Vector2 position){
            spritePosition = position;
        }
    }
}
