using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker
{
    /// <summary>
    /// Ein Eintrag eines MenuScreens: ein Text, der beim Auswählen das Selected-Ereignis auslöst.
    /// </summary>
    public class MenuEntry
    {
        /// <summary>
        /// Grows to 1 while the entry is selected and falls back to 0 after, so the highlight
        /// fades in and out.
        /// </summary>
        float selectionFade;

        public MenuEntry(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public event EventHandler<EventArgs> Selected;

        protected internal virtual void OnSelectEntry()
        {
            if (Selected != null)
            {
                Selected(this, EventArgs.Empty);
            }
        }

        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
            {
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            }
            else
            {
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
            }
        }

        /// <summary>
        /// Draws the text with its left edge at position and its middle on position.Y; the selected
        /// entry turns from white to yellow, and the whole entry fades with the screen.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            Color color = new Color(255, 255, (byte)(255 * (1 - selectionFade)), screen.TransitionAlpha);

            SpriteFont font = screen.ScreenManager.Font;
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);
            float scale = 1 + selectionFade * 0.1f;

            screen.ScreenManager.SpriteBatch.DrawString(font, Text, position, color, 0,
                                                        origin, scale, SpriteEffects.None, 0);
        }

        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }
    }
}
