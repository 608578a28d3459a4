// Stand-in for the Unity engine's value types and maths: only what the scripts call.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// The all-zero default here, unlike Unity's identity of (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public static Color green
		{
			get { return new Color(0f, 1f, 0f, 1f); }
		}

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return System.Math.Max(a, b);
		}

		public static float Clamp(float value, float min, float max)
		{
			return System.Math.Clamp(value, min, max);
		}
	}
}
