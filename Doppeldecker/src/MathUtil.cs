/*
 * Static helpers for geometry and randomness: float comparisons with a tolerance, range clamping,
 * wrapping angles into one turn, rotating 3D vectors about the coordinate axes or an arbitrary
 * axis, and heading angles from coordinate pairs. The two random helpers draw from one shared
 * generator.
 */
using System;
using Microsoft.Xna.Framework;

namespace Doppeldecker
{
    class MathUtil
    {
        /// <summary>
        /// One generator shared by createRandomNumberBetween and getRandomBetween, so repeated
        /// calls draw successive values from the same sequence.
        /// </summary>
        private static Random random = new Random();

        public const double HALFPI = Math.PI / 2;
        public const double QUARTERPI = Math.PI / 4;

        /**
         * creates a random float number between min and max
         */
        public static float createRandomNumberBetween(float min, float max)
        {
            // NextDouble lies in [0, 1), so the result lies in [min, max); with min 1 and max 3, a
            // draw of 0.25 gives 1 + 0.25 * 2 = 1.5.
            return min + (float)random.NextDouble() * (max - min);
        }

        public static bool equals(float a, float b, float epsilon)
        {
            // The test is inclusive, so a difference exactly equal to epsilon still counts as
            // equal.
            return Math.Abs(a - b) <= epsilon;
        }

        public static bool Vector3Equals(Vector3 A, Vector3 B, float epsilon) {
            return equals(A.X, B.X, epsilon) && equals(A.Y, B.Y, epsilon) &&
                   equals(A.Z, B.Z, epsilon);
        }

        public static float cartesian2polar(float x, float y)
        {
            // A zero y returns 0 at once, before the division x / y below is reached.
            if (y == 0)
            {
                return 0;
            }

            float a = (float)Math.Atan(x / y);

            // Atan only covers (-pi/2, pi/2), so pi is added when y is negative; with x 1 and y
            // -1, atan(-1) = -pi/4 becomes 3pi/4.
            if (y < 0)
            {
                return a + (float)Math.PI;
            }

            return a;
        }

        /**
         * sets x to min if x < min
         * sets x to max if x > max
         */
        public static float clamp(float x, float min, float max)
        {
            if (x < min)
            {
                return min;
            }
            if (x > max)
            {
                return max;
            }
            return x;
        }

        /*
         * If r < 0 then r=r+2pi
         * if r>2pi then r=r-2pi
         * so that 0<=r<=2pi
         */
        public static float clampRadians(float r)
        {
            float max = (float)(2 * Math.PI);
            // Each pass adds or removes one full turn, so -pi/2 becomes 3pi/2; values of exactly 0
            // or 2pi are left as they are.
            while (r < 0)
            {
                r = r + max;
            }
            while (r > max)
            {
                r = r - max;
            }
            return r;
        }

        /*
         * turns v around it's x axis rAngle radians
         */
        public static Vector3 rotateX(Vector3 v, float rAngle)
        {
            return new Vector3
            {
                X = v.X,
                Y = (float)(Math.Cos(rAngle) * v.Y - Math.Sin(rAngle) * v.Z),
                Z = (float)(Math.Sin(rAngle) * v.Y + Math.Cos(rAngle) * v.Z)
            };
        }

        /*
        * turns v around the y axis rAngle radians
        */
        public static Vector3 rotateY(Vector3 v, float rAngle)
        {
            return new Vector3
            {
                X = (float)(Math.Cos(rAngle) * v.X + Math.Sin(rAngle) * v.Z),
                Y = v.Y,
                Z = (float)(-Math.Sin(rAngle) * v.X + Math.Cos(rAngle) * v.Z)
            };
        }

        /*
        * turns v around the z axis rAngle radians
        */
        public static Vector3 rotateZ(Vector3 v, float rAngle)
        {
            return new Vector3
            {
                X = (float)(Math.Cos(rAngle) * v.X - Math.Sin(rAngle) * v.Y),
                Y = (float)(Math.Sin(rAngle) * v.X + Math.Cos(rAngle) * v.Y),
                Z = v.Z
            };
        }

        /*
        * rotates v about axis angle radians
        */
        public static Vector3 rotateAxis(Vector3 v, float rAngle, Vector3 axis)
        {
            // The axis is normalised first, so any nonzero length works; the nine coefficients
            // below form the axis-angle rotation matrix, which is then applied to v.
            Vector3 r = Vector3.Normalize(axis);
            Vector3 v2 = new Vector3();
            float cos = (float)Math.Cos(rAngle);
            float sin = (float)Math.Sin(rAngle);
            v2.X = (cos + (r.X * r.X) * (1 - cos)) * v.X +
                   (r.X * r.Y * (1 - cos) - r.Z * sin) * v.Y +
                   (r.X * r.Z * (1 - cos) + r.Y * sin) * v.Z;
            v2.Y = (r.Y * r.X * (1 - cos) + r.Z * sin) * v.X +
                   (cos + r.Y * r.Y * (1 - cos)) * v.Y +
                   (r.Y * r.Z * (1 - cos) - r.X * sin) * v.Z;
            v2.Z = (r.Z * r.X * (1 - cos) - r.Y * sin) * v.X +
                   (r.Z * r.Y * (1 - cos) + r.X * sin) * v.Y +
                   (cos + r.Z * r.Z * (1 - cos)) * v.Z;
            return v2;
        }

        public static float angleBetweenTwoPoints(Vector3 v1, Vector3 v2)
        {
            float xA = v1.X - v2.X;
            float zA = v1.Z - v2.Z;
            // Only X and Z are used, so the angle is a heading in the XZ plane measured from the Z
            // axis; when zA is negative, pi is added as in cartesian2polar.
            float a = (float)Math.Atan(xA/zA);
            if (zA < 0)
            {
                a += (float)Math.PI;
            }
            return a;
        }

        public static int getRandomBetween(int a, int b){
		    // With a 2 and b 5, 2 + d * 3 lies in [2, 5), and the cast truncates it to 2, 3 or 4.
		    return (int)(a+random.NextDouble()*(b-a));
	    }
    }
}
