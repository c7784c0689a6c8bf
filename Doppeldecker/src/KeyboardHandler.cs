/*
 * Turns the current keyboard state into game actions once per call. The arrow keys and Space drive
 * player 1, W/A/S/D and E drive player 2, and F1 to F4 toggle the console, wireframe rendering,
 * fullscreen and player 2's presence. Movement acts on every call while a key is held. Shots and
 * toggles act only on the call where the key goes from up to down, found by comparing against the
 * state saved on the previous call. Everything it changes lives on the shared Game1 instance, so
 * it must run once per update.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Doppeldecker.Characters;
using Doppeldecker.SceneGraph;
using Doppeldecker.Interface;
#endregion

namespace Doppeldecker
{
    class KeyboardHandler
    {

        public static Vector3 angle = Vector3.Zero;
        /// <summary>
        /// Keyboard state seen on the previous call. It starts from the live keyboard, so a key
        /// already held at startup does not count as a fresh press.
        /// </summary>
        private static KeyboardState prevKeyboardState = Keyboard.GetState();

        #region keyboard input handling

        /// <summary>
        /// Reads the keyboard once and uses that single snapshot for every test below, so all
        /// checks in one call agree with each other.
        /// </summary>
        public static void handleKeyboardInput(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();

            #region player1_keys

            if(Game1.get().player1Character.isActive){

                // Fires only on the down edge, so holding Space gives one attack rather than one
                // per frame.
                if (keyboardState.IsKeyDown(Keys.Space) && prevKeyboardState.IsKeyUp(Keys.Space))
                {
                    Game1.get().player1Character.attack(gameTime);
                    SceneGui.log("PL1 SHOT FIRED");
                }
                // While Space is up the shot counter is reset to 0, so each new press starts
                // counting from zero.
                if (keyboardState.IsKeyUp(Keys.Space))
                {
                    Game1.get().player1Character.shotCount = 0;
                }
                // Movement is scaled by elapsed milliseconds, so speed does not depend on frame
                // rate. For example, with transAmount.Y of 0.01 and a 16 ms frame, dtrans.Y grows
                // by 0.16. The vertical keys also change drot.X.
                if (keyboardState.IsKeyDown(Keys.Up))
                {
                    Game1.get().player1Character.dtrans.Y += Game1.get().player1Character.transAmount.Y  * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player1Character.drot.X += Game1.get().player1Character.rotAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                }
                if (keyboardState.IsKeyDown(Keys.Down))
                {
                    Game1.get().player1Character.dtrans.Y -= Game1.get().player1Character.transAmount.Y * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player1Character.drot.X -= Game1.get().player1Character.rotAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                }
                // The sideways keys pair translation on X with rotation on Z. Left and Right apply
                // opposite signs, so holding both cancels out.
                if (keyboardState.IsKeyDown(Keys.Left))
                {
                    Game1.get().player1Character.dtrans.X -= Game1.get().player1Character.transAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player1Character.drot.Z -= Game1.get().player1Character.rotAmount.Z * gameTime.ElapsedGameTime.Milliseconds;
                }
                if (keyboardState.IsKeyDown(Keys.Right))
                {
                    Game1.get().player1Character.dtrans.X += Game1.get().player1Character.transAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player1Character.drot.Z += Game1.get().player1Character.rotAmount.Z * gameTime.ElapsedGameTime.Milliseconds;
                }
            }

            #endregion

            #region player2_keys

            if (Game1.get().player2Character.isActive)
            {
                if (keyboardState.IsKeyDown(Keys.E) && prevKeyboardState.IsKeyUp(Keys.E))
                {
                    Game1.get().player2Character.attack(gameTime);
                    SceneGui.log("PL2 SHOT FIRED");
                }
                if (keyboardState.IsKeyUp(Keys.E))
                {
                    Game1.get().player2Character.shotCount = 0;
                }

                // Player 2 moves in a direction only while its position passes the matching
                // GameConstants border comparison. Player 1 has no such check.
                if (keyboardState.IsKeyDown(Keys.W) && Game1.get().player2Character.getPosition().Y > GameConstants.bottomBorder)
                {
                    Game1.get().player2Character.dtrans.Y += Game1.get().player2Character.transAmount.Y * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player2Character.drot.X += Game1.get().player2Character.rotAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                }
                if (keyboardState.IsKeyDown(Keys.S) && Game1.get().player2Character.getPosition().Y < GameConstants.topBorder)
                {
                    Game1.get().player2Character.dtrans.Y -= Game1.get().player2Character.transAmount.Y * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player2Character.drot.X -= Game1.get().player2Character.rotAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                }
                if (keyboardState.IsKeyDown(Keys.A) && Game1.get().player2Character.getPosition().X < GameConstants.leftBorder)
                {
                    Game1.get().player2Character.dtrans.X -= Game1.get().player2Character.transAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player2Character.drot.Z -= Game1.get().player2Character.rotAmount.Z * gameTime.ElapsedGameTime.Milliseconds;
                }
                if (keyboardState.IsKeyDown(Keys.D) && Game1.get().player2Character.getPosition().X > GameConstants.rightBorder)
                {
                    Game1.get().player2Character.dtrans.X += Game1.get().player2Character.transAmount.X * gameTime.ElapsedGameTime.Milliseconds;
                    Game1.get().player2Character.drot.Z += Game1.get().player2Character.rotAmount.Z * gameTime.ElapsedGameTime.Milliseconds;
                }
            }   
            #endregion

            #region others

            // F1 to F4 are edge-triggered like the fire keys, so one press flips each flag exactly
            // once.
            if (keyboardState.IsKeyDown(Keys.F1) && !prevKeyboardState.IsKeyDown(Keys.F1))
            {
                Game1.get().showConsole = !Game1.get().showConsole;
            }
            if (keyboardState.IsKeyDown(Keys.F2) && !prevKeyboardState.IsKeyDown(Keys.F2))
            {
                SceneGui.log("WIREFRAME MODE TOGGLED");
                Game1.get().renderWireframe = !Game1.get().renderWireframe;
            }
            if (keyboardState.IsKeyDown(Keys.F3) && !prevKeyboardState.IsKeyDown(Keys.F3))
            {
                SceneGui.log("FULLSCREEN MODE TOGGLED");
                Game1.get().getGraphicsDeviceManager().ToggleFullScreen();
            }

            // Turns player 2 off or on and keeps the scene graph, player list and enemy strength
            // in step. Turning off removes its node from sg and the character from pcs and halves
            // every enemy's HP. Turning on re-adds both and doubles it, so an enemy at 100 HP goes
            // to 50 and back to 100.
            if (keyboardState.IsKeyDown(Keys.F4) && !prevKeyboardState.IsKeyDown(Keys.F4))
            {
                if (Game1.get().player2Character.isActive)
                {
                    SceneGui.log("PLAYER 2 OFF");
                    Game1.get().player2Character.isActive = !Game1.get().player2Character.isActive;
                    Game1.get().sg.remove(Game1.get().player2Character.getNode());
                    Game1.get().pcs.Remove(Game1.get().player2Character);
                    foreach (Enemy e in Game1.get().c_enemies)
                    {
                        e.set_attribute(Character.HP, e.get_attribute(Character.HP) / 2);
                    }
                }
                else
                {
                    SceneGui.log("PLAYER 2 ON");
                    Game1.get().player2Character.isActive = !Game1.get().player2Character.isActive;
                    Game1.get().sg.add(Game1.get().player2Character.getNode());
                    Game1.get().pcs.Add(Game1.get().player2Character);
                    foreach (Enemy e in Game1.get().c_enemies)
                    {
                        e.set_attribute(Character.HP, e.get_attribute(Character.HP) * 2);
                    }
                }

            }
            #endregion



            // This must stay the final step, because every edge check above relies on this field
            // still holding the previous call's state.
            prevKeyboardState = keyboardState;
        }

        private static bool press(Keys key)
        {
            return (Keyboard.GetState().IsKeyDown(key) && !prevKeyboardState.IsKeyDown(key));
        }

        #endregion

    }

}
