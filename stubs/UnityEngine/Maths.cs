// A plain stand-in for the Unity engine (4.x), not the engine: its maths types, as far as the scripts use them.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {

	/// <summary>
	/// A point or a direction.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x=x;
			this.y=y;
			this.z=z;
		}

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float this[int index] {
			get { return index==0 ? x : index==1 ? y : z; }
		}

		public float magnitude {
			get { return (float)Math.Sqrt(Dot(this, this)); }
		}

		/// <summary>
		/// The unit vector of the same direction; a zero vector stays zero.
		/// </summary>
		public Vector3 normalized {
			get {
				float m=magnitude;
				return m>1e-5f ? this/m : new Vector3();
			}
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x*b.x+a.y*b.y+a.z*b.z;
		}

		/// <summary>
		/// t is held between 0 and 1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a+(b-a)*Mathf.Clamp(t, 0f, 1f);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x/d, a.y/d, a.z/d); }

		internal N.Vector3 ToNumerics() {
			return new N.Vector3(x, y, z);
		}

		internal static Vector3 From(N.Vector3 v) {
			return new Vector3(v.X, v.Y, v.Z);
		}

		public override string ToString() {
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	/// <summary>
	/// A rotation.
	/// </summary>
	public struct Quaternion {
		internal N.Quaternion value;

		internal Quaternion(N.Quaternion value) {
			this.value=value;
		}

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		/// <summary>
		/// Turns z degrees about the z axis, then x about the x axis, then y about the y axis.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion(Turn(N.Vector3.UnitY, y)*Turn(N.Vector3.UnitX, x)*Turn(N.Vector3.UnitZ, z));
		}

		static N.Quaternion Turn(N.Vector3 axis, float degrees) {
			return N.Quaternion.CreateFromAxisAngle(axis, degrees*Mathf.Deg2Rad);
		}

		/// <summary>
		/// The angles that Euler takes, each in [0, 360).
		/// </summary>
		public Vector3 eulerAngles {
			get {
				Vector3 right=this*new Vector3(1f, 0f, 0f), up=this*Vector3.up, forward=this*Vector3.forward;
				float x=(float)Math.Asin(Mathf.Clamp(-forward.y, -1f, 1f));
				if(Math.Abs(forward.y)>0.9999f) {
					// Straight up or down: the turn about z is taken as none.
					return new Vector3(Degrees(x), Degrees(Math.Atan2(-right.z, right.x)), 0f);
				}
				return new Vector3(Degrees(x), Degrees(Math.Atan2(forward.x, forward.z)), Degrees(Math.Atan2(right.y, up.y)));
			}
		}

		static float Degrees(double radians) {
			float d=(float)(radians*Mathf.Rad2Deg)%360f;
			d=d<0f ? d+360f : d;
			return d>=360f ? 0f : d;
		}

		/// <summary>
		/// The rotation that turns from onto to; a zero direction gives no rotation.
		/// </summary>
		public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
			N.Vector3 a=from.normalized.ToNumerics(), b=to.normalized.ToNumerics();
			if(a==N.Vector3.Zero||b==N.Vector3.Zero) {
				return identity;
			}
			float dot=N.Vector3.Dot(a, b);
			if(dot<-0.99999f) {
				// Half a turn, about any axis across the direction.
				N.Vector3 axis=N.Vector3.Cross(a, Math.Abs(a.X)<0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
				return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), MathF.PI));
			}
			return new Quaternion(N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(a, b), 1f+dot)));
		}

		/// <summary>
		/// b first, then a.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.value*b.value);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			return Vector3.From(N.Vector3.Transform(point.ToNumerics(), rotation.value));
		}
	}

	/// <summary>
	/// A transformation matrix.
	/// </summary>
	public struct Matrix4x4 {
		internal N.Matrix4x4 value;

		/// <summary>
		/// The vector is taken as a Vector4 with w 0, as Unity converts it: no translation.
		/// </summary>
		public static Vector3 operator *(Matrix4x4 m, Vector3 v) {
			return Vector3.From(N.Vector3.TransformNormal(v.ToNumerics(), m.value));
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r=r;
			this.g=g;
			this.b=b;
			this.a=a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x=x;
			this.y=y;
			this.width=width;
			this.height=height;
		}
	}

	public static class Mathf {
		public const float Deg2Rad=MathF.PI/180f;
		public const float Rad2Deg=180f/MathF.PI;

		/// <summary>
		/// Tests min first, then max: where max is below min, a value above max gives max.
		/// </summary>
		public static float Clamp(float value, float min, float max) {
			return value<min ? min : value>max ? max : value;
		}

		public static int Clamp(int value, int min, int max) {
			return value<min ? min : value>max ? max : value;
		}

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static int Min(int a, int b) { return Math.Min(a, b); }

		/// <summary>
		/// 0 for no values.
		/// </summary>
		public static float Min(params float[] values) {
			return values.Length>0 ? values.Min() : 0f;
		}

		public static float Max(params float[] values) {
			return values.Length>0 ? values.Max() : 0f;
		}
	}

	public static class Random {
		static readonly System.Random random=new System.Random();

		/// <summary>
		/// Between 0 and 1.
		/// </summary>
		public static float value {
			get { return (float)random.NextDouble(); }
		}

		/// <summary>
		/// From min up to, but not with, max; min where max is not above it.
		/// </summary>
		public static int Range(int min, int max) {
			return max<=min ? min : random.Next(min, max);
		}
	}
}
