// Stand-in for Unity's maths types (Vector2, Vector3, Quaternion, Mathf, Rect, RectOffset, Color): only the members this project calls.
namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator * (float d, Vector3 a) { return a * d; }
	public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
	public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals (object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
	public override int GetHashCode () { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDelta) {
		Vector3 d = target - current; float m = d.magnitude;
		return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
	}
	public override string ToString () { return "(" + Mathf.S(x, "F1") + ", " + Mathf.S(y, "F1") + ", " + Mathf.S(z, "F1") + ")"; }
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public override string ToString () { return "(" + Mathf.S(x, "F1") + ", " + Mathf.S(y, "F1") + ")"; }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }
	public static Quaternion Euler (float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}
	public static Quaternion AngleAxis (float degrees, Vector3 axis) {
		float h = degrees * Mathf.Deg2Rad / 2, s = Mathf.Sin(h); axis = axis.normalized;
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
	}
	public Vector3 eulerAngles { get {
		float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), r = Mathf.Rad2Deg;
		float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), c = Mathf.Sqrt(m10 * m10 + m11 * m11);
		float ay = Mathf.Atan2(m02, m22), az = Mathf.Atan2(m10, m11);
		if (c < 1e-4f) { ay = Mathf.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z)); az = 0; }
		return new Vector3(Mathf.Repeat(Mathf.Atan2(-m12, c) * r, 360), Mathf.Repeat(ay * r, 360), Mathf.Repeat(az * r, 360));
	} }
	public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	public static Quaternion LookRotation (Vector3 forward) { return LookRotation(forward, Vector3.up); }
	public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
		Vector3 c = forward.normalized;
		// A zero forward vector silently gives identity here, whereas Unity also returns identity
		// but logs a message that the viewing vector is zero.
		if (c.sqrMagnitude == 0) return identity;
		Vector3 a = Vector3.Cross(up, c).normalized;
		if (a.sqrMagnitude == 0) a = Vector3.Cross(c.x * c.x < 0.9f ? Vector3.right : Vector3.up, c).normalized;
		Vector3 b = Vector3.Cross(c, a);
		float tr = a.x + b.y + c.z, s;
		if (tr > 0) { s = Mathf.Sqrt(tr + 1) * 2; return new Quaternion((b.z - c.y) / s, (c.x - a.z) / s, (a.y - b.x) / s, s / 4); }
		if (a.x > b.y && a.x > c.z) { s = Mathf.Sqrt(1 + a.x - b.y - c.z) * 2; return new Quaternion(s / 4, (b.x + a.y) / s, (c.x + a.z) / s, (b.z - c.y) / s); }
		if (b.y > c.z) { s = Mathf.Sqrt(1 + b.y - a.x - c.z) * 2; return new Quaternion((b.x + a.y) / s, s / 4, (c.y + b.z) / s, (c.x - a.z) / s); }
		s = Mathf.Sqrt(1 + c.z - a.x - b.y) * 2; return new Quaternion((c.x + a.z) / s, (c.y + b.z) / s, s / 4, (a.y - b.x) / s);
	}
	public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return m > 0 ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : identity;
	}
	public override string ToString () { return "(" + Mathf.S(x, "F1") + ", " + Mathf.S(y, "F1") + ", " + Mathf.S(z, "F1") + ", " + Mathf.S(w, "F1") + ")"; }
}

public static class Mathf {
	public const float PI = 3.14159265f, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
	internal static string S (float v, string f) { return v.ToString(f, System.Globalization.CultureInfo.InvariantCulture); }
	public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01 (float v) { return Clamp(v, 0, 1); }
	public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float LerpAngle (float a, float b, float t) { float d = Repeat(b - a, 360); if (d > 180) d -= 360; return a + d * Clamp01(t); }
	/// <summary>
	/// Unity clamps the remainder to the range 0 to length, so a rounding edge gives length and a
	/// result is never negative; this stub turns that edge into 0 and does not clamp below zero.
	/// </summary>
	public static float Repeat (float t, float length) { float r = t - System.MathF.Floor(t / length) * length; return r < length ? r : 0; }
	public static float Round (float f) { return System.MathF.Round(f); }
	public static int CeilToInt (float f) { return (int)System.MathF.Ceiling(f); }
	public static float Abs (float f) { return System.MathF.Abs(f); }
	public static float Min (float a, float b) { return a < b ? a : b; }
	public static float Max (float a, float b) { return a > b ? a : b; }
	public static float Sin (float f) { return System.MathF.Sin(f); }
	public static float Cos (float f) { return System.MathF.Cos(f); }
	public static float Tan (float f) { return System.MathF.Tan(f); }
	public static float Atan2 (float y, float x) { return System.MathF.Atan2(y, x); }
	public static float Sqrt (float f) { return System.MathF.Sqrt(f); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public float xMax { get { return x + width; } }
	public float yMax { get { return y + height; } }
	public bool Contains (Vector2 p) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }
	public override string ToString () { return "(x:" + Mathf.S(x, "F0") + ", y:" + Mathf.S(y, "F0") + ", width:" + Mathf.S(width, "F0") + ", height:" + Mathf.S(height, "F0") + ")"; }
}

public class RectOffset {
	public int left, right, top, bottom;
	public RectOffset () {}
	public RectOffset (int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color (float r, float g, float b) : this(r, g, b, 1) {}
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color cyan { get { return new Color(0, 1, 1); } }
	public override string ToString () { return "RGBA(" + Mathf.S(r, "F3") + ", " + Mathf.S(g, "F3") + ", " + Mathf.S(b, "F3") + ", " + Mathf.S(a, "F3") + ")"; }
}

}
