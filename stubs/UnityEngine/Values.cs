// Stands in for the Unity engine: the value types that src/ uses.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public enum Space { World, Self }

    /// <summary>Keeps the angles turned by Transform.Rotate; nothing is drawn.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>
    /// Unlike Unity's Color32, which keeps public byte fields r, g, b and a, this one keeps only
    /// the converted Color.
    /// </summary>
    public struct Color32
    {
        readonly Color color;

        public Color32(byte r, byte g, byte b, byte a)
        {
            color = new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static implicit operator Color(Color32 c) => c.color;
    }
}
