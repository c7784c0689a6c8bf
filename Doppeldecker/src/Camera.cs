/*
 * Holds camera state that other code reads: a position copied each update from the game's diffCam,
 * a look target, a zoom amount and rotation amounts set from input.
 */
using Microsoft.Xna.Framework;
using Doppeldecker.Interface;

namespace Doppeldecker
{
    public class Camera 
    {
        public Vector3 position = Vector3.One * 100;
        public Vector3 look = new Vector3(0.0f, 200.0f, 0.0f);
        private Vector3 lastlook = Vector3.Zero;
        public Matrix view;
        public float aspectRatio = 1f;
        public float zoomamount = 680f;

        public float rotateXamount = 0.0f;
        public float rotateYamount = 0.0f;

        public const float ROTATESPEED = 0.05f;
        public const float MINIMUMZOOM = 100;
        public const float MAXIMUMZOOM = 2000;
        private const float MINROTATE = 1f;
        private const float MAXROTATE = 16f;

        public void update(GameTime gameTime)
        {
            position = -Game1.get().diffCam;
        }

        public void rotateY(float amount)
        {
            if (amount == 0)
                return;
            // The amount is overwritten rather than added to: a mouse delta of 10 gives 10 * 0.05
            // = 0.5, and a zero delta keeps the previous value.
            rotateYamount = amount * ROTATESPEED;
        }

        public void rotateX(float amount)
        {
            if (amount == 0)
                return;
            rotateXamount = amount * ROTATESPEED;
        }

        public void zoom(GameTime gameTime,float amount)
        {
            if (amount == 0)
                return;
            SceneGui.log(zoomamount.ToString());
            // Each call moves zoomamount by half the given amount, so a scroll of 120 takes it
            // from 680 to 740.
            zoomamount += amount * 0.5f;
        }
    }
}
