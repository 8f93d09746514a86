// Stand-in for Unity's built-in components and assets (UnityEngine): Camera, Rigidbody and the
// colliders do their real work; renderers, materials, textures, text, GUI, sound and particles are
// devices and are not rebuilt: they keep what the scripts set, and the host prints it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Orthographic, looking along +z.</summary>
	public class Camera : Component
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (!go.destroyed && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

	/// <summary>Integrates gravity, forces and velocity into the position in fixed steps; mass 1.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		Vector3 acceleration, velocityChange;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) acceleration += force;
			else velocityChange += force;
		}
		internal void Integrate(float dt)
		{
			velocity += acceleration * dt + velocityChange;
			if (useGravity) velocity += Physics.gravity * dt;
			acceleration = velocityChange = Vector3.zero;
			if (constraints == RigidbodyConstraints.FreezePositionZ) velocity.z = 0;
			transform.position += velocity * dt;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public abstract Bounds bounds { get; }
		internal abstract bool Overlaps(Collider other);
		/// <summary>Nearest z of the collider under the point (x, y), or MaxValue when missed.</summary>
		internal abstract float Depth(float x, float y);

		internal static bool SphereBox(SphereCollider s, Bounds b)
		{
			Vector3 c = s.transform.position, min = b.min, max = b.max;
			Vector3 nearest = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
			return (nearest - c).magnitude < s.worldRadius;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal float worldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
		public override Bounds bounds { get { float d = worldRadius * 2; return new Bounds(transform.position, new Vector3(d, d, d)); } }
		internal override bool Overlaps(Collider other)
		{
			SphereCollider s = other as SphereCollider;
			if (s == null) return SphereBox(this, other.bounds);
			return (s.transform.position - transform.position).magnitude < s.worldRadius + worldRadius;
		}
		internal override float Depth(float x, float y)
		{
			Vector3 c = transform.position;
			float r = worldRadius;
			return (x - c.x) * (x - c.x) + (y - c.y) * (y - c.y) <= r * r ? c.z - r : float.MaxValue;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>World box around the turned and scaled box.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2, extents = Vector3.zero;
				Quaternion r = transform.rotation;
				foreach (Vector3 axis in new[] { new Vector3(half.x, 0, 0), new Vector3(0, half.y, 0), new Vector3(0, 0, half.z) })
				{
					Vector3 a = r * axis;
					extents += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
				}
				return new Bounds(transform.position, extents * 2);
			}
		}
		internal override bool Overlaps(Collider other)
		{
			if (other is SphereCollider) return SphereBox((SphereCollider)other, bounds);
			Bounds a = bounds, b = other.bounds;
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
		}
		internal override float Depth(float x, float y)
		{
			Bounds b = bounds;
			return x >= b.min.x && x <= b.max.x && y >= b.min.y && y <= b.max.y ? b.min.z : float.MaxValue;
		}
	}

	/// <summary>Each renderer owns its own material instance.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material ownMaterial;
		public Material material { get { return ownMaterial; } set { ownMaterial = value == null ? null : value.Copy(); } }
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		public void SetTexture(string propertyName, Texture texture) { if (propertyName == "_MainTex") mainTexture = texture; }
		internal Material Copy() { return new Material(name) { mainTexture = mainTexture }; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
	}

	public class GUIStyle { }

	/// <summary>Records what OnGUI draws in a frame, so the host can print the HUD.</summary>
	public static class GUI
	{
		public static readonly List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();
		static Stack<Rect> groups = new Stack<Rect>();

		public static void DrawTexture(Rect position, Texture image)
		{
			foreach (Rect g in groups) { position.x += g.x; position.y += g.y; }
			drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		}
		public static void BeginGroup(Rect position) { groups.Push(position); }
		public static void EndGroup() { groups.Pop(); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Play reports the clip's name to the host.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public float dopplerLevel = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			if (clip != null) Engine.output("sound " + clip.name);
		}
		public void Pause() { isPlaying = false; }
	}

	public class AudioListener : Component { }

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}
}
