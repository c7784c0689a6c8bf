// Stand-in for the XNA Framework 3.1 math types (Microsoft.Xna.Framework): own code written from the
// game's calls. XNA's conventions: row vectors, right-handed, a * b applies a then b. The matrix and
// quaternion work is handed on to System.Numerics, which follows the same conventions.
using System;
using System.Globalization;
using N = System.Numerics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Only two players in this stub, whereas XNA's PlayerIndex also has Three and Four.
    /// </summary>
    public enum PlayerIndex
    {
        One,
        Two
    }

    public static class MathHelper
    {
        public const float PiOver2 = (float)(Math.PI / 2);

        public static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 operator /(Vector2 v, float divider)
        {
            return new Vector2(v.X / divider, v.Y / divider);
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 One
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 Up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 UnitY
        {
            get { return new Vector3(0, 1, 0); }
        }

        internal N.Vector3 ToNumerics()
        {
            return new N.Vector3(X, Y, Z);
        }

        internal static Vector3 From(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public float Length()
        {
            return ToNumerics().Length();
        }

        public static Vector3 Normalize(Vector3 v)
        {
            return From(N.Vector3.Normalize(v.ToNumerics()));
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return N.Vector3.Distance(a.ToNumerics(), b.ToNumerics());
        }

        public static Vector3 Add(Vector3 a, Vector3 b)
        {
            return a + b;
        }

        public static Vector3 Transform(Vector3 v, Matrix m)
        {
            return From(N.Vector3.Transform(v.ToNumerics(), m.ToNumerics()));
        }

        public static Vector3 Transform(Vector3 v, Quaternion q)
        {
            return From(N.Vector3.Transform(v.ToNumerics(), q.ToNumerics()));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator -(Vector3 v)
        {
            return new Vector3(-v.X, -v.Y, -v.Z);
        }

        public static Vector3 operator *(Vector3 v, float factor)
        {
            return new Vector3(v.X * factor, v.Y * factor, v.Z * factor);
        }


        public static Vector3 operator /(Vector3 v, float divider)
        {
            return new Vector3(v.X / divider, v.Y / divider, v.Z / divider);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{{X:{0} Y:{1} Z:{2}}}", X, Y, Z);
        }
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }
    }

    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static Quaternion Identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        internal N.Quaternion ToNumerics()
        {
            return new N.Quaternion(X, Y, Z, W);
        }

        public static Quaternion CreateFromAxisAngle(Vector3 axis, float angle)
        {
            N.Quaternion q = N.Quaternion.CreateFromAxisAngle(axis.ToNumerics(), angle);
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }

    /// <summary>
    /// Only the members the game calls exist in this stub; those that are here hand their work to
    /// System.Numerics, which follows the same row-vector conventions as XNA.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        internal Matrix(N.Matrix4x4 m)
        {
            M11 = m.M11; M12 = m.M12; M13 = m.M13; M14 = m.M14;
            M21 = m.M21; M22 = m.M22; M23 = m.M23; M24 = m.M24;
            M31 = m.M31; M32 = m.M32; M33 = m.M33; M34 = m.M34;
            M41 = m.M41; M42 = m.M42; M43 = m.M43; M44 = m.M44;
        }

        internal N.Matrix4x4 ToNumerics()
        {
            return new N.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24,
                                   M31, M32, M33, M34, M41, M42, M43, M44);
        }

        public static Matrix Identity
        {
            get { return new Matrix(N.Matrix4x4.Identity); }
        }

        /// <summary>
        /// The fourth row: where the matrix moves the origin to.
        /// </summary>
        public Vector3 Translation
        {
            get { return new Vector3(M41, M42, M43); }
            set
            {
                M41 = value.X;
                M42 = value.Y;
                M43 = value.Z;
            }
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            return new Matrix(a.ToNumerics() * b.ToNumerics());
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            return new Matrix(N.Matrix4x4.CreateTranslation(position.ToNumerics()));
        }

        public static Matrix CreateTranslation(float x, float y, float z)
        {
            return new Matrix(N.Matrix4x4.CreateTranslation(x, y, z));
        }

        public static Matrix CreateRotationX(float radians)
        {
            return new Matrix(N.Matrix4x4.CreateRotationX(radians));
        }

        public static Matrix CreateRotationY(float radians)
        {
            return new Matrix(N.Matrix4x4.CreateRotationY(radians));
        }

        public static Matrix CreateRotationZ(float radians)
        {
            return new Matrix(N.Matrix4x4.CreateRotationZ(radians));
        }

        public static Matrix CreateScale(float scale)
        {
            return new Matrix(N.Matrix4x4.CreateScale(scale));
        }

        public static Matrix CreateFromQuaternion(Quaternion q)
        {
            return new Matrix(N.Matrix4x4.CreateFromQuaternion(q.ToNumerics()));
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return new Matrix(N.Matrix4x4.CreateLookAt(cameraPosition.ToNumerics(), cameraTarget.ToNumerics(),
                                                       cameraUpVector.ToNumerics()));
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlane, float farPlane)
        {
            return new Matrix(N.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlane, farPlane));
        }

        public static Matrix CreateOrthographic(float width, float height, float nearPlane, float farPlane)
        {
            return new Matrix(N.Matrix4x4.CreateOrthographic(width, height, nearPlane, farPlane));
        }

        public static Matrix CreateBillboard(Vector3 objectPosition, Vector3 cameraPosition, Vector3 cameraUpVector,
                                             Vector3? cameraForwardVector)
        {
            Vector3 forward = cameraForwardVector ?? new Vector3(0, 0, -1);
            return new Matrix(N.Matrix4x4.CreateBillboard(objectPosition.ToNumerics(), cameraPosition.ToNumerics(),
                                                          cameraUpVector.ToNumerics(), forward.ToNumerics()));
        }
    }

    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius)
        {
            Center = center;
            Radius = radius;
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// 8-bit RGBA colour, not premultiplied (XNA 3.1).
    /// </summary>
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b)
            : this(r, g, b, 255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public Color(float r, float g, float b, float a)
            : this(toByte(r), toByte(g), toByte(b), toByte(a))
        {
        }

        static byte toByte(float value)
        {
            return (byte)Math.Round(255 * Math.Max(0f, Math.Min(1f, value)));
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Gray { get { return new Color(128, 128, 128); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237); } }

        internal System.Drawing.Color ToDrawing()
        {
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }
    }
}
