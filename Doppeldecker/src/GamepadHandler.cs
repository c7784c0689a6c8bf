using Doppeldecker.Characters;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Doppeldecker
{
    /// <summary>
    /// Für den Gamepad gedacht bzw. für die nächste Generation der Steuerung
    /// </summary>
    class GamepadHandler
    {
        public static Vector3 angle = Vector3.Zero;
        /// <summary>
        /// Der momentane GamepadState, Buttons Prüfung auf ob der letzte state gedrückt
        /// </summary>
        private static GamePadState prevGamepadState = GamePad.GetState(PlayerIndex.One);
        /// <summary>
        /// Captured once when the class is initialized, so both player characters must exist by
        /// then; characters created later are not picked up.
        /// </summary>
        private static PlayerCharacter[] players = new PlayerCharacter[2] { Game1.get().player1Character, Game1.get().player2Character };
        private static PlayerIndex[] indizes = new PlayerIndex[2] { PlayerIndex.One, PlayerIndex.Two };

        private static GamePadState prevGamepad2State = GamePad.GetState(PlayerIndex.Two);
        private static GamePadState currentGamepad2State = GamePad.GetState(PlayerIndex.Two);
        /// <summary>
        /// With 1, only the first entry is handled, which is PlayerIndex.One.
        /// </summary>
        private static int maxPlayer = 1;

        public static int shotCount = 0;

        /// <summary>
        /// Steuert die Spieler über ihren Gamepad.
        /// Momentan erfolgt steuerung über den linken Analogstick, der B-Button 
        /// vom Controller löst den Angriff aus.
        /// </summary>
        /// <param name="gameTime">Die Spielzeit</param>
        public static void handleGamepadInput(GameTime gameTime)
        {
            prevGamepad2State = currentGamepad2State;

            for (int i = 0; i < maxPlayer; i++)
            {
                GamePadState gamepadState = GamePad.GetState(indizes[i]);
                // Scaled by elapsed milliseconds so movement does not depend on frame rate. For
                // example, a full stick of 1.0 over 16 ms adds 1.6 to dtrans and 0.16 to drot.
                players[i].dtrans.X += gamepadState.ThumbSticks.Left.X * 0.1f * gameTime.ElapsedGameTime.Milliseconds;
                players[i].drot.Z += gamepadState.ThumbSticks.Left.X * 0.01f * gameTime.ElapsedGameTime.Milliseconds;
                players[i].dtrans.Y += gamepadState.ThumbSticks.Left.Y * 0.1f * gameTime.ElapsedGameTime.Milliseconds;
                players[i].drot.X += gamepadState.ThumbSticks.Left.Y * 0.01f * gameTime.ElapsedGameTime.Milliseconds;

                // attack runs on every update while B is held. shotCount counts the held updates
                // in a row and goes back to 0 on release.
                if (gamepadState.IsButtonDown(Buttons.B))
                {
                    players[i].shotCount++;
                    players[i].attack(gameTime);
                }
                if (gamepadState.IsButtonUp(Buttons.B))
                    players[i].shotCount = 0;

                prevGamepadState = gamepadState;
            }
        }
    }
}
