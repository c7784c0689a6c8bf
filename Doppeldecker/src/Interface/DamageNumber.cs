/*
 * Draws a floating text label that rises and fades: Update moves it up and, after 0.8 seconds,
 * lowers alpha, and Render draws it with that alpha in its own sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Doppeldecker.Interface {
	class DamageNumber {
		private Vector2 position;
		private SpriteBatch spriteBatch;
		private SpriteFont font;
		private string text;
		public float alpha = 0.8f;
		private double starttime = -1;
		public DamageNumber(Vector2 position, string text, SpriteBatch spriteBatch, SpriteFont spriteFont) {
			this.spriteBatch = spriteBatch;
			this.font = spriteFont;
			this.position = position;
			this.text = text;
		}
		internal void Update(GameTime gameTime) {
			if(starttime < 0) {
				starttime = gameTime.TotalGameTime.TotalSeconds;
			}
			position.Y -= (float)gameTime.ElapsedGameTime.TotalSeconds * 100;
			if(gameTime.TotalGameTime.TotalSeconds - starttime > 0.8) {
				// Fading at 6 per second, the starting alpha of 0.8 reaches zero about 0.13
				// seconds later.
				alpha -= (float)gameTime.ElapsedGameTime.TotalSeconds * 6;
			}
		}
		internal void Render() {
			spriteBatch.Begin();
			spriteBatch.DrawString(font, text, position, new Color(1f, 1f, 1f, alpha));
			spriteBatch.End();
		}
	}
}
