// Stand-in for the Unity engine, which cannot run here: vectors, the camera, rays and colliders (a
// sphere round each object), animations that play for their clip's length, particles and renderers.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)System.Math.Sqrt(Dot(this, this)); } }
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns the zero vector when the
		/// magnitude is too small to normalise.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>The rotation that turns forward (0, 0, 1) to face along forward: a turn about y, then a tilt about x.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = System.Math.Atan2(forward.x, forward.z) / 2, pitch = -System.Math.Asin(forward.y / forward.magnitude) / 2;
			float sy = (float)System.Math.Sin(yaw), cy = (float)System.Math.Cos(yaw), sx = (float)System.Math.Sin(pitch), cx = (float)System.Math.Cos(pitch);
			return new Quaternion(cy * sx, sy * cx, -sy * sx, cy * cx);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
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

		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public static class Debug
	{
		/// <summary>Draws only in the editor's scene view, which this stand-in has not.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>A sphere of this radius round its object.</summary>
	public class Collider : Component
	{
		public float radius = 1;
	}

	public class CharacterController : Collider
	{
	}

	public class Rigidbody : Component
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public static class Physics
	{
		/// <summary>The nearest collider in front of the ray; one round the ray's origin is passed through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject g in Engine.scene) {
				Collider c = g.GetComponent<Collider>();
				if (c == null || !g.activeSelf) continue;
				Vector3 o = ray.origin - g.transform.position;
				float b = Vector3.Dot(o, ray.direction), inside = Vector3.Dot(o, o) - c.radius * c.radius, d = b * b - inside;
				if (inside <= 0 || d < 0) continue;
				float t = -b - (float)System.Math.Sqrt(d);
				if (t <= 0 || t >= nearest) continue;
				nearest = t;
				hitInfo.collider = c;
				hitInfo.point = ray.origin + ray.direction * t;
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The camera of the active object tagged MainCamera.</summary>
		public static Camera main
		{
			get {
				// Only the first active object with this tag counts, and its Camera is returned
				// even when that Camera is disabled or absent, whereas Unity's Camera.main gives
				// the first enabled Camera with that tag.
				foreach (GameObject g in Engine.scene) if (g.activeSelf && g.tag == "MainCamera") return g.camera;
				return null;
			}
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			float up = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360), across = up * Screen.width / Screen.height;
			return new Ray(transform.position, transform.rotation * new Vector3((position.x * 2 - 1) * across, (position.y * 2 - 1) * up, 1));
		}
	}

	public class AnimationState
	{
		public int layer;
		public float speed = 1;
		internal float length, end = -1;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>A clip plays for its length, over its speed, from Play.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.GetValueOrDefault(name); } }
		public bool isPlaying { get { foreach (string name in states.Keys) if (IsPlaying(name)) return true; return false; } }

		public void AddClip(string name, float length) { states[name] = new AnimationState { length = length }; }

		/// <summary>
		/// A clip name that was never added throws KeyNotFoundException here, whereas Unity's Play
		/// returns false.
		/// </summary>
		public void Play(string animation) { states[animation].end = Time.time + states[animation].length / states[animation].speed; }

		public bool IsPlaying(string name) { return states.ContainsKey(name) && Time.time < states[name].end; }

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.states = new Dictionary<string, AnimationState>();
			foreach (var s in states) copy.states[s.Key] = s.Value.Copy();
			return copy;
		}
	}

	public class ParticleSystem : Component
	{
		public void Play() { Engine.Log("particles " + gameObject.name); }
	}
}
