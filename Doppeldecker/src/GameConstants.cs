/*
 * Game-wide settings: player ids, the selectable resolutions, camera clip planes and field of
 * view, the play area rectangle, gravitation, inventory size, and light values. Most of these are
 * static fields, not const, so other code can change them while the game runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Doppeldecker
{
    class GameConstants
    {
        public const String PLAYER1 = "player1";
        public const String PLAYER2 = "player2";

        // Gameplay Config
        public static Dictionary<string, string> levelNames = new Dictionary<string,string>();
        /// <summary>
        /// Seven sizes, at indices 0 to 6, covering 4:3, 16:9 and 16:10 shapes.
        /// </summary>
        public static Vector2[] resolutions = new Vector2[7]{
            new Vector2(640, 480),
            new Vector2(800, 600),
            new Vector2(1024, 768),
            new Vector2(1280, 720),
            new Vector2(1280, 800),
            new Vector2(1680, 1050),
            new Vector2(1920, 1080) };


        public const float camera_near = 1f;
        public const float camera_far = 100000f;
        public static float camera_fov = 45f;

        /// <summary>
        /// The X bounds are mirrored, with left at +240 and right at -240, and PlayerCharacter
        /// clamps against them in that orientation.
        /// </summary>
        public static int leftBorder = 240;
        public static int rightBorder = -240;
        public static int topBorder = 360;
        public static int bottomBorder = -20;

        public static Vector3 gravitation = new Vector3(0f, -0.1f, 0f);
        /// <summary>
        /// How far a colliding node sinks per update: the downward part of gravitation.
        /// </summary>
        public static float gravity
        {
            // This negates the Y of gravitation, so -0.1 gives 0.1, and the value follows any
            // change to gravitation.
            get { return -gravitation.Y; }
        }

        public static int inventoryWidth = 10;
        public static int inventoryHeight = 10;

        // RenderConfig
        public static Vector3 light0Position = new Vector3(20, 50, 20);
        public static Vector3 light0Color = new Vector3(1, 1, 1);
        public static Vector4 ambient = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);

        // Steuerung
        public const float ROTATESPEED = 0.0001f;
    }
}
