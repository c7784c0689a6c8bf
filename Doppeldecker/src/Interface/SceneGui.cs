/*
 * A scene-graph node that draws the heads-up display: damage numbers, each player's label, score
 * and life icons, and, when showConsole is on, a debug block and a rolling log. log and its queue
 * are static, so any code can write lines without holding a reference. Update advances the damage
 * numbers and drops the faded ones, and render reads all values fresh from the Game1 singleton
 * each frame. The constructor needs Game1's content and viewport, and render needs both player
 * characters to exist.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System;
using Doppeldecker.Characters;

namespace Doppeldecker.Interface
{
    class SceneGui:SceneGraph.Node
    {
        /// <summary>
        /// Kept oldest first, and log holds it at no more than LOGCOUNT lines.
        /// </summary>
        private static Queue<string> loglist = new Queue<string>();
        private static Queue<string> attackInfoList = new Queue<string>();

        private static int LOGCOUNT = 32;
        private static int LINEHEIGHT = 12;

        /// <summary>
        /// The constructor sets this, so the most recently created SceneGui replaces any earlier
        /// one.
        /// </summary>
        private static SceneGui instance;

        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont guiFont;
        /// <summary>
        /// A shared margin: player 1's label starts at (50, 50), the score sits 40 pixels lower and
        /// the icons 80 lower.
        /// </summary>
        static Vector2 offset = new Vector2(50, 50);
        
        Random random = new Random();

        public List<DamageNumber> damageNumbers = new List<DamageNumber>();

        public SceneGuiElement alive = new SceneGuiElement("Interface/pl1_live_alive");
        public SceneGuiElement dead = new SceneGuiElement("Interface/live_dead");

        public SceneGuiElement [] player1lives = new SceneGuiElement[3];
        public SceneGuiElement [] player2lives = new SceneGuiElement[3];
        public SceneGuiElement [] player1deaths = new SceneGuiElement[3];
        public SceneGuiElement [] player2deaths = new SceneGuiElement[3];

        public SceneGui(SpriteBatch spriteBatch, SpriteFont font) {
            instance = this;
            this.spriteBatch = spriteBatch;
            this.font = font;
            this.guiFont = Game1.get().Content.Load<SpriteFont>("Fonts\\Doppeldecker32");

            // Player 1 icons run rightward from X 50, and player 2 icons run leftward from the
            // viewport width minus 50. With 32-pixel sprites on an 800-wide viewport, player 2's
            // icons land at 718, 686 and 654. Both rows sit at Y 130.
            for (int i=0; i<3; i++)
            {
                player1lives[i] = new SceneGuiElement("Interface/pl1_live_alive");
                player1lives[i].setPosition(new Vector2(player1lives[i].sprite.Width * i + offset.X, offset.Y + 80));
                player2lives[i] = new SceneGuiElement("Interface/pl2_live_alive");
                player2lives[i].setPosition(new Vector2(Game1.get().viewport.Width - offset.X - player2lives[i].sprite.Width * (i+1), offset.X + 80));

                // Death icons get no position of their own; render draws each one at the matching
                // life icon's position.
                player1deaths[i] = new SceneGuiElement("Interface/live_dead");
                player2deaths[i] = new SceneGuiElement("Interface/live_dead");
            }
        }

        public void render(GameTime gameTime) {
            foreach (DamageNumber damageNumber in damageNumbers)
                damageNumber.Render();

            Game1.get().getGraphicsDeviceManager().GraphicsDevice.RenderState.DepthBufferEnable = true;
            int lineOffset = 150;
            string upsString     = "UPS: " + Game1.get().ups.ToString();
            string fpsString     = "FPS: " + Game1.get().fps.ToString();
            string mouseString   = "Mouse: " + MouseHandler.mouseX + ", " + MouseHandler.mouseY;
            string nodesString   = "SceneGraph Nodes: " + Game1.get().sg.numberOfNodes();
            string enemiesString = "Remaining Enemies: " + Game1.get().c_enemies.Count;
            string charPosString = "Player position: " + Game1.get().player1Character.getPosition();
            string charLives     = "P1 Lives: " + Game1.get().player1Character.getLives();
            string charHP        = "P1 HP: " + Game1.get().player1Character.get_attribute(Character.HP);

            string tasksString = "null";
            string levelName = "null";

            // Without a level, both strings stay the literal text null.
            if (Game1.get().level != null)
            {
                tasksString = "Objects: " + Game1.get().level.getTasksDone() + " / "
                                          + Game1.get().level.getNodes().Count;
                levelName = Game1.get().level.getBeschreibung();
            }
            string componentsString = "Components: " + Game1.get().Components.Count;
            string score1 = "" + Game1.get().player1Character.get_attribute(Character.SCORE);
            string score2 = "" + Game1.get().player2Character.get_attribute(Character.SCORE);

            spriteBatch.Begin();
            spriteBatch.DrawString(guiFont, "Player 1", new Vector2(offset.X, offset.Y), Color.Black);
            spriteBatch.DrawString(guiFont, score1, new Vector2(offset.X, offset.Y + 40), Color.Black);
            // Alive icons fill slots 0 to lives-1 and dead icons fill the rest, so 2 lives draws
            // slots 0 and 1 alive and slot 2 dead.
            for (int i = 0; i < Game1.get().player1Character.getLives(); i++)
                spriteBatch.Draw(player1lives[i].sprite, player1lives[i].spritePosition, Color.White);
            for (int i = Game1.get().player1Character.getLives(); i < 3; i++)
                spriteBatch.Draw(player1deaths[i].sprite, player1lives[i].spritePosition, Color.White);

            // Player 2's block shows only while that character is active, and its text lines up
            // with icon index 2, the leftmost of player 2's icons.
            if (Game1.get().player2Character.isActive)
            {
                spriteBatch.DrawString(guiFont, "Player 2", new Vector2(player2lives[2].spritePosition.X, offset.Y), Color.Black);
                spriteBatch.DrawString(guiFont, score2, new Vector2(player2lives[2].spritePosition.X, offset.Y + 40), Color.Black);
                for (int i = 0; i < Game1.get().player2Character.getLives(); i++)
                    spriteBatch.Draw(player2lives[i].sprite, player2lives[i].spritePosition, Color.White);
                for (int i = Game1.get().player2Character.getLives(); i < 3; i++)
                    spriteBatch.Draw(player2deaths[i].sprite, player2lives[i].spritePosition, Color.White);
            }

            if (Game1.get().showConsole)
            {
                // lineOffset grows before each line is drawn, so the first debug line is at Y 160,
                // and steps of 20 leave a gap between groups.
                spriteBatch.DrawString(font, upsString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, fpsString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, mouseString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, nodesString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, enemiesString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, componentsString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, charPosString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, levelName, new Vector2(offset.X, lineOffset += 20), Color.White);
                spriteBatch.DrawString(font, tasksString, new Vector2(offset.X, lineOffset += 10), Color.White);
                spriteBatch.DrawString(font, charLives, new Vector2(offset.X, lineOffset += 20), Color.White);
                spriteBatch.DrawString(font, charHP, new Vector2(offset.X, lineOffset += 10), Color.White);

                // The log block sits near the bottom of the screen: at a height of 720 it starts
                // at 720 - 32*12 - 50 = 286, and each line is 12 pixels lower.
                int i = (int)(Game1.get().currentResolution.Y - LOGCOUNT * LINEHEIGHT - 50);
                foreach (String text in loglist)
                {
                    spriteBatch.DrawString(font, text, new Vector2(offset.X, i), Color.Gray);
                    i += LINEHEIGHT;
                }
            }
            spriteBatch.End();
        }


        public void Update(GameTime gameTime)
        {
            // Faded numbers are collected during the loop and removed after it, because changing a
            // List while enumerating it throws.
            List<DamageNumber> removeNumbers = new List<DamageNumber>();
            foreach (DamageNumber damageNumber in damageNumbers)
            {
                damageNumber.Update(gameTime);
                if (damageNumber.alpha <= 0.0)
                    removeNumbers.Add(damageNumber);
            }
            foreach (DamageNumber removeNumber in removeNumbers)
            {
                damageNumbers.Remove(removeNumber);
            }

        }

        /// <summary>
        /// Adds a line and drops the oldest once more than 32 are held, so the log stays at 32
        /// lines.
        /// </summary>
        public static void log(String text)
        {
            loglist.Enqueue(text);
            if (loglist.Count > LOGCOUNT)
            {
                loglist.Dequeue();
            }
        }
    }
}
